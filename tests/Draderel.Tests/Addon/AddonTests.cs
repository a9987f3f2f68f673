using System;
using System.Configuration;
using System.Net;
using System.Reflection;
using Draderel.Addon.Katalogdaten.icecat;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Core.Service;
using Draderel.Tests.Database;
using Draderel.Tests.Services;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Draderel.Tests.Addon
{
	/// <summary>
	/// The add-ons' jobs against the stand-ins, each begun behind the licence check (the licence stand-in refuses):
	/// the add-on as a passed check leaves it (in the sync's add-on list, the licence key read), then its own work.
	/// </summary>
	[Collection("SqlServer")]
	public class AddonTests
	{
		private readonly SqlServerFixture server;

		public AddonTests(SqlServerFixture server)
		{
			this.server = server;
		}

		private void Wawi(Action<DatabaseConnector> action) => DatabaseConnector.DoWith(action, new MasterLogin { Instance = server.Instance, Password = SqlServerFixture.Password, Database = "eazybusiness" });

		private static ShopSettings Save(UShop shop, ShopSettings settings)
		{
			DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", shop, settings));
			return settings;
		}

		/// <summary>
		/// Looked up three days ago, with the wizard's interval "daily": the lookup runs again.
		/// </summary>
		[Fact]
		public void IcecatFillsTheWawiArticleFromTheCatalogueByItsEan()
		{
			var shop = new UShop { Id = 41, Marketplace = Marketplaces.Etsy, Name = "Icecat" };
			var settings = Save(shop, new ShopSettings { Katalogdaten = true, IcecatFullUsername = "kunde", IcecatFullPassword = "geheim", KatalogdatenUpdateIntervall = "Täglich" });
			Wawi(wawi =>
			{
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr) VALUES (4101, 'ICE-1'); INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, cName) VALUES (4101, 1, 1, 'Kamera')");
				wawi.Insert(new TArtikelAttribute { Artikel = 4101, Name = "unicorn|Katalogdaten|last update I", Value = DateTime.Now.AddDays(-3).ToString("dd.MM.yyyy") });
			});
			var artikel = new Artikel { WawiId = 4101, ArtikelNummer = "ICE-1", Ean = "4960999617039", Name = "Kamera", Beschreibung = "Kamera", Hersteller = new Hersteller("Canon") };

			Wawi(wawi => DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var icecat = new IcecatConnector(shop, settings);
				icecat.OnCreate(wawi, unicorn);
				icecat.Apply(wawi, unicorn, artikel);
			}));

			Wawi(wawi =>
			{
				Assert.Equal("PSTX1", wawi.Select<TArtikel>().WithoutCache().Where(TArtikel.Columns.ID, 4101).ExecuteFirst().HAN);
				Assert.Equal("Kamera<br><br>Kompaktkamera mit 10-fach Zoom", wawi.Select<TArtikelBeschreibung>().WithoutCache().Where(TArtikelBeschreibung.Columns.Artikel, 4101).ExecuteFirst().Beschreibung);
				Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), wawi.Select<TArtikelAttribute>().WithoutCache().Where(TArtikelAttribute.Columns.Artikel, 4101).ExecuteFirst().Value);
			});
		}

		[Fact]
		public void DeepLTranslatesThroughTheProxyOnceAndThenFromTheCache()
		{
			var shop = new UShop { Id = 42, Marketplace = Marketplaces.Etsy, Name = "DeepL" };
			var deepl = new DeepL(shop, Save(shop, new ShopSettings { DeepLAutomaticActive = true }));
			ServiceJobs.Set(typeof(DeepL), "_licenceKey", "ADDON-TEST-KEY");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				Assert.Equal("[en] Hammer von unicorn", deepl.Translate(unicorn, "Hammer von unicorn", Sprache.Englisch));
				ServiceJobs.Set(typeof(DeepL), "_licenceKey", "ADDON-SPENT-KEY");
				Assert.Equal("[en] Hammer von unicorn", deepl.Translate(unicorn, "Hammer von unicorn", Sprache.Englisch));
				Assert.Equal(string.Empty, deepl.Translate(unicorn, "Zange", Sprache.Englisch));
				Assert.True(SettingsConnector.LoadSettings(unicorn, shop).DeepLSuppressedUntil > DateTime.Now);
			});
		}

		[Fact]
		public void TheEanPortalJobPoolsEachShopsEansWithTheirPortalCategory()
		{
			var shop = ServiceJobs.AddShop(server, "EAN");
			DatabaseConnector.DoWith(licence =>
			{
				licence.Truncate<ULicence>().Execute();
				licence.Insert(new ULicence { LicenceKey = Crypter.Encrypt("ADDON-EAN-KEY") });
			}, new LicenceLogin());
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Insert(new UArtikel { ShopId = shop.Id, Ean = "4006381333931 ", PortalId = "werkzeug-hammer" });
				unicorn.Insert(new UArtikel { ShopId = shop.Id, Ean = "4006381333948" });
			});
			var jobs = Activator.CreateInstance(typeof(CoreService).GetNestedType("k", BindingFlags.NonPublic), true);
			ServiceJobs.Set(jobs, "lb", new CoreService { LicenceActive = true });

			ServiceJobs.Call(jobs, "UploadEanPortal");

			var url = ConfigurationManager.AppSettings["EanPortalUrl"] + "?ean=";
			Assert.Equal("[{\"marketplace\":\"Dummy\",\"portalkategorie\":\"werkzeug-hammer\"}]", new WebClient().DownloadString(url + "4006381333931"));
			Assert.Equal("[]", new WebClient().DownloadString(url + "4006381333948"));
		}
	}
}
