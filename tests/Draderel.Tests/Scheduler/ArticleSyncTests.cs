/*
 * Runs the article synchronisation and the jobs around it end to end against a Wawi database and
 * the Wish and Etsy services. Shop puts one shop alone in the unicorn database and stores the
 * application settings. WawiArtikel writes the Wawi article, Schedule queues an action for it and
 * Run starts TaskSyncArtikel. Each test then checks the unicorn row read by Row and the listing
 * the marketplace reports through Product or the Etsy connector. Shop must run first in every
 * test: it clears the article table and sets the appSettings field that Run and the version tests
 * use. The detection tests start TaskDetectChangeCache, TaskDetectGhosts, TaskDetectStatus,
 * TaskAsyncUploadResult or the core and deletion services directly and check the planned action
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Etsy;
using Draderel.Scheduler.Tasks;
using Draderel.Common.Utils;
using Draderel.Tests.Database;
using Draderel.Tests.Services;
using Draderel.Wawi.JTL.Table;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Draderel.Tests.Scheduler
{
	/// <summary>
	/// The article jobs as the services queue them, started behind the licence check: a Wawi article on the
	/// SQL Server stand-in, a Wish shop whose connector talks to the Wish stand-in.
	/// </summary>
	[Collection("SqlServer")]
	public class ArticleSyncTests
	{
		/// <summary>
		/// The one Wawi connection the tests use. Shop copies it into the shop settings as
		/// JtlAccess, so the task reads the same database that WawiArtikel writes.
		/// </summary>
		private readonly JTLAccess access;
		/// <summary>
		/// Not readonly: Shop sets it on each call, so it is null until a test has called Shop or
		/// WishShop.
		/// </summary>
		private ApplicationSettings appSettings;

		public ArticleSyncTests(SqlServerFixture server)
		{
			access = new JTLAccess { Instance = server.Instance, User = "sa", Password = SqlServerFixture.Password, Database = "eazybusiness" };
		}

		/// <summary>
		/// wawiShop ends up as ShopInsteadOfTrigger; the test that passes 9 matches the tShop row
		/// that WawiShopListing inserts.
		/// </summary>
		private (UShop, ShopSettings) WishShop(int wawiShop = 0) => Shop(Marketplaces.Wish, s =>
		{
			s.Access = new WishAccess { MerchantId = "m-sync" };
			return s;
		}, wawiShop);

		private (UShop, ShopSettings) Shop(Marketplaces market, Func<ShopSettings, ShopSettings> marketAccess, int wawiShop = 0)
		{
			var shop = new UShop { Marketplace = market, Name = "Sync " + market };
			ShopSettings settings = null;
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				// Emptying both tables makes the new shop the only shop and drops article rows
				// left by earlier tests, so Row sees only this test's rows.
				unicorn.Truncate<UShop>().Execute();
				unicorn.Truncate<UArtikel>().Execute();
				unicorn.Insert(shop);
				// The callback may return a new settings object instead of changing the loaded
				// one, as the Etsy tests do. The lines after it set the sync flags on whatever
				// object it returns.
				settings = marketAccess(ShopSettings.Load(unicorn, shop));
				settings.JtlAccess = access;
				settings.ShopAktiv = true;
				settings.SyncArtikel = true;
				settings.ShopInsteadOfTrigger = wawiShop;
				ShopSettings.Save(unicorn, shop, settings, "test");
				// CREATE VIEW is wrapped in EXEC and guarded by the existence check, because it
				// fails when the view already exists from an earlier test.
				unicorn.Execute("IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vEinstellungen') EXEC('CREATE VIEW draderel_vEinstellungen AS SELECT * FROM tEinstellungen WHERE cGroup IS NOT NULL AND cKey IS NOT NULL;');");
			});
			// The Wawi versions an installation accepts (the seed's Wawi is 1.5.55).
			appSettings = ApplicationSettings.Load();
			appSettings.MinWawiVersion = new Version(1, 5);
			appSettings.MaxWawiVersion = new Version(1, 6);
			// The range is saved and also kept in the field, which Run hands to every
			// TaskSyncArtikel it builds.
			ApplicationSettings.Save(appSettings, "test", true);
			return (shop, settings);
		}

		/// <summary>
		/// Rows for the id are deleted before they are inserted, so a test can reuse an id. The id
		/// is both kArtikel and kBild, and the article number SYNC-{id} is what Schedule and
		/// Product look up.
		/// </summary>
		internal void WawiArtikel(long id, string name, decimal preis, int bestand, bool bild = true) => DatabaseConnector.DoWith(wawi =>
		{
			wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = " + id);
			wawi.Execute("DELETE FROM tArtikelBeschreibung WHERE kArtikel = " + id);
			wawi.Execute("DELETE FROM tBild WHERE kBild = " + id);
			wawi.Execute("DELETE FROM vLagerbestandEx WHERE kArtikel = " + id);
			// The stock goes into fLagerbestand, fVerfuegbar and tArtikel.nLagerbestand alike. The
			// UpdatePartial test later changes only fVerfuegbar.
			wawi.Execute($"INSERT INTO vLagerbestandEx (kArtikel, fLagerbestand, fVerfuegbar) VALUES ({id}, {bestand}, {bestand})");
			wawi.Execute($"INSERT INTO tArtikel (kArtikel, cArtNr, fVKNetto, cAktiv, nLagerbestand, cBarcode, kVaterArtikel, nIstVater) VALUES ({id}, 'SYNC-{id}', {preis}, 'Y', {bestand}, '4006381333931', 0, 0)");
			wawi.Execute("DELETE FROM tArtikelbildPlattform WHERE kArtikel = " + id);
			// With bild false no picture rows exist. Etsy then gets the placeholder picture, and
			// Wish refuses the article for its missing main_image.
			if (bild)
			{
				wawi.ExecuteWithParameters($"INSERT INTO tBild (kBild, bBild) VALUES ({id}, @p0)", Png());
				wawi.Execute($"INSERT INTO tArtikelbildPlattform (kBild, kArtikel, kPlattform, kShop, nNr, nInet) VALUES ({id}, {id}, 1, 0, 1, 1)");
			}
			// The description is the name followed by " aus Aluminium", which the Wish add test
			// checks with StartsWith.
			wawi.Execute($"INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cName, cBeschreibung) VALUES ({id}, 1, 1, 0, '{name}', '{name} aus Aluminium')");
		}, access);

		private static byte[] Png()
		{
			// A 4 by 4 picture; the Wish add test downloads main_image and expects width 4.
			using (var bild = new Bitmap(4, 4))
			using (var stream = new MemoryStream())
			{
				bild.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// CheckAction creates or updates the shop's row for the article with the given action. The
		/// Artikel carries only the id and the SYNC number, and the next task run picks the row up.
		/// </summary>
		private static void Schedule(UShop shop, long id, ActionValue action) => DatabaseConnector.DoWithUnicorn(unicorn =>
			UArtikel.CheckAction(unicorn, shop, new Artikel { WawiId = id, ArtikelNummer = "SYNC-" + id }, false, action, false, false, true, null, "test", true));

		/// <summary>
		/// Returns null when the shop has no row for the id, which the deletion and ghost tests
		/// assert.
		/// </summary>
		private static UArtikel Row(UShop shop, long id) => DatabaseConnector.DoWithUnicorn(unicorn => UArtikel.GetFromWawiId(unicorn, shop, new Artikel { WawiId = id }));

		private void Run(SyncType type, UShop shop, ShopSettings settings, long id, ActionValue action)
		{
			Schedule(shop, id, action);
			// The split's remainder comes from the article's own id: 701 gives 701 % 21 = 8, so
			// the part handed to the task follows each test's id.
			new TaskSyncArtikel(type, shop, settings, appSettings, new ModuloSplit(21, (int)(id % 21))).Start();
		}

		/// <summary>
		/// The product as the Wish stand-in keeps it (product/multi-get of the shop's merchant).
		/// </summary>
		internal static JObject Product(string sku)
		{
			var web = new WebClient();
			// A token is fetched for merchant m-sync, the merchant that WishShop stores in the
			// shop's access.
			var token = JObject.Parse(web.DownloadString(ConfigurationManager.AppSettings["WishTokenUrl"] + "?merchant_id=m-sync")).Value<string>("access_token");
			var products = JObject.Parse(web.DownloadString(ConfigurationManager.AppSettings["WishBaseUrl"] + "v2/product/multi-get?limit=250&access_token=" + token))["data"];
			// Entries may come wrapped in a "Product" object or bare. Single throws when no
			// product, or more than one, has the SKU as parent_sku.
			return products.Select(p => (JObject)(p["Product"] ?? p)).Single(p => p.Value<string>("parent_sku") == sku);
		}

		[Fact]
		public void TaskSyncArtikelAddsTheWawiArticleToWish()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(701, "Wasserwaage", 20m, 5);

			Run(SyncType.Add, shop, settings, 701, ActionValue.Add);

			var row = Row(shop, 701);
			// The message carries the row's status and its stored error, so a failed sync shows
			// why.
			Assert.True(row.Status == StatusValue.Synced, row.Status + ": " + row.Message);
			var product = Product("SYNC-701");
			Assert.Equal(product.Value<string>("id"), row.ShopArtId);
			Assert.Equal("Wasserwaage", product.Value<string>("name"));
			var offer = product["variants"][0]["Variant"];
			Assert.Equal("5", offer.Value<string>("inventory"));
			// The net price of 20 becomes 23.80, which is 20.00 × 1.19.
			Assert.Equal("23.80", offer.Value<string>("localized_price"));
			Assert.StartsWith("Wasserwaage aus Aluminium", product.Value<string>("description"));
			using (var bild = Image.FromStream(new MemoryStream(new WebClient().DownloadData(product.Value<string>("main_image")))))
				Assert.Equal(4, bild.Width);
		}

		/// <summary>An article added to Etsy gets its Wawi picture on the listing (the picture step after the listing).</summary>
		[Fact]
		public void TaskSyncArtikelAddsTheWawiArticleWithItsPictureToEtsy()
		{
			// The callback builds fresh EtsyShopSettings instead of changing the loaded ones. Shop
			// then sets access and flags on this object before saving.
			var (shop, settings) = Shop(Marketplaces.Etsy, s => new EtsyShopSettings
			{
				EtsyShopId = 601, EtsyVersandKlassen = new Dictionary<long, string> { [701] = "Paket" }, FallbackPortalId = "1633",
				Access = new EtsyAccess { PermanentToken = "tok-werkzeug", PermanentSecret = "sec-werkzeug" },
			});
			WawiArtikel(704, "Fugenkelle", 7m, 3);

			Run(SyncType.Add, shop, settings, 704, ActionValue.Add);

			var row = Row(shop, 704);
			Assert.True(row.Status == StatusValue.Synced, row.Status + ": " + row.Message);
			JToken images = null;
			using (var etsy = new EtsyConnector(shop))
			{
				etsy.OnCreate();
				etsy.RequestWithAuth($"listings/{row.ShopArtId}/images", RestSharp.Method.GET, null, response => images = JObject.Parse(response.Content)["results"]);
			}
			// Exactly one image: the uploaded Wawi picture and no second one.
			Assert.Single(images);
			// No placeholder picture (Wawi id 0) beside the uploaded one.
			Assert.Null(DatabaseConnector.DoWithUnicorn(unicorn => UArtikel.GetFromWawiId(unicorn, shop, new Artikel { WawiId = 704 }, new ArtikelBild())));
		}

		/// <summary>An article without a picture gets the placeholder picture (Wawi id 0) on Etsy.</summary>
		[Fact]
		public void AnArticleWithoutAPictureGetsThePlaceholderOnEtsy()
		{
			var (shop, settings) = Shop(Marketplaces.Etsy, s => new EtsyShopSettings
			{
				EtsyShopId = 601, EtsyVersandKlassen = new Dictionary<long, string> { [701] = "Paket" }, FallbackPortalId = "1633",
				Access = new EtsyAccess { PermanentToken = "tok-werkzeug", PermanentSecret = "sec-werkzeug" },
			});
			WawiArtikel(705, "Spachtel", 5m, 2, false);

			Run(SyncType.Add, shop, settings, 705, ActionValue.Add);

			// A picture row with Wawi id 0 exists for the article that has no Wawi picture.
			Assert.NotNull(DatabaseConnector.DoWithUnicorn(unicorn => UArtikel.GetFromWawiId(unicorn, shop, new Artikel { WawiId = 705 }, new ArtikelBild())));
		}

		/// <summary>A Wawi outside the versions the installation accepts: the sync switches the shop off and mails the warning address.</summary>
		[Fact]
		public void TaskSyncArtikelMailsTheWarningAddressAboutAWawiOfAnUnacceptedVersion()
		{
			var (shop, settings) = WishShop();
			// 1.6 to 1.7 excludes the seeded 1.5.55, so the version check refuses this Wawi.
			appSettings.MinWawiVersion = new Version(1, 6);
			appSettings.MaxWawiVersion = new Version(1, 7);
			appSettings.MailWarningMail = "warnung@shop.example";
			ApplicationSettings.Save(appSettings, "test", true);

			// Started without Schedule or a split: no article is queued, and the version check
			// alone drives the outcome.
			new TaskSyncArtikel(SyncType.Add, shop, settings, appSettings).Start();

			// The settings are reloaded from the database, so this checks the saved state, not the
			// object the task was given.
			Assert.False(OrderSyncTests.Settings(shop).ShopAktiv);
			// Mails are files in the folder named by DRADEREL_TEST_MAIL. Single requires exactly
			// one of them addressed to the warning address.
			var mail = Assert.Single(Directory.GetFiles(Environment.GetEnvironmentVariable("DRADEREL_TEST_MAIL")).Select(File.ReadAllText).Where(m => m.Contains("<warnung@shop.example>")));
			Assert.Contains("Wawi Version unpassend (zu alt / zu neu): wish, Shop: Sync wish", mail);
			// Clears the GUI notification the refused version leaves, so it does not carry over
			// into other tests.
			ApplicationSettings.ClearGuiNotification();
		}

		[Fact]
		public void TaskSyncArtikelUpdatesAChangedWawiArticleOnWish()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(702, "Zollstock", 10m, 3);
			Run(SyncType.Add, shop, settings, 702, ActionValue.Add);
			// Only the Wawi name changes; the following Mod run must read it and send it to Wish.
			DatabaseConnector.DoWith(wawi => wawi.Execute("UPDATE tArtikelBeschreibung SET cName = 'Gliedermaßstab' WHERE kArtikel = 702"), access);

			Run(SyncType.Mod, shop, settings, 702, ActionValue.Update);

			var row = Row(shop, 702);
			Assert.True(row.Status == StatusValue.Synced, row.Status + ": " + row.Message);
			Assert.Equal("Gliedermaßstab", Product("SYNC-702").Value<string>("name"));
		}

		/// <summary>
		/// What the configuration program plans (an article shown is planned Changed) goes with the core's lazy add
		/// while the article is not on Wish, and with its lazy mod once it is.
		/// </summary>
		[Fact]
		public void AnArticlePlannedByTheProgramIsAddedWhileNotOnWishAndUpdatedOnceItIs()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(705, "Spachtel", 4m, 6);
			// Planned Changed and run as Mod while the article is not yet on Wish: nothing is
			// listed, so ShopArtId stays null.
			Run(SyncType.Mod, shop, settings, 705, ActionValue.Changed);
			Assert.Null(Row(shop, 705).ShopArtId);

			// The same Changed action run as Add lists the article and stores Wish's product id.
			Run(SyncType.Add, shop, settings, 705, ActionValue.Changed);
			Assert.Equal(Product("SYNC-705").Value<string>("id"), Row(shop, 705).ShopArtId);
			DatabaseConnector.DoWith(wawi => wawi.Execute("UPDATE tArtikelBeschreibung SET cName = 'Japanspachtel' WHERE kArtikel = 705"), access);

			Run(SyncType.Mod, shop, settings, 705, ActionValue.Changed);
			Assert.Equal("Japanspachtel", Product("SYNC-705").Value<string>("name"));
		}

		/// <summary>
		/// The forced inactive state the configuration program (another process) saves reaches a running service,
		/// which had read the article's settings before: its lazy mod plans the removal.
		/// </summary>
		[Fact]
		public void ForcedInactiveSavedByTheConfigurationProgramReachesARunningService()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(706, "Hobel", 30m, 4);
			Run(SyncType.Add, shop, settings, 706, ActionValue.Add);
			// UserInAktiv is saved as the GUI's article mapping straight into unicorn, beside the
			// row the earlier Add run created.
			var hobel = new Artikel { WawiId = 706, UserInAktiv = true };
			var saved = new ArtikelSettings();
			saved.Set(hobel);
			DatabaseConnector.DoWithUnicorn(unicorn => UEinstellungenArtikel.SetMappings(unicorn, "GUI", shop, hobel, saved.GetData(), true));

			// FullSync under Mod reads the saved mapping and plans Delete instead of an update.
			Run(SyncType.Mod, shop, settings, 706, ActionValue.FullSync);
			Assert.Equal(ActionValue.Delete, Row(shop, 706).Action);
		}

		[Fact]
		public void TaskSyncArtikelUpdatePartialSendsTheNewStockOfTheArticleShownInTheDetails()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(721, "Maurerschnur", 5m, 5);
			Run(SyncType.Add, shop, settings, 721, ActionValue.Add);
			// Only the available figure drops to 2 and fLagerbestand stays 5; Wish must show 2.
			DatabaseConnector.DoWith(wawi => wawi.Execute("UPDATE vLagerbestandEx SET fVerfuegbar = 2 WHERE kArtikel = 721"), access);

			// No action is queued here: UpdatePartial is pointed at the article through
			// CustomArtikel, which carries only the id.
			new TaskSyncArtikel(SyncType.UpdatePartial, shop, settings, appSettings) { CustomArtikel = new Artikel { WawiId = 721 } }.Start();

			Assert.Equal("2", Product("SYNC-721")["variants"][0]["Variant"].Value<string>("inventory"));
		}

		[Fact]
		public void TaskSyncArtikelDisablesAnArticleDeletedInTheWawiOnWish()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(703, "Senklot", 8m, 2);
			Run(SyncType.Add, shop, settings, 703, ActionValue.Add);
			// The article leaves the Wawi before the Delete run, as a deletion in the Wawi would.
			DatabaseConnector.DoWith(wawi => wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = 703"), access);

			Run(SyncType.Delete, shop, settings, 703, ActionValue.Delete);

			Assert.Null(Row(shop, 703));
			// The Wish product stays but is disabled, while the unicorn row is gone.
			Assert.Equal("False", Product("SYNC-703").Value<string>("enabled"));
		}

		[Fact]
		public void WithTheLicenceRefusedTheCoresLazySyncTimersUploadNothing()
		{
			var (shop, _) = WishShop();
			WawiArtikel(723, "Fugenkelle", 7m, 2);
			Schedule(shop, 723, ActionValue.Add);
			// LicenceActive false, as a refused licence check leaves it.
			var core = ServiceJobs.Create<Draderel.Core.Service.CoreService>("{\"QuickIntervall\":200}");
			ServiceJobs.Call(core, "StartTimers");
			try
			{
				// Wait returns false when the row is not Synced within the given 5, so the
				// assertion expects that nothing synced.
				Assert.False(ServiceJobs.Wait(() => Row(shop, 723).Status == StatusValue.Synced, 5));
			}
			finally
			{
				// Stopping in finally keeps the timers from running on into later tests when the
				// assertion fails.
				core.TestStop();
			}
		}

		[Fact]
		public void AFreshInstallationSyncsWithTheShippedWawiVersionsAndRefusesAWawiAboveThem()
		{
			var (shop, settings) = WishShop();
			// Removing both limits leaves the shipped default range in force.
			appSettings.RemoveSetting("MinWawiVersion");
			appSettings.RemoveSetting("MaxWawiVersion");
			ApplicationSettings.Save(appSettings, "test", true);
			WawiArtikel(724, "Glättkelle", 9m, 3);
			WawiArtikel(725, "Zahnspachtel", 6m, 3);

			Run(SyncType.Add, shop, settings, 724, ActionValue.Add);
			// Raises the Wawi version above the shipped range for the second article only.
			DatabaseConnector.DoWith(wawi => wawi.Execute("UPDATE tVersion SET cVersion = '1.6.1.0'"), access);
			try
			{
				Run(SyncType.Add, shop, settings, 725, ActionValue.Add);
			}
			finally
			{
				// Restores the seeded version even when the run throws, since the Wawi database is
				// shared by the collection's tests.
				DatabaseConnector.DoWith(wawi => wawi.Execute("UPDATE tVersion SET cVersion = '1.5.55.0'"), access);
			}

			Assert.Equal(StatusValue.Synced, Row(shop, 724).Status);
			// 725 keeps the status Created: the sync refused it, so it was never marked Synced.
			Assert.Equal(StatusValue.Created, Row(shop, 725).Status);
		}

		[Fact]
		public void AQueuedDeletionDisablesTheArticleOnWish()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(726, "Fugbrett", 5m, 1);
			Run(SyncType.Add, shop, settings, 726, ActionValue.Add);
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				// Emptying the queue leaves this entry as the only one the service can pick up.
				unicorn.Execute("DELETE FROM tDeletionQueue");
				unicorn.Insert(new UDeletionQueue { ShopId = shop.Id, Type = "Artikel", WawiId = 726, ShopArtId = Row(shop, 726).ShopArtId });
			});
			var service = ServiceJobs.Create<DeletionService.DeletionService>("{\"QuickIntervall\":500}");
			// The flag is set directly, so the deletion service runs as if the licence had been
			// accepted.
			ServiceJobs.Set(service, "licenceActive", true);
			try
			{
				ServiceJobs.Start(service, "DeletionQueue");
				Assert.True(ServiceJobs.Wait(() => Product("SYNC-726").Value<string>("enabled") == "False"));
			}
			finally
			{
				service.TestStop();
			}
		}

		[Fact]
		public void AnArticleWishRefusesKeepsTheMarketplacesReason()
		{
			var (shop, settings) = WishShop();
			// No picture, so Wish refuses the listing and its reason names main_image.
			WawiArtikel(719, "Spachtel", 4m, 1, false);

			Run(SyncType.Add, shop, settings, 719, ActionValue.Add);

			var row = Row(shop, 719);
			Assert.Equal(StatusValue.Invalid, row.Status);
			Assert.Contains("main_image", row.Message);
		}

		[Fact]
		public void AnArticleSwitchedOffInTheWawiIsPlannedForDeletionInsteadOfAdded()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(720, "Kelle", 6m, 2);
			// The article is switched off in the Wawi before the Add run.
			DatabaseConnector.DoWith(wawi => wawi.Execute("UPDATE tArtikel SET cAktiv = 'N' WHERE kArtikel = 720"), access);

			Run(SyncType.Add, shop, settings, 720, ActionValue.Add);

			var row = Row(shop, 720);
			Assert.Equal(ActionValue.Delete, row.Action);
			// Nothing was listed, so no Wish id is stored.
			Assert.Null(row.ShopArtId);
		}

		/// <summary>
		/// The Wawi as the program sets it up (its tables and views, CheckWawi), with a Wawi shop of the add-on that lists the article.
		/// </summary>
		private void WawiShopListing(long id)
		{
			WawiArtikel(id, "Richtscheit", 15m, 4);
			DatabaseConnector.DoWith(wawi =>
			{
				// As Program.Main2 does: each script on its own, failures passed over.
				ExceptionUtils.DoCatched(() => wawi.Execute(Draderel.Common.Properties.Resources.wawiProcedure));
				ExceptionUtils.DoCatched(() => wawi.Execute(Draderel.Common.Properties.Resources.wawiView));
				// Shop 9 is the Wawi shop the article is listed in and the one WishShop(9) names.
				wawi.Execute("DELETE FROM tShop WHERE kShop = 9");
				wawi.Execute("INSERT INTO tShop (kShop, cAPIKey, cName) VALUES (9, 'draderel', 'Draderel')");
				wawi.Execute("DELETE FROM tArtikelShop WHERE kArtikel = " + id);
				// cInet 'Y' marks the listing as changed for that Wawi shop; the change-cache test
				// expects it reset to 'N'.
				wawi.Execute($"INSERT INTO tArtikelShop (kArtikel, kShop, cInet, cDelInet, nAktion, nInBearbeitung) VALUES ({id}, 9, 'Y', 'N', 1, 0)");
			}, access);
		}

		[Fact]
		public void TaskDetectChangeCachePlansAnUpdateForAChangedKnownArticle()
		{
			var (shop, _) = WishShop();
			WawiShopListing(712);
			// Success records the article as already added with Wish id w-712, so the change
			// counts for a known article.
			DatabaseConnector.DoWithUnicorn(unicorn => UArtikel.Success(unicorn, shop, new Artikel { WawiId = 712, ShopId = "w-712" }, string.Empty, ActionValue.Add, true, "test"));
			DatabaseConnector.DoWith(wawi => wawi.Execute("INSERT INTO draderel_tChangeCache (kWawiId, cStatus, cType, dChangedDate) VALUES (712, 'Change', 'Artikel', GETDATE())"), access);

			new TaskDetectChangeCache(false, false).Start();

			Assert.Equal(ActionValue.Update, Row(shop, 712).Action);
			// The change cache entry for 712 is consumed by the run.
			DatabaseConnector.DoWith(wawi => Assert.Empty(wawi.Select<TChangeCache>().Where(TChangeCache.Columns.WawiId, 712).Execute()), access);
		}

		/// <summary>
		/// Marks an article as successfully added under shopId without touching the Wawi. Passing
		/// null leaves it without a shop id.
		/// </summary>
		private static void Known(UShop shop, long id, string shopId) =>
			DatabaseConnector.DoWithUnicorn(unicorn => UArtikel.Success(unicorn, shop, new Artikel { WawiId = id, ShopId = shopId }, string.Empty, ActionValue.Add, true, "test"));

		[Fact]
		public void TaskDetectChangeCachePlansAnUpdateForAnArticleTheWawiMarkedChangedForTheShopsWawiShop()
		{
			var (shop, _) = WishShop(9);
			WawiShopListing(722);
			Known(shop, 722, "w-722");

			new TaskDetectChangeCache(false, false).Start();

			Assert.Equal(ActionValue.Update, Row(shop, 722).Action);
			// After planning the update, the job resets the listing's cInet to 'N'.
			DatabaseConnector.DoWith(wawi => Assert.Equal("N", wawi.Select<Draderel.Wawi.JTL.NewTable.TArtikelShop>().Where(Draderel.Wawi.JTL.NewTable.TArtikelShop.Columns.Artikel, 722).ExecuteFirst().Inet), access);
		}

		[Fact]
		public void TaskDetectGhostsDeletesListedAndDropsUnlistedRowsOfVanishedArticles()
		{
			var (shop, _) = WishShop();
			WawiShopListing(713);
			// Only 713 has a Wawi article. 714 is known with a shop id but has no Wawi article,
			// and 715 has neither a Wawi article nor a shop id.
			Known(shop, 713, "w-713");
			Known(shop, 714, "w-714");
			Known(shop, 715, null);

			new TaskDetectGhosts().Start();

			Assert.Equal(ActionValue.Add, Row(shop, 713).Action);
			Assert.Equal(ActionValue.Delete, Row(shop, 714).Action);
			Assert.Null(Row(shop, 715));
		}

		[Fact]
		public void TaskDetectStatusMarksListedArticlesOnlineAndPlansLostOnesAgain()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(716, "Fliesenkreuz", 3m, 9);
			Run(SyncType.Add, shop, settings, 716, ActionValue.Add);
			// 717 is only recorded as known and Online in unicorn and was never listed on Wish, so
			// the status check finds it missing.
			Known(shop, 717, "w-717");
			DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Execute("UPDATE tArtikel SET cStatus = 'Online' WHERE kWawiArtId = 717"));

			new TaskDetectStatus().Start();

			Assert.Equal(StatusValue.Online, Row(shop, 716).Status);
			var lost = Row(shop, 717);
			Assert.Equal(ActionValue.Add, lost.Action);
			Assert.Equal(StatusValue.Created, lost.Status);
		}

		/// <summary>Stock up to 10 shows 5: an article whose Wawi stock is 5, less a buffer of 1, shows 5 as well.</summary>
		[Fact]
		public void AnArticleWhoseWawiStockEqualsTheTierStockShowsTheTierStockAfterItsBuffer()
		{
			var tiers = new ApplicationSettings { BestandsstaffelungActive = true, BestandsstaffelungSteps = new List<BestandsstaffelungStep> { new BestandsstaffelungStep { UpTo = 10, Stock = 5 } } };
			var artikel = new Artikel { LagerbestandWawi = 5, GlobalPuffer = 1 };

			// The private instance method is found by name. Renaming it makes GetMethod return
			// null and the Invoke throw.
			typeof(TaskSyncArtikel).GetMethod("CalculateBestandsstaffelung", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(new TaskSyncArtikel(SyncType.Update, new UShop(), new ShopSettings(), tiers), new object[] { artikel });

			Assert.Equal(5m, artikel.Lagerbestand);
		}

		[Fact]
		public void TaskAsyncUploadResultPlansAnUpdateForAnOpenUploadJob()
		{
			var (shop, _) = WishShop();
			Known(shop, 718, "w-718");
			// The export-job flag stands for an upload whose result has not yet been fetched.
			DatabaseConnector.DoWithUnicorn(unicorn => UArtikel.AddFlag(unicorn, shop, new Artikel { WawiId = 718 }, ArtikelFlag.ExportJobAdded, null));

			// ExplicitUShopId points the job at this test's shop.
			new TaskAsyncUploadResult { ExplicitUShopId = shop.Id }.Start();

			var row = Row(shop, 718);
			Assert.Equal(ActionValue.Update, row.Action);
			// The row is queued again as Update with the status Created, waiting for the next
			// sync.
			Assert.Equal(StatusValue.Created, row.Status);
		}
	}
}
