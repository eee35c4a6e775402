/*
 * Builds a MainForm and reaches its private screen, parser and port by reflection, feeds them
 * VT100 text and checks the screen's cells, attributes, cursor, scroll region and pixels, and what
 * the port sends; the screen is 80 columns, so row r starts at cell r * 80.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Terminal;
using Xunit;
using Screen = Terminal.Screen;

namespace LIFE.Tests
{
	/// <summary>
	/// The terminal window (needs an X display: run under xvfb-run) and its TermParser.
	/// </summary>
	public class TerminalTests
	{
		[Fact]
		public void TextArrivingOnTheReadThreadLandsInTheScreen()
		{
			MainForm form = new MainForm("test");
			Screen scr = (Screen)Field(form, "mScreen");

			// ReadThread takes the form from this field.
			mForm = form;
			Thread reader = new Thread(new ThreadStart(ReadThread));
			reader.Start();
			reader.Join();
			// HandleInput hands the text to the window's thread, so messages are pumped, for up to
			// 200 tries of 10 ms, until row 1 shows it all.
			for (int i = 0; i < 200 && Row(scr, 1) != "red ok"; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			form.Close();

			Assert.Equal("hello", Row(scr, 0));
			Assert.Equal("red ok", Row(scr, 1));
			// Cell 80 is the "r" of row 1, written after ESC[31m; cell 84 is the "o" written after
			// ESC[0m.
			Assert.Equal(Color.FromArgb(255, 0, 0), scr.buf_attr[80].fg_col);
			Assert.Equal(Color.FromArgb(221, 221, 221), scr.buf_attr[84].fg_col);
			// "red ok" is 6 characters, so the cursor stands in column 6.
			Assert.Equal(6, scr.cursorX);
		}

		[Fact]
		public void ParserShowsPlainText()
		{
			MainForm form = new MainForm("test");
			Screen scr = (Screen)Field(form, "mScreen");
			TermParser parser = (TermParser)Field(form, "mParser");

			// "\r\n" starts the next row; after "cd" the cursor is at column 2 of row 1, counted
			// from 0.
			Assert.Equal(TermParser.VT100Parse.PARSER_SUCC, parser.ParseString("ab\r\ncd"));
			form.Close();

			Assert.Equal("ab", Row(scr, 0));
			Assert.Equal("cd", Row(scr, 1));
			Assert.Equal(2, scr.cursorX);
			Assert.Equal(1, scr.cursorY);
		}

		[Fact]
		public void ParserRunsSequencesWithTheirNumbers()
		{
			MainForm form = new MainForm("test");
			Screen scr = (Screen)Field(form, "mScreen");
			TermParser parser = (TermParser)Field(form, "mParser");

			// ESC[3;5H counts from 1, so "x" lands in row 2, column 4; ESC[1;34m makes it bold and
			// blue.
			Assert.Equal(TermParser.VT100Parse.PARSER_SUCC, parser.ParseString("\x1b[3;5H\x1b[1;34mx"));
			form.Close();

			Assert.Equal("    x", Row(scr, 2));
			Assert.True(scr.buf_attr[2 * 80 + 4].bold);
			Assert.Equal(Color.FromArgb(0, 0, 255), scr.buf_attr[2 * 80 + 4].fg_col);
		}

		[Fact]
		public void ParserWaitsForASequenceSplitAcrossInputs()
		{
			MainForm form = new MainForm("test");
			Screen scr = (Screen)Field(form, "mScreen");
			TermParser parser = (TermParser)Field(form, "mParser");

			// The sequence ends early, so the parser answers incomplete after showing "a"; the
			// next input completes ESC[31m and "b" is red.
			Assert.Equal(TermParser.VT100Parse.PARSER_ICMPL, parser.ParseString("a\x1b[3"));
			Assert.Equal("a", Row(scr, 0));
			Assert.Equal(TermParser.VT100Parse.PARSER_SUCC, parser.ParseString("1mb"));
			form.Close();

			Assert.Equal("ab", Row(scr, 0));
			Assert.Equal(Color.FromArgb(255, 0, 0), scr.buf_attr[1].fg_col);
		}

		[Fact]
		public void ParserDropsAnUnknownSequence()
		{
			MainForm form = new MainForm("test");
			Screen scr = (Screen)Field(form, "mScreen");
			TermParser parser = (TermParser)Field(form, "mParser");

			// Neither sequence is understood, so the call answers invalid, and the "b" lands next
			// to the "a".
			Assert.Equal(TermParser.VT100Parse.PARSER_INVAL, parser.ParseString("a\x1b[?25h\x1b[2z"));
			parser.ParseString("b");
			form.Close();

			Assert.Equal("ab", Row(scr, 0));
		}

		[Fact]
		public void SequencesWithoutNumbersOrPastTheEdgeStayOnTheScreen()
		{
			MainForm form = new MainForm("test");
			Screen scr = (Screen)Field(form, "mScreen");
			TermParser parser = (TermParser)Field(form, "mParser");

			// ESC[2J clears the screen.
			parser.ParseString("ab\r\ncd\x1b[2J");
			Assert.Equal("", Row(scr, 0));
			Assert.Equal("", Row(scr, 1));
			// ESC[r with no numbers sets the region back to all 25 rows.
			parser.ParseString("\x1b[2;5r\x1b[r");
			Assert.Equal(1, scr.scroll_t);
			Assert.Equal(25, scr.scroll_b);
			// A row alone puts the cursor in column 0: row 3 is index 2.
			parser.ParseString("\x1b[3H");
			Assert.Equal(2, scr.cursorY);
			Assert.Equal(0, scr.cursorX);
			// Down 99 stops at the last row, right 200 stops at column 79, and one left gives 78.
			parser.ParseString("\x1b[99B\x1b[200C\x1b[Dx");
			form.Close();

			Assert.Equal('x', scr.buf[24 * 80 + 78]);
		}

		[Fact]
		public void ScrollingMovesOnlyTheLinesOfTheRegion()
		{
			MainForm form = new MainForm("test");
			Screen scr = (Screen)Field(form, "mScreen");
			TermParser parser = (TermParser)Field(form, "mParser");

			// The region is rows 1 to 3; "keep" is in row 4; the last "\n" at the region's bottom
			// scrolls it up, dropping "a".
			parser.ParseString("\x1b[1;3r\x1b[4;1Hkeep\x1b[1;1Ha\r\nb\r\nc\n");
			Assert.Equal(new string[] { "b", "c", "", "keep" }, new string[] { Row(scr, 0), Row(scr, 1), Row(scr, 2), Row(scr, 3) });
			// Cursor up from the top row scrolls the region down, and row 4 stays.
			parser.ParseString("\x1b[1;1H\x1b[A");
			form.Close();

			Assert.Equal(new string[] { "", "b", "c", "keep" }, new string[] { Row(scr, 0), Row(scr, 1), Row(scr, 2), Row(scr, 3) });
		}

		[Fact]
		public void RepaintGivesEachCellItsOwnColours()
		{
			MainForm form = new MainForm("test");
			Screen scr = (Screen)Field(form, "mScreen");
			TermParser parser = (TermParser)Field(form, "mParser");
			// ESC[41m gives the space in column 1 a red background.
			parser.ParseString("a\x1b[41m \x1b[0m");

			Bitmap shot = new Bitmap(200, 50);
			form.gui.updateEntireScreen(Graphics.FromImage(shot));
			form.Close();

			// The pixel in the middle of column 1 must show that background.
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), shot.GetPixel((int)(scr.charW * 1.5), (int)(scr.charH / 2)).ToArgb());
		}

		[Fact]
		public void PortSendsWhatIsTypedAndNoticesALostConnection()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 60000);
			listener.Start();
			MainForm form = new MainForm("test");
			Serialport port = (Serialport)Field(form, "mPort");
			// Connect reaches the listener on the loopback address.
			port.Connect();
			Socket game = listener.AcceptSocket();
			listener.Stop();

			// Each character goes as one byte, and the euro sign arrives as '?'.
			port.WriteData("l\u20ac");
			byte[] got = new byte[2];
			// Receive may return fewer bytes than asked, so reading goes on until both arrive.
			for (int n = 0; n < 2; )
				n += game.Receive(got, n, 2 - n, SocketFlags.None);
			Assert.Equal(new byte[] { (byte)'l', (byte)'?' }, got);

			// A linger of 0 makes Close reset the connection; the port must notice within 100
			// tries of 10 ms.
			game.LingerState = new LingerOption(true, 0);
			game.Close();
			for (int i = 0; i < 100 && port.IsConnected; i++)
				Thread.Sleep(10);
			Assert.False(port.IsConnected);
			form.Close();
		}

		private MainForm mForm;

		/// <summary>
		/// Sends text as Serialport does: on its read thread, a character at a time.
		/// </summary>
		private void ReadThread()
		{
			// One character per call, in the same order as the port's reads.
			foreach (char c in "hello\r\n\x1b[31mred\x1b[0m ok")
				mForm.HandleInput(c.ToString());
		}

		/// <summary>
		/// A private field of the window (its screen and parser are not public).
		/// </summary>
		private static object Field(MainForm form, string name)
		{
			return typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// A row of the screen without its trailing blanks.
		/// </summary>
		private static string Row(Screen scr, int row)
		{
			// Takes the row's 80 cells and trims their trailing whitespace.
			return new string(scr.buf, row * 80, 80).TrimEnd();
		}
	}
}
