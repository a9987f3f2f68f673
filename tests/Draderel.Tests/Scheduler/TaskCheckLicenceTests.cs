/*
 * Checks that the licence check task turns a service's LicenceActive flag from true to false once
 * the licence table has been emptied through the licence login, with the task started directly
 * rather than through an executor.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Scheduler.Tasks;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Scheduler
{
	[Collection("SqlServer")]
	public class TaskCheckLicenceTests
	{
		public TaskCheckLicenceTests(SqlServerFixture server)
		{
		}

		[Fact]
		public void WithoutALicenceRowTheServiceLicenceIsInactive()
		{
			DatabaseConnector.DoWith(licence => licence.Execute("DELETE FROM tLicence"), new LicenceLogin());
			var service = new ServiceExpander { LicenceActive = true };

			new TaskCheckLicence(service).Start();

			Assert.False(service.LicenceActive);
		}
	}
}
