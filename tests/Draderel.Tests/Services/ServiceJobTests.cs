/*
 * Exercises timer jobs of the Wawi, deletion and core services one at a time on shared databases.
 * Shop adds a shop, clears the Unicorn article table, saves fixed global settings and prepares the
 * Wawi side through a callback. Run starts a named job, polls a condition, then stops the service
 * and drains its executor even if the wait fails. Row, SyncTask and Linked read back the results
 * the cases assert on.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Core.Service;
using Draderel.Scheduler.Executor;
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

		/// <summary>
		/// wawiShop goes to AddShop as the shop's Wawi number; cases that match Wawi rows by shop,
		/// such as tQueue with Shop = 7, pass that same number.
		/// </summary>
		private UShop Shop(string name, long wawiShop, Action<DatabaseConnector> wawi)
		{
			var shop = ServiceJobs.AddShop(server, name, wawiShop);
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				// Every case starts from an empty Unicorn tArtikel, so Row finds only rows this
				// case or its job wrote.
				unicorn.Execute("DELETE FROM tArtikel");
				var settings = SettingsConnector.LoadSettings(unicorn);
				settings.MinWawiVersion = new Version(1, 5);
				settings.MaxWawiVersion = new Version(1, 6);
				// Saved off for all cases; cases that need it on set it on the service instead,
				// through the static useShopInsteadOfTrigger field or the loaded appSettings
				// object.
				settings.UseShopInsteadOfTrigger = false;
				SettingsConnector.SaveSettings(unicorn, "test", settings, true);
			});
			DatabaseConnector.DoWith(w =>
			{
				// As the configuration program sets the Wawi up; the stand-in runs no procedures.
				ExceptionUtils.DoCatched(() => w.Execute(Resources.wawiView));
				// Each script runs inside DoCatched, so one that fails here does not stop the
				// case's own setup in the callback below.
				ExceptionUtils.DoCatched(() => w.Execute(Resources.wawiProcedure));
				wawi(w);
			}, ServiceJobs.Wawi(server));
			return shop;
		}

		/// <summary>
		/// Reads without cache so every poll sees what a job thread has written; yields null until
		/// the job has planned the article, which callers turn into false with ?.
		/// </summary>
		private static UArtikel Row(UShop shop, long wawiId) => DatabaseConnector.DoWithUnicorn(unicorn =>
			unicorn.Select<UArtikel>().WithoutCache().Where(UArtikel.Columns.ShopId, shop.Id).Where(UArtikel.Columns.WawiArtId, wawiId).ExecuteFirst());

		// A started executor runs the handed-over tasks; an unstarted one only keeps them (a running sync would
		// outlive the test).
		internal static void Run(object service, string job, string executor, Func<bool> done, bool start = true)
		{
			ServiceJobs.Set(service, "licenceActive", true);
			// A null executor name skips the swap, for jobs that are judged only by their database
			// effect, such as ClearOldEntries and the Wawi shop (de)activation cases.
			var tasks = executor == null ? null : ServiceJobs.Executor(service, executor, start);
			try
			{
				ServiceJobs.Start(service, job);
				Assert.True(ServiceJobs.Wait(done));
			}
			finally
			{
				// Stop first, then drain the swapped-in executor; this runs even when the wait
				// fails, so no job from this case keeps working into the next.
				ServiceJobs.Call(service, "TestStop");
				ServiceJobs.Drain(tasks);
			}
		}

		private static void RunWawiJob(string job, string executor, Func<bool> done, Action<WawiService.WawiService> state = null)
		{
			var service = new WawiService.WawiService();
			state?.Invoke(service);
			Run(service, job, executor, done);
		}

		internal static DeletionService.DeletionService Deletion(string parameters)
		{
			var service = ServiceJobs.Create<DeletionService.DeletionService>(parameters);
			// The ClearOldEntries case edits this loaded object in memory afterwards, leaving the
			// saved settings untouched.
			DatabaseConnector.DoWithUnicorn(unicorn => ServiceJobs.Set(service, "appSettings", SettingsConnector.LoadSettings(unicorn)));
			return service;
		}

		/// <summary>
		/// True once any TaskSyncArtikel row with the given SyncType exists for the shop; the
		/// deletion cases poll it for "Delete", the lazy-mod case checks "Mod".
		/// </summary>
		private static bool SyncTask(UShop shop, string syncType) => DatabaseConnector.DoWithUnicorn(unicorn =>
			unicorn.Select<UTask>().WithoutCache().Where(UTask.Columns.ShopId, shop.Id).Where(UTask.Columns.Type, "TaskSyncArtikel").Where(UTask.Columns.SyncType, syncType).ExecuteFirst() != null);

		/// <summary>
		/// Clears tTask so SyncTask sees only tasks from the job under test, then plants one
		/// Created article row with the given action for the job to pick up.
		/// </summary>
		private static void Plan(UShop shop, long wawiId, ActionValue action) => DatabaseConnector.DoWithUnicorn(unicorn =>
		{
			unicorn.Execute("DELETE FROM tTask");
			unicorn.Insert(new UArtikel { ShopId = shop.Id, Type = "Artikel", WawiArtId = wawiId, Action = action, Status = StatusValue.Created });
		});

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
			// Set on the type, so the value outlives this case and is seen by later WawiService
			// instances in the same run.
			ServiceJobs.Set(typeof(WawiService.WawiService), "useShopInsteadOfTrigger", true);
			RunWawiJob("GetDeletions", "executorDetectDeletedArtikel", () => Row(shop, 611)?.Action == ActionValue.Delete);
		}

		[Fact]
		public void WawiGetChangesPlansAChangedWawiArticleAndEmptiesTheChangeCache()
		{
			var shop = Shop("WawiChanges", 0, wawi =>
			{
				wawi.Execute("DELETE FROM draderel_tChangeCache");
				// One change row for kWawiId 612 of type "Artikel"; the case expects it planned as
				// an Add and the change cache empty afterwards.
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
				// Same table as the GetChanges case but cType "ArtikelQuick", the entry the
				// GetQuick job is expected to pick up.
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
				// Wawi shop 9 with cAPIKey "draderel" and a tArtikelShop row with cInet "Y" tie
				// article 614 to it, while the Unicorn shop itself is added with Wawi number 0.
				wawi.Execute("INSERT INTO tShop (kShop, cAPIKey, cName) VALUES (9, 'draderel', 'Untracked')");
				wawi.Execute("INSERT INTO tArtikelShop (kArtikel, kShop, cInet) VALUES (614, 9, 'Y')");
				wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = 614");
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr) VALUES (614, 'U-614')");
			});
			RunWawiJob("GetUntracked", "executorDetectUntrackedArtikel", () => Row(shop, 614)?.Action == ActionValue.Add,
				service => DatabaseConnector.DoWithUnicorn(unicorn => ServiceJobs.Set(service, "applicationSettings", SettingsConnector.LoadSettings(unicorn))));
		}

		[Fact]
		public void WawiCollectPortalIdCopiesTheEanAndPortalIdOfAnArticle()
		{
			var shop = Shop("WawiPortal", 0, wawi => { });
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Execute("DELETE FROM tPortalNeu");
				// The Ean carries spaces on both sides and the assertion expects them gone in
				// tPortalNeu; the wait is for PortalIdSync to go from false to true.
				unicorn.Insert(new UArtikel { ShopId = shop.Id, Type = "Artikel", WawiArtId = 615, Ean = " 4006381333931 ", PortalId = "1234", PortalIdSync = false });
			});

			WawiService.WawiService.Collect();

			Assert.True(ServiceJobs.Wait(() => Row(shop, 615).PortalIdSync));
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var portal = unicorn.Select<UPortalNeu>().WithoutCache().ExecuteFirst();
				Assert.Equal(new[] { "4006381333931", "1234", "Dummy" }, new[] { portal.Ean, portal.PortalId, portal.Marketplace });
			});
		}

		[Fact]
		public void DeletionDelSyncsAnArticlePlannedForDeletion()
		{
			var shop = Shop("Del", 0, wawi => { });
			Plan(shop, 621, ActionValue.Delete);
			// start is false: the planned Delete only has to become a TaskSyncArtikel row, which
			// SyncTask sees without the sync itself running.
			Run(Deletion("{\"QuickPrioIntervall\":500}"), "Del", "executorQuickPrio", () => SyncTask(shop, "Delete"), false);
		}

		[Fact]
		public void DeletionInactiveSyncsAnArticlePlannedAsInactive()
		{
			var shop = Shop("Inactive", 0, wawi => { });
			Plan(shop, 622, ActionValue.Inactive);
			Run(Deletion("{\"QuickPrioIntervall\":500}"), "Inactive", "executorQuickPrio", () => SyncTask(shop, "Delete"), false);
		}

		[Fact]
		public void DeletionClearOldEntriesDropsTheShopsQueueEntriesOlderThan30Days()
		{
			// One entry dated 31 days back and one from today; the job should drop only the old
			// one, so the wait is for exactly one row left.
			var shop = ServiceJobs.AddShop(server, "Clear", 7);
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Execute("DELETE FROM tDeletionQueue");
				unicorn.Insert(new UDeletionQueue { ShopId = shop.Id, Type = "Artikel", WawiId = 623, AddedToQueue = DateTime.Now.AddDays(-31) });
				unicorn.Insert(new UDeletionQueue { ShopId = shop.Id, Type = "Artikel", WawiId = 624, AddedToQueue = DateTime.Now });
			});
			// The next line turns UseShopInsteadOfTrigger on in the appSettings object Deletion
			// loaded into the service, not in the saved settings.
			var service = Deletion("{\"ClearOldEntriesIntervall\":500}");
			((ApplicationSettings)ServiceJobs.Get(service, "appSettings")).UseShopInsteadOfTrigger = true;
			Run(service, "ClearOldEntries", null, () => DatabaseConnector.DoWithUnicorn(unicorn =>
				unicorn.Select<UDeletionQueue>().WithoutCache().Where(UDeletionQueue.Columns.ShopId, shop.Id).Execute().Count == 1));
		}

		/// <summary>
		/// Prepares Wawi shop 9 with one article whose fVerfuegbar in vLagerbestandEx is the given
		/// stock, removing any earlier tArtikelShop link so each case decides whether it starts
		/// linked.
		/// </summary>
		private UShop WawiShop9(string name, long artikel, decimal stock) => Shop(name, 9, wawi =>
		{
			wawi.Execute("DELETE FROM tQueue");
			wawi.Execute("DELETE FROM tShop WHERE kShop = 9");
			wawi.Execute("INSERT INTO tShop (kShop, cAPIKey, cName) VALUES (9, 'draderel', 'Worker')");
			wawi.Execute($"DELETE FROM tArtikel WHERE kArtikel = {artikel}");
			wawi.Execute($"INSERT INTO tArtikel (kArtikel, cArtNr, cLagerAktiv, cLagerKleinerNull) VALUES ({artikel}, 'W-{artikel}', 'Y', 'N')");
			wawi.Execute($"DELETE FROM vLagerbestandEx WHERE kArtikel = {artikel}");
			wawi.Execute($"INSERT INTO vLagerbestandEx (kArtikel, fVerfuegbar) VALUES ({artikel}, {stock})");
			wawi.Execute($"DELETE FROM tArtikelShop WHERE kArtikel = {artikel}");
		});

		/// <summary>
		/// True while a tArtikelShop row links the article to kShop 9; the (de)activation cases
		/// poll it.
		/// </summary>
		private bool Linked(long artikel) => DatabaseConnector.DoWith(wawi =>
			wawi.Select<TArtikelShop>().WithoutCache().Where(TArtikelShop.Columns.Shop, 9).Where(TArtikelShop.Columns.Artikel, artikel).ExecuteFirst() != null, ServiceJobs.Wawi(server));

		[Fact]
		public void DeletionWawiShopDeactivationTakesAnArticleWithoutStockOutOfTheWawiShop()
		{
			WawiShop9("Deactivation", 631, 0);
			// The article starts linked with stock 0; the job is expected to unlink it, queue one
			// Wawi deletion for shop 9 and record one tWawiDeletion row.
			DatabaseConnector.DoWith(wawi => wawi.Execute("INSERT INTO tArtikelShop (kArtikel, kShop, cInet) VALUES (631, 9, 'Y')"), ServiceJobs.Wawi(server));
			DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Execute("DELETE FROM tWawiDeletion"));
			ServiceJobs.Set(typeof(DeletionService.DeletionService), "useBackgroundWorker", true);
			Run(Deletion("{}"), "WawiShopDeactivation", null, () => !Linked(631));
			DatabaseConnector.DoWith(wawi => Assert.Single(TQueue.GetArtikelDeletions(wawi, new WawiShop(9))), ServiceJobs.Wawi(server));
			DatabaseConnector.DoWithUnicorn(unicorn => Assert.Single(unicorn.Select<UWawiDeletion>().WithoutCache().Execute()));
		}

		[Fact]
		public void DeletionWawiShopReactivationPutsAnArticleWithStockBackIntoTheWawiShop()
		{
			WawiShop9("Reactivation", 632, 5);
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Execute("DELETE FROM tWawiDeletion");
				// A two-day-old tWawiDeletion row for shop 9 and article 632, which has stock 5;
				// the case expects the link restored and the row removed.
				unicorn.ExecuteWithParameters("INSERT INTO tWawiDeletion (kShopId, kWawiId, cArtNr, dDeletionDate) VALUES (@p0, @p1, @p2, @p3)", 9, 632, "W-632", DateTime.Now.AddDays(-2));
			});
			ServiceJobs.Set(typeof(DeletionService.DeletionService), "useBackgroundWorker", true);
			Run(Deletion("{}"), "WawiShopReactivation", null, () => Linked(632));
			DatabaseConnector.DoWithUnicorn(unicorn => Assert.Empty(unicorn.Select<UWawiDeletion>().WithoutCache().Execute()));
		}

		private static object Core(bool licenceActive = true)
		{
			var core = new CoreService { LicenceActive = licenceActive };
			return ServiceJobs.CoreJobs(core);
		}

		[Fact]
		public void CoreLazyModOfAShopQueuesAModSyncOnTheParallelSetExecutor()
		{
			var shop = ServiceJobs.AddShop(server, "LazyMod");
			DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Execute("DELETE FROM tTask"));
			var jobs = Core();
			var executor = new TaskExecutor("ExecutorSetParallel", 1);
			ServiceJobs.Set(typeof(CoreService), "executorSetParallel", executor);

			DatabaseConnector.DoWithUnicorn(unicorn => ServiceJobs.Call(jobs, "LazyModShop", 0, unicorn, shop, SettingsConnector.LoadSettings(unicorn, shop)));
			ServiceJobs.Call(jobs, "RunLazyMod", new object[] { null });

			Assert.Equal(1, executor.QueuedCount);
			Assert.True(SyncTask(shop, "Mod"));
		}

		[Fact]
		public void CoreRescheduleOldPlansAnUpdateOfAnArticleNotCheckedFor30Days()
		{
			var shop = ServiceJobs.AddShop(server, "Old");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Execute("DELETE FROM tArtikel");
				// LastCheck 31 days back, on a synced row with no action; RescheduleOld is
				// expected to turn it into Update with status Created.
				unicorn.Insert(new UArtikel { ShopId = shop.Id, Type = "Artikel", WawiArtId = 651, Action = ActionValue.None, Status = StatusValue.Synced, LastCheck = DateTime.Now.AddDays(-31) });
			});

			ServiceJobs.Call(Core(), "RescheduleOld");

			Assert.Equal(new object[] { ActionValue.Update, StatusValue.Created }, new object[] { Row(shop, 651).Action, Row(shop, 651).Status });
		}

		[Fact]
		public void CoreCompleteUpdateReschedulesTheShopWhenItsDateHasComeAndSetsTheNextOne()
		{
			var shop = ServiceJobs.AddShop(server, "Complete");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Execute("DELETE FROM tArtikel");
				unicorn.Insert(new UArtikel { ShopId = shop.Id, Type = "Artikel", WawiArtId = 661, Action = ActionValue.None, Status = StatusValue.Synced });
				var settings = ShopSettings.Load(unicorn, shop);
				settings.CompleteUpdateIntervall = ShopSettings.CompleteUpdateIntervallEnum.Weekly;
				// An hour in the past makes the weekly update due; afterwards the saved
				// NextCompleteUpdate has to lie in the future.
				settings.NextCompleteUpdate = DateTime.Now.AddHours(-1);
				ShopSettings.Save(unicorn, shop, settings, "test");
			});

			ServiceJobs.Call(Core(), "CompleteUpdate");

			Assert.Equal(StatusValue.Created, Row(shop, 661).Status);
			DatabaseConnector.DoWithUnicorn(unicorn => Assert.True(ShopSettings.Load(unicorn, shop).NextCompleteUpdate > DateTime.Now));
		}

		/// <summary>
		/// Sets both run flags and ThreadCount in the saved settings; the finally block of the
		/// worker case calls it again with the default 4.
		/// </summary>
		private static void Allow(bool allowed, long threads = 4) => DatabaseConnector.DoWithUnicorn(unicorn =>
		{
			var settings = SettingsConnector.LoadSettings(unicorn);
			settings.CoreAllowedToRun = settings.OtherServicesAllowedToRun = allowed;
			settings.ThreadCount = threads;
			SettingsConnector.SaveSettings(unicorn, "test", settings, true);
		});

		[Fact]
		public void DeletionModifyWorkerSetsTheSyncWorkersToTheThreadCountAndStopsWhenServicesMayNotRun()
		{
			// Services may not run and three threads are allowed, so ModifyWorker is expected to
			// set the worker count to 3 and then raise stop.
			Allow(false, 3);
			var service = Deletion("{}");
			var executor = new TaskExecutor("ExecutorQuickPrio", 1);
			// The list is static on the service type, so this executor is cleared out of it in
			// finally to keep it away from later cases.
			var sync = (List<TaskExecutor>)ServiceJobs.Get(typeof(DeletionService.DeletionService), "syncExecutors");
			sync.Add(executor);
			executor.StartUp();
			try
			{
				ServiceJobs.Start(service, "ModifyWorker");
				Assert.True(ServiceJobs.Wait(() => (bool)ServiceJobs.Get(service, "stop")));
				Assert.Equal(3, ServiceJobs.Get(executor, "workerCount"));
			}
			finally
			{
				service.TestStop();
				executor.Shutdown();
				sync.Clear();
				ServiceJobs.Set(typeof(DeletionService.DeletionService), "coreAllowedToRun", true);
				Allow(true);
			}
		}

		[Fact]
		public void CoreClearUTaskEmptiesTheTaskTableOnItsTimer()
		{
			Func<int> tasks = () => DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Select<UTask>().WithoutCache().Execute().Count);
			// Adding a TaskDetectGhosts task through a never-started executor leaves a tTask row,
			// which gives ClearUTask something to empty.
			DatabaseConnector.DoWithUnicorn(unicorn => new TaskExecutor("ExecutorParallel", 1).AddTask(unicorn, new Draderel.Scheduler.Tasks.TaskDetectGhosts()));
			Assert.NotEqual(0, tasks());
			var core = new CoreService();
			var timers = (List<System.Timers.Timer>)ServiceJobs.Get(core, "timers");
			try
			{
				ServiceJobs.Start(core, "ClearUTask");
				// The job's hourly timer, made to fire at once.
				Assert.True(ServiceJobs.Wait(() => timers.Count == 1));
				timers[0].Interval = 100;
				Assert.True(ServiceJobs.Wait(() => tasks() == 0));
			}
			finally
			{
				core.TestStop();
			}
		}
	}
}
