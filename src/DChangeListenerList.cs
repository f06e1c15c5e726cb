/*
 * Adds double and long broadcast overloads on top of ChangeListenerList, sharing its listener
 * array and its last-to-first notification order.
 */
using UnityEngine;

public class DChangeListenerList : ChangeListenerList, ChangeListener,DChangeListener {
	public void addListener(DChangeListener listener) {
		// Only null is rejected here. A listener already in the array is appended again and then
		// receives each change once per entry.
		if (listener != null) {
			listenerArray.add(listener);
		}
	}
	
	public void change(System.Object source, int type, double value) {
		System.Object[] array = listenerArray.getArray();
		// Each element is cast to DChangeListener, so these overloads need every registered
		// listener to implement it. An entry that is only a ChangeListener makes the cast throw
		// InvalidCastException.
		for (int i = array.Length - 1; i >= 0; i--) {
			((DChangeListener)array[i]).change(source, type, value);
		}
	}
	
	public void change(System.Object source, int type, double v1, double v2) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((DChangeListener)array[i]).change(source, type, v1, v2);
		}
	}

	public void change(System.Object source, int type, double v1, double v2,double v3) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((DChangeListener)array[i]).change(source, type, v1, v2, v3);
		}
	}
	
	public void change(System.Object source, int type, long value) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((DChangeListener)array[i]).change(source, type, value);
		}
	}
	
	public void change(System.Object source, int type, long v1, long v2) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((DChangeListener)array[i]).change(source, type, v1, v2);
		}
	}
	
	public void change(System.Object source, int type, long v1, long v2,long v3) {
		System.Object[] array = listenerArray.getArray();
		for (int i = array.Length - 1; i >= 0; i--) {
			((DChangeListener)array[i]).change(source, type, v1, v2, v3);
		}
	}
}
