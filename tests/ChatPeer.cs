// Test helper: a second chat client speaking the client's frames on its own socket, logged in as
// another player; it keeps the chat messages the server sends it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

/// <summary>
/// Each access sends one frame and then blocks, reading frames until the answer with the same
/// serial arrives, so chat frames that come in meanwhile land in messages along the way. The
/// constructor runs two accesses in order and passes the token read from the answer to 101 into
/// 211. Reads time out after five seconds.
/// </summary>
public class ChatPeer : IDisposable
{
    readonly TcpClient tcp;
    readonly NetworkStream net;
    int serial;
    public readonly List<Message> messages = new List<Message>();

    public ChatPeer(int port, string id, string name)
    {
        tcp = new TcpClient("127.0.0.1", port);
        net = tcp.GetStream();
        net.ReadTimeout = 5000;
        string token = Access(101, b => { b.writeUTF(id); b.writeUTF(name); b.writeUTF("-"); }).readUTF();
        Access(211, b => { b.writeUTF(token); b.writeUTF(id); b.writeUTF(name); b.writeBoolean(false); });
    }

    public void Whisper(string name, string text)
    {
        Access(1001, b => { b.writeByte(1); b.writeBoolean(false); b.writeUTF(name); b.writeUTF(text); });
    }

    /// <summary>Sends an access and reads frames up to its answer; a refusal throws with its text.</summary>
    ByteBuffer Access(int msgId, Action<ByteBuffer> write)
    {
        ByteBuffer frame = new ByteBuffer();
        frame.writeShort(TcpManager.ACCESS_PORT);
        frame.writeInt(++serial);
        frame.writeInt(msgId);
        write(frame);
        byte[] body = frame.toArray();
        // The body length goes first as four big-endian bytes; a 300-byte body, for example, is
        // preceded by 0, 0, 1, 44.
        net.Write(new[] { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length }, 0, 4);
        net.Write(body, 0, body.Length);
        while (true)
        {
            byte[] head = Read(4);
            byte[] content = Read((head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
            ByteBuffer answer = new ByteBuffer(content, 0, content.Length);
            int port = answer.readUnsignedShort();
            if (port == TcpManager.CHAT_MESSAGE_PORT) messages.Add((Message)new Message().bytesRead(answer));
            // Frames from other ports and answers to an earlier serial are skipped. A chat frame
            // is stored before this check, so messages keeps filling while the peer waits.
            if (port != TcpManager.ACCESS_PORT || answer.readInt() != serial) continue;
            if (!answer.readBoolean()) throw new IOException(answer.readUTF());
            return answer;
        }
    }

    byte[] Read(int count)
    {
        byte[] data = new byte[count];
        // Loops because one Read may return fewer bytes than asked for; a return of zero means the
        // server closed the socket.
        for (int done = 0, n; done < count; done += n)
            if ((n = net.Read(data, done, count - done)) <= 0) throw new IOException("closed");
        return data;
    }

    public void Dispose()
    {
        tcp.Close();
    }
}
