/// <summary>
/// A message from one window to the windows that listen to it.
/// </summary>
public delegate void window_message(object sender, message m);

/// <summary>
/// What a window sends to its listeners: the kind, the id of the action and one more value.
/// </summary>
public class message
{
    public message_type MessageType;
    public string activeID;
    public string otherMsg;
}
