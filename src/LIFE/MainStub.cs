using System;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Terminal;

namespace LIFE
{
	/// <summary>
	/// Class containing the Main() entry point. 
	/// </summary>
	class MainStub
	{
		public const int PORT_NUMBER = 60000;

		//------ Main entry point.
		[STAThread]
		static void Main(string[] args)
		{
			// Parse out load management arguments.
		 
			// Assume player character (PC) operation mode.
			bool isServer = false;

			// Only an exact "-server" as the first argument selects server mode; any other
			// arguments are ignored.
			if (args.Length > 0 && args[0] == "-server")
			{
				// Server operation mode.
				isServer = true;
			}

			// Get a Singleton instance of the Engine.
			Engine e = Engine.GetInstance();

			// Initialize the Engine.
			e.Initialize();

			MainStub stub = new MainStub(e);

			Thread consoleThread =
				new Thread(new ThreadStart(stub.LaunchConsole));

			consoleThread.Start();

			// Create ShellSocketFactory here and pass it into
			// the SocketManager's constructor.

			// This is a specific example that will cause different
			// types of Sockets to update different parts of the
			// Server.

			IClientFactory shellFactory = 
				new ShellSocketFactory(e);

			SocketManager manager = 
				new SocketManager(PORT_NUMBER, shellFactory, isServer);

			Thread socketThread =
				new Thread(new ThreadStart(manager.LaunchServer));

			socketThread.Start();

			Thread engineThread =
				new Thread(new ThreadStart(e.Start));

			engineThread.Start();
 
			// Checks every 10 ms; either the console window closing, which sets ShutdownNow, or
			// the socket manager shutting down ends the run.
			while (!e.ShutdownNow && !manager.IsShutdown)
			{
				// Wait for the server to be told we're outta here;
				// or for our own flag to fire set.
				Thread.Sleep(10);
			}

			Console.WriteLine("LIFE shutting down.");

			// Attempt to shut down the Manager
			if (!manager.IsShutdown)
				manager.Shutdown();

			// Notify the Engine of shutdown.
			e.NotifyStop();
			
			// Wait up to 2 seconds for the engine to notify itself
			// of halting.
			for (int i = 0; i < 20; i++)
			{
				// Twenty checks at 100 ms give the two-second limit; after that, threads still
				// alive are aborted.
				if (e.QueryStatus() == EngineStatus.NotRunning)
					break;

				Thread.Sleep(100);
			}

			// Kill the other threads.

			if (engineThread.IsAlive)
				engineThread.Abort();

			if (socketThread.IsAlive)
				socketThread.Abort();
		}
 
		private Engine myEngine = null;

		//------ Make sure we have a reference to the running Engine object.
		public MainStub(Engine engine)
		{
			myEngine = engine;
		}
 
		//------ Launch the Shell terminal in this thread's context.
		public void LaunchConsole()
		{
			MainForm shell = new MainForm("LIFE Game Module - 'Getting Back To Sleep'");
			shell.Show();
			// Window messages are pumped by hand because no Application.Run loop runs on this
			// thread; closing the window ends the loop and requests engine shutdown.
			while (shell.Visible)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}

			if (myEngine != null)
				myEngine.ShutdownNow = true;
		}
	}
}
