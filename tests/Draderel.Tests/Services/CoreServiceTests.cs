/*
 * Calls private jobs of CoreService through reflection helpers. Before each call, the static
 * executor the job queues onto is swapped for an unstarted one, so what lands there can be counted
 * without running it. One case queues a lazy add of a shop and checks both the queue and the tTask
 * row it writes. The other shows that with an empty licence table the backup job queues nothing
 * while the licence check job still queues its task.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Core.Service;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Services
{
	[Collection("SqlServer")]
	public class CoreServiceTests
	{
		private readonly SqlServerFixture server;

		public CoreServiceTests(SqlServerFixture server)
		{
			this.server = server;
		}

		private static object Jobs(CoreService core) => ServiceJobs.CoreJobs(core);

		[Fact]
		public void ALazyAddOfAShopQueuesAnAddSyncOnTheParallelExecutor()
		{
			var shop = ServiceJobs.AddShop(server, "Lazy");
			// Emptied first so the single tTask row read back for the shop belongs to this run.
			DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Execute("DELETE FROM tTask"));
			var core = new CoreService();
			var executor = new TaskExecutor("ExecutorAddParallel", 1);
			ServiceJobs.Set(typeof(CoreService), "executorAddParallel", executor);
			var jobs = Jobs(core);

			DatabaseConnector.DoWithUnicorn(unicorn => ServiceJobs.Call(jobs, "LazyAddShop", 0, unicorn, shop, SettingsConnector.LoadSettings(unicorn, shop)));
			ServiceJobs.Call(jobs, "RunLazyAdd", new object[] { null });

			Assert.Equal(1, executor.QueuedCount);
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var task = unicorn.Select<UTask>().WithoutCache().Where(UTask.Columns.ShopId, shop.Id).ExecuteFirst();
				Assert.Equal(nameof(TaskSyncArtikel), task.Type);
				Assert.Equal("Add", task.SyncType);
				Assert.Equal("ExecutorAddParallel", task.Executor);
				Assert.Equal("Added", task.Status);
			});
		}

		[Fact]
		public void WithoutALicenceTheBackupIsNotQueuedButTheLicenceCheckIs()
		{
			ServiceJobs.AddShop(server, "Backup");
			DatabaseConnector.DoWith(licence => licence.Execute("DELETE FROM tLicence"), new LicenceLogin());
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var settings = SettingsConnector.LoadSettings(unicorn);
				settings.AutoBackupAktiv = true;
				// Ten days back makes the backup due, so with AutoBackupAktiv on, the empty
				// licence table is what keeps it off the queue.
				settings.LastAutoBackup = DateTime.Now.AddDays(-10);
				SettingsConnector.SaveSettings(unicorn, "test", settings, true);
			});
			var core = new CoreService();
			var executor = new TaskExecutor("ExecutorParallel", 1);
			ServiceJobs.Set(typeof(CoreService), "executorParallel", executor);
			var jobs = Jobs(core);

			ServiceJobs.Call(jobs, "CheckBackup");
			Assert.Equal(0, executor.QueuedCount);
			ServiceJobs.Call(jobs, "CheckLicence");
			Assert.Equal(1, executor.QueuedCount);
		}
	}
}
