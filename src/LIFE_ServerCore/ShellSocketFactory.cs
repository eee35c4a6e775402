/*
 * Supplies a socket client for each connection: one factory wraps the socket in a ShellSocket on
 * the shared engine, and the other returns a client that only logs.
 */
namespace LIFE
{
	public class ShellSocketFactory : IClientFactory
	{
		private Engine mEngine;
		private int instance = 1;

		public ShellSocketFactory(Engine engine)
		{
			mEngine = engine;
		}
		
		public LIFE.ISocketClient GetInstance(SocketHandler socket)
		{
			// The post-increment gives the first shell 1, the next 2, and so on.
			return new ShellSocket(mEngine, instance++, socket);
		}

	}

	public class SimpleClientFactory : IClientFactory
	{
		public SimpleClientFactory()
		{
		}
		
		public LIFE.ISocketClient GetInstance(SocketHandler socket)
		{
			return new SimpleSocketClient();
		}

	}

}
