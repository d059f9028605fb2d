/*
 * Wraps a Thread that always runs in the background and is passed to NightWatch.AddThreadRef when
 * built. State is tracked in a field of its own rather than read from the thread. Start sets it to
 * Running, starts the thread and then sets it to Stopped, so once Start returns, State reads
 * Stopped and setting Priority throws ThreadStateException.
 */
using System.Diagnostics;
using System.Threading;
using ThreadState = System.Threading.ThreadState;

namespace Alnotor.Warehouse.Compact
{
	public class SafeThreadEx
	{
		#region Fields

		Thread thread;
		ThreadState threadState;

		#endregion Fields

		#region Constructors

		public SafeThreadEx(string name, ThreadStart ts)
			: this(ts)
		{
			thread.Name = name;
		}

		public SafeThreadEx(ThreadStart ts)
		{
			// The thread is created in this constructor, so the named overload can set thread.Name
			// only after chaining here.
			this.thread = new Thread(ts);
			NightWatch.AddThreadRef(thread);

			// A background thread does not keep the process alive when every foreground thread has
			// ended.
			this.thread.IsBackground = true;
			threadState = ThreadState.Unstarted;
		}

		#endregion Constructors

		#region Properties

		public ThreadState State
		{
			get { return threadState; }
		}

		public ThreadPriority Priority
		{
			get
			{
				return thread.Priority;
			}
			set
			{
				if (threadState == ThreadState.Stopped) throw new ThreadStateException("Cannot change thread priority, because thread already stopped.");
				thread.Priority = value;
			}
		}

		#endregion Properties

		#region Methods

		public void Start()
		{
			threadState = ThreadState.Running;
			thread.Start();
			threadState = ThreadState.Stopped;
		}

		#endregion Methods
	}
}
