/*
 * Publishes shop articles as rows of a CSV feed on the feed host, rendered through a DotLiquid
 * template. OnCreate builds the header and row template from the shop settings, registers the feed
 * once, and when the header's hash differs from the stored one, it purges the feed, sets the new
 * header and reschedules every article for update. Adds and updates write a row keyed by the
 * article's WawiId, and deletes remove the row with that key. Credential checks switch between a
 * v1 bearer token and a v2 client-credentials token request.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Idealo.Models;
using Draderel.Marketplace.ManoMano.Upload;
using Draderel.Utils;
using RestSharp;
using RestSharp.Authenticators;

namespace Draderel.Marketplace.Idealo
{
	/// <summary>
	/// Articles go into a CSV feed on the feed host which the price comparison fetches; the access is
	/// either a shop token (v1) or an API client with id and password (v2).
	/// </summary>
	public class IdealoConnector : MarketplaceConnector
	{
		/// <summary>
		/// The feed name used for registration and, by default, for the feed URL.
		/// </summary>
		private const string FeedName = "idealo.csv";
		private IdealoShopSettings _idealoShopSettings;
		/// <summary>
		/// Built in OnCreate; rendering before then fails on null, and AddSetArtikel reports that
		/// as a conversion error.
		/// </summary>
		private DotLiquid _feedRow;

		public IdealoConnector(UShop shop) : base(shop, "Idealo", Features.Purge)
		{
		}

		/// <summary>"v1" (token) or "v2" (client id and password).</summary>
		public string Version { get; set; } = "v2";

		private static string BaseUrl => ConfigurationManager.AppSettings["IdealoBaseUrl"] ?? "https://api.idealo.com/";

		public override void OnCreate()
		{
			base.OnCreate();
			_idealoShopSettings = zb.To<IdealoShopSettings>();
			// The header is the fixed LiquidHeader plus one column per custom attribute, each
			// followed by ';'; two attributes add two columns.
			var customAttributes = _idealoShopSettings?.CustomAttributes ?? new List<string>();
			var header = IdealoArtikel.LiquidHeader;
			foreach (var attribute in customAttributes)
			{
				header += IdealoArtikel.GetHeaderName(attribute) + ";";
			}
			// EscapeStrings wraps values that contain ';', quotes or line breaks in quotes, so
			// they do not break the semicolon-separated columns.
			_feedRow = new DotLiquid(IdealoArtikel.LiquidPattern, header) { EscapeStrings = true };

			// As for the other feed markets: register the feed once, and a changed column layout empties
			// the feed, sets the new header and reschedules every article.
			try
			{
				// Registers the feed once; the flag is saved only inside the success callback, so
				// a failed registration is tried again on the next OnCreate.
				if (!zb.FeedNameUploaded)
				{
					FeedUploadTask.Sync(FeedAction.Create, FeedName, licenceKey, Shop.Id, success =>
					{
						zb.FeedNameUploaded = true;
						SettingsConnector.SaveSettings(unicorn, nameof(IdealoConnector), Shop, zb, true);
					}, Log.Warning);
				}
				// A stored HeaderHash that is null or stale compares unequal, so the first run
				// also purges and sets the header.
				if (!_feedRow.HeaderHash.Equals(zb.HeaderHash))
				{
					// The steps are chained: purge, then set the header, then save the hash and
					// reschedule; if any step fails, the hash stays unsaved and the whole sequence
					// repeats on the next OnCreate.
					FeedUploadTask.Sync(FeedAction.Purge, licenceKey, Shop.Id, purged =>
						FeedUploadTask.Sync(FeedAction.SetHeader, _feedRow.Header, licenceKey, Shop.Id, success =>
						{
							zb.HeaderHash = _feedRow.HeaderHash;
							SettingsConnector.SaveSettings(unicorn, nameof(IdealoConnector), Shop, zb, true);
							UArtikel.ReSchedule(unicorn, Shop, ActionValue.Update, "HeaderHasChanged");
						}, Log.Warning), Log.Warning);
				}
			}
			catch (Exception e)
			{
				// A failure here is only logged; the connector is still created.
				Log.Warning(e, Shop);
			}
		}

		public override string GetFeedUrl(bool force = false, string feedName = null)
			=> FeedUploadTask.BuildFeedUrl(licenceKey, Shop.Id, feedName ?? FeedName);

		/// <summary>
		/// v1: (token); v2: (null, client id, client password, shop id).
		/// </summary>
		public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
		{
			try
			{
				var client = new RestClient(BaseUrl);
				// v1 checks the shop endpoint with param1 as a bearer token; v2 ignores param1.
				if (Version == "v1")
				{
					var request = new RestRequest("api/v1/shop", Method.GET);
					request.AddHeader("Authorization", "Bearer " + param1);
					return client.Execute(request).StatusCode == HttpStatusCode.OK;
				}
				// v2 requests a client-credentials token, using the client id and password as HTTP
				// basic authentication.
				client.Authenticator = new HttpBasicAuthenticator(param2?.ToString(), param3?.ToString());
				var token = new RestRequest("mer/businessaccount/api/v1/oauth/token", Method.POST);
				token.AddParameter("grant_type", "client_credentials");
				var response = client.Execute(token);
				// When param4 is given, that text must occur in the token response; otherwise
				// "access_token" must occur.
				return response.StatusCode == HttpStatusCode.OK && response.Content.Contains(param4?.ToString() ?? "access_token");
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
				return false;
			}
		}

		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings?.Access?.To<IdealoAccess>();
			if (access == null) return false;
			// A non-empty token selects v1; otherwise the client id, secret and shop id go to v2.
			return access.Token.HasContent()
				? ValidateCredentialsVersion("v1", access.Token, null, null, null)
				: ValidateCredentialsVersion("v2", null, access.ClientId, access.ClientSecret, access.ShopId);
		}

		private bool ValidateCredentialsVersion(string version, object p1, object p2, object p3, object p4)
		{
			// Sets Version on the connector itself, so the chosen version persists for later
			// ValidateCredentials calls.
			Version = version;
			return ValidateCredentials(p1, p2, p3, p4);
		}

		public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => AddSetArtikel(artikel, onSuccess, onError);
		public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => AddSetArtikel(artikel, onSuccess, onError);
		public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => AddSetArtikel(vako, onSuccess, onError);
		public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => AddSetArtikel(vako, onSuccess, onError);

		/// <summary>
		/// One feed row per article keyed by its WawiId, which becomes the ShopId; variant parents are not listed.
		/// </summary>
		private void AddSetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			// Variant parents are rejected before any rendering is attempted.
			if (artikel.IsVakoParent)
			{
				onError(ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
				return;
			}
			string row;
			try
			{
				// Any exception thrown while building the model or rendering the row becomes a
				// single generic item error.
				row = _feedRow.Render(new IdealoArtikel(artikel, unicorn, Shop, zb, MarketplaceSettings, _idealoShopSettings, _idealoShopSettings?.CustomAttributes ?? new List<string>()));
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
				onError(new ItemError("Could not convert Artikel to IdealoArtikel", true).ToList());
				return;
			}
			// ShopId is set to the WawiId only once the feed accepts the row, so a failed write
			// leaves ShopId unchanged.
			FeedUploadTask.Sync(FeedAction.Add, row, artikel.WawiId.ToString(), licenceKey, Shop.Id, url =>
			{
				artikel.ShopId = artikel.WawiId.ToString();
				onSuccess(artikel.ShopId);
			}, error => onError(new ItemError(error.FullMessage(), true).ToList()));
		}

		public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => DeleteRow(artikel, onSuccess, onError);
		public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => DeleteRow(vako, onSuccess, onError);

		/// <summary>
		/// The row is removed by its WawiId key; onSuccess receives the article's current ShopId.
		/// </summary>
		private void DeleteRow(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
			=> FeedUploadTask.Sync(FeedAction.Delete, artikel.WawiId.ToString(), licenceKey, Shop.Id, success => onSuccess(artikel.ShopId),
				error => onError(new ItemError(error.FullMessage(), true).ToList()));

		/// <summary>
		/// Empties the whole feed of this shop; the outcome is only logged, with no callback to the
		/// caller.
		/// </summary>
		public override void Purge()
		{
			FeedUploadTask.Sync(FeedAction.Purge, licenceKey, Shop.Id, success => Log.Info($"Purge successed for shop {Shop}"), Log.Warning);
		}
	}
}
