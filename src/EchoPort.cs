	/**
	 * 中转客户端处理器接口
	 */

	public class EchoPort : TransmitHandler{
		/**
		 * @param connect   中转客户端连接对象
		 * @param data      数据包
		 */
		public void transmit(Connect connect, ByteBuffer data) {
			// Sends the received packet back unchanged over the same connection.
			connect.send(data);
		}
	}
