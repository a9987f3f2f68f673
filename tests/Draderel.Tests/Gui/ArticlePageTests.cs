using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Core.Service;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Tests.Database;
using Draderel.Tests.Scheduler;
using Draderel.Tests.Services;
using Xunit;

namespace Draderel.Tests.Gui
{
	/// <summary>
	/// The article page of the main window behind a passed licence check (as FormMainTests sets it up), one job a test.
	/// </summary>
	[Collection("SqlServer")]
	public class ArticlePageTests
	{
		private readonly SqlServerFixture server;

		public ArticlePageTests(SqlServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void ActiveToggleSavesAndReschedulesTheArticle()
		{
			OnArticlePage((form, shop, hammer) =>
			{
				StaGui.Click(StaGui.Field<BarCheckItem>(form, "bciArticleActive"));
				StaGui.WaitFor(() => Saved(shop, hammer, "Aktiv") == "true");
				Assert.Equal(ActionValue.BestandActiv, Row(shop, hammer).Action);
				// Unticking it takes the user's choice back (the Wawi and the filters decide again).
				StaGui.Click(StaGui.Field<BarCheckItem>(form, "bciArticleActive"));
				StaGui.WaitFor(() => Saved(shop, hammer, "Aktiv") == null);
				StaGui.Click(StaGui.Field<BarCheckItem>(form, "bciArticleActive"));
				// Inactive takes it back from active: the user's choice is "inactive", the active box unchecked.
				StaGui.Click(StaGui.Field<BarCheckItem>(form, "bciArticleInactive"));
				StaGui.WaitFor(() => Saved(shop, hammer, "Aktiv") == "false");
				Assert.False(StaGui.Field<BarCheckItem>(form, "bciArticleActive").Checked);
				Assert.Equal(ActionValue.FullSync, Row(shop, hammer).Action);
				// With both rows selected the toggle works on each article of the selection.
				var zange = shop.Articles.Single(a => a.Name == "Zange");
				form.GetType().GetProperty("CurrentArticleList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, new List<Artikel> { hammer, zange });
				StaGui.Click(StaGui.Field<BarCheckItem>(form, "bciArticleActive"));
				StaGui.WaitFor(() => Saved(shop, hammer, "Aktiv") == "true" && Saved(shop, zange, "Aktiv") == "true");
			});
		}

		[Fact]
		public void ForcedStateTogglesStandOnTheArticlePage()
		{
			OnArticlePage((form, shop, hammer) =>
			{
				// Hammer (Wawi article 11) on a Wish shop, uploaded by the core's lazy add.
				DatabaseConnector.DoWithUnicorn(unicorn =>
				{
					var settings = ShopSettings.Load(unicorn, shop.UnicornShop);
					settings.Access = new WishAccess { MerchantId = "m-sync" };
					settings.ShopAktiv = settings.SyncArtikel = true;
					ShopSettings.Save(unicorn, shop.UnicornShop, settings, "test");
					UArtikel.CheckAction(unicorn, shop.UnicornShop, hammer, false, ActionValue.Add, false, false, true, null, "test", true);
				});
				new ArticleSyncTests(server).WawiArtikel(11, "Hammer", 20m, 5);
				CoreSync(shop, hammer, "Add");
				Assert.Equal("True", ArticleSyncTests.Product("SYNC-11").Value<string>("enabled"));
				// The ribbon's page the article view selects, as it shows it: its details group has both toggles.
				var page = StaGui.Descendants(StaGui.Field<Control>(form, "ribbonControl1")).OfType<TabControl>().Single().SelectedTab;
				Assert.Same(StaGui.Field<DevExpress.XtraBars.Ribbon.RibbonPage>(form, "rbpArticle"), page.Tag);
				var boxes = StaGui.Descendants(page).OfType<CheckBox>().Where(b => b.Visible && b.Enabled).ToDictionary(b => b.Text);
				Assert.Contains(LanguageModel.GetText("txtArticleEverytimeActive"), boxes.Keys);
				typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(boxes[LanguageModel.GetText("txtArticleEverytimeInactive")], new object[] { EventArgs.Empty });
				StaGui.WaitFor(() => Saved(shop, hammer, "Aktiv") == "false");
				// The core's lazy mod takes what the click planned and plans the removal, which the deletion service's
				// sync carries out: the article leaves the marketplace.
				CoreSync(shop, hammer, "Mod");
				Assert.Equal(ActionValue.Delete, Row(shop, hammer).Action);
				ServiceJobTests.Run(ServiceJobTests.Deletion("{\"QuickPrioIntervall\":500}"), "Del", "executorQuickPrio",
					() => ArticleSyncTests.Product("SYNC-11").Value<string>("enabled") == "False");
			}, Marketplaces.Wish);
		}

		// The core's lazy add or mod of the shop as its timer starts them, behind a passed licence check, for the
		// part of the ids (of 21 before the core counted the shop's articles) that holds the article; run to the end.
		private static void CoreSync(Shop shop, Artikel article, string lazy)
		{
			var executors = new[] { "Serial", "Parallel" }.Select(e => ServiceJobs.Executor(typeof(CoreService), "executor" + (lazy == "Add" ? "Add" : "Set") + e)).ToList();
			var jobs = ServiceJobs.CoreJobs(new CoreService { LicenceActive = true });
			DatabaseConnector.DoWithUnicorn(unicorn => ServiceJobs.Call(jobs, "Lazy" + lazy + "Shop", (int)(article.WawiId % 21), unicorn, shop.UnicornShop, SettingsConnector.LoadSettings(unicorn, shop.UnicornShop)));
			ServiceJobs.Call(jobs, "RunLazy" + lazy, new object[] { null });
			executors.ForEach(ServiceJobs.Drain);
		}

		[Fact]
		public void UpdateAllReschedulesEveryArticleOfTheShop()
		{
			OnArticlePage((form, shop, hammer) =>
			{
				DatabaseConnector.DoWithUnicorn(unicorn =>
				{
					foreach (var article in shop.Articles)
						UArtikel.Success(unicorn, shop.UnicornShop, article, "hash", ActionValue.Update, true, "test");
				});
				StaGui.Click(StaGui.Field<BarItem>(form, "bbiUpdateAllArticle"));
				Assert.All(shop.Articles, a => Assert.Equal((ActionValue.FullSync, StatusValue.Created), (Row(shop, a).Action, Row(shop, a).Status)));
			});
		}

		[Fact]
		public void DetailsDialogSavesTheMaximumAmount()
		{
			OnArticlePage((form, shop, hammer) =>
			{
				StaGui.OnDialog<FormArticleDetails>(details =>
				{
					Assert.Contains("Hammer", StaGui.Field<Label>(details, "lblArtikelName").Text);
					StaGui.Field<DevExpress.XtraEditors.CheckEdit>(details, "cheMaxAmount").Checked = true;
					StaGui.Field<DevExpress.XtraEditors.TextEdit>(details, "txtMaxAmount").Text = "5";
					StaGui.Field<DevExpress.XtraEditors.SimpleButton>(details, "btnClose").PerformClick();
				});
				// A double-click on the selected row opens the details.
				StaGui.Call(form, "gdvArticles_DoubleClick", form, EventArgs.Empty);
				StaGui.WaitFor(() => Saved(shop, hammer, "MaxMenge") == "5");
			});
		}

		[Fact]
		public void ActivatedTemplateIsTheOnlyActiveOneAndArticlesAreUpdated()
		{
			OnArticlePage((form, shop, hammer) =>
			{
				DatabaseConnector.DoWithUnicorn(unicorn =>
				{
					unicorn.Execute("DELETE FROM tTemplate");
					UTemplate.Save(unicorn, shop.UnicornShop, new Template { Name = "Alt", Code = "<p>alt</p>", Active = true });
					UTemplate.Save(unicorn, shop.UnicornShop, new Template { Name = "Neu", Code = "<p>neu</p>" });
					UArtikel.Success(unicorn, shop.UnicornShop, hammer, "hash", ActionValue.Update, true, "test");
				});
				// What the ribbon's template button opens (for a marketplace with templates).
				using (var templates = new FormTemplate(shop))
				{
					templates.Show();
					var grid = StaGui.Field<DataGridView>(templates, "dataGridView1");
					var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "Neu").Index;
					StaGui.Call(templates, "dataGridView1_CellContentClick", grid, new DataGridViewCellEventArgs(0, row));
				}
				StaGui.WaitFor(() => DatabaseConnector.DoWithUnicorn(u => UTemplate.GetTemplate(u, shop.UnicornShop))?.Name == "Neu");
				Assert.Equal(new[] { "Neu" }, DatabaseConnector.DoWithUnicorn(u => UTemplate.GetTemplates(u, shop.UnicornShop)).Where(t => t.Active).Select(t => t.Name));
				Assert.Equal(StatusValue.Created, Row(shop, hammer).Status);
			});
		}

		[Fact]
		public void PriceFilterIsSavedAndDeactivatesDearArticlesInTheGrid()
		{
			OnArticlePage((form, shop, hammer) =>
			{
				DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Execute("DELETE FROM tFilterArtikel"));
				shop.ArticleFilter.Clear();
				hammer.Preis = 5;
				var zange = shop.Articles.Single(a => a.Name == "Zange");
				zange.Preis = 50;
				// A rule "deactivate articles over 20", added in its dialog and saved; then what the ribbon's
				// rule button does after the dialog (it opened it until mid-2020).
				StaGui.OnDialog<FormArtikelfilterHinzufuegen>(add =>
				{
					StaGui.Field<DevExpress.XtraEditors.ComboBoxEdit>(add, "cbxTyp").SelectedIndex = 2;
					StaGui.Field<DevExpress.XtraEditors.ComboBoxEdit>(add, "cbxAction").SelectedIndex = 1;
					StaGui.Field<DevExpress.XtraEditors.ComboBoxEdit>(add, "cbxOption1").Text = LanguageModel.GetText("txtÜber");
					StaGui.Field<DevExpress.XtraEditors.TextEdit>(add, "txtOption2").Text = "20";
					StaGui.Call(add, "btnAdd_Click", add, EventArgs.Empty);
				});
				using (var filter = new FormArticleFilter(shop))
				{
					filter.Show();
					StaGui.Call(filter, "btnAdd_Click", filter, EventArgs.Empty);
					StaGui.Call(filter, "btnSafe_Click", filter, EventArgs.Empty);
				}
				StaGui.WaitFor(() => DatabaseConnector.DoWithUnicorn(u => UFilterArtikel.Get(u, shop.UnicornShop)).Count == 1);
				var saved = DatabaseConnector.DoWithUnicorn(u => UFilterArtikel.Get(u, shop.UnicornShop)).Single();
				Assert.Equal((3, Filter.FilterAction.Deactivate, "over", 20d), (saved.Type, saved.Action, saved.Options["OverUnder"].ToString(), Convert.ToDouble(saved.Options["Price"])));
				StaGui.Call(form, "RefreshArticleFilter", shop);
				var view = StaGui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gdvArticles");
				var active = Enumerable.Range(0, view.DataRowCount).ToDictionary(i => view.GetRowCellDisplayText(i, "Name"), i => view.GetRowCellValue(i, "Aktiv"));
				Assert.Equal((true, false), ((bool)active["Hammer"], (bool)active["Zange"]));
			});
		}

