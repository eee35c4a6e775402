namespace LIFE
{
	/// <summary>
	/// Represents a message delegate.
	/// </summary>
	public delegate void SocketHandlerMessageDelegate(string message);

	/// <summary>
	/// Represents an on-close delegate.
	/// </summary>
	public delegate void SocketHandlerCloseDelegate();

	/// <summary>
	/// Represents an on-start delegate.
	/// </summary>
	public delegate void SocketHandlerStartDelegate();
}
