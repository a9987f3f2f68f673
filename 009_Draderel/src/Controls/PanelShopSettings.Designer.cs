using System.Drawing;
using System.Windows.Forms;

namespace Draderel.Controls
{
    public partial class PanelShopSettings
    {
        // The groups stand one below the other; each lists its controls top down.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cheUseMarketplaceOrderIdStrategy = new DevExpress.XtraEditors.CheckEdit();
            this.cheUseMarketplaceOrderId = new DevExpress.XtraEditors.CheckEdit();
            this.cheShopActive = new DevExpress.XtraEditors.CheckEdit();
            this.cheShopSyncModeCategory = new DevExpress.XtraEditors.CheckEdit();
            this.cheShopSyncModeArticle = new DevExpress.XtraEditors.CheckEdit();
            this.cheShopSyncModeOrder = new DevExpress.XtraEditors.CheckEdit();
            this.txbShopOverviewShopName = new System.Windows.Forms.TextBox();
            this.lblShopOverviewShopName = new System.Windows.Forms.Label();
            this.grpAllgemein = new DevExpress.XtraEditors.GroupControl();
            this.grpSyncMode = new DevExpress.XtraEditors.GroupControl();
            this.grpBestellungen = new DevExpress.XtraEditors.GroupControl();
            this.lblOrderLookupIntervall = new System.Windows.Forms.Label();
            this.lblBestellungsChoice = new System.Windows.Forms.Label();
            this.grpMarketplaceSettings = new DevExpress.XtraEditors.GroupControl();
            this.grpPreis = new DevExpress.XtraEditors.GroupControl();
            this.lblPreisAusKundengruppe = new System.Windows.Forms.Label();
            this.cbxPreisAusKundengruppe = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cheUsePlayground = new DevExpress.XtraEditors.CheckEdit();
            this.lblOrderColor = new System.Windows.Forms.Label();
            this.cheUseMarketplaceCustomerId = new DevExpress.XtraEditors.CheckEdit();
            this.cheUseMarketplaceZahlung = new DevExpress.XtraEditors.CheckEdit();
            this.txeMaximumStock = new DevExpress.XtraEditors.TextEdit();
            this.cheMaximumStock = new DevExpress.XtraEditors.CheckEdit();
            this.btnFallbackVersandart = new DevExpress.XtraEditors.SimpleButton();
            this.cbxNeukundenKundengruppe = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblNewKdGroup = new System.Windows.Forms.Label();
            this.btnRunTime = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
            this.cbxPayment = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblPayment = new System.Windows.Forms.Label();
            this.grpAllgemein2 = new DevExpress.XtraEditors.GroupControl();
            this.cheForceSerial = new DevExpress.XtraEditors.CheckEdit();
            this.cbxGetArticleDetails = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtGetArticledetails = new System.Windows.Forms.Label();
            this.cbxOrderAsShop = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtOrderAsShop = new System.Windows.Forms.Label();
            this.btnDebitor = new DevExpress.XtraEditors.SimpleButton();
            this.grpSonstiges = new DevExpress.XtraEditors.GroupControl();
            this.lblKonfigArticleMode = new System.Windows.Forms.Label();
            this.cbxKonfigArticleMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbxAutoCompleteUpdate = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblAutoCompleteUpdate = new System.Windows.Forms.Label();
            this.cheUseWorkflow = new DevExpress.XtraEditors.CheckEdit();
            this.cpeOrderColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.cheZahlungsartNichtAendern = new DevExpress.XtraEditors.CheckEdit();
            this.cheInheritAttributes = new DevExpress.XtraEditors.CheckEdit();
            this.btnPropertiesUebergehen = new DevExpress.XtraEditors.SimpleButton();
            this.cheAutoStorno = new DevExpress.XtraEditors.CheckEdit();
            this.cheHinweisInsteadOfAnmerkung = new DevExpress.XtraEditors.CheckEdit();
            this.btnSprachen = new DevExpress.XtraEditors.SimpleButton();
            this.cheLoadMerkmale = new DevExpress.XtraEditors.CheckEdit();
            this.cheDontSendStorno = new DevExpress.XtraEditors.CheckEdit();
            this.btnClearOtherKdGroupsFromWawiShop = new DevExpress.XtraEditors.SimpleButton();
            this.lblFackebestand = new System.Windows.Forms.Label();
            this.txeDefaultStock = new DevExpress.XtraEditors.TextEdit();
            this.cheForwardPriority = new DevExpress.XtraEditors.CheckEdit();
            this.picScheduleDeactivation = new System.Windows.Forms.PictureBox();
            this.gbxBestellungArtChoice = new DevExpress.XtraEditors.RadioGroup();
            this.gbxOrderLookupIntervall = new DevExpress.XtraEditors.RadioGroup();
            this.grpDocumentUpload = new DevExpress.XtraEditors.GroupControl();
            this.btnChooseDocumentPathUpload = new DevExpress.XtraEditors.SimpleButton();
            this.txeDocumentPathUpload = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cheRefundUpload = new DevExpress.XtraEditors.CheckEdit();
            this.cheInvoiceUpload = new DevExpress.XtraEditors.CheckEdit();
            this.btnArtikelLinks = new DevExpress.XtraEditors.SimpleButton();
            this.grpStockRules = new DevExpress.XtraEditors.GroupControl();
            this.cheUseShopBackgroundWorker = new DevExpress.XtraEditors.CheckEdit();
            this.btnShowWawiDeletion = new DevExpress.XtraEditors.SimpleButton();
            this.txeShopActivationLimit = new DevExpress.XtraEditors.TextEdit();
            this.txeShopDeactivationLimit = new DevExpress.XtraEditors.TextEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cheConsiderStockPolicy = new DevExpress.XtraEditors.CheckEdit();
            this.btnFallbackRetourTrackingIds = new DevExpress.XtraEditors.SimpleButton();
            this.grpErrorPush = new DevExpress.XtraEditors.GroupControl();
            this.btnErrorPushRunTime = new DevExpress.XtraEditors.SimpleButton();
            this.chePushErrorToWawi = new DevExpress.XtraEditors.CheckEdit();
            this.btnErrorsPushReset = new DevExpress.XtraEditors.SimpleButton();
            this.cheRetourenAnMPUebertragen = new DevExpress.XtraEditors.CheckEdit();
            this.cheAlwaysSetAsCompleteVersendet = new DevExpress.XtraEditors.CheckEdit();
            this.cheOnlySetCompleteVersendetOrders = new DevExpress.XtraEditors.CheckEdit();
            this.btnRemoveUnusedAttributes = new DevExpress.XtraEditors.SimpleButton();
            this.txbOrderSuffix = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.grpDocumentDownload = new DevExpress.XtraEditors.GroupControl();
            this.cheInvoiceFileDownload = new DevExpress.XtraEditors.CheckEdit();
            this.btnChooseDocumentPathDownload = new DevExpress.XtraEditors.SimpleButton();
            this.txeDocumentPathDownload = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cheInvoiceDataDownload = new DevExpress.XtraEditors.CheckEdit();
            this.cheDeactivateRequestHash = new DevExpress.XtraEditors.CheckEdit();
            this.btnTruncateRequestHashes = new DevExpress.XtraEditors.SimpleButton();
            this.gbxBestellungArtChoice.Properties.Items.AddRange(new[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, ""), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "") });
            this.gbxOrderLookupIntervall.Properties.Items.AddRange(new[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(2L, ""), new DevExpress.XtraEditors.Controls.RadioGroupItem(7L, ""), new DevExpress.XtraEditors.Controls.RadioGroupItem(14L, ""), new DevExpress.XtraEditors.Controls.RadioGroupItem(21L, ""), new DevExpress.XtraEditors.Controls.RadioGroupItem(30L, ""), new DevExpress.XtraEditors.Controls.RadioGroupItem(365L, "") });
            this.gbxBestellungArtChoice.Size = new Size(400, 50);
            this.gbxOrderLookupIntervall.Size = new Size(400, 140);
            this.picScheduleDeactivation.Size = new Size(24, 24);
            this.picScheduleDeactivation.SizeMode = PictureBoxSizeMode.Zoom;
            this.picScheduleDeactivation.Image = Properties.Resources.clock;
            var main = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            foreach (var group in new[] { this.grpAllgemein, this.grpSyncMode, this.grpMarketplaceSettings, this.grpBestellungen, this.grpPreis, this.grpStockRules, this.grpAllgemein2, this.grpSonstiges, this.grpDocumentUpload, this.grpDocumentDownload, this.grpErrorPush })
            {
                group.AutoSize = true;
                group.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                group.MinimumSize = new Size(600, 0);
                main.Controls.Add(group);
            }
            this.grpMarketplaceSettings.AutoSize = false;
            this.grpMarketplaceSettings.Size = new Size(600, 40);
            AddToGroup(this.grpAllgemein, this.lblShopOverviewShopName, this.txbShopOverviewShopName, this.cheShopActive, this.picScheduleDeactivation, this.cheUsePlayground, this.txeShopActivationLimit, this.label5, this.txeShopDeactivationLimit, this.label6);
            AddToGroup(this.grpSyncMode, this.cheShopSyncModeCategory, this.cheShopSyncModeArticle, this.cheShopSyncModeOrder);
            AddToGroup(this.grpBestellungen, this.lblBestellungsChoice, this.gbxBestellungArtChoice, this.lblOrderLookupIntervall, this.gbxOrderLookupIntervall, this.cheUseMarketplaceOrderId, this.cheUseMarketplaceOrderIdStrategy, this.label1, this.txbOrderSuffix, this.cheUseMarketplaceCustomerId, this.cheUseMarketplaceZahlung, this.lblPayment, this.cbxPayment, this.cheZahlungsartNichtAendern, this.lblOrderColor, this.cpeOrderColor, this.txtOrderAsShop, this.cbxOrderAsShop, this.cheHinweisInsteadOfAnmerkung, this.cheAutoStorno, this.cheDontSendStorno, this.cheRetourenAnMPUebertragen, this.btnFallbackRetourTrackingIds, this.cheAlwaysSetAsCompleteVersendet, this.cheOnlySetCompleteVersendetOrders, this.cheUseWorkflow, this.btnFallbackVersandart, this.btnDebitor);
            AddToGroup(this.grpPreis, this.lblPreisAusKundengruppe, this.cbxPreisAusKundengruppe, this.lblNewKdGroup, this.cbxNeukundenKundengruppe, this.btnClearOtherKdGroupsFromWawiShop, this.txtGetArticledetails, this.cbxGetArticleDetails);
            AddToGroup(this.grpStockRules, this.cheMaximumStock, this.txeMaximumStock, this.lblFackebestand, this.txeDefaultStock, this.cheConsiderStockPolicy, this.cheForwardPriority);
            AddToGroup(this.grpAllgemein2, this.cheForceSerial, this.cheInheritAttributes, this.cheLoadMerkmale, this.lblKonfigArticleMode, this.cbxKonfigArticleMode, this.lblAutoCompleteUpdate, this.cbxAutoCompleteUpdate, this.btnPropertiesUebergehen, this.btnSprachen, this.btnArtikelLinks, this.btnRemoveUnusedAttributes);
            AddToGroup(this.grpSonstiges, this.btnRunTime, this.cheUseShopBackgroundWorker, this.btnShowWawiDeletion, this.cheDeactivateRequestHash, this.btnTruncateRequestHashes);
            AddToGroup(this.grpDocumentUpload, this.cheInvoiceUpload, this.cheRefundUpload, this.label2, this.txeDocumentPathUpload, this.btnChooseDocumentPathUpload);
            AddToGroup(this.grpDocumentDownload, this.cheInvoiceFileDownload, this.cheInvoiceDataDownload, this.label3, this.txeDocumentPathDownload, this.btnChooseDocumentPathDownload);
            AddToGroup(this.grpErrorPush, this.chePushErrorToWawi, this.btnErrorPushRunTime, this.btnErrorsPushReset);
            this.btnArtikelLinks.Click += this.btnArtikelLinks_Click;
            this.btnChooseDocumentPathDownload.Click += this.btnChooseDocumentPathDownload_Click;
            this.btnChooseDocumentPathUpload.Click += this.btnChooseDocumentPath_Click;
            this.btnClearOtherKdGroupsFromWawiShop.Click += this.btnClearOtherKdGroupsFromWawiShop_Click;
            this.btnDebitor.Click += this.btnDebitor_Click;
            this.btnErrorPushRunTime.Click += this.btnErrorPushRunTime_Click;
            this.btnErrorsPushReset.Click += this.btnErrorsPushReset_Click;
            this.btnFallbackRetourTrackingIds.Click += this.btnFallbackRetourTrackingIds_Click;
            this.btnFallbackVersandart.Click += this.btnFallbackVersandart_Click;
            this.btnPropertiesUebergehen.Click += this.btnPropertiesUebergehen_Click;
            this.btnRemoveUnusedAttributes.Click += this.btnRemoveUnusedAttributes_Click;
            this.btnRunTime.Click += this.btnRunTime_Click;
            this.btnShowWawiDeletion.Click += this.btnShowWawiDeletion_Click;
            this.btnSprachen.Click += this.btnSprachen_Click;
            this.btnTruncateRequestHashes.Click += this.btnTruncateRequestHashes_Click;
            this.cbxKonfigArticleMode.SelectedIndexChanged += this.cbxKonfigArticleMode_SelectedIndexChanged;
            this.cheInvoiceDataDownload.CheckedChanged += this.cheInvoiceDataDownload_CheckedChanged;
            this.cheInvoiceFileDownload.CheckedChanged += this.cheInvoiceFileDownload_CheckedChanged;
            this.cheInvoiceUpload.CheckedChanged += this.cheInvoiceUpload_CheckedChanged;
            this.chePushErrorToWawi.CheckedChanged += this.chePushErrorToWawi_CheckedChanged;
            this.cheRefundUpload.CheckedChanged += this.cheRefundUpload_CheckedChanged;
            this.cheShopSyncModeOrder.CheckedChanged += this.cheShopSyncModeOrder_CheckedChanged;
            this.cheUseShopBackgroundWorker.CheckedChanged += this.cheUseShopBackgroundWorker_CheckedChanged;
            this.grpDocumentDownload.EnabledChanged += this.grpDocumentDownload_EnabledChanged;
            this.grpDocumentUpload.EnabledChanged += this.grpDocumentUpload_EnabledChanged;
            this.picScheduleDeactivation.Click += this.picScheduleDeactivation_Click;
            this.picScheduleDeactivation.MouseEnter += this.picScheduleDeactivation_MouseEnter;
            this.picScheduleDeactivation.MouseHover += this.picScheduleDeactivation_MouseHover;
            this.picScheduleDeactivation.MouseLeave += this.picScheduleDeactivation_MouseLeave;
            this.txeShopActivationLimit.Validating += this.txeShopActivationLimit_Validating;
            this.txeShopDeactivationLimit.Validating += this.txeShopDeactivationLimit_Validating;
            this.VisibleChanged += this.PanelShopSettings_VisibleChanged;
            this.Controls.Add(main);
            this.Name = "PanelShopSettings";
            this.Size = new Size(640, 600);
        }

        private static void AddToGroup(Control group, params Control[] controls)
        {
            var flow = new FlowLayoutPanel { Location = new Point(3, 18), FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(3) };
            foreach (var control in controls)
            {
                if (control is Label)
                {
                    control.AutoSize = true;
                }
                else if (control is DevExpress.XtraEditors.CheckEdit)
                {
                    control.Width = 560;
                }
                else if (!(control is PictureBox) && !(control is DevExpress.XtraEditors.RadioGroup))
                {
                    control.Width = 300;
                }
                flow.Controls.Add(control);
            }
            group.Controls.Add(flow);
        }
    }
}
