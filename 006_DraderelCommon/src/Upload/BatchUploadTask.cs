using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Draderel.Utils;

namespace Draderel.Common.Upload
{
	/// <summary>
	/// The vendor's collector that takes log entries, portal categories and media. The setting
	/// CollectorUrl (appSettings) points it at a host; stubs/Collector is a stand-in for this machine.
	/// </summary>
	public static class Collector
	{
		public static string Url => (ConfigurationManager.AppSettings["CollectorUrl"] ?? "https://collector.vendor.example").TrimEnd('/');

		public static bool Configured => ConfigurationManager.AppSettings["CollectorUrl"].HasContent();

		/// <summary>
		/// Posts the entries as a JSON array to path; onSuccess gets the answer, onError the failure.
		/// </summary>
		public static void Post<T>(string path, List<T> entries, Action<string> onSuccess, Action<Exception> onError)
		{
			string answer;
			try
			{
				using (var client = new WebClient { Encoding = Encoding.UTF8 })
				{
					client.Headers[HttpRequestHeader.ContentType] = "application/json";
					answer = client.UploadString($"{Url}/{path}", "POST", JsonConvert.SerializeObject(entries));
				}
			}
			catch (Exception e)
			{
				onError(e);
				return;
			}
			onSuccess(answer);
		}

		/// <summary>
		/// Stores the bytes as media/path and returns their URL.
		/// </summary>
		public static string PutMedia(string path, byte[] data)
		{
			using (var client = new WebClient())
				client.UploadData($"{Url}/media/{path}", "PUT", data);
			return $"{Url}/media/{path}";
		}
	}

	/// <summary>
	/// Sends log entries of the customer to the collector.
	/// </summary>
	public static class LogUploadTask
	{
		public static void Sync(List<LogUploadBatchEntity> entries, string kundennummer, Action<string> onSuccess, Action<Exception> onError) =>
			Collector.Post("log/" + Uri.EscapeDataString(kundennummer ?? string.Empty), entries, onSuccess, onError);
	}

	/// <summary>
	/// Sends EAN to portal-category assignments to the collector, keyed by the licence.
	/// </summary>
	public static class PortalUploadTask
	{
		public static void Sync(List<PortalUploadBatchEntity> entries, string licenceKey, Action<string> onSuccess, Action<Exception> onError) =>
			Collector.Post("portal/" + HashUtils.CalculateMd5Hash(licenceKey ?? string.Empty), entries, onSuccess, onError);
	}
}
