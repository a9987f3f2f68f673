using System;
using System.Collections.Generic;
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
using Draderel.Marketplace.Wish;
using Draderel.Scheduler.Tasks;
using Draderel.Tests.Database;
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
		private readonly JTLAccess access;

		public ArticleSyncTests(SqlServerFixture server)
		{
			access = new JTLAccess { Instance = server.Instance, User = "sa", Password = SqlServerFixture.Password, Database = "eazybusiness" };
		}

		private (UShop, ShopSettings) WishShop()
		{
			var shop = new UShop { Marketplace = Marketplaces.Wish, Name = "Sync Wish" };
			ShopSettings settings = null;
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Truncate<UShop>().Execute();
				unicorn.Truncate<UArtikel>().Execute();
				unicorn.Insert(shop);
				settings = ShopSettings.Load(unicorn, shop);
				settings.JtlAccess = access;
				settings.Access = new WishAccess { MerchantId = "m-sync" };
				settings.ShopAktiv = true;
				settings.SyncArtikel = true;
				ShopSettings.Save(unicorn, shop, settings, "test");
				unicorn.Execute("IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vEinstellungen') EXEC('CREATE VIEW draderel_vEinstellungen AS SELECT * FROM tEinstellungen WHERE cGroup IS NOT NULL AND cKey IS NOT NULL;');");
			});
			// The Wawi versions an installation accepts (the seed's Wawi is 1.5.55).
			var appSettings = ApplicationSettings.Load();
			appSettings.MinWawiVersion = new Version(1, 5);
			appSettings.MaxWawiVersion = new Version(1, 6);
			ApplicationSettings.Save(appSettings, "test", true);
			return (shop, settings);
		}

		private void WawiArtikel(long id, string name, decimal preis, int bestand) => DatabaseConnector.DoWith(wawi =>
		{
			wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = " + id);
			wawi.Execute("DELETE FROM tArtikelBeschreibung WHERE kArtikel = " + id);
			wawi.Execute("DELETE FROM tBild WHERE kBild = " + id);
			wawi.Execute($"INSERT INTO tArtikel (kArtikel, cArtNr, fVKNetto, cAktiv, nLagerbestand, cBarcode, kVaterArtikel, nIstVater) VALUES ({id}, 'SYNC-{id}', {preis}, 'Y', {bestand}, '4006381333931', 0, 0)");
			wawi.Execute("DELETE FROM tArtikelbildPlattform WHERE kArtikel = " + id);
			wawi.ExecuteWithParameters($"INSERT INTO tBild (kBild, bBild) VALUES ({id}, @p0)", Png());
			wawi.Execute($"INSERT INTO tArtikelbildPlattform (kBild, kArtikel, kPlattform, kShop, nNr, nInet) VALUES ({id}, {id}, 1, 0, 1, 1)");
			wawi.Execute($"INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cName, cBeschreibung) VALUES ({id}, 1, 1, 0, '{name}', '{name} aus Aluminium')");
		}, access);

		private static byte[] Png()
		{
			using (var bild = new Bitmap(4, 4))
			using (var stream = new MemoryStream())
			{
				bild.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		private static void Schedule(UShop shop, long id, ActionValue action) => DatabaseConnector.DoWithUnicorn(unicorn =>
			UArtikel.CheckAction(unicorn, shop, new Artikel { WawiId = id, ArtikelNummer = "SYNC-" + id }, false, action, false, false, true, null, "test", true));

		private static UArtikel Row(UShop shop, long id) => DatabaseConnector.DoWithUnicorn(unicorn => UArtikel.GetFromWawiId(unicorn, shop, new Artikel { WawiId = id }));

		private static List<Artikel> Listed(UShop shop)
		{
			var listed = new List<Artikel>();
			using (var connector = new WishConnector(shop))
			{
				connector.OnCreate();
				connector.GetArtikel(listed.Add, false);
			}
			return listed;
		}

		[Fact]
		public void TaskSyncArtikelAddsTheWawiArticleToWish()
		{
			var (shop, settings) = WishShop();
			WawiArtikel(701, "Wasserwaage", 20m, 5);
			Schedule(shop, 701, ActionValue.Add);

			new TaskSyncArtikel(SyncType.Add, shop, settings, DatabaseConnector.DoWithUnicorn(u => SettingsConnector.LoadSettings(u)), new ModuloSplit(21, 701 % 21)).Start();

			var row = Row(shop, 701);
			Assert.True(row.Status == StatusValue.Synced, row.Status + ": " + row.Message);
			var product = Assert.Single(Listed(shop));
			Assert.Equal(product.ShopId, row.ShopArtId);
			Assert.Equal("SYNC-701", product.ArtikelNummer);
			Assert.Equal("Wasserwaage", product.Name);
		}
	}
}
