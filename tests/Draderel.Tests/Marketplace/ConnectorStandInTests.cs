using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.ManoMano;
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
		public ConnectorStandInTests(SqlServerFixture server)
		{
		}

		private static void Save(UShop shop, ShopSettings settings) => DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", shop, settings));

		private static Artikel Hammer(long wawiId) => new Artikel
		{
			WawiId = wawiId, ArtikelNummer = "HAM-" + wawiId, Mpn = "MPN-" + wawiId, Ean = "4006381333931", Name = "Hammer", Beschreibung = "Schlosserhammer 300 g",
			Hersteller = new Hersteller("Picard"), Preis = 12.5m, LagerbestandWawi = 7,
			ArtikelBilder = { new ArtikelBild { WawiId = 1, Url = "http://127.0.0.1/bild/hammer.jpg" } },
		};

		private static string Upload(Action<Action<string>, Action<List<ItemError>>> call)
		{
			string shopId = null;
			List<ItemError> errors = null;
			call(id => shopId = id, e => errors = e);
			Assert.True(errors == null, string.Join("; ", errors ?? new List<ItemError>()));
			return shopId;
		}

		[Fact]
		public void ManoManoFeedRowIsUploadedAndServedByTheFeedUrl()
		{
			var shop = new UShop { Id = 21, Marketplace = Marketplaces.ManoMano, Name = "ManoMano Feed" };
			Save(shop, new ShopSettings());
			using (var connector = new ManoManoConnector(shop))
			{
				connector.OnCreate();
				var artikel = Hammer(2101);
				DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", shop, artikel, new ArtikelSettings { VersandkostenGroup = new Dictionary<string, double> { ["ShippingCosts"] = 4.9, ["dhl"] = 0 } }));
				Assert.Equal("2101", Upload((ok, error) => connector.AddArtikel(artikel, ok, error)));
				var feed = new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(connector.GetFeedUrl());
				var lines = feed.Split(new[] { "\r\n" }, StringSplitOptions.None);
				Assert.StartsWith("sku;sku_manufacturer;manufacturer;ean;title", lines[0]);
				Assert.StartsWith("HAM-2101;MPN-2101;Picard;4006381333931;Hammer;Schlosserhammer 300 g;12.50;", lines[1]);
			}
		}
	}
}
