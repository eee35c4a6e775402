using System;
using System.Collections;

namespace LIFE
{
	/// <summary>
	/// This class is similar to a command object in that it is a
	/// repsonse mechanism with bound variables and static methods to
	/// maintain an originally composed index.	unlike a command, the spect.Type field
	/// is used to place a shell into logon state or the like
	/// </summary>
	public class ShellClient : Object
	{
		// the in and out messages
		private ArrayList mInMsgs = new ArrayList();
		private ArrayList mOutMsgs = new ArrayList();
			public DateTime LastMessage = DateTime.Now;
		// the engine object

		private Engine mParent = null;

		// is the shell a privileged guy?
		public bool IsAdmin = false;

		// indiciator as to whether the user profile has been validated
		internal Persona Persona = null;

		// internal constructor to prevent mass used
		private ShellClient(string name,
			Engine engine)
		{
			mParent = engine;
			this.Name = name;
		}

		/// <summary>
		/// Only code in this assembly can create clients; Engine.RegisterClient does so and adds
		/// each one to the beat loop.
		/// </summary>
		internal static ShellClient GetInstance(string name,
			LIFE.Engine engine)
		{
			return new ShellClient(name, engine);
		}


		/// <summary>
		/// used by the engine, see if a command buffer needs flushed
		/// </summary>
		/// <returns></returns>
		public bool HasOutgoingMessages()
		{
			// Outgoing holds lines from the shell on their way to the engine, which pops them in
			// HeartBeat.
			return mOutMsgs.Count > 0;
		}

		/// <summary>
		/// see if the server sent us anything back
		/// </summary>
		/// <returns></returns>
		public bool HasIncomingMessages()
		{
			return mInMsgs.Count > 0;
		}


		/// <summary>
		/// append a string to the incoming buffer
		/// </summary>
		/// <param name="rawInput"></param>
		public void AddIncomingMessage(string rawInput)
		{
			mInMsgs.Add(rawInput) ;
		}

		/// <summary>
		/// this function ignores the object source; we dont care if a command
		/// gets fed back to us.  Use trigger characters to tell if you're talking
		/// to an interface component
		/// </summary>
		/// <param name="command"></param>
		/// <param name="sender"></param>
		public override void Parse(LIFE.Command command, LIFE.Object sender)
		{
			// Engine-to-shell traffic lands in the incoming queue; the sender is ignored.
			mInMsgs.Add(command.Data);
		}

		/// <summary>
		/// append a command to the other side of the server . . . 
		/// </summary>
		/// <param name="prettyString"></param>
		public void AddOutgoingMessage(string prettyString)
		{
			mOutMsgs.Add(prettyString);
		}

		public string PopOutgoingMessage()
		{
			// First in, first out; ArrayList throws on index 0 when empty, so check
			// HasOutgoingMessages first.
			string next = (string)mOutMsgs[0] ;
			mOutMsgs.RemoveAt(0);
			return next;
		}

		public string PopIncomingMessage()
		{
			// Same rule: check HasIncomingMessages first.
			string output = (string) mInMsgs[0];
			mInMsgs.RemoveAt(0);
			return output;
		}

	}

	
}
