using System;
using System.Configuration;
using System.Net;
using Draderel.Common.Logging;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.Wish
{
	public class WishTokenEntry
	{
		public string AccessToken;
		public DateTime ExpiryTime;
		public string MerchantUserId;
	}

	/// <summary>
	/// The OAuth redirect of the Wish login lands on the vendor's token service, which keeps the token per
	/// merchant id; this reads it back ({access_token, expiry_time, merchant_user_id}).
	/// </summary>
	public static class WishTokenGetter
	{
		public static string TokenUrl => ConfigurationManager.AppSettings["WishTokenUrl"] ?? "https://wish-token.vendor.example/token.php";

		/// <summary>
		/// Null when the service cannot be reached; an entry without token when the merchant id is unknown.
		/// </summary>
		public static WishTokenEntry GetWishToken(string merchantId)
		{
			string content;
			try
			{
				using (var client = new WebClient())
				{
					content = client.DownloadString(TokenUrl + "?merchant_id=" + Uri.EscapeDataString(merchantId ?? string.Empty));
				}
			}
			catch (Exception e)
			{
				Log.Warning(e);
				return null;
			}
			var entry = new WishTokenEntry();
			try
			{
				var json = JObject.Parse(content);
				entry.AccessToken = json["access_token"]?.ToString();
				entry.MerchantUserId = json["merchant_user_id"]?.ToString();
				entry.ExpiryTime = json["expiry_time"]?.Type == JTokenType.Integer
					? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(json["expiry_time"].Value<long>()).ToLocalTime()
					: json["expiry_time"]?.Value<DateTime>() ?? DateTime.MinValue;
			}
			catch (Exception e)
			{
				Log.Warning(e);
			}
			return entry;
		}
	}
}
