using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;
using Draderel.Licence;
using Draderel.Scheduler.Executor;
using Draderel.Tests.Database;
using Draderel.Tests.Scheduler;
using Xunit;

namespace Draderel.Tests.Services
{
	[Collection("SqlServer")]
	public class OrderServiceTests
	{
		private readonly SqlServerFixture server;

		public OrderServiceTests(SqlServerFixture server)
		{
			this.server = server;
		}

		/// <summary>
		/// The order service started (as OnStart's thread does) on an active ManoMano shop whose order sync is on: while the
		/// licence server refuses the licence nothing is imported; behind the licence check the shop's open order lands in the Wawi.
		/// </summary>
		[Fact]
		public void AsItStartsTheServiceImportsTheShopsOrderOnlyWithTheLicenceActive()
		{
			var access = ServiceJobs.Wawi(server);
			OrderSyncTests.AddShop(access, new UShop { Marketplace = Marketplaces.ManoMano, Name = "Orders dienst" }, s =>
			{
				s.Access = new ManoManoAccess { Login = "dienst", Password = "geheim" };
				s.SyncBestellungen = true;
				return s;
			});
			DatabaseConnector.DoWith(licence =>
			{
				licence.Truncate<ULicence>().Execute();
				licence.Insert(new ULicence { LicenceKey = Crypter.Encrypt("ORDER-KEY") });
				Assert.False(Lic.CheckFullLicence(licence, Lic.GetLicence(licence)));
			}, new LicenceLogin());
			long Orders() => DatabaseConnector.DoWith(wawi => wawi.Execute("SELECT COUNT(*) FROM tBestellung WHERE cInetBestellNr LIKE 'M6001%'", 0L), access);
			var service = ServiceJobs.Create<OrderService.OrderService>("{\"BestellungenIntervall\":500}");
			try
			{
				ServiceJobs.Call(typeof(OrderService.OrderService), "DoWork", service);

				Assert.False(ServiceJobs.Wait(() => Orders() > 0, 5));
				ServiceJobs.Set(service, "licenceActive", true);
				Assert.True(ServiceJobs.Wait(() => Orders() == 1));
			}
			finally
			{
				service.TestStop();
				ServiceJobs.Drain((TaskExecutor)ServiceJobs.Get(service, "executorBestellungen"));
			}
		}
	}
}
