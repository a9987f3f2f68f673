using System;
using System.Configuration;
using System.Diagnostics;
using System.Net;
using System.Threading;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Utils;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;

namespace Draderel.Marketplace.Allegro
{
	/// <summary>
	/// REST API with OAuth device flow: the seller confirms the app in the browser, the token pair is
	/// kept in the shop's access data.
	/// </summary>
	public class AllegroConnector : MarketplaceConnector
	{
		public const string CLIENT_ID = "YOUR_ALLEGRO_CLIENT_ID";
		public const string CLIENT_SECRET = "YOUR_ALLEGRO_CLIENT_SECRET";

		public AllegroConnector(UShop shop) : base(shop, "Allegro")
		{
		}

		private static string AuthUrl => ConfigurationManager.AppSettings["AllegroAuthUrl"] ?? "https://allegro.pl/auth/oauth/";

		private static RestClient AuthClient => new RestClient(AuthUrl) { Authenticator = new HttpBasicAuthenticator(CLIENT_ID, CLIENT_SECRET) };

		/// <summary>
		/// A still valid token counts; otherwise a new one is requested through the device flow (browser
		/// confirmation, polled for at most the code's lifetime) and stored with the shop settings.
		/// </summary>
		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings.Access.To<AllegroAccess>();
			if (!string.IsNullOrEmpty(access.AccessToken) && access.TokenExpirationDate > DateTime.Now)
			{
				return true;
			}

			var deviceRequest = new RestRequest("device", Method.POST);
			deviceRequest.AddParameter("client_id", CLIENT_ID);
			var device = AuthClient.Execute(deviceRequest);
			if (device.StatusCode != HttpStatusCode.OK)
			{
				Log.Warning("Allegro device code: " + device.StatusDescription, Shop);
				return false;
			}
			var code = JObject.Parse(device.Content);
			UnicornEnvironment.OpenUrl(code["verification_uri_complete"].ToString());

			var interval = Math.Max(1, code["interval"]?.Value<int>() ?? 5);
			var until = DateTime.Now.AddSeconds(code["expires_in"]?.Value<int>() ?? 300);
			while (DateTime.Now < until)
			{
				Thread.Sleep(interval * 1000);
				var tokenRequest = new RestRequest("token", Method.POST);
				tokenRequest.AddParameter("grant_type", "urn:ietf:params:oauth:grant-type:device_code");
				tokenRequest.AddParameter("device_code", code["device_code"].ToString());
				var token = AuthClient.Execute(tokenRequest);
				if (token.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(token.Content);
					access.AccessToken = json["access_token"].ToString();
					access.RefreshToken = json["refresh_token"]?.ToString();
					access.TokenExpirationDate = DateTime.Now.AddSeconds(json["expires_in"]?.Value<int>() ?? 0);
					SettingsConnector.SaveSettings(unicorn, nameof(AllegroConnector), Shop, shopSettings, true);
					return true;
				}
				var error = JObject.Parse(token.Content)["error"]?.ToString();
				if (error != "authorization_pending" && error != "slow_down")
				{
					Log.Warning("Allegro token: " + error, Shop);
					return false;
				}
			}
			return false;
		}
	}
}
