using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Tests.Database;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Draderel.Tests.Scheduler
{
	/// <summary>
	/// The order jobs as FormManualAction queues them (the shop's settings loaded, the task built from shop and settings)
	/// against a ManoMano shop of the web stand-in and the Wawi of the SQL Server stand-in.
	/// </summary>
	[Collection("SqlServer")]
	public class OrderSyncTests
	{
		private readonly JTLAccess access;

		public OrderSyncTests(SqlServerFixture server)
		{
			access = new JTLAccess { Instance = server.Instance, User = "sa", Password = SqlServerFixture.Password, Database = "eazybusiness" };
		}

		private UShop AddShop(string login) => AddShop(access, new UShop { Marketplace = Marketplaces.ManoMano, Name = "Orders " + login }, s =>
		{
			s.Access = new ManoManoAccess { Login = login, Password = "geheim" };
			return s;
		});

		/// <summary>The shop alone in the unicorn database, with the settings given and the test Wawi; German the Wawi's standard language.</summary>
		internal static UShop AddShop(JTLAccess access, UShop shop, Func<ShopSettings, ShopSettings> settings)
		{
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Truncate<UShop>().Execute();
				unicorn.Insert(shop);
				var s = settings(ShopSettings.Load(unicorn, shop));
				s.JtlAccess = access;
				ShopSettings.Save(unicorn, shop, s, "test");
			});
			DatabaseConnector.DoWith(wawi => wawi.Execute("INSERT INTO tSpracheUsed (cNameDeu, cISO, nStandard) SELECT 'Deutsch', 'ger', 1 WHERE NOT EXISTS (SELECT 1 FROM tSpracheUsed WHERE nStandard = 1)"), access);
			return shop;
		}

		internal static ShopSettings Settings(UShop shop) => DatabaseConnector.DoWithUnicorn(unicorn => ShopSettings.Load(unicorn, shop));

		private T Wawi<T>(string query, T fallback) where T : System.IConvertible => DatabaseConnector.DoWith(wawi => wawi.Execute(query, fallback), access);

		/// <summary>Runs the task as the executor does, under German number formats (ManoMano's prices are read that way).</summary>
		internal static int Run(Task task)
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				return task.Start();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		/// <summary>Get imports an open ManoMano order: customer, order and its row in the Wawi; a second run imports it no more.</summary>
		[Fact]
		public void GetBringsTheMarketplaceOrderIntoTheWawi()
		{
			var shop = AddShop("auftraege");
			Assert.Equal(1, Run(new TaskSyncBestellungGet(shop, Settings(shop))));

			var order = Wawi("SELECT kBestellung FROM tBestellung WHERE cInetBestellNr LIKE 'M2001%'", 0L);
			Assert.True(order > 0);
			Assert.Equal("Keller", Wawi($"SELECT k.cName FROM tKunde k JOIN tBestellung b ON b.kKunde = k.kKunde WHERE b.kBestellung = {order}", ""));
			Assert.Equal("ORD-1", Wawi($"SELECT cArtNr FROM tBestellpos WHERE tBestellung_kBestellung = {order} AND fVKPreis = 12.5 AND nAnzahl = 2", ""));
			// the next run finds the order imported and adds no second one
			Assert.Equal(0, Run(new TaskSyncBestellungGet(shop, Settings(shop))));
			Assert.Equal(1L, Wawi("SELECT COUNT(*) FROM tBestellung WHERE cInetBestellNr LIKE 'M2001%'", 0L));
		}

		/// <summary>
		/// A pending ManoMano order whose article the Wawi has in stock is imported and confirmed (ManoMano wants it
		/// confirmed with the stock), the Wawi ships it (delivery note, parcel with tracking number);
		/// Sent reports the parcel to ManoMano, which takes it, and marks the order sent.
		/// </summary>
		[Fact]
		public void SentReportsTheWawiParcelToTheMarketplace()
		{
			var shop = AddShop("versand");
			DatabaseConnector.DoWith(wawi =>
			{
				wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = 3001");
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr, cAktiv) VALUES (3001, 'ORD-2', 'Y')");
				wawi.Execute("DELETE FROM vLagerbestandEx WHERE kArtikel = 3001");
				wawi.Execute("INSERT INTO vLagerbestandEx (kArtikel, fLagerbestand, fVerfuegbar) VALUES (3001, 4, 4)");
			}, access);
			Run(new TaskSyncBestellungGet(shop, Settings(shop)));
			Assert.DoesNotContain("M3001", new WebClient().DownloadString(ConfigurationManager.AppSettings["ManoManoBaseUrl"] + "?login=versand&password=geheim&method=get_orders"));
			var order = Wawi("SELECT kBestellung FROM tBestellung WHERE cInetBestellNr LIKE 'M3001%'", 0L);
			DatabaseConnector.DoWith(wawi =>
			{
				wawi.Execute("INSERT INTO tversandart (cName) VALUES ('DHL')");
				wawi.Execute($"INSERT INTO tLieferschein (kBestellung, cLieferscheinNr) VALUES ({order}, 'L-1')");
				wawi.Execute("INSERT INTO tVersand (kLieferschein, kVersandArt, cIdentCode) SELECT MAX(kLieferschein), (SELECT MAX(kVersandArt) FROM tversandart), 'TRK-3001' FROM tLieferschein");
			}, access);

			Assert.Equal(1, Run(new TaskSyncBestellungSent(shop, Settings(shop))));

			Assert.True(DatabaseConnector.DoWithUnicorn(unicorn => UBestellung.GetByShopId(unicorn, shop, new Bestellung { ShopId = "M3001" }).Send));
		}

		/// <summary>
		/// The Wawi reports an imported order as shipped only once it has a delivery note, and once however many delivery
		/// notes it has (here two, each with its parcel).
		/// </summary>
		[Fact]
		public void AnOrderIsReportedShippedOnceWhateverItsDeliveryNotes()
		{
			var shop = AddShop("lieferscheine");
			Run(new TaskSyncBestellungGet(shop, Settings(shop)));
			var order = Wawi("SELECT kBestellung FROM tBestellung WHERE cInetBestellNr LIKE 'M3101%'", 0L);
			Func<int> reported = () => DatabaseConnector.DoWithUnicorn(unicorn => DatabaseConnector.DoWith(wawi =>
				JtlConnector.Create(wawi, shop).GetVersand(wawi, unicorn, false, Land.DE).Count(i => i.Bestellung.ShopId == "M3101"), access));
			Assert.Equal(0, reported());

			DatabaseConnector.DoWith(wawi =>
			{
				wawi.Execute("INSERT INTO tversandart (cName) VALUES ('DHL')");
				foreach (var nr in new[] { "1", "2" })
				{
					wawi.Execute($"INSERT INTO tLieferschein (kBestellung, cLieferscheinNr) VALUES ({order}, 'L-3101-{nr}')");
					wawi.Execute($"INSERT INTO tVersand (kLieferschein, kVersandArt, cIdentCode) SELECT MAX(kLieferschein), (SELECT MAX(kVersandArt) FROM tversandart), 'TRK-3101-{nr}' FROM tLieferschein");
				}
			}, access);

			Assert.Equal(1, reported());
		}

		/// <summary>An imported ManoMano order cancelled in the Wawi is refused at ManoMano and marked cancelled.</summary>
		[Fact]
		public void RestSendsTheWawiCancellationToTheMarketplace()
		{
			var shop = AddShop("storno");
			Run(new TaskSyncBestellungGet(shop, Settings(shop)));
			Assert.Equal(1, DatabaseConnector.DoWith(wawi => wawi.ExecuteWithParameters("UPDATE tBestellung SET nStorno = 1 WHERE cInetBestellNr LIKE 'M4001%'"), access));

			Run(new TaskSyncBestellungRest(shop, Settings(shop)) { OnlyCancellations = true });

			Assert.True(DatabaseConnector.DoWithUnicorn(unicorn => UBestellung.GetByShopId(unicorn, shop, new Bestellung { ShopId = "M4001" }).Canceled));
		}

		/// <summary>With the shop's order check on, an open ManoMano order that never reached the Wawi is imported.</summary>
		[Fact]
		public void CheckImportsAnOrderMissingInTheWawi()
		{
			var shop = AddShop("kontrolle");

			Run(new TaskSyncBestellungCheck(shop, Settings(shop).JtlAccess, null));

			Assert.Equal("Kraus", Wawi("SELECT k.cName FROM tKunde k JOIN tBestellung b ON b.kKunde = k.kKunde WHERE b.cInetBestellNr LIKE 'M5001%'", ""));
		}

		/// <summary>Files connects to the Wawi and the marketplace and sends nothing: no connector takes order documents.</summary>
		[Fact]
		public void FilesRunsAndSendsNoDocuments()
		{
			var shop = AddShop("auftraege");

			Assert.Equal(0, Run(new TaskSyncBestellungFiles(shop, Settings(shop))));
		}

		/// <summary>
		/// The order import's Wawi user gets its password in the restore's UPDATE as a parameter: when the UPDATE fails
		/// (the stand-in has no master.dbo.fn_varbintohexsubstring), the warning logged with its SQL holds no password.
		/// </summary>
		[Fact]
		public void TheWawiUsersPasswordStaysOutOfTheLoggedSql()
		{
			var shop = AddShop("benutzer");
			var password = (string)typeof(TBenutzer).GetField("unicornBenutzerPass", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			var log = new CapturedLog();
			var providers = ((Log.LoggerGroup)Log.Provider).Providers;
			providers.Add(log);
			try
			{
				DatabaseConnector.DoWithUnicorn(unicorn => TBenutzer.RestoreUnicornBenutzerpass(unicorn, shop));
			}
			finally
			{
				providers.Remove(log);
			}

			Assert.Contains(log.Messages, m => m.Contains("UPDATE tBenutzer"));
			Assert.DoesNotContain(log.Messages, m => m.Contains(password));
		}

		private class CapturedLog : LogProvider
		{
			public readonly List<string> Messages = new List<string>();

			public CapturedLog() : base(false)
			{
			}

			protected override LogMessage OnHandle(LogMessage message, bool writeLive = false)
			{
				Messages.Add(message.Message);
				return message;
			}
		}
	}
}
