using System;
using System.Threading;

namespace Tools
{
	/// <summary>
	/// A timer that is linked to its own thread.
	/// </summary>
	/// <remarks>Timer is based on the one in System.Timers.  Does not perform any error checking on parameters so thread may be killed.</remarks>
	public class ThreadedTimer 
	{
		/// <summary>
		/// Start and Suspend switch between Suspended and Started; Stopped is final, and Start from
		/// there throws.
		/// </summary>
		public enum ThreadState
		{
			Suspended = 0,
			Started = 1,
			Stopped = 2
		}

		// How long you want this timer to run for. This value is set in the class constructor.
		private int duration = 0;

		// The thread running the Timer.
		private Thread thread = null;

		// The state of the thread (see enum above)
		private ThreadState state;

		// A delegate callback to allow storage and reuse of delegate handlers.
		private System.Timers.ElapsedEventHandler timerDelegate = null;

		/// <summary>
		/// ThreadedTimer class constructor
		/// </summary>
		public ThreadedTimer( int duration, System.Timers.ElapsedEventHandler elapsed )
		{
			// Save the delay time (ms)
			this.duration = duration;

			// Set this thread to a suspended state at first initialization
			state = ThreadedTimer.ThreadState.Suspended;

			// Savecallback to be invoked when Timer expires.
			this.timerDelegate = elapsed;

			// Create a new thread and start execution in ThreadLoop.
			thread = new Thread( new ThreadStart( ThreadLoop ) );
			thread.Name = "Timer Update Thread";
			// A background thread doesn't keep the process alive once the foreground threads end.
			thread.IsBackground = true;

			// The thread starts at once but only polls until Start. Callbacks run on this thread
			// with null ElapsedEventArgs, one every duration ms plus the callback's own run time.
			thread.Start();
		}
	
		/// <summary>
		/// Starts the Timer.  Only allowed when Timer is in suspended state.
		/// </summary>
		public void Start()
		{
			// Only start when the thread is in a Suspended state.  Cannot restart/resume a stopped thread.
			if( state == ThreadedTimer.ThreadState.Suspended )
				state = ThreadedTimer.ThreadState.Started;
			else
				throw new Exception( "Timer thread is not in suspended state" );
		}

		/// <summary>
		/// Suspends the Timer execution so that Start will have to be called to continue.
		/// </summary>
		public void Suspend()
		{	
			// Set the thread in suspended state.
			state = ThreadedTimer.ThreadState.Suspended;	
		}

		/// <summary>
		/// Stops the Timer.  Once stopped, the only way to run the thread again is to create a new ThreadedTimer.
		/// </summary>
		public void Stop()
		{
			// Set the state to stopped
			state = ThreadedTimer.ThreadState.Stopped;

			// Abort the execution of the thread.  We do this since the thread is just waiting and polling and we don't want that
			// to run forever.
			thread.Abort();
		}

		/// <summary>
		/// The thread execution loop that enables thread execution.
		/// </summary>
		private void ThreadLoop()
		{			
			// Run till the thread or application execution ends.
			while( true )
			{	
				// If the thread is not in the started state, do nothing.  The thread will sleep instead of busywait.
				if( state != ThreadedTimer.ThreadState.Started )
				{
					// Put into sleep state 250 ms to reduce thread switching.  Can be sped up to reduce lag.
					Thread.Sleep( 250 );
					
					// While not started, state is checked every 250 ms, so after Start the first
					// duration period can begin up to about 250 ms late. A Suspend then Start
					// within one sleep still fires that tick.
					continue;
				}					

				// Since we are in the started state, start counting duration to fire timer.	
				Thread.Sleep( duration );

				// Check if Timer has been stopped/suspended during the sleep period.  We don't want to fire the timer in such cases.
				if( state != ThreadedTimer.ThreadState.Started ) continue;

				// Time lapsed, Tick!
				TimerElapsed( this, null );	
			}
		}

		/// <summary>
		/// Called when the timer elapses and fires the Elapsed delegate.
		/// </summary>
		protected void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Fire the timerDelegate to let listener know timer is ticking!
			timerDelegate.Invoke( sender, e );
		}
	}
}
