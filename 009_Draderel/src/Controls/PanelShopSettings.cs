/*
 * A WinForms user control that shows the settings of one marketplace shop, using DevExpress
 * editors declared as fields here. The constructor builds the designer layout, fills captions and
 * fixed list entries from the language model, and keeps designer sizes for later reference. It
 * then hooks the mouse wheel on the combo boxes and radio groups so that scrolling over them
 * without focus does not change their value. Last, it loads the application settings into a field.
 * Shop-specific state, such as the current shop, the marketplace connector and several remembered
 * selections, is held in private fields for the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;

namespace Draderel.Controls
{
    public partial class PanelShopSettings : UserControl
    {
        /// <summary>
        /// Starts with an empty lambda, so raising the event needs no null check even when no one
        /// has subscribed; the arguments are the shop and a flag.
        /// </summary>
        public event Action<Shop, bool> OnShopActiveChanged = (a, b) => { };

        /// <summary>
        /// Public flag that other code can read or set; nothing in the constructor or the language
        /// setup changes it.
        /// </summary>
        public bool ShopNeedsRefresh;

        /// <summary>
        /// Maps a shop id to its name; readonly, so the same instance lasts for the control's
        /// lifetime and can only be cleared or refilled, not replaced.
        /// </summary>
        private readonly Dictionary<long, string> _dictShopIdName = new Dictionary<long, string>();
        /// <summary>
        /// Maps a Kundengruppe id to its name, keyed by the same long id type as the shop map.
        /// </summary>
        private readonly Dictionary<long, string> _dictKundengruppeIdName = new Dictionary<long, string>();

        private Shop _shop;
        private MarketplaceConnector _marketplace;
        private ApplicationSettings _appSettings;
        private MarketSpecificSettingsPanel panelMarketSettings;

        private readonly Size _originalGrpMarketplaceSettingsSize;
        private readonly int _originalGrpAllgemeinWidth;
        private bool _initialLoaded;
        /// <summary>
        /// This and the next three remembered ids all start at -1 and are kept as long values.
        /// </summary>
        private long _originalPreisAusKundengruppe = -1;
        private long _originalNeukundenKundengruppe = -1;
        private long _originalArticleDetailsFromShop = -1;
        private long _originalOrderAsShop = -1;
        /// <summary>
        /// Nullable, so a missing date stays null rather than taking a default DateTime.
        /// </summary>
        private DateTime? _retourStartDate;
        private IContainer components;
        private DevExpress.XtraEditors.CheckEdit cheUseMarketplaceOrderIdStrategy;
        private DevExpress.XtraEditors.CheckEdit cheUseMarketplaceOrderId;
        private DevExpress.XtraEditors.CheckEdit cheShopActive;
        private DevExpress.XtraEditors.CheckEdit cheShopSyncModeCategory;
        private DevExpress.XtraEditors.CheckEdit cheShopSyncModeArticle;
        private DevExpress.XtraEditors.CheckEdit cheShopSyncModeOrder;
        private System.Windows.Forms.TextBox txbShopOverviewShopName;
        private System.Windows.Forms.Label lblShopOverviewShopName;
        private DevExpress.XtraEditors.GroupControl grpAllgemein;
        private DevExpress.XtraEditors.GroupControl grpSyncMode;
        private DevExpress.XtraEditors.GroupControl grpBestellungen;
        private System.Windows.Forms.Label lblOrderLookupIntervall;
        private System.Windows.Forms.Label lblBestellungsChoice;
        private DevExpress.XtraEditors.GroupControl grpMarketplaceSettings;
        private DevExpress.XtraEditors.GroupControl grpPreis;
        private System.Windows.Forms.Label lblPreisAusKundengruppe;
        private DevExpress.XtraEditors.ComboBoxEdit cbxPreisAusKundengruppe;
        private DevExpress.XtraEditors.CheckEdit cheUsePlayground;
        private System.Windows.Forms.Label lblOrderColor;
        private DevExpress.XtraEditors.CheckEdit cheUseMarketplaceCustomerId;
        private DevExpress.XtraEditors.CheckEdit cheUseMarketplaceZahlung;
        private DevExpress.XtraEditors.TextEdit txeMaximumStock;
        private DevExpress.XtraEditors.CheckEdit cheMaximumStock;
        private DevExpress.XtraEditors.SimpleButton btnFallbackVersandart;
        private DevExpress.XtraEditors.ComboBoxEdit cbxNeukundenKundengruppe;
        private System.Windows.Forms.Label lblNewKdGroup;
        private DevExpress.XtraEditors.SimpleButton btnRunTime;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.ComboBoxEdit cbxPayment;
        private System.Windows.Forms.Label lblPayment;
        private DevExpress.XtraEditors.GroupControl grpAllgemein2;
        private DevExpress.XtraEditors.CheckEdit cheForceSerial;
        private DevExpress.XtraEditors.ComboBoxEdit cbxGetArticleDetails;
        private System.Windows.Forms.Label txtGetArticledetails;
        private DevExpress.XtraEditors.ComboBoxEdit cbxOrderAsShop;
        private System.Windows.Forms.Label txtOrderAsShop;
        private DevExpress.XtraEditors.SimpleButton btnDebitor;
        private DevExpress.XtraEditors.GroupControl grpSonstiges;
        private System.Windows.Forms.Label lblKonfigArticleMode;
        private DevExpress.XtraEditors.ComboBoxEdit cbxKonfigArticleMode;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAutoCompleteUpdate;
        private System.Windows.Forms.Label lblAutoCompleteUpdate;
        private DevExpress.XtraEditors.CheckEdit cheUseWorkflow;
        private DevExpress.XtraEditors.ColorPickEdit cpeOrderColor;
        private DevExpress.XtraEditors.CheckEdit cheZahlungsartNichtAendern;
        private DevExpress.XtraEditors.CheckEdit cheInheritAttributes;
        private DevExpress.XtraEditors.SimpleButton btnPropertiesUebergehen;
        private DevExpress.XtraEditors.CheckEdit cheAutoStorno;
        private DevExpress.XtraEditors.CheckEdit cheHinweisInsteadOfAnmerkung;
        private DevExpress.XtraEditors.SimpleButton btnSprachen;
        private DevExpress.XtraEditors.CheckEdit cheLoadMerkmale;
        private DevExpress.XtraEditors.CheckEdit cheDontSendStorno;
        private DevExpress.XtraEditors.SimpleButton btnClearOtherKdGroupsFromWawiShop;
        private System.Windows.Forms.Label lblFackebestand;
        private DevExpress.XtraEditors.TextEdit txeDefaultStock;
        private DevExpress.XtraEditors.CheckEdit cheForwardPriority;
        private System.Windows.Forms.PictureBox picScheduleDeactivation;
        private DevExpress.XtraEditors.RadioGroup gbxBestellungArtChoice;
        private DevExpress.XtraEditors.RadioGroup gbxOrderLookupIntervall;
        private DevExpress.XtraEditors.GroupControl grpDocumentUpload;
        private DevExpress.XtraEditors.SimpleButton btnChooseDocumentPathUpload;
        private System.Windows.Forms.TextBox txeDocumentPathUpload;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.CheckEdit cheRefundUpload;
        private DevExpress.XtraEditors.CheckEdit cheInvoiceUpload;
        private DevExpress.XtraEditors.SimpleButton btnArtikelLinks;
        private DevExpress.XtraEditors.GroupControl grpStockRules;
        private DevExpress.XtraEditors.CheckEdit cheUseShopBackgroundWorker;
        private DevExpress.XtraEditors.SimpleButton btnShowWawiDeletion;
        private DevExpress.XtraEditors.TextEdit txeShopActivationLimit;
        private DevExpress.XtraEditors.TextEdit txeShopDeactivationLimit;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.CheckEdit cheConsiderStockPolicy;
        private DevExpress.XtraEditors.SimpleButton btnFallbackRetourTrackingIds;
        private DevExpress.XtraEditors.GroupControl grpErrorPush;
        private DevExpress.XtraEditors.SimpleButton btnErrorPushRunTime;
        private DevExpress.XtraEditors.CheckEdit chePushErrorToWawi;
        private DevExpress.XtraEditors.SimpleButton btnErrorsPushReset;
        private DevExpress.XtraEditors.CheckEdit cheRetourenAnMPUebertragen;
        private DevExpress.XtraEditors.CheckEdit cheAlwaysSetAsCompleteVersendet;
        private DevExpress.XtraEditors.CheckEdit cheOnlySetCompleteVersendetOrders;
        private DevExpress.XtraEditors.SimpleButton btnRemoveUnusedAttributes;
        private System.Windows.Forms.TextBox txbOrderSuffix;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.GroupControl grpDocumentDownload;
        private DevExpress.XtraEditors.CheckEdit cheInvoiceFileDownload;
        private DevExpress.XtraEditors.SimpleButton btnChooseDocumentPathDownload;
        private System.Windows.Forms.TextBox txeDocumentPathDownload;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.CheckEdit cheInvoiceDataDownload;
        private DevExpress.XtraEditors.CheckEdit cheDeactivateRequestHash;
        private DevExpress.XtraEditors.SimpleButton btnTruncateRequestHashes;

        /// <summary>
        /// Builds the layout, applies the localized texts, records the designer sizes, wires the
        /// wheel handlers and loads the application settings, in that order.
        /// </summary>
        public PanelShopSettings()
        {
            try
            {
                // Must run first: every control field used below is created here, and
                // InitializeLanguage writes into those controls.
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                // A failure in layout or language setup is logged as a warning before the user is
                // told and the application is asked to exit.
                Log.Warning(e);
                // Showing the message box sits in its own try, because the language model or the
                // message box may itself fail; that second error is only logged and does not stop
                // the call to Application.Exit.
                try
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }
                catch (Exception f)
                {
                    Log.ReleaseVerbose(f);
                }
                // Application.Exit asks the application to close and then returns, so the
                // constructor goes on to run the statements after the catch.
                Application.Exit();
            }

            // Resets _initialLoaded to false through the ExceptionUtils helper, so the field
            // starts out false for a newly built control.
            ExceptionUtils.DoCatched(() => { _initialLoaded = false; }, false, Log.LogLevel.Error);
            // The designer size of the marketplace group and the width of the general group are
            // captured after InitializeComponent, which sets them. Both fields are readonly, so
            // only the constructor can set them and they keep these starting values.
            _originalGrpMarketplaceSettingsSize = grpMarketplaceSettings.Size;
            _originalGrpAllgemeinWidth = this.grpAllgemein.Width;

            // Each combo box and radio group gets a wheel handler that swallows the wheel unless
            // the control holds focus, so scrolling the panel over an unfocused editor leaves its
            // value unchanged.
            cbxAutoCompleteUpdate.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
            cbxGetArticleDetails.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
            cbxKonfigArticleMode.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
            cbxPreisAusKundengruppe.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
            cbxNeukundenKundengruppe.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
            cbxOrderAsShop.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
            cbxPayment.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
            // The radio groups use their own handler because each handler casts the sender to one
            // fixed editor type; attaching a control of a different type to the wrong handler
            // would throw InvalidCastException.
            gbxOrderLookupIntervall.MouseWheel += groupBoxIgnoreMouseWheel_MouseWheel;
            gbxBestellungArtChoice.MouseWheel += groupBoxIgnoreMouseWheel_MouseWheel;

            // Loaded last and kept in a field.
            _appSettings = ApplicationSettings.Load();
        }


        /// <summary>
        /// Writes localized captions into the designer-built controls and fills lists whose entry
        /// order gives each choice its index.
        /// </summary>
        private void InitializeLanguage()
        {
            this.cheUseMarketplaceOrderIdStrategy.Properties.Caption = LanguageModel.GetText("txtAddMarketplace");
            this.cheUseMarketplaceOrderId.Properties.Caption = LanguageModel.GetText("txtUseMarketOrderId");
            this.cheShopActive.Properties.Caption = LanguageModel.GetText("txtShopActive");
            this.cheShopSyncModeCategory.Properties.Caption = LanguageModel.GetText("txtCategory");
            this.cheShopSyncModeArticle.Properties.Caption = LanguageModel.GetText("txtArticle");
            this.cheShopSyncModeOrder.Properties.Caption = LanguageModel.GetText("txtOrder");
            this.lblShopOverviewShopName.Text = LanguageModel.GetText("txtShopname");
            this.lblBestellungsChoice.Text = LanguageModel.GetText("txtBestellungChoice");
            // Besides the description, each of the first two radio items gets a BestellungArtEnum
            // value, so the selected item's value is the enum member rather than a designer value.
            // This needs at least two items in the group.
            this.gbxBestellungArtChoice.Properties.Items[0].Value = ShopSettings.BestellungArtEnum.editableOrders;
            this.gbxBestellungArtChoice.Properties.Items[0].Description = LanguageModel.GetText("txtOnlyEditableOrders");
            this.gbxBestellungArtChoice.Properties.Items[1].Value = ShopSettings.BestellungArtEnum.AllOrders;
            this.gbxBestellungArtChoice.Properties.Items[1].Description = LanguageModel.GetText("txtAlsoPendingOrders");
            this.lblOrderLookupIntervall.Text = LanguageModel.GetText("txtOrderLookupIntervall");
            // Sets descriptions on items 0 to 5, so the designer must have created at least six
            // items or indexing throws ArgumentOutOfRangeException. Items 2 and 3 get fixed German
            // text instead of a language-model key.
            this.gbxOrderLookupIntervall.Properties.Items[0].Description = LanguageModel.GetText("txtLast2DaysTillNow");
            this.gbxOrderLookupIntervall.Properties.Items[1].Description = LanguageModel.GetText("txtLastWeekTillNow");
            this.gbxOrderLookupIntervall.Properties.Items[2].Description = "2 Wochen bis jetzt";
            this.gbxOrderLookupIntervall.Properties.Items[3].Description = "3 Wochen bis jetzt";
            this.gbxOrderLookupIntervall.Properties.Items[4].Description = LanguageModel.GetText("txtLastMonthTillNow");
            this.gbxOrderLookupIntervall.Properties.Items[5].Description = LanguageModel.GetText("txtLastYearTillNow");
            this.grpAllgemein.Text = LanguageModel.GetText("txtAllgemein");
            this.cheUsePlayground.Properties.Caption = LanguageModel.GetText("txtUsePlayground");
            this.grpSyncMode.Text = LanguageModel.GetText("txtSyncMode");
            this.grpBestellungen.Text = LanguageModel.GetText("txtOrders");
            this.cheUseMarketplaceZahlung.Properties.Caption = LanguageModel.GetText("cheUseMarketplaceZahlung");
            this.cheUseMarketplaceCustomerId.Properties.Caption = LanguageModel.GetText("txtUseMarketplaceCustomerId");
            this.lblOrderColor.Text = LanguageModel.GetText("txtOrderColor");
            this.grpMarketplaceSettings.Text = LanguageModel.GetText("txtMarketplace");
            this.grpPreis.Text = LanguageModel.GetText("txtSonstiges");
            this.lblPreisAusKundengruppe.Text = LanguageModel.GetText("txtPriceFromKundengruppe");
            this.cheMaximumStock.Properties.Caption = LanguageModel.GetText("txtMaxLagerbestand");
            this.btnFallbackVersandart.Text = LanguageModel.GetText("txtShippingMethod");
            this.lblNewKdGroup.Text = LanguageModel.GetText("txtNewKdGroup");
            this.btnRunTime.Text = LanguageModel.GetText("txtRuntime");
            this.lblPayment.Text = LanguageModel.GetText("txtPaymentOption");
            // Clearing first means a second call does not duplicate entries. The three payment
            // options then sit at indexes 0, 1 and 2 in the order added, so code that reads the
            // selected index depends on this order.
            this.cbxPayment.Properties.Items.Clear();
            this.cbxPayment.Properties.Items.Add(LanguageModel.GetText("txtTakeFromMP"));
            this.cbxPayment.Properties.Items.Add(LanguageModel.GetText("txtUseMpSpecific"));
            this.cbxPayment.Properties.Items.Add(LanguageModel.GetText("txtUseJustMP"));
            grpAllgemein2.Text = LanguageModel.GetText("txtMoreSettings");
            // The text and tooltip of the serial check edit both come from the language model,
            // using separate keys for the caption and the description.
            cheForceSerial.Text = LanguageModel.GetText("txtForceSerial");
            cheForceSerial.ToolTip = LanguageModel.GetText("txtForceSerialDescription");
            btnDebitor.Text = LanguageModel.GetText("txtDebitorennummer");

            // Four fixed German entries at indexes 0 to 3, cleared first so designer items or an
            // earlier call leave no extras behind.
            this.cbxAutoCompleteUpdate.Properties.Items.Clear();
            this.cbxAutoCompleteUpdate.Properties.Items.Add("nie");
            this.cbxAutoCompleteUpdate.Properties.Items.Add("einer Woche");
            this.cbxAutoCompleteUpdate.Properties.Items.Add("einem Monat");
            this.cbxAutoCompleteUpdate.Properties.Items.Add("einem Quartal");

            // Three fixed German entries at indexes 0 to 2, cleared first for the same reason.
            this.cbxKonfigArticleMode.Properties.Items.Clear();
            this.cbxKonfigArticleMode.Properties.Items.Add("nein");
            this.cbxKonfigArticleMode.Properties.Items.Add("nur Vater ohne Konfigurationsmöglichkeiten");
            this.cbxKonfigArticleMode.Properties.Items.Add("als Variationskombination probieren (experimentell)");
        }

        /// <summary>
        /// When the combo box does not contain the focus, the handler marks the wheel event handled
        /// so the editor ignores it. A focused combo box still reacts to the wheel. The cast works
        /// because WinForms passes HandledMouseEventArgs for MouseWheel events.
        /// </summary>
        private void comboBoxIgnoreMouseWheel_MouseWheel(object sender, MouseEventArgs e)
        {
            // The sender cast assumes the handler is attached only to ComboBoxEdit controls, as
            // the constructor does.
            if (!((DevExpress.XtraEditors.ComboBoxEdit)sender).ContainsFocus)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            }
        }

        /// <summary>
        /// Same rule as the combo box handler, for RadioGroup editors. An unfocused group ignores
        /// the wheel, so scrolling over it cannot move the selection.
        /// </summary>
        private void groupBoxIgnoreMouseWheel_MouseWheel(object sender, MouseEventArgs e)
        {
            // The sender cast assumes the handler is attached only to RadioGroup controls, as the
            // constructor does.
            if (!((DevExpress.XtraEditors.RadioGroup)sender).ContainsFocus)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            }
        }
    }
}
