using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Data;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Gui
{
	/// <summary>
	/// The main window as the program builds it after a passed licence check: shops loaded from the unicorn
	/// database, then new FormMain(); needs an X display (Xvfb).
	/// </summary>
	[Collection("SqlServer")]
	public class FormMainTests
	{
		private readonly SqlServerFixture server;

		public FormMainTests(SqlServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void SavedShopStandsInTheNavigationTree()
		{
			var shop = SaveShop();
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				using (var form = new FormMain())
				{
					form.Show();
					Application.DoEvents();
					var navBar = StaGui.Field<NavBarControl>(form, "nbcMarketplaces");
					// Loaded from the unicorn database into its market, ...
					Assert.Equal(shop.Id, Assert.Single(DataModel.Markets.Single(m => m.MarketplaceName == Marketplaces.Dummy).Shops).Id);
					// ... but the tree lists only the marketplaces of an active licence, and the licence server (its
					// stand-in) refuses every key: the shop is named as not released and stays out of the tree.
					Assert.Empty(navBar.Items);
					Assert.Contains(StaGui.Dialogs, d => d.Contains("Werkstatt") && d.Contains("nicht freigegeben"));
					// Behind the check: a licence for every marketplace (what Lic.GetMarketplace gives then) lists the shop.
					form.GetType().GetField("allowedMarketplaces", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, Marketplaces.Undefined);
					form.ShowMarketHierarchy();
					Assert.Equal("Werkstatt", Assert.Single(navBar.Items.Cast<NavBarItem>()).Caption);
					StaGui.Screenshot("main");
					// Not closed: closing the main window ends the program (its exit countdown); disposed only.
				}
			});
		}

		[Fact]
		public void ArticleGridAndSettingsShowTheCurrentShop()
		{
			SaveShop();
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				var shop = DataModel.Markets.Single(m => m.MarketplaceName == Marketplaces.Dummy).Shops.Single();
				var hammer = new Draderel.Common.Artikel { WawiId = 11, ArtikelNummer = "H-11", Name = "Hammer" };
				shop.ArticlesDistinctAdd(hammer);
				shop.ArticlesDistinctAdd(new Draderel.Common.Artikel { WawiId = 12, ArtikelNummer = "Z-12", Name = "Zange" });
				using (var form = new FormMain())
				{
					form.Show();
					Application.DoEvents();
					// What picking the shop in the tree does first, then the article page's view.
					StaGui.Call(form, "SetCurrentShop", shop);
					var views = form.GetType().GetNestedType("View", BindingFlags.NonPublic);
					StaGui.Call(form, "ChangeView", Enum.Parse(views, "ShopArticles"), true);
					Application.DoEvents();
					var view = StaGui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gdvArticles");
					Assert.Equal(2, view.DataRowCount);
					var names = Enumerable.Range(0, 2).Select(i => view.GetRowCellDisplayText(i, "Name")).ToList();
					Assert.Contains("Hammer", names);
					var table = StaGui.Descendants(StaGui.Field<Control>(form, "gdcArticle")).OfType<DataGridView>().Single();
					var row = names.IndexOf("Hammer");
					typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
						.Invoke(table, new object[] { new DataGridViewCellMouseEventArgs(1, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
					Assert.Same(hammer, form.GetType().GetProperty("CurrentArticle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
					StaGui.Screenshot("articles");
					// The shop page's settings view on the same shop.
					StaGui.Call(form, "ChangeView", Enum.Parse(views, "ShopSettings"), true);
					Application.DoEvents();
					var settings = StaGui.Field<Control>(form, "panelShopSettings");
					Assert.True(settings.Visible);
					Assert.Contains(StaGui.Descendants(settings).OfType<TextBox>(), t => t.Visible && t.Text == "Werkstatt");
					StaGui.Screenshot("settings");
					// Not closed: closing the main window ends the program (its exit countdown); disposed only.
				}
			});
		}

		[Fact]
		public void LastPageButtonShowsTheLastFullPage()
		{
			SaveShop();
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				var shop = DataModel.Markets.Single(m => m.MarketplaceName == Marketplaces.Dummy).Shops.Single();
				// Two full pages of 50.
				for (var i = 1; i <= 100; i++)
					shop.ArticlesDistinctAdd(new Draderel.Common.Artikel { WawiId = i, ArtikelNummer = "A-" + i, Name = "Artikel " + i });
				using (var form = new FormMain())
				{
					form.Show();
					StaGui.Call(form, "SetCurrentShop", shop);
					StaGui.View(form, "ShopArticles");
					StaGui.Call(form, "btnLastArticle_Click", null, EventArgs.Empty);
					Application.DoEvents();
					var view = StaGui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gdvArticles");
					Assert.Equal(50, view.DataRowCount);
					Assert.Contains(shop.Articles.Last().Name, Enumerable.Range(0, 50).Select(i => view.GetRowCellDisplayText(i, "Name")));
				}
			});
		}

		[Fact]
		public void ReactivatedShopIsNoLongerStruckOutInTheTree()
		{
			SaveShop();
			ShopPageTests.OnShop((form, shop) =>
			{
				var item = StaGui.Field<NavBarControl>(form, "nbcMarketplaces").Items.Cast<NavBarItem>().Single();
				shop.Settings.ShopAktiv = false;
				form.ShowMarketHierarchy();
				Assert.True(item.Appearance.Font.Strikeout);
				// Switched on again: drawn as an active shop.
				shop.Settings.ShopAktiv = true;
				form.ShowMarketHierarchy();
				Assert.False(item.Appearance.Font.Strikeout);
			});
		}

		[Fact]
		public void DatabaseDialogListsTheLoginOfEachShop()
		{
			var saved = SaveShop();
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				using (var form = new FormMain())
				{
					form.Show();
					StaGui.Click(StaGui.Field<DevExpress.XtraBars.BarItem>(form, "bbiDatenbank"));
					using (var dialog = Application.OpenForms.OfType<Draderel.Forms.FormDatabase>().Single())
					{
						// The program's own database and the shop's Wawi.
						var rows = StaGui.Descendants(dialog).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>();
						Assert.Contains(rows, r => Equals(r.Cells[0].Value, -1));
						Assert.Contains(rows, r => Equals(r.Cells[2].Value, "Werkstatt"));
						// The shop's server is given as host and port ("127.0.0.1,14330"), without an instance.
						var login = StaGui.Field<Dictionary<int, Draderel.Forms.DatabaseLogin>>(dialog, "_databaseLogins")[(int)saved.Id];
						var parts = server.Instance.Split(',');
						Assert.Equal(new object[] { parts[0], int.Parse(parts[1]) }, new object[] { login.Host, login.Port });
					}
				}
			});
		}

		[Fact]
		public void NewShopWizardOpensOnTheSavedShop()
		{
			// A marketplace with access and settings panels (the dummy market has none).
			SaveShop(Marketplaces.Hood);
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				var shop = DataModel.Markets.Single(m => m.MarketplaceName == Marketplaces.Hood).Shops.Single();
				using (var form = new FormMain())
				using (var wizard = new Draderel.Forms.Wizard.WizardNewShop(form, shop))
				{
					form.Show();
					wizard.Show();
					Application.DoEvents();
					Assert.Equal("Werkstatt", StaGui.Field<Control>(wizard, "txtShopName").Text);
					// The Wawi access panel stands on its page, cleared for new access data.
					Assert.Single(StaGui.Field<Panel>(wizard, "wawiPanel").Controls.OfType<Draderel.Controls.JTLAccessPanel>());
					Assert.True(shop.EssentialSettingChanged);
					StaGui.Screenshot("wizard");
				}
			});
		}

		[Fact]
		public void NewShopWizardAddsAManoManoAndAWishShop()
		{
			SaveShop();
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				using (var form = new FormMain())
				{
					form.Show();
					form.GetType().GetField("allowedMarketplaces", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, Marketplaces.Undefined);
					foreach (var market in new[] { Marketplaces.ManoMano, Marketplaces.Wish })
					{
						Exception failure = null;
						// The wizard is modal: worked through once it is up; its own message boxes are answered with OK.
						StaGui.Answer = d => d is Draderel.Forms.Wizard.WizardNewShop wizard && wizard.BeginInvoke(new Action(() =>
						{
							try { Wizard(wizard); }
							catch (Exception e) { failure = e; wizard.Close(); }
						})) != null;
						// What choosing the marketplace in the new-marketplace wizard does.
						StaGui.Call(form, "NewMarket", market);
						if (failure != null)
							throw new Exception(market + " wizard failed", failure);
					}
					var listed = StaGui.Field<NavBarControl>(form, "nbcMarketplaces").Items.Cast<NavBarItem>().Select(i => (Shop)i.Tag).Where(s => s.Market.MarketplaceName != Marketplaces.Dummy).ToList();
					Assert.Equal(new[] { Marketplaces.ManoMano, Marketplaces.Wish }, listed.Select(s => s.Market.MarketplaceName).ToArray());
					// Not marked as having a wrong Wawi database.
					Assert.All(listed, s => Assert.False(s.WawiDbWrong));
				}
			}, 4); // each wizard first tries the default Wawi instance, which waits out the SQL client's connect timeout
			var saved = DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Select<UShop>().Execute().ToDictionary(s => s.Marketplace, s => ShopSettings.Load(unicorn, s)));
			foreach (var settings in new[] { saved[Marketplaces.ManoMano], saved[Marketplaces.Wish] })
			{
				Assert.True(settings.ShopAktiv);
				Assert.Equal(new object[] { server.Instance, "sa", "eazybusiness", 1L }, new object[] { settings.JtlAccess.Instance, settings.JtlAccess.User, settings.JtlAccess.Database, settings.JtlAccess.Company });
			}
			Assert.Equal("haendler", saved[Marketplaces.ManoMano].Access.To<ManoManoAccess>().Login);
			Assert.Equal("m-werkzeug", saved[Marketplaces.Wish].Access.To<WishAccess>().MerchantId);
			// The second new shop started from settings of its own, not from the first one's.
			Assert.Null(saved[Marketplaces.Wish].Access.To<ManoManoAccess>().Login);
		}

		// Next through the wizard's pages (those the marketplace does not need skip themselves), filling in what a user would.
		private void Wizard(Draderel.Forms.Wizard.WizardNewShop wizard)
		{
			var control = StaGui.Field<DevExpress.XtraWizard.WizardControl>(wizard, "wizardControl1");
			string page = null;
			while (page != "completionWizardPage1")
			{
				Assert.True(page != control.SelectedPage.Name, "stays on " + page + ": " + StaGui.Dialogs.LastOrDefault());
				page = control.SelectedPage.Name;
				if (page == "wpWawiZugang")
				{
					var wawi = StaGui.Field<Panel>(wizard, "wawiPanel").Controls.OfType<Draderel.Controls.JTLAccessPanel>().Single();
					StaGui.Field<TextBox>(wawi, "txtInstance").Text = server.Instance;
					StaGui.Field<TextBox>(wawi, "txtUser").Text = "sa";
					StaGui.Field<TextBox>(wawi, "txtPassword").Text = SqlServerFixture.Password;
					StaGui.Field<Button>(wawi, "btnCheck").PerformClick();
					// The server's Wawi databases to choose from; the firm is the Wawi's only one.
					var mandant = StaGui.Field<ComboBox>(wawi, "cbeMandant");
					Assert.True(mandant.Enabled);
					mandant.SelectedItem = "eazybusiness";
				}
				var access = page == "wpMarktplatzZugang" ? StaGui.Field<Panel>(wizard, "marketPanel").Controls[0] : null;
				if (access is Draderel.Controls.MarketAccess.ManoManoAccessPanel)
				{
					StaGui.Field<TextBox>(access, "txbUsername").Text = "haendler";
					StaGui.Field<TextBox>(access, "txbPassword").Text = "richtig";
					StaGui.Field<DevExpress.XtraEditors.SimpleButton>(access, "btnSafe").PerformClick();
				}
				else if (access != null)
				{
					// Wish's sign-in, the alternative method: the merchant id typed in, the token from the token service.
					StaGui.Answer = d =>
					{
						if (!(d is Draderel.Forms.MessageBoxUnicornWithInput))
							return false;
						StaGui.Field<TextBox>(d, "txtInput").Text = "m-werkzeug";
						d.DialogResult = DialogResult.OK;
						return true;
					};
					StaGui.Descendants(access).OfType<Button>().Single().PerformClick();
				}
				StaGui.Descendants(control).OfType<Button>().Single(b => b.Text == "&Next >" || b.Text == "&Finish").PerformClick();
			}
		}

		[Fact]
		public void CategoryTreeShowsTheActiveWawiCategories()
		{
			SaveShop(Marketplaces.Hood);
			DatabaseConnector.DoWith(wawi =>
			{
				wawi.Execute("DELETE FROM tKategorie; DELETE FROM tKategorieSprache");
				wawi.Execute("INSERT INTO tKategorie (kKategorie, kOberKategorie, nSort, cAktiv) VALUES (1, 0, 1, 'Y'), (2, 1, 2, 'Y'), (3, 1, 1, 'N'), (4, 1, 3, 'Y')");
				wawi.Execute("INSERT INTO tKategorieSprache (kKategorie, kSprache, cName) VALUES (1, 1, 'Werkzeug'), (2, 1, 'Hammer'), (3, 1, 'Alt'), (4, 1, 'Zange')");
				// The structure view, as the core service's update creates it in each Wawi.
				UpdateQueries.CheckWawi(new ApplicationSettings(), wawi);
			}, new MasterLogin { Instance = server.Instance, Password = SqlServerFixture.Password, Database = "eazybusiness" });
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				var shop = DataModel.Markets.Single(m => m.MarketplaceName == Marketplaces.Hood).Shops.Single();
				// Behind the licence check the program loads every active shop from its Wawi.
				DataModel.StartWawiLoading(shop);
				StaGui.WaitFor(() => shop.CategoriesLoaded);
				using (var form = new FormMain())
				{
					form.Show();
					StaGui.Call(form, "SetCurrentShop", shop);
					StaGui.Call(form, "ChangeView", Enum.Parse(form.GetType().GetNestedType("View", BindingFlags.NonPublic), "ShopCategories"), true);
					var tree = StaGui.Field<TreeView>(form, "trvCategory");
					var root = Assert.Single(tree.Nodes.Cast<TreeNode>());
					Assert.Equal("Werkzeug", root.Text);
					// Expanding loads the active subcategories in their order.
					root.Expand();
					StaGui.WaitFor(() => root.Nodes.Count == 2 && root.Nodes[1].Text != "");
					Assert.Equal(new[] { "Hammer", "Zange" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
					StaGui.Screenshot("categories");
				}
			});
		}

		[Fact]
		public void LogViewerShowsTheLinesOfTheFileLog()
		{
			SaveShop();
			// The file log keeps exceptions and worse.
			var line = "Viewer " + Guid.NewGuid().ToString("N");
			Draderel.Common.Logging.Log.Exception(line);
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				using (var form = new FormMain())
				{
					form.Show();
					StaGui.Click(StaGui.Field<DevExpress.XtraBars.BarItem>(form, "bbiLog"));
					using (var viewer = Application.OpenForms.OfType<Draderel.Forms.FormViewer>().Single())
						Assert.Contains(line, StaGui.Descendants(viewer).OfType<TextBox>().Single().Text);
				}
			});
		}

		[Fact]
		public void DeletedShopLeavesTheDatabaseAndTheModel()
		{
			var saved = SaveShop();
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				using (var form = new FormMain())
				{
					form.Show();
					form.DeleteShop(DataModel.Markets.Single(m => m.MarketplaceName == Marketplaces.Dummy).Shops.Single());
					Assert.Empty(DataModel.Markets);
				}
			});
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				Assert.Empty(unicorn.Select<UShop>().Execute());
				Assert.Empty(unicorn.Select<UEinstellungenShop>().Where(UEinstellungenShop.Columns.ShopId, saved.Id).Execute());
			});
		}

		[Fact]
		public void FreshStartWithoutLoginsOpensTheLoginForm()
		{
			// A fresh installation: no logins in its registry key (the fixture writes them back after).
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\telmevik software\unicorn 2\" + UnicornInstance.InstanceName);
			try
			{
				StaGui.Run(() =>
				{
					// The start ends the process after its first dialog (Environment.Exit): the test leaves it there.
					StaGui.Answer = dialog => { dialog.Dispose(); throw new OperationCanceledException(dialog.GetType().Name); };
					Assert.Equal(nameof(Draderel.Forms.FormDbRegistryAccess), Assert.Throws<OperationCanceledException>(() => Launcher.Main(new string[0])).Message);
				});
			}
			finally
			{
				new SqlServerFixture();
			}
		}

		internal UShop SaveShop(Marketplaces marketplace = Marketplaces.Dummy)
		{
			var shop = new UShop { Marketplace = marketplace, Name = "Werkstatt" };
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Truncate<UShop>().Execute();
				unicorn.Insert(shop);
				var settings = ShopSettings.Load(unicorn, shop);
				settings.JtlAccess = new JTLAccess { Instance = server.Instance, User = "sa", Password = SqlServerFixture.Password, Database = "eazybusiness" };
				ShopSettings.Save(unicorn, shop, settings, "test");
				// As Program.Main2 does before it loads the shops.
				unicorn.Execute("IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vEinstellungen') EXEC('CREATE VIEW draderel_vEinstellungen AS SELECT * FROM tEinstellungen WHERE cGroup IS NOT NULL AND cKey IS NOT NULL;');");
			});
			// The Wawi versions the program accepts, kept in the application settings of an installation.
			var appSettings = ApplicationSettings.Load();
			appSettings.MinWawiVersion = new Version(1, 5);
			appSettings.MaxWawiVersion = new Version(1, 6);
			ApplicationSettings.Save(appSettings, "test", true);
			// A fresh start: no markets loaded by an earlier test.
			DataModel.Markets.Clear();
			return shop;
		}
	}

	internal static class StaGui
	{
		public static readonly List<string> Dialogs = new List<string>();
		// Works the next modal dialog of type T (clicks its buttons); the closer closes it if the work left it open.
		public static void OnDialog<T>(Action<T> work) where T : Form => Answer = d => { if (!(d is T t)) return false; Answer = null; work(t); return !t.Visible; };

		// Set by a test: sees each modal dialog first and returns true when it answers it itself (once, and through
		// BeginInvoke when the answer opens dialogs of its own: Mono's timer does not tick inside its own handler).
		public static Func<Form, bool> Answer;

		public static void Run(Action job, int minutes = 2)
		{
			Dialogs.Clear();
			Answer = null;
			Exception failure = null;
			var thread = new Thread(() =>
			{
				// Mono's WindowsFormsSynchronizationContext posts (a BackgroundWorker's completion) to a control of the first
				// thread that made one, gone with an earlier test's thread: made this one's, as on the program's one UI thread.
				var invoker = new Control();
				invoker.CreateControl();
				typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, invoker);
				// The program's dialogs are modal: this closes them, writing their text to the test output.
				var closer = new System.Windows.Forms.Timer { Interval = 200 };
				var answered = new HashSet<Form>();
				closer.Tick += (s, e) =>
				{
					foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !answered.Contains(f)).ToList())
					{
						if (Answer != null && Answer(dialog))
						{
							answered.Add(dialog);
							continue;
						}
						Dialogs.Add(string.Join(" ", Descendants(dialog).Select(c => c.Text)));
						// Neither of the two buttons of a question (OK: open the customer centre, Cancel: delete the shop).
						dialog.DialogResult = dialog is Draderel.Forms.MessageBoxUnicornWithButtons ? DialogResult.Ignore : DialogResult.OK;
					}
				};
				closer.Start();
				try { job(); }
				catch (Exception e) { failure = e; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromMinutes(minutes)), "the form did not finish");
			if (failure != null)
				throw new Exception("form test failed", failure);
		}

		// For a manual look: DRADEREL_SCREENSHOT names a folder that gets the screen's X dump (xwd) as name.xwd.
		public static void Screenshot(string name)
		{
			var folder = Environment.GetEnvironmentVariable("DRADEREL_SCREENSHOT");
			if (string.IsNullOrEmpty(folder))
				return;
			var file = System.IO.Path.Combine(folder, name + ".xwd");
			for (var i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(50); }
			System.Diagnostics.Process.Start("xwd", "-root -silent -out " + file).WaitForExit();
		}

		public static void WaitFor(Func<bool> done)
		{
			for (var i = 0; i < 300 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); }
			Assert.True(done(), "waited 15 s");
		}

		public static void Click(DevExpress.XtraBars.BarItem item) => typeof(DevExpress.XtraBars.BarItem).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { null });
		public static void View(FormMain form, string view)
		{
			Call(form, "ChangeView", Enum.Parse(form.GetType().GetNestedType("View", BindingFlags.NonPublic), view), true);
			Application.DoEvents();
		}

		public static object Call(object form, string method, params object[] args) => form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

		public static IEnumerable<Control> Descendants(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

		public static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
	}
}
