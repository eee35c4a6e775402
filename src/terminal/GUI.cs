/*
 * Draws an 80x25 character terminal straight onto the parent form's window. ProcessCharacter
 * either moves the cursor through TermCommands or stores the character and the current attributes
 * in the Screen's parallel buf and buf_attr arrays, indexed row*cols+col, then repaints that row.
 * Drawing methods lock the form's Caret, which the blink timer also locks, so their draws don't
 * overlap. goodScroll shifts the scroll region one line and invalidates the form instead of
 * drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Text;
using System.Timers;

using System.Security.Cryptography;

using Tools;

namespace Terminal {
        public class GUI {
	public const int BUFFER_WIDTH = 80;
	public const int BUFFER_HEIGHT = 25;

	/// <summary>
	/// 2000 cells is the 80x25 grid, and adding BUFFER_WIDTH gives 2080, one row more.
	/// </summary>
	public const int BUFSIZE = 2000+BUFFER_WIDTH;
	Screen scr = null;
	TermCommands cmds = null;
	MainForm mParent = null;
	int[] NULL_PARAMS = new int[0];
    Graphics myGfx = null;

	public GUI(TermCommands cmdsNew, MainForm parent, Screen newscr) {
		mParent = parent;
		cmds = cmdsNew;
		scr = newscr;
myGfx = Graphics.FromHwnd(mParent.Handle);
	}

	public int ProcessCharacter(char ch)
	{
		if (ch == '\x1b') { // Escape
		}
		else if (ch == '\b') { // backspace
				// Backspace moves left, blanks that cell in the current attributes and redraws the
				// row, leaving the cursor on the blank.
				cmds.cursor_l(NULL_PARAMS);
				changeBuf(' ');
				changeScreen();
		}
		else if (ch == '\r') { // carriage return
			// Carriage return only resets the column and line feed only moves down, so a new line
			// needs both.
			scr.cursorX = 0;
		}
		else if (ch == '\n') { // line feed (new line)
                        cmds.cursor_d(NULL_PARAMS);

		}
		else if (ch == '\a') { // bell
			MessageBeep();
		}
		else if (ch == '\x0f') { //SI - go out of wide width mode
			// SI rounds an odd column up to the next even one; for example, 5 becomes 6.
			while (scr.cursorX % 2 != 0) {
				scr.cursorX++;
			}
		}
		else {
			// Storing and redrawing before cursor_r makes the repainted row the one holding the
			// new character.
			changeBuf(ch);
			//update Screen graphics
			changeScreen();
			cmds.cursor_r(NULL_PARAMS);
		}
		return 0;
	}

	public void changeBuf(char ch) {
                // For example, row 2, column 5 with 80 columns gives 165. Attributes are kept per
                // cell, so later changes leave existing text as drawn.
                int pos = scr.cursorY*scr.cols+scr.cursorX;
                scr.buf[pos] = ch;
                scr.buf_attr[pos] = scr.currAttribs;
	}

	public void updateCursor() {
		// Redraws the cursor row and puts the caret at the cursor cell's pixel origin, then draws
		// it. For example, cell (3,1) with 8x16 cells gives (24,16). One lock keeps a blink from
		// landing mid-update.
		lock(mParent.caret) {
		changeScreen();
		SetCaretPos((int)(scr.cursorX*scr.charW), (int)(scr.cursorY*scr.charH));
		ShowCaret();
		}
	}


	public void ShowCaret() {
	lock(mParent.caret) {
		mParent.caret.Start();
		// A lime block is drawn over the caret bounds. The cursor cell's glyph then goes on top
		// without background, so it stays visible.
		myGfx.FillRectangle(Brushes.Lime, mParent.caret.x, mParent.caret.y, mParent.caret.size.Width, mParent.caret.size.Height);
		DrawCharacter(false);
	}
	}

	public void HideCaret() {
	lock(mParent.caret) {
		DrawCharacter(true);
	}
	}

public void SetCaretPos(int x, int y) {
	lock(mParent.caret) {
	mParent.caret.x = x;
	mParent.caret.y = y;
	}
}

	public void DrawCharacter(bool withBackground) {
	lock(mParent.caret) {
		int row = scr.cursorY;
		int col = scr.cursorX;
		
		int pos = row*scr.cols+col;
			charAttribs attr = scr.buf_attr[pos];
			Font selectFont;
			if (scr.buf_attr[pos].bold && scr.buf_attr[pos].ul) { selectFont = mParent.terminalFontBoldUnderline; }
			else if (scr.buf_attr[pos].ul) { selectFont = mParent.terminalFontUnderline; }
			else if (scr.buf_attr[pos].bold) { selectFont = mParent.terminalFontBold; }
			else { selectFont = mParent.terminalFont; }

			Brush brush = new SolidBrush(attr.fg_col);
		
		float x = col*scr.charW;
		float y = row*scr.charH;

		if (withBackground == true) {
		Brush back = new SolidBrush(attr.bg_col);
		myGfx.FillRectangle(back, (int)(x), (int)(y), mParent.caret.size.Width, mParent.caret.size.Height);
		back.Dispose();
		}
						myGfx.DrawString(scr.buf[pos].ToString(), selectFont, brush, x, y);
		brush.Dispose();
	}
	}

	public void changeScreen() {
	lock(mParent.caret) {
	// This will redraw a whole row, a run of cells with the same attributes at a time.
		int row = scr.cursorY;
		// col advances by each run's length. For example, cells 0-9 bold and 10-79 plain take two
		// passes, drawing 10 and then 70 characters.
		for (int col = 0; col < BUFFER_WIDTH; ) {
		
		int pos = row*scr.cols+col;
			charAttribs attr = scr.buf_attr[pos];
			Font selectFont;
			if (scr.buf_attr[pos].bold && scr.buf_attr[pos].ul) { selectFont = mParent.terminalFontBoldUnderline; }
			else if (scr.buf_attr[pos].ul) { selectFont = mParent.terminalFontUnderline; }
			else if (scr.buf_attr[pos].bold) { selectFont = mParent.terminalFontBold; }
			else { selectFont = mParent.terminalFont; }
			Brush brush = new SolidBrush(attr.fg_col);
			Brush back = new SolidBrush(attr.bg_col);

		float x = col*scr.charW;
		float y = row*scr.charH;

		myGfx.FillRectangle(back, (int)(x), (int)(y), (scr.charW*BUFFER_WIDTH), mParent.caret.size.Height);
					StringBuilder s = new StringBuilder();
					// The first cell always equals attr, so every run has at least one character
					// and col always advances.
					for (int i=0;col+i<BUFFER_WIDTH && scr.buf_attr[pos+i].Equals(attr);i++) {
						s.Append(scr.buf[pos+i]);
					}
					myGfx.DrawString(s.ToString(), selectFont, brush, x, y);
			brush.Dispose();
			back.Dispose();
			col += s.Length;
		}
	}
	}


	/// <summary>
	/// Repaints all 25 rows onto the caller's Graphics with the same run grouping. `col +=
	/// s.Length-1` plus the loop's `col++` lands on the next run's first cell.
	/// </summary>
	public void updateEntireScreen(Graphics myGfx) {
	lock(mParent.caret) {
			Brush brush = new SolidBrush(Color.Black);
			for (int row = 0;row < BUFFER_HEIGHT;row++) {
				for (int col=0;col<BUFFER_WIDTH;col++) {
					int pos = row*BUFFER_WIDTH+col;
						Font selectFont;
						if (scr.buf_attr[pos].bold && scr.buf_attr[pos].ul) { selectFont = mParent.terminalFontBoldUnderline; }
						else if (scr.buf_attr[pos].ul) { selectFont = mParent.terminalFontUnderline; }
						else if (scr.buf_attr[pos].bold) { selectFont = mParent.terminalFontBold; }
						else { selectFont = mParent.terminalFont; }

						float x = (pos%scr.cols)*scr.charW;
						float y = (pos/scr.cols)*scr.charH;
						Brush back = new SolidBrush(scr.buf_attr[pos].bg_col);
						myGfx.FillRectangle(back, (int)(x), (int)(y), mParent.caret.size.Width*BUFFER_WIDTH, mParent.caret.size.Height);
						back.Dispose();
						// The brush is replaced at cell 0, dropping the initial black one. After
						// that it changes only when a run's colour differs from the cell before
						// it.
						if (pos == 0) { brush.Dispose(); brush = new SolidBrush(scr.buf_attr[pos].fg_col); }
						else if (scr.buf_attr[pos - 1].fg_col != scr.buf_attr[pos].fg_col) { brush.Dispose(); brush = new SolidBrush(scr.buf_attr[pos].fg_col); }

					StringBuilder s = new StringBuilder();
					for (int i=0;col+i<BUFFER_WIDTH && scr.buf_attr[pos+i].Equals(scr.buf_attr[pos]);i++) {
						s.Append(scr.buf[pos+i]);
					}
					myGfx.DrawString(s.ToString(), selectFont, brush, x, y);

						col+=s.Length-1;
				}
			}
			brush.Dispose();
	}
}

	public void reset_buf(Screen scr) {
		scr.currAttribs = cmds.defattr;
		for (int i = 0; i < BUFSIZE; i++) {
			scr.buf[i] = ' ';
			scr.buf_attr[i] = cmds.defattr;
		}
	}

	public void goodScroll(bool goDownward) {
		char[] buf_copy = new char[BUFSIZE];
		char[] blankLine = new char[BUFFER_WIDTH];

		charAttribs []buf_attr_copy = new charAttribs[BUFSIZE];
		charAttribs []blankLineAttr = new charAttribs[BUFFER_WIDTH];

		for (int loopy = 0; loopy < BUFFER_WIDTH; loopy++) {
			blankLine[loopy] = ' ';
			blankLineAttr[loopy] = cmds.defattr;
		}

		scr.buf.CopyTo(buf_copy, 0);
		scr.buf_attr.CopyTo(buf_attr_copy, 0);

		// Cells moved: for example, scroll_t 1, scroll_b 25 and 80 columns give 24 rows, or 1920
		// cells.
		int scrollNum = ((scr.scroll_b-scr.scroll_t)*scr.cols);

		int tInd, dInd; // top of the scrolling region
		// When goDownward is true, zero-based rows scroll_t to scroll_b-1 each move up one row and
		// row scroll_b-1 is blanked. Otherwise rows scroll_t-1 to scroll_b-2 move down one and row
		// scroll_t-1 is blanked. The copy never reaches the blanked row, and cursorY moves with
		// the text.
		if (goDownward) {
		// scrolling down
			tInd = scr.scroll_t*scr.cols;
			dInd = (scr.scroll_t-1)*scr.cols;
			blankLine.CopyTo(scr.buf, ((scr.scroll_b-1)*scr.cols));
			blankLineAttr.CopyTo(scr.buf_attr, ((scr.scroll_b-1)*scr.cols));
			scr.cursorY--;
		}
		else {
		// scrolling up
			tInd = (scr.scroll_t-1)*scr.cols; // top of the scrolling region
			dInd = scr.scroll_t*scr.cols;
			blankLine.CopyTo(scr.buf, ((scr.scroll_t-1)*scr.cols));
			blankLineAttr.CopyTo(scr.buf_attr, ((scr.scroll_t-1)*scr.cols));
			scr.cursorY++;
		}

		for (int w = 0; w < scrollNum; w++) {
			scr.buf[dInd + w] = buf_copy[tInd + w];	
		}
		for (int w = 0; w < scrollNum; w++) {
			scr.buf_attr[dInd + w] = buf_attr_copy[tInd + w];	
		}

		mParent.Invalidate();
	}

	public void MessageBeep() {
	}
}
}
