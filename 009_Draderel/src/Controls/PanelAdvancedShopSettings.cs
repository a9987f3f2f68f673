/*
 * A settings panel for one shop's advanced options. LoadSettings copies a Shop's settings into
 * checkboxes, text boxes, number boxes, an image-order combo and a stopword grid. It enables or
 * hides options according to the licence tariff, the marketplace connector's features and the
 * marketplace type. Save writes the controls back onto the same settings object and returns the
 * shop; for a few specific changes it also shows a wait form and reschedules the shop's articles
 * through a database connection. The constructor must run first, to build the controls and set the
 * translated texts, then LoadSettings, because Save, FetchHersteller and the button handlers all
 * use the _shop field it sets. The stopword grid is shared by loading, the two add buttons, the
 * per-row delete button and Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Draderel.Addon.Translator;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Licence;
using Draderel.Marketplace;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Draderel.Controls
{
    /// <summary>
    /// Save writes onto the object returned by _shop.Settings and returns _shop itself, so the
    /// caller gets the same Shop instance that LoadSettings received.
    /// </summary>
    public class PanelAdvancedShopSettings : UserControl
    {
        #region Members

        /// <summary>
        /// This is static, so it is shared by every instance and holds the text from the most
        /// recent InitializeLanguage call. AddSelfHerstellerToDgv uses it as the caption of each
        /// row's delete button.
        /// </summary>
        private static string _remove;

        /// <summary>
        /// Stays false until the last line of LoadSettings. The translator checkbox handler reads
        /// it so that the cost notice appears only when the user ticks the box, not while
        /// LoadSettings sets it from stored settings.
        /// </summary>
        private bool initialLoadet;

        /// <summary>
        /// Save, FetchHersteller and the stopword button dereference this without a null check, so
        /// LoadSettings has to be called before any of them.
        /// </summary>
        private Shop _shop;

        /// <summary>
        /// A cache of manufacturer names keyed by WawiId, filled once by FetchHersteller; null
        /// means the names have not been fetched yet.
        /// </summary>
        private Dictionary<long, string> _hersteller;

        /// <summary>
        /// Maps stored interval keys to translated labels. Because the field is static readonly,
        /// the labels are resolved once, when the class is initialized. InitDataBindings binds it
        /// with Key as the stored value and Value as the displayed text.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> KatalogdatenUpdateIntervall = new Dictionary<string, string>
        {
            {"day", LanguageModel.GetText("txtDaily")},
            {"week", LanguageModel.GetText("txtWeekly")},
            {"month", LanguageModel.GetText("txtMonthly")},
            {"year", LanguageModel.GetText("txtYearly")},
            {"never", LanguageModel.GetText("txtOnce")},
        };

        // Quelle: https://knowledge.icecat.biz/knowledge-base/products_catalog_xml_api/
        public static readonly IReadOnlyDictionary<string, string> IcecatLanguage = new Dictionary<string, string>
        {
            // Englisch Sprachen
            {"EN", "Standard or UK English"},        // English, Great Britain
            {"US", "US English"},                    // English, USA

            // Langen
            {"NL", "Dutch"},                         // Nederlands
            {"FR", "French"},                        // Français
            {"DE", "German"},                        // Deutsch
            {"IT", "Italian"},                       // Italiano
            {"ES", "Spanish"},                       // Español
            {"DK", "Danish"},                        // Dansk
            {"RU", "Russian"},                       // Pyccкий
            {"PT", "Portuguese"},                    // Português
            {"ZH", "Chinese (simplified)"},          // 中文(简体)
            {"SE", "Swedish"},                       // Svenska
            {"PL", "Polish"},                        // Polski
            {"CZ", "Czech"},                         // Česky
            {"HU", "Hungarian"},                     // Magyar
            {"FI", "Finnish"},                       // Suomi
            {"NO", "Norwegian"},                     // Norsk
            {"TR", "Turkish"},                       // Türkçe
            {"BG", "Bulgarian"},                     // Български
            {"KA", "Georgian"},                      // ქართული
            {"RO", "Romanian"},                      // Româna
            {"SR", "Serbian"},                       // Srpski
            {"JA", "Japanese"},                      // 日本語
            {"UK", "Ukrainian"},                     // Українська
            {"CA", "Catalan"},                       // Català
            {"HR", "Croatian"},                      // Hrvatski
            {"AR", "Arabic"},                        // 'ربيي‎
            {"VI", "Vietnamese"},                    // Tiếng Việt
            {"HE ", "Hebrew"},                       // עברית
            {"ZH_TW", "Chinese (traditional)"},      // 中文(繁體)
            {"BR", "Brasilian Portuguese"},          // Português
            {"KO", "Korean"},                        // 한국어
            {"EN_SG", "Singapore English"},          // English, Singapore
            {"EN_IN", "Indian English"},             // English, India
            {"LT", "Lithuanian"},                    // Lietuvių
            {"LV", "Latvian"},                       // Latviešu
            {"DE_CH", "Swiss German"},               // Deutsch
            {"ID", "Indonesian"},                    // Indonesian
            {"SK", "Slovakian"}                      // Slovensky
        };

        #endregion

        #region Methods

        /// <summary>
        /// If building the controls or setting their texts throws, the error is logged, a message
        /// is shown (its own failure is caught), and Application.Exit is called. Execution still
        /// falls through to the mouse-wheel subscription below.
        /// </summary>
        public PanelAdvancedShopSettings()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                Application.Exit();
            }

            // Keeps the mouse wheel from changing the image-order combo while it lacks focus. A
            // changed selection there would make Save reschedule articles.
            cbxImageSort.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
        }

        /// <summary>
        /// A BindingSource over a dictionary exposes KeyValuePair items, which is why the member
        /// names are the literal property names "Key" and "Value".
        /// </summary>
        private void InitDataBindings()
        {
            cbeIcecatPreferedLanguage.Properties.DataSource = new BindingSource(IcecatLanguage, null);
            cbeIcecatPreferedLanguage.Properties.ValueMember = "Key";
            cbeIcecatPreferedLanguage.Properties.DisplayMember = "Value";

            cbeKatalogdatenUpdateIntervall.Properties.DataSource = new BindingSource(KatalogdatenUpdateIntervall, null);
            cbeKatalogdatenUpdateIntervall.Properties.ValueMember = "Key";
            cbeKatalogdatenUpdateIntervall.Properties.DisplayMember = "Value";
        }

        //verhindert, dass über Mausrad die Comboboxeinträge verändert werden können
        private void comboBoxIgnoreMouseWheel_MouseWheel(object sender, MouseEventArgs e)
        {
            // If the control does not have focus, send mouse wheel events to the parent control for processing
            if (!((ComboBoxEdit) sender).ContainsFocus)
                ((HandledMouseEventArgs)e).Handled = true;
            // This will not move the scroll value (or change the selected ListBox item) of the control
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Loads manufacturers once through GetOldOrNew, keeping only entries with a positive
        /// WawiId and a non-blank name. For example, rows (0,"A"), (5," ") and (7,"Foo") give
        /// {7:"Foo"}. ToDictionary throws if two kept rows share a WawiId.
        /// </summary>
        private void FetchHersteller()
        {
            // LoadSettings calls this on every load, so this early return limits the query to one
            // per control instance.
            if (_hersteller != null)
            {
                return;
            }

            _hersteller = _shop.Wawi.GetOldOrNew<Draderel.Wawi.JTL.Table.THersteller, Draderel.Wawi.JTL.NewTable.THersteller, Hersteller>()
                .Where(x => x.WawiId > 0 && !string.IsNullOrWhiteSpace(x.Name))
                .Select(x => new {x.WawiId, x.Name}).ToDictionary(k => k.WawiId, v => v.Name);
        }

        /// <summary>
        /// Replaces the placeholder captions set in InitializeComponent with texts from
        /// LanguageModel. Field labels get a ":" appended, and a few captions and the combo entries
        /// are fixed German strings rather than lookup keys.
        /// </summary>
        private void InitializeLanguage()
        {
            btnBenachrichtigungEMailSettings.Text = LanguageModel.GetText("txtMailSettings");
            cheArtikelSyncCooldown.Properties.Caption = LanguageModel.GetText("txtArtikelSyncCooldown");
            cheArtikelSyncCooldown.ToolTip = LanguageModel.GetText("txtArtikelSyncCooldownToolTip");
            cheArtikelSyncCooldown.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
            cheBenachrichtigungUseEMail.Properties.Caption = LanguageModel.GetText("txtEMailIfNoMobile");
            cheBenachrichtigungUseSms.Properties.Caption = LanguageModel.GetText("txtSMSIfMobile");
            cheBenachrichtigungActive.Properties.Caption = LanguageModel.GetText("txtUseBenachrichtigung");
            cheBenachrichtigungActive.ToolTip = LanguageModel.GetText("txtBenachrichtigungActiveToolTip");
            cheBenachrichtigungActive.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
            chePortalWizard.Properties.Caption = LanguageModel.GetText("txtUsePortalkatfinder");
            chePortalWizard.ToolTip = LanguageModel.GetText("txtPortalWizardToolTip");
            chePortalWizard.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
            cheKatalogdaten.Properties.Caption = LanguageModel.GetText("txtUseKatalogdaten");
            cheKatalogdaten.ToolTip = LanguageModel.GetText("txtKatalogdatenToolTip");
            cheKatalogdaten.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
            cheTextSpinning.Properties.Caption = LanguageModel.GetText("txtUseTextspinning");
            cheTextSpinning.ToolTip = LanguageModel.GetText("txtTextSpinningToolTip");
            cheTextSpinning.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
            cheNoHtml.Properties.Caption = LanguageModel.GetText("txtRemoveHTML");
            cheNoHtml.ToolTip = LanguageModel.GetText("txtRemoveHTMLCSSJS");
            cheNoHtml.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
            txtIcecatFullUsername.Properties.NullValuePrompt = LanguageModel.GetText("txtIcecatUser");
            txtIcecatFullPassword.Properties.NullValuePrompt = LanguageModel.GetText("txtIcecatPass");
            txtSmsAbsender.Properties.NullValuePrompt = LanguageModel.GetText("txtSMSSender");

            grpAllgemein.Text = LanguageModel.GetText("txtHTMLDescription");
            lblDifferenceLimit.Text = LanguageModel.GetText("txtDifferenceLimit");
            cheAdressvalidiererActive.Properties.Caption = LanguageModel.GetText("txtUseAdressValidator");
            cheAdressvalidiererActive.ToolTip = LanguageModel.GetText("txtAdressValidiererToolTip");
            cheAdressvalidiererActive.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
            cheCurrencyConverterActive.Properties.Caption = LanguageModel.GetText("txtUseCurrencyConverter");
            cheCurrencyConverterActive.ToolTip = LanguageModel.GetText("txtCurrencyConverterActiveToolTip");
            cheCurrencyConverterActive.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");

            lblSuppressAcutalyzeDo.Text = LanguageModel.GetText("txtOnlyActualyze_2");
            lblSuppressAcutalyze.Text = LanguageModel.GetText("txtOnlyActualyze_1");

            grpZusatzoptionen.Text = LanguageModel.GetText("txtAdditionalOptions");

            cbeAppendEmulatedName.Text = LanguageModel.GetText("cbeAppendEmulatedName");
            cbeForceEmulatedVakos.Text = LanguageModel.GetText("cbeForceEmulatedVakos");
            grpTextspinning.Text = LanguageModel.GetText("txtTextspinning");
            grpKatalogdaten.Text = LanguageModel.GetText("txtKatalogdaten");
            lblKatalogdatenIntervall.Text = LanguageModel.GetText("txtSearchIntervall") + ":";
            lblIcecatUser.Text = LanguageModel.GetText("txtUser") + ":";
            lblIcecatPass.Text = LanguageModel.GetText("txtPass") + ":";
            lblIcecatlanguage.Text = LanguageModel.GetText("txtMainLanguage") + ":";
            grpBenachrichtigung.Text = LanguageModel.GetText("txtBenachrichtigung");
            lblSMSSenderMaxChars.Text = LanguageModel.GetText("txtMax11Chars");
            lblSMSSender.Text = LanguageModel.GetText("txtSMSSender") + ":";

            cheUseUpcInsteadEan.Text = LanguageModel.GetText("txtUpcInsteadOfEan");

            // These captions are literal texts and do not change with LanguageModel.
            cheUseKategorieSort.Text = "Kategoriesortierung beachten (starke CPU-Last!)";
            cheFindUrlInDesc.Text = "Suche Links in Artikelbeschreibung";
            cheNurElternBilder.Text = "Nur Bilder der Vaterartikel laden";

            // The order of the entries is a contract: Save and LoadSettings map index 0 to
            // ErstVaterDannKind and index 1 to ErstKindDannVater. Clearing first keeps the list at
            // exactly these two items.
            cbxImageSort.Properties.Items.Clear();
            cbxImageSort.Properties.Items.Add("erst Vater, dann Kind");
            cbxImageSort.Properties.Items.Add("erst Kind, dann Vater");

            // Must be set before any stopword row is added, because each new row's button cell
            // copies this value.
            _remove = LanguageModel.GetText("txtDelete");

            // Empties the stopword entry box so that simpleButton1_Click starts with nothing to
            // add.
            txeStopWord.Text = "";
            txeStopWord.Properties.NullValuePrompt = "";
        }

        /// <summary>
        /// Copies every control into the settings and decides whether articles must be rescheduled.
        /// Only these changes trigger it: NoHtml changed either way, PortalWizard or
        /// CurrencyConverterActive switched on, a different image order, or a different
        /// delivery-time addition. All other settings are stored without rescheduling.
        /// </summary>
        public Shop Save()
        {
            var reschedule = false;

            var shopSettings = _shop.Settings;

            // The old value is compared before it is overwritten, so either direction of change
            // counts.
            if (shopSettings.NoHtml != cheNoHtml.Checked) { reschedule = true; }
            shopSettings.NoHtml = cheNoHtml.Checked;

            shopSettings.TextSpinning = cheTextSpinning.Checked;

            // Only switching the option from off to on reschedules; switching it off just stores
            // false.
            if (chePortalWizard.Checked && shopSettings.PortalWizard != chePortalWizard.Checked) { reschedule = true; }
            shopSettings.PortalWizard = chePortalWizard.Checked;

            shopSettings.DeepLAutomaticActive = cheGoogelTranslatorActive.Checked;

            shopSettings.BenachrichtigungActive = cheBenachrichtigungActive.Checked;
            shopSettings.BenachrichtigungUseSms = cheBenachrichtigungUseSms.Checked;
            shopSettings.BenachrichtigungUseEMail = cheBenachrichtigungUseEMail.Checked;
            shopSettings.BenachrichtigungSmsAbsender = txtSmsAbsender.Text;
            shopSettings.SMSTradeApiKey = txeApiKey.Text;
            // The numeric mask limits the box to digits, and unchecking the cooldown checkbox
            // writes "0" into it, so a disabled cooldown is stored as 0.
            shopSettings.ArtikelSyncCooldown = Convert.ToInt64(txtArtikelSyncCooldown.Text);

            shopSettings.Katalogdaten = cheKatalogdaten.Checked;
            shopSettings.IcecatFullUsername = txtIcecatFullUsername.Text;
            shopSettings.IcecatFullPassword = txtIcecatFullPassword.Text;

            shopSettings.AdressvalidiererActive = cheAdressvalidiererActive.Checked;
            // The box shows a tolerance in percent (5 to 50), but the setting stores the matching
            // fraction. For example, 15 gives (100 - 15) / 100 = 0.85. LoadSettings reverses this
            // conversion.
            shopSettings.DifferenceLimit = (100 - (double)nudDifferenceLimit.Value) / 100;

            if (cheCurrencyConverterActive.Checked && shopSettings.CurrencyConverterActive != cheCurrencyConverterActive.Checked) { reschedule = true; }
            shopSettings.CurrencyConverterActive = cheCurrencyConverterActive.Checked;

            shopSettings.AppendEmulatedVakoNames = cbeAppendEmulatedName.Checked;

            shopSettings.ForceEmulatedVakos = cbeForceEmulatedVakos.Checked;

            // Reset first and copied only when ForceEmulatedVakos is on, so RemoveShopFromFather
            // can never be stored as true without it.
            shopSettings.RemoveShopFromFather = false;
            if (shopSettings.ForceEmulatedVakos)
                shopSettings.RemoveShopFromFather = cbeDeleteShopsFromFater.Checked;

            shopSettings.UseUpcInsteadEan = cheUseUpcInsteadEan.Checked;

            shopSettings.SwitchKurzBeschreibungToBeschreibung = cheSwapDescription.Checked;

            // With no selection (index -1) neither branch runs and the stored image order stays
            // unchanged.
            if (cbxImageSort.SelectedIndex == 0)
            {
                if (shopSettings.VarkombiBildReihenfolge != ShopSettings.VarkombiBildReihenfolgeEnum.ErstVaterDannKind) { reschedule = true; }
                shopSettings.VarkombiBildReihenfolge = ShopSettings.VarkombiBildReihenfolgeEnum.ErstVaterDannKind;
            }
            if (cbxImageSort.SelectedIndex == 1)
            {
                if (shopSettings.VarkombiBildReihenfolge != ShopSettings.VarkombiBildReihenfolgeEnum.ErstKindDannVater) { reschedule = true; }
                shopSettings.VarkombiBildReihenfolge = ShopSettings.VarkombiBildReihenfolgeEnum.ErstKindDannVater;
            }

            shopSettings.UseKategorieSort = cheUseKategorieSort.Checked;

            shopSettings.FindUrlInDesc = cheFindUrlInDesc.Checked;

            // Compared before writing, so raising or lowering the number of days both reschedule;
            // Convert.ToInt64 turns the decimal box value into the stored integer.
            if (shopSettings.DeliveryTimeShopAddition != Convert.ToInt64(nudDeliveryTimeAddition.Value)) { reschedule = true; }
            shopSettings.DeliveryTimeShopAddition = Convert.ToInt64(nudDeliveryTimeAddition.Value);

            shopSettings.NurElternBilder = cheNurElternBilder.Checked;
            shopSettings.LoadCrossSellings = cheLoadCrosssellings.Checked;

            try
            {
                // The stopword column is found by name. If it is missing, column stays -1 and the
                // stored stopword list is left as it was.
                int column = -1;

                if (dgvDeepLStopwords.Columns.Contains("SelfHersteller") && dgvDeepLStopwords.Columns["SelfHersteller"] != null)
                {
                    column = dgvDeepLStopwords.Columns["SelfHersteller"].DisplayIndex;
                }

                if (column >= 0)
                {
                    var hersteller = new List<string>();

                    // Rows are kept in grid order, skipping blank values, values equal to the
                    // DeepL prefix or suffix constants, and repeats. For example, rows "Foo",
                    // "Foo" and "" store ["Foo"].
                    foreach (DataGridViewRow row in dgvDeepLStopwords.Rows)
                    {
                        var herstellerValue = row.Cells[column].Value.ToString();

                        if (herstellerValue.HasContent() && !herstellerValue.Equals(DeepL.StopWordPrefix) && !herstellerValue.Equals(DeepL.StopWordSuffix) && !hersteller.Contains(herstellerValue))
                            hersteller.Add(herstellerValue);
                    }

                    // The whole list is replaced, so rows the user deleted from the grid disappear
                    // from the settings here.
                    shopSettings.DeepLStopwords = hersteller;
                }
            }
            catch (Exception ex)
            {
                // A failure here is only logged with the shop; the settings already assigned above
                // stay assigned, and rescheduling still runs if it was flagged.
                Log.Warning(ex, _shop.UnicornShop);
            }

            // Each step of the wait form, the reschedule and the closing has its own try, so a
            // failure in showing the form or in rescheduling does not stop the form from being
            // closed.
            if (reschedule)
            {
                try
                {
                    // Shows FormWait and then sets its caption and description; if this fails it
                    // is only logged at verbose level.
                    SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, false);
                    SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                    SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtArticlesWillBeFlaged"));
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }

                try
                {
                    DatabaseConnector.DoWith(unicorn =>
                    {
                        // Asks UArtikel.ReSchedule, on a connection opened with UnicornLogin, to
                        // apply ActionValue.Laden for this shop, passing a fixed string that names
                        // this method.
                        UArtikel.ReSchedule(unicorn, _shop.UnicornShop, ActionValue.Laden, "PanelAdvancedShopSettings.Save");
                    }, new UnicornLogin());
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                try
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Closing is wrapped by DoCatched and also by the outer try, so even a
                        // failed close only produces a log entry.
                        SplashScreenManager.CloseForm(false);
                    });
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }

            // The same shop is returned whether or not rescheduling succeeded.
            return _shop;
        }

        /// <summary>
        /// Fills every control from the shop's settings, then sets what is enabled or visible from
        /// the licence, tariff, marketplace type and connector features. It ends by setting
        /// initialLoadet.
        /// </summary>
        public void LoadSettings(Shop shop)
        {
            // layout file issue prevention
            grpAllgemein.Visible = true;
            // The visibility and positions set here match the values in InitializeComponent. This
            // undoes the Logistican layout below, so a later call for another shop starts from the
            // full layout.
            grpWaehrung.Visible = true;
            grpDescTranslator.Visible = true;
            grpPortalkat.Visible = true;
            groAktualisierungsUnterdrückung.Visible = true;
            grpTextspinning.Visible = true;
            grpKatalogdaten.Visible = true;

            grpCheckLieferadresse.Location = new Point(3, 237);
            grpZusatzoptionen.Location = new Point(3, 736);
            grpZusatzoptionen.Height = 491;
            grpBenachrichtigung.Location = new Point(8, 221);

            _shop = shop;

            var shopSettings = _shop.Settings;
            var ushop = _shop.UnicornShop;
            var market = _shop.Market;
            // The connector with LicenceLogin is used only for the Lic checks below; tariff
            // supplies the TextSpinning, Benachrichtigung and DeepL flags.
            var database = new DatabaseConnector((ILogin)new LicenceLogin());
            var tariff = new LicenceModel();

            cheNoHtml.Checked = shopSettings.NoHtml;

            // Shown as ticked only when the setting is on and the tariff includes the option.
            cheTextSpinning.Checked = shopSettings.TextSpinning && tariff.TextSpinning;

            chePortalWizard.Checked = shopSettings.PortalWizard;

            cheKatalogdaten.Checked = shopSettings.Katalogdaten;
            txtIcecatFullUsername.Text = shopSettings.IcecatFullUsername;
            txtIcecatFullPassword.Text = shopSettings.IcecatFullPassword;

            // Keeps the three stopword controls in step with the translator checkbox; the cost
            // notice appears only after loading has finished.
            cheGoogelTranslatorActive.CheckedChanged += (s, e) => {
                btnAddHerstellerAsStopwords.Enabled = cheGoogelTranslatorActive.Checked;
                simpleButton1.Enabled = cheGoogelTranslatorActive.Checked;
                txeStopWord.Enabled = cheGoogelTranslatorActive.Checked;

                if (cheGoogelTranslatorActive.Checked && initialLoadet)
                {
                    MessageBoxUnicornWithAlert.Show(true, "Bitte beachten Sie, dass pro Übersetzung\r\nKosten in Höhe von 30 EURO pro 1 Million Zeichen anfallen.\r\nAls Übersetzungs-engine nutzt unicorn 2 DeepL.");
                }
            };
            cheGoogelTranslatorActive.Checked = shopSettings.DeepLAutomaticActive;
            // Set directly because CheckedChanged fires only when the value actually changes; if
            // the box already matches the stored value, the handler would not run.
            btnAddHerstellerAsStopwords.Enabled = shopSettings.DeepLAutomaticActive;
            simpleButton1.Enabled = shopSettings.DeepLAutomaticActive;
            txeStopWord.Enabled = shopSettings.DeepLAutomaticActive;

            // Enables the notification sub-options whenever the main notification checkbox
            // changes.
            cheBenachrichtigungActive.CheckedChanged += (s, e) => { 
                cheBenachrichtigungUseSms.Enabled = cheBenachrichtigungActive.Checked;
                cheBenachrichtigungUseEMail.Enabled = cheBenachrichtigungActive.Checked;
                txtSmsAbsender.Enabled = cheBenachrichtigungActive.Checked;
                txeApiKey.Enabled = cheBenachrichtigungActive.Checked;
            };
            cheBenachrichtigungUseEMail.CheckedChanged += (s, e) => btnBenachrichtigungEMailSettings.Enabled = cheBenachrichtigungUseEMail.Checked;
            // Ticked only when the setting is on and the tariff includes notifications.
            cheBenachrichtigungActive.Checked = shopSettings.BenachrichtigungActive && tariff.Benachrichtigung;
            cheBenachrichtigungUseSms.Checked = shopSettings.BenachrichtigungUseSms;
            txtSmsAbsender.Text = shopSettings.BenachrichtigungSmsAbsender;
            txeApiKey.Text = shopSettings.SMSTradeApiKey;
            cheBenachrichtigungUseEMail.Checked = shopSettings.BenachrichtigungUseEMail;
            // Enabled states are set directly here because the handlers above may not have fired
            // during loading. The SMS sender and key fields need the SMS option both enabled and
            // ticked.
            cheBenachrichtigungUseSms.Enabled = cheBenachrichtigungActive.Checked;
            // Subscribed after the SMS checkbox was already set from the settings, so loading does
            // not run it; the two lines below compute the same initial state.
            cheBenachrichtigungUseSms.CheckedChanged += (s, e) => { 
                txtSmsAbsender.Enabled = cheBenachrichtigungUseSms.Enabled && cheBenachrichtigungUseSms.Checked;
                txeApiKey.Enabled = cheBenachrichtigungUseSms.Enabled && cheBenachrichtigungUseSms.Checked;
            };
            txtSmsAbsender.Enabled = cheBenachrichtigungUseSms.Enabled && cheBenachrichtigungUseSms.Checked;
            txeApiKey.Enabled = cheBenachrichtigungUseSms.Enabled && cheBenachrichtigungUseSms.Checked;
            cheBenachrichtigungUseEMail.Enabled = cheBenachrichtigungActive.Checked;
            // At load time the mail settings button follows the main notification checkbox.
            btnBenachrichtigungEMailSettings.Enabled = cheBenachrichtigungActive.Checked;

            // Unchecking the cooldown option disables the box and writes "0" into it, which Save
            // then stores as the cooldown.
            cheArtikelSyncCooldown.CheckedChanged += (s, o) =>
            {
                txtArtikelSyncCooldown.Enabled = cheArtikelSyncCooldown.Checked;
                if (!cheArtikelSyncCooldown.Checked)
                {
                    txtArtikelSyncCooldown.Text = "0";
                }
            };
            // The checkbox is ticked for any positive cooldown; the next line then writes the
            // stored number into the box in every case.
            cheArtikelSyncCooldown.Checked = shopSettings.ArtikelSyncCooldown > 0;
            txtArtikelSyncCooldown.Text = shopSettings.ArtikelSyncCooldown.ToString();

            cheAdressvalidiererActive.Checked = shopSettings.AdressvalidiererActive;
            // Subscribed after the checkbox was set, so the line below gives the number box its
            // initial enabled state.
            cheAdressvalidiererActive.CheckedChanged += (s, o) => nudDifferenceLimit.Enabled = cheAdressvalidiererActive.Checked;
            nudDifferenceLimit.Enabled = shopSettings.AdressvalidiererActive;
            // DifferenceLimit ist Prozentzahl als BruttoWert! Example Value: 0.95 = 95% 
            // Anzeige muss aber NettoWert sein! Example Range: 5 - 50
            var differenceLimit = Math.Abs(100 - (decimal)(shopSettings.DifferenceLimit >= 0.5 ? shopSettings.DifferenceLimit : 0.95) * 100);
            // Reverses Save's conversion. A stored 0.85 gives |100 - 85| = 15. Stored values below
            // 0.5 are replaced by 0.95, giving 5. Results outside 5 to 50 fall back to 5: for
            // example, 0.98 gives 2 and is shown as 5.
            nudDifferenceLimit.Value = differenceLimit >= 5 && differenceLimit <= 50 ? differenceLimit : 5;

            cheCurrencyConverterActive.Checked = shopSettings.CurrencyConverterActive;

            // When Lic reports the option as not licensed, the group and its checkbox are disabled
            // and the tooltip shows the option-not-bought text.
            grpTextspinning.Enabled = Lic.IsTextSpinning(database);
            if (!grpTextspinning.Enabled)
            {
                cheTextSpinning.Enabled = false;
                cheTextSpinning.ToolTip = string.Format(LanguageModel.GetText("txtOptionNotBuyed"), LanguageModel.GetText("txtTextspinning"));
            }

            grpKatalogdaten.Enabled = Lic.IsKatalogdaten(database);
            if (!grpKatalogdaten.Enabled)
            {
                cheKatalogdaten.Enabled = false;
                cheKatalogdaten.ToolTip = string.Format(LanguageModel.GetText("txtOptionNotBuyed"), LanguageModel.GetText("txtKatalogdaten"));
            }

            grpBenachrichtigung.Enabled = Lic.IsBenachrichtigung(database);
            if (!grpBenachrichtigung.Enabled)
            {
                cheBenachrichtigungActive.Enabled = false;
                cheBenachrichtigungActive.ToolTip = string.Format(LanguageModel.GetText("txtOptionNotBuyed"), LanguageModel.GetText("txtBenachrichtigung"));
            }

            // For Logistican marketplaces the general, currency, translator, portal,
            // update-suppression, text spinning and catalogue groups are hidden, and the remaining
            // groups are moved up into the freed space.
            if (market.MarketplaceName.IsLogistican() || market.MarketplaceName == Marketplaces.Logistican_Direct)
            {
                grpAllgemein.Visible = false;
                grpWaehrung.Visible = false;
                grpDescTranslator.Visible = false;
                grpPortalkat.Visible = false;
                groAktualisierungsUnterdrückung.Visible = false;
                grpTextspinning.Visible = false;
                grpKatalogdaten.Visible = false;

                grpCheckLieferadresse.Location = new Point(3, 3);

                grpZusatzoptionen.Location = new Point(3, 76);
                grpZusatzoptionen.Height = 300;

                grpBenachrichtigung.Location = new Point(8, 24);
            }

            // Enabled when the connector supports any one of the three combination features; the
            // stored value is loaded only in that case.
            cbeAppendEmulatedName.Enabled = MarketplaceConnectors.Supports(ushop, Features.ProductCombinationIds) || MarketplaceConnectors.Supports(ushop, Features.ProductCombinationData) || MarketplaceConnectors.Supports(ushop, Features.ProductsByMapping);
            if (cbeAppendEmulatedName.Enabled)
            {
                cbeAppendEmulatedName.Checked = shopSettings.AppendEmulatedVakoNames;
            }

            // Forcing emulated combinations and removing the shop from parent articles both need
            // ProductCombinationIds or ProductsByMapping. Without them the force option is shown
            // unticked.
            cbeForceEmulatedVakos.Enabled = MarketplaceConnectors.Supports(ushop, Features.ProductCombinationIds) || MarketplaceConnectors.Supports(ushop, Features.ProductsByMapping);
            cbeDeleteShopsFromFater.Enabled = MarketplaceConnectors.Supports(ushop, Features.ProductCombinationIds) || MarketplaceConnectors.Supports(ushop, Features.ProductsByMapping);
            if (cbeForceEmulatedVakos.Enabled)
            {
                cbeForceEmulatedVakos.Checked = shopSettings.ForceEmulatedVakos;
            }
            else
            {
                cbeForceEmulatedVakos.Checked = false;
            }

            // Ticked only when the force option is ticked, which mirrors the rule Save applies.
            cbeDeleteShopsFromFater.Checked = shopSettings.RemoveShopFromFather;
            if (!cbeForceEmulatedVakos.Checked)
            {
                cbeDeleteShopsFromFater.Checked = false;
            }

            cheUseUpcInsteadEan.Checked = shopSettings.UseUpcInsteadEan;

            // Enum values other than these two leave the combo's selection unchanged, and any
            // exception from setting the index is ignored.
            try
            {
                if (shopSettings.VarkombiBildReihenfolge == ShopSettings.VarkombiBildReihenfolgeEnum.ErstVaterDannKind)
                {
                    cbxImageSort.SelectedIndex = 0;
                }
                if (shopSettings.VarkombiBildReihenfolge == ShopSettings.VarkombiBildReihenfolgeEnum.ErstKindDannVater)
                {
                    cbxImageSort.SelectedIndex = 1;
                }
            }
            catch { }

            // NumericUpDown.Value throws if the value lies outside Minimum and Maximum, so the
            // stored value must be within 0 to 99 as set in InitializeComponent.
            nudDeliveryTimeAddition.Value = shopSettings.DeliveryTimeShopAddition;

            cheUseKategorieSort.Checked = shopSettings.UseKategorieSort;

            cheFindUrlInDesc.Checked = shopSettings.FindUrlInDesc;

            cheSwapDescription.Checked = shopSettings.SwitchKurzBeschreibungToBeschreibung;

            cheNurElternBilder.Checked = shopSettings.NurElternBilder;

            // Loads the manufacturer names now, so the add-manufacturers button has data; this
            // happens whether or not the tariff includes DeepL.
            FetchHersteller();
            // Without the DeepL tariff the translator option is unticked and its controls are
            // disabled. Because initialLoadet is still false at this point, no cost notice is
            // shown.
            grpDescTranslator.Enabled = tariff.DeepL;
            if(!tariff.DeepL)
            {
                cheGoogelTranslatorActive.Checked = false;
                cheGoogelTranslatorActive.Enabled = false;
                btnAddHerstellerAsStopwords.Enabled = false;
                simpleButton1.Enabled = false;
                txeStopWord.Enabled = false;
            }

            // The grid is cleared first, so after loading it shows only this shop's stored
            // stopwords.
            dgvDeepLStopwords.Rows.Clear();
            foreach(string currentDeepLStopword in shopSettings.DeepLStopwords)
            {
                AddSelfHerstellerToDgv(currentDeepLStopword);
            }

            // Cross-sellings can be chosen only if the connector supports ProductsRelated;
            // otherwise the box is unticked, so Save stores false.
            if (MarketplaceConnectors.Supports(ushop, Features.ProductsRelated))
            {
                cheLoadCrosssellings.Enabled = true;
                cheLoadCrosssellings.Checked = shopSettings.LoadCrossSellings;
            }
            else
            {
                cheLoadCrosssellings.Enabled = false;
                cheLoadCrosssellings.Checked = false;
            }

            // Set last, so that only checkbox changes made by the user after loading show the
            // translator cost notice.
            initialLoadet = true;
        }

        #endregion

        /// <summary>
        /// Opens the notification mail dialog for this shop. A non-null result is saved immediately
        /// through ShopSettings.Save, independently of this panel's Save.
        /// </summary>
        private void btnBenachrichtigungEMailSettings_Click(object sender, EventArgs e)
        {
            if (_shop?.Settings == null)
                return;

            var result = new FormBenachrichtungsEinstellungen(_shop).ShowDialog<ShopSettings>();

            if (result != null)
            {
                ShopSettings.Save(_shop.UnicornShop, result, "FormBenachrichtungsEinstellungen");
            }
        }
        /// <summary>
        /// Opens the translator developer page in the default browser through the shell.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://developers.google.com/translate/");
        }

        private void cheBenachrichtigungUseEMail_CheckedChanged(object sender, EventArgs e)
        {
            btnBenachrichtigungEMailSettings.Enabled = cheBenachrichtigungUseEMail.Checked;
        }

        /// <summary>
        /// Opens the SMS provider's website when its logo is clicked.
        /// </summary>
        private void OpenSmsTrade(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.smstrade.de");
        }

        /// <summary>
        /// Adds every cached manufacturer name as a stopword row. Repeats are not checked here,
        /// because Save drops duplicates when it stores the list.
        /// </summary>
        private void btnAddHerstellerAsStopwords_Click(object sender, EventArgs e)
        {
            foreach (var herstellerValue in _hersteller)
            {
                AddSelfHerstellerToDgv(herstellerValue.Value);
            }
        }

        /// <summary>
        /// The two cells must match the grid's column order: stopword text first, then the delete
        /// button captioned with _remove.
        /// </summary>
        private void AddSelfHerstellerToDgv(string hersteller)
        {
            var row = new DataGridViewRow();

            var cellCode = new DataGridViewTextBoxCell() { Value = hersteller };
            row.Cells.Add(cellCode);

            var cellRemove = new DataGridViewButtonCell() { Value = _remove };
            row.Cells.Add(cellRemove);

            dgvDeepLStopwords.Rows.Add(row);
        }

        /// <summary>
        /// Reacts only to button-column clicks on data rows (RowIndex &gt;= 0). After confirmation
        /// it removes the row from the grid only; the stored list changes when Save runs.
        /// </summary>
        private void dgvDeepLStopwords_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((sender as DataGridView)?.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                int column = -1;

                if (dgvDeepLStopwords.Columns.Contains("SelfHersteller") && dgvDeepLStopwords.Columns["SelfHersteller"] != null)
                    column = dgvDeepLStopwords.Columns["SelfHersteller"].DisplayIndex;

                if (column == -1)
                    return;

                try
                {
                    var deeplStopword = dgvDeepLStopwords.Rows[e.RowIndex].Cells[column].Value.ToString();

                    if (MessageBoxUnicornWithButtons.Show(true, "Entfernen", "Abbrechen", deeplStopword + " entfernen", "Möchten Sie " + deeplStopword + " nicht mehr\r\nvon der Übersetzung ausschließen ?") == DialogResult.OK)
                        dgvDeepLStopwords.Rows.Remove(dgvDeepLStopwords.Rows[e.RowIndex]);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
        }

        /// <summary>
        /// Adds the typed word only if it has content, then empties the entry box for the next
        /// word.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (txeStopWord.Text.HasContent())
            {
                AddSelfHerstellerToDgv(txeStopWord.Text);
                txeStopWord.Text = "";
            }
        }

        /// <summary>
        /// Moves the selection to the general group whenever visibility changes; any exception is
        /// only logged.
        /// </summary>
        private void PanelAdvancedShopSettings_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                grpAllgemein.Select();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container is disposed only on an explicit dispose, not during
        /// finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, configures and lays out all controls with placeholder captions, which
        /// InitializeLanguage replaces. The grid gets its stopword text column before its delete
        /// button column, which AddSelfHerstellerToDgv and the column lookups rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBenachrichtigungEMailSettings = new DevExpress.XtraEditors.SimpleButton();
            this.txtArtikelSyncCooldown = new DevExpress.XtraEditors.TextEdit();
            this.cheArtikelSyncCooldown = new DevExpress.XtraEditors.CheckEdit();
            this.cheBenachrichtigungUseEMail = new DevExpress.XtraEditors.CheckEdit();
            this.cheBenachrichtigungUseSms = new DevExpress.XtraEditors.CheckEdit();
            this.cheBenachrichtigungActive = new DevExpress.XtraEditors.CheckEdit();
            this.cheGoogelTranslatorActive = new DevExpress.XtraEditors.CheckEdit();
            this.chePortalWizard = new DevExpress.XtraEditors.CheckEdit();
            this.cheKatalogdaten = new DevExpress.XtraEditors.CheckEdit();
            this.cheTextSpinning = new DevExpress.XtraEditors.CheckEdit();
            this.cheNoHtml = new DevExpress.XtraEditors.CheckEdit();
            this.txtIcecatFullUsername = new DevExpress.XtraEditors.TextEdit();
            this.txtIcecatFullPassword = new DevExpress.XtraEditors.TextEdit();
            this.txtSmsAbsender = new DevExpress.XtraEditors.TextEdit();
            this.grpAllgemein = new DevExpress.XtraEditors.GroupControl();
            this.cheLoadCrosssellings = new DevExpress.XtraEditors.CheckEdit();
            this.cheNurElternBilder = new DevExpress.XtraEditors.CheckEdit();
            this.cheSwapDescription = new DevExpress.XtraEditors.CheckEdit();
            this.cbeDeleteShopsFromFater = new DevExpress.XtraEditors.CheckEdit();
            this.cheFindUrlInDesc = new DevExpress.XtraEditors.CheckEdit();
            this.cheUseKategorieSort = new DevExpress.XtraEditors.CheckEdit();
            this.cbxImageSort = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblImageSort = new System.Windows.Forms.Label();
            this.cheUseUpcInsteadEan = new DevExpress.XtraEditors.CheckEdit();
            this.cbeForceEmulatedVakos = new DevExpress.XtraEditors.CheckEdit();
            this.cbeAppendEmulatedName = new DevExpress.XtraEditors.CheckEdit();
            this.grpCheckLieferadresse = new DevExpress.XtraEditors.GroupControl();
            this.lblDifferenceLimit = new System.Windows.Forms.Label();
            this.nudDifferenceLimit = new System.Windows.Forms.NumericUpDown();
            this.cheAdressvalidiererActive = new DevExpress.XtraEditors.CheckEdit();
            this.grpWaehrung = new DevExpress.XtraEditors.GroupControl();
            this.cheCurrencyConverterActive = new DevExpress.XtraEditors.CheckEdit();
            this.grpDescTranslator = new DevExpress.XtraEditors.GroupControl();
            this.label1 = new System.Windows.Forms.Label();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.txeStopWord = new DevExpress.XtraEditors.TextEdit();
            this.btnAddHerstellerAsStopwords = new DevExpress.XtraEditors.SimpleButton();
            this.dgvDeepLStopwords = new System.Windows.Forms.DataGridView();
            this.SelfHersteller = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Delete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.grpPortalkat = new DevExpress.XtraEditors.GroupControl();
            this.groAktualisierungsUnterdrückung = new DevExpress.XtraEditors.GroupControl();
            this.lblSuppressAcutalyzeDo = new System.Windows.Forms.Label();
            this.lblSuppressAcutalyze = new System.Windows.Forms.Label();
            this.grpZusatzoptionen = new DevExpress.XtraEditors.GroupControl();
            this.grpBenachrichtigung = new DevExpress.XtraEditors.GroupControl();
            this.picSmsTrade = new System.Windows.Forms.PictureBox();
            this.lblApiKey = new System.Windows.Forms.Label();
            this.txeApiKey = new DevExpress.XtraEditors.TextEdit();
            this.lblSMSSenderMaxChars = new System.Windows.Forms.Label();
            this.lblSMSSender = new System.Windows.Forms.Label();
            this.grpKatalogdaten = new DevExpress.XtraEditors.GroupControl();
            this.grpIcecat = new DevExpress.XtraEditors.GroupControl();
            this.lblIcecatlanguage = new System.Windows.Forms.Label();
            this.lblIcecatPass = new System.Windows.Forms.Label();
            this.lblIcecatUser = new System.Windows.Forms.Label();
            this.cbeIcecatPreferedLanguage = new DevExpress.XtraEditors.LookUpEdit();
            this.lblKatalogdatenIntervall = new System.Windows.Forms.Label();
            this.cbeKatalogdatenUpdateIntervall = new DevExpress.XtraEditors.LookUpEdit();
            this.grpTextspinning = new DevExpress.XtraEditors.GroupControl();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lblLieferzeitErhöhen = new System.Windows.Forms.Label();
            this.nudDeliveryTimeAddition = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.txtArtikelSyncCooldown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheArtikelSyncCooldown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungUseEMail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungUseSms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheGoogelTranslatorActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePortalWizard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheKatalogdaten.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheTextSpinning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNoHtml.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcecatFullUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcecatFullPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmsAbsender.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAllgemein)).BeginInit();
            this.grpAllgemein.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheLoadCrosssellings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNurElternBilder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheSwapDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeDeleteShopsFromFater.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFindUrlInDesc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseKategorieSort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxImageSort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseUpcInsteadEan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeForceEmulatedVakos.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeAppendEmulatedName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCheckLieferadresse)).BeginInit();
            this.grpCheckLieferadresse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDifferenceLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheAdressvalidiererActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpWaehrung)).BeginInit();
            this.grpWaehrung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheCurrencyConverterActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDescTranslator)).BeginInit();
            this.grpDescTranslator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txeStopWord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeepLStopwords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPortalkat)).BeginInit();
            this.grpPortalkat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groAktualisierungsUnterdrückung)).BeginInit();
            this.groAktualisierungsUnterdrückung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpZusatzoptionen)).BeginInit();
            this.grpZusatzoptionen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBenachrichtigung)).BeginInit();
            this.grpBenachrichtigung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSmsTrade)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeApiKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpKatalogdaten)).BeginInit();
            this.grpKatalogdaten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpIcecat)).BeginInit();
            this.grpIcecat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIcecatPreferedLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeKatalogdatenUpdateIntervall.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTextspinning)).BeginInit();
            this.grpTextspinning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeliveryTimeAddition)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBenachrichtigungEMailSettings
            // 
            this.btnBenachrichtigungEMailSettings.Enabled = false;
            this.btnBenachrichtigungEMailSettings.Location = new System.Drawing.Point(7, 232);
            this.btnBenachrichtigungEMailSettings.Name = "btnBenachrichtigungEMailSettings";
            this.btnBenachrichtigungEMailSettings.Size = new System.Drawing.Size(129, 23);
            this.btnBenachrichtigungEMailSettings.TabIndex = 28;
            this.btnBenachrichtigungEMailSettings.Text = "!! MISSING TRANSLATION !!";
            this.btnBenachrichtigungEMailSettings.Click += new System.EventHandler(this.btnBenachrichtigungEMailSettings_Click);
            // 
            // txtArtikelSyncCooldown
            // 
            this.txtArtikelSyncCooldown.Enabled = false;
            this.txtArtikelSyncCooldown.Location = new System.Drawing.Point(110, 53);
            this.txtArtikelSyncCooldown.Name = "txtArtikelSyncCooldown";
            this.txtArtikelSyncCooldown.Properties.Mask.BeepOnError = true;
            this.txtArtikelSyncCooldown.Properties.Mask.EditMask = "d";
            this.txtArtikelSyncCooldown.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtArtikelSyncCooldown.Size = new System.Drawing.Size(42, 20);
            this.txtArtikelSyncCooldown.TabIndex = 27;
            // 
            // cheArtikelSyncCooldown
            // 
            this.cheArtikelSyncCooldown.Location = new System.Drawing.Point(5, 5);
            this.cheArtikelSyncCooldown.Name = "cheArtikelSyncCooldown";
            this.cheArtikelSyncCooldown.Properties.Appearance.Options.UseTextOptions = true;
            this.cheArtikelSyncCooldown.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheArtikelSyncCooldown.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheArtikelSyncCooldown.Size = new System.Drawing.Size(610, 19);
            this.cheArtikelSyncCooldown.TabIndex = 26;
            this.cheArtikelSyncCooldown.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheArtikelSyncCooldown.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.cheArtikelSyncCooldown.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheBenachrichtigungUseEMail
            // 
            this.cheBenachrichtigungUseEMail.Location = new System.Drawing.Point(5, 207);
            this.cheBenachrichtigungUseEMail.Name = "cheBenachrichtigungUseEMail";
            this.cheBenachrichtigungUseEMail.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheBenachrichtigungUseEMail.Size = new System.Drawing.Size(459, 19);
            this.cheBenachrichtigungUseEMail.TabIndex = 25;
            this.cheBenachrichtigungUseEMail.CheckedChanged += new System.EventHandler(this.cheBenachrichtigungUseEMail_CheckedChanged);
            // 
            // cheBenachrichtigungUseSms
            // 
            this.cheBenachrichtigungUseSms.Location = new System.Drawing.Point(5, 116);
            this.cheBenachrichtigungUseSms.Name = "cheBenachrichtigungUseSms";
            this.cheBenachrichtigungUseSms.Properties.Appearance.Options.UseTextOptions = true;
            this.cheBenachrichtigungUseSms.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheBenachrichtigungUseSms.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheBenachrichtigungUseSms.Size = new System.Drawing.Size(592, 19);
            this.cheBenachrichtigungUseSms.TabIndex = 23;
            // 
            // cheBenachrichtigungActive
            // 
            this.cheBenachrichtigungActive.Location = new System.Drawing.Point(5, 91);
            this.cheBenachrichtigungActive.Name = "cheBenachrichtigungActive";
            this.cheBenachrichtigungActive.Properties.Appearance.Options.UseTextOptions = true;
            this.cheBenachrichtigungActive.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheBenachrichtigungActive.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheBenachrichtigungActive.Size = new System.Drawing.Size(597, 19);
            this.cheBenachrichtigungActive.TabIndex = 22;
            this.cheBenachrichtigungActive.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheBenachrichtigungActive.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.cheBenachrichtigungActive.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheGoogelTranslatorActive
            // 
            this.cheGoogelTranslatorActive.Location = new System.Drawing.Point(5, 5);
            this.cheGoogelTranslatorActive.Name = "cheGoogelTranslatorActive";
            this.cheGoogelTranslatorActive.Properties.Appearance.Options.UseTextOptions = true;
            this.cheGoogelTranslatorActive.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheGoogelTranslatorActive.Properties.Caption = "automatische Übersetzung mit DeepL";
            this.cheGoogelTranslatorActive.Size = new System.Drawing.Size(478, 19);
            this.cheGoogelTranslatorActive.TabIndex = 20;
            this.cheGoogelTranslatorActive.ToolTip = "automatische Übersetzung mit DeepL";
            this.cheGoogelTranslatorActive.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.cheGoogelTranslatorActive.ToolTipTitle = "automatische Übersetzung mit DeepL";
            // 
            // chePortalWizard
            // 
            this.chePortalWizard.Location = new System.Drawing.Point(5, 5);
            this.chePortalWizard.Name = "chePortalWizard";
            this.chePortalWizard.Properties.Appearance.Options.UseTextOptions = true;
            this.chePortalWizard.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.chePortalWizard.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.chePortalWizard.Size = new System.Drawing.Size(610, 19);
            this.chePortalWizard.TabIndex = 19;
            this.chePortalWizard.ToolTip = "!! MISSING TRANSLATION !!";
            this.chePortalWizard.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.chePortalWizard.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheKatalogdaten
            // 
            this.cheKatalogdaten.Location = new System.Drawing.Point(5, 24);
            this.cheKatalogdaten.Name = "cheKatalogdaten";
            this.cheKatalogdaten.Properties.Appearance.Options.UseTextOptions = true;
            this.cheKatalogdaten.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheKatalogdaten.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheKatalogdaten.Size = new System.Drawing.Size(592, 19);
            this.cheKatalogdaten.TabIndex = 18;
            this.cheKatalogdaten.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheKatalogdaten.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.cheKatalogdaten.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheTextSpinning
            // 
            this.cheTextSpinning.Location = new System.Drawing.Point(5, 24);
            this.cheTextSpinning.Name = "cheTextSpinning";
            this.cheTextSpinning.Properties.Appearance.Options.UseTextOptions = true;
            this.cheTextSpinning.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheTextSpinning.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheTextSpinning.Size = new System.Drawing.Size(597, 19);
            this.cheTextSpinning.TabIndex = 17;
            this.cheTextSpinning.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheTextSpinning.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.cheTextSpinning.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheNoHtml
            // 
            this.cheNoHtml.Location = new System.Drawing.Point(5, 5);
            this.cheNoHtml.Name = "cheNoHtml";
            this.cheNoHtml.Properties.Appearance.Options.UseTextOptions = true;
            this.cheNoHtml.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheNoHtml.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheNoHtml.Size = new System.Drawing.Size(610, 19);
            this.cheNoHtml.TabIndex = 16;
            this.cheNoHtml.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // txtIcecatFullUsername
            // 
            this.txtIcecatFullUsername.Location = new System.Drawing.Point(118, 21);
            this.txtIcecatFullUsername.Name = "txtIcecatFullUsername";
            this.txtIcecatFullUsername.Properties.NullValuePrompt = "!! MISSING TRANSLATION !!";
            this.txtIcecatFullUsername.Properties.NullValuePromptShowForEmptyValue = true;
            this.txtIcecatFullUsername.Size = new System.Drawing.Size(138, 20);
            this.txtIcecatFullUsername.TabIndex = 31;
            // 
            // txtIcecatFullPassword
            // 
            this.txtIcecatFullPassword.Location = new System.Drawing.Point(118, 44);
            this.txtIcecatFullPassword.Name = "txtIcecatFullPassword";
            this.txtIcecatFullPassword.Properties.NullValuePrompt = "!! MISSING TRANSLATION !!";
            this.txtIcecatFullPassword.Properties.NullValuePromptShowForEmptyValue = true;
            this.txtIcecatFullPassword.Properties.UseSystemPasswordChar = true;
            this.txtIcecatFullPassword.Size = new System.Drawing.Size(138, 20);
            this.txtIcecatFullPassword.TabIndex = 32;
            // 
            // txtSmsAbsender
            // 
            this.txtSmsAbsender.Location = new System.Drawing.Point(141, 144);
            this.txtSmsAbsender.Name = "txtSmsAbsender";
            this.txtSmsAbsender.Properties.MaxLength = 11;
            this.txtSmsAbsender.Properties.NullValuePrompt = "!! MISSING TRANSLATION !!";
            this.txtSmsAbsender.Size = new System.Drawing.Size(145, 20);
            this.txtSmsAbsender.TabIndex = 33;
            // 
            // grpAllgemein
            // 
            this.grpAllgemein.Controls.Add(this.cheLoadCrosssellings);
            this.grpAllgemein.Controls.Add(this.cheNurElternBilder);
            this.grpAllgemein.Controls.Add(this.cheSwapDescription);
            this.grpAllgemein.Controls.Add(this.cbeDeleteShopsFromFater);
            this.grpAllgemein.Controls.Add(this.cheFindUrlInDesc);
            this.grpAllgemein.Controls.Add(this.cheUseKategorieSort);
            this.grpAllgemein.Controls.Add(this.cbxImageSort);
            this.grpAllgemein.Controls.Add(this.lblImageSort);
            this.grpAllgemein.Controls.Add(this.cheUseUpcInsteadEan);
            this.grpAllgemein.Controls.Add(this.cbeForceEmulatedVakos);
            this.grpAllgemein.Controls.Add(this.cbeAppendEmulatedName);
            this.grpAllgemein.Controls.Add(this.cheNoHtml);
            this.grpAllgemein.Location = new System.Drawing.Point(3, 3);
            this.grpAllgemein.Name = "grpAllgemein";
            this.grpAllgemein.ShowCaption = false;
            this.grpAllgemein.Size = new System.Drawing.Size(620, 228);
            this.grpAllgemein.TabIndex = 34;
            this.grpAllgemein.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheLoadCrosssellings
            // 
            this.cheLoadCrosssellings.Location = new System.Drawing.Point(344, 130);
            this.cheLoadCrosssellings.Name = "cheLoadCrosssellings";
            this.cheLoadCrosssellings.Properties.Appearance.Options.UseTextOptions = true;
            this.cheLoadCrosssellings.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheLoadCrosssellings.Properties.Caption = "Crosssellings laden";
            this.cheLoadCrosssellings.Size = new System.Drawing.Size(261, 19);
            this.cheLoadCrosssellings.TabIndex = 39;
            this.cheLoadCrosssellings.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // cheNurElternBilder
            // 
            this.cheNurElternBilder.Location = new System.Drawing.Point(5, 180);
            this.cheNurElternBilder.Name = "cheNurElternBilder";
            this.cheNurElternBilder.Properties.Appearance.Options.UseTextOptions = true;
            this.cheNurElternBilder.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheNurElternBilder.Properties.Caption = "Nur Bilder der Vaterartikel laden";
            this.cheNurElternBilder.Size = new System.Drawing.Size(302, 19);
            this.cheNurElternBilder.TabIndex = 38;
            this.cheNurElternBilder.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // cheSwapDescription
            // 
            this.cheSwapDescription.Location = new System.Drawing.Point(344, 155);
            this.cheSwapDescription.Name = "cheSwapDescription";
            this.cheSwapDescription.Properties.Appearance.Options.UseTextOptions = true;
            this.cheSwapDescription.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheSwapDescription.Properties.Caption = "Kurzbeschreibung statt Beschreibung";
            this.cheSwapDescription.Size = new System.Drawing.Size(261, 19);
            this.cheSwapDescription.TabIndex = 37;
            this.cheSwapDescription.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // cbeDeleteShopsFromFater
            // 
            this.cbeDeleteShopsFromFater.Location = new System.Drawing.Point(5, 80);
            this.cbeDeleteShopsFromFater.Name = "cbeDeleteShopsFromFater";
            this.cbeDeleteShopsFromFater.Properties.Appearance.Options.UseTextOptions = true;
            this.cbeDeleteShopsFromFater.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbeDeleteShopsFromFater.Properties.Caption = "Shop von Vaterartikeln entfernen";
            this.cbeDeleteShopsFromFater.Size = new System.Drawing.Size(610, 19);
            this.cbeDeleteShopsFromFater.TabIndex = 36;
            this.cbeDeleteShopsFromFater.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // cheFindUrlInDesc
            // 
            this.cheFindUrlInDesc.Location = new System.Drawing.Point(5, 155);
            this.cheFindUrlInDesc.Name = "cheFindUrlInDesc";
            this.cheFindUrlInDesc.Properties.Appearance.Options.UseTextOptions = true;
            this.cheFindUrlInDesc.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheFindUrlInDesc.Properties.Caption = "Kategoriesortierung";
            this.cheFindUrlInDesc.Size = new System.Drawing.Size(302, 19);
            this.cheFindUrlInDesc.TabIndex = 35;
            this.cheFindUrlInDesc.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // cheUseKategorieSort
            // 
            this.cheUseKategorieSort.Location = new System.Drawing.Point(5, 130);
            this.cheUseKategorieSort.Name = "cheUseKategorieSort";
            this.cheUseKategorieSort.Properties.Appearance.Options.UseTextOptions = true;
            this.cheUseKategorieSort.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheUseKategorieSort.Properties.Caption = "Kategoriesortierung beachten (starke CPU-Last!)";
            this.cheUseKategorieSort.Size = new System.Drawing.Size(297, 19);
            this.cheUseKategorieSort.TabIndex = 34;
            this.cheUseKategorieSort.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // cbxImageSort
            // 
            this.cbxImageSort.Location = new System.Drawing.Point(344, 203);
            this.cbxImageSort.Name = "cbxImageSort";
            this.cbxImageSort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxImageSort.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxImageSort.Size = new System.Drawing.Size(261, 20);
            this.cbxImageSort.TabIndex = 33;
            // 
            // lblImageSort
            // 
            this.lblImageSort.AutoSize = true;
            this.lblImageSort.Location = new System.Drawing.Point(4, 206);
            this.lblImageSort.Name = "lblImageSort";
            this.lblImageSort.Size = new System.Drawing.Size(217, 13);
            this.lblImageSort.TabIndex = 20;
            this.lblImageSort.Text = "Bildreihenfolge bei Variationskombinationen:";
            // 
            // cheUseUpcInsteadEan
            // 
            this.cheUseUpcInsteadEan.Location = new System.Drawing.Point(5, 105);
            this.cheUseUpcInsteadEan.Name = "cheUseUpcInsteadEan";
            this.cheUseUpcInsteadEan.Properties.Appearance.Options.UseTextOptions = true;
            this.cheUseUpcInsteadEan.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheUseUpcInsteadEan.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheUseUpcInsteadEan.Size = new System.Drawing.Size(610, 19);
            this.cheUseUpcInsteadEan.TabIndex = 19;
            this.cheUseUpcInsteadEan.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // cbeForceEmulatedVakos
            // 
            this.cbeForceEmulatedVakos.Location = new System.Drawing.Point(5, 55);
            this.cbeForceEmulatedVakos.Name = "cbeForceEmulatedVakos";
            this.cbeForceEmulatedVakos.Properties.Appearance.Options.UseTextOptions = true;
            this.cbeForceEmulatedVakos.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbeForceEmulatedVakos.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cbeForceEmulatedVakos.Size = new System.Drawing.Size(610, 19);
            this.cbeForceEmulatedVakos.TabIndex = 18;
            this.cbeForceEmulatedVakos.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // cbeAppendEmulatedName
            // 
            this.cbeAppendEmulatedName.Location = new System.Drawing.Point(5, 30);
            this.cbeAppendEmulatedName.Name = "cbeAppendEmulatedName";
            this.cbeAppendEmulatedName.Properties.Appearance.Options.UseTextOptions = true;
            this.cbeAppendEmulatedName.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbeAppendEmulatedName.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cbeAppendEmulatedName.Size = new System.Drawing.Size(610, 19);
            this.cbeAppendEmulatedName.TabIndex = 17;
            this.cbeAppendEmulatedName.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // grpCheckLieferadresse
            // 
            this.grpCheckLieferadresse.Controls.Add(this.lblDifferenceLimit);
            this.grpCheckLieferadresse.Controls.Add(this.nudDifferenceLimit);
            this.grpCheckLieferadresse.Controls.Add(this.cheAdressvalidiererActive);
            this.grpCheckLieferadresse.Location = new System.Drawing.Point(3, 237);
            this.grpCheckLieferadresse.Name = "grpCheckLieferadresse";
            this.grpCheckLieferadresse.ShowCaption = false;
            this.grpCheckLieferadresse.Size = new System.Drawing.Size(620, 68);
            this.grpCheckLieferadresse.TabIndex = 35;
            this.grpCheckLieferadresse.Text = "groupControl1";
            // 
            // lblDifferenceLimit
            // 
            this.lblDifferenceLimit.AutoSize = true;
            this.lblDifferenceLimit.Location = new System.Drawing.Point(61, 39);
            this.lblDifferenceLimit.Name = "lblDifferenceLimit";
            this.lblDifferenceLimit.Size = new System.Drawing.Size(144, 13);
            this.lblDifferenceLimit.TabIndex = 44;
            this.lblDifferenceLimit.Text = "!! MISSING TRANSLATION !!";
            // 
            // nudDifferenceLimit
            // 
            this.nudDifferenceLimit.Enabled = false;
            this.nudDifferenceLimit.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudDifferenceLimit.Location = new System.Drawing.Point(7, 37);
            this.nudDifferenceLimit.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudDifferenceLimit.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudDifferenceLimit.Name = "nudDifferenceLimit";
            this.nudDifferenceLimit.Size = new System.Drawing.Size(48, 21);
            this.nudDifferenceLimit.TabIndex = 43;
            this.nudDifferenceLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudDifferenceLimit.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // cheAdressvalidiererActive
            // 
            this.cheAdressvalidiererActive.Location = new System.Drawing.Point(5, 5);
            this.cheAdressvalidiererActive.Name = "cheAdressvalidiererActive";
            this.cheAdressvalidiererActive.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheAdressvalidiererActive.Size = new System.Drawing.Size(610, 19);
            this.cheAdressvalidiererActive.TabIndex = 42;
            this.cheAdressvalidiererActive.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheAdressvalidiererActive.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.cheAdressvalidiererActive.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // grpWaehrung
            // 
            this.grpWaehrung.Controls.Add(this.cheCurrencyConverterActive);
            this.grpWaehrung.Location = new System.Drawing.Point(3, 360);
            this.grpWaehrung.Name = "grpWaehrung";
            this.grpWaehrung.ShowCaption = false;
            this.grpWaehrung.Size = new System.Drawing.Size(620, 33);
            this.grpWaehrung.TabIndex = 36;
            this.grpWaehrung.Text = "groupControl1";
            // 
            // cheCurrencyConverterActive
            // 
            this.cheCurrencyConverterActive.Location = new System.Drawing.Point(5, 5);
            this.cheCurrencyConverterActive.Name = "cheCurrencyConverterActive";
            this.cheCurrencyConverterActive.Properties.Appearance.Options.UseTextOptions = true;
            this.cheCurrencyConverterActive.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cheCurrencyConverterActive.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheCurrencyConverterActive.Size = new System.Drawing.Size(610, 19);
            this.cheCurrencyConverterActive.TabIndex = 36;
            this.cheCurrencyConverterActive.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheCurrencyConverterActive.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.cheCurrencyConverterActive.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // grpDescTranslator
            // 
            this.grpDescTranslator.Controls.Add(this.label1);
            this.grpDescTranslator.Controls.Add(this.simpleButton1);
            this.grpDescTranslator.Controls.Add(this.txeStopWord);
            this.grpDescTranslator.Controls.Add(this.btnAddHerstellerAsStopwords);
            this.grpDescTranslator.Controls.Add(this.dgvDeepLStopwords);
            this.grpDescTranslator.Controls.Add(this.cheGoogelTranslatorActive);
            this.grpDescTranslator.Location = new System.Drawing.Point(3, 399);
            this.grpDescTranslator.Name = "grpDescTranslator";
            this.grpDescTranslator.ShowCaption = false;
            this.grpDescTranslator.Size = new System.Drawing.Size(620, 165);
            this.grpDescTranslator.TabIndex = 37;
            this.grpDescTranslator.Text = "groupControl1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 13);
            this.label1.TabIndex = 37;
            this.label1.Text = "nicht zu übersetzendes Wort (sog. Stopword):";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(5, 137);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(238, 23);
            this.simpleButton1.TabIndex = 33;
            this.simpleButton1.Text = "Stopword hinzufügen";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // txeStopWord
            // 
            this.txeStopWord.EditValue = "";
            this.txeStopWord.Location = new System.Drawing.Point(4, 111);
            this.txeStopWord.Name = "txeStopWord";
            this.txeStopWord.Properties.NullValuePromptShowForEmptyValue = true;
            this.txeStopWord.Size = new System.Drawing.Size(239, 20);
            this.txeStopWord.TabIndex = 32;
            // 
            // btnAddHerstellerAsStopwords
            // 
            this.btnAddHerstellerAsStopwords.Location = new System.Drawing.Point(4, 30);
            this.btnAddHerstellerAsStopwords.Name = "btnAddHerstellerAsStopwords";
            this.btnAddHerstellerAsStopwords.Size = new System.Drawing.Size(238, 23);
            this.btnAddHerstellerAsStopwords.TabIndex = 29;
            this.btnAddHerstellerAsStopwords.Text = "Hersteller nicht übersetzen";
            this.btnAddHerstellerAsStopwords.Click += new System.EventHandler(this.btnAddHerstellerAsStopwords_Click);
            // 
            // dgvDeepLStopwords
            // 
            this.dgvDeepLStopwords.AllowUserToAddRows = false;
            this.dgvDeepLStopwords.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDeepLStopwords.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDeepLStopwords.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelfHersteller,
            this.Delete});
            this.dgvDeepLStopwords.Location = new System.Drawing.Point(249, 30);
            this.dgvDeepLStopwords.Name = "dgvDeepLStopwords";
            this.dgvDeepLStopwords.RowHeadersVisible = false;
            this.dgvDeepLStopwords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvDeepLStopwords.Size = new System.Drawing.Size(366, 130);
            this.dgvDeepLStopwords.TabIndex = 21;
            this.dgvDeepLStopwords.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDeepLStopwords_CellContentClick);
            // 
            // SelfHersteller
            // 
            this.SelfHersteller.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.SelfHersteller.HeaderText = "Stopword";
            this.SelfHersteller.Name = "SelfHersteller";
            this.SelfHersteller.ReadOnly = true;
            // 
            // Delete
            // 
            this.Delete.HeaderText = "Löschen";
            this.Delete.MinimumWidth = 60;
            this.Delete.Name = "Delete";
            this.Delete.ReadOnly = true;
            this.Delete.Width = 78;
            // 
            // grpPortalkat
            // 
            this.grpPortalkat.Controls.Add(this.chePortalWizard);
            this.grpPortalkat.Location = new System.Drawing.Point(3, 570);
            this.grpPortalkat.Name = "grpPortalkat";
            this.grpPortalkat.ShowCaption = false;
            this.grpPortalkat.Size = new System.Drawing.Size(620, 72);
            this.grpPortalkat.TabIndex = 38;
            this.grpPortalkat.Text = "groupControl1";
            // 
            // groAktualisierungsUnterdrückung
            // 
            this.groAktualisierungsUnterdrückung.Controls.Add(this.lblSuppressAcutalyzeDo);
            this.groAktualisierungsUnterdrückung.Controls.Add(this.lblSuppressAcutalyze);
            this.groAktualisierungsUnterdrückung.Controls.Add(this.cheArtikelSyncCooldown);
            this.groAktualisierungsUnterdrückung.Controls.Add(this.txtArtikelSyncCooldown);
            this.groAktualisierungsUnterdrückung.Location = new System.Drawing.Point(3, 648);
            this.groAktualisierungsUnterdrückung.Name = "groAktualisierungsUnterdrückung";
            this.groAktualisierungsUnterdrückung.ShowCaption = false;
            this.groAktualisierungsUnterdrückung.Size = new System.Drawing.Size(620, 82);
            this.groAktualisierungsUnterdrückung.TabIndex = 39;
            this.groAktualisierungsUnterdrückung.Text = "groupControl1";
            // 
            // lblSuppressAcutalyzeDo
            // 
            this.lblSuppressAcutalyzeDo.AutoSize = true;
            this.lblSuppressAcutalyzeDo.Location = new System.Drawing.Point(158, 56);
            this.lblSuppressAcutalyzeDo.Name = "lblSuppressAcutalyzeDo";
            this.lblSuppressAcutalyzeDo.Size = new System.Drawing.Size(144, 13);
            this.lblSuppressAcutalyzeDo.TabIndex = 29;
            this.lblSuppressAcutalyzeDo.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblSuppressAcutalyze
            // 
            this.lblSuppressAcutalyze.AutoSize = true;
            this.lblSuppressAcutalyze.Location = new System.Drawing.Point(4, 57);
            this.lblSuppressAcutalyze.Name = "lblSuppressAcutalyze";
            this.lblSuppressAcutalyze.Size = new System.Drawing.Size(144, 13);
            this.lblSuppressAcutalyze.TabIndex = 28;
            this.lblSuppressAcutalyze.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpZusatzoptionen
            // 
            this.grpZusatzoptionen.Controls.Add(this.grpBenachrichtigung);
            this.grpZusatzoptionen.Controls.Add(this.grpKatalogdaten);
            this.grpZusatzoptionen.Controls.Add(this.grpTextspinning);
            this.grpZusatzoptionen.Location = new System.Drawing.Point(3, 736);
            this.grpZusatzoptionen.Name = "grpZusatzoptionen";
            this.grpZusatzoptionen.Size = new System.Drawing.Size(620, 491);
            this.grpZusatzoptionen.TabIndex = 40;
            this.grpZusatzoptionen.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpBenachrichtigung
            // 
            this.grpBenachrichtigung.Controls.Add(this.picSmsTrade);
            this.grpBenachrichtigung.Controls.Add(this.lblApiKey);
            this.grpBenachrichtigung.Controls.Add(this.txeApiKey);
            this.grpBenachrichtigung.Controls.Add(this.lblSMSSenderMaxChars);
            this.grpBenachrichtigung.Controls.Add(this.lblSMSSender);
            this.grpBenachrichtigung.Controls.Add(this.cheBenachrichtigungActive);
            this.grpBenachrichtigung.Controls.Add(this.cheBenachrichtigungUseSms);
            this.grpBenachrichtigung.Controls.Add(this.txtSmsAbsender);
            this.grpBenachrichtigung.Controls.Add(this.cheBenachrichtigungUseEMail);
            this.grpBenachrichtigung.Controls.Add(this.btnBenachrichtigungEMailSettings);
            this.grpBenachrichtigung.Location = new System.Drawing.Point(8, 221);
            this.grpBenachrichtigung.Name = "grpBenachrichtigung";
            this.grpBenachrichtigung.Size = new System.Drawing.Size(607, 262);
            this.grpBenachrichtigung.TabIndex = 3;
            this.grpBenachrichtigung.Text = "!! MISSING TRANSLATION !!";
            // 
            // picSmsTrade
            // 
            this.picSmsTrade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSmsTrade.Image = global::Draderel.Properties.Resources.smstrade;
            this.picSmsTrade.Location = new System.Drawing.Point(427, 24);
            this.picSmsTrade.Name = "picSmsTrade";
            this.picSmsTrade.Size = new System.Drawing.Size(165, 50);
            this.picSmsTrade.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSmsTrade.TabIndex = 37;
            this.picSmsTrade.TabStop = false;
            this.picSmsTrade.Click += new System.EventHandler(this.OpenSmsTrade);
            // 
            // lblApiKey
            // 
            this.lblApiKey.AutoSize = true;
            this.lblApiKey.Location = new System.Drawing.Point(5, 177);
            this.lblApiKey.Name = "lblApiKey";
            this.lblApiKey.Size = new System.Drawing.Size(129, 13);
            this.lblApiKey.TabIndex = 35;
            this.lblApiKey.Text = "SMS Trade Gateway Key:";
            // 
            // txeApiKey
            // 
            this.txeApiKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txeApiKey.Location = new System.Drawing.Point(141, 174);
            this.txeApiKey.Name = "txeApiKey";
            this.txeApiKey.Properties.MaxLength = 50;
            this.txeApiKey.Size = new System.Drawing.Size(451, 20);
            this.txeApiKey.TabIndex = 36;
            // 
            // lblSMSSenderMaxChars
            // 
            this.lblSMSSenderMaxChars.AutoSize = true;
            this.lblSMSSenderMaxChars.Location = new System.Drawing.Point(292, 147);
            this.lblSMSSenderMaxChars.Name = "lblSMSSenderMaxChars";
            this.lblSMSSenderMaxChars.Size = new System.Drawing.Size(144, 13);
            this.lblSMSSenderMaxChars.TabIndex = 34;
            this.lblSMSSenderMaxChars.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblSMSSender
            // 
            this.lblSMSSender.AutoSize = true;
            this.lblSMSSender.Location = new System.Drawing.Point(5, 147);
            this.lblSMSSender.Name = "lblSMSSender";
            this.lblSMSSender.Size = new System.Drawing.Size(148, 13);
            this.lblSMSSender.TabIndex = 24;
            this.lblSMSSender.Text = "!! MISSING TRANSLATION !!:";
            // 
            // grpKatalogdaten
            // 
            this.grpKatalogdaten.Controls.Add(this.grpIcecat);
            this.grpKatalogdaten.Controls.Add(this.lblKatalogdatenIntervall);
            this.grpKatalogdaten.Controls.Add(this.cheKatalogdaten);
            this.grpKatalogdaten.Controls.Add(this.cbeKatalogdatenUpdateIntervall);
            this.grpKatalogdaten.Location = new System.Drawing.Point(8, 82);
            this.grpKatalogdaten.Name = "grpKatalogdaten";
            this.grpKatalogdaten.Size = new System.Drawing.Size(607, 133);
            this.grpKatalogdaten.TabIndex = 1;
            this.grpKatalogdaten.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpIcecat
            // 
            this.grpIcecat.Controls.Add(this.lblIcecatlanguage);
            this.grpIcecat.Controls.Add(this.lblIcecatPass);
            this.grpIcecat.Controls.Add(this.lblIcecatUser);
            this.grpIcecat.Controls.Add(this.txtIcecatFullUsername);
            this.grpIcecat.Controls.Add(this.txtIcecatFullPassword);
            this.grpIcecat.Controls.Add(this.cbeIcecatPreferedLanguage);
            this.grpIcecat.Location = new System.Drawing.Point(336, 24);
            this.grpIcecat.Name = "grpIcecat";
            this.grpIcecat.Size = new System.Drawing.Size(261, 100);
            this.grpIcecat.TabIndex = 32;
            this.grpIcecat.Text = "Icecat";
            // 
            // lblIcecatlanguage
            // 
            this.lblIcecatlanguage.AutoSize = true;
            this.lblIcecatlanguage.Location = new System.Drawing.Point(6, 73);
            this.lblIcecatlanguage.Name = "lblIcecatlanguage";
            this.lblIcecatlanguage.Size = new System.Drawing.Size(148, 13);
            this.lblIcecatlanguage.TabIndex = 2;
            this.lblIcecatlanguage.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblIcecatPass
            // 
            this.lblIcecatPass.AutoSize = true;
            this.lblIcecatPass.Location = new System.Drawing.Point(5, 47);
            this.lblIcecatPass.Name = "lblIcecatPass";
            this.lblIcecatPass.Size = new System.Drawing.Size(148, 13);
            this.lblIcecatPass.TabIndex = 1;
            this.lblIcecatPass.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblIcecatUser
            // 
            this.lblIcecatUser.AutoSize = true;
            this.lblIcecatUser.Location = new System.Drawing.Point(6, 24);
            this.lblIcecatUser.Name = "lblIcecatUser";
            this.lblIcecatUser.Size = new System.Drawing.Size(148, 13);
            this.lblIcecatUser.TabIndex = 0;
            this.lblIcecatUser.Text = "!! MISSING TRANSLATION !!:";
            // 
            // cbeIcecatPreferedLanguage
            // 
            this.cbeIcecatPreferedLanguage.Location = new System.Drawing.Point(118, 70);
            this.cbeIcecatPreferedLanguage.Name = "cbeIcecatPreferedLanguage";
            this.cbeIcecatPreferedLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeIcecatPreferedLanguage.Properties.NullText = "";
            this.cbeIcecatPreferedLanguage.Properties.PopupSizeable = false;
            this.cbeIcecatPreferedLanguage.Size = new System.Drawing.Size(138, 20);
            this.cbeIcecatPreferedLanguage.TabIndex = 29;
            // 
            // lblKatalogdatenIntervall
            // 
            this.lblKatalogdatenIntervall.AutoSize = true;
            this.lblKatalogdatenIntervall.Location = new System.Drawing.Point(4, 52);
            this.lblKatalogdatenIntervall.Name = "lblKatalogdatenIntervall";
            this.lblKatalogdatenIntervall.Size = new System.Drawing.Size(148, 13);
            this.lblKatalogdatenIntervall.TabIndex = 31;
            this.lblKatalogdatenIntervall.Text = "!! MISSING TRANSLATION !!:";
            // 
            // cbeKatalogdatenUpdateIntervall
            // 
            this.cbeKatalogdatenUpdateIntervall.Location = new System.Drawing.Point(81, 49);
            this.cbeKatalogdatenUpdateIntervall.Name = "cbeKatalogdatenUpdateIntervall";
            this.cbeKatalogdatenUpdateIntervall.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeKatalogdatenUpdateIntervall.Properties.NullText = "";
            this.cbeKatalogdatenUpdateIntervall.Properties.PopupSizeable = false;
            this.cbeKatalogdatenUpdateIntervall.Size = new System.Drawing.Size(218, 20);
            this.cbeKatalogdatenUpdateIntervall.TabIndex = 30;
            // 
            // grpTextspinning
            // 
            this.grpTextspinning.Controls.Add(this.cheTextSpinning);
            this.grpTextspinning.Location = new System.Drawing.Point(8, 24);
            this.grpTextspinning.Name = "grpTextspinning";
            this.grpTextspinning.Size = new System.Drawing.Size(607, 52);
            this.grpTextspinning.TabIndex = 0;
            this.grpTextspinning.Text = "!! MISSING TRANSLATION !!";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.lblLieferzeitErhöhen);
            this.groupControl1.Controls.Add(this.nudDeliveryTimeAddition);
            this.groupControl1.Location = new System.Drawing.Point(3, 311);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(620, 43);
            this.groupControl1.TabIndex = 45;
            this.groupControl1.Text = "groupControl1";
            // 
            // lblLieferzeitErhöhen
            // 
            this.lblLieferzeitErhöhen.AutoSize = true;
            this.lblLieferzeitErhöhen.Location = new System.Drawing.Point(9, 11);
            this.lblLieferzeitErhöhen.Name = "lblLieferzeitErhöhen";
            this.lblLieferzeitErhöhen.Size = new System.Drawing.Size(260, 13);
            this.lblLieferzeitErhöhen.TabIndex = 44;
            this.lblLieferzeitErhöhen.Text = "Lieferzeit für alle Artikel im Shop erhöhen um x Tage:";
            // 
            // nudDeliveryTimeAddition
            // 
            this.nudDeliveryTimeAddition.Location = new System.Drawing.Point(288, 9);
            this.nudDeliveryTimeAddition.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudDeliveryTimeAddition.Name = "nudDeliveryTimeAddition";
            this.nudDeliveryTimeAddition.Size = new System.Drawing.Size(48, 21);
            this.nudDeliveryTimeAddition.TabIndex = 43;
            this.nudDeliveryTimeAddition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PanelAdvancedShopSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.grpZusatzoptionen);
            this.Controls.Add(this.groAktualisierungsUnterdrückung);
            this.Controls.Add(this.grpPortalkat);
            this.Controls.Add(this.grpDescTranslator);
            this.Controls.Add(this.grpWaehrung);
            this.Controls.Add(this.grpCheckLieferadresse);
            this.Controls.Add(this.grpAllgemein);
            this.Name = "PanelAdvancedShopSettings";
            this.Size = new System.Drawing.Size(630, 1230);
            this.VisibleChanged += new System.EventHandler(this.PanelAdvancedShopSettings_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.txtArtikelSyncCooldown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheArtikelSyncCooldown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungUseEMail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungUseSms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheGoogelTranslatorActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePortalWizard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheKatalogdaten.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheTextSpinning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNoHtml.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcecatFullUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcecatFullPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmsAbsender.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAllgemein)).EndInit();
            this.grpAllgemein.ResumeLayout(false);
            this.grpAllgemein.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheLoadCrosssellings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNurElternBilder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheSwapDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeDeleteShopsFromFater.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFindUrlInDesc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseKategorieSort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxImageSort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseUpcInsteadEan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeForceEmulatedVakos.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeAppendEmulatedName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCheckLieferadresse)).EndInit();
            this.grpCheckLieferadresse.ResumeLayout(false);
            this.grpCheckLieferadresse.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDifferenceLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheAdressvalidiererActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpWaehrung)).EndInit();
            this.grpWaehrung.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cheCurrencyConverterActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDescTranslator)).EndInit();
            this.grpDescTranslator.ResumeLayout(false);
            this.grpDescTranslator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txeStopWord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeepLStopwords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPortalkat)).EndInit();
            this.grpPortalkat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groAktualisierungsUnterdrückung)).EndInit();
            this.groAktualisierungsUnterdrückung.ResumeLayout(false);
            this.groAktualisierungsUnterdrückung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpZusatzoptionen)).EndInit();
            this.grpZusatzoptionen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpBenachrichtigung)).EndInit();
            this.grpBenachrichtigung.ResumeLayout(false);
            this.grpBenachrichtigung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSmsTrade)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeApiKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpKatalogdaten)).EndInit();
            this.grpKatalogdaten.ResumeLayout(false);
            this.grpKatalogdaten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpIcecat)).EndInit();
            this.grpIcecat.ResumeLayout(false);
            this.grpIcecat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIcecatPreferedLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeKatalogdatenUpdateIntervall.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTextspinning)).EndInit();
            this.grpTextspinning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeliveryTimeAddition)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton btnBenachrichtigungEMailSettings;
        private DevExpress.XtraEditors.TextEdit txtArtikelSyncCooldown;
        private DevExpress.XtraEditors.CheckEdit cheArtikelSyncCooldown;
        private DevExpress.XtraEditors.CheckEdit cheBenachrichtigungUseEMail;
        private DevExpress.XtraEditors.CheckEdit cheBenachrichtigungUseSms;
        private DevExpress.XtraEditors.CheckEdit cheBenachrichtigungActive;
        private DevExpress.XtraEditors.CheckEdit cheGoogelTranslatorActive;
        private DevExpress.XtraEditors.CheckEdit chePortalWizard;
        private DevExpress.XtraEditors.CheckEdit cheKatalogdaten;
        private DevExpress.XtraEditors.CheckEdit cheTextSpinning;
        private DevExpress.XtraEditors.CheckEdit cheNoHtml;
        private DevExpress.XtraEditors.TextEdit txtIcecatFullUsername;
        private DevExpress.XtraEditors.TextEdit txtIcecatFullPassword;
        private DevExpress.XtraEditors.TextEdit txtSmsAbsender;
        private DevExpress.XtraEditors.GroupControl grpAllgemein;
        private DevExpress.XtraEditors.GroupControl grpCheckLieferadresse;
        private System.Windows.Forms.Label lblDifferenceLimit;
        /// <summary>
        /// Limited to 5 to 50 in steps of 5, which is the display range that LoadSettings clamps
        /// to.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudDifferenceLimit;
        private DevExpress.XtraEditors.CheckEdit cheAdressvalidiererActive;
        private DevExpress.XtraEditors.GroupControl grpWaehrung;
        private DevExpress.XtraEditors.CheckEdit cheCurrencyConverterActive;
        private DevExpress.XtraEditors.GroupControl grpDescTranslator;
        private DevExpress.XtraEditors.GroupControl grpPortalkat;
        private DevExpress.XtraEditors.GroupControl groAktualisierungsUnterdrückung;
        private System.Windows.Forms.Label lblSuppressAcutalyzeDo;
        private System.Windows.Forms.Label lblSuppressAcutalyze;
        private DevExpress.XtraEditors.GroupControl grpZusatzoptionen;
        private DevExpress.XtraEditors.GroupControl grpKatalogdaten;
        private DevExpress.XtraEditors.GroupControl grpTextspinning;
        private DevExpress.XtraEditors.GroupControl grpBenachrichtigung;
        private System.Windows.Forms.Label lblSMSSender;
        private DevExpress.XtraEditors.GroupControl grpIcecat;
        private System.Windows.Forms.Label lblIcecatlanguage;
        private System.Windows.Forms.Label lblIcecatPass;
        private System.Windows.Forms.Label lblIcecatUser;
        private System.Windows.Forms.Label lblKatalogdatenIntervall;
        private System.Windows.Forms.Label lblSMSSenderMaxChars;
        private System.Windows.Forms.Label lblApiKey;
        private DevExpress.XtraEditors.TextEdit txeApiKey;
        private System.Windows.Forms.PictureBox picSmsTrade;
        private DevExpress.XtraEditors.CheckEdit cbeAppendEmulatedName;
        private DevExpress.XtraEditors.CheckEdit cbeForceEmulatedVakos;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.CheckEdit cheUseUpcInsteadEan;
        /// <summary>
        /// Holds exactly two entries, whose indices Save and LoadSettings map to the two
        /// image-order enum values.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbxImageSort;
        private System.Windows.Forms.Label lblImageSort;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.Label lblLieferzeitErhöhen;
        /// <summary>
        /// Limited to 0 to 99 days, the range that LoadSettings' stored value must fall within.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudDeliveryTimeAddition;
        private DevExpress.XtraEditors.CheckEdit cheUseKategorieSort;
        private DevExpress.XtraEditors.CheckEdit cheFindUrlInDesc;
        private DevExpress.XtraEditors.CheckEdit cbeDeleteShopsFromFater;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.TextEdit txeStopWord;
        private DevExpress.XtraEditors.SimpleButton btnAddHerstellerAsStopwords;
        /// <summary>
        /// Holds one stopword per row; Save reads its stopword column back into the settings'
        /// DeepLStopwords list.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvDeepLStopwords;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelfHersteller;
        private System.Windows.Forms.DataGridViewButtonColumn Delete;
        private DevExpress.XtraEditors.CheckEdit cheSwapDescription;
        private DevExpress.XtraEditors.CheckEdit cheNurElternBilder;
        private DevExpress.XtraEditors.CheckEdit cheLoadCrosssellings;
        private DevExpress.XtraEditors.LookUpEdit cbeIcecatPreferedLanguage;
        private DevExpress.XtraEditors.LookUpEdit cbeKatalogdatenUpdateIntervall;

        #endregion
    }
}
