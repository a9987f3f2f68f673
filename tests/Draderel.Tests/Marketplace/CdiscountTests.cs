using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.CDiscount;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Marketplace
{
	/// <summary>
	/// Cdiscount against its stand-in and the blob storage emulator that .ci/test starts: the offer package is zipped,
	/// uploaded to the emulator, fetched by the stand-in from the blob URL and the offer is listed back.
	/// </summary>
	[Collection("SqlServer")]
	public class CdiscountTests
	{
		public CdiscountTests(SqlServerFixture server)
		{
		}

		[Fact]
		public void OfferPackageIsUploadedToBlobStorageAndListed()
		{
			var shop = new UShop { Id = 28, Marketplace = Marketplaces.Cdiscount, Name = "Cdiscount" };
			DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", shop, new CdiscountShopSettings { Access = new CDiscountAccess { User = "werkzeug", Password = "geheim" } }));
			using (var connector = new CdiscountConnector(shop))
			{
				connector.OnCreate();
				var artikel = new Artikel { WawiId = 2801, ArtikelNummer = "HAM-2801", Ean = "4006381333931", Name = "Hammer", Preis = 12.5m, LagerbestandWawi = 7 };
				List<ItemError> errors = null;
				connector.AddArtikel(artikel, ok => artikel.ShopId = ok, e => errors = e);
				connector.Flush();
				Assert.True(errors == null, string.Join("; ", errors ?? new List<ItemError>()));
				Assert.Equal("HAM-2801", artikel.ShopId);
				var listed = new List<Artikel>();
				connector.GetArtikel(listed.Add, false);
				var offer = Assert.Single(listed);
				Assert.Equal("HAM-2801", offer.ShopSku);
				Assert.Equal("SI4711", offer.ShopId);
				Assert.Equal("Hammer 300 g", offer.Name);
			}
		}

		/// <summary>The service reports a second page of offers that holds none (offers withdrawn while paging): the offer of the first page is still listed.</summary>
		[Fact]
		public void OffersOfEarlierPagesAreListedWhenTheLastPageIsEmpty()
		{
			var shop = new UShop { Id = 33, Marketplace = Marketplaces.Cdiscount, Name = "Cdiscount Seiten" };
			DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", shop, new CdiscountShopSettings { Access = new CDiscountAccess { User = "seiten", Password = "geheim" } }));
			using (var connector = new CdiscountConnector(shop))
			{
				connector.OnCreate();
				var listed = new List<Artikel>();
				connector.GetArtikel(listed.Add, false);
				Assert.Equal("ZAN-3301", Assert.Single(listed).ShopSku);
			}
		}

		/// <summary>A stock and price update of an article whose ShopSku is empty reaches the offer under its article number, as the full offer does.</summary>
		[Fact]
		public void StockAndPriceUpdateOfAnArticleWithAnEmptyShopSkuUsesItsArticleNumber()
		{
			var shop = new UShop { Id = 71, Marketplace = Marketplaces.Cdiscount, Name = "Cdiscount Lager" };
			DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", shop, new CdiscountShopSettings { Access = new CDiscountAccess { User = "lager", Password = "geheim" } }));
			using (var connector = new CdiscountConnector(shop))
			{
				connector.OnCreate();
				var artikel = new Artikel { WawiId = 7101, ArtikelNummer = "ZAN-7101", ShopSku = "", Ean = "4006381333948", Name = "Zange", Preis = 9.9m, LagerbestandWawi = 5 };
				List<ItemError> errors = null;
				connector.SetArtikelQuick(artikel, ok => { }, e => errors = e);
				connector.Flush();
				Assert.True(errors == null, string.Join("; ", errors ?? new List<ItemError>()));
				var listed = new List<Artikel>();
				connector.GetArtikel(listed.Add, false);
				Assert.Equal("ZAN-7101", Assert.Single(listed).ShopSku);
			}
		}
	}
}
