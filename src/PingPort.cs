/*
 * When the reply's code matches, sets the connection's ping to the milliseconds elapsed since its
 * ping time.
 */
using UnityEngine;

public class PingPort : TransmitHandler
{
	public void transmit(Connect connect, ByteBuffer data)
	{
		if (connect.getPingCode() != data.readInt())
		{
			return;
		}
		connect.setPing((int)(TimeKit.getMillisTime() - connect.getPingTime()));
	}
}
