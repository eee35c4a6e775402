using System.Text;
using LIFE;

namespace LIFE.Tests
{
	/// <summary>
	/// A player at the engine, joined as the program joins a shell: the engine
	/// loads the world it finds, registers a client, and beats.
	/// </summary>
	public class Player
	{
		public Engine Engine;
		public ShellClient Client;

		public Player()
		{
			Engine = Engine.GetInstance();
			// Only this constructor initializes; the other joins an engine that is already
			// running, so players share one world.
			Engine.Initialize();
			Client = Engine.RegisterClient("Test Shell");
		}

		public Player(Engine engine)
		{
			Engine = engine;
			// A second client on the same engine, in the same world as the first.
			Client = Engine.RegisterClient("Test Shell");
		}

		/// <summary>
		/// Beats the engine and returns what came back since the last call.
		/// </summary>
		public string Beat(int beats)
		{
			for (int i = 0; i < beats; i++)
				Engine.HeartBeat();
			StringBuilder sb = new StringBuilder();
			while (Client.HasIncomingMessages())
				sb.Append(Client.PopIncomingMessage()).Append('\n');
			return sb.ToString();
		}

		/// <summary>
		/// Types a command and returns the answer.
		/// </summary>
		public string Type(string command)
		{
			Client.AddOutgoingMessage(command);
			// Three beats are given for the reply to come back; the tests rely on that.
			return Beat(3);
		}

		/// <summary>
		/// Types each of the '|'-separated commands and returns all the answers.
		/// </summary>
		public string Walk(string commands)
		{
			StringBuilder sb = new StringBuilder();
			// Commands are split on '|', so no single command can contain one.
			foreach (string command in commands.Split('|'))
				sb.Append(Type(command));
			return sb.ToString();
		}

		public const string ToHub = "search shelves|get pass|get mop|open door|go door|w|w";
		/// <summary>
		/// Each route extends the previous one, so a change to ToHub moves every route that builds
		/// on it.
		/// </summary>
		public const string ToCrewHub = ToHub + "|u|use pass in panel|open door|go door";
		public const string ToCrystal = ToCrewHub + "|w|w|w|s|search bed|get crystal|n|e|e|e|go door|d|n|n|n|use crystal in console";
	}
}
