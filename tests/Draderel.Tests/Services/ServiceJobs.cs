using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Scheduler.Executor;
using Draderel.Tests.Database;

namespace Draderel.Tests.Services
{
	/// <summary>
	/// What the service tests share: an active, syncing shop on the stand-in, a parameters.json
	/// beside the services while one is constructed, and reaching the services' private job members.
	/// </summary>
	internal static class ServiceJobs
	{
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static JTLAccess Wawi(SqlServerFixture server) => new JTLAccess { Instance = server.Instance, User = "sa", Password = SqlServerFixture.Password, Database = "eazybusiness" };

		public static UShop AddShop(SqlServerFixture server, string name, long wawiShop = 0)
		{
			var shop = new UShop { Marketplace = Marketplaces.Dummy, Name = name };
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Truncate<UShop>().Execute();
				unicorn.Insert(shop);
				var settings = ShopSettings.Load(unicorn, shop);
				settings.JtlAccess = Wawi(server);
				settings.ShopInsteadOfTrigger = wawiShop;
				settings.ShopAktiv = true;
				settings.SyncArtikel = true;
				ShopSettings.Save(unicorn, shop, settings, "test");
			});
			return shop;
		}

		public static T Create<T>(string parameters) where T : new()
		{
			var path = Path.Combine(Path.GetDirectoryName(typeof(T).Assembly.Location), "parameters.json");
			File.WriteAllText(path, parameters);
			try
			{
				return new T();
			}
			finally
			{
				File.Delete(path);
			}
		}

		/// <summary>An executor in the service's field, started as DoWork leaves it.</summary>
		public static TaskExecutor Executor(object service, string field, bool start = true)
		{
			var executor = new TaskExecutor(field, 1);
			if (start)
				executor.StartUp();
			Set(service, field, executor);
			return executor;
		}

		/// <summary>Lets the executor finish its tasks before it is shut down, so no task is cut off mid-query.</summary>
		public static void Drain(TaskExecutor executor)
		{
			if (executor == null)
				return;
			Wait(() => executor.QueuedCount + executor.RunningCount == 0 || (bool)Get(executor, "shutdown"));
			executor.Shutdown();
		}

		/// <summary>Builds and starts a job's thread as DoWork does.</summary>
		public static void Start(object service, string job)
		{
			Call(service, "GenerateThread" + job);
			((Thread)Get(service, "thread" + job)).Start();
		}

		/// <summary>The core's timer jobs (its nested class k) on the given core.</summary>
		public static object CoreJobs(Draderel.Core.Service.CoreService core)
		{
			var jobs = Activator.CreateInstance(typeof(Draderel.Core.Service.CoreService).GetNestedType("k", BindingFlags.NonPublic), true);
			Set(jobs, "lb", core);
			return jobs;
		}

		public static object Get(object target, string name) => Field(target, name).GetValue(target as Type == null ? target : null);

		public static void Set(object target, string name, object value) => Field(target, name).SetValue(target as Type == null ? target : null, value);

		public static object Call(object target, string name, params object[] args) => (target as Type ?? target.GetType()).GetMethod(name, Any).Invoke(target as Type == null ? target : null, args);

		private static FieldInfo Field(object target, string name) => (target as Type ?? target.GetType()).GetField(name, Any);

		public static bool Wait(Func<bool> done, int seconds = 20)
		{
			for (int i = 0; i < seconds * 10; i++, Thread.Sleep(100))
				if (done())
					return true;
			return false;
		}
	}
}
