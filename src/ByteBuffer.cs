using System;
using System.Text;

/// <summary>
/// A growable byte buffer read and written in big-endian order. A UTF string is an unsigned
/// short byte count followed by its UTF-8 bytes. Reads start at the front and move forward;
/// writes append at the end.
/// </summary>
public class ByteBuffer
{
    private byte[] array;

    private int top;

    private int position;

    public ByteBuffer()
        : this(32)
    {
    }

    public ByteBuffer(int capacity)
    {
        this.array = new byte[Math.Max(capacity, 1)];
    }

    /// <summary>
    /// A buffer holding those bytes, read from the front.
    /// </summary>
    public ByteBuffer(byte[] data, int offset, int length)
        : this(length)
    {
        Buffer.BlockCopy(data, offset, this.array, 0, length);
        this.top = length;
    }

    /// <summary>
    /// The number of bytes written.
    /// </summary>
    public int length()
    {
        return this.top;
    }

    /// <summary>
    /// Bytes left to read.
    /// </summary>
    public int available()
    {
        return this.top - this.position;
    }

    /// <summary>
    /// Empties the buffer, so it can be written afresh.
    /// </summary>
    public void clear()
    {
        this.top = 0;
        this.position = 0;
    }

    /// <summary>
    /// A copy of every byte written, whatever has been read.
    /// </summary>
    public byte[] toArray()
    {
        byte[] data = new byte[this.top];
        Buffer.BlockCopy(this.array, 0, data, 0, this.top);
        return data;
    }

    private void ensure(int count)
    {
        if (this.top + count <= this.array.Length)
        {
            return;
        }
        byte[] bigger = new byte[Math.Max(this.array.Length * 2, this.top + count)];
        Buffer.BlockCopy(this.array, 0, bigger, 0, this.top);
        this.array = bigger;
    }

    private void need(int count)
    {
        if (this.position + count > this.top)
        {
            throw new IndexOutOfRangeException("read past the end of the buffer");
        }
    }

    public void writeByte(int value)
    {
        this.ensure(1);
        this.array[this.top++] = (byte)value;
    }

    public void writeBoolean(bool value)
    {
        this.writeByte(value ? 1 : 0);
    }

    public void writeShort(int value)
    {
        this.ensure(2);
        this.array[this.top++] = (byte)(value >> 8);
        this.array[this.top++] = (byte)value;
    }

    public void writeInt(int value)
    {
        this.ensure(4);
        this.array[this.top++] = (byte)(value >> 24);
        this.array[this.top++] = (byte)(value >> 16);
        this.array[this.top++] = (byte)(value >> 8);
        this.array[this.top++] = (byte)value;
    }

    public void writeBytes(byte[] data)
    {
        this.ensure(data.Length);
        Buffer.BlockCopy(data, 0, this.array, this.top, data.Length);
        this.top += data.Length;
    }

    /// <summary>
    /// A null string is written as an empty one.
    /// </summary>
    public void writeUTF(string text)
    {
        byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
        if (data.Length > 0xFFFF)
        {
            throw new ArgumentException("UTF string longer than 65535 bytes");
        }
        this.writeShort(data.Length);
        this.writeBytes(data);
    }

    public int readByte()
    {
        this.need(1);
        return (sbyte)this.array[this.position++];
    }

    public bool readBoolean()
    {
        return this.readByte() != 0;
    }

    public int readUnsignedShort()
    {
        this.need(2);
        int value = (this.array[this.position] << 8) | this.array[this.position + 1];
        this.position += 2;
        return value;
    }

    public int readInt()
    {
        this.need(4);
        int value = (this.array[this.position] << 24) | (this.array[this.position + 1] << 16) | (this.array[this.position + 2] << 8) | this.array[this.position + 3];
        this.position += 4;
        return value;
    }

    /// <summary>
    /// The bytes not read yet, which are then read.
    /// </summary>
    public byte[] readRest()
    {
        byte[] data = new byte[this.top - this.position];
        Buffer.BlockCopy(this.array, this.position, data, 0, data.Length);
        this.position = this.top;
        return data;
    }

    public string readUTF()
    {
        int count = this.readUnsignedShort();
        this.need(count);
        string text = Encoding.UTF8.GetString(this.array, this.position, count);
        this.position += count;
        return text;
    }
}
