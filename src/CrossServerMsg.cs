/// <summary>
/// The cross-server message window, opened on the serverbattle message reply.
/// </summary>
public class CrossServerMsg : NGUI_windowBase
{
    public QualifyingMsg msgJson;

    public void setMode(QualifyingMsg mode)
    {
        msgJson = mode;
    }
}
