namespace LIFE
{
	/// <summary>
	/// Summary description for IWorld.
	/// </summary>
	public interface IWorld
	{
		/// <summary>
		/// The only member an IWorld exposes; it takes no arguments and returns nothing.
		/// </summary>
		void HeartBeat();
	}
}
