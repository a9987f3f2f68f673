/*
 * Runs the deletion service's queue thread on one tDeletionQueue row for a new shop, with
 * licenceActive forced on and a 500 ms QuickIntervall, until the row leaves the queue. The
 * TestStop in finally ends the service even when the wait fails.
 */
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Services
{
	[Collection("SqlServer")]
	public class DeletionServiceTests
	{
		private readonly SqlServerFixture server;

		public DeletionServiceTests(SqlServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void TheDeletionQueueJobTakesTheQueuedEntriesOfAnActiveShop()
		{
			var shop = ServiceJobs.AddShop(server, "Queue");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Execute("DELETE FROM tDeletionQueue");
				unicorn.Insert(new UDeletionQueue { ShopId = shop.Id, Type = "Artikel", WawiId = 701, ShopArtId = "A-701" });
			});
			var service = ServiceJobs.Create<DeletionService.DeletionService>("{\"QuickIntervall\":500}");
			ServiceJobs.Set(service, "licenceActive", true);
			try
			{
				// The thread has to be generated by this job before it can be read back from
				// threadDeletionQueue and started.
				ServiceJobs.Call(service, "GenerateThreadDeletionQueue");
				((Thread)ServiceJobs.Get(service, "threadDeletionQueue")).Start();

				Assert.True(ServiceJobs.Wait(() => DatabaseConnector.DoWithUnicorn(unicorn =>
					unicorn.Select<UDeletionQueue>().WithoutCache().Where(UDeletionQueue.Columns.ShopId, shop.Id).Execute().Count == 0)));
			}
			finally
			{
				service.TestStop();
			}
		}
	}
}
