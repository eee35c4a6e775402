/*
 * Connects the terminal to the game over a TCP socket on the loopback address and passes each
 * received byte to MainForm as a character. Connect opens the socket and starts a read loop that
 * polls every 50 ms while IsConnected is set. Disconnect, a socket error while reading, or a
 * failed write poll clears that flag. Outgoing text is narrowed to one byte per character before
 * sending.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;

namespace Terminal
{
    public class Serialport
    {
        private Thread readThread = null;
        private Socket mSocket = null;
        private MainForm mParent = null;
        public bool IsConnected = false;

        public Serialport(MainForm parent)
        {
            mParent = parent;  
            // Connect replaces this thread with a new one before starting it.
            readThread = new Thread(new ThreadStart(ReadThread));
        }

        public void ReadThread()
        {
            byte[] data = new byte[ 256 ];
            while( IsConnected )
            {
                Thread.Sleep( 50 );
                if( mSocket != null )
                {
                    try
                    {
                        // A peek checks for data without consuming it, and the next Receive then
                        // takes up to 256 bytes.
                        int ret = mSocket.Receive(data, SocketFlags.Peek);
                        if( ret > 0 )
                        {
                            // Each byte becomes the character with the same code, so 233 arrives
                            // as 'é'.
                            ret = mSocket.Receive( data );
                            if( mParent != null )
                                for( int t = 0; t < ret; t++ )
                                    mParent.HandleInput( ( (char) data[ t ] ).ToString() ); 
                        }
                    }
                    catch (SocketException)
                    {
                        // the connection broke: stop reading, and say so
                        IsConnected = false;
                        if( mParent != null )
                            mParent.HandleInput( "\r\nThe connection to the game was lost.\r\n" );
                    }
                    catch (Exception)
                    {
                        // shit went bad
                    }
                }
            }
        }
        public void Setup() 
        {
            if (IsConnected )
            {
            }
        }

        public void Connect()
        {
            if (!IsConnected)
            {
                try
                {
                    mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // The port is LIFE.MainStub.PORT_NUMBER on the loopback address, so only a
                    // game server on the same machine is reached.
                    EndPoint endpoint = new IPEndPoint(IPAddress.Loopback, LIFE.MainStub.PORT_NUMBER);
                    mSocket.Connect(endpoint);

                    IsConnected = true;
                    this.readThread = new Thread(this.ReadThread);
                    readThread.Start();
                }
                catch (Exception e)
                {
                    mSocket.Close();
                    mSocket = null;
                    MessageBox.Show("Could not connect" + e.ToString());
                }
            }
        }

        public void Disconnect()
        {
            if (this.IsConnected)
            {
                readThread.Abort();
                this.IsConnected = false;
                mSocket.Close();
                mSocket = null;
            }
        }

        public void WriteData(string data)
        {
            if (this.mSocket != null)
            {
                // Waits up to 100 microseconds for the socket to be writable. If it is not, the
                // connection is treated as gone and closed.
                if (mSocket.Poll(100, SelectMode.SelectWrite))
                {
                    if (data != null)
                    {
                        char[] chars = data.ToCharArray();
                        byte[] bytes = new byte[chars.Length];
                        // Characters above 255 become '?', so 'é' (233) goes out as byte 233 but a
                        // Greek letter is sent as '?'.
                        for (int i = 0; i < chars.Length; i++)
                            bytes[i] = chars[i] > 255 ? (byte)'?' : Convert.ToByte(chars[i]);

                        mSocket.Send(bytes);
                    }
                }
                else
                {
                    mSocket.Close();
                    mSocket = null;
                    this.IsConnected = false;
                }
            }
        }
    }
}
