using System.Collections.Generic;

/// <summary>
/// A list of objects; getArray gives a copy, so callers may change the list while walking it.
/// </summary>
public class ObjectArray
{
    private List<System.Object> list = new List<System.Object>();

    public int size()
    {
        return this.list.Count;
    }

    public void add(System.Object obj)
    {
        this.list.Add(obj);
    }

    public bool contain(System.Object obj)
    {
        return this.list.Contains(obj);
    }

    public bool remove(System.Object obj)
    {
        return this.list.Remove(obj);
    }

    public void clear()
    {
        this.list.Clear();
    }

    public System.Object[] getArray()
    {
        return this.list.ToArray();
    }
}
