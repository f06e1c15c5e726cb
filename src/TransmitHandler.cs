/// <summary>
/// Handles the frames the chat server sends to one port (TcpManager.initCommunication registers
/// one handler per port id).
/// </summary>
public interface TransmitHandler
{
    void transmit(Connect connect, ByteBuffer data);
}
