using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;

/// <summary>
/// This class manages all external connections.
/// </summary>
namespace LIFE
{
	internal class SocketManager
	{
		public IClientFactory mClientFactory;

		// the main listen socket
		private Socket listenSocket = null;

		// the listen end point . . associated with this
		// address and port
		private IPEndPoint localEp = null;

		// we will also allow this to have multiple live connections
		private ArrayList mShells = new ArrayList();

		// asynchronous AP currently support:
		// to test and see if we were successful, poll the status property
		// assume that state is not retainable, but can we rely on .net clean up code?

		private int listenPort = MainStub.PORT_NUMBER;		// the port to listen on

		private bool bShutdown = false;		// indicates whether we want to stop this process
		private bool mAllowMultiple = true;

		public bool IsShutdown = false;		// indicates the server has closed down the listen-port and no new
		// connections will be accepted.  Note that clients may still be connected!

		public SocketManager(int portNumber, IClientFactory clientFactory,
			bool AllowMultiple)
		{
			// set our end point
			listenPort = portNumber;

			// Bound to the loopback address, so only connections from this machine are accepted.
			localEp = new IPEndPoint(IPAddress.Loopback, listenPort);
			mClientFactory = clientFactory;
			mAllowMultiple = AllowMultiple;
		}

		/// <summary>
		/// Launch the listen server.  This blocks execution of the server process until the
		/// listen has stop or shutdown is called on the class. For example, this means that
		/// a Telnet server, if started from calling thread 0, would not allow any other
		/// threads to execute once Listen was called.
		/// </summary>
		public void LaunchServer()
		{
			// ON THE VISTA, THIS LINE SHOWS SECURITY ACCESS VIOLATION
			// because the program was not debugging!!!
			listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

			// associate the listen socket with our end point
			listenSocket.Bind(localEp);

			// loop until we are told not to listen
			while(!this.bShutdown)
			{
				// we can listen to a new guy
				listenSocket.Listen(1);

				// Accept a connection from a client
				Socket acceptSocket;
				try
				{
					// Accept blocks; Shutdown closing listenSocket makes it throw, which ends the
					// loop.
					acceptSocket  = listenSocket.Accept();
				}
				catch
				{
					// this usually indicates the socket has been closed by shutdown notification
					// therefore, break
					bShutdown = true;
					break;
				}

				SocketHandler handler  = new SocketHandler(acceptSocket);
				// The factory must return a ShellSocket; the cast throws otherwise.
				ShellSocket shell = (ShellSocket)mClientFactory.GetInstance(handler);

				Thread shellThread = new Thread(new ThreadStart(shell.Execute));

				shellThread.Start();

				// Kept so HeartBeat and Shutdown can reach each shell's socket.
				mShells.Add(shell);

				// Sends the greeting and posts the first read only after the shell thread is
				// running.
				handler.Start();

				// if we dont allow multiple conns, dont look for more
				// until we kill this guy
				if(!mAllowMultiple)
				{
					// every 100ms, check the status of the engine
					while(!bShutdown)
					{
						// In single-connection mode the accept loop stays here, beating every 100
						// ms; HeartBeat calls Shutdown once the one socket closes, which ends both
						// loops.
						HeartBeat();
						Thread.Sleep(100);
					}

				}


			}
		}


		/// <summary>
		/// Force the server to stop listen and close all connections.
		/// </summary>
		public void Shutdown()
		{
			// set our flag 
			bShutdown = true;

			// close up the listening socket--this should cause an exception in Accept, which
			// will then be handled as a clean break to Accept()
			listenSocket.Close();

			// do nicer termination on currently running shells
			foreach(ShellSocket shell in mShells)
			{
				// Close checks bClosed itself; this test only skips the call.
				if (!shell.Socket.bClosed)
					shell.Socket.Close();
			}

			// Set after every shell has been closed.
			IsShutdown = true;
		}


		/// <summary>
		/// This method double checks the sockets TCP connect and shutsdown when the
		/// connection cannot be maintained.
		/// It should be called periodically by the engine, and cleans up socket resourcse.
		/// </summary>
		public void HeartBeat()
		{
			// double check all of our sockets
			foreach(ShellSocket shell in mShells)
			{
				if(shell.Socket.bClosed)
				{
					try
					{
						// A no-op when already closed; any error is swallowed.
						shell.Socket.Close();
					}
					catch
					{}
					// Removing from mShells breaks the foreach enumerator, so the loop stops right
					// after; at most one closed shell is dropped per beat.
					mShells.Remove(shell);
					if (!mAllowMultiple)
					{
						Shutdown();
					}
					break;
				}
			}
		}

	}
}
