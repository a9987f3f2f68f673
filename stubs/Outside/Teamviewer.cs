// Stand-in for the remote-maintenance service the configuration program (009) opens a support session with.
// That outside service cannot be had here, so CreateSession starts no session: it reports this to the caller,
// which shows the message. Compiled into 009_Draderel.
using System;

namespace Draderel
{
	internal static class Teamviewer
	{
		public static void CreateSession(string title, string user, string description)
		{
			throw new InvalidOperationException($"Remote maintenance is not available on this machine; no session was created for \"{title}\".");
		}
	}
}
