using System;

namespace LIFE
{
	public class Persona : Actor
	{
		protected const int TOTAL_LIFEPOINTS = 20;

		protected Object mOwner;
		// A list of location objects which were already narrated
		protected System.Collections.ArrayList mNarrated = new System.Collections.ArrayList();
		
		public Narrator Narrator = null;

		public Persona( Object owner, String name ): base()
		{
			MaxInventory = 5;
			Aliases = new string[]{ };

			Name = name;
			Description = "";
			
			mOwner = owner;
			
			LifePoints = TOTAL_LIFEPOINTS;
			
			// This always builds a plain Narrator, and GetNarrator is private. Subclasses replace
			// the field after this constructor returns.
			Narrator = GetNarrator();
		}
		
		/// <summary>
		/// Send a message to owner.  May not be wise to do this from
		/// Controlling object.
		/// </summary>
		/// <param name="command"></param>
		public override void SendMessage( LIFE.Commands.BaseCommand command )
		{
			// The command is flattened into raw text for this persona and sent to the owner, whose
			// Parse handles the output.
			mOwner.Parse( new Command( Command.CommandType.Raw, command.InterpretForActor(this) ), this );
		}

		public override void Parse( Command command, Object sender )
		{
			LIFE.Commands.BaseCommand c = Location.World.mTokenizer.Parse(this, command.Data);
			if( c == null )
				mOwner.Parse( new Command( Command.CommandType.Raw, "Sorry, your command was not understood." ), this );
			else
				c.Execute();
		}

 
		/// <summary>
		/// Order matters here. Onlookers are told before removal, and the move to limbo comes
		/// before OnArriveLocation so the narrator sees NetherLocation.
		/// </summary>
		public override void DestroySelf()
		{
			// Mark us as dead
			IsDead = true;
			
			// Clear us from scheduled commands
			mScheduledCommands.Clear();

			Commands.CmdInfo c = Commands.CmdInfo.GetInstance( this, null, this.Name + " has been killed." );
			Commands.CmdInfo s = Commands.CmdInfo.GetInstance( this, null, "You have been killed!" );
			
			// Announce our dying gasp			
			foreach( Actor a in Location.Actors )
			{
				if( a != this )
					a.SendMessage( c );
				else
					a.SendMessage( s );
			}
				
			// Make us gone from this world
			Location.Actors.Remove(this);
			
			// Teleport us to limbo
			this.Location = Location.World.NetherLocation;
			Location.World.NetherLocation.AddActor( this );
			
			Commands.CmdInfo t = Commands.CmdInfo.GetInstance( this, null, "You feel yourself floating for an eternity, as darkness consumes your lifeless body.");
			SendMessage( t );
			
			OnArriveLocation(Location.World.NetherLocation);

			// Clear all items
			this.Inventory.Actors.Clear();
			// Life points are zeroed last, after the narrator has already reacted to arriving in
			// limbo.
			this.LifePoints = 0;
		}
		
		/// <summary>
		/// What to do when you arrive at a location.
		/// </summary>
		/// <param name="newLocation"></param>
		public override void OnArriveLocation( Location newLocation )
		{
			// If narrator hasn't narrated this location
			if( !mNarrated.Contains( newLocation ) && Narrator != null )
			{ 
				// Narrate it
				Narrator.NarrateEvent( newLocation );
			}		
		}
		
		public override void OnSetKey( string keyName, string keyValue )
		{
			if( Narrator != null )
			{
				Narrator.SetKey( keyName, keyValue );
			}
		}

		public override void OnGetObject( Actor obj )
		{
			if( Narrator != null )
			{
				Narrator.GetObjectEvent( obj );
			}
		}
		
		private Narrator GetNarrator()
		{
			return new Narrator(this);
		}

		/// <summary>
		/// What to do when the /world/ has a heartbeat.
		/// </summary>
		public override void HeartBeat()
		{
			// Let the narrator do their heartbeat stuff first
			if( Narrator != null )
			{
				Narrator.HeartBeat();
			}
			
			base.HeartBeat();
		}
	}
}
