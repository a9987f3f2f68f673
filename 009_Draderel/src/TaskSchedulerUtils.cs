/*
 * Asks schtasks whether a scheduled task with the given name exists and waits at most ten seconds
 * for the answer. Exit code 0 means the task was found; any exception, including one from a
 * process that has not finished, gives false.
 */
using System.Diagnostics;

namespace Draderel
{
	// Looks up the scheduled tasks that watch and restart the services.
	public static class TaskSchedulerUtils
	{
		public const string DefaultTask = "unicorn 2";

		public static bool TaskExists(string name = DefaultTask)
		{
			try
			{
				using (var process = Process.Start(new ProcessStartInfo("schtasks", $"/Query /TN \"{name}\"") { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true, RedirectStandardError = true }))
				{
					process.WaitForExit(10000);
					return process.ExitCode == 0;
				}
			}
			catch
			{
				return false;
			}
		}
	}
}
