using System.Collections.Generic;

/// <summary>
/// Data accesses to the chat server: a request frame (access port, serial, message id, data) goes
/// out and its ActionEvent waits for the answer frame with the same serial (access port, serial,
/// ok flag, then the answer data or the error text). Answers reach the listener on the main
/// thread through TcpManager.onTimer, so a listener may start the next access from its action.
/// </summary>
public class DataAccessHandler
{
    public static DataAccessHandler instance = new DataAccessHandler();

    private Dictionary<int, ActionEvent> waiting = new Dictionary<int, ActionEvent>();

    private int serial;

    /// <summary>
    /// Sends data's whole content as message msgId. Without a link the action fails at once.
    /// </summary>
    public void access(Connect connect, int msgId, ByteBuffer data, ActionEvent actionEvent)
    {
        if (connect == null || !connect.isActive())
        {
            actionEvent.fire(false, new DataAccessException("no link to the chat server"));
            return;
        }
        this.serial++;
        this.waiting[this.serial] = actionEvent;
        ByteBuffer frame = new ByteBuffer(data.length() + 10);
        frame.writeShort(TcpManager.ACCESS_PORT);
        frame.writeInt(this.serial);
        frame.writeInt(msgId);
        frame.writeBytes(data.toArray());
        connect.send(frame);
    }

    /// <summary>
    /// An answer frame, read past its port id: the waiting action gets the answer data as a new
    /// ByteBuffer, or a DataAccessException with the error text.
    /// </summary>
    public void answer(ByteBuffer frame)
    {
        int id = frame.readInt();
        bool ok = frame.readBoolean();
        ActionEvent actionEvent;
        if (!this.waiting.TryGetValue(id, out actionEvent))
        {
            return;
        }
        this.waiting.Remove(id);
        if (ok)
        {
            byte[] rest = frame.readRest();
            actionEvent.fire(true, new ByteBuffer(rest, 0, rest.Length));
        }
        else
        {
            actionEvent.fire(false, new DataAccessException(frame.readUTF()));
        }
    }

    /// <summary>
    /// The access of that serial fails with the text, if it still waits.
    /// </summary>
    public void fail(int id, string text)
    {
        ActionEvent actionEvent;
        if (this.waiting.TryGetValue(id, out actionEvent))
        {
            this.waiting.Remove(id);
            actionEvent.fire(false, new DataAccessException(text));
        }
    }

    /// <summary>
    /// Every waiting access fails with the text (the link is gone).
    /// </summary>
    public void failAll(string text)
    {
        foreach (int id in new List<int>(this.waiting.Keys))
        {
            this.fail(id, text);
        }
    }

    public int waitingCount()
    {
        return this.waiting.Count;
    }

    /// <summary>
    /// Forgets the waiting accesses without calling them.
    /// </summary>
    public void clear()
    {
        this.waiting.Clear();
    }
}
