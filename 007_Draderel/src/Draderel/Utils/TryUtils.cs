using System;

namespace Draderel.Utils
{
	public static class TryUtils
	{
		/// <summary>
		/// Runs the action and swallows any exception it throws.
		/// </summary>
		public static void DoCatched(Action action)
		{
			try
			{
				action();
			}
			catch (Exception)
			{
			}
		}
	}
}
