/*
 * Checks a merchant's credentials against the international marketplace network API by sending a
 * GET for that merchant's resource, with the token as bearer, and counting only HTTP 200 as valid.
 * The settings overload takes the merchant code and primary token from the shop's access data and
 * passes them to the object overload, which logs any exception and returns false.
 */
using System;
using System.Configuration;
using System.Net;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using RestSharp;

namespace Draderel.Marketplace.InternationalMarketplaceNetwork
{
	/// <summary>
	/// Network API: the merchant code and its primary token (bearer) identify the merchant.
	/// </summary>
	public class InternationalMarketplaceNetworkConnector : MarketplaceConnector
	{
		public InternationalMarketplaceNetworkConnector(UShop shop) : base(shop, "InternationalMarketplaceNetwork")
		{
		}

		private static string BaseUrl => ConfigurationManager.AppSettings["ImnBaseUrl"] ?? "https://api.imn.example/v1/";

		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings?.Access?.To<InternationalMarketplaceNetworkAccess>();
			// Without an access block of this type the result is false and no request is sent.
			return access != null && ValidateCredentials(access.MerchantCode, access.PrimaryToken);
		}

		public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
		{
			try
			{
				// A null merchant code becomes an empty path segment, and escaping keeps
				// characters such as '/' inside that one segment.
				var request = new RestRequest($"merchants/{Uri.EscapeDataString(param1?.ToString() ?? string.Empty)}", Method.GET);
				request.AddHeader("Authorization", "Bearer " + param2);
				return new RestClient(BaseUrl).Execute(request).StatusCode == HttpStatusCode.OK;
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
				return false;
			}
		}
	}
}
