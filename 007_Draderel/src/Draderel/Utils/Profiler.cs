using System;
using System.Diagnostics;

namespace Draderel.Utils
{
	public static class Profiler
	{
		/// <summary>
		/// How long the action took.
		/// </summary>
		public static TimeSpan Profile(Action action)
		{
			var watch = Stopwatch.StartNew();
			action();
			return watch.Elapsed;
		}
	}
}
