/*
 * Runs the deletion-detection task across two databases. A shop is stored through DoWithUnicorn
 * with settings that point at the eazybusiness database and carry ShopInsteadOfTrigger 7. A queue
 * row for article 601 under shop 7 is placed in that database. After Start the test expects a
 * Delete/Created article row for the shop, and no deletions left for WawiShop(7).
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Scheduler.Tasks;
using Draderel.Tests.Database;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Draderel.Tests.Scheduler
{
	[Collection("SqlServer")]
	public class TaskDetectDeletionsTests
	{
		private readonly SqlServerFixture server;

		public TaskDetectDeletionsTests(SqlServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void AQueuedWawiDeletionBecomesADeleteActionOfTheShop()
		{
			var access = new JTLAccess { Instance = server.Instance, User = "sa", Password = SqlServerFixture.Password, Database = "eazybusiness" };
			var shop = new UShop { Marketplace = Marketplaces.Dummy, Name = "Deletions" };
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Truncate<UShop>().Execute();
				unicorn.Insert(shop);
				var settings = ShopSettings.Load(unicorn, shop);
				settings.JtlAccess = access;
				// The queue row below carries Shop = 7 and the final check reads deletions for
				// WawiShop(7), so this value has to match both of them.
				settings.ShopInsteadOfTrigger = 7;
				ShopSettings.Save(unicorn, shop, settings, "test");
			});
			DatabaseConnector.DoWith(wawi =>
			{
				wawi.Execute("DELETE FROM tQueue");
				// Deleting before inserting lets the test run again on the shared database without
				// a key clash on article 601.
				wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = 601");
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr) VALUES (601, 'D-1')");
				wawi.Insert(new TQueue { Shop = 7, Plattform = 140, Name = "tArtikel", Wert = 601, Action = 2, InBearbeitung = 0 });
			}, access);

			new TaskDetectDeletions().Start();

			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var row = unicorn.Select<UArtikel>().WithoutCache().Where(UArtikel.Columns.ShopId, shop.Id).Where(UArtikel.Columns.WawiArtId, 601).ExecuteFirst();
				Assert.NotNull(row);
				Assert.Equal(ActionValue.Delete, row.Action);
				Assert.Equal(StatusValue.Created, row.Status);
			});
			DatabaseConnector.DoWith(wawi => Assert.Empty(TQueue.GetArtikelDeletions(wawi, new WawiShop(7))), access);
		}
	}
}
