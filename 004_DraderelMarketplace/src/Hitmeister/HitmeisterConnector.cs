/*
 * Connects a shop to the Hitmeister seller API through signed requests with client-key, timestamp
 * and signature headers. OnCreate loads the shop settings and the access keys; every API call then
 * builds a new signer from those keys. The storefront list is read once per connector instance and
 * cached. Product data goes out as a CSV: the file is first stored on the feed host, and its URL
 * is then posted to the import-files endpoint.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.ManoMano.Upload;
using Draderel.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.Hitmeister
{
	/// <summary>
	/// Seller API (signed JSON): storefronts, product data as a CSV file on the feed host whose URL is
	/// submitted as import file.
	/// </summary>
	public class HitmeisterConnector : MarketplaceConnector
	{
		public static readonly List<Land> FallbackStorefronts = new List<Land> { Land.DE, Land.SK, Land.CZ, Land.PL, Land.AT };
		private const string InventoryFeedName = "hitmeister_inventory.csv";

		/// <summary>
		/// Set in OnCreate; calls made before OnCreate see null settings and a null access.
		/// </summary>
		private HitmeisterShopSettings _hitmeisterShopSettings;
		private HitmeisterAccess _access;
		private List<Land> _storefronts;

		public HitmeisterConnector(UShop shop) : base(shop, "Hitmeister", Features.ProductsUploadEan)
		{
			// The base class's currency list is replaced, so EUR is the only supported currency.
			SupportedWaehrungen.Clear();
			SupportedWaehrungen.Add(Waehrung.EUR);
		}

		public override int MaxPicturesOnMarketplace => 10;

		/// <summary>
		/// An appSettings entry overrides the built-in base URL.
		/// </summary>
		private static string BaseUrl => ConfigurationManager.AppSettings["HitmeisterBaseUrl"] ?? "https://sellerapi.kaufland.com/v2/";

		/// <summary>
		/// A new signer on every access; if OnCreate has not run, the keys are null.
		/// </summary>
		private SignedApi Api => new SignedApi(BaseUrl, _access?.ClientKey, _access?.SecretKey, "Shop-Client-Key", "Shop-Timestamp", "Shop-Signature");

		public override void OnCreate()
		{
			base.OnCreate();
			_hitmeisterShopSettings = zb.To<HitmeisterShopSettings>();
			// Falls back to an empty access object, so Api never sees a null _access after
			// OnCreate.
			_access = zb.Access?.To<HitmeisterAccess>() ?? new HitmeisterAccess();
		}

		/// <summary>
		/// The storefronts the seller account is open for; empty when they cannot be read.
		/// </summary>
		public List<Land> Storefronts
		{
			get
			{
				// Cached even when empty, so a failed read is not retried for the lifetime of this
				// instance.
				if (_storefronts != null) return _storefronts;
				_storefronts = new List<Land>();
				try
				{
					var response = Api.Execute(Method.GET, "info/storefront");
					if (response.StatusCode == HttpStatusCode.OK)
					{
						foreach (var item in JObject.Parse(response.Content)["data"] ?? new JArray())
						{
							// Each entry of "data" may be a bare ISO string or an object with a
							// "storefront" field; entries with no code, or codes that map to no
							// known Land, are skipped.
							var iso = item.Type == JTokenType.String ? item.ToString() : item["storefront"]?.ToString();
							var land = iso.HasContent() ? Land.GetLandFromIso(iso.ToUpperInvariant()) : null;
							if (land != null) _storefronts.Add(land);
						}
					}
					else
					{
						Log.Warning("Hitmeister storefronts: " + response.StatusDescription, Shop);
					}
				}
				catch (Exception e)
				{
					Log.Warning(e, Shop);
				}
				return _storefronts;
			}
		}

		public override string GetFeedUrl(bool force = false, string feedName = null)
			=> FeedUploadTask.BuildFeedUrl(licenceKey, Shop.Id, feedName ?? InventoryFeedName);

		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings?.Access?.To<HitmeisterAccess>();
			return access != null && ValidateCredentials(access.ClientKey, access.SecretKey);
		}

		public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
		{
			// Credentials count as valid when the storefront endpoint answers 200 under a signer
			// built from the keys given.
			var response = new SignedApi(BaseUrl, param1?.ToString(), param2?.ToString(), "Shop-Client-Key", "Shop-Timestamp", "Shop-Signature").Execute(Method.GET, "info/storefront");
			return response.StatusCode == HttpStatusCode.OK;
		}

		/// <summary>
		/// Puts the product-data CSV on the feed host and hands its URL to the marketplace as import file.
		/// </summary>
		public void UploadEan(string csv, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			try
			{
				// The file name includes the local time to the second, so two uploads in the same
				// second get the same name.
				var url = FeedUploadTask.UploadFile(licenceKey, Shop.Id, $"productdata_{DateTime.Now:yyyyMMddHHmmss}.csv", csv);
				var response = Api.Execute(Method.POST, "product-data/import-files", JsonConvert.SerializeObject(new { url }));
				// Any 2xx status counts as accepted; onSuccess receives the URL of the uploaded
				// file.
				if ((int) response.StatusCode >= 200 && (int) response.StatusCode < 300)
				{
					onSuccess(url);
				}
				else
				{
					onError(new ItemError($"Hitmeister import file: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}", true).ToList());
				}
			}
			catch (Exception e)
			{
				// Exceptions from the upload or the request are logged and reported as one item
				// error.
				Log.Warning(e, Shop);
				onError(new ItemError(e.Message, true).ToList());
			}
		}
	}
}
