/*
 * Queues article deletions for shops 3 and 4, reads shop 3's back together with each article's
 * parent, then deletes one entry and checks that only that entry is gone.
 */
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Tests.Database;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Draderel.Tests.Wawi
{
	[Collection("SqlServer")]
	public class TQueueTests
	{
		private readonly SqlServerFixture server;

		public TQueueTests(SqlServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void QueuedDeletionsAreReadWithTheirParentAndCleared()
		{
			var wawiLogin = new MasterLogin { Instance = server.Instance, Password = SqlServerFixture.Password, Database = "eazybusiness" };
			DatabaseConnector.DoWith(wawi =>
			{
				wawi.Execute("DELETE FROM tQueue");
				// Only article 501 has a tArtikel row, with parent 500, which the parent assertion
				// below expects to get back.
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr, kVaterArtikel) VALUES (501, 'V-1', 500)");
				foreach (var wert in new[] { 501, 502 })
					wawi.Insert(new TQueue { Shop = 3, Plattform = 140, Name = "tArtikel", Wert = wert, Action = 2, InBearbeitung = 0 });
				wawi.Insert(new TQueue { Shop = 4, Plattform = 140, Name = "tArtikel", Wert = 503, Action = 2, InBearbeitung = 0 });

				var deletions = TQueue.GetArtikelDeletions(wawi, new WawiShop(3));
				Assert.Equal(new long[] { 501, 502 }, deletions.Keys.Select(a => a.WawiId).OrderBy(id => id));
				Assert.Equal(500, deletions.Keys.Single(a => a.WawiId == 501).Parent.WawiId);

				// Deleting 501 for shop 3 must leave 502 for that shop and the single entry of
				// shop 4.
				TQueue.DeleteArtikel(wawi, new TShop { Id = 3 }, deletions.Keys.First(a => a.WawiId == 501));
				Assert.Equal(new long[] { 502 }, TQueue.GetArtikelDeletions(wawi, new WawiShop(3)).Keys.Select(a => a.WawiId));
				Assert.Single(TQueue.GetArtikelDeletions(wawi, new WawiShop(4)));
			}, wawiLogin);
		}
	}
}
