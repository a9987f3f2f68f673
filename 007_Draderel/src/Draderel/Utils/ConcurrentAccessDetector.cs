/*
 * Detects when a second thread enters a section that another thread has entered and not yet left.
 * Enter records the first thread and its caller's stack frame. A later Enter from a different
 * thread throws ConcurrentAccessException carrying both threads and frames, while re-entry by the
 * same thread passes. Leave, or Leave<T>, which passes a value through, clears the flag. The lock
 * object is static, so all detector instances serialize on one monitor, while each instance keeps
 * its own entered state.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Draderel.Utils
{

	[Serializable]
	public class AccessException : Exception
	{
		public Thread FirstThread { get; internal set; }
		public Thread SecondThread { get; internal set; }
		public StackFrame FirstTrace { get; internal set; }
		public StackFrame SecondTrace { get; internal set; }

		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.AppendLine("AccessException");
			builder.AppendLine(string.Empty);
			builder.AppendLine("Thread " + FirstThread.Name);
			builder.AppendLine(string.Empty);
			builder.AppendLine(FirstTrace.ToString());
			builder.AppendLine(string.Empty);
			builder.AppendLine("Thread " + SecondThread.Name);
			builder.AppendLine(string.Empty);
			builder.AppendLine(SecondTrace.ToString());
			return builder.ToString();
		}
	}

	public class ConcurrentAccessException : AccessException
	{
	}

	public class MultiThreadAccessException : AccessException
	{
	}

	public class ConcurrentAccessDetector
	{
		static readonly object monitor = new object();
		Thread thread;
		StackFrame trace;
		bool locked;

		public void Enter()
		{
			lock (monitor)
			{
				AccessException exception = null;

				// Leave does not check the thread, so one Leave releases the detector however many
				// times the owning thread called Enter.
				if (locked)
				{
					if (thread != Thread.CurrentThread)
					{
						exception = new ConcurrentAccessException();
					}
				}
				else
				{
					locked = true;
					thread = Thread.CurrentThread;
					try
					{
						// Frame 1 is the caller of Enter. A failure building it is swallowed,
						// which leaves trace unchanged.
						trace = new StackFrame(1, true);
					}
					catch
					{

					}
				}

				if (exception != null)
				{
					exception.FirstThread = thread;
					exception.SecondThread = Thread.CurrentThread;
					exception.FirstTrace = trace;
					try
					{
						exception.SecondTrace = new StackFrame(1, true);
					}
					catch
					{
					}
					throw exception;
				}
			}
		}

		public void Leave()
		{
			lock (monitor)
			{
				locked = false;
			}
		}

		public T Leave<T>(T t)
		{
			lock (monitor)
			{
				locked = false;
			}
			return t;
		}
	}

}
