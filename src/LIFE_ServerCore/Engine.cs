using System;
using System.IO;
using System.Threading;
using TOOLS.Tools.Common;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;

namespace LIFE
{
	/// <summary>
	/// Summary description for Engine.
	/// </summary>
	public class Engine
	{
		// an collection of the engine clients
		private ArrayList mClients = new ArrayList();

		// the current world attached to the engine
		private World mWorld = null;

		/// <summary>
		/// A flag to indicate whether the engine should shutdown now.
		/// </summary>
		public bool ShutdownNow = false;

		/// <summary>
		/// A flag to indicate whether the dll plugin has been loaded
		/// </summary>
		public bool IsInitialized = false;

		/// <summary>
		/// An inter thread flag to stop processing commands, can only be set from outside engine
		/// </summary>
		private bool bStopRequest = false;

		/// <summary>
		/// An internal flag for cleaning up resources.
		/// </summary>
		private bool bCleanedup = false;
		private int beats = 0;

		/// <summary>
		/// Every raw line handed to a persona is appended here, in order, so the crash log can
		/// replay the session.
		/// </summary>
		private ArrayList mCrashLog = new ArrayList();

		protected Engine()
		{

		}

		/// <summary>
		/// A new Engine is returned on every call; there is no shared instance.
		/// </summary>
		public static Engine GetInstance()
		{
			return new Engine();
		}

		// starts up the processing loop and doesn't quit until thrown a stop signal
		/// <summary>
		/// Starts the evaluation (blocking) loop so that computational processing can start.
		/// </summary>
		public void Start()
		{
			// The world plug-in is loaded before the first beat, since each beat ends with
			// mWorld.HeartBeat.
			Initialize();

			while (!bStopRequest)
			{
				// Roughly ten beats a second; the sleep comes before each beat, so the first beat
				// runs about 100 ms after start.
				Thread.Sleep(100);
				HeartBeat();
			}
			Shutdown();
		}

		/// <summary>
		/// Sends a thread-safe message that the Start() processing loop should end.
		/// </summary>
		public void NotifyStop()
		{
			// Only sets the flag: Start finishes its current sleep and beat, then runs Shutdown.
			bStopRequest = true;
		}


		/// <summary>
		/// Forces a cycle on the engine command processing thread
		/// </summary>
		public void HeartBeat()
		{
			beats++;
			foreach(ShellClient client in mClients)
			{
				if (client.Timeout > 0)
					client.Timeout--;
			}

			// loop through the connected clients handling any new commands
			foreach(ShellClient client in mClients)
			{
				
				// we have to check outgoing messages because some may be inerted directly by the engine
				// because of the semi-component structure of the world
				if (client.HasOutgoingMessages() && client.Timeout == 0)
				{
					try
					{
						//snatch out the next outgoing command
						string str = client.PopOutgoingMessage();
						// Logged before Parse so the line that caused a crash is in the log.
						mCrashLog.Add(str);
						client.Persona.Parse(new Command(Command.CommandType.Raw, str), client);
						// The countdown runs before the check, so 2 means 2→1 skips and 1→0 runs:
						// at most one line per client every two beats.
						client.Timeout = 2;
					}
					catch(System.InvalidOperationException ex) // should never get queue empty in main loop
					{
						ex = null;
					}
					catch(Exception ex)
					{
							// The player is told, the log is written, and the loop moves on to the
							// next client; Timeout is not reset on this path.
							LIFE.Commands.CmdInfo cmd = LIFE.Commands.CmdInfo.GetInstance(client.Persona, null, "Ouch, the game module has hit a bug!  Please send 'crash.log' the author!");
						client.Persona.SendMessage(cmd);
						WriteCrashLog(ex);
					}
				}
					
			}
			mWorld.HeartBeat();
		}

		#region STATUS METHODS

		/// <summary>
		/// Queries the thread pool to see if the command processing loop is running
		/// </summary>
		/// <returns>An EngineStatus of either running or stopped</returns>
		public EngineStatus QueryStatus()
		{
			// Reports Running from construction until Shutdown has run, even if Start was never
			// called.
			if (!bCleanedup)
			{
				return EngineStatus.Running;
			}
			return EngineStatus.NotRunning;
		}
		#endregion

		/// <summary>
		/// Registers a Client to the engine.  A Shell instance, such as a SocketHandler, Console handler,
		/// TTY, or the like should call RegisterClient.  An EngineClient instance
		/// will be returned by this method, which should be treated as an opaque handle to the engine.
		/// </summary>
		/// <param name="name">The name of the client</param>
		/// <returns>The registered client</returns>
		public ShellClient RegisterClient(string name)
		{
			LIFE.ShellClient client =  LIFE.ShellClient.GetInstance(name, this);
			mClients.Add(client);
			// Once a world exists, later clients get their persona from it; the first client with
			// no world creates a bare World and a Guest persona placed at StartingLocation, or
			// NetherLocation when that is null.
			if (mWorld != null)
				client.Persona = mWorld.AssignPersona(client);
			else
			{
				// placeholder, simulates No World Loaded class
				mWorld = new World();
				client.Persona = new LIFE.Persona(client, "Guest");
				if(mWorld.StartingLocation == null)
					this.mWorld.NetherLocation.AddActor(client.Persona);
				else
					this.mWorld.StartingLocation.AddActor(client.Persona);
			}
			return client;


		}


		/// <summary>
		/// Loads the world module, unless it is already loaded.
		/// </summary>
		public void Initialize()
		{
			// return if no reinit is needed
			if (IsInitialized )
				return;

			Assembly thisExe;

			// Get bearings . . 
			thisExe = System.Reflection.Assembly.GetExecutingAssembly();

			// hunt down all assemblies that implement the IWorld interface
			Type[] worlds = PlugInManager.FindImplementers("IWorld",
				Path.GetDirectoryName(thisExe.Location));

			// Only the first implementer found is loaded.
			if (worlds.Length > 0)
			{
				// get the world that needs loaded
				mWorld = (World)PlugInManager.CreateInstanceOfType(worlds[0]);
				Console.WriteLine("Using world: "+mWorld.Name);
				IsInitialized = true;
			}
			else
			{
				// IsInitialized stays false, so a later call to Initialize looks again.
				MessageBox.Show("LIFE was unable to load a world module.  Please check your installation.");
			}
		}


		/// <summary>
		/// Clean up
		/// </summary>
		private void Shutdown()
		{
			bCleanedup = true;
		}

		private void WriteCrashLog(Exception ex)
		{
			Assembly thisExe;
			thisExe = System.Reflection.Assembly.GetExecutingAssembly();
			// The StreamWriter path constructor overwrites, so crash.log beside the executable
			// holds only the latest crash.
			StreamWriter writer = new StreamWriter(Path.GetDirectoryName(thisExe.Location)+"\\crash.log");

			writer.WriteLine("LIFE Engine debug log for crash");
			writer.WriteLine("Loaded module: "+mWorld.Name+" Assembly: "+mWorld.GetType().FullName);
			writer.WriteLine("Crash on Heartbeat "+mWorld.BeatCount.ToString()+" Msg:"+ex.Message);
			writer.WriteLine("---- Begin log");
			foreach(string cmd in mCrashLog)
				writer.WriteLine("cmd >"+cmd);
			writer.WriteLine("Encountered: "+ex.ToString());

			writer.WriteLine("---- End Log");
			writer.Close();
		}


	}
}
