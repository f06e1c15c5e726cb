/*
 * Drives a TCP login sequence from a Unity object. Awake starts the timer center and the TCP
 * manager and opens a connection, and FixedUpdate ticks both every physics step. A successful
 * connection sends a certify request; the token in its reply goes into a login request, and a
 * successful login sends one chat message. Each request passes this object with an action name, so
 * action() receives the reply and picks the next step by that name.
 */
using UnityEngine;
using System.Text;

public class TestSocket : MonoBehaviour, ActionListener {

    private string id;
    private string userName;

    void Awake()
    {
        print(Time.fixedDeltaTime);
        // Both timers are ticked from FixedUpdate, so the timer center is given the fixed step as
        // its tick length.
        TimerCenter.timerCenter.init(Time.fixedDeltaTime);
        TcpManager.instance.init(gameObject);
        TcpManager.instance.initCommunication();
        TcpManager.instance.initConnet ("192.168.2.92", 1001, OnLinkStateChanged);
    }


    void FixedUpdate()
    {
        TimerCenter.timerCenter.onTimer();
        TcpManager.instance.onTimer();
    }

    void OnDestroy()
    {
        TimerCenter.timerCenter.Dispose();
        TcpManager.instance.Dispose();
    }
     
    private void OnLinkStateChanged(object source, int type)
    {
        if (source is Connect)
        {
            if(type == 1)
            {
                print("success");
                ByteBuffer buffer = new ByteBuffer();
                id = "1601";
                userName = PVZ_XML_manager.getLanguageByName("@abcde");
                // The signature hashes the id joined with this object's GameObject name and a
                // fixed suffix, not with userName.
                string sign = MyGetHashCode(id  +  this.name  + "<sign-salt>");
                buffer.writeUTF(id);
                buffer.writeUTF(userName);
                buffer.writeUTF(sign);
                DataAccessHandler.instance.access(TcpManager.connect, (int)MsgId.CERTIFY_REQ_MSGID, buffer, new ActionEvent(this, "certify"));

            }else if(type == 2)
            {
                print("fail");
            }
        }
    }

    public void action(ActionEvent actionEvent)
    {
        // The action string is the one given to the ActionEvent when the request was sent. On
        // failure, the parameter holds a DataAccessException.
        string action = actionEvent.action as string;
        if(action == "certify")
        {
            if(actionEvent.isOK())
            {
                print("certify success!");
                ByteBuffer buffer = actionEvent.parameter as ByteBuffer;

                // The token must be read before clear(), since the same reply buffer is reused to
                // build the login request.
                string token = buffer.readUTF();
                buffer.clear();
                buffer.writeUTF(token);

                //发送用户的信息
                buffer.writeUTF(id);
                buffer.writeUTF(userName);
                buffer.writeBoolean(false);
                DataAccessHandler.instance.access(TcpManager.connect, (int)MsgId.LOGIN_REQ_MSGID, buffer, new ActionEvent(this, "login"));

            }else
            {
                DataAccessException e = actionEvent.parameter as DataAccessException;
                print(e.Message);
            }
        }else if(action == "login")
        {
            if(actionEvent.isOK())
            {
                print("login success");
                SendChatMessage("浣犲ソ");
            }else
            {
                DataAccessException e = actionEvent.parameter as DataAccessException;
                print(e.Message);
            }
        }else if(action == "send_message")
        {
            if(actionEvent.isOK())
            {
                print("send message ok");
            }else
            {
                DataAccessException e = actionEvent.parameter as DataAccessException;
                print(e.Message);
            }
        }
    }

    //md5加密
    public static string MyGetHashCode(string str)
    {
        System.Security.Cryptography.MD5CryptoServiceProvider MD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        // Hashes the UTF-8 bytes and writes each of the 16 result bytes as two lowercase hex
        // digits, so the string always has 32 characters; a byte 0x0A becomes 0a.
        byte[] data = MD5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
        StringBuilder sb = new StringBuilder();
        //字符串的输出形式分为大写和小写，不加参数就是大写的，x2是小写的  
        foreach (byte d in data)
            sb.Append(d.ToString("x2"));
        Debug.Log(sb.ToString());
        return sb.ToString();
    }

    public void SendChatMessage(string text)
    {
        ByteBuffer data = new ByteBuffer();
        data.writeByte(2);
        data.writeUTF(text);
        DataAccessHandler.instance.access(TcpManager.connect, (int)MsgId.SENDMSG_REQ_MSGID,data,new ActionEvent(this,"send_message"));
    }
}
