/*
 * Base class for game entities. It holds descriptive text, aliases, location, life points and
 * flags, and has empty Parse and HeartBeat hooks for subclasses to override; FriendlyName returns
 * Name.
 */
using System;

namespace LIFE
{
	public class Object
	{
		public string Description;
		public string Name;
		public string PrefixName;
		public string[] Aliases = new string[0];
		public Location Location = null;
		public bool IsVisible = true;
		public int LifePoints = -1;
		public bool IsGettable = false;
		public int Timeout = 0;

		public Object()
		{
			Name = "Object";
			Description = "No description.";
		}

		public virtual void Parse(Command command, Object sender)
		{
		}

		public virtual void HeartBeat()
		{
		}

		public string FriendlyName
		{
			get { return Name; }
		}
	}
}
