/*
 * Extends ChangeAdapter with empty virtual handlers for the double and long overloads of
 * DChangeListener, so a subclass overrides only the ones it needs.
 */
using UnityEngine;

public class DChangeAdapter : ChangeAdapter, ChangeListener,DChangeListener {
	public virtual void change(System.Object source, int type, double value) {
	}
	
	public virtual void change(System.Object source, int type, double v1, double v2) {
	}
	
	public virtual void change(System.Object source, int type, double v1, double v2,double v3) {
	}
	
	public virtual void change(System.Object source, int type, long value) {
	}
	
	public virtual void change(System.Object source, int type, long v1, long v2) {
	}
	
	public virtual void change(System.Object source, int type, long v1, long v2,long v3) {
	}
}
