using System.Globalization;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Scheduler.Tasks;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Scheduler
{
	/// <summary>The order import of Bol and Lorvonia shops against their web stand-ins and the Wawi of the SQL Server stand-in.</summary>
	[Collection("SqlServer")]
	public class MarketplaceOrderTests
	{
		private readonly JTLAccess access;

		public MarketplaceOrderTests(SqlServerFixture server)
		{
			access = new JTLAccess { Instance = server.Instance, User = "sa", Password = SqlServerFixture.Password, Database = "eazybusiness" };
		}

		/// <summary>Runs TaskSyncBestellungGet for a new shop of the marketplace, as OrderSyncTests does, under de-DE.</summary>
		private int Get(Marketplaces market, MarketAccess marketAccess)
		{
			var shop = OrderSyncTests.AddShop(access, new UShop { Marketplace = market, Name = "Orders " + market }, s =>
			{
				s.Access = marketAccess;
				return s;
			});
			return OrderSyncTests.Run(new TaskSyncBestellungGet(shop, OrderSyncTests.Settings(shop)));
		}

		private T Wawi<T>(string query, T fallback) where T : System.IConvertible => DatabaseConnector.DoWith(wawi => wawi.Execute(query, fallback), access);

		/// <summary>Bol's open order (paged list, then its details) comes into the Wawi; the shipped one does not.</summary>
		[Fact]
		public void BolOpenOrderComesIntoTheWawi()
		{
			Assert.Equal(1, Get(Marketplaces.Bol, new BolAccess { Login = "bol-client", Password = "geheim" }));

			var order = Wawi("SELECT kBestellung FROM tBestellung WHERE cInetBestellNr LIKE 'B7001%'", 0L);
			Assert.Equal("Jansen", Wawi($"SELECT k.cName FROM tKunde k JOIN tBestellung b ON b.kKunde = k.kKunde WHERE b.kBestellung = {order}", ""));
			Assert.Equal("BOL-1", Wawi($"SELECT cArtNr FROM tBestellpos WHERE tBestellung_kBestellung = {order} AND fVKPreis = 8.95 AND nAnzahl = 3", ""));
			Assert.Equal(0L, Wawi("SELECT COUNT(*) FROM tBestellung WHERE cInetBestellNr LIKE 'B7000%'", 0L));
		}

		/// <summary>Lorvonia's order of the import window comes into the Wawi; the older one does not.</summary>
		[Fact]
		public void LorvoniaOrderComesIntoTheWawi()
		{
			Assert.Equal(1, Get(Marketplaces.Lorvonia, new LorvoniaAccess { Login = "lorvonia-haendler", Password = "geheim" }));

			var order = Wawi("SELECT kBestellung FROM tBestellung WHERE cInetBestellNr LIKE 'L8001%'", 0L);
			Assert.Equal("Winter", Wawi($"SELECT k.cName FROM tKunde k JOIN tBestellung b ON b.kKunde = k.kKunde WHERE b.kBestellung = {order}", ""));
			Assert.Equal("LOR-1", Wawi($"SELECT cArtNr FROM tBestellpos WHERE tBestellung_kBestellung = {order} AND fVKPreis = 14.45 AND nAnzahl = 2", ""));
			Assert.Equal(0L, Wawi("SELECT COUNT(*) FROM tBestellung WHERE cInetBestellNr LIKE 'L8000%'", 0L));
		}
	}
}
