using System.Windows.Forms;

namespace Terminal
{
    public class TermParser
    {
        char[] CSI_t = { 'A', 'B', 'C', 'D', 'H', 'J', 'K', 'm', 'r' };
        private TermCommands vtCmds = null;
        private MainForm mParent = null;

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

        private char[] RemoveFirst(char[] buffer, int size)
        {
            char[] newArray = new char[ buffer.Length - size ];
            for( int t = 0; t < newArray.Length; t++ )
                newArray[ t ] = buffer[ t + size ];
            return newArray;
        }
    }
}
