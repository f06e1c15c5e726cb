/*
 * Connects the chat window to a chat server and carries chat traffic both ways. Login starts the
 * timer and TCP layers and opens the connection. When OnLinkStateChanged reports a successful
 * link, a certify request goes out; its reply, handled in action, triggers the login request, and
 * that result sets PVZ_WindowChatManager.isConnectToChatServer. The send methods build packets for
 * DataAccessHandler, and each reply comes back through action, told apart by the string given to
 * its ActionEvent. FixedUpdate drives both timers and OnDestroy disposes them.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class ChatManager : MonoBehaviour, ActionListener
{
    /// <summary>
    /// id and userName are filled when a link succeeds and read again in action for the login
    /// packet, so they stay null until then.
    /// </summary>
    private string id;
    private string userName;
    private PVZ_WindowChat winChat;
    /**
     * 聊天管理类
     * 
     * 显示与关闭聊天板
     * 登陆聊天服务器
     */
    public void SetWindowChat(PVZ_WindowChat winChat)
    {
        // Only the first non-null window is kept and later calls are ignored. The warning paths
        // use winChat without a null check, so it has to be set before Login.
        if(this.winChat != null)
        {
            return;
        }
        this.winChat = winChat;
    }

    public void Login(string address, int tcpPort)
    {
        // The timer and TCP layers are initialised before initConnet opens the link and registers
        // OnLinkStateChanged as its callback.
        TimerCenter.timerCenter.init(Time.fixedDeltaTime);
        TcpManager.instance.init( gameObject );
		TcpManager.instance.initCommunication();
		TcpManager.instance.initConnet(address, tcpPort, OnLinkStateChanged);
    }

    /**
 	  * 逻辑处理静态接口
 	  */
	private void FixedUpdate()
    {
        // Both timers advance only here, once per physics step.
        TimerCenter.timerCenter.onTimer();
        TcpManager.instance.onTimer();
    }

    void OnDestroy()
    {
        TimerCenter.timerCenter.Dispose();

        TcpManager.instance.Dispose();
    }

    private void OnLinkStateChanged(System.Object source, int type)
    {
        if (source is Connect)
        {
            if (type == 1)                 //登陆成功，自动发送认证信息
            {
                ByteBuffer data = new ByteBuffer();
                id = game_manager.Player.Id.ToString();
                userName = game_manager.Player.NickName;
                // The key is the lowercase MD5 hex of id, nickname and a fixed salt, joined in
                // that order. The packet carries id, name and key.
                string key = MyGetHashCode(id + userName + "CHAT_AUTH_SALT");
                data.writeUTF(id);
                data.writeUTF(userName);
                data.writeUTF(key);
                DataAccessHandler.instance.access(TcpManager.connect, (int)MsgId.CERTIFY_REQ_MSGID, data, new ActionEvent(this, "certify")); 
            }
            else if (type == 2)              //登陆失败
            {
                winChat.AddWarningMessageButton(PVZ_XML_manager.getLanguageByName("@friends18"));
            }           
        }
    }

    /// <summary>
    /// 回调
    /// </summary>
    public void action(ActionEvent actionEvent)
    {
        string action = actionEvent.action as string;
        if (action == "certify")
        {
            if (actionEvent.isOK())               //认证结果消息成功
            {
                winChat.ClearMessageList();
                // The first UTF string of the certify reply is read. The same buffer is then
                // cleared and reused as the login payload: that string, id, userName and false.
                ByteBuffer data = actionEvent.parameter as ByteBuffer;
                string result = data.readUTF();
                data.clear();
                data.writeUTF(result);
                data.writeUTF(id);
                data.writeUTF(userName);
                data.writeBoolean(false);
                DataAccessHandler.instance.access(TcpManager.connect, (int)MsgId.LOGIN_REQ_MSGID, data, new ActionEvent(this, "login"));
            }
            else                                  //认证结果消息失败
            {
                Debug.LogError("certify failed..........." + (actionEvent.parameter as DataAccessException).toString());
            }
        }
        else if(action == "login")
        {
            if (actionEvent.isOK())               //登陆结果消息成功
            {
                PVZ_WindowChatManager.isConnectToChatServer = true;
            }
            else                                  //登陆结果消息失败
            {
                PVZ_WindowChatManager.isConnectToChatServer = false;
            }
        }
        else if (action == "send_message")
        {
            if (actionEvent.isOK())               //发送信息消息成功
            {

            }
            else                                  //发送信息消息失败
            {
                DataAccessException e = actionEvent.parameter as DataAccessException;
                winChat.AddWarningMessageButton(e.Message);
            }
        }
    }

    /**
     * 处理聊天窗口请求发送信息
     */
    public void SendWorldMessage(string text)
    {
        ByteBuffer data = new ByteBuffer();
        // A leading byte of 2 marks a world message. Both private overloads write 1, followed by a
        // flag: false when the target is given by name, true when it is given by id.
        data.writeByte(2);
        data.writeUTF(text);
        DataAccessHandler.instance.access(TcpManager.connect, (int)MsgId.SENDMSG_REQ_MSGID, data, new ActionEvent(this, "send_message"));
    }

    public void SendPrivateMessage(string text, string name, bool b)
    {
        ByteBuffer data = new ByteBuffer();
        data.writeByte(1);
        data.writeBoolean(false);
        data.writeUTF(name);
        data.writeUTF(text);
        DataAccessHandler.instance.access(TcpManager.connect, (int)MsgId.SENDMSG_REQ_MSGID, data, new ActionEvent(this, "send_message"));
    }

    public void SendPrivateMessage(string text, string id)
    {
        ByteBuffer data = new ByteBuffer();
        data.writeByte(1);
        data.writeBoolean(true);
        data.writeUTF(id);
        data.writeUTF(text);
        DataAccessHandler.instance.access(TcpManager.connect, (int)MsgId.SENDMSG_REQ_MSGID, data, new ActionEvent(this, "send_message"));
    }

    private string FormatMessage(string msg)
    {
        return null;
    }

    //计算MD5  
    public static string MyGetHashCode(string str)
    {
        // Returns 32 lowercase hex characters, two per hash byte; for example, a byte 0x0A becomes
        // "0a".
        MD5 md5 = new MD5CryptoServiceProvider();

        //开始加密  
        byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));

        //把加密后的字符串从Byte[]转到String  
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash)
        {
            //Byte转16进制String  
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
