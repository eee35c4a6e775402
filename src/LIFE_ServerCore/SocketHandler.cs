using System;
using System.Text;
using System.Net.Sockets;


namespace LIFE
{
	/// <summary>
	/// Wraps a connected client socket and reads its input one byte at a time.
	/// </summary>
	public class SocketHandler 
	{

		/// <summary>
		/// The event for indicating the socket handler object has connected
		/// </summary>
		public event SocketHandlerStartDelegate OnStart;

		/// <summary>
		/// The event for closing socket connections
		/// </summary>
		public event SocketHandlerCloseDelegate OnClose;

		/// <summary>
		/// The event for indicating incoming data.
		/// </summary>
		public event SocketHandlerMessageDelegate OnMessage;




		// socket to listen on
		private Socket clientSock = null;

		// all input is received as bytes--we need a place to put it, and then 
		// special case the \n \r and \r\n's
		byte[] mBuffer = new Byte[1];		// 1 byte at a time remains the best way to get readlines working

		/// <summary>
		/// Set only at the end of Close; others read it to skip sockets already closed.
		/// </summary>
		public bool bClosed = false;		// indicator for this objects state

		/// <summary>
		/// accumlated mBuffer for commands
		/// </summary>
		public StringBuilder Buffer = new StringBuilder();


		public SocketHandler(Socket clientSocket)
		{
			// copy in our arguments
			clientSock = clientSocket;

		}

		/// <summary>
		/// Kickstart the socket and wait for input netBuffers . call from client thread to join
		/// </summary>
		public void Start()
		{
			// The greeting is sent before listeners hear OnStart and before the first read is
			// posted.
			clientSock.Send( System.Text.Encoding.ASCII.GetBytes("<<Welcome to Live Interactive Fiction Engine>>\r\n") );
			OnStart();

			SetupNextRead();

		}

		/// <summary>
		/// send data to the client
		/// </summary>
		/// <param name="toSend"></param>
		public void Send(string toSend)
		{

			try
			{
				// Encoding.ASCII turns characters above 127 into '?'.
				clientSock.Send(System.Text.Encoding.ASCII.GetBytes(toSend));
			}
			catch
			{
				// Any send failure closes the connection instead of throwing.
				Close();
			}
		}


		// Continues processing after receiving data
		private void ReceiveCallBack( IAsyncResult result )
		{
			//  get whatever data came back from the stream 
			int count = 0;

			try
			{
				count = clientSock.EndReceive(result);
			}
			catch
			{
				Close();
			}

			if (!bClosed)
			{
	 
				// Zero bytes means the peer closed its side.
				if(count == 0)
				{
					this.Close();
				}
				// dump the incoming buffer as the next command to exec
				else
				{
					// AsyncState is the one-byte mBuffer, so each event carries a single
					// character; it is read before the next receive reuses the buffer.
					OnMessage( System.Text.Encoding.ASCII.GetString((byte[])result.AsyncState) );
				}

				// process the next receiving set
				SetupNextRead();
			}
		}

		/// <summary>
		/// Sets up an the next async listen on our object
		/// </summary>
		private void SetupNextRead()
		{
			if (clientSock.Connected)
			{
				// Begin to read data from our connectection
				try
				{
					IAsyncResult result = 
						clientSock.BeginReceive(
						mBuffer,				// place to put the data
						0,						// offset of 0
						mBuffer.Length,			// dont accept more bytes than buffer size
						SocketFlags.None,	 // no special socket flags
						new AsyncCallback(this.ReceiveCallBack),							// process the data i receive
						mBuffer	);
				}
				catch
				{
					Close();
				}
			}
		}


		/// <summary>
		/// Closes the connection and notifies the listeners.
		/// </summary>
		public void Close()
		{
			if (!bClosed)
			{
				// Listeners are told before the socket is shut, while bClosed is still false.
				OnClose();
				try
				{
					// Only the receive side is shut; a peer that already left throws
					// SocketException, which is ignored.
					clientSock.Shutdown(SocketShutdown.Receive);
				}
				catch (SocketException)
				{
					// the peer has already gone
				}
				clientSock.Close();
				bClosed = true;
			}
		}

	}
}
