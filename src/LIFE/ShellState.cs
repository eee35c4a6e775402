namespace LIFE
{
	/// <summary>
	/// The various states of a Shell client.
	/// </summary>
	public enum ShellState
	{
		/// <summary>
		/// A shell is either running or closing; there is no third state.
		/// </summary>
		Running, Close
	}
}
