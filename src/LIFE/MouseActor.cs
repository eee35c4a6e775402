namespace LIFE
{
	/// <summary>
	/// A live mouse: small, quick to die, and it leaves its body behind.
	/// </summary>
	public class MouseActor : SimpleActor
	{
		private SimpleActor mDeadMouse;

		/// <summary>
		/// Creates a live mouse.
		/// </summary>
		/// <param name="deadMouse">Its body, left where it dies, or null.</param>
		public MouseActor( SimpleActor deadMouse ):
			base("grey mouse", "a small grey mouse",
			     "A small grey mouse with twitching whiskers.  It looks well fed on the plants, and not at all worried about you.",
			     new string[] {"mouse", "grey mouse"}, true, true)
		{
			mDeadMouse = deadMouse;
			IsAttackable = true;
			LifePoints = 3;
		}

		public override void DestroySelf()
		{
			Location whereDied = Location;
			base.DestroySelf();
			if( mDeadMouse != null )
				whereDied.AddActor(mDeadMouse);
		}
	}
}
