using System;
using System.Net.Sockets;

namespace LIFE
{
	/// <summary>
	/// A shell that talks to a remote client over a socket.
	/// </summary>
	public class ShellSocket : ShellBase, ISocketClient
	{
		private SocketHandler mSocket;	// the low level socket wrapper
		private int mInstance;			// the instance ID of this object

		// authentication information
		private Profile mAuth = null;

		// input buffer to emulate storage from multiple remote parsing messages
		private string InputBuffer = "";

		public ShellSocket(Engine engine, int instance, SocketHandler socket) : base(engine)
		{
			mInstance = instance;
			mClient.IsAdmin = false;

		    mSocket = socket;
			// Handlers are attached in the constructor, before SocketManager calls handler.Start,
			// which raises OnStart without a null check.
			mSocket.OnStart += new SocketHandlerStartDelegate(this.OnStart);
			mSocket.OnClose += new SocketHandlerCloseDelegate(this.OnClose);
			mSocket.OnMessage += new SocketHandlerMessageDelegate(this.OnMessage);
		}

		public override ShellState Parse(string rawInput, string[] input)
		{
			// A typed line is queued as outgoing so the engine's next beat can hand it to the
			// persona.
			mClient.AddOutgoingMessage(rawInput);

			HandleMessages();

			if (mAbort)
				return ShellState.Close;
			
			return ShellState.Running;
		}

		public SocketHandler Socket
		{
			get
			{
				return mSocket;
			}
		}

		#region ISocketClient Members
		public void OnStart()
		{
			Console.WriteLine("Client " + mInstance + " Started");
		}

		public void OnClose()
		{
			Console.WriteLine("Client " + mInstance + " Closed");
			Abort();
		}

		public void OnMessage(string stringBit)
		{
			// OnMessage runs on the socket callback thread while GetNextChar runs on the shell
			// thread, so both lock the buffer.
			lock(this)
				InputBuffer += stringBit;
		}
		#endregion

		#region ISocketSender

		public override void SendToShell(string toOutput)
		{
			// Platform newlines become CRLF, as telnet-style clients expect.
			mSocket.Send( toOutput.Replace( System.Environment.NewLine, "\r\n" ) );
		}

		public override void SendToShellNewLine()
		{
			mSocket.Send("\r\n");
		}

		/// <summary>
		/// send backspaces to the client.
		/// client support is optional
		/// </summary>
		/// <param name="chars"></param>
		public override void RemoveCharsFromShell(int chars)
		{
			for(int i = 0; i < chars; i++)
				mSocket.Send( ((char)8).ToString() );
		}

		public override bool IsCharWaiting()
		{
			// Callers should check this before GetNextChar, which throws on an empty buffer.
			return InputBuffer.Length > 0;
		}

		public override char GetNextChar()
		{
			lock(this)
			{
				char retChar = InputBuffer[0];
				InputBuffer = InputBuffer.Substring(1);

				return retChar;
			}
		}

		#endregion

	}

	public class SimpleSocketClient : ISocketClient 
	{
		#region ISocketClient Members

		public SimpleSocketClient()
		{
		}

		public void OnStart()
		{
			Console.WriteLine("Client Started");
		}

		public void OnClose()
		{
			Console.WriteLine("Client Closed");
		}

		public void OnMessage(string stringBit)
		{
			Console.WriteLine("Client got bit:"+stringBit);
		}

		#endregion
	}

}
