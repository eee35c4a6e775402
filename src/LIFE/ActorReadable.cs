namespace LIFE
{
	/// <summary>
	/// Something with writing on it, shown by the read command.
	/// </summary>
	public class ActorReadable : SimpleActor
	{
		/// <summary>
		/// What is written on it.
		/// </summary>
		public string Text;

		public ActorReadable( string name, string prefixName, string desc, string[] aliases, bool isVisible, bool isGettable, string text ):
			base(name, prefixName, desc, aliases, isVisible, isGettable)
		{
			Text = text;
		}
	}
}
