using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Draderel.Addon.Katalogdaten.icecat;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Core.Service;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Tests.Database;
using Draderel.Tests.Services;
using Draderel.Wawi.JTL.NewTable;
using TLieferschein = Draderel.Wawi.JTL.Table.TLieferschein;
using Xunit;

namespace Draderel.Tests.Addon
{
	/// <summary>
	/// The add-ons' jobs against the stand-ins, each begun behind the licence check (the licence stand-in refuses):
	/// the add-on as a passed check leaves it (in the sync's add-on list, the licence key read), then its own work.
	/// </summary>
	[Collection("SqlServer")]
	public class AddonTests
	{
		/// <summary>
		/// The collection's single fixture, shared with every other class in the "SqlServer"
		/// collection; only its Instance is read here, for the Wawi login.
		/// </summary>
		private readonly SqlServerFixture server;

		public AddonTests(SqlServerFixture server)
		{
			this.server = server;
		}

		/// <summary>
		/// Opens a fresh connection to the "eazybusiness" database on the fixture's server for each
		/// call, so rows written in one call are read back by a later one only through the database
		/// itself.
		/// </summary>
		private void Wawi(Action<DatabaseConnector> action) => DatabaseConnector.DoWith(action, new MasterLogin { Instance = server.Instance, Password = SqlServerFixture.Password, Database = "eazybusiness" });

		/// <summary>The core service's timer jobs as a passed licence check leaves them (LicenceActive).</summary>
		private static object CoreJobs()
		{
			// Activator's second argument true allows a non-public parameterless constructor; each
			// call builds a new jobs object, so no test inherits another's job state.
			var jobs = Activator.CreateInstance(typeof(CoreService).GetNestedType("k", BindingFlags.NonPublic), true);
			ServiceJobs.Set(jobs, "lb", new CoreService { LicenceActive = true });
			return jobs;
		}

