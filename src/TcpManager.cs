using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the one link to the chat server (connect) and the handlers of its ports. The behaviour
/// that owns the link calls onTimer from FixedUpdate: there, on the main thread, the link's state
/// changes reach its listeners and each frame read goes to the waiting data access (access port)
/// or to the TransmitHandler of its port.
/// </summary>
public class TcpManager
{
    /// <summary>
    /// Port ids, the first unsigned short of every frame; the chat server uses the same ones.
    /// </summary>
    public const int ACCESS_PORT = 1;

    public const int ECHO_PORT = 2;

    public const int PING_PORT = 3;

    public const int ADVISE_OFFLINE_PORT = 4;

    public const int CHAT_MESSAGE_PORT = 5;

    public static TcpManager instance = new TcpManager();

    public static Connect connect;

    private GameObject owner;

    private Dictionary<int, TransmitHandler> handlers = new Dictionary<int, TransmitHandler>();

    /// <summary>
    /// Calls the callback given to initConnet with the link's state changes.
    /// </summary>
    private class CallbackListener : ChangeAdapter
    {
        private System.Action<object, int> callback;

        public CallbackListener(System.Action<object, int> callback)
        {
            this.callback = callback;
        }

        public override void change(System.Object source, int type)
        {
            this.callback(source, type);
        }
    }

    /// <summary>
    /// A new start from that object: the old link, if any, is closed with its waiting accesses.
    /// </summary>
    public void init(GameObject owner)
    {
        this.owner = owner;
        this.close();
    }

    public void initCommunication()
    {
        this.handlers.Clear();
        this.handlers[ECHO_PORT] = new EchoPort();
        this.handlers[PING_PORT] = new PingPort();
        this.handlers[ADVISE_OFFLINE_PORT] = new AdviseOfflinePort();
        this.handlers[CHAT_MESSAGE_PORT] = new ChatMessagePort();
    }

    /// <summary>
    /// Starts the link without waiting for it; callback(connect, 1) follows when it is up,
    /// callback(connect, 2) when it failed. The chat server setting (PVZ_networkManager.
    /// chatServerAddress, "host:port"), when set, takes the place of the address given.
    /// </summary>
    public void initConnet(string address, int port, System.Action<object, int> callback)
    {
        string setting = PVZ_networkManager.chatServerAddress;
        if (!string.IsNullOrEmpty(setting))
        {
            string[] parts = setting.Split(':');
            int settingPort;
            if (parts.Length == 2 && int.TryParse(parts[1], out settingPort))
            {
                address = parts[0];
                port = settingPort;
            }
        }
        this.close();
        connect = new Connect(address, port);
        if (callback != null)
        {
            connect.addListener(new CallbackListener(callback));
        }
        connect.open();
    }

    public void onTimer()
    {
        Connect link = connect;
        if (link == null)
        {
            return;
        }
        link.update();
        ByteBuffer frame;
        while (link == connect && (frame = link.receive()) != null)
        {
            int portId = frame.readUnsignedShort();
            if (portId == ACCESS_PORT)
            {
                DataAccessHandler.instance.answer(frame);
                continue;
            }
            ByteBuffer returned = null;
            if (portId == ADVISE_OFFLINE_PORT)
            {
                returned = new ByteBuffer(frame.toArray(), 0, frame.length());
                returned.readUnsignedShort();
            }
            TransmitHandler handler;
            if (this.handlers.TryGetValue(portId, out handler))
            {
                handler.transmit(link, frame);
            }
            if (returned != null)
            {
                this.adviseOffline(returned);
            }
        }
        if (link == connect && !link.isActive() && !link.isBusy())
        {
            DataAccessHandler.instance.failAll("the link to the chat server is closed");
            PVZ_WindowChatManager.isConnectToChatServer = false;
        }
    }

    /// <summary>
    /// The default for a frame the server returns on the offline port: when it was a data access,
    /// that access fails.
    /// </summary>
    private void adviseOffline(ByteBuffer frame)
    {
        if (frame.available() >= 6 && frame.readUnsignedShort() == ACCESS_PORT)
        {
            DataAccessHandler.instance.fail(frame.readInt(), "the chat server has no handler for this message");
        }
    }

    /// <summary>
    /// Whether chat work is in flight: the link being made, frames or changes not handled yet, or
    /// data accesses waiting for their answers.
    /// </summary>
    public bool isBusy()
    {
        Connect link = connect;
        return link != null && (link.isBusy() || DataAccessHandler.instance.waitingCount() > 0);
    }

    private void close()
    {
        if (connect != null)
        {
            connect.close();
            connect = null;
        }
        DataAccessHandler.instance.clear();
    }

    /// <summary>
    /// Closes the link and drops the handlers.
    /// </summary>
    public void Dispose()
    {
        this.close();
        this.handlers.Clear();
        this.owner = null;
    }
}
