/**
 * 当有相应的中转Id，但没有对应的Action时，该异常会返回数据包，
 * 客户端收到该数据包后执行该处理器。</p>
 * 
 * <p>如果要手动处理该数据包（如自定义一些需要的数据，或其它业 务，
 * 或提示如连接错误等），需要添加自开发处理器，
 * 并绑定到中转客户端连接对象上。</p>
 */
public class AdviseOfflinePort : TransmitHandler {
	
	/**
	  * @param connect   中转客户端连接对象
	  * @param data      数据包
	  */
	public void transmit(Connect connect, ByteBuffer data) {
		/* 注意:
	    * 该处理器与数据访问处理器（DataAccessHandler）
	    * 不同，连接对象（connect）是共享的，有些地方可能要你自
	    * 己保证线程安处理，这个不在中转客户端模块的控制范围内。
	    * 如果你不需要处理该数据包，请保持该空方法体，因为Connect类
	    * 已经为处理此包设计一个默认行为。 */
		
	}

}
