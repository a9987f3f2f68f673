/*
 * Checks that, with the licence table empty, the licence-check thread sets the service's stop flag
 * and both run permissions end up false, while the change-detection thread queues nothing. Both
 * threads are built and started through reflection, and TestStop in the finally block ends them
 * even when an assertion fails.
 */
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Scheduler.Executor;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Services
{
	[Collection("SqlServer")]
	public class WawiServiceTests
	{
		private readonly SqlServerFixture server;

		public WawiServiceTests(SqlServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void WithoutALicenceRowTheLicenceJobStopsTheServiceAndNoChangeCacheIsDetected()
		{
			ServiceJobs.AddShop(server, "Changes");
			// An empty tLicence table is the condition under test.
			DatabaseConnector.DoWith(licence => licence.Execute("DELETE FROM tLicence"), new LicenceLogin());
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				// Both permissions are set true first, so false values read back later can only
				// have been written while the service ran.
				var settings = SettingsConnector.LoadSettings(unicorn);
				settings.CoreAllowedToRun = true;
				settings.OtherServicesAllowedToRun = true;
				SettingsConnector.SaveSettings(unicorn, "test", settings, true);
			});
			var service = new WawiService.WawiService();
			// This executor is never started, so any task the change job queued would stay in
			// QueuedCount and fail the last assertion.
			var changes = new TaskExecutor("ExecutorDetectChangeCache", 1);
			ServiceJobs.Set(service, "executorDetectChangeCache", changes);
			try
			{
				ServiceJobs.Call(service, "GenerateThreadGetChanges");
				((Thread)ServiceJobs.Get(service, "threadGetChanges")).Start();
				ServiceJobs.Call(service, "GenerateThreadLicenceCheck");
				((Thread)ServiceJobs.Get(service, "threadLicenceCheck")).Start();

				// Wait polls every 100 ms for up to 20 seconds and returns false if stop was never
				// set in that time.
				Assert.True(ServiceJobs.Wait(() => (bool)ServiceJobs.Get(service, "stop")));
				DatabaseConnector.DoWithUnicorn(unicorn =>
				{
					var settings = SettingsConnector.LoadSettings(unicorn);
					Assert.False(settings.CoreAllowedToRun);
					Assert.False(settings.OtherServicesAllowedToRun);
				});
				Assert.Equal(0, changes.QueuedCount);
			}
			finally
			{
				service.TestStop();
			}
		}
	}
}
