/*
 * Connects a shop to a seller API whose every call is signed by SignedApi with the shop's client
 * and secret key. OnCreate must run before Storefronts or VersandKlassen, since both read the keys
 * it stores. The two lists come from GET calls on storefronts and shipping-groups, and the
 * credential check reuses the storefronts call, where a 200 answer means the keys are valid.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Utils;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.MetroMarkets
{
	/// <summary>
	/// Seller API (signed JSON): credentials check, storefronts and shipping groups.
	/// </summary>
	public class MetroMarketsConnector : MarketplaceConnector
	{
		public static readonly List<Land> FallbackStorefronts = new List<Land> { Land.DE, Land.ES, Land.IT, Land.PT, Land.NL, Land.FR };

		private MetroMarketsAccess _access;
		private List<Land> _storefronts;

		public MetroMarketsConnector(UShop shop) : base(shop, "MetroMarkets")
		{
			// Only euro prices are offered, so the base class's currency list is replaced.
			SupportedWaehrungen.Clear();
			SupportedWaehrungen.Add(Waehrung.EUR);
		}

		/// <summary>
		/// An app setting of this name overrides the built-in endpoint.
		/// </summary>
		private static string BaseUrl => ConfigurationManager.AppSettings["MetroMarketsBaseUrl"] ?? "https://app-seller-inventory.metro-selleroffice.com/openapi/v1/";

		private static SignedApi Api(string clientKey, string secretKey) => new SignedApi(BaseUrl, clientKey, secretKey, "X-Client-Id", "X-Timestamp", "X-Signature");

		public override void OnCreate()
		{
			base.OnCreate();
			// Without stored access an empty access object is used, so calls go out with empty key
			// headers instead of failing on null.
			_access = zb.Access?.To<MetroMarketsAccess>() ?? new MetroMarketsAccess();
		}

		public List<Land> Storefronts
		{
			get
			{
				// The list is built once per instance; a failed or non-200 call leaves it empty,
				// and later reads return that same list.
				if (_storefronts != null) return _storefronts;
				_storefronts = new List<Land>();
				try
				{
					var response = Api(_access?.ClientKey, _access?.SecretKey).Execute(Method.GET, "storefronts");
					if (response.StatusCode == HttpStatusCode.OK)
					{
						foreach (var item in JToken.Parse(response.Content) is JArray array ? array : new JArray())
						{
							// Entries may be plain codes or objects with a country field: ["de",
							// {"country":"ES"}] yields DE and ES after upper-casing, and codes
							// that map to no Land are dropped.
							var iso = item.Type == JTokenType.String ? item.ToString() : item["country"]?.ToString();
							var land = iso.HasContent() ? Land.GetLandFromIso(iso.ToUpperInvariant()) : null;
							if (land != null) _storefronts.Add(land);
						}
					}
				}
				catch (Exception e)
				{
					Log.Warning(e, Shop);
				}
				return _storefronts;
			}
		}

		public override List<string> VersandKlassen
		{
			get
			{
				var list = new List<string>();
				try
				{
					var response = Api(_access?.ClientKey, _access?.SecretKey).Execute(Method.GET, "shipping-groups");
					if (response.StatusCode == HttpStatusCode.OK)
					{
						foreach (var item in JToken.Parse(response.Content) is JArray array ? array : new JArray())
						{
							// Unlike Storefronts, this list is fetched again on every read; names
							// may come as strings or in a name field, and empty ones are skipped.
							var name = item.Type == JTokenType.String ? item.ToString() : item["name"]?.ToString();
							if (name.HasContent()) list.Add(name);
						}
					}
				}
				catch (Exception e)
				{
					Log.Warning(e, Shop);
				}
				return list;
			}
		}

		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings?.Access?.To<MetroMarketsAccess>();
			return access != null && ValidateCredentials(access.ClientKey, access.SecretKey);
		}

		public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
			=> Api(param1?.ToString(), param2?.ToString()).Execute(Method.GET, "storefronts").StatusCode == HttpStatusCode.OK;
	}
}
