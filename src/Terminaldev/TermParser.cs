/*
 * Turns the character stream from the game connection into screen updates. Each ordinary character
 * goes to the GUI on its own, and CSI sequences are decoded into integer parameters and dispatched
 * to the matching TermCommands method. The only state kept between calls is mPending, the
 * unfinished tail of the previous input, which is prepended to the next input so reads that split
 * a sequence still parse.
 */
using System;
using System.Windows.Forms;

namespace Terminal
{
    public class TermParser
    {
        /// <summary>
        /// The final characters that are dispatched. A sequence ending in any other character is
        /// consumed but ignored.
        /// </summary>
        char[] CSI_t = { 'A', 'B', 'C', 'D', 'H', 'J', 'K', 'm', 'r' };
        private TermCommands vtCmds = null;
        private MainForm mParent = null;
        private char[] mPending = new char[ 0 ];

        public TermParser( TermCommands vt100cmds, MainForm parent )
        {
            vtCmds = vt100cmds;
            mParent = parent;
        }

        public enum VT100Parse
        {
            PARSER_SUCC =       0,
            PARSER_ERR =       -1,
            PARSER_INVAL =     -2 ,
            PARSER_ICMPL =     -3,
            BUFFER_EMPTY =     -4
        }

        /// <summary>
        /// Parses what arrived: plain characters go to the GUI, ESC [ n;m X runs the
        /// matching TermCommands call. A sequence cut off at the end is kept for the
        /// next call (PARSER_ICMPL); an unknown one is dropped (PARSER_INVAL).
        /// </summary>
        public VT100Parse ParseString( string data )
        {
            // Pending characters go first. If one call receives ESC [ 1 and the next 0 A, the two
            // together parse as ESC[10A.
            char[] buffer = new char[ mPending.Length + data.Length ];
            mPending.CopyTo( buffer, 0 );
            data.CopyTo( 0, buffer, mPending.Length, data.Length );
            mPending = new char[ 0 ];

            VT100Parse result = VT100Parse.BUFFER_EMPTY;
            while( buffer.Length > 0 )
            {
                if( buffer[ 0 ] != '\x1b' )
                {
                    mParent.gui.ProcessCharacter( buffer[ 0 ] );
                    buffer = RemoveFirst( buffer, 1 );
                    result = VT100Parse.PARSER_SUCC;
                    continue;
                }

                // ESC, then '[', parameter characters and one final character
                int end = 1;
                // end indexes the candidate final character. Parameter characters run from space
                // to '?', a range that covers the digits and ';'.
                if( end < buffer.Length && buffer[ end ] == '[' )
                {
                    end++;
                    while( end < buffer.Length && buffer[ end ] >= ' ' && buffer[ end ] <= '?' )
                        end++;
                }
                // Reaching the end means the final character has not arrived yet; a lone trailing
                // ESC is also held back this way.
                if( end >= buffer.Length )
                {
                    mPending = buffer;
                    return VT100Parse.PARSER_ICMPL;
                }

                result = VT100Parse.PARSER_INVAL;
                // end > 1 rejects ESC followed by a character other than '['. Such a pair, for
                // example ESC O, is dropped as two characters.
                if( end > 1 && Array.IndexOf( CSI_t, buffer[ end ] ) >= 0 )
                {
                    // the numbers between '[' and the final character
                    string[] fields = new string( buffer, 2, end - 2 ).Split( ';' );
                    // ESC[A has no parameter text (end == 2) and so gives an empty array.
                    // Otherwise each field gives one value, and an empty field, such as the first
                    // in ESC[;5H, becomes 0.
                    int[] param = new int[ end == 2 ? 0 : fields.Length ];
                    bool valid = true;
                    for( int f = 0; f < param.Length; f++ )
                        for( int t = 0; t < fields[ f ].Length; t++ )
                        {
                            // Any non-digit, such as '?' or a space, marks the whole sequence
                            // invalid, so nothing is dispatched, though the sequence is still
                            // consumed.
                            valid = valid && Char.IsDigit( fields[ f ][ t ] );
                            param[ f ] = param[ f ] * 10 + ( fields[ f ][ t ] - '0' );
                        }

                    if( valid )
                    {
                        switch( buffer[ end ] )
                        {
                            case 'A': vtCmds.cursor_u( param ); break;
                            case 'B': vtCmds.cursor_d( param ); break;
                            case 'C': vtCmds.cursor_r( param ); break;
                            case 'D': vtCmds.cursor_l( param ); break;
                            case 'H': vtCmds.cursor_xy( param ); break;
                            case 'J': vtCmds.erase_s( param ); break;
                            case 'K': vtCmds.erase_l( param ); break;
                            case 'm': vtCmds.char_attribs( param ); break;
                            case 'r': vtCmds.scrollreg( param ); break;
                        }
                        result = VT100Parse.PARSER_SUCC;
                    }
                }
                // Consumes ESC through the final character whether or not the sequence was valid.
                buffer = RemoveFirst( buffer, end + 1 );
            }
            // The result reflects only the last item processed, so text after an invalid sequence
            // turns the result back into PARSER_SUCC.
            return result;
        }

        /// <summary>
        /// Returns a copy without the first size characters. Every call copies the whole remainder,
        /// so the work grows with the length of the buffer.
        /// </summary>
        private char[] RemoveFirst(char[] buffer, int size)
        {
            char[] newArray = new char[ buffer.Length - size ];
            for( int t = 0; t < newArray.Length; t++ )
                newArray[ t ] = buffer[ t + size ];
            return newArray;
        }
    }
}
