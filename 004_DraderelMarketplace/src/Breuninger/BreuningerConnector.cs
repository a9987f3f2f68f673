using System;
using System.Configuration;
using System.Net;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.ManoMano.Upload;
using RestSharp;

namespace Draderel.Marketplace.Breuninger
{
	/// <summary>
	/// Offer and product data go out as two feeds on the feed host, kept under the shop id plus a suffix;
	/// the merchant API (basic auth) and the FTP account are checked separately.
	/// </summary>
	public class BreuningerConnector : MarketplaceConnector
	{
		public const string FeedShopIdSuffixOfferData = "_offer";
		public const string FeedNameOfferData = "breuninger_offerdata.csv";
		public const string FeedShopIdSuffixProductData = "_product";
		public const string FeedNameProductData = "breuninger_productdata.csv";

		public BreuningerConnector(UShop shop) : base(shop, "Breuninger")
		{
		}

		private static string BaseUrl => ConfigurationManager.AppSettings["BreuningerBaseUrl"] ?? "https://api.breuninger.com/";
		private static string FtpHost => ConfigurationManager.AppSettings["BreuningerFtpHost"] ?? "ftp.breuninger.com";
		private static int FtpPort => int.Parse(ConfigurationManager.AppSettings["BreuningerFtpPort"] ?? "21");

		public string GetFeedUrl(string shopIdSuffix, bool force, string feedName)
			=> FeedUploadTask.BuildFeedUrl(licenceKey, $"{Shop.Id}{shopIdSuffix}", feedName);

		public override string GetFeedUrl(bool force = false, string feedName = null)
			=> GetFeedUrl(FeedShopIdSuffixOfferData, force, feedName ?? FeedNameOfferData);

		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings?.Access?.To<BreuningerAccess>();
			return access != null && ValidateCredentials(access.MerchantNumber, access.Channel, access.Username, access.Password);
		}

		/// <summary>
		/// (merchant number, channel, user, password): the merchant API must accept the login.
		/// </summary>
		public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
		{
			try
			{
				var client = new RestClient(BaseUrl) { Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(param3?.ToString(), param4?.ToString()) };
				var request = new RestRequest($"merchants/{param1}/channels/{param2}", Method.GET);
				return client.Execute(request).StatusCode == HttpStatusCode.OK;
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
				return false;
			}
		}

		/// <summary>
		/// (merchant number, channel, user, password, ftp user, ftp password, ...): with FTP data given the
		/// FTP login is checked, otherwise the API login.
		/// </summary>
		public override bool ValidateCredentials(object param1, object param2, object param3, object param4, object param5,
			object param6 = null, object param7 = null, object param8 = null, object param9 = null, object param10 = null)
		{
			if (param5 == null) return ValidateCredentials(param1, param2, param3, param4);
			return FtpCheck.CanLogin(FtpHost, FtpPort, param5.ToString(), param6?.ToString(), true);
		}
	}
}
