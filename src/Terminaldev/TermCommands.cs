/*
 * Implements the actions TermParser dispatches escape sequences to: cursor moves, erasing,
 * character attributes and the scroll region. Each action changes the shared Screen and calls back
 * into MainForm to scroll or repaint. Every method receives already-parsed numbers, and an empty
 * array means the sequence carried none. Moving right past the last column wraps the word by
 * shifting the row's trailing word down a line. The key constants are the two families of
 * arrow-key sequences, the ESC [ form and the ESC O form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Terminal
{
    public class TermCommands
    {
        /// <summary>
        /// Values are the SGR parameter numbers for each attribute.
        /// </summary>
        public enum ATTR
        {
            NORMAL = 0,
            BOLD = 1,
            UL = 4,
            BLINK = 5,
            INVERSE = 7,
            INVIS = 8
        }

        public const string KEYDOWN_MODE1 = "\x1b[B";
        public const string KEYUP_MODE1 = "\x1b[A";
        public const string KEYRIGHT_MODE1 = "\x1b[C";
        public const string KEYLEFT_MODE1 = "\x1b[D";

        public const string KEYUP_MODE2 = "\x1bOA";
        public const string KEYDOWN_MODE2 = "\x1bOB";
        public const string KEYRIGHT_MODE2 = "\x1bOC";
        public const string KEYLEFT_MODE2 = "\x1bOD";

        private Screen scr;
        private MainForm mParent;
        /// <summary>
        /// Indexed by the last digit of an SGR colour code, so 31 and 41 both pick entry 1, pure
        /// red.
        /// </summary>
        public Color[] vt100_color = { Color.FromArgb( 0, 0, 0 ), 
            Color.FromArgb( 255, 0, 0 ), 
            Color.FromArgb( 0, 255, 0 ), 
            Color.FromArgb( 255, 255, 0 ), 
            Color.FromArgb( 0, 0, 255 ), 
            Color.FromArgb( 255, 0, 255 ), 
            Color.FromArgb( 0, 255, 255 ), 
            Color.FromArgb( 255, 255, 255 ) };
        /// <summary>
        /// Reset attributes: light grey on black with every flag off.
        /// </summary>
        public charAttribs defattr = new charAttribs();

        public TermCommands( Screen scrNew, MainForm parent )
        {
            scr = scrNew;
            mParent = parent;
            defattr.fg_col = Color.FromArgb( 221, 221, 221 );
            defattr.bg_col = Color.FromArgb( 0, 0, 0 );
            defattr.blink = false;
            defattr.bold = false;
            defattr.invisible = false;
            defattr.ul = false;
        }

        /// <summary>
        /// Moves up by the first parameter or by one and always returns 0. Going above scroll_t
        /// asks MainForm to scroll the other way, and the row is not clamped here.
        /// </summary>
        public int cursor_u( int[] param )
        {
            if( !( param.Length == 0 ) )
                scr.cursorY = scr.cursorY - param[0];
            else
                scr.cursorY = scr.cursorY - 1;

            if( scr.cursorY < scr.scroll_t )
                mParent.ScrollBuffer( false );
            return 0;
        }

        public void cursor_d( int[] param )
        {
            // A count caps the row at scroll_b - 1, so only a bare one-row move can reach scroll_b
            // and scroll. For example, cursorY 23 with scroll_b 24 plus one gives 24, which
            // scrolls.
            if( param.Length == 0 )
                scr.cursorY = scr.cursorY + 1;
            else
                scr.cursorY = System.Math.Min( scr.cursorY + param[0], scr.scroll_b - 1 );
            // got to end of scroll region, scroll...
            if( scr.cursorY == scr.scroll_b )
                mParent.ScrollBuffer( true );
        }

        /// <summary>
        /// Returns the column of the rightmost space, searching from the last column down to column
        /// 16, or -1. A row whose only spaces lie below column 16 therefore takes the plain wrap
        /// path.
        /// </summary>
        private int RowHasSpaces( int row )
        {
            // if there's a space at the end of the row
            for( int t = GUI.BUFFER_WIDTH - 1; t >= 16; t-- )
                if( scr.buf[row * GUI.BUFFER_WIDTH + t] == ' ' )
                    return t;

            return -1;
        }

        public void cursor_r( int[] param )
        {
            // A count is capped at cols - 1, so only a bare one-column move can reach cols and
            // trigger the wrap below.
            if( param.Length == 0 )
                scr.cursorX = scr.cursorX + 1;
            else
                scr.cursorX = System.Math.Min( scr.cursorX + param[0], scr.cols - 1 );

            // something here to make sure that we do wordwrap in the correct fashion.

            if( scr.cursorX >= scr.cols )
            {
                // we must see if we have a word to do backspacing on.
                if( !( scr.buf[scr.cursorY * GUI.BUFFER_WIDTH + ( scr.cursorX - 1 )] == ' ' ) &&
                    RowHasSpaces( scr.cursorY ) >= 0 )
                {
                    // Example: with BUFFER_WIDTH 80 and the last space at column 72, endpoint is
                    // 73 and wordlen is 7. Columns 73 to 79 move to columns 0 to 6 of the next
                    // row, and the cursor ends at column 7.
                    int endpoint = RowHasSpaces( scr.cursorY ) + 1;
                    int wordlen = GUI.BUFFER_WIDTH - endpoint;
                    cursor_d( new int[] { } );
                    for( int t = 0; t < wordlen; t++ )
                    {
                        // we copy down to new line...
                        int oldrow = ( scr.cursorY - 1 ) * GUI.BUFFER_WIDTH + endpoint;
                        int newrow = ( scr.cursorY ) * GUI.BUFFER_WIDTH;
                        scr.buf[newrow + t] = scr.buf[oldrow + t];

                        // The copied characters are blanked on the old row so the word is not
                        // shown twice.
                        scr.buf[oldrow + t] = ' ';
                    }
                    scr.cursorX = wordlen;
                    // changeScreen is called while the cursor is on the original row, and the
                    // cursor then returns to the new row.
                    cursor_u( new int[] { } );
                    mParent.gui.changeScreen();
                    cursor_d( new int[] { } );
                }
                else
                {
                    scr.cursorX = 0;
                    cursor_d( new int[] { } );
                }
            }
        }

        public void cursor_l( int[] param )
        {
            if( param.Length == 0 )
                scr.cursorX = scr.cursorX - 1;
            else
                scr.cursorX = scr.cursorX - param[0];
            // Clamped at column 0, so moving left 5 from column 3 stops at 0.
            if( scr.cursorX <= 0 )
                scr.cursorX = 0;
        }

        public void cursor_xy( int[] param )
        {
            if( param.Length == 0 )
            {
                scr.cursorX = 0;
                scr.cursorY = 0;
            }
            else
            {
                // Parameters are a 1-based row and then a column. ESC[5;10H gives row index 4 and
                // column index 9, and a missing column means column 0.
                scr.cursorY = param[0] - 1;
                scr.cursorX = param.Length > 1 ? param[1] - 1 : 0;
            }
        }

        public void erase_s( int[] param )
        {
            // 2 clears the whole screen, 0 (the default) from the cursor on
            if( param.Length == 0 || param[0] == 0 || param[0] == 2 )
            {
                // For 0 the start is the cursor's linear index, row * cols + column; for 2 it is
                // 0. Either way it clears to the end of the whole buffer, resetting attributes as
                // well. Other values, such as 1, erase nothing.
                for( int t = param.Length > 0 && param[0] == 2 ? 0 : scr.cursorY * scr.cols + scr.cursorX; t < GUI.BUFSIZE; t++ )
                {
                    scr.buf[t] = ' ';
                    scr.buf_attr[t] = defattr;
                }
            }

            // this is really part of the ESC[0m command, and rather than resetting everything, we reset only the colours
            scr.currAttribs = defattr;

            this.mParent.Invalidate();
        }

        public void erase_l( int[] param )
        {
            if( param.Length == 0 || param[0] == 0 )
            {
                // Clears from the cursor to the end of its row. At row 2, column 5 with 80
                // columns, that is indexes 165 to 239. Other parameter values do nothing and skip
                // the repaint.
                int ind1 = scr.cursorY * scr.cols + scr.cursorX, ind2 = ( scr.cursorY + 1 ) * scr.cols;
                for( int t = ind1; t < ind2; t++ )
                {
                    scr.buf[t] = ' ';
                    scr.buf_attr[t] = defattr;
                }

                this.mParent.Invalidate();
            }
        }
        // doesn't do blinking as it hurts too much on the eyes :(
        public bool char_attribs( int[] param )
        {
            //To get back Bold,BackGround and ForeGround to DEFAULTs, do following:
            //\033[0m
            if( param.Length == 0 )
            {
                // This is the only path that returns true.
                scr.currAttribs = defattr;
                return true;
            }

            for( int t = 0; t < param.Length; t++ )
            {
                // A code's last digit picks the palette entry, so 34 sets a blue foreground and 44
                // a blue background.
                if( param[t] == 30 || param[t] == 31 || param[t] == 32 || param[t] == 33 || param[t] == 34 ||
                    param[t] == 35 || param[t] == 36 || param[t] == 37 )
                    scr.currAttribs.fg_col = vt100_color[param[t] % 10];

                if( param[t] == 40 || param[t] == 41 || param[t] == 42 || param[t] == 43 || param[t] == 44 ||
                    param[t] == 45 || param[t] == 46 || param[t] == 47 )
                    scr.currAttribs.bg_col = vt100_color[param[t] % 10];

                if( param[t] == 39 )
                    scr.currAttribs.fg_col = defattr.fg_col;
                if( param[t] == 49 )
                    scr.currAttribs.bg_col = defattr.bg_col;

                // Codes apply left to right, so ESC[0;31m resets and then sets red, while
                // ESC[31;0m ends on the defaults.
                if( param[t] == 0 )
                    scr.currAttribs = defattr;

                if( param[t] == 1 )
                    scr.currAttribs.bold = true;

                // The swap happens at once, so giving 7 twice in one sequence swaps the colours
                // back.
                if( param[t] == 7 )
                {
                    // inverses colours.
                    Color col = scr.currAttribs.bg_col;
                    scr.currAttribs.bg_col = scr.currAttribs.fg_col;
                    scr.currAttribs.fg_col = col;
                }
            }
            return false;
        }

        public void scrollreg( int[] param )
        {
            // without numbers the region is the whole screen again
            scr.scroll_t = param.Length > 0 ? param[0] : 1;
            // Values are stored as received, without the one-off adjustment cursor_xy makes;
            // cursor_u and cursor_d compare cursorY against them directly.
            scr.scroll_b = param.Length > 1 ? param[1] : scr.lines;
        }
    }
}
