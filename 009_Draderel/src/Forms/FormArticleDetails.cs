/*
 * Shows one article's marketplace state in a popup form and lets the user edit its article-level
 * settings, reschedule it for add, update or delete, upload its product data and translate its
 * texts. Construction builds the controls, applies localized captions, creates a marketplace
 * connector for the shop and loads the details. The add, update and delete handlers share one
 * sequence: reschedule the article and its variants through `_unicorn`, show a wait form, save the
 * settings, start a `TaskSyncArtikel` limited to this article, reload the details, hide this form
 * and open a fresh copy modally whose closing also closes this one. Settings are always read from
 * and written back to the store as one whole object, so each handler changes only its own part.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Draderel.Addon;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Scheduler.Tasks.Tasks;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraSplashScreen;
    using Templates;

    public partial class FormArticleDetails : FormPopupTemplate
    {
        /// <summary>
        /// Also used as the form's `Name` in `InitializeComponent`.
        /// </summary>
        private const string CsClass = "FormArticleDetails";
        private readonly Shop _shop;
        private readonly Artikel _currentArticle;
        /// <summary>
        /// Built from the shop after the designer setup; its `Supports` checks decide whether the
        /// add confirmation and the shop link are offered, and it supplies the article's shop
        /// address.
        /// </summary>
        private readonly MarketplaceConnector _connector;
        /// <summary>
        /// Store connection shared by every reschedule, flag and settings call in this form; it is
        /// created together with the form and is never replaced.
        /// </summary>
        private readonly DatabaseConnector _unicorn = new DatabaseConnector(new UnicornLogin());
        /// <summary>
        /// Read by `btnHelp_Click`; when it holds entries, one support search is opened for each
        /// code, so three codes open three searches.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _errorCodes = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Starts empty, so the help handler falls back to the error codes until this string gets
        /// content.
        /// </summary>
        private string _helpString = string.Empty;
        /// <summary>
        /// These three values are filled together by `LoadLicenceInfo`. Until then the flag keeps
        /// its default of false, so `btnTranslate_Click` treats translation as not booked.
        /// </summary>
        private bool _deepLAcitve;
        private string _kdnr;
        private string _licenceKey;

        /// <summary>
        /// Stores the shop and article before anything else, because the connector, the detail
        /// loading and every handler read them.
        /// </summary>
        public FormArticleDetails(Shop shop, Artikel currentArticle)
        {
            _shop = shop;
            _currentArticle = currentArticle;
            StartPosition = FormStartPosition.CenterParent;

            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception exception)
            {
                // If the designer setup or the captions fail, the user sees a message and `Close`
                // is requested. Construction still continues afterwards and creates the connector
                // and loads the details.
                Log.Warning(exception);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Error);

                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Error);
            }

            _connector = MarketplaceConnectors.Create(_shop.UnicornShop);
            InitializeDetails(false);

            // Assigning `btnClose` as the cancel button makes Esc click it. Its handler is
            // `btnOk_Click`, so Esc also saves the settings before closing.
            CancelButton = btnClose;
        }

        #region Design

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblArtikelName;
        private SimpleButton btnShipping;
        private SimpleButton btnAddPortalCategory;
        private ValueLabel lblHersteller;
        private ValueLabel lblPrice;
        private ValueLabel lblStatus;
        private SimpleButton btnClose;
        private ValueLabel lblPortalCategory;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.ListBox lsbCategories;
        private System.Windows.Forms.GroupBox grbHood;
        /// <summary>
        /// The check box gates `txtMaxAmount`. Unchecking it resets the amount to "0", and
        /// `SaveArtikelSettings` stores that amount.
        /// </summary>
        private CheckEdit cheMaxAmount;
        private TextEdit txtMaxAmount;
        private ValueLabel lblPriceSale;
        private System.Windows.Forms.GroupBox grpError;
        private System.Windows.Forms.TextBox txbError;
        private SimpleButton btnUpdate;
        private SimpleButton btnAdd;
        private System.Windows.Forms.Label lblDbAction;
        private System.Windows.Forms.Label lblDbStatus;
        private System.Windows.Forms.Label lblDbSuppressed;
        private System.Windows.Forms.Label lblLastProcess;
        private System.Windows.Forms.Label lblDbLastProcess;
        private Label txtOnline;
        private SimpleButton btnDelete;
        private SplashScreenManager splashScreenManager1;
        private Label lblInactiveReasonHead;
        private Label lblInactiveReason;
        private SimpleButton btnHelp;
        private SimpleButton btnProduktdatenUpload;
        private GroupBox grpTranslation;
        private SimpleButton btnTranslate;
        private Label lblArtikeltexteUebersetzen;
        private ComboBoxEdit cbxTranslationLanguage;

        /// <summary>
        /// Replaces the designer placeholder text with localized captions. Each `ValueLabel` gets a
        /// description plus a "none" text and value, which stay until the details are loaded.
        /// </summary>
        private void InitializeLanguage()
        {
            lblArtikelName.Text = LanguageModel.GetText("txtArtikelname");
            btnShipping.Text = LanguageModel.GetText("txtShippingcosts");
            btnAddPortalCategory.Text = LanguageModel.GetText("txtPortalcategory");
            lblHersteller.Description = LanguageModel.GetText("txtHersteller");
            lblHersteller.Text = LanguageModel.GetText("txtNone");
            lblHersteller.Value = LanguageModel.GetText("txtNone");
            lblPrice.Description = LanguageModel.GetText("txtPrice");
            lblPrice.Text = LanguageModel.GetText("txtNone");
            lblPrice.Value = LanguageModel.GetText("txtNone");
            lblStatus.Description = LanguageModel.GetText("txtState");
            lblStatus.Text = LanguageModel.GetText("txtNone");
            lblStatus.Value = LanguageModel.GetText("txtNone");
            btnClose.Text = LanguageModel.GetText("txtClose");
            lblPortalCategory.Description = LanguageModel.GetText("txtPortalcategory");
            lblPortalCategory.Text = LanguageModel.GetText("txtNone");
            lblPortalCategory.Value = LanguageModel.GetText("txtNone");
            lblCategory.Text = LanguageModel.GetText("txtCategories");
            cheMaxAmount.Properties.Caption = LanguageModel.GetText("txtMaxLagerbestand");
            lblPriceSale.Description = LanguageModel.GetText("txtReduced");
            lblPriceSale.Text = LanguageModel.GetText("txtNone");
            lblPriceSale.Value = LanguageModel.GetText("txtNone");
            grpError.Text = LanguageModel.GetText("txtFailure");
            btnUpdate.Text = LanguageModel.GetText("txtScheduleUpdate");
            Text = LanguageModel.GetText("txtArticledetails");
            btnAdd.Text = LanguageModel.GetText("btnScheduleAdd");
            lblLastProcess.Text = LanguageModel.GetText("txtLastProcess") + ":";
            lblDbLastProcess.Text = LanguageModel.GetText("txtNeverOrUnknown");
            btnDelete.Text = LanguageModel.GetText("txtDelete2");
        }

        /// <summary>
        /// Erstellt die Anzeige der Portal-Kategorie
        /// </summary>
        private void SetPortalkatName()
        {
            // An article without a portal id leaves the label at whatever it shows already.
            if (_currentArticle.PortalId.IsNullOrEmpty())
            {
                return;
            }

            // The newline is placed in front so that a name without a path separator still starts
            // on its own line under the label's description.
            var name = Environment.NewLine + _currentArticle.PortalName + " (" + _currentArticle.PortalId + ")";
            // Only the last path segment is kept. For example, the name "Garden > Tools > Rakes"
            // with id 42 becomes "Rakes (42)", because the cut starts three characters after the
            // last " > ". A match can never be at index 0, because the newline comes first, so the
            // test only means "found".
            var lastSpacePos = name.LastIndexOf(" > ", StringComparison.Ordinal);
            if (lastSpacePos > 0)
            {
                name = name.Substring(lastSpacePos + 3);
            }

            lblPortalCategory.Text = name;
        }

        /// <summary>
        /// Opens the category picker modally. Only an OK result changes the article; any other
        /// result leaves it untouched.
        /// </summary>
        private void btnAddPortalCategory_Click(object sender, EventArgs e)
        {
            using (var frm = new FormPortalCategory(_shop, _currentArticle))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Both values go into the user layer of the multi-portal fields. A picked entry
                // without a category gives a null name through `?.` rather than throwing.
                _currentArticle.MultiPortalId.ValueUser = frm.Portalcategory.ID;
                _currentArticle.MultiPortalName.ValueUser = frm.Portalcategory.Category?.Name;
                // Rebuilds the label text from the article after the new values were set.
                SetPortalkatName();
            }
        }

        /// <summary>
        /// Opens the shipping-cost dialog that matches the shop's marketplace. Any marketplace
        /// without a case leaves `versandkosten` null, so nothing is saved.
        /// </summary>
        private void btnShipping_Click(object sender, EventArgs e)
        {
            System.Collections.Generic.Dictionary<string, double> versandkosten = null;

            // Each dialog's group is read after `ShowDialog` returns, whatever the dialog result
            // was, so a dialog closed without confirming still hands back its current group.
            switch (_shop.Market.MarketplaceName)
            {
                case Marketplaces.CDiscount:
                    {
                        var versandkostenForm = new FormCdiscountVersandkosten(_shop, _currentArticle);
                        versandkostenForm.ShowDialog();
                        versandkosten = versandkostenForm.settings.VersandkostenGroup;
                        break;
                    }
                case Marketplaces.Hood:
                    {
                        var vForm = new FormHoodVersandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.settings.VersandkostenGroup;
                        break;
                    }
                case Marketplaces.MeinPaketDe:
                    {
                        var vForm = new FormMeinPaketVersandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.settings.VersandkostenGroup;
                        break;
                    }
                case Marketplaces.Ricardo:
                    {
                        var vForm = new FormRicardoVersandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.settings.VersandkostenGroup;
                        break;
                    }
                case Marketplaces.ManoMano:
                    {
                        var vForm = new FormManoManoVersandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.settings.VersandkostenGroup;
                        break;
                    }
                case Marketplaces.Idealo:
                    {
                        var vForm = new FormIdealoVersandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.settings.VersandkostenGroup;
                        break;
                    }
                // These two marketplace values share the same dialog type.
                case Marketplaces.Check24:
                case Marketplaces.AmazonDE:
                    {
                        var vForm = new FormCheck24Versandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.settings.VersandkostenGroup;
                        break;
                    }
                case Marketplaces.Metro:
                    {
                        var vForm = new FormMetroVersandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.settings.VersandkostenGroup;
                        break;
                    }
                case Marketplaces.Wish:
                    {
                        var vForm = new FormWishVersandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.Settings.VersandkostenGroup;
                        break;
                    }
                case Marketplaces.Otto:
                    {
                        var vForm = new FormOttoVersandkosten(_shop, _currentArticle);
                        vForm.ShowDialog();
                        versandkosten = vForm.settings.VersandkostenGroup;
                        break;
                    }
            }

            // Loads the stored settings, replaces only the shipping group and saves them again, so
            // the other article settings stay as they were.
            if (versandkosten != null)
            {
                var setting = DataModel.UnicornModel.LoadSettings(_shop.UnicornShop, _currentArticle);
                setting.VersandkostenGroup = versandkosten;
                DataModel.UnicornModel.Save(_shop.UnicornShop, _currentArticle, setting);
            }
        }

        /// <summary>
        /// Opens the extra-settings dialog for the one marketplace that has it. For every other
        /// marketplace, the click does nothing.
        /// </summary>
        private void btnOther_Click(object sender, EventArgs e)
        {
            switch (_shop.Market.MarketplaceName)
            {
                case Marketplaces.Hood:
                    var hForm = new FormHoodSonstiges(_shop, _currentArticle);
                    hForm.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Loads the stored settings, lays the current article state over them through `Set`, then
        /// sets the maximum amount. The add, update, delete and close paths all run this before
        /// they start a task or close the form.
        /// </summary>
        private void SaveArtikelSettings()
        {
            var setting = DataModel.UnicornModel.LoadSettings(_shop.UnicornShop, _currentArticle);
            setting.Set(_currentArticle);
            // The numeric mask on `txtMaxAmount` allows only digits. When the box is unchecked,
            // the text was set to "0", so an unchecked box stores 0 and an entered "25" stores 25.
            setting.MaxMenge = Convert.ToInt64(txtMaxAmount.Text);
            DataModel.UnicornModel.Save(_shop.UnicornShop, _currentArticle, setting);
        }

        /// <summary>
        /// Wired to `btnClose`, so closing by button or by Esc always saves the settings first.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveArtikelSettings();
            Close();
        }

        private void cheMaxAmount_CheckedChanged(object sender, EventArgs e)
        {
            if (cheMaxAmount.Checked)
            {
                txtMaxAmount.Enabled = true;
            }
            else
            {
                // The text is reset before disabling, so a value typed earlier is not saved once
                // the box is unchecked.
                txtMaxAmount.Text = @"0";
                txtMaxAmount.Enabled = false;
            }
        }

        /// <summary>
        /// The user is told about the manual update first. Then the article and its variants are
        /// rescheduled with the update action, and the caller name is passed for tracing.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtSetManualUpdate"));
            UArtikel.ReSchedule(_unicorn, _currentArticle, _shop.UnicornShop, ActionValue.Update, "FormArticleDetails.btnUpdate_Click");
            UVariant.ReSchedule(_unicorn, _currentArticle, _shop.UnicornShop, ActionValue.Update, "FormArticleDetails.btnUpdate_Click");

            // Shows the wait form with a caption and description. If setting those fails, the wait
            // form is shown again without text, so the user still sees a wait indicator.
            try
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtPleaseWait"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtArticleIsUpdating"));
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
            }
            // Settings are saved before the task is built, so the sync reads the current maximum
            // amount and article values.
            SaveArtikelSettings();

            var appSettings = ApplicationSettings.Load(_unicorn);
            // A partial update task limited to this one article through `CustomArtikel`, using
            // freshly loaded application settings.
            var taskUpdate = new TaskSyncArtikel(SyncType.UpdatePartial, _shop.UnicornShop, _shop.Settings, appSettings)
            {
                CustomArtikel = _currentArticle
            };
            taskUpdate.Start();

            // Details are reloaded before the wait form is closed and this form is hidden.
            InitializeDetails(false);
            ExceptionUtils.DoCatched(() =>
            {
                SplashScreenManager.CloseForm(false);
            }, false, Log.LogLevel.Error);
            ExceptionUtils.DoCatched(Hide, false, Log.LogLevel.Error);
            
            try
            {
                // A new instance of this form is opened modally with this form as its owner. Its
                // `Closed` handler closes this hidden instance, so the user sees one form at a
                // time and closing the new one ends both. A failure while opening is only logged
                // verbose, and the form then stays hidden.
                FormArticleDetails wait = new FormArticleDetails(_shop, _currentArticle);
                wait.Closed += (s, args) =>
                {
                    Close(); 
                };
                wait.ShowDialog(this);
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

        /// <summary>
        /// The confirmation dialog appears only when the connector cannot check whether the article
        /// is online. With that feature, `action` stays OK and the add goes ahead without asking.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            var isApi = _connector.Supports(Features.CheckArticleIsOnline);
            var action = DialogResult.OK;
            if (!isApi)
            {
                action = MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("btnScheduleAdd"), LanguageModel.GetText("txtCancel"), LanguageModel.GetText("btnReSheduleAdd"), LanguageModel.GetText("txtCheckArticleNotOnline"));
            }
            // Any answer other than OK returns before anything is rescheduled or saved.
            if (action != DialogResult.OK)
            {
                return;
            }
            // The article and its variants are marked for insert before the `Add` sync task
            // starts, in the same sequence as the update handler.
            UArtikel.ReSchedule(_unicorn, _currentArticle, _shop.UnicornShop, ActionValue.Insert, "FormArticleDetails.btnAdd_Click");
            UVariant.ReSchedule(_unicorn, _currentArticle, _shop.UnicornShop, ActionValue.Insert, "FormArticleDetails.btnAdd_Click");

            try
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtPleaseWait"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtArticleIsAdding"));
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }

            SaveArtikelSettings();

            var appSettings = ApplicationSettings.Load(_unicorn);
            var taskUpdate = new TaskSyncArtikel(SyncType.Add, _shop.UnicornShop, _shop.Settings, appSettings)
            {
                CustomArtikel = _currentArticle
            };
            taskUpdate.Start();

            InitializeDetails(false);
            ExceptionUtils.DoCatched(() =>
            {
                SplashScreenManager.CloseForm(false);
            }, false, Log.LogLevel.Error);
            ExceptionUtils.DoCatched(Hide, false, Log.LogLevel.Error);
            
            try
            {
                FormArticleDetails wait = new FormArticleDetails(_shop, _currentArticle);
                wait.Closed += (s, args) =>
                {
                    Close(); 
                };
                wait.ShowDialog(this);
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

        /// <summary>
        /// Asks for confirmation first. Only an OK answer reschedules the article and its variants
        /// with the delete action and starts a `Delete` sync task for this article.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            var action = MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("txtDelete2"), LanguageModel.GetText("txtCancel"), LanguageModel.GetText("txtDeleteArticle"), LanguageModel.GetText("txtAskDeleteArtikelOnMp"));

            //Delete article
            if (action != DialogResult.OK)
            {
                return;
            }
            UArtikel.ReSchedule(_unicorn, _currentArticle, _shop.UnicornShop, ActionValue.Delete, "FormArticleDetails.btnDelete_Click");

            UVariant.ReSchedule(_unicorn, _currentArticle, _shop.UnicornShop, ActionValue.Delete, "FormArticleDetails.btnDelete_Click");
            UVariant.ReSchedule(_unicorn, _currentArticle, _shop.UnicornShop, ActionValue.Delete, "FormArticleDetails.btnDelete_Click");

            try
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtPleaseWait"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtArticleIsDeleting"));
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }

            // The settings are saved here as well, so a delete also keeps the maximum amount and
            // other settings that are shown in the form.
            SaveArtikelSettings();

            var appSettings = ApplicationSettings.Load(_unicorn);
            var taskUpdate = new TaskSyncArtikel(SyncType.Delete, _shop.UnicornShop, _shop.Settings, appSettings)
            {
                CustomArtikel = _currentArticle
            };
            taskUpdate.Start();

            InitializeDetails(false);
            ExceptionUtils.DoCatched(() =>
            {
                SplashScreenManager.CloseForm(false);
            }, false, Log.LogLevel.Error);
            ExceptionUtils.DoCatched(Hide, false, Log.LogLevel.Error);

            try
            {
                FormArticleDetails wait = new FormArticleDetails(_shop, _currentArticle);
                wait.Closed += (s, args) =>
                {
                    Close(); 
                };
                wait.ShowDialog(this);
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

        /// <summary>
        /// There are three cases. With a help text, it is shown and the user is asked whether to
        /// open the documentation; a yes opens one search per error code, or one search for the
        /// help text when there are no codes. Without a help text, the searches for the error codes
        /// open at once. With neither, nothing happens.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            if (_helpString.HasContent())
            {
                MessageBoxUnicorn.Show(true, _helpString);
                var action = MessageBoxUnicornWithButtons.Show(true,
                                                               "Ja",
                                                               "Nein",
                                                                 "Dokumentation",
                                                             "Soll unicorn die Dokumentation öffnen\r\nund zu dem Fehler nach Hilfe suchen?");

                if (action == DialogResult.OK)
                {
                    // Each code opens its own search through `Process.Start`, so several codes
                    // open several browser pages.
                    if (_errorCodes != null && _errorCodes.Count > 0)
                    {
                        foreach(var errorCode in _errorCodes)
                        {
                            Process.Start($"https://portal.vendor.example/support/search/solutions?term={errorCode}");
                        }
                    }
                    else if(_helpString.HasContent())
                    {
                        // The help text is URL-escaped with `Uri.EscapeDataString`, so spaces and
                        // line breaks in it are kept in the search term.
                        Process.Start($"https://portal.vendor.example/support/search/solutions?term={Uri.EscapeDataString(_helpString)}");
                    }
                }
            }
            else if (_errorCodes != null && _errorCodes.Count > 0)
            {
                // Reached only when there is no help text, so no prompt is shown before the
                // searches open.
                foreach (var errorCode in _errorCodes)
                {
                    Process.Start($"https://portal.vendor.example/support/search/solutions?term={errorCode}");
                }
            }
            else if(_helpString.HasContent())
            {
                Process.Start($"https://portal.vendor.example/support/search/solutions?term={Uri.EscapeDataString(_helpString)}");
            }
        }

        /// <summary>
        /// Clears all flags of the article and sets the `Synced` flag with a time one day back,
        /// then starts the marketplace's product data upload under a wait form.
        /// </summary>
        private void btnProduktdatenUpload_Click(object sender, EventArgs e)
        {
            UArtikel.ClearFlags(_unicorn, _shop.UnicornShop, _currentArticle);
            UArtikel.AddFlag(_unicorn, _shop.UnicornShop, _currentArticle, ArtikelFlag.Synced, DateTime.Now.AddDays(-1));

            UArtikel.AddFlag(_unicorn, _shop.UnicornShop, _currentArticle, ArtikelFlag.Synced, DateTime.Now.AddDays(-1));

            try
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtPleaseWait"));
                SplashScreenManager.Default.SetWaitFormDescription("Produktdaten werden erstellt ...");
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }

            // The three tests are independent, but a shop has one marketplace name, so at most one
            // upload starts. Any other marketplace only shows and then closes the wait form.
            if (_shop.Market.MarketplaceName.Equals(Marketplaces.Hitmeister))
            {
                UploadHitmeisterProduktdaten();
            }

            if (_shop.Market.MarketplaceName.Equals(Marketplaces.CDiscount))
            {
                UploadCdiscountProduktdaten();
            }

            if (_shop.Market.MarketplaceName.Equals(Marketplaces.Metro))
            {
                UploadMetroProduktdaten();
            }

            // The wait form is closed here once the upload has been started. The upload callback
            // also tries to close it, and both calls go through `ExceptionUtils.DoCatched`.
            ExceptionUtils.DoCatched(() =>
            {
                SplashScreenManager.CloseForm(false);
            }, false, Log.LogLevel.Error);
        }

        /// <summary>
        /// Stops with a message when the shop settings disable product data listing. If reading
        /// those settings throws, the warning is logged and the upload goes ahead.
        /// </summary>
        private void UploadCdiscountProduktdaten()
        {
            try
            {
                if (_shop.Settings.To<CdiscountShopSettings>().NoProductDataListing)
                {
                    MessageBoxUnicornWithAlert.Show(true, "Sie haben in den unicorn 2 Cdiscount Einstellungen ausgewählt, dass keine CSV Dateien erstellt werden sollen.\r\nDaher können auch keine manuellen CSV Dateien erstellt werden.\r\n\r\nWenn dies abgeändert werden soll, ändern Sie bitte die unicorn 2 Cdiscount Einstellungen diesbezüglich.\r\n");
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // The upload task is limited to this shop id and this article. `GetOrCreate` gives the
            // stored article record, creating it first if needed.
            var b = new TaskUploadEan
            {
                ExplicitUShopId = _shop.UnicornShop.Id,
                ExplicitArticle = UArtikel.GetOrCreate(_unicorn, _shop.UnicornShop, _currentArticle),
            };

            // The flag is captured by the callback, so the result message is shown only on the
            // first `OnUploadedExplicitArticle` event, however often the task raises it.
            var alreadyShown = false;
            b.OnUploadedExplicitArticle += (url) =>
            {
                if (alreadyShown)
                {
                    return;
                }

                ExceptionUtils.DoCatched(() =>
                {
                    SplashScreenManager.CloseForm(false);
                }, false, Log.LogLevel.Error);

                // An empty or null URL means the product data could not be created, and the user
                // is told to switch on logging and retry. Any URL counts as success.
                if (url.IsNullOrEmpty())
                {
                    MessageBoxUnicornWithAlert.Show(true, "Es gab ein Problem beim Erzeugen der Produktdaten.\r\nBitte schalten Sie das Log in unicorn ein,\r\nprobieren den Produktdatenupload erneut\r\nund prüfen anschließend das Log");
                }
                else
                {
                    MessageBoxUnicorn.Show(true, "Die Produktdaten dieses Artikels wurden\r\nerfolgreich zum Marktplatz hochgeladen.");
                }
                alreadyShown = true;
            };

            b.Start();
        }

        /// <summary>
        /// Follows the same steps as the previous upload, but checks the CSV-listing setting and,
        /// on success, offers to open the uploaded data in the browser before showing the success
        /// message.
        /// </summary>
        private void UploadMetroProduktdaten()
        {
            try
            {
                if (_shop.Settings.To<MetroMarketsShopSettings>().NoCsvListing)
                {
                    MessageBoxUnicornWithAlert.Show(true, "Sie haben in den unicorn 2 Metro Einstellungen ausgewählt, dass keine CSV Dateien erstellt werden sollen.\r\nDaher können auch keine manuellen CSV Dateien erstellt werden.\r\n\r\nWenn dies abgeändert werden soll, ändern Sie bitte die unicorn 2 Metro Einstellungen diesbezüglich.\r\n");
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            var b = new TaskUploadEan
            {
                ExplicitUShopId = _shop.UnicornShop.Id,
                ExplicitArticle = UArtikel.GetOrCreate(_unicorn, _shop.UnicornShop, _currentArticle),
            };
            
            var alreadyShown = false;
            b.OnUploadedExplicitArticle += (url) =>
            {
                if (alreadyShown)
                {
                    return;
                }

                ExceptionUtils.DoCatched(() =>
                {
                    SplashScreenManager.CloseForm(false);
                }, false, Log.LogLevel.Error);

                if (url.IsNullOrEmpty())
                {
                    MessageBoxUnicornWithAlert.Show(true, "Es gab ein Problem beim Erzeugen der Produktdaten.\r\nBitte schalten Sie das Log in unicorn ein,\r\nprobieren den Produktdatenupload erneut\r\nund prüfen anschließend das Log");
                }
                else
                {
                    // Only an OK answer opens the returned URL. The success message appears either
                    // way.
                    if (MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Vorschau", "Möchten Sie die hochgeladenen Produktdaten\r\njetzt in Ihrem Browser öffnen?") == DialogResult.OK)
                    {
                        Process.Start(url);
                    }

                    MessageBoxUnicorn.Show(true, "Die Produktdaten dieses Artikels wurden\r\nerfolgreich zum Marktplatz hochgeladen.");
                }
                alreadyShown = true;
            };
            b.Start();
        }

        /// <summary>
        /// Follows the same steps as the previous upload, including the browser preview offer; the
        /// only difference is the shop settings type whose CSV-listing flag is checked.
        /// </summary>
        private void UploadHitmeisterProduktdaten()
        {
            try
            {
                if (_shop.Settings.To<HitmeisterShopSettings>().NoCsvListing)
                {
                    MessageBoxUnicornWithAlert.Show(true, "Sie haben in den unicorn 2 Kaufland Einstellungen ausgewählt, dass keine CSV Dateien erstellt werden sollen.\r\nDaher können auch keine manuellen CSV Dateien erstellt werden.\r\n\r\nWenn dies abgeändert werden soll, ändern Sie bitte die unicorn 2 Kaufland Einstellungen diesbezüglich.\r\n");
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            var b = new TaskUploadEan
            {
                ExplicitUShopId = _shop.UnicornShop.Id,
                ExplicitArticle = UArtikel.GetOrCreate(_unicorn, _shop.UnicornShop, _currentArticle),
            };

            var alreadyShown = false;
            b.OnUploadedExplicitArticle += (url) =>
            {
                if (alreadyShown)
                {
                    return;
                }

                ExceptionUtils.DoCatched(() =>
                {
                    SplashScreenManager.CloseForm(false);
                }, false, Log.LogLevel.Error);

                if (url.IsNullOrEmpty())
                {
                    MessageBoxUnicornWithAlert.Show(true, "Es gab ein Problem beim Erzeugen der Produktdaten.\r\nBitte schalten Sie das Log in unicorn ein,\r\nprobieren den Produktdatenupload erneut\r\nund prüfen anschließend das Log");
                }
                else
                {
                    if (MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Vorschau", "Möchten Sie die hochgeladenen Produktdaten\r\njetzt in Ihrem Browser öffnen?") == DialogResult.OK)
                    {
                        Process.Start(url);
                    }
                    
                    MessageBoxUnicorn.Show(true, "Die Produktdaten dieses Artikels wurden\r\nerfolgreich zum Marktplatz hochgeladen.");
                }
                alreadyShown = true;
            };

            b.Start();
        }

        /// <summary>
        /// Translates the article texts into the language picked in the combo box and writes the
        /// result into the article in the merchandise management database. Each failure inside is
        /// logged with the shop, hides the wait screen and shows a generic error.
        /// </summary>
        private void btnTranslate_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a booked translation option, the customer center is opened with the
                // customer number and licence key as query values, and nothing is translated.
                if (!_deepLAcitve)
                {
                    MessageBoxUnicornWithAlert.Show(true, "Die Zusatzoption \"Übersetzung\" wurde von Ihnen nicht gebucht.\r\n\r\nSie können diese nun in unserem Kundencenter unter dem Punkt\r\nVertragsdaten aktivieren.");
                    Process.Start("https://kundencenter.vendor.example/logoutlogin.php?kdnr=" + _kdnr + "&lk=" + _licenceKey);
                    return;
                }
                // The language is looked up by the combo text. No match returns silently, before
                // any database connection is opened.
                var translatedLanguage = Sprache.Find(cbxTranslationLanguage.Text);
                if (translatedLanguage is null)
                {
                    return;
                }

                // A separate connection built from the shop's access settings is used for reading
                // the article and writing the translations, and the `using` block disposes it on
                // every path.
                using (DatabaseConnector connector = new DatabaseConnector(_shop.Settings.JtlAccess))
                {
                    var tArtikel = TArtikel.GetById(connector, _currentArticle.WawiId, false);
                    if (tArtikel is null)
                    {
                        return;
                    }

                    FormWaitScreen.Show(this, "Die Artikeltext werden geladen ...");
                    // The article is built with the languages the add-on supports, an empty
                    // feature list, quantity 1 and country DE. The add-on's language list is then
                    // also set on the result, which the estimate and the apply step both use.
                    var article = TArtikel.CreateArtikel(connector, _unicorn, _shop.UnicornShop, tArtikel, DeepL.SupportedLanguages, new System.Collections.Generic.List<Features>(), 1, Land.DE);
                    article.SupportedLanguages = DeepL.SupportedLanguages;
                    var addOn = new DeepL(_shop.UnicornShop, _shop.Settings)
                    {
                        SpecificTargetLanguage = translatedLanguage
                    };

                    FormWaitScreen.Show(this, "Der zu erwartende Verbrauch wird berechnet ...");
                    var stop = false;
                    // The estimate is counted in characters. Only a positive value asks the user;
                    // for example, 1200 shows "1200 Zeichen" and lets the user cancel. A value of
                    // zero or below translates without asking.
                    var estimatedConsumption = addOn.GetEstimatedConsumption(connector, _unicorn, article);
                    if (estimatedConsumption > 0)
                    {
                        FormWaitScreen.Hide();
                        if (MessageBoxUnicornWithButtons.Show(true, "Übersetzen", "Abbrechen", "Übersetzen", $"\r\nDie Übersetzung der Artikeltexte in {translatedLanguage.Name}\r\nwird voraussichtlich {estimatedConsumption} Zeichen verbrauchen.\r\n\r\nSoll unicorn 2 nun übersetzen und die fertigen Übersetzungen\r\nin JTL-Wawi im Artikel hinterlegen?\r\n") != DialogResult.OK)
                        {
                            stop = true;
                        }
                    }

                    // The translation is written only if the user did not cancel. The wait screen
                    // is hidden again after the block, so it is closed on both the cancel and the
                    // success path.
                    if (!stop)
                    {
                        FormWaitScreen.Show(this, "Die Artikeltext werden übersetzt ...");
                        addOn.Apply(connector, _unicorn, article);
                        FormWaitScreen.Hide();
                        MessageBoxUnicorn.Show(true, "\r\nDie Text wurden übersetzt und\r\nim Artikel in der Wawi eingepflegt.");
                    }

                    FormWaitScreen.Hide();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, _shop.UnicornShop);
                FormWaitScreen.Hide();
                MessageBoxUnicornWithAlert.Show(true, "Es gab ein Problem beim Übersetzen der Artikeltexte.\r\nBitte schalten Sie das Log in unicorn ein,\r\nprobieren die Übersetzung erneut\r\nund prüfen anschließend das Log");
            }
        }

        /// <summary>
        /// Shows the article's id in the shop and enables the link button, but only when the
        /// connector supports shop links.
        /// </summary>
        private void SetTxtIdImShop(string sId)
        {
            if (!_connector.Supports(Features.LinkToShop))
            {
                return;
            }
            // The control changes go through `InvokeUtil.InvokeIfRequired` with `txtIdImShop` as
            // the target control.
            InvokeUtil.InvokeIfRequired(txtIdImShop, () =>
            {
                // The `?? ""` can never apply here, because `HasContent` already passed.
                if (sId.HasContent())
                {
                    txtIdImShop.Visible = true;
                    txtIdImShop.Text = $"Id im Shop: {sId ?? ""}";
                    btnShowInShop.Visible = true;
                    btnShowInShop.Enabled = true; 
                }
                else
                {
                    // An empty id clears the text and disables the button, but does not hide them.
                    // Once they are shown, they stay visible with no text and a disabled button.
                    txtIdImShop.Text = string.Empty;
                    btnShowInShop.Enabled = false;
                }
            });
        }

        /// <summary>
        /// The URL comes from the connector. An empty result does nothing rather than starting a
        /// process.
        /// </summary>
        private void btnShowInShop_Click(object sender, EventArgs e)
        {
            var url = _connector.GetArtikelUrl(_currentArticle);
            if (url.HasContent())
            {
                Process.Start(url);
            }
        }

        /// <summary>
        /// Reads the translation flag, customer number and licence key in one licence-database
        /// call. `btnTranslate_Click` depends on these values.
        /// </summary>
        private void LoadLicenceInfo()
        {
            DatabaseConnector.DoWith(licence =>
            {
                _deepLAcitve = Lic.IsDeepL(licence);
                _kdnr = Lic.GetKdNr(licence);
                _licenceKey = Lic.GetLicence(licence);
            }, new LicenceLogin());
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base class
        /// release the form.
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
        /// Filled by `SetTxtIdImShop` and shown only when the connector supports shop links. Both
        /// controls start hidden and the button starts disabled.
        /// </summary>
        private TextBox txtIdImShop;
        private Button btnShowInShop;

        /// <summary>
        /// Creates and lays out all controls with placeholder captions, which `InitializeLanguage`
        /// replaces. `btnClose` is wired to `btnOk_Click`. `btnDelete` sits at the same spot as
        /// `btnAdd` and starts hidden. The help, upload, error and link controls also start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormArticleDetails));
            this.lblArtikelName = new System.Windows.Forms.Label();
            this.btnShipping = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddPortalCategory = new DevExpress.XtraEditors.SimpleButton();
            this.lblHersteller = new Draderel.Controls.ValueLabel();
            this.lblPrice = new Draderel.Controls.ValueLabel();
            this.lblStatus = new Draderel.Controls.ValueLabel();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lblPortalCategory = new Draderel.Controls.ValueLabel();
            this.lblCategory = new System.Windows.Forms.Label();
            this.lsbCategories = new System.Windows.Forms.ListBox();
            this.grbHood = new System.Windows.Forms.GroupBox();
            this.cheMaxAmount = new DevExpress.XtraEditors.CheckEdit();
            this.txtMaxAmount = new DevExpress.XtraEditors.TextEdit();
            this.lblPriceSale = new Draderel.Controls.ValueLabel();
            this.grpError = new System.Windows.Forms.GroupBox();
            this.txbError = new System.Windows.Forms.TextBox();
            this.btnUpdate = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.lblDbAction = new System.Windows.Forms.Label();
            this.lblDbStatus = new System.Windows.Forms.Label();
            this.lblDbSuppressed = new System.Windows.Forms.Label();
            this.lblLastProcess = new System.Windows.Forms.Label();
            this.lblDbLastProcess = new System.Windows.Forms.Label();
            this.txtOnline = new System.Windows.Forms.Label();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true);
            this.lblInactiveReasonHead = new System.Windows.Forms.Label();
            this.lblInactiveReason = new System.Windows.Forms.Label();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduktdatenUpload = new DevExpress.XtraEditors.SimpleButton();
            this.grpTranslation = new System.Windows.Forms.GroupBox();
            this.lblArtikeltexteUebersetzen = new System.Windows.Forms.Label();
            this.cbxTranslationLanguage = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnTranslate = new DevExpress.XtraEditors.SimpleButton();
            this.txtIdImShop = new System.Windows.Forms.TextBox();
            this.btnShowInShop = new System.Windows.Forms.Button();
            this.grbHood.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheMaxAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxAmount.Properties)).BeginInit();
            this.grpError.SuspendLayout();
            this.grpTranslation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTranslationLanguage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblArtikelName
            // 
            this.lblArtikelName.AutoSize = true;
            this.lblArtikelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblArtikelName.Location = new System.Drawing.Point(13, 13);
            this.lblArtikelName.Name = "lblArtikelName";
            this.lblArtikelName.Size = new System.Drawing.Size(204, 16);
            this.lblArtikelName.TabIndex = 1;
            this.lblArtikelName.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnShipping
            // 
            this.btnShipping.Location = new System.Drawing.Point(15, 20);
            this.btnShipping.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnShipping.Name = "btnShipping";
            this.btnShipping.Size = new System.Drawing.Size(85, 23);
            this.btnShipping.TabIndex = 21;
            this.btnShipping.Text = "!! MISSING TRANSLATION !!";
            this.btnShipping.Click += new System.EventHandler(this.btnShipping_Click);
            // 
            // btnAddPortalCategory
            // 
            this.btnAddPortalCategory.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAddPortalCategory.Location = new System.Drawing.Point(474, 133);
            this.btnAddPortalCategory.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnAddPortalCategory.Name = "btnAddPortalCategory";
            this.btnAddPortalCategory.Size = new System.Drawing.Size(96, 23);
            this.btnAddPortalCategory.TabIndex = 22;
            this.btnAddPortalCategory.Text = "!! MISSING TRANSLATION !!";
            this.btnAddPortalCategory.Click += new System.EventHandler(this.btnAddPortalCategory_Click);
            // 
            // lblHersteller
            // 
            this.lblHersteller.AutoSize = true;
            this.lblHersteller.Description = "!! MISSING TRANSLATION !!";
            this.lblHersteller.Location = new System.Drawing.Point(13, 33);
            this.lblHersteller.Name = "lblHersteller";
            this.lblHersteller.Size = new System.Drawing.Size(291, 13);
            this.lblHersteller.TabIndex = 26;
            this.lblHersteller.Text = "!! MISSING TRANSLATION !!";
            this.lblHersteller.Value = "!! MISSING TRANSLATION !!";
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.Description = "!! MISSING TRANSLATION !!";
            this.lblPrice.Location = new System.Drawing.Point(13, 79);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(291, 13);
            this.lblPrice.TabIndex = 28;
            this.lblPrice.Text = "!! MISSING TRANSLATION !!";
            this.lblPrice.Value = "!! MISSING TRANSLATION !!";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Description = "!! MISSING TRANSLATION !!";
            this.lblStatus.Location = new System.Drawing.Point(13, 63);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(291, 13);
            this.lblStatus.TabIndex = 33;
            this.lblStatus.Text = "!! MISSING TRANSLATION !!";
            this.lblStatus.Value = "!! MISSING TRANSLATION !!";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(485, 659);
            this.btnClose.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 23);
            this.btnClose.TabIndex = 19;
            this.btnClose.Text = "!! MISSING TRANSLATION !!";
            this.btnClose.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblPortalCategory
            // 
            this.lblPortalCategory.AutoSize = true;
            this.lblPortalCategory.Description = "!! MISSING TRANSLATION !!";
            this.lblPortalCategory.Location = new System.Drawing.Point(11, 134);
            this.lblPortalCategory.Name = "lblPortalCategory";
            this.lblPortalCategory.Size = new System.Drawing.Size(291, 13);
            this.lblPortalCategory.TabIndex = 27;
            this.lblPortalCategory.Text = "!! MISSING TRANSLATION !!";
            this.lblPortalCategory.Value = "!! MISSING TRANSLATION !!";
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(11, 228);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(144, 13);
            this.lblCategory.TabIndex = 37;
            this.lblCategory.Text = "!! MISSING TRANSLATION !!";
            // 
            // lsbCategories
            // 
            this.lsbCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lsbCategories.FormattingEnabled = true;
            this.lsbCategories.Location = new System.Drawing.Point(12, 244);
            this.lsbCategories.Name = "lsbCategories";
            this.lsbCategories.Size = new System.Drawing.Size(560, 69);
            this.lsbCategories.TabIndex = 38;
            // 
            // grbHood
            // 
            this.grbHood.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.grbHood.Controls.Add(this.btnShipping);
            this.grbHood.Location = new System.Drawing.Point(10, 565);
            this.grbHood.Name = "grbHood";
            this.grbHood.Size = new System.Drawing.Size(560, 54);
            this.grbHood.TabIndex = 39;
            this.grbHood.TabStop = false;
            this.grbHood.Text = "Hood";
            this.grbHood.Visible = false;
            // 
            // cheMaxAmount
            // 
            this.cheMaxAmount.Location = new System.Drawing.Point(12, 95);
            this.cheMaxAmount.Name = "cheMaxAmount";
            this.cheMaxAmount.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheMaxAmount.Size = new System.Drawing.Size(266, 19);
            this.cheMaxAmount.TabIndex = 40;
            this.cheMaxAmount.CheckedChanged += new System.EventHandler(this.cheMaxAmount_CheckedChanged);
            // 
            // txtMaxAmount
            // 
            this.txtMaxAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxAmount.EditValue = "0";
            this.txtMaxAmount.Enabled = false;
            this.txtMaxAmount.Location = new System.Drawing.Point(524, 95);
            this.txtMaxAmount.Name = "txtMaxAmount";
            this.txtMaxAmount.Properties.Mask.EditMask = "d";
            this.txtMaxAmount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtMaxAmount.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtMaxAmount.Size = new System.Drawing.Size(48, 20);
            this.txtMaxAmount.TabIndex = 41;
            //
            // lblPriceSale
            //
            this.lblPriceSale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPriceSale.AutoSize = true;
            this.lblPriceSale.Description = "!! MISSING TRANSLATION !!";
            this.lblPriceSale.Location = new System.Drawing.Point(407, 79);
            this.lblPriceSale.Name = "lblPriceSale";
            this.lblPriceSale.Size = new System.Drawing.Size(291, 13);
            this.lblPriceSale.TabIndex = 42;
            this.lblPriceSale.Text = "!! MISSING TRANSLATION !!";
            this.lblPriceSale.Value = "!! MISSING TRANSLATION !!";
            // 
            // grpError
            // 
            this.grpError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpError.Controls.Add(this.txbError);
            this.grpError.Location = new System.Drawing.Point(12, 373);
            this.grpError.Name = "grpError";
            this.grpError.Size = new System.Drawing.Size(560, 100);
            this.grpError.TabIndex = 44;
            this.grpError.TabStop = false;
            this.grpError.Text = "!! MISSING TRANSLATION !!";
            this.grpError.Visible = false;
            // 
            // txbError
            // 
            this.txbError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txbError.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbError.Location = new System.Drawing.Point(6, 12);
            this.txbError.Multiline = true;
            this.txbError.Name = "txbError";
            this.txbError.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbError.Size = new System.Drawing.Size(548, 82);
            this.txbError.TabIndex = 0;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(27, 659);
            this.btnUpdate.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(85, 23);
            this.btnUpdate.TabIndex = 45;
            this.btnUpdate.Text = "!! MISSING TRANSLATION !!";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(127, 658);
            this.btnAdd.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(85, 23);
            this.btnAdd.TabIndex = 46;
            this.btnAdd.Text = "!! MISSING TRANSLATION !!";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblDbAction
            // 
            this.lblDbAction.AutoSize = true;
            this.lblDbAction.Location = new System.Drawing.Point(11, 165);
            this.lblDbAction.Name = "lblDbAction";
            this.lblDbAction.Size = new System.Drawing.Size(53, 13);
            this.lblDbAction.TabIndex = 47;
            this.lblDbAction.Text = "ModQuick";
            // 
            // lblDbStatus
            // 
            this.lblDbStatus.AutoSize = true;
            this.lblDbStatus.Location = new System.Drawing.Point(85, 165);
            this.lblDbStatus.Name = "lblDbStatus";
            this.lblDbStatus.Size = new System.Drawing.Size(71, 13);
            this.lblDbStatus.TabIndex = 48;
            this.lblDbStatus.Text = "Marketplaced";
            // 
            // lblDbSuppressed
            // 
            this.lblDbSuppressed.AutoSize = true;
            this.lblDbSuppressed.Location = new System.Drawing.Point(171, 165);
            this.lblDbSuppressed.Name = "lblDbSuppressed";
            this.lblDbSuppressed.Size = new System.Drawing.Size(161, 13);
            this.lblDbSuppressed.TabIndex = 49;
            this.lblDbSuppressed.Text = "Suppressed (01.01.2015 12:00)";
            // 
            // lblLastProcess
            // 
            this.lblLastProcess.AutoSize = true;
            this.lblLastProcess.Location = new System.Drawing.Point(9, 185);
            this.lblLastProcess.Name = "lblLastProcess";
            this.lblLastProcess.Size = new System.Drawing.Size(99, 13);
            this.lblLastProcess.TabIndex = 50;
            this.lblLastProcess.Text = "letzte Bearbeitung:";
            // 
            // lblDbLastProcess
            // 
            this.lblDbLastProcess.AutoSize = true;
            this.lblDbLastProcess.Location = new System.Drawing.Point(114, 185);
            this.lblDbLastProcess.Name = "lblDbLastProcess";
            this.lblDbLastProcess.Size = new System.Drawing.Size(117, 13);
            this.lblDbLastProcess.TabIndex = 51;
            this.lblDbLastProcess.Text = "noch nicht / unbekannt";
            // 
            // txtOnline
            // 
            this.txtOnline.AutoSize = true;
            this.txtOnline.Location = new System.Drawing.Point(11, 207);
            this.txtOnline.Name = "txtOnline";
            this.txtOnline.Size = new System.Drawing.Size(39, 13);
            this.txtOnline.TabIndex = 52;
            this.txtOnline.Text = "Offline";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(127, 658);
            this.btnDelete.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(85, 23);
            this.btnDelete.TabIndex = 53;
            this.btnDelete.Text = "Löschen";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblInactiveReasonHead
            // 
            this.lblInactiveReasonHead.AutoSize = true;
            this.lblInactiveReasonHead.Location = new System.Drawing.Point(12, 320);
            this.lblInactiveReasonHead.Name = "lblInactiveReasonHead";
            this.lblInactiveReasonHead.Size = new System.Drawing.Size(115, 13);
            this.lblInactiveReasonHead.TabIndex = 54;
            this.lblInactiveReasonHead.Text = "Gründe für Inaktivität:";
            // 
            // lblInactiveReason
            // 
            this.lblInactiveReason.AutoSize = true;
            this.lblInactiveReason.Location = new System.Drawing.Point(12, 338);
            this.lblInactiveReason.Name = "lblInactiveReason";
            this.lblInactiveReason.Size = new System.Drawing.Size(32, 13);
            this.lblInactiveReason.TabIndex = 55;
            this.lblInactiveReason.Text = "keine";
            // 
            // btnHelp
            // 
            this.btnHelp.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.Appearance.Options.UseFont = true;
            this.btnHelp.Enabled = false;
            this.btnHelp.Location = new System.Drawing.Point(495, 363);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 16);
            this.btnHelp.TabIndex = 56;
            this.btnHelp.Text = "Hilfe zu Fehlern";
            this.btnHelp.Visible = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnProduktdatenUpload
            // 
            this.btnProduktdatenUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProduktdatenUpload.Location = new System.Drawing.Point(228, 658);
            this.btnProduktdatenUpload.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnProduktdatenUpload.Name = "btnProduktdatenUpload";
            this.btnProduktdatenUpload.Size = new System.Drawing.Size(138, 23);
            this.btnProduktdatenUpload.TabIndex = 57;
            this.btnProduktdatenUpload.Text = "Produktdaten hochladen";
            this.btnProduktdatenUpload.Visible = false;
            this.btnProduktdatenUpload.Click += new System.EventHandler(this.btnProduktdatenUpload_Click);
            // 
            // grpTranslation
            // 
            this.grpTranslation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpTranslation.Controls.Add(this.lblArtikeltexteUebersetzen);
            this.grpTranslation.Controls.Add(this.cbxTranslationLanguage);
            this.grpTranslation.Controls.Add(this.btnTranslate);
            this.grpTranslation.Location = new System.Drawing.Point(10, 479);
            this.grpTranslation.Name = "grpTranslation";
            this.grpTranslation.Size = new System.Drawing.Size(560, 80);
            this.grpTranslation.TabIndex = 58;
            this.grpTranslation.TabStop = false;
            this.grpTranslation.Text = "Übersetzung";
            // 
            // lblArtikeltexteUebersetzen
            // 
            this.lblArtikeltexteUebersetzen.AutoSize = true;
            this.lblArtikeltexteUebersetzen.Location = new System.Drawing.Point(6, 25);
            this.lblArtikeltexteUebersetzen.Name = "lblArtikeltexteUebersetzen";
            this.lblArtikeltexteUebersetzen.Size = new System.Drawing.Size(135, 13);
            this.lblArtikeltexteUebersetzen.TabIndex = 59;
            this.lblArtikeltexteUebersetzen.Text = "Artikeltexte übersetzen in:";
            // 
            // cbxTranslationLanguage
            // 
            this.cbxTranslationLanguage.Location = new System.Drawing.Point(8, 45);
            this.cbxTranslationLanguage.Name = "cbxTranslationLanguage";
            this.cbxTranslationLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxTranslationLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxTranslationLanguage.Size = new System.Drawing.Size(138, 20);
            this.cbxTranslationLanguage.TabIndex = 34;
            // 
            // btnTranslate
            // 
            this.btnTranslate.Location = new System.Drawing.Point(164, 42);
            this.btnTranslate.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnTranslate.Name = "btnTranslate";
            this.btnTranslate.Size = new System.Drawing.Size(130, 23);
            this.btnTranslate.TabIndex = 21;
            this.btnTranslate.Text = "Jetzt übersetzen!";
            this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
            // 
            // txtIdImShop
            // 
            this.txtIdImShop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Right)));
            this.txtIdImShop.BackColor = System.Drawing.SystemColors.Window;
            this.txtIdImShop.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtIdImShop.Location = new System.Drawing.Point(318, 224);
            this.txtIdImShop.Name = "txtIdImShop";
            this.txtIdImShop.ReadOnly = true;
            this.txtIdImShop.Size = new System.Drawing.Size(200, 14);
            this.txtIdImShop.TabIndex = 60;
            this.txtIdImShop.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdImShop.Visible = false;
            // 
            // btnShowInShop
            // 
            this.btnShowInShop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowInShop.Enabled = false;
            this.btnShowInShop.Location = new System.Drawing.Point(524, 219);
            this.btnShowInShop.Name = "btnShowInShop";
            this.btnShowInShop.Size = new System.Drawing.Size(48, 23);
            this.btnShowInShop.TabIndex = 61;
            this.btnShowInShop.Text = "Link";
            this.btnShowInShop.UseVisualStyleBackColor = true;
            this.btnShowInShop.Visible = false;
            this.btnShowInShop.Click += new System.EventHandler(this.btnShowInShop_Click);
            // 
            // FormArticleDetails
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 694);
            this.Controls.Add(this.btnShowInShop);
            this.Controls.Add(this.txtIdImShop);
            this.Controls.Add(this.grpTranslation);
            this.Controls.Add(this.btnProduktdatenUpload);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblInactiveReason);
            this.Controls.Add(this.lblInactiveReasonHead);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtOnline);
            this.Controls.Add(this.lblDbLastProcess);
            this.Controls.Add(this.lblLastProcess);
            this.Controls.Add(this.lblDbSuppressed);
            this.Controls.Add(this.lblDbStatus);
            this.Controls.Add(this.lblDbAction);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.grpError);
            this.Controls.Add(this.lblPriceSale);
            this.Controls.Add(this.txtMaxAmount);
            this.Controls.Add(this.cheMaxAmount);
            this.Controls.Add(this.grbHood);
            this.Controls.Add(this.lsbCategories);
            this.Controls.Add(this.lblCategory);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblPrice);
            this.Controls.Add(this.lblPortalCategory);
            this.Controls.Add(this.lblHersteller);
            this.Controls.Add(this.btnAddPortalCategory);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblArtikelName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.MinimumSize = new System.Drawing.Size(330, 406);
            this.Name = FormArticleDetails.CsClass;
            this.Text = "!! MISSING TRANSLATION !!";
            this.grbHood.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cheMaxAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxAmount.Properties)).EndInit();
            this.grpError.ResumeLayout(false);
            this.grpError.PerformLayout();
            this.grpTranslation.ResumeLayout(false);
            this.grpTranslation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTranslationLanguage.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