		private static UArtikel Row(Shop shop, Artikel article) => DatabaseConnector.DoWithUnicorn(u => UArtikel.GetFromWawiId(u, shop.UnicornShop, article));

		// An article setting as stored in the unicorn database.
		private static string Saved(Shop shop, Artikel article, string key) =>
			DatabaseConnector.DoWithUnicorn(u => UEinstellungenArtikel.GetMappings(u, shop.UnicornShop, article)).Values.SelectMany(g => g).FirstOrDefault(s => s.Key == key).Value;

		// The main window on a dummy shop's article page with two articles, "Hammer" selected.
		private void OnArticlePage(Action<FormMain, Shop, Artikel> job, Marketplaces marketplace = Marketplaces.Dummy)
		{
			new FormMainTests(server).SaveShop(marketplace);
			DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Execute("DELETE FROM tArtikel; DELETE FROM tEinstellungenArtikel"));
			StaGui.Run(() =>
			{
				DataModel.LoadShops();
				var shop = DataModel.Markets.Single(m => m.MarketplaceName == marketplace).Shops.Single();
				var hammer = new Artikel { WawiId = 11, ArtikelNummer = "H-11", Name = "Hammer" };
				shop.ArticlesDistinctAdd(hammer);
				shop.ArticlesDistinctAdd(new Artikel { WawiId = 12, ArtikelNummer = "Z-12", Name = "Zange" });
				using (var form = new FormMain())
				{
					form.Show();
					StaGui.Call(form, "SetCurrentShop", shop);
					StaGui.Call(form, "ChangeView", Enum.Parse(form.GetType().GetNestedType("View", BindingFlags.NonPublic), "ShopArticles"), true);
					Application.DoEvents();
					form.GetType().GetProperty("CurrentArticle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, hammer);
					job(form, shop, hammer);
				}
			});
		}
	}
}
