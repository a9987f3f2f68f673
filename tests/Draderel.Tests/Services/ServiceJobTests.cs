using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Tests.Database;
using Draderel.Wawi.JTL.NewTable;
using Xunit;
using Resources = Draderel.Common.Properties.Resources;

namespace Draderel.Tests.Services
{
	/// <summary>
	/// The services' own timer jobs, each begun behind the licence check (licenceActive set as a
	/// passed check leaves it), against the SQL Server stand-in.
	/// </summary>
	[Collection("SqlServer")]
	public class ServiceJobTests
	{
		private readonly SqlServerFixture server;

		public ServiceJobTests(SqlServerFixture server)
		{
			this.server = server;
		}

		private UShop Shop(string name, long wawiShop, Action<DatabaseConnector> wawi)
		{
			var shop = ServiceJobs.AddShop(server, name, wawiShop);
			DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Execute("DELETE FROM tArtikel"));
			DatabaseConnector.DoWith(w =>
			{
				// As the configuration program sets the Wawi up; the stand-in runs no procedures.
				ExceptionUtils.DoCatched(() => w.Execute(Resources.wawiView));
				ExceptionUtils.DoCatched(() => w.Execute(Resources.wawiProcedure));
				wawi(w);
			}, ServiceJobs.Wawi(server));
			return shop;
		}

		private static UArtikel Row(UShop shop, long wawiId) => DatabaseConnector.DoWithUnicorn(unicorn =>
			unicorn.Select<UArtikel>().WithoutCache().Where(UArtikel.Columns.ShopId, shop.Id).Where(UArtikel.Columns.WawiArtId, wawiId).ExecuteFirst());

		private static void RunWawiJob(string job, string executor, Func<bool> done, Action<WawiService.WawiService> state = null)
		{
			var service = new WawiService.WawiService();
			ServiceJobs.Set(service, "licenceActive", true);
			state?.Invoke(service);
			var tasks = ServiceJobs.Executor(service, executor);
			try
			{
				ServiceJobs.Start(service, job);
				Assert.True(ServiceJobs.Wait(done));
			}
			finally
			{
				service.TestStop();
				tasks.Shutdown();
			}
		}

		[Fact]
		public void WawiGetDeletionsPlansTheRemovalOfAQueuedWawiDeletion()
		{
			var shop = Shop("WawiDeletions", 7, wawi =>
			{
				wawi.Execute("DELETE FROM tQueue");
				wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = 611");
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr) VALUES (611, 'D-611')");
				wawi.Insert(new TQueue { Shop = 7, Plattform = 140, Name = "tArtikel", Wert = 611, Action = 2, InBearbeitung = 0 });
			});
			ServiceJobs.Set(typeof(WawiService.WawiService), "useShopInsteadOfTrigger", true);
			RunWawiJob("GetDeletions", "executorDetectDeletedArtikel", () => Row(shop, 611)?.Action == ActionValue.Delete);
		}

		[Fact]
		public void WawiGetChangesPlansAChangedWawiArticleAndEmptiesTheChangeCache()
		{
			var shop = Shop("WawiChanges", 0, wawi =>
			{
				wawi.Execute("DELETE FROM draderel_tChangeCache");
				wawi.Execute("INSERT INTO draderel_tChangeCache (kWawiId, cStatus, cType) VALUES (612, 'Change', 'Artikel')");
			});
			RunWawiJob("GetChanges", "executorDetectChangeCache", () => Row(shop, 612)?.Action == ActionValue.Add);
			DatabaseConnector.DoWith(wawi => Assert.Empty(wawi.Select<Draderel.Wawi.JTL.Table.TChangeCache>().WithoutCache().Execute()), ServiceJobs.Wawi(server));
		}

		[Fact]
		public void WawiGetQuickPlansAnArticleOfTheQuickChangeCache()
		{
			var shop = Shop("WawiQuick", 0, wawi =>
			{
				wawi.Execute("DELETE FROM draderel_tChangeCache");
				wawi.Execute("INSERT INTO draderel_tChangeCache (kWawiId, cStatus, cType) VALUES (613, 'Change', 'ArtikelQuick')");
			});
			RunWawiJob("GetQuick", "executorDetectQuickChangeCache", () => Row(shop, 613)?.Action == ActionValue.Add);
		}

		[Fact]
		public void WawiGetUntrackedPlansTheAddOfAnArticleOfTheWawiShop()
		{
			var shop = Shop("WawiUntracked", 0, wawi =>
			{
				wawi.Execute("DELETE FROM tArtikelShop WHERE kArtikel = 614");
				wawi.Execute("DELETE FROM tShop WHERE kShop = 9");
				wawi.Execute("INSERT INTO tShop (kShop, cAPIKey, cName) VALUES (9, 'draderel', 'Untracked')");
				wawi.Execute("INSERT INTO tArtikelShop (kArtikel, kShop, cInet) VALUES (614, 9, 'Y')");
				wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = 614");
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr) VALUES (614, 'U-614')");
			});
			RunWawiJob("GetUntracked", "executorDetectUntrackedArtikel", () => Row(shop, 614)?.Action == ActionValue.Add,
				service => DatabaseConnector.DoWithUnicorn(unicorn => ServiceJobs.Set(service, "applicationSettings", SettingsConnector.LoadSettings(unicorn))));
		}
	}
}
