/*
 * Drives several marketplace connectors end to end against local web services and the test
 * database, with no GUI. Each test first saves the shop's settings through Save, then builds the
 * connector, calls OnCreate and uses it through its public calls. Shared helpers build the sample
 * article (Hammer), turn success and error callbacks into a return value or a failed assertion
 * (Upload), and run the full feed cycle of saving article settings, uploading and downloading the
 * served CSV (FeedRowUploadedAndReadBack). Assertions check what the connector reports and what it
 * serves or lists back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Draderel.Addon;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace;
using Draderel.Marketplace.Etsy;
using Draderel.Marketplace.Idealo;
using Draderel.Marketplace.ManoMano;
using Draderel.Marketplace.Wish;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Marketplace
{
	/// <summary>
	/// The connectors against the web stand-ins that .ci/test starts: the shop's settings are saved first,
	/// then the connector is used as the scheduler uses it (OnCreate, Add*/Set*, Bestellungen, ...).
	/// </summary>
	[Collection("SqlServer")]
	public class ConnectorStandInTests
	{
		/// <summary>
		/// Nothing of the fixture is kept; the tests reach the database only through
		/// DatabaseConnector's static calls.
		/// </summary>
		public ConnectorStandInTests(SqlServerFixture server)
		{
		}

		/// <summary>
		/// Settings are saved under the user name "test" in their own unit of work, so they are
		/// stored before any connector for the shop is built.
		/// </summary>
		private static void Save(UShop shop, ShopSettings settings) => DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", shop, settings));

		/// <summary>
		/// Numbers derive from the WawiId, so Hammer(2101) gives ArtikelNummer HAM-2101 and Mpn
		/// MPN-2101, which the feed and order assertions below expect; the EAN, maker, price 12.50
		/// and stock 7 are the same for every call.
		/// </summary>
		private static Artikel Hammer(long wawiId) => new Artikel
		{
			WawiId = wawiId, ArtikelNummer = "HAM-" + wawiId, Mpn = "MPN-" + wawiId, Ean = "4006381333931", Name = "Hammer", Beschreibung = "Schlosserhammer 300 g",
			Hersteller = new Hersteller("Picard"), Preis = 12.5m, LagerbestandWawi = 7,
			ArtikelBilder = { new ArtikelBild { WawiId = 1, Url = "http://127.0.0.1/bild/hammer.jpg" } },
		};

		/// <summary>
		/// The callbacks are read right after call returns, so this only sees calls made during
		/// call itself; if ok never runs the result is null, and if it runs more than once the last
		/// id wins.
		/// </summary>
		private static string Upload(Action<Action<string>, Action<List<ItemError>>> call)
		{
			string shopId = null;
			List<ItemError> errors = null;
			call(id => shopId = id, e => errors = e);
			// The null-coalescing list keeps string.Join from throwing when there are no errors,
			// so the message is only built, never needed, on success.
			Assert.True(errors == null, string.Join("; ", errors ?? new List<ItemError>()));
			return shopId;
		}

		/// <summary>
		/// Feed connectors report the article's WawiId as its shop id, which the assertion after
		/// AddArtikel relies on.
		/// </summary>
		private static string[] FeedRowUploadedAndReadBack(MarketplaceConnector connector, Artikel artikel, Dictionary<string, double> versandkosten = null)
		{
			// Without an explicit group the article gets shipping costs 4.9 and a "dhl" entry of
			// 0; the surcharge test passes its own dictionary instead.
			DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", connector.Shop, artikel, new ArtikelSettings { VersandkostenGroup = versandkosten ?? new Dictionary<string, double> { ["ShippingCosts"] = 4.9, ["dhl"] = 0 } }));
			connector.OnCreate();
			Assert.Equal(artikel.WawiId.ToString(), Upload((ok, error) => connector.AddArtikel(artikel, ok, error)));
			// The feed is read as UTF-8 and split on CRLF only, so lines[0] is the header and
			// lines[1] the first row; a trailing CRLF would add an empty last element.
			return new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(connector.GetFeedUrl()).Split(new[] { "\r\n" }, StringSplitOptions.None);
		}

		[Fact]
		public void ManoManoFeedRowIsUploadedAndServedByTheFeedUrl()
		{
			var shop = new UShop { Id = 21, Marketplace = Marketplaces.ManoMano, Name = "ManoMano Feed" };
			Save(shop, new ShopSettings());
			using (var connector = new ManoManoConnector(shop))
			{
				var lines = FeedRowUploadedAndReadBack(connector, Hammer(2101));
				Assert.StartsWith("sku;sku_manufacturer;manufacturer;ean;title", lines[0]);
				// The row keeps the header's order and writes the price with two decimals and a
				// dot: 12.5m becomes "12.50".
				Assert.StartsWith("HAM-2101;MPN-2101;Picard;4006381333931;Hammer;Schlosserhammer 300 g;12.50;", lines[1]);
			}
		}

		/// <summary>
		/// A per-article surcharge as high as the shipping cost is no carrier of the feed row.
		/// </summary>
		[Fact]
		public void ManoManoFeedRowListsNoCarrierForAHighSurcharge()
		{
			var shop = new UShop { Id = 32, Marketplace = Marketplaces.ManoMano, Name = "ManoMano Surcharge" };
			Save(shop, new ShopSettings());
			using (var connector = new ManoManoConnector(shop))
			{
				// AddCostPerArticle equals ShippingCosts here (4.9 each), the case where the row
				// must carry DHL and no surcharge carrier.
				var lines = FeedRowUploadedAndReadBack(connector, Hammer(3201), new Dictionary<string, double> { ["ShippingCosts"] = 4.9, ["AddCostPerArticle"] = 4.9, ["dhl"] = 0 });
				Assert.Contains(";DHL;", lines[1]);
				Assert.DoesNotContain("Transportunternehmen", lines[1]);
			}
		}

		[Fact]
		public void IdealoFeedRowIsUploadedAndServedByTheFeedUrl()
		{
			var shop = new UShop { Id = 24, Marketplace = Marketplaces.Idealo, Name = "Idealo" };
			Save(shop, new ShopSettings());
			using (var connector = new IdealoConnector(shop))
			{
				var lines = FeedRowUploadedAndReadBack(connector, Hammer(2401));
				Assert.StartsWith("sku;ean;han;hersteller;produktname;preis;", lines[0]);
				// Exactly two elements means one header, one row and no line break after the row.
				Assert.Equal(2, lines.Length);
				Assert.StartsWith("HAM-2401;4006381333931;MPN-2401;Picard;Hammer;", lines[1]);
			}
		}

		[Fact]
		public void ManoManoOrderIsImported()
		{
			var shop = new UShop { Id = 22, Marketplace = Marketplaces.ManoMano, Name = "ManoMano Orders" };
			Save(shop, new ShopSettings { Access = new ManoManoAccess { Login = "bestellungen", Password = "geheim" } });
			using (var connector = new ManoManoConnector(shop))
			{
				connector.OnCreate();
				// Bestellungen is read right after OnCreate with no other call, and exactly one
				// order must be there for the login "bestellungen".
				var order = Assert.Single(connector.Bestellungen);
				Assert.Equal("M1001", order.ShopId);
				Assert.Equal("Berger", order.Kunde.Nachname);
				// Street and house number arrive as separate fields: "Lindenweg" and "4".
				Assert.Equal("Lindenweg", order.Kunde.Adresse.Straße);
				Assert.Equal("4", order.Kunde.Adresse.Hausnummer);
				Assert.Equal("Berlin", order.Lieferanschrift.Adresse.Ort);
				var item = Assert.Single(order.Artikel);
				Assert.Equal("HAM-2101", item.ArtikelNummer);
				Assert.Equal(1, item.Menge);
				Assert.Equal("DHL", order.VersandDienstleister);
			}
		}

		/// <summary>An order confirmation that ManoMano answers with an error code (order unknown) reaches onError with its message.</summary>
		[Fact]
		public void ManoManoOrderConfirmationWithAnErrorCodeFails()
		{
			var shop = new UShop { Id = 33, Marketplace = Marketplaces.ManoMano, Name = "ManoMano Confirmation" };
			Save(shop, new ShopSettings { Access = new ManoManoAccess { Login = "haendler", Password = "richtig" } });
			using (var connector = new ManoManoConnector(shop))
			{
				connector.OnCreate();
				List<ItemError> errors = null;
				// The confirmation is for an order id the service reports as unknown; ok is left
				// empty because only the error path is checked.
				connector.SetAuftragsbestätigung(new BestellungsInfo(new Bestellung { ShopId = "M9001" }), ok => { }, e => errors = e);
				// Coalescing to an empty list makes Assert.Single fail on the count, not with a
				// null reference, when onError is never called.
				Assert.Equal("Order M9001 not found", Assert.Single(errors ?? new List<ItemError>()).Message);
			}
		}

		[Fact]
		public void WishProductIsCreatedAndListed()
		{
			var shop = new UShop { Id = 23, Marketplace = Marketplaces.Wish, Name = "Wish" };
			Save(shop, new ShopSettings { Access = new WishAccess { MerchantId = "m-werkzeug" } });
			using (var connector = new WishConnector(shop))
			{
				connector.OnCreate();
				var artikel = Hammer(2301);
				// The error callback fails the test from inside the connector call, and ShopId is
				// checked only after Flush.
				connector.AddArtikel(artikel, ok => artikel.ShopId = ok, errors => Assert.True(false, string.Join("; ", errors)));
				connector.Flush();
				Assert.NotNull(artikel.ShopId);
				var listed = new List<Artikel>();
				connector.GetArtikel(listed.Add, false);
				var product = Assert.Single(listed);
				Assert.Equal(artikel.ShopId, product.ShopId);
				Assert.Equal("HAM-2301", product.ArtikelNummer);
				Assert.Equal("Hammer", product.Name);
			}
		}

		/// <summary>
		/// Only the token varies, so the same settings can be saved as valid or offered to
		/// ValidateCredentials as an unknown token; shop 601 has one shipping class, 701.
		/// </summary>
		private static ShopSettings EtsySettings(string token) => new EtsyShopSettings
		{
			EtsyShopId = 601, EtsyVersandKlassen = new Dictionary<long, string> { [701] = "Paket" },
			Access = new EtsyAccess { PermanentToken = token, PermanentSecret = "sec-werkzeug" },
		};

		[Fact]
		public void EtsyListingIsCreatedAndFoundAgain()
		{
			var shop = new UShop { Id = 25, Marketplace = Marketplaces.Etsy, Name = "Etsy" };
			Save(shop, EtsySettings("tok-werkzeug"));
			using (var connector = new EtsyConnector(shop))
			{
				connector.OnCreate();
				var artikel = Hammer(2501);
				// Each Etsy upload in this class sets PortalFallbackId to "1633" before
				// AddArtikel.
				artikel.PortalFallbackId = "1633";
				var listingId = Upload((ok, error) => connector.AddArtikel(artikel, ok, error));
				Assert.True(long.Parse(listingId) > 0);
				// The lookup uses a fresh Artikel carrying only WawiId, number and name, so the
				// listing is found without the ShopId returned by the upload.
				var found = connector.GetArtikel(new Artikel { WawiId = 2501, ArtikelNummer = "HAM-2501", Name = "Hammer" });
				Assert.Equal(listingId, found.ShopId);
			}
		}

		/// <summary>
		/// A second Etsy shop looked up right after the first does not find the first shop's listing.
		/// </summary>
		[Fact]
		public void EtsyListingOfOneShopIsNotFoundForAnother()
		{
			var shop = new UShop { Id = 29, Marketplace = Marketplaces.Etsy, Name = "Etsy" };
			Save(shop, EtsySettings("tok-werkzeug"));
			var other = new UShop { Id = 30, Marketplace = Marketplaces.Etsy, Name = "Etsy Auftraege" };
			// The second shop has its own EtsyShopId (611) and token and no shipping classes.
			Save(other, new EtsyShopSettings { EtsyShopId = 611, Access = new EtsyAccess { PermanentToken = "tok-auftrag", PermanentSecret = "sec-werkzeug" } });
			using (var connector = new EtsyConnector(shop))
			using (var second = new EtsyConnector(other))
			{
				connector.OnCreate();
				var artikel = Hammer(2901);
				artikel.PortalFallbackId = "1633";
				Upload((ok, error) => connector.AddArtikel(artikel, ok, error));
				Assert.NotNull(connector.GetArtikel(new Artikel { WawiId = 2901, ArtikelNummer = "HAM-2901", Name = "Hammer" }));
				// second is created only after the first shop's listing is confirmed found, so the
				// null result below comes from the lookup for shop 611 itself.
				second.OnCreate();
				Assert.Null(second.GetArtikel(new Artikel { WawiId = 2901, ArtikelNummer = "HAM-2901", Name = "Hammer" }));
			}
		}

		/// <summary>
		/// Updating a listing reports its success once.
		/// </summary>
		[Fact]
		public void EtsyListingUpdateReportsSuccessOnce()
		{
			var shop = new UShop { Id = 31, Marketplace = Marketplaces.Etsy, Name = "Etsy Update" };
			Save(shop, EtsySettings("tok-werkzeug"));
			using (var connector = new EtsyConnector(shop))
			{
				connector.OnCreate();
				var artikel = Hammer(3101);
				artikel.PortalFallbackId = "1633";
				Upload((ok, error) => connector.AddArtikel(artikel, ok, error));
				artikel.Name = "Hammer 300 g";
				var successes = new List<string>();
				connector.SetArtikel(artikel, successes.Add, errors => Assert.True(false, string.Join("; ", errors)));
				// Comparing the whole list fails both when ok runs twice and when it reports an id
				// other than the article's ShopId.
				Assert.Equal(new[] { artikel.ShopId }, successes);
			}
		}

		/// <summary>A quick update of a listed article whose stock dropped to zero takes the listing's quantity to zero.</summary>
		[Fact]
		public void EtsyQuickUpdateTakesTheQuantityOfAnArticleOutOfStockToZero()
		{
			var shop = new UShop { Id = 72, Marketplace = Marketplaces.Etsy, Name = "Etsy Bestand" };
			Save(shop, EtsySettings("tok-werkzeug"));
			using (var connector = new EtsyConnector(shop))
			{
				connector.OnCreate();
				var artikel = Hammer(7201);
				artikel.PortalFallbackId = "1633";
				var listingId = Upload((ok, error) => connector.AddArtikel(artikel, ok, error));
				artikel.LagerbestandWawi = 0;
				// Upload is used here only for its error check; the quick update's reported id is
				// not needed.
				Upload((ok, error) => connector.SetArtikelQuick(artikel, ok, error));
				var inventory = Draderel.Marketplace.Etsy.Models.ListingInventory.GetInventory(connector, long.Parse(listingId), false).Item2;
				// Item2 of the returned pair is the inventory; the listing must hold exactly one
				// product, and its first offering's quantity must be 0.
				Assert.Equal(0, Assert.Single(inventory.products).offerings[0].quantity);
			}
		}

		[Fact]
		public void EtsyRefusesAnUnknownToken()
		{
			// No settings are saved for shop 26: ValidateCredentials is handed the settings to
			// check directly.
			using (var connector = new EtsyConnector(new UShop { Id = 26, Marketplace = Marketplaces.Etsy, Name = "Etsy" }))
			{
				Assert.True(connector.ValidateCredentials(EtsySettings("tok-werkzeug")));
				Assert.False(connector.ValidateCredentials(EtsySettings("tok-falsch")));
			}
		}

		/// <summary>
		/// Without an active licence (the licence stand-in refuses every licence) no add-on is built for the scheduler
		/// (Icecat and DeepL are switched on), and the DeepL add-on as the article form uses it sends nothing: the
		/// text stays untranslated and automatic translation stays on, which the proxy's 403 for a key that is not
		/// activated would have switched off.
		/// </summary>
		[Fact]
		public void DeepLTranslatesNothingWithoutAnActiveLicence()
		{
			var shop = new UShop { Id = 27, Marketplace = Marketplaces.Etsy, Name = "DeepL" };
			var settings = new ShopSettings { DeepLAutomaticActive = true, Katalogdaten = true };
			Save(shop, settings);
			// An empty list with DeepL and catalogue data switched on shows the licence gate, not
			// disabled settings.
			Assert.Empty(AddonConnector.GetAllAddons(shop, settings));
			var artikel = Hammer(2701);
			// The same settings instance is passed to DeepL, so the in-memory flag checked next is
			// the one the add-on would change.
			DatabaseConnector.DoWithUnicorn(unicorn => new DeepL(shop, settings) { SpecificTargetLanguage = Sprache.Englisch }.Apply(unicorn, unicorn, artikel));
			Assert.False(artikel.Bezeichnungen.ContainsKey(Sprache.Englisch));
			Assert.True(settings.DeepLAutomaticActive);
			// Reloading from the database shows that the automatic translation flag was not
			// switched off in storage either.
			DatabaseConnector.DoWithUnicorn(unicorn => Assert.True(SettingsConnector.LoadSettings(unicorn, shop).DeepLAutomaticActive));
		}
	}
}
