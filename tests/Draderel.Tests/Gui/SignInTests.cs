using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Controls.MarketAccess;
using Draderel.Forms;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Gui
{
	/// <summary>
	/// The marketplace sign-ins of the shop's market access view, behind the licence check (as ShopPageTests), against
	/// the web stand-ins. The pages they open go to the tests' browser (.ci/test), which shows them in $DRADEREL_TEST_BROWSER.
	/// </summary>
	[Collection("SqlServer")]
	public class SignInTests : IDisposable
	{
		private readonly SqlServerFixture server;
		private readonly object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

		public SignInTests(SqlServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void EtsyTokenFormSignsInAndTheChosenShopOfTheAccountIsSaved()
		{
			var saved = new FormMainTests(server).SaveShop(Marketplaces.Etsy);
			ShopPageTests.OnShop((form, shop) =>
			{
				var panel = (EtsyAccessPanel)AccessPanel(form);
				Form login = null;
				StaGui.Answer = dialog =>
				{
					if (!(dialog is FormEtsyLoginNew))
						return false;
					login = dialog;
					dialog.BeginInvoke((Action)(() =>
					{
						StaGui.Field<Button>(dialog, "button1").PerformClick();
						// Signed in in the browser, which shows the code to copy into the form.
						StaGui.Field<TextBox>(dialog, "textBox1").Text = BrowserPage().Split(' ').Last();
						StaGui.Field<Button>(dialog, "button2").PerformClick();
						dialog.Close();
					}));
					return true;
				};
				StaGui.Field<SimpleButton>(panel, "btnCreateToken").PerformClick();
				// The panel leaves it undisposed, and its finalizer (Mono, X) stalls the unload of the tests' app domain.
				login.Dispose();
				Assert.True(panel.Success);
				// The shop chosen in the box as a user does, then the view left.
				var shops = StaGui.Descendants(StaGui.Field<ComboBoxEdit>(panel, "cbeShop")).OfType<ComboBox>().Single();
				shops.SelectedIndex = shops.Items.IndexOf("Werkzeugladen");
				StaGui.View(form, "DashboardRSS");
			});
			// Saved where the connector reads it (the shop's settings in the database).
			Assert.Equal("601", DatabaseConnector.DoWithUnicorn(unicorn => UEinstellungenShop.GetMappings(unicorn, saved, true))["Settings"]["EtsyShopId"]);
		}

		// Under Mono the first use of System.Web (the Etsy form's HttpUtility) puts its own configuration system in place,
		// which in xunit's app domain has none of the tests' app settings: each test here leaves the one it found.
		public void Dispose() => typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { configSystem });

		[Fact]
		public void WishSignInTakesTheMerchantIdAndGetsItsToken()
		{
			new FormMainTests(server).SaveShop(Marketplaces.Wish);
			ShopPageTests.OnShop((form, shop) =>
			{
				var panel = (WishAccessPanel)AccessPanel(form);
				// The choice of method is answered with neither button (the alternative method, in the system browser).
				StaGui.Answer = dialog =>
				{
					if (!(dialog is MessageBoxUnicornWithInput))
						return false;
					StaGui.Field<TextBox>(dialog, "txtInput").Text = "m-werkzeug";
					dialog.DialogResult = DialogResult.OK;
					return true;
				};
				StaGui.Descendants(panel).OfType<Button>().Single().PerformClick();
				Assert.True(panel.Success);
				var access = shop.Settings.Access.To<WishAccess>();
				Assert.Equal("m-werkzeug", access.MerchantId);
				Assert.Equal("u-werkzeug", access.MerchantUserId);
			});
		}

		[Fact]
		public void AllegroAccessCheckGetsATokenOnceTheDeviceIsConfirmed()
		{
			var saved = new FormMainTests(server).SaveShop(Marketplaces.Allegro);
			ShopPageTests.OnShop((form, shop) =>
			{
				var panel = (AllegroAccessPanel)AccessPanel(form);
				// The browser opens the confirmation page, where the seller confirms the device.
				StaGui.Field<SimpleButton>(panel, "btnCreateToken").PerformClick();
				Assert.True(panel.Success);
			});
			Assert.NotEmpty(DatabaseConnector.DoWithUnicorn(unicorn => ShopSettings.Load(unicorn, saved)).Access.To<AllegroAccess>().AccessToken);
		}

		private static Control AccessPanel(FormMain form)
		{
			File.Delete(Environment.GetEnvironmentVariable("DRADEREL_TEST_BROWSER"));
			StaGui.View(form, "ShopMarketAccess");
			return StaGui.Field<Control>(form, "panelMarketAccess");
		}

		// What the browser shows: the page it was given last, which it loads while the program goes on.
		private static string BrowserPage()
		{
			var page = Environment.GetEnvironmentVariable("DRADEREL_TEST_BROWSER");
			for (var i = 0; i < 100 && !(File.Exists(page) && new FileInfo(page).Length > 0); i++)
				Thread.Sleep(100);
			return File.Exists(page) ? File.ReadAllText(page).Trim() : string.Empty;
		}
	}
}
