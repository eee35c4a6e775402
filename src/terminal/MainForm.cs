using System;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Terminal
{
	/// <summary>
	/// The terminal window: an 80x25 VT100 screen that plays the game over the engine's port.
	/// </summary>
	public class MainForm : Form
	{
		public Caret caret;
		public GUI gui;
		public Font terminalFont;
		public Font terminalFontBold;
		public Font terminalFontUnderline;
		public Font terminalFontBoldUnderline;

		private Screen mScreen;
		private TermParser mParser;
		private Serialport mPort;

		/// <summary>
		/// Filled on the port's read thread and emptied on the window's thread; every access takes
		/// its lock.
		/// </summary>
		private StringBuilder mArrived = new StringBuilder();

		/// <summary>
		/// Builds the window, its screen and the terminal parts; does not connect yet.
		/// </summary>
		public MainForm(string title)
		{
			Text = title;
			BackColor = Color.Black;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;

			MenuItem file = new MenuItem("&File");
			file.MenuItems.Add(new MenuItem("E&xit", new EventHandler(OnExit)));
			Menu = new MainMenu(new MenuItem[] { file });

			terminalFont = new Font(FontFamily.GenericMonospace, 10);
			terminalFontBold = new Font(terminalFont, FontStyle.Bold);
			terminalFontUnderline = new Font(terminalFont, FontStyle.Underline);
			terminalFontBoldUnderline = new Font(terminalFont, FontStyle.Bold | FontStyle.Underline);

			mScreen = new Screen();
			mScreen.cols = GUI.BUFFER_WIDTH;
			mScreen.lines = GUI.BUFFER_HEIGHT;
			// Rows are 1-based here; the scroll region spans the whole screen.
			mScreen.scroll_t = 1;
			mScreen.scroll_b = GUI.BUFFER_HEIGHT;

			// A row is drawn as one string: the cell width is its advance per character.
			Graphics g = Graphics.FromHwnd(IntPtr.Zero);
			string row = new string('M', GUI.BUFFER_WIDTH);
			// Subtracting one "M" cancels the padding MeasureString adds once per string. A row
			// measuring 801 and an "M" measuring 11 at width 80 give (801 - 11) / 79 = 10.
			mScreen.charW = (g.MeasureString(row, terminalFont).Width - g.MeasureString("M", terminalFont).Width) / (GUI.BUFFER_WIDTH - 1);
			mScreen.charH = terminalFont.Height;
			g.Dispose();

			caret = new Caret(this);
			caret.size = new Size((int)Math.Ceiling(mScreen.charW), (int)mScreen.charH);
			// The width is rounded up so the last column is not clipped.
			ClientSize = new Size((int)Math.Ceiling(mScreen.charW * GUI.BUFFER_WIDTH), (int)mScreen.charH * GUI.BUFFER_HEIGHT);

			TermCommands commands = new TermCommands(mScreen, this);
			gui = new GUI(commands, this, mScreen);
			mParser = new TermParser(commands, this);
			mPort = new Serialport(this);
			gui.reset_buf(mScreen);
		}

		/// <summary>
		/// Scrolls the screen a line, down (text moves up) or up.
		/// </summary>
		public void ScrollBuffer(bool goDownward)
		{
			gui.goodScroll(goDownward);
		}

		/// <summary>
		/// Takes text that arrived from the engine; Serialport calls it on its read thread.
		/// </summary>
		public void HandleInput(string data)
		{
			lock (mArrived)
			{
				mArrived.Append(data);
			}
			// Several queued calls may run after one of them has already taken all the text.
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(ShowArrived));
			else
				ShowArrived();
		}

		/// <summary>
		/// Parses all that arrived, in order, on the window's thread (Mono may run
		/// BeginInvoke calls out of order), and moves the cursor. Holding the caret
		/// keeps its blinking thread from drawing a half-moved cursor; hiding it first
		/// keeps no caret behind on the row the cursor leaves.
		/// </summary>
		private void ShowArrived()
		{
			string data;
			lock (mArrived)
			{
				data = mArrived.ToString();
				mArrived.Length = 0;
			}
			// An earlier ShowArrived may already have consumed this text.
			if (data.Length == 0)
				return;

			lock (caret)
			{
				gui.HideCaret();
				mParser.ParseString(data);
				gui.updateCursor();
			}
		}

		/// <summary>
		/// Connects once the engine listens: Main starts this window before the listener.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Waits at most 50 x 100 ms = 5 seconds, then connects whether or not the engine is
			// listening.
			for (int wait = 0; wait < 50 && !IsListening(); wait++)
			{
				Thread.Sleep(100);
			}
			mPort.Connect();
		}

		/// <summary>
		/// Whether the engine listens on its port yet, found without connecting (that would
		/// use up its one connection). Mono lists every socket among the listeners and gives
		/// the states with the connections; .NET lists only listeners there, and no connections.
		/// </summary>
		private bool IsListening()
		{
			IPGlobalProperties ip = IPGlobalProperties.GetIPGlobalProperties();
			bool inUse = false;
			foreach (TcpConnectionInformation connection in ip.GetActiveTcpConnections())
			{
				if (connection.LocalEndPoint.Port == LIFE.MainStub.PORT_NUMBER)
				{
					if (connection.State == TcpState.Listen)
						return true;
					// A non-listening entry on the port means this list carries socket states, so
					// a missing Listen state is final and the listener list is not consulted.
					inUse = true;
				}
			}
			if (inUse)
				return false;

			foreach (IPEndPoint listener in ip.GetActiveTcpListeners())
			{
				if (listener.Port == LIFE.MainStub.PORT_NUMBER)
					return true;
			}
			return false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			gui.updateEntireScreen(e.Graphics);
		}

		/// <summary>
		/// Sends a typed key to the engine: Enter as '\r', Backspace as '\b'.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			char key = e.KeyChar;
			// The engine expects '\r' for Enter, so a '\n' is converted.
			if (key == '\n')
				key = '\r';
			mPort.WriteData(key.ToString());
			e.Handled = true;
		}

		/// <summary>
		/// Closing ends the read thread and the caret's blinking.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// Disconnecting first stops new input from arriving while the caret shuts down.
			mPort.Disconnect();
			// Taken so Stop cannot run while ShowArrived is moving the cursor.
			lock (caret)
			{
				caret.Stop();
			}
			base.OnClosed(e);
		}

		private void OnExit(object sender, EventArgs e)
		{
			Close();
		}
	}
}
