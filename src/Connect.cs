using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// One TCP link to the chat server. A frame on the wire is an int byte count followed by that
/// many bytes, which start with the unsigned short port id. Connecting and reading run on a
/// background thread; the state changes and the frames read wait in queues until update and
/// receive take them on the main thread. Listeners get change(connect, 1) when the link is up and
/// change(connect, 2) when it could not be made. While the link is up a ping goes out at once
/// and then every PING_INTERVAL seconds of game time (TimerCenter).
/// </summary>
public class Connect
{
    public const float PING_INTERVAL = 10f;

    private string host;

    private int port;

    private TcpClient client;

    private NetworkStream stream;

    private ChangeListenerList listeners = new ChangeListenerList();

    private Queue<int> changes = new Queue<int>();

    private Queue<ByteBuffer> frames = new Queue<ByteBuffer>();

    private object gate = new object();

    private object sendGate = new object();

    private bool connecting;

    private bool active;

    private bool closed;

    private object pingTimer;

    private int pingCode;

    private long pingTime;

    private int ping = -1;

    public Connect(string host, int port)
    {
        this.host = host;
        this.port = port;
    }

    public void addListener(ChangeListener listener)
    {
        this.listeners.addListener(listener);
    }

    public void removeListener(ChangeListener listener)
    {
        this.listeners.removeListener(listener);
    }

    /// <summary>
    /// Starts connecting and returns at once.
    /// </summary>
    public void open()
    {
        lock (this.gate)
        {
            this.connecting = true;
        }
        Thread thread = new Thread(this.run);
        thread.IsBackground = true;
        thread.Name = "chat link " + this.host + ":" + this.port;
        thread.Start();
    }

    private void run()
    {
        TcpClient tcp = new TcpClient();
        try
        {
            tcp.NoDelay = true;
            tcp.Connect(this.host, this.port);
        }
        catch (Exception)
        {
            tcp.Close();
            lock (this.gate)
            {
                this.connecting = false;
                if (!this.closed)
                {
                    this.changes.Enqueue(2);
                }
            }
            return;
        }
        lock (this.gate)
        {
            this.connecting = false;
            if (this.closed)
            {
                tcp.Close();
                return;
            }
            this.client = tcp;
            this.stream = tcp.GetStream();
            this.active = true;
            this.changes.Enqueue(1);
        }
        try
        {
            byte[] head = new byte[4];
            while (true)
            {
                if (!this.readFully(head, 4))
                {
                    break;
                }
                int count = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                if (count < 2)
                {
                    break;
                }
                byte[] body = new byte[count];
                if (!this.readFully(body, count))
                {
                    break;
                }
                lock (this.gate)
                {
                    this.frames.Enqueue(new ByteBuffer(body, 0, count));
                }
            }
        }
        catch (Exception)
        {
        }
        this.close();
    }

    private bool readFully(byte[] data, int count)
    {
        int done = 0;
        while (done < count)
        {
            int read = this.stream.Read(data, done, count - done);
            if (read <= 0)
            {
                return false;
            }
            done += read;
        }
        return true;
    }

    /// <summary>
    /// Whether the link is up.
    /// </summary>
    public bool isActive()
    {
        lock (this.gate)
        {
            return this.active;
        }
    }

    /// <summary>
    /// Whether the link is still being made, or a state change or frame waits for the main thread.
    /// </summary>
    public bool isBusy()
    {
        lock (this.gate)
        {
            return this.connecting || this.changes.Count > 0 || this.frames.Count > 0;
        }
    }

    /// <summary>
    /// Sends the buffer's whole content as one frame; a failed write closes the link.
    /// </summary>
    public void send(ByteBuffer data)
    {
        NetworkStream net;
        lock (this.gate)
        {
            net = this.active ? this.stream : null;
        }
        if (net == null)
        {
            return;
        }
        byte[] body = data.toArray();
        byte[] frame = new byte[body.Length + 4];
        frame[0] = (byte)(body.Length >> 24);
        frame[1] = (byte)(body.Length >> 16);
        frame[2] = (byte)(body.Length >> 8);
        frame[3] = (byte)body.Length;
        Buffer.BlockCopy(body, 0, frame, 4, body.Length);
        try
        {
            lock (this.sendGate)
            {
                net.Write(frame, 0, frame.Length);
            }
        }
        catch (Exception)
        {
            this.close();
        }
    }

    public void close()
    {
        TcpClient tcp;
        lock (this.gate)
        {
            this.closed = true;
            this.active = false;
            tcp = this.client;
            this.client = null;
            this.stream = null;
        }
        if (tcp != null)
        {
            tcp.Close();
        }
    }

    /// <summary>
    /// Main thread: tells the listeners of the state changes since the last call, and starts or
    /// stops the timed ping with the link.
    /// </summary>
    public void update()
    {
        while (true)
        {
            int type;
            lock (this.gate)
            {
                if (this.changes.Count == 0)
                {
                    break;
                }
                type = this.changes.Dequeue();
            }
            if (type == 1)
            {
                this.sendPing();
                this.pingTimer = TimerCenter.timerCenter.add(PING_INTERVAL, this.sendPing);
            }
            this.listeners.change(this, type);
        }
        if (this.pingTimer != null && !this.isActive())
        {
            TimerCenter.timerCenter.remove(this.pingTimer);
            this.pingTimer = null;
        }
    }

    /// <summary>
    /// Main thread: the next frame read (its port id first), or null.
    /// </summary>
    public ByteBuffer receive()
    {
        lock (this.gate)
        {
            return this.frames.Count > 0 ? this.frames.Dequeue() : null;
        }
    }

    /// <summary>
    /// Sends a ping frame with a new code; PingPort takes the server's answer.
    /// </summary>
    public void sendPing()
    {
        this.pingCode++;
        this.pingTime = TimeKit.getMillisTime();
        ByteBuffer data = new ByteBuffer();
        data.writeShort(TcpManager.PING_PORT);
        data.writeInt(this.pingCode);
        this.send(data);
    }

    public int getPingCode()
    {
        return this.pingCode;
    }

    public long getPingTime()
    {
        return this.pingTime;
    }

    public void setPing(int ping)
    {
        this.ping = ping;
    }

    /// <summary>
    /// The last ping round trip in milliseconds, -1 before the first answer.
    /// </summary>
    public int getPing()
    {
        return this.ping;
    }
}
