/*
 * Gives every ChangeListener overload an empty virtual body, so a subclass overrides only the
 * notifications it cares about and the other overloads do nothing.
 */
using UnityEngine;

public class ChangeAdapter : ChangeListener
{

    public virtual void change(System.Object source, int type)
    {
    }

    public virtual void change(System.Object source, int type, int value)
    {
    }

    public virtual void change(System.Object source, int type, int v1, int v2)
    {
    }

    public virtual void change(System.Object source, int type, int v1, int v2, int v3)
    {
    }

    public virtual void change(System.Object source, int type, object value)
    {
    }

    public virtual void change(System.Object source, int type, object v1, object v2)
    {
    }

    public virtual void change(System.Object source, int type, object v1, object v2, object v3)
    {
    }
}
