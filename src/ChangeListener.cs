/// <summary>
/// Listener of state changes: a source, a change type and up to three values.
/// </summary>
public interface ChangeListener
{
    void change(System.Object source, int type);

    void change(System.Object source, int type, int value);

    void change(System.Object source, int type, int v1, int v2);

    void change(System.Object source, int type, int v1, int v2, int v3);

    void change(System.Object source, int type, object value);

    void change(System.Object source, int type, object v1, object v2);

    void change(System.Object source, int type, object v1, object v2, object v3);
}
