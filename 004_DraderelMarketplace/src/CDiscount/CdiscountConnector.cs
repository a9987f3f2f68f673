/*
 * Sends article data to Cdiscount as packages through CdiscountOffers and CdiscountUpload, using
 * one SOAP header that OnCreate builds once with a token. Queued article lists reach the list
 * overrides on Flush. Report then gives every task in a list the single success or failure of its
 * package. Full updates first drop the articles whose last package was rejected. Product sheets go
 * out separately through UploadProductDataList, under a lock that all instances share. The static
 * helpers map an Artikel to CdiscountArtikel and build the shipping and discount XML used in offer
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Cdiscount;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;

namespace Draderel.Marketplace.CDiscount
{
	/// <summary>
	/// Offers and product data go to the marketplace as zipped XML packages whose blob link is submitted
	/// to the SOAP service; the calls of one article run are sent as one package on Flush.
	/// </summary>
	public class CdiscountConnector : BatchMarketplaceConnector
	{
		/// <summary>
		/// All instances share this lock, and it serializes the directory setup and zip upload in
		/// UploadProductDataList.
		/// </summary>
		public static readonly object LockObject = new object();

		/// <summary>
		/// Set when the marketplace reports an exhausted package quota; no package is sent until restart.
		/// </summary>
		public static bool QuoteReached;

		/// <summary>
		/// Each pair is a key prefix in CdiscountArtikel.Versandkosten and the delivery mode name
		/// that is sent. For example, "Eco" reads EcoMain and EcoAdditional and is sent as
		/// BigParcelEco.
		/// </summary>
		private static readonly (string Key, string Mode)[] DeliveryModes =
		{
			("Standard", "Standard"), ("Tracked", "Tracked"), ("Registered", "Registered"), ("Express", "Express"),
			("Eco", "BigParcelEco"), ("Usual", "BigParcelStandard"), ("Comfort", "BigParcelComfort"),
			("MondialRelay", "MondialRelay"), ("RelaisColis", "RelaisColis"), ("SoColissimo", "SoColissimo")
		};

		private CdiscountShopSettings _cdiscountShopSettings;
		private CDiscountAccess _access;
		private HeaderMessage _header;

		/// <summary>
		/// Only French and EUR are offered, and the base defaults are replaced.
		/// </summary>
		public CdiscountConnector(UShop shop) : base(shop, "Cdiscount", Features.ProductsUploadEan, Features.Purge, Features.ShippingCost)
		{
			SupportedLanguages.Clear();
			SupportedLanguages.Add(Sprache.Franzoesisch);
			SupportedWaehrungen.Clear();
			SupportedWaehrungen.Add(Waehrung.EUR);
		}

		/// <summary>
		/// UploadProductDataList uses this to cap the number of product pictures.
		/// </summary>
		public override int MaxPicturesOnMarketplace => 4;

		/// <summary>
		/// The header and its token are built once here and reused by every call below. Missing
		/// access data yields an empty CDiscountAccess. If the token fetch fails, the header has a
		/// null TokenId and the failure is logged.
		/// </summary>
		public override void OnCreate()
		{
			base.OnCreate();
			_cdiscountShopSettings = zb.To<CdiscountShopSettings>();
			_access = zb.Access?.To<CDiscountAccess>() ?? new CDiscountAccess();
			_header = CreateHeader(_access);
		}

		private static string StsUrl => ConfigurationManager.AppSettings["CdiscountStsUrl"]
			?? "https://sts.cdiscount.com/users/httpIssue.svc/?realm=https://wsvc.cdiscount.com/MarketplaceAPIService.svc";

		/// <summary>
		/// The token service answers a basic-auth GET with the token as an XML string; it stays valid 48 hours.
		/// </summary>
		private static string GetToken(CDiscountAccess access)
		{
			// A cached token is reused while its expiry is still ahead. A new token is written
			// back into the given access object.
			if (access.AccessToken.HasContent() && access.ExpiryDate > DateTime.Now)
			{
				return access.AccessToken;
			}
			using (var client = new WebClient { Credentials = new NetworkCredential(access.User, access.Password) })
			{
				client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes($"{access.User}:{access.Password}"));
				var answer = client.DownloadString(StsUrl);
				// The token is the text value of the XML element the service returns.
				access.AccessToken = XElement.Parse(answer).Value.Trim();
				// The expiry is set to 47 hours from now, one hour less than the stated validity,
				// so a cached token is dropped before that time ends.
				access.ExpiryDate = DateTime.Now.AddHours(47);
				return access.AccessToken;
			}
		}

		/// <summary>
		/// The context is fixed (catalog 1, site 100) and so is the French localisation in euros
		/// with two decimals. Only the token varies.
		/// </summary>
		private HeaderMessage CreateHeader(CDiscountAccess access)
		{
			string token = null;
			try
			{
				token = GetToken(access);
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
			}
			return new HeaderMessage
			{
				Context = new ContextMessage { CatalogID = 1, SiteID = 100 },
				Localization = new LocalizationMessage { Country = "Fr", Currency = "Eur", DecimalPosition = 2, Language = Language.Fr },
				Security = new SecurityContext { TokenId = token, UserName = string.Empty },
				Version = "1.0"
			};
		}

		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings?.Access?.To<CDiscountAccess>();
			return access != null && ValidateCredentials(access.User, access.Password);
		}

		/// <summary>
		/// Credentials count as valid when a non-empty token comes back. A fresh access object is
		/// used, so no cached token can answer. Any exception gives false.
		/// </summary>
		public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
		{
			try
			{
				return GetToken(new CDiscountAccess { User = param1?.ToString(), Password = param2?.ToString() }).HasContent();
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
				return false;
			}
		}

		/// <summary>
		/// The ShopSku is preferred and ArtikelNummer is the fallback. This is the id handed to
		/// OnSuccess.
		/// </summary>
		private static string Sku(Artikel artikel) => artikel.ShopSku.HasContent() ? artikel.ShopSku : artikel.ArtikelNummer;

		/// <summary>
		/// An empty list does nothing. When the quota is reached, every task gets an error and
		/// nothing is sent. Otherwise one send covers the whole list, and its result applies to all
		/// tasks alike: all succeed or all fail. A thrown exception counts as failure.
		/// </summary>
		private void Report(List<ResultTask<Artikel>> tasks, Func<List<ResultTask<Artikel>>, bool> send)
		{
			if (tasks.Count == 0) return;
			if (QuoteReached)
			{
				tasks.ForEach(t => t.OnError(new ItemError("Cdiscount: package quota reached", true).ToList()));
				return;
			}
			var success = false;
			try
			{
				success = send(tasks);
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
			}
			foreach (var task in tasks)
			{
				if (success) task.OnSuccess(Sku(task.Item));
				else task.OnError(new ItemError("Cdiscount: offer package could not be submitted", true).ToList());
			}
		}

		/// <summary>
		/// Articles whose last offer package was rejected for them get that error; the rest is sent.
		/// </summary>
		private List<ResultTask<Artikel>> WithoutRejected(List<ResultTask<Artikel>> tasks)
		{
			// Each article with a stored offer package id above 0 costs a status check. If that
			// check flags ErrorExport with an error, OnError is called here and the task never
			// reaches Report, so it gets exactly one callback.
			var send = new List<ResultTask<Artikel>>();
			foreach (var task in tasks)
			{
				var packageId = CdiscountOffers.GetOffersPackageId(unicorn, Shop, task.Item);
				if (packageId > 0)
				{
					var status = CdiscountOffers.CheckOfferTransmissionStatus(unicorn, Shop, _header, packageId,
						AutoMapArtikelToCDiscountArtikel(unicorn, Shop, zb, MarketplaceSettings, task.Item), task, out var statusError);
					if (status.Flag == ArtikelFlag.ErrorExport && statusError != null)
					{
						task.OnError(statusError.ToList());
						continue;
					}
				}
				send.Add(task);
			}
			return send;
		}

		public override void AddArtikel(List<ResultTask<Artikel>> artikelList)
			=> Report(artikelList, l => CdiscountOffers.SendNewOfferCreationRequest(unicorn, Shop, zb, MarketplaceSettings, _header, licenceKey, l));

		public override void SetArtikel(List<ResultTask<Artikel>> artikelList)
			=> Report(WithoutRejected(artikelList), l => CdiscountOffers.SendOfferUpdateRequest(unicorn, Shop, zb, MarketplaceSettings, _header, licenceKey, l));

		public override void SetArtikelQuick(List<ResultTask<Artikel>> artikelList)
			=> Report(artikelList, l => CdiscountOffers.SendUpdateStockAndPriceRequest(unicorn, Shop, MarketplaceSettings, _header, licenceKey, l, _cdiscountShopSettings));

		/// <summary>
		/// An offer is taken off by sending it with no stock.
		/// </summary>
		public override void DeleteArtikel(List<ResultTask<Artikel>> artikelList)
		{
			// The stock is set to 0 on the queued article objects themselves before the stock and
			// price update is sent.
			artikelList.ForEach(t => t.Item.LagerbestandWawi = 0);
			Report(artikelList, l => CdiscountOffers.SendUpdateStockAndPriceRequest(unicorn, Shop, MarketplaceSettings, _header, licenceKey, l, _cdiscountShopSettings));
		}

		public override void Purge()
		{
			CdiscountOffers.PurgeShop(unicorn, _header, licenceKey, Shop);
		}

		/// <summary>
		/// With reverse set, the fetched list is reversed in place before each offer is handed to
		/// onArtikel.
		/// </summary>
		public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
		{
			var offers = CdiscountOffers.GetOffers(_header, Shop);
			if (reverse) offers.Reverse();
			offers.ForEach(onArtikel);
		}

		/// <summary>
		/// Sends the product sheets (label, description, brand, EAN, pictures) of the articles as one
		/// product package.
		/// </summary>
		public bool UploadProductDataList(List<Artikel> artikelList)
		{
			// Returns false without building or sending anything when the quota is reached or the
			// list is null or empty.
			if (QuoteReached || artikelList == null || artikelList.Count == 0) return false;
			// The description comes from the short description, or the long one when that is
			// empty. It is converted to plain text and cut to 420 characters. The long label is
			// cut to 132 characters and the short label to 30. The full description is sent as
			// UTF-8 base64. Only pictures with a URL are sent, at most MaxPicturesOnMarketplace of
			// them.
			var products = artikelList.Select(artikel => new XElement("Product",
				new XAttribute("BrandName", artikel.Hersteller?.Name ?? string.Empty),
				new XAttribute("Description", Truncate(HtmlUtils.ToPlainText(artikel.KurzBeschreibung.HasContent() ? artikel.KurzBeschreibung : artikel.Beschreibung) ?? string.Empty, 420)),
				new XAttribute("LongLabel", Truncate(artikel.Name ?? string.Empty, 132)),
				new XAttribute("Model", "SOUMISSION CREATION PRODUITS_MK"),
				new XAttribute("Navigation", artikel.PortalId ?? string.Empty),
				new XAttribute("ProductKind", artikel.IsVako ? "Variant" : "Standard"),
				new XAttribute("SellerProductId", Sku(artikel) ?? string.Empty),
				new XAttribute("ShortLabel", Truncate(artikel.Name ?? string.Empty, 30)),
				new XAttribute("EncodedMarketingDescription", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(artikel.Beschreibung ?? string.Empty))),
				new XElement("Product.EanList", new XElement("ProductEan", new XAttribute("Ean", artikel.Ean ?? string.Empty))),
				new XElement("Product.ModelProperties"),
				new XElement("Product.Pictures", (artikel.ArtikelBilder ?? new List<ArtikelBild>()).Where(b => b.Url.HasContent()).Take(MaxPicturesOnMarketplace)
					.Select(b => new XElement("ProductImage", new XAttribute("Uri", b.Url)))))).ToList();

			// The upload directories are keyed by shop id. The zip upload runs only if creating
			// them succeeded.
			lock (LockObject)
			{
				return CdiscountUpload.CreateUploadDirectories(CdiscountUpload.PackageTypeEnum.Products, Shop.Id.ToString(), Shop)
					&& CdiscountUpload.CreateAndUploadZipPackage(unicorn, _header, artikelList, licenceKey, Shop, products, CdiscountUpload.PackageTypeEnum.Products);
			}
		}

		/// <summary>
		/// The text must not be null, which is why the callers pass values with a ?? string.Empty
		/// fallback.
		/// </summary>
		private static string Truncate(string text, int length) => text.Length > length ? text.Substring(0, length) : text;

		private static decimal AttributeValue(Artikel artikel, string name)
		{
			var value = artikel.FindAttribute(name);
			// A comma is turned into a dot and the value is parsed with the invariant culture, so
			// "1,5" gives 1.5. A missing or unparsable attribute gives 0.
			return value.HasContent() && decimal.TryParse(value.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0m;
		}

		/// <summary>
		/// The preparation time is at least 1, so 0 becomes 1. If loading the shipping settings
		/// throws, the failure is logged and Versandkosten keeps its empty dictionary, so
		/// GetShippingInformationAsList yields no rows.
		/// </summary>
		public static CdiscountArtikel AutoMapArtikelToCDiscountArtikel(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings,
			MarketplaceSettings marketplaceSettings, Artikel artikel)
		{
			var cdiscountArtikel = new CdiscountArtikel
			{
				WawiId = artikel.WawiId,
				ShopId = artikel.ShopId,
				ShopSku = artikel.ShopSku,
				ArtikelNummer = artikel.ArtikelNummer,
				Ean = artikel.Ean,
				Lagerbestand = artikel.Lagerbestand,
				MwSt = artikel.MwSt,
				Grundpreis = artikel.Grundpreis,
				Condition = artikel.Condition,
				EcoTax = new CdiscountTax { Satz = AttributeValue(artikel, "EcoPart") },
				DeaTax = new CdiscountTax { Satz = AttributeValue(artikel, "DeaTax") },
				PreparationTime = Math.Max(1, artikel.Bearbeitungszeit),
				Preis = artikel.Preis,
				PreisReduziert = artikel.PreisReduziert
			};
			try
			{
				cdiscountArtikel.Versandkosten = SettingsConnector.LoadSettings(unicorn, shop, artikel)?.VersandkostenGroup ?? new Dictionary<string, double>();
			}
			catch (Exception e)
			{
				Log.Warning(e, shop);
			}
			return cdiscountArtikel;
		}

		/// <summary>
		/// One ShippingInformation per delivery mode that has a main charge set for the article.
		/// </summary>
		public static List<XElement> GetShippingInformationAsList(CdiscountArtikel artikel)
		{
			var list = new List<XElement>();
			// A mode is only included when its Main charge exists, and a missing Additional charge
			// is sent as 0. For example, StandardMain 4.9 with no StandardAdditional gives
			// ShippingCharges "4.90" and AdditionalShippingCharges "0.00".
			foreach (var (key, mode) in DeliveryModes)
			{
				if (!artikel.Versandkosten.TryGetValue(key + "Main", out var main)) continue;
				artikel.Versandkosten.TryGetValue(key + "Additional", out var additional);
				list.Add(new XElement("ShippingInformation",
					new XAttribute("AdditionalShippingCharges", additional.ToString("F2", CultureInfo.InvariantCulture)),
					new XAttribute("DeliveryMode", mode),
					new XAttribute("ShippingCharges", main.ToString("F2", CultureInfo.InvariantCulture))));
			}
			return list;
		}

		/// <summary>
		/// A reduced price below the normal one goes out as a discount component (type 1 = striked price); null otherwise.
		/// </summary>
		public static XElement GetDiscountInformationAsXElement(CdiscountArtikel artikel)
		{
			// The reduced price must be above 0 and more than 0.01 below the price. Price 20 with
			// reduced 15 gives DiscountValue 5.00 and SalesReferencePrice 20.00, valid from today
			// for 30 days. Price 20 with reduced 19.99 gives null.
			if (artikel.PreisReduziert <= 0 || artikel.PreisReduziert + 0.01M >= artikel.Preis) return null;
			return new XElement("DiscountComponent",
				new XAttribute("DiscountValue", (artikel.Preis - artikel.PreisReduziert).ToString("F2", CultureInfo.InvariantCulture)),
				new XAttribute("SalesReferencePrice", artikel.Preis.ToString("F2", CultureInfo.InvariantCulture)),
				new XAttribute("Type", "1"),
				new XAttribute("StartDate", DateTime.Today.ToString("yyyy-MM-ddTHH:mm:ss")),
				new XAttribute("EndDate", DateTime.Today.AddDays(30).ToString("yyyy-MM-ddTHH:mm:ss")));
		}
	}
}
