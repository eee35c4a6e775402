/*
 * Groups one character's display attributes: foreground and background colors plus underline,
 * bold, blink, inverse and invisible flags.
 */
using System.Drawing;
namespace Terminal
{
	// character attribute (color/bold/underline/inverse)
	public struct charAttribs 
	{
		public Color  fg_col;
		public Color  bg_col;
		public bool   ul;
		public bool   bold;
		public bool   blink;
		public bool   inverse;
		public bool   invisible;
	}
}
