/*
 * Holds one terminal screen's state: a character buffer with a parallel attribute buffer, the
 * cursor position, the dimensions, the scroll region and the attributes applied to new text.
 */
namespace Terminal
{
    public class Screen
    {
        public char[] buf = new char[GUI.BUFSIZE];
        public charAttribs[] buf_attr = new charAttribs[GUI.BUFSIZE];

        public float charH;
        public float charW;
        public int cursorX;
        public int cursorY;

        public int lines;
        public int cols;

        public int scroll_t;
        public int scroll_b;

        public charAttribs currAttribs;

        public Screen()
        {
        }
    }
}
