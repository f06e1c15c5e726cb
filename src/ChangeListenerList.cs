/*
 * Fans out change notifications. The list is itself a ChangeListener, and each change overload
 * forwards the same arguments to every registered listener. Registration and removal go through
 * the ObjectArray field, and every broadcast walks its array from the end.
 */
using UnityEngine;

public class ChangeListenerList : ChangeListener
{
	/// <summary>
	/// Holds the registered listeners. Subclasses read it directly, and every element is cast to
	/// ChangeListener when a change is broadcast.
	/// </summary>
	protected ObjectArray listenerArray=new ObjectArray();

	public int size() {
		return listenerArray.size();
	}

	public System.Object[] getListeners() {
		return listenerArray.getArray();
	}

	public void addListener(ChangeListener listener) {
		// Null listeners and listeners already present are ignored, so each listener added here is
		// notified at most once per change.
		if (listener != null && !listenerArray.contain(listener)) {
			listenerArray.add(listener);
		}
	}

	public void removeListener(ChangeListener listener) {
		listenerArray.remove(listener);
	}

	public void removeListeners() {
		listenerArray.clear();
	}

	public void change(System.Object source, int type) {
		System.Object[] array=listenerArray.getArray();
		// Iterating from the last index down means the most recently added listener runs first.
		// With A, B and C added in that order, C is notified, then B, then A.
		for(int i=array.Length-1;i>=0;i--){
			((ChangeListener)array[i]).change(source, type);
		}
	}

	public void change(System.Object source, int type, int value) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((ChangeListener)array[i]).change(source, type, value);
		}
	}

	public void change(System.Object source, int type, int v1, int v2) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((ChangeListener)array[i]).change(source, type, v1, v2);
		}
	}
	
	public void change(System.Object source, int type, int v1, int v2, int v3) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((ChangeListener)array[i]).change(source, type, v1, v2, v3);
		}
	}
	
	public void change(System.Object source, int type, object value1) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((ChangeListener)array[i]).change(source, type, value1);
		}
	}

	public void change(System.Object source, int type, object v1, object v2) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((ChangeListener)array[i]).change(source, type, v1, v2);
		}
	}
	
	public void change(System.Object source, int type, object v1, object v2, object v3) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((ChangeListener)array[i]).change(source, type, v1, v2, v3);
		}
	}
}
