/// <summary>
/// Holds one chat message (type code, source name and id, destination and its id, text) and reads
/// or writes it on a ByteBuffer. The static factories build personal, world and system messages.
/// bytesRead and bytesWrite use the same field order, so any change to one must be made to the
/// other.
/// </summary>
public class Message
{
	/// <summary>
	/// Type codes.
	/// </summary>
	public const int SYSTEM = 1;

	public const int WORLD = 2;

	public const int PERSONAL = 3;

	private int type;

	private string src;

	private string srcId;

	private string desc;

	private string descId;

	private string text;

	public Message()
	{
	}

	public static Message getP2PMessage(string src, string srcId, string des, string msg)
	{
		Message message = new Message();
		// init takes text before desc, so msg becomes the text and des the destination; descId is
		// left unset.
		message.init(PERSONAL, src, srcId, msg, des);
		return message;
	}

	public static Message getWorldMessage(string src, string srcId, string msg)
	{
		Message message = new Message();
		// World messages carry no destination.
		message.init(WORLD, src, srcId, msg, null);
		return message;
	}

	public static Message getSysMessage(string text)
	{
		Message message = new Message();
		// System messages set only text and type; every other field stays null.
		message.setText(text);
		message.setType(SYSTEM);
		return message;
	}

	public string getDescId()
	{
		return this.descId;
	}

	public void setDescId(string descId)
	{
		this.descId = descId;
	}

	public object bytesRead(ByteBuffer data)
	{
		// The type is read as an unsigned short, then src, srcId, desc, descId and text as UTF
		// strings in that order.
		this.type = data.readUnsignedShort();
		this.src = data.readUTF();
		this.srcId = data.readUTF();
		this.desc = data.readUTF();
		this.descId = data.readUTF();
		this.text = data.readUTF();
		return this;
	}

	public void bytesWrite(ByteBuffer data)
	{
		data.writeShort(this.type);
		data.writeUTF(this.src);
		data.writeUTF(this.srcId);
		data.writeUTF(this.desc);
		data.writeUTF(this.descId);
		data.writeUTF(this.text);
	}

	public string getDesc()
	{
		return this.desc;
	}

	public string getSrc()
	{
		return this.src;
	}

	public string getText()
	{
		return this.text;
	}

	public int getType()
	{
		return this.type;
	}

	public string getSrcID()
	{
		return this.srcId;
	}

	public void init(int type, string src, string srcId, string text, string desc)
	{
		this.type = type;
		this.src = src;
		this.srcId = srcId;
		this.text = text;
		this.desc = desc;
	}

	public void setDesc(string desc)
	{
		this.desc = desc;
	}

	public void setSrc(string src)
	{
		this.src = src;
	}

	public void setText(string text)
	{
		this.text = text;
	}

	public void setType(int type)
	{
		this.type = type;
	}

	public string toString()
	{
		return base.ToString() + ", type=" + this.type + ", src=" + this.src + ",srcId=" + this.srcId + ",desc=" + this.desc + ",text=" + this.text;
	}
}
