using System;
using System.Net;

namespace Draderel.Marketplace
{
	/// <summary>
	/// Logs in to an FTP server and lists a directory; true when the server accepts the login.
	/// </summary>
	public static class FtpCheck
	{
		public static bool CanLogin(string host, int port, string user, string password, bool ftps, string path = "/")
		{
			var uri = new UriBuilder("ftp", host, port, path ?? "/").Uri;
			var request = (FtpWebRequest) WebRequest.Create(uri);
			request.Method = WebRequestMethods.Ftp.ListDirectory;
			request.Credentials = new NetworkCredential(user, password);
			request.EnableSsl = ftps;
			request.UsePassive = true;
			request.Timeout = 30000;
			try
			{
				using (request.GetResponse())
				{
					return true;
				}
			}
			catch (WebException)
			{
				return false;
			}
		}
	}
}
