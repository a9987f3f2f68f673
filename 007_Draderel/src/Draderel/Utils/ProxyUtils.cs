using System.Net;

namespace Draderel.Utils
{
	/// <summary>
	/// The proxy every HTTP call of the program goes through; set from the application settings.
	/// Host and Port tell the proxy's address, or null and 0 when no proxy is set.
	/// </summary>
	public static class ProxyUtils
	{
		public static IWebProxy DefaultProxy { get; set; }

		public static string Host
		{
			get { return (DefaultProxy as WebProxy)?.Address?.Host; }
		}

		public static int Port
		{
			get { return (DefaultProxy as WebProxy)?.Address?.Port ?? 0; }
		}
	}
}
