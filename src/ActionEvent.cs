/// <summary>
/// One data access's callback: the listener and the action name it was made with; the answer sets
/// parameter (the answer's ByteBuffer, or a DataAccessException) and whether it succeeded.
/// </summary>
public class ActionEvent
{
    public ActionListener listener;

    public object action;

    public object parameter;

    private bool ok;

    public ActionEvent(ActionListener listener, object action)
    {
        this.listener = listener;
        this.action = action;
    }

    public bool isOK()
    {
        return this.ok;
    }

    /// <summary>
    /// Sets the result and calls the listener's action with this event.
    /// </summary>
    public void fire(bool ok, object parameter)
    {
        this.ok = ok;
        this.parameter = parameter;
        if (this.listener != null)
        {
            this.listener.action(this);
        }
    }
}
