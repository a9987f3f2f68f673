/*
 * Collects the shop's distinct EAN and portal category pairs from the unicorn database and posts
 * them as JSON, together with the licence key, to the EAN portal in one request.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Licence;
using Newtonsoft.Json;

namespace Draderel.Addon.Katalogdaten.unicornEAN
{
	/// <summary>
	/// Hands the shop's EANs with their marketplace category (portal id) to the vendor's EAN portal, which
	/// pools them for the catalogue data of all customers.
	/// </summary>
	public class EanPortalUploader
	{
		private readonly UShop _shop;

		public EanPortalUploader(UShop shop)
		{
			_shop = shop;
		}

		public static string PortalUrl => ConfigurationManager.AppSettings["EanPortalUrl"] ?? "https://ean.vendor.example/upload.php";

		public void Handle()
		{
			// Rows without an EAN or portal id are dropped; anonymous objects compare by value, so
			// Distinct removes repeats, e.g. " 4001 " and "4001" with the same category become one
			// entry after Trim.
			var entries = DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Select<UArtikel>().Where(UArtikel.Columns.ShopId, _shop.Id).Execute()
				.Where(a => !string.IsNullOrWhiteSpace(a.Ean) && !string.IsNullOrWhiteSpace(a.PortalId))
				.Select(a => new { ean = a.Ean.Trim(), marketplace = _shop.Marketplace.ToString(), portalkategorie = a.PortalId })
				.Distinct()
				.ToList());
			// An empty list returns before the licence lookup and any network call.
			if (entries.Count == 0) return;

			var licenceKey = DatabaseConnector.DoWith(licence => Lic.GetLicence(licence), new LicenceLogin());
			using (var client = new WebClient())
			{
				client.UploadValues(PortalUrl, "POST", new NameValueCollection
				{
					["licencekey"] = licenceKey,
					["data"] = JsonConvert.SerializeObject(entries)
				});
			}
			Log.Info("EAN portal: {0} EANs of shop {1} uploaded", entries.Count, _shop);
		}
	}
}
