/*
 * Runs an action on a background thread and reports to callbacks. changed is called as the action
 * starts and again when it ends, stopped is called only after an abort, and exceptioner receives
 * any other exception. The thread field doubles as the busy flag: Execute sets it, Run clears it
 * at the end, and Stop aborts whatever thread it holds at that moment.
 */
using System;
using System.Threading;

namespace ROrganizer.Controllers.Core
{
	internal class AsyncWorker
	{
		private readonly Action changed;
		private readonly Action stopped;
		private readonly Action<Exception> exceptioner;

		private Thread thread;

		public AsyncWorker(Action changed, Action stopped, Action<Exception> exceptioner)
		{
			this.changed = changed;
			this.stopped = stopped;
			this.exceptioner = exceptioner;
		}

		public bool IsWorking
		{
			get { return thread != null; }
		}

		public bool CanStop
		{
			get { return thread != null; }
		}

		public void Execute<T>(Action<T> action, T argument)
		{
			thread = new Thread(() => Run(action, argument)) { IsBackground = true };
			thread.Start();
		}

		public void Stop()
		{
			// The thread may end on its own meanwhile.
			var current = thread;
			if (current != null)
				current.Abort();
		}

		private void Run<T>(Action<T> action, T argument)
		{
			var aborted = false;

			try
			{
				changed();
				action(argument);
			}
			catch (ThreadAbortException)
			{
				// ResetAbort stops the abort from being rethrown, so the cleanup below still runs.
				Thread.ResetAbort();
				aborted = true;
			}
			catch (Exception e)
			{
				if (exceptioner != null)
					exceptioner(e);
			}

			thread = null;
			changed();

			if (aborted && stopped != null)
				stopped();
		}
	}
}