		/// <summary>
		/// Hands back the very object it saved, and the tests give that object to the add-on, so
		/// later changes to it reach the add-on but not the stored row until it saves again.
		/// </summary>
		private static ShopSettings Save(UShop shop, ShopSettings settings)
		{
			DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, "test", shop, settings));
			return settings;
		}

		/// <summary>
		/// Looked up three days ago, with the wizard's interval "daily": the lookup runs again and brings the picture.
		/// </summary>
		[Fact]
		public void IcecatFillsTheWawiArticleFromTheCatalogueByItsEan()
		{
			var shop = new UShop { Id = 41, Marketplace = Marketplaces.Etsy, Name = "Icecat" };
			var settings = Save(shop, new ShopSettings { Katalogdaten = true, IcecatFullUsername = "kunde", IcecatFullPassword = "geheim", KatalogdatenUpdateIntervall = "Täglich" });
			Wawi(wawi =>
			{
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr) VALUES (4101, 'ICE-1'); INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, cName) VALUES (4101, 1, 1, 'Kamera')");
				// Stamped in dd.MM.yyyy. The last assert expects today's date in the same format,
				// which shows that the lookup ran and restamped it.
				wawi.Insert(new TArtikelAttribute { Artikel = 4101, Name = "unicorn|Katalogdaten|last update I", Value = DateTime.Now.AddDays(-3).ToString("dd.MM.yyyy") });
			});
			// The EAN is the lookup key. "Canon" is the maker the THersteller assert later looks
			// for.
			var artikel = new Artikel { WawiId = 4101, ArtikelNummer = "ICE-1", Ean = "4960999617039", Name = "Kamera", Beschreibung = "Kamera", Hersteller = new Hersteller("Canon") };

			// Wawi and unicorn connections nest here so that OnCreate and Apply both get the two
			// together.
			Wawi(wawi => DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var icecat = new IcecatConnector(shop, settings);
				icecat.OnCreate(wawi, unicorn);
				icecat.Apply(wawi, unicorn, artikel);
			}));

			Wawi(wawi =>
			{
				Assert.Equal("PSTX1", wawi.Select<TArtikel>().WithoutCache().Where(TArtikel.Columns.ID, 4101).ExecuteFirst().HAN);
				// The catalogue text is appended to the existing description 'Kamera' with two
				// <br> between them.
				Assert.Equal("Kamera<br><br>Kompaktkamera mit 10-fach Zoom", wawi.Select<TArtikelBeschreibung>().WithoutCache().Where(TArtikelBeschreibung.Columns.Artikel, 4101).ExecuteFirst().Beschreibung);
				Assert.NotNull(wawi.Select<THersteller>().WithoutCache().Where(THersteller.Columns.Name, "Canon").ExecuteFirst());
				var bild = Assert.Single(wawi.Select<TArtikelBildFull>().WithoutCache().Where(TArtikelBildFull.Columns.FArtikel, 4101).Execute());
				// The article had no picture row before, so the one picture takes shop slot "01".
				Assert.Equal(70, bild.Pict.Length);
				Assert.Equal("01", bild.InetPict);
				Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), wawi.Select<TArtikelAttribute>().WithoutCache().Where(TArtikelAttribute.Columns.Artikel, 4101).ExecuteFirst().Value);
			});
		}

		/// <summary>
		/// Writing back an article whose picture holds shop slot 01: the new picture takes slot 02.
		/// </summary>
		[Fact]
		public void IcecatGivesANewPictureTheNextFreeShopSlot()
		{
			var shop = new UShop { Id = 44, Marketplace = Marketplaces.Etsy, Name = "Icecat slots" };
			var settings = Save(shop, new ShopSettings { Katalogdaten = true });
			var artikel = new Artikel { WawiId = 4401, ArtikelNummer = "ICE-2", Name = "Kamera", Hersteller = new Hersteller("Canon") };
			// An in-memory picture that is not yet in the Wawi; SendToWawi has to write it next to
			// the existing row.
			artikel.ArtikelBilder.Add(new ArtikelBild { Image = new byte[] { 1, 2, 3 }, Size = 1 });
			Wawi(wawi => DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				// The existing picture already holds shop slot '01'.
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr) VALUES (4401, 'ICE-2'); INSERT INTO tArtikelbild (kArtikel, nNr, cInetPict, nSize, nArtikelBildLfd) VALUES (4401, 1, '01', 500, 1)");
				var icecat = new IcecatConnector(shop, settings);
				icecat.OnCreate(wawi, unicorn);
				// SendToWawi is non-public, so it is called by name.
				ServiceJobs.Call(icecat, "SendToWawi", wawi, artikel);
				// Sorted first, so the check does not depend on the order in which rows come back.
				Assert.Equal(new[] { "01", "02" }, wawi.Select<TArtikelBildFull>().WithoutCache().Where(TArtikelBildFull.Columns.FArtikel, 4401).Execute().Select(b => b.InetPict).OrderBy(x => x));
			}));
		}

		/// <summary>
		/// A translation is cached by text and language (a spent key still gets it, a stop word stays as it is);
		/// a spent budget pauses translating, a key the proxy does not know switches automatic translation off.
		/// </summary>
		[Fact]
		public void DeepLTranslatesThroughTheProxyOnceAndThenFromTheCache()
		{
			var shop = new UShop { Id = 42, Marketplace = Marketplaces.Etsy, Name = "DeepL" };
			var settings = Save(shop, new ShopSettings { DeepLAutomaticActive = true });
			var deepl = new DeepL(shop, settings);
			// The key is set on the type, not the instance, so it also stays for every later DeepL
			// test; each of them sets it again first.
			ServiceJobs.Set(typeof(DeepL), "_licenceKey", "ADDON-TEST-KEY");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				Assert.Equal("[en] Hammer von unicorn", deepl.Translate(unicorn, "Hammer von unicorn", Sprache.Englisch));
				ServiceJobs.Set(typeof(DeepL), "_licenceKey", "ADDON-SPENT-KEY");
				// The spent key still gives the same text. That only works because the result is
				// cached by text and language.
				Assert.Equal("[en] Hammer von unicorn", deepl.Translate(unicorn, "Hammer von unicorn", Sprache.Englisch));
				// A new text with the spent key gives an empty string and stores a future
				// DeepLSuppressedUntil (next line).
				Assert.Equal(string.Empty, deepl.Translate(unicorn, "Zange", Sprache.Englisch));
				Assert.True(SettingsConnector.LoadSettings(unicorn, shop).DeepLSuppressedUntil > DateTime.Now);
				// Clears only the object the DeepL instance holds (same object as in Save), so the
				// next call is not paused by the time just stored.
				settings.DeepLSuppressedUntil = DateTime.MinValue;
				ServiceJobs.Set(typeof(DeepL), "_licenceKey", "ADDON-UNKNOWN-KEY");
				Assert.Equal(string.Empty, deepl.Translate(unicorn, "Feile", Sprache.Englisch));
				// The unknown key switched automatic translation off in the stored settings.
				Assert.False(SettingsConnector.LoadSettings(unicorn, shop).DeepLAutomaticActive);
			});
		}

		/// <summary>
		/// Apply's work behind its licence check for an article without an English name: the German name is
		/// translated and written to the Wawi.
		/// </summary>
		[Fact]
		public void DeepLWritesTheTranslatedNameOfAnArticleIntoTheWawi()
		{
			var shop = new UShop { Id = 43, Marketplace = Marketplaces.Etsy, Name = "DeepL Wawi" };
			var settings = Save(shop, new ShopSettings { DeepLAutomaticActive = true });
			var deepl = new DeepL(shop, settings);
			ServiceJobs.Set(typeof(DeepL), "_licenceKey", "ADDON-TEST-KEY");
			// Sets the instance's non-public default language to German, the source for the
			// English text.
			ServiceJobs.Set(deepl, "_defaultLanguage", Sprache.Deutsch);
			var artikel = new Artikel { WawiId = 4301, Name = "Zange", SupportedLanguages = { Sprache.Deutsch, Sprache.Englisch } };
			// The German text differs from Name ("Zange"); the expected "[en] Kombizange" shows
			// the German entry, not Name, is translated.
			artikel.Bezeichnungen[Sprache.Deutsch] = "Kombizange";
			// The exact parameter types pick this overload. The unicorn connection is passed as
			// its DatabaseConnector parameter.
			var translate = typeof(DeepL).GetMethod("TranslatMissingTexts", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DatabaseConnector), typeof(Dictionary<Sprache, string>), typeof(Sprache), typeof(string) }, null);
			Wawi(wawi => DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr) VALUES (4301, 'ZA-1')");
				// The method fills the English entry of artikel.Bezeichnungen in place.
				// StoreTextsInWawi then reads it from the article.
				Assert.True((bool)translate.Invoke(deepl, new object[] { unicorn, artikel.Bezeichnungen, Sprache.Englisch, artikel.Name }));
				ServiceJobs.Call(deepl, "StoreTextsInWawi", wawi, artikel, new WawiShop(settings.ArticleDetailsFromShop, ""));
				// Reads the name back from the Wawi for the English language row, with 0 as the
				// third argument.
				Assert.Equal("[en] Kombizange", TArtikelBeschreibung.GetArtikelName(wawi, artikel, 0, TSpracheUsed.FindByIso(wawi, Sprache.Englisch)));
			}));
		}

		/// <summary>
		/// A German name that is still the placeholder is translated from the English name, not from itself.
		/// </summary>
		[Fact]
		public void DeepLTranslatesAPlaceholderFromAnotherLanguage()
		{
			var shop = new UShop { Id = 45, Marketplace = Marketplaces.Etsy, Name = "DeepL placeholder" };
			var deepl = new DeepL(shop, Save(shop, new ShopSettings { DeepLAutomaticActive = true }));
			ServiceJobs.Set(typeof(DeepL), "_licenceKey", "ADDON-TEST-KEY");
			// German holds the placeholder, English a real name.
			var texte = new Dictionary<Sprache, string> { [Sprache.Deutsch] = Constants.NameFolgt(), [Sprache.Englisch] = "Pliers" };
			var translate = typeof(DeepL).GetMethod("TranslatMissingTexts", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DatabaseConnector), typeof(Dictionary<Sprache, string>), typeof(Sprache), typeof(string) }, null);
			DatabaseConnector.DoWithUnicorn(unicorn => Assert.True((bool)translate.Invoke(deepl, new object[] { unicorn, texte, Sprache.Deutsch, "Zange" })));
			// The English "Pliers" was the source, not the "Zange" argument or the placeholder
			// itself.
			Assert.Equal("[de] Pliers", texte[Sprache.Deutsch]);
		}

		[Fact]
		public void TheEanPortalJobPoolsEachShopsEansWithTheirPortalCategory()
		{
			var shop = ServiceJobs.AddShop(server, "EAN");
			DatabaseConnector.DoWith(licence =>
			{
				// Leaves exactly one licence row, the encrypted key the job reads.
				licence.Truncate<ULicence>().Execute();
				licence.Insert(new ULicence { LicenceKey = Crypter.Encrypt("ADDON-EAN-KEY") });
			}, new LicenceLogin());
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				// Stored with a trailing space, while the check at the end asks the portal for it
				// without one.
				unicorn.Insert(new UArtikel { ShopId = shop.Id, Ean = "4006381333931 ", PortalId = "werkzeug-hammer" });
				// No PortalId, so the portal later answers an empty list for it.
				unicorn.Insert(new UArtikel { ShopId = shop.Id, Ean = "4006381333948" });
			});

			ServiceJobs.Call(CoreJobs(), "UploadEanPortal");

			var url = ConfigurationManager.AppSettings["EanPortalUrl"] + "?ean=";
			// "Dummy" is the marketplace of the shop AddShop made.
			Assert.Equal("[{\"marketplace\":\"Dummy\",\"portalkategorie\":\"werkzeug-hammer\"}]", new WebClient().DownloadString(url + "4006381333931"));
			Assert.Equal("[]", new WebClient().DownloadString(url + "4006381333948"));
		}

		/// <summary>
		/// Two DHL parcels of one order sent yesterday: the buyer gets one mail, for the parcel the tracking page
		/// shows on the delivery vehicle; the one already delivered gets none.
		/// </summary>
		[Fact]
		public void TheNotificationJobMailsTheBuyerOfAParcelOutForDeliveryToday()
		{
			var shop = ServiceJobs.AddShop(server, "Notice");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var settings = SettingsConnector.LoadSettings(unicorn, shop);
				settings.BenachrichtigungActive = settings.BenachrichtigungUseEMail = true;
				settings.BenachrichtigungEMailFrom = settings.BenachrichtigungEMailMailLogin = "versand@shop.example";
				settings.BenachrichtigungEMailMailPass = "postfach";
				settings.BenachrichtigungEMailMailServer = "localhost";
				settings.BenachrichtigungEMailMailPort = 2525;
				// {Bestellnummer} is filled from cInetBestellnr, so the order's 'MP-91' appears in
				// the subject, not its 'AU-91'.
				settings.BenachrichtigungEMailMessageSubject = "Ihre Bestellung {Bestellnummer}";
				SettingsConnector.SaveSettings(unicorn, "test", shop, settings);
			});
			Wawi(wawi => wawi.Execute(@"INSERT INTO tfirma (cName, cWWW) VALUES ('Werkzeughandel', 'www.werkzeug.example');
				INSERT INTO tversandart (kVersandArt, cName) VALUES (91, 'DHL');
				INSERT INTO tlieferadresse (kLieferAdresse, cAnrede, cVorname, cName, cStrasse, cPLZ, cOrt, cLand, cISO, cMail) VALUES (91, 'Herr', 'Max', 'Muster', 'Hauptstr. 1', '12345', 'Berlin', 'Deutschland', 'DE', 'max@kunde.example');
				INSERT INTO tBestellung (kBestellung, cBestellNr, cInetBestellnr, dErstellt, kLieferAdresse) VALUES (91, 'AU-91', 'MP-91', '2026-01-02', 91);
				INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (91, 91), (92, 91);
				INSERT INTO tVersand (kLieferschein, kVersandArt, cIdentCode, dVersendet) VALUES (91, 91, '00340434161094042557', DATEADD(day, -1, GETDATE())), (92, 91, '00340434161094042564', DATEADD(day, -1, GETDATE()))"));
			ServiceJobs.Call(CoreJobs(), "SendNotifications");

			Wawi(wawi =>
			{
				// Note 91 got its mail time stamped; note 92 (next line) stays without one.
				Assert.NotNull(wawi.Select<TLieferschein>().WithoutCache().Where(TLieferschein.Columns.ID, 91).ExecuteFirst().MailVersand);
				Assert.Null(wawi.Select<TLieferschein>().WithoutCache().Where(TLieferschein.Columns.ID, 92).ExecuteFirst().MailVersand);
			});
			Assert.Contains("Subject: Ihre Bestellung MP-91", Assert.Single(MailsTo("max@kunde.example")));
		}

		/// <summary>
		/// Reads every file in the folder named by DRADEREL_TEST_MAIL and keeps those naming the
		/// address in angle brackets; the variable must be set. Files are not removed here, so each
		/// test needs its own recipient for the callers' Assert.Single.
		/// </summary>
		private static string[] MailsTo(string address) => Directory.GetFiles(Environment.GetEnvironmentVariable("DRADEREL_TEST_MAIL")).Select(File.ReadAllText).Where(m => m.Contains("<" + address + ">")).ToArray();

		/// <summary>
		/// The notification settings' test button: a mail with the sample order, sent to the address the user enters.
		/// </summary>
		[Fact]
		public void TheNotificationSettingsSendATestMailWithTheSampleOrder()
		{
			var shop = ServiceJobs.AddShop(server, "Testmail");
			// Exceptions thrown on the form thread would not reach xUnit, so they are carried out
			// through this variable and asserted after Join.
			Exception failure = null;
			var thread = new Thread(() =>
			{
				// Fully qualified because System.Threading, also imported, has its own Timer. This
				// one ticks every 50 ms on the form thread's message loop, which still runs while
				// a modal dialog is shown.
				var closer = new System.Windows.Forms.Timer { Interval = 50 };
				closer.Tick += (s, e) =>
				{
					// Every modal MessageBoxUnicorn open at a tick is answered OK. The input
					// variant first gets the recipient address, which is where the test mail goes.
					foreach (var dialog in Application.OpenForms.OfType<MessageBoxUnicorn>().Where(f => f.Modal).ToList())
					{
						if (dialog is MessageBoxUnicornWithInput)
							((TextBox)ServiceJobs.Get(dialog, "txtInput")).Text = "pruefer@kunde.example";
						dialog.DialogResult = DialogResult.OK;
					}
				};
				closer.Start();
				try
				{
					using (var form = new FormBenachrichtungsEinstellungen(new Shop(new Market(Marketplaces.Dummy), shop)))
					{
						form.Show();
						// Sets the Text of a non-public control found by its field name.
						void Set(string field, string text) => ((Control)ServiceJobs.Get(form, field)).Text = text;
						Set("txtBenachrichtigungEMailMailServer", "localhost");
						Set("txtBenachrichtigungEMailMailPort", "2525");
						Set("txtBenachrichtigungEMailMailLogin", "versand@shop.example");
						Set("txtBenachrichtigungEMailFrom", "versand@shop.example");
						Set("txtBenachrichtigungEMailMailPass", "postfach");
						Set("txtBenachrichtigungEMailMessageSubject", "Ihre Testbestellung");
						Set("rtbBenachrichtigungEMailMessagePlain", "Bestellung {Bestellnummer} wird heute zugestellt.");
						// Raises the test button's handler directly, with a null sender.
						ServiceJobs.Call(form, "btnTesten_Click", null, EventArgs.Empty);
					}
				}
				catch (Exception e) { failure = e; }
			});
			// The apartment state has to be set before Start, and Windows Forms needs STA.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// Join gives false after two minutes, for example when a dialog was never answered.
			Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the form did not finish");
			Assert.Null(failure);
			var mail = Assert.Single(MailsTo("pruefer@kunde.example"));
			Assert.Contains("Subject: Ihre Testbestellung", mail);
			// 123-456-789 is the sample order's number, put in place of {Bestellnummer} in the
			// body.
			Assert.Contains("Bestellung 123-456-789 wird heute zugestellt.", mail);
		}
	}
}
