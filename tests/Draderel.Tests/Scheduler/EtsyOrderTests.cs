using System.Globalization;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Etsy;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Tests.Database;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xunit;

namespace Draderel.Tests.Scheduler
{
	/// <summary>The order jobs of an Etsy shop (one seller of the stand-in per test) and the Wawi of the SQL Server stand-in, as OrderSyncTests runs them.</summary>
	[Collection("SqlServer")]
	public class EtsyOrderTests
	{
		private readonly JTLAccess access;

		public EtsyOrderTests(SqlServerFixture server)
		{
			access = new JTLAccess { Instance = server.Instance, User = "sa", Password = SqlServerFixture.Password, Database = "eazybusiness" };
		}

		private UShop AddShop(long etsyShopId, string token)
		{
			var shop = OrderSyncTests.AddShop(access, new UShop { Marketplace = Marketplaces.Etsy, Name = "Etsy " + token },
				_ => new EtsyShopSettings { EtsyShopId = etsyShopId, Access = new EtsyAccess { PermanentToken = token, PermanentSecret = "sec-werkzeug" } });
			Run(new TaskSyncBestellungGet(shop, Settings(shop)));
			return shop;
		}

		private static ShopSettings Settings(UShop shop) => OrderSyncTests.Settings(shop);

		private static int Run(Task task) => OrderSyncTests.Run(task);

		private T Wawi<T>(string query, T fallback) where T : System.IConvertible => DatabaseConnector.DoWith(wawi => wawi.Execute(query, fallback), access);

		/// <summary>Get imports the Etsy receipt with its transaction: customer, order and row in the Wawi.</summary>
		[Fact]
		public void GetBringsTheReceiptIntoTheWawi()
		{
			AddShop(611, "tok-auftrag");

			var order = Wawi("SELECT kBestellung FROM tBestellung WHERE cInetBestellNr LIKE '7310001%'", 0L);
			Assert.Equal("Vogt", Wawi($"SELECT k.cName FROM tKunde k JOIN tBestellung b ON b.kKunde = k.kKunde WHERE b.kBestellung = {order}", ""));
			Assert.Equal("ETS-1", Wawi($"SELECT cArtNr FROM tBestellpos WHERE tBestellung_kBestellung = {order} AND fVKPreis = 12.5 AND nAnzahl = 2", ""));
		}

		/// <summary>The order keeps the receipt's creation time to the second (a time stamp that is not a multiple of 128 s).</summary>
		[Fact]
		public void GetKeepsTheReceiptsCreationTime()
		{
			var shop = AddShop(611, "tok-auftrag");

			var bestellung = DatabaseConnector.DoWithUnicorn(unicorn => UBestellung.GetByShopId(unicorn, shop, new Bestellung { ShopId = "7310001" }));
			Assert.Equal(System.DateTimeOffset.FromUnixTimeSeconds(2127427250).LocalDateTime, bestellung.OrderDate);
		}

		/// <summary>The Wawi ships the imported receipt with a tracking number; Sent submits it to Etsy and marks the order sent.</summary>
		[Fact]
		public void SentSubmitsTheTrackingToEtsy()
		{
			var shop = AddShop(612, "tok-versand");
			DatabaseConnector.DoWith(wawi =>
			{
				wawi.Execute("INSERT INTO tversandart (cName) VALUES ('DHL')");
				wawi.Execute("INSERT INTO tLieferschein (kBestellung, cLieferscheinNr) SELECT MAX(kBestellung), 'L-7320001' FROM tBestellung WHERE cInetBestellNr LIKE '7320001%'");
				wawi.Execute("INSERT INTO tVersand (kLieferschein, kVersandArt, cIdentCode) SELECT MAX(kLieferschein), (SELECT MAX(kVersandArt) FROM tversandart), 'TRK-7320001' FROM tLieferschein");
			}, access);

			Assert.Equal(1, Run(new TaskSyncBestellungSent(shop, Settings(shop))));

			Assert.True(DatabaseConnector.DoWithUnicorn(unicorn => UBestellung.GetByShopId(unicorn, shop, new Bestellung { ShopId = "7320001" }).Send));
			JToken receipt = null;
			using (var etsy = new EtsyConnector(shop))
			{
				etsy.OnCreate();
				etsy.RequestWithAuth("shops/612/receipts", Method.GET, null, response => receipt = JObject.Parse(response.Content)["results"][0]);
			}
			Assert.Equal("TRK-7320001", (string)receipt["shipments"][0]["tracking_code"]);
		}

		/// <summary>Etsy refunded the imported receipt's payment; Rest reads that as a cancellation and marks the order cancelled.</summary>
		[Fact]
		public void RestTakesTheRefundAsCancellation()
		{
			var shop = AddShop(613, "tok-storno");

			Run(new TaskSyncBestellungRest(shop, Settings(shop)) { OnlyCancellations = true });

			Assert.True(DatabaseConnector.DoWithUnicorn(unicorn => UBestellung.GetByShopId(unicorn, shop, new Bestellung { ShopId = "7330001" }).Canceled));
			Assert.Equal(1L, Wawi("SELECT nStorno FROM tBestellung WHERE cInetBestellNr LIKE '7330001%' ORDER BY kBestellung DESC", 0L));
		}
	}
}
