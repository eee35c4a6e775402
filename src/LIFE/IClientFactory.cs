namespace LIFE
{
	/// <summary>
	/// Interface specifying a ClientFactory which returns instances of
	/// special classes implementing the ISocketClient interface.
	/// </summary>
	/// <remarks>
	/// Used by SocketManagers.
	/// </remarks>
	public interface IClientFactory
	{
		/// <summary>
		/// Returns an instance of a IClientFactory-specific class which
		/// interacts with a given SocketHandler.
		/// </summary>
		/// <param name="socket">
		/// Socket to use a the source in creating the new ISocketClient.
		/// </param>
		/// <returns>A new ISocketClient.</returns>
		ISocketClient GetInstance(SocketHandler socket);
	}
}
