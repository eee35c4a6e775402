namespace LIFE
{
	/// <summary>
	/// Represents the current operating status of the Engine.
	/// </summary>
	public enum EngineStatus 
	{
		/// <summary>
		/// MainStub polls for NotRunning after NotifyStop, waiting up to two seconds before
		/// aborting threads.
		/// </summary>
		Running, NotRunning
	}
}
