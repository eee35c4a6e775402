using System;
using System.Threading;
using TOOLS.Tools.Common;
using System.Windows.Forms;


namespace LIFE
{
	/// <summary>
	/// Base class for an interactive shell attached to the engine.
	/// </summary>
	public class ShellBase
	{
		protected Engine mEngine;		// the engine to connect to

		protected System.Text.StringBuilder Buffer = null;		// the buffer to remove from

		protected ShellClient mClient = null;		// the client object

		protected bool mAbort = false;		// whether to shut down the event loop

		public ShellBase(Engine engine)
		{
			mEngine = engine;
			// Every shell registers as an engine client with admin rights and the alias "guest".
			mClient = mEngine.RegisterClient("Base Shell");
			mClient.IsAdmin = true;
			mClient.Aliases = new string[] {"guest" };
			mClient.Description = "A person.";
		}

		/// <summary>
		/// Blocks the calling thread until Parse returns a state other than Running or Abort sets
		/// mAbort.
		/// </summary>
		public void Execute()
		{

			// sleep a bit
			Thread.Sleep(150);

			this.SendToShell("> ");

			ShellState state = ShellState.Running;

			// initialize the buffer
			Buffer = new System.Text.StringBuilder();

			// main loop
			while(state == ShellState.Running && !this.mAbort)
			{
				// Waiting keys come first; server messages are only drained, followed by a 10 ms
				// sleep, when no key is waiting.
				if( this.IsCharWaiting())
				{
					// get a character

					char c = this.GetNextChar();

					// if we can't look at it, don't bother drawing it
					if (c != (char)0 && c != '\r' && c != '\n')
					{
						// backspace case
						if (c == (char)8)
						{
							// Backspace on an empty line is ignored, so the prompt is never
							// erased.
							if(Buffer.Length > 0)
							{
								Buffer.Remove(Buffer.Length - 1, 1);
								this.RemoveCharsFromShell(1);
							}
						}
						else
						{
							this.SendToShell(c.ToString());
							Buffer.Append(c.ToString());
						}

					}
					// there is a return, scrap out
					if(c == '\r')
					{
						// Split on single spaces: an empty line gives one empty token, so Parse
						// always has an input[0].
						string input = Buffer.ToString();

						string[] tokens = input.Split(' ');

						state = Parse(input, tokens);

						// Each line starts with a fresh buffer; the old text has already been
						// passed to Parse.
						Buffer = new System.Text.StringBuilder();

						this.SendToShellNewLine();
						this.SendToShell("> ");
					}
				}
				else
				{
	
					// try to transmit anything from the server
					HandleMessages();

					// standard idle wait, 10ms
					Thread.Sleep(10);
					
				}
			}
		}


		// external hook to close the shell down
		public virtual void Abort()
		{
			mAbort = true;
		}

		public virtual ShellState Parse(string rawInput, string[] input)
		{
			// "exit" as the first word, in any case, closes the shell; every other line goes to
			// the client as raw text.
			if (input[0].ToLower() == "exit")
			{
				return ShellState.Close;
			}

			// Add the command to more appropriate Command center
			mClient.AddOutgoingMessage(rawInput);

			// try to transmit anything from the server
			HandleMessages();
							
			return ShellState.Running;
		}

		public virtual void HandleMessages()
		{

			// try to transmit anything from the server
			while(mClient.HasIncomingMessages())
			{
				// print the string to the client
				string message = mClient.PopIncomingMessage();
				

				// Erases the "> " prompt plus the half-typed line, prints the message, then
				// redraws both. With "look" typed, 6 characters are removed.
				RemoveCharsFromShell( Buffer.Length + 2 );

				this.SendToShell(message);
				this.SendToShellNewLine();

				//clear out the line, send the response, and send the prompt
				this.SendToShell("> " + Buffer.ToString());
			}

		}



		/// <summary>
		/// The base I/O methods do nothing and IsCharWaiting is always false, so subclasses must
		/// supply input and output.
		/// </summary>
		public virtual void SendToShell(string toOutput)
		{

		}

		/// <summary>
		/// Removes data from the scrolling console
		/// </summary>
		/// <param name="chars"></param>
		public virtual void RemoveCharsFromShell(int chars)
		{
		}

		public virtual bool IsCharWaiting()
		{
			return false;
		}

		public virtual void SendToShellNewLine()
		{
		}
		
		public virtual char GetNextChar()
		{
			return (char)0;
		}
	}

}
