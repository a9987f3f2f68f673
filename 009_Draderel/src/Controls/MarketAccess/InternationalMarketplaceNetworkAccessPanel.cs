/*
 * Lets the user enter a merchant code and primary token for the International Marketplace Network,
 * check them through the shop's market connector and write them into the shop's access settings.
 * LoadSettings must run first: it fills the boxes from the stored access object, creates the
 * connector and validates at once without a wait screen. Three pictures stacked at one spot show
 * waiting, success or error, and each save path that passes the null check leaves exactly one of
 * them visible. The Save button runs the same check with a wait form and a message box on
 * rejection.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;

namespace Draderel.Controls.MarketAccess
{
    public partial class InternationalMarketplaceNetworkAccessPanel : MarketSpecificAccessPanel
    {
        /// <summary>
        /// Filled by LoadSettings from Access.To&lt;...&gt;; the edited text is written into this
        /// object, and while it is null SaveSettings returns false.
        /// </summary>
        private InternationalMarketplaceNetworkAccess _access;
        private ShopSettings _shopSettings;
        public override Marketplaces Market { get; } = Marketplaces.International_Marketplace_Network;

        /// <summary>
        /// True only when both boxes hold text other than whitespace; txb_TextChanged recomputes it
        /// on every edit of either box.
        /// </summary>
        public bool filled;

        private MarketplaceConnector _connector;

        public InternationalMarketplaceNetworkAccessPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); }, false, Log.LogLevel.Warning);
                Application.Exit();
            }

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        private void InitializeLanguage()
        {
            grpCredentials.Text = LanguageModel.GetText("txtCredentials") + ":";
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override void LoadSettings(Shop shop)
        {
            _shopSettings = shop.Settings;
            _access = shop.Settings.Access.To<InternationalMarketplaceNetworkAccess>();
            txbMerchantCode.Text = _access.MerchantCode;
            txbPrimaryToken.Text = _access.PrimaryToken;
            // If Create throws, the error is logged and _connector is not assigned, so the
            // following save skips validation and stores the text as loaded.
            ExceptionUtils.DoCatched(() => { _connector = MarketplaceConnectors.Create(shop.UnicornShop); }, false, Log.LogLevel.Warning);
            // Validates the loaded values straight away so the status picture matches them; no
            // wait form or message box appears on this path.
            SaveSettings(false);
        }

        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }

        public bool SaveSettings(bool showWaitScreen = false)
        {
            if (_access == null) return false;

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = true;

            if (_connector != null)
            {
                _connector.OnCreate();

                if (showWaitScreen)
                {
                    // Errors while setting up the wait form are logged only at verbose level, so
                    // the credential check still runs.
                    try
                    {
                        DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormStartPosition = DevExpress.XtraSplashScreen.SplashFormStartPosition.Manual;
                        // Puts the wait form's top-left corner at the primary screen's centre, for
                        // example (960, 540) on a 1920x1080 screen.
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormLocation = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception e)
                    {
                        Log.Verbose(e);
                    }
                }

                // On rejection the access object keeps its old values and the failure counter is
                // left as it was; on acceptance the counter is reset to zero.
                if (!_connector.ValidateCredentials(txbMerchantCode.Text, txbPrimaryToken.Text))
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;
                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => { DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false); }, false, Log.LogLevel.Warning);
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }

                    return false;
                }
                else _shopSettings.MarketCredentialFailureCount = 0;

                picWait.Visible = false;
                picSuccess.Visible = true;
                picError.Visible = false;
                if (showWaitScreen)
                {
                    ExceptionUtils.DoCatched(() => { DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false); }, false, Log.LogLevel.Warning);
                }
            }

            // Reached after a successful check or when no connector exists; the text is stored
            // exactly as typed, without trimming.
            _access.MerchantCode = txbMerchantCode.Text;
            _access.PrimaryToken = txbPrimaryToken.Text;

            return true;
        }

        private void txb_TextChanged(object sender, EventArgs e)
        {
            filled = txbMerchantCode.Text.Trim().Length > 0 && txbPrimaryToken.Text.Trim().Length > 0;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // Passing true shows the wait form and, if the credentials are rejected, a message
            // box.
            SaveSettings(true);
        }
    }
}
