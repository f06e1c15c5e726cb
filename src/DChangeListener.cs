/// <summary>
/// A ChangeListener that also takes double and long values.
/// </summary>
public interface DChangeListener : ChangeListener
{
    void change(System.Object source, int type, double value);

    void change(System.Object source, int type, double v1, double v2);

    void change(System.Object source, int type, double v1, double v2, double v3);

    void change(System.Object source, int type, long value);

    void change(System.Object source, int type, long v1, long v2);

    void change(System.Object source, int type, long v1, long v2, long v3);
}
