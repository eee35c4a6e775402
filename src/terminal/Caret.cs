/*
 * Blinks the terminal caret. A 300 ms threaded timer calls Blinker, which alternately asks the
 * form's GUI to draw and to erase it. GUI sets x and y and locks this object around all drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using Tools;

namespace Terminal
{
	public class Caret
	{
		public bool IsShown = false;
		public int x;
		public int y;
		public Size size;

		ThreadedTimer	mTimer;
		bool			mBlinkState = false;
		public bool		IsStarted = false;

		MainForm		mParent;
	                             
		public Caret(MainForm parent)
		{
			mParent = parent;
			mTimer = new ThreadedTimer(300, new ElapsedEventHandler(Blinker));
		}

		public void Start() {
			// Start is called on every blink through GUI.ShowCaret, so IsStarted makes repeat
			// calls a no-op.
			if (!IsStarted) { mTimer.Start(); IsStarted = true; }
		}
		
		public void Stop() {
			mTimer.Stop();
			IsStarted = false;
		}

		public void Blinker(Object sender, ElapsedEventArgs e) {
			if (mBlinkState) {
				mBlinkState = false;
				lock (this) {
				mParent.gui.ShowCaret();
				}
			}
			else {
				mBlinkState = true;
				lock (this) {
				mParent.gui.HideCaret();
				}
			}
		}

	}
}
