/*
 * Connects a shop to a marketplace partner API. The credential check asks for a token with the
 * username and password grant, and returns may carry any condition of the v2 returns model.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Condition = Draderel.Marketplace.OttoMarket.Model.Returns.v2.Condition;
using RestSharp;

namespace Draderel.Marketplace.OttoMarket
{
	/// <summary>
	/// Partner API: password grant for the token; returns accept every condition of the v2 API.
	/// </summary>
	public class OttoMarketConnector : MarketplaceConnector
	{
		public OttoMarketConnector(UShop shop) : base(shop, "OttoMarket")
		{
			SupportedWaehrungen.Clear();
			SupportedWaehrungen.Add(Waehrung.EUR);
		}

		private static string BaseUrl => ConfigurationManager.AppSettings["OttoMarketBaseUrl"] ?? "https://api.otto.market/";

		/// <summary>
		/// Every value of Condition is allowed, A, B, C and X alike; because the list is built from
		/// the enum, a new value is included without further changes.
		/// </summary>
		public override List<Condition> AllowedRetourenZustände => Enum.GetValues(typeof(Condition)).Cast<Condition>().ToList();

		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings?.Access?.To<OttoMarketAccess>();
			return access != null && ValidateCredentials(access.Username, access.Password);
		}

		public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
		{
			try
			{
				// The form parameters of an OAuth password grant, with a fixed client id, go to
				// v1/token under the configured base URL.
				var request = new RestRequest("v1/token", Method.POST);
				request.AddParameter("username", param1?.ToString());
				request.AddParameter("password", param2?.ToString());
				request.AddParameter("grant_type", "password");
				request.AddParameter("client_id", "token-otto-api");
				var response = new RestClient(BaseUrl).Execute(request);
				// A 200 answer alone is not taken as valid, because the body must also contain
				// access_token. Any exception is logged and counts as invalid.
				return response.StatusCode == HttpStatusCode.OK && response.Content.Contains("access_token");
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
				return false;
			}
		}
	}
}
