namespace LIFE
{
	/// <summary>
	/// ISocketClient specifies a method by which to receive events from a
	/// SocketHandler and its components.
	/// </summary>
	public interface ISocketClient
	{
		/// <summary>
		/// Callbacks for a SocketHandler's events; instances come from IClientFactory.GetInstance.
		/// </summary>
		void OnStart();
		void OnClose();
		void OnMessage(string stringBit);
	}
}
