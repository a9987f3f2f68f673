using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;
using Draderel.Utils;

namespace Draderel.Marketplace.ManoMano.Upload
{
	/// <summary>
	/// Keeps a shop's CSV feed on the feed host: the host stores one row per id under
	/// {host}/feed/{md5(licence)}/{shopId}/ and serves the file the marketplace fetches.
	/// </summary>
	public static class FeedUploadTask
	{
		public static string FeedHost => (ConfigurationManager.AppSettings["FeedHostUrl"] ?? "https://feed.vendor.example").TrimEnd('/');

		private static string FeedPath(string licenceKey, object shopKey) => $"{FeedHost}/feed/{HashUtils.CalculateMd5Hash(licenceKey ?? string.Empty)}/{shopKey}";

		public static string BuildFeedUrl(string licenceKey, long shopId, string feedName) => $"{FeedPath(licenceKey, shopId)}/{feedName}";

		/// <summary>Feed of a shop kept under another key (several feeds of one shop, e.g. shop id plus suffix).</summary>
		public static string BuildFeedUrl(string licenceKey, string shopKey, string feedName) => $"{FeedPath(licenceKey, shopKey)}/{feedName}";

		/// <summary>
		/// Stores a whole file on the feed host and returns its public URL.
		/// </summary>
		public static string UploadFile(string licenceKey, long shopId, string fileName, string content)
		{
			using (var client = new WebClient { Encoding = Encoding.UTF8 })
			{
				client.UploadValues($"{FeedPath(licenceKey, shopId)}/upload", "POST", new NameValueCollection { ["name"] = fileName, ["content"] = content });
			}
			return BuildFeedUrl(licenceKey, shopId, fileName);
		}

		/// <summary>Purge.</summary>
		public static void Sync(FeedAction action, string licenceKey, long shopId, Action<string> onSuccess, Action<Exception> onError)
			=> Send(action, new NameValueCollection(), licenceKey, shopId, onSuccess, onError);

		/// <summary>Create (feed name), SetHeader (header line), Delete (row id).</summary>
		public static void Sync(FeedAction action, string data, string licenceKey, long shopId, Action<string> onSuccess, Action<Exception> onError)
		{
			var values = new NameValueCollection();
			values[action == FeedAction.Create ? "name" : action == FeedAction.SetHeader ? "header" : "id"] = data;
			Send(action, values, licenceKey, shopId, onSuccess, onError);
		}

		/// <summary>Add: row text under the row id (an existing row with that id is replaced).</summary>
		public static void Sync(FeedAction action, string data, string id, string licenceKey, long shopId, Action<string> onSuccess, Action<Exception> onError)
			=> Send(action, new NameValueCollection { ["row"] = data, ["id"] = id }, licenceKey, shopId, onSuccess, onError);

		private static void Send(FeedAction action, NameValueCollection values, string licenceKey, object shopId, Action<string> onSuccess, Action<Exception> onError)
		{
			string answer;
			try
			{
				using (var client = new WebClient { Encoding = Encoding.UTF8 })
				{
					answer = Encoding.UTF8.GetString(client.UploadValues($"{FeedPath(licenceKey, shopId)}/{action.ToString().ToLowerInvariant()}", "POST", values));
				}
			}
			catch (Exception e)
			{
				onError(e);
				return;
			}
			onSuccess(answer);
		}
	}
}
