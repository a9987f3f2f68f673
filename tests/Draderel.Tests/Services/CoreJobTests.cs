using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Draderel.BackupManager;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Core.Service;
using Draderel.Forms;
using Draderel.Tests.Gui;
using Draderel.Tests.Database;
using Draderel.Utils;
using Xunit;

namespace Draderel.Tests.Services
{
	/// <summary>
	/// The core's backup and database jobs against the stand-ins, begun where the licence check has passed.
	/// </summary>
	[Collection("SqlServer")]
	public class CoreJobTests
	{
		private readonly SqlServerFixture server;

		public CoreJobTests(SqlServerFixture server)
		{
			this.server = server;
		}

		/// <summary>A due backup as the core queues it with an active licence; returns the name of a shop the database holds.</summary>
		private string Backup(Action<ApplicationSettings> location)
		{
			var shop = ServiceJobs.AddShop(server, "Backup" + Guid.NewGuid().ToString("N"));
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var settings = SettingsConnector.LoadSettings(unicorn);
				settings.AutoBackupAktiv = true;
				settings.LastAutoBackup = DateTime.Now.AddDays(-10);
				location(settings);
				SettingsConnector.SaveSettings(unicorn, "test", settings, true);
			});
			var executor = ServiceJobs.Executor(typeof(CoreService), "executorParallel");
			ServiceJobs.Call(ServiceJobs.CoreJobs(new CoreService { LicenceActive = true }), "CheckBackup");
			ServiceJobs.Drain(executor);
			DatabaseConnector.DoWithUnicorn(unicorn => Assert.True(SettingsConnector.LoadSettings(unicorn).LastAutoBackup > DateTime.Now.AddMinutes(-1)));
			return shop.Name;
		}

		[Fact]
		public void ADueBackupWritesTheProgramDatabaseIntoTheLocalBackupPath()
		{
			var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
			var shop = Backup(s =>
			{
				s.AutoBackupLocation = ApplicationSettings.AutoBackupLocations.Lokal;
				s.AutoBackupPath = dir;
			});
			Zip.ExtractZipFile(Directory.GetFiles(dir, "*.zip").Single(), null, dir);
			Assert.Contains(shop, File.ReadAllText(Directory.GetFiles(dir, "*.bak").Single()));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void AnFtpBackupIsUploadedToTheFtpServerOfTheSettings()
		{
			var shop = Backup(s =>
			{
				s.AutoBackupLocation = ApplicationSettings.AutoBackupLocations.FTP;
				s.FtpBackupUrl = "localhost";
				s.FtpBackupPort = 2121;
				s.FtpBackupUser = "backup";
				s.FtpBackupPass = "pw-backup";
				s.FtpBackupUsePassiv = true;
			});
			var file = DatabaseConnector.DoWithUnicorn(unicorn => Manager.GetList(unicorn)).Single();
			string content = null;
			Ftp.DownloadSingleFile("localhost", "backup", "pw-backup", 2121, true, file, "", stream =>
			{
				// The backup's .bak, packed in its zip.
				var zip = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(stream);
				zip.GetNextEntry();
				content = new StreamReader(zip).ReadToEnd();
			});
			Assert.Contains(shop, content);
		}

		[Fact]
		public void AnFtpBackupTheServerRefusesFails()
		{
			ServiceJobs.AddShop(server, "Refused");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var settings = SettingsConnector.LoadSettings(unicorn);
				settings.AutoBackupLocation = ApplicationSettings.AutoBackupLocations.FTP;
				settings.FtpBackupUrl = "localhost";
				settings.FtpBackupPort = 2121;
				settings.FtpBackupUser = "backup";
				settings.FtpBackupPass = "falsch";
				settings.FtpBackupUsePassiv = true;
				SettingsConnector.SaveSettings(unicorn, "test", settings, true);
				Assert.ThrowsAny<Exception>(() => Manager.Backup(unicorn));
			});
		}

		[Fact]
		public void TheBackupFormListsTheFtpBackupsAndRestoresTheChosenOne()
		{
			// Two backups to FTP as the manager takes them, the shop of the newer one deleted after it.
			ServiceJobs.AddShop(server, "Older");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var settings = SettingsConnector.LoadSettings(unicorn);
				settings.AutoBackupLocation = ApplicationSettings.AutoBackupLocations.FTP;
				settings.FtpBackupUrl = "localhost";
				settings.FtpBackupPort = 2121;
				settings.FtpBackupUser = "restore";
				settings.FtpBackupPass = "pw-restore";
				SettingsConnector.SaveSettings(unicorn, "test", settings, true);
				Manager.Backup(unicorn);
			});
			// Backups are named by the second.
			Thread.Sleep(1100);
			var shop = ServiceJobs.AddShop(server, "Newer");
			DatabaseConnector.DoWithUnicorn(unicorn => Manager.Backup(unicorn));
			DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Truncate<UShop>().Execute());
			// The restore runs on the master database with the login the installation keeps.
			new RegistryMasterLogin(true) { Instance = server.Instance, Password = SqlServerFixture.Password };
			StaGui.Run(() =>
			{
				// As FormMain's bbiBackup_ItemClick opens it; its FTP list is loaded since FTP is the destination.
				using (var form = new FormBackup())
				{
					form.Show();
					var list = StaGui.Field<DataGridView>(form, "dgvFTPBackups");
					StaGui.WaitFor(() => list.Rows.Count == 2 && StaGui.Field<DevExpress.XtraEditors.MarqueeProgressBarControl>(form, "pbFTPBackups").Properties.Stopped);
					// The newest first: chosen, downloaded (its window left to close itself), checked and restored.
					StaGui.Call(form, "dgvFTPBackups_CellContentClick", list, new DataGridViewCellEventArgs(1, 0));
					StaGui.Answer = d => d is FormBackupFTPDownload;
					StaGui.Field<DevExpress.XtraEditors.SimpleButton>(form, "btnRestore").PerformClick();
					Assert.Contains(StaGui.Dialogs, d => d.Contains("txtBackupWirdGestartet"));
				}
			});
			Assert.True(ServiceJobs.Wait(() => DatabaseConnector.DoWithUnicorn(unicorn => unicorn.ExecuteWithReturnValueString("SELECT cName FROM tShop")) == shop.Name));
		}

		[Fact]
		public void ALocalBackupTakenInTheBackupFormIsListedAndPassesTheCheck()
		{
			new RegistryMasterLogin(true) { Instance = server.Instance, Password = SqlServerFixture.Password };
			StaGui.Run(() =>
			{
				using (var form = new FormBackup())
				{
					form.Show();
					// Taken now into the backup folder its folder dialog offers.
					StaGui.Field<DevExpress.XtraEditors.SimpleButton>(form, "btnCreateNow").PerformClick();
					var backup = Path.GetFileName(Directory.GetFiles(UnicornEnvironment.BackupFolder).Max());
					Assert.Contains(StaGui.Dialogs, d => d.Contains("txtBackupErfolgreich") && d.Contains(backup));
					// The restore's file dialog lists it and it is chosen there.
					StaGui.Answer = d =>
					{
						var item = StaGui.Descendants(d).OfType<ListView>().SingleOrDefault()?.Items.Cast<ListViewItem>().SingleOrDefault(i => i.Text == backup);
						if (item == null)
							return false;
						item.Selected = true;
						((Button)d.AcceptButton).PerformClick();
						return true;
					};
					StaGui.Call(form, "btnRestoreLocalPath_Click", null, null);
					// The check btnRestore makes first (the restore itself ends the program: Application.Exit).
					Assert.True((bool)StaGui.Call(form, "CheckBackup", StaGui.Field<string>(form, "restorePath")));
				}
			});
		}

		[Fact]
		public void OptimizeDatabaseUpdatesTheStatisticsOfTheProgramDatabase()
		{
			ServiceJobs.AddShop(server, "Optimize");
			string Scalar(string sql) => DatabaseConnector.DoWithUnicorn(unicorn => unicorn.ExecuteWithReturnValueString(sql));
			DatabaseConnector.DoWithUnicorn(unicorn => ExceptionUtils.DoCatched(() => unicorn.Execute("DROP TABLE sqlite_stat1")));
			var core = new CoreService();
			ServiceJobs.Start(core, "OptimizeDatabase");
			var timers = (List<System.Timers.Timer>)ServiceJobs.Get(core, "timers");
			Assert.True(ServiceJobs.Wait(() => timers.Count == 1));
			// The daily timer made due now.
			timers[0].Interval = 100;
			try
			{
				// The stand-in keeps the statistics where SQLite's ANALYZE puts them.
				Assert.True(ServiceJobs.Wait(() => Scalar("SELECT COUNT(*) FROM sqlite_master WHERE name = 'sqlite_stat1'") == "1"));
				Assert.NotEqual("0", Scalar("SELECT COUNT(*) FROM sqlite_stat1 WHERE tbl = 'tShop'"));
			}
			finally
			{
				timers[0].Dispose();
			}
		}
	}
}
