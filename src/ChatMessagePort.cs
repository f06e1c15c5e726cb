/**
  * 中转客户端处理器接口
  */
public class ChatMessagePort : TransmitHandler {


    /**
      * 接受聊天数据包去显示
      * 
      * @param connect   中转客户端连接对象
      * @param data      数据包
      */

    private static PVZ_WindowChat winChat;
    
    public void transmit(Connect connect, ByteBuffer data) {

        // The packet is parsed into a Message first, even when the window turns out to be missing.
        Message message = new Message();
        message.bytesRead(data);

        // The window is found once under UIScaleRoot and cached in a static field. Until it
        // exists, incoming messages are dropped.
        if (winChat == null)
        {
            UnityEngine.Transform chatWindow = NGUI_manager.UIScaleRoot.transform.Find("PVZ_WindowChat");
            if (chatWindow == null)
            {
                return;
            }
            winChat = chatWindow.GetComponent<PVZ_WindowChat>();
            // A personal message that arrives while chatWindowState is false also marks the chat
            // icon.
            if (!PVZ_WindowChatManager.chatWindowState && message.getType() == Message.PERSONAL)
            {
                PVZ_WindowChatManager.chatIcon.HaveMessage();
            }
            winChat.AddNormalMessageButton(message);
        }
        else
        {
            if (!PVZ_WindowChatManager.chatWindowState && message.getType() == Message.PERSONAL)
            {
                PVZ_WindowChatManager.chatIcon.HaveMessage();
            }
            winChat.AddNormalMessageButton(message);
        }
    }
}
