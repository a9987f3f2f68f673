/*
 * Builds the Breuninger access settings panel, where the user enters a merchant number, channel,
 * API credentials and SFTP credentials. The panel checks both credential sets through a
 * BreuningerConnector and then shows the offer and product feed URLs that the connector builds.
 * LoadSettings must run first, because it sets the shop, connector, settings and access objects
 * that SaveSettings reads, and it ends with a silent SaveSettings(false). The Save button runs
 * SaveSettings(true), which adds a wait splash and message boxes. The success field and three
 * stacked status pictures report the result of the last check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Marketplace.Breuninger;

namespace Draderel.Controls.MarketAccess
{
    public partial class BreuningerAccessPanel : MarketSpecificAccessPanel
    {
        /// <summary>
        /// Tells callers which marketplace this panel edits; it is fixed to Breuninger.
        /// </summary>
        public override Marketplaces Market { get; } = Marketplaces.Breuninger;

        /// <summary>
        /// Credentials object read in LoadSettings and replaced during a successful save; while it
        /// is null, SaveSettings returns false at once.
        /// </summary>
        private BreuningerAccess            _access;
        private BreuningerShopSettings      _shopSettings;
        /// <summary>
        /// Set through an "as" cast, so it is null when the factory returns another connector type;
        /// the whole validation block is skipped in that case.
        /// </summary>
        private BreuningerConnector         _connector;
        private Shop                        _shop;
        /// <summary>
        /// Set to true before the checks, cleared by either failing check, and set to true again
        /// after the validation block.
        /// </summary>
        public  bool                        success;

        public BreuningerAccessPanel()
        {
            try
            {
                // The language texts replace the designer's placeholder group caption, so they
                // must be applied after the controls exist.
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText(@"txtProblemOnFormInitialize"));
                });
                // The panel cannot work without its controls, so a failed initialisation ends the
                // application after the user is told.
                Application.Exit();
            }

            // The three status pictures share one location at (665, 27), so the code keeps at most
            // one of them visible at a time.
            picSuccess.Visible                  = false;
            picError.Visible                    = false;
            picWait.Visible                     = false;

            // The feed URL boxes are read-only, borderless TextBoxes in the panel's background
            // colour, so they look like labels but still let the user select and copy a URL.
            this.lblOfferFeedUrl.ReadOnly       = true;
            this.lblOfferFeedUrl.BorderStyle    = BorderStyle.None;
            this.lblOfferFeedUrl.BackColor      = this.BackColor;
            this.lblOfferFeedUrl.TabStop        = false;

            this.lblProductFeedUrl.ReadOnly     = true;
            this.lblProductFeedUrl.BorderStyle  = BorderStyle.None;
            this.lblProductFeedUrl.BackColor    = this.BackColor;
            this.lblProductFeedUrl.TabStop      = false;

            // The feed captions stay hidden until SaveSettings produces a URL for them.
            this.lblFeed.Visible                = false;
            this.lblFeed2.Visible               = false;
        }

        private void InitializeLanguage()
        {
            grpCredentials.Text                 = LanguageModel.GetText("txtCredentials");
            btnSafe.Text                        = LanguageModel.GetText("btnSave");
        }

        #region < Loaded Methods >

        public override void LoadSettings(Shop shop)
        {
            _shop               = shop;
            // The factory result is cast with "as", so a connector of another type leaves
            // _connector null instead of throwing here.
            _connector          = MarketplaceConnectors.Create(_shop.UnicornShop) as BreuningerConnector;
            _shopSettings       = _shop.Settings.To<BreuningerShopSettings>();
            _access             = _shop.Settings.Access.To<BreuningerAccess>();

            txbMerchantNo.Text  = _access.MerchantNumber;
            txbChannel.Text     = _access.Channel;
            txbUser.Text        = _access.Username;
            txbPassword.Text    = _access.Password;
            txbFtpUser.Text     = _access.FtpUsername;
            txbFtpPassword.Text = _access.FtpPassword;

            // Runs the checks without a splash or message boxes, so the status icon and feed URLs
            // show the state of the stored credentials as soon as the panel loads.
            SaveSettings();
        }

        #endregion

        #region < Saved Methods >

        public override bool SaveSettings()
        {
            return this.SaveSettings(false);
        }

        public bool SaveSettings(bool showWaitScreen)
        {
            // A guard for calls made before LoadSettings has filled the access object.
            if (_access == null)
            {
                return false;
            }

            this.picSuccess.Visible     = false;
            this.picError.Visible       = false;
            this.picWait.Visible        = true;

            if (this._connector != null)
            {
                // OnCreate is called before each pair of credential checks.
                _connector.OnCreate();

                this.success = true; // fürs erste.

                if (showWaitScreen)
                {
                    try
                    {
                        // The splash is centred on the primary screen; on a 1920×1080 screen the
                        // location is (960, 540).
                        SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription("API Zugangsdaten werden geprüft");
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.CenterScreen;
                        SplashScreenManager.Default.SplashFormLocation = new Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2, 
                                                                                   System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception e)
                    {
                        Log.Verbose(e);
                    }
                }

                // This overload checks only the API login together with the merchant and channel
                // numbers. When it fails, the SFTP check below still runs, so the user can see
                // both failure messages in one save.
                if (!_connector.ValidateCredentials(txbMerchantNo.Text, txbChannel.Text, txbUser.Text, txbPassword.Text))
                {
                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() =>
                                                 {
                                                     SplashScreenManager.CloseForm(false);
                                                 });
                        ExceptionUtils.DoCatched(() =>
                                                 {
                                                     FormWaitScreen.Hide();
                                                 });

                        // Before showing the message, the splash is closed and the wait screen is
                        // hidden, so the message box is not covered.
                        MessageBoxUnicorn.Show("Die API Zugangsdaten, Merchant Number oder Channel Number\r\nsind falsch oder haben nicht die erforderlichen Rechte.");
                    }

                    this.success = false;
                }

                if (showWaitScreen)
                {
                    try
                    {
                        // The splash is opened again because the failure branch above may have
                        // closed it.
                        SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription("SFTP Zugangsdaten werden geprüft");
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.CenterScreen;
                        SplashScreenManager.Default.SplashFormLocation = new Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2,
                                                                                   System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception e)
                    {
                        Log.Verbose(e);
                    }
                }

                // The API user and password are passed as null here, so this call tests only the
                // SFTP login for the same merchant and channel.
                if (!_connector.ValidateCredentials(txbMerchantNo.Text, txbChannel.Text, null, null, txbFtpUser.Text, txbFtpPassword.Text, null))
                {
                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            SplashScreenManager.CloseForm(false);
                        });
                        ExceptionUtils.DoCatched(() =>
                        {
                            FormWaitScreen.Hide();
                        });

                        MessageBoxUnicorn.Show("Die SFTP Zugangsdaten\r\nsind falsch oder haben nicht die erforderlichen Rechte.");
                    }

                    this.success = false;
                }

                // On any failure the error icon is shown and both feed URLs are cleared, so no URL
                // stays on screen for credentials that did not pass.
                if (!this.success)
                {
                    this.picWait.Visible    = false;
                    this.picSuccess.Visible = false;
                    this.picError.Visible   = true;

                    this.lblOfferFeedUrl.Text   = string.Empty;
                    this.lblProductFeedUrl.Text = string.Empty;
                    this.lblFeed.Visible        = false;
                    this.lblFeed2.Visible       = false;

                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            SplashScreenManager.CloseForm(false);
                        });
                        ExceptionUtils.DoCatched(() =>
                        {
                            FormWaitScreen.Hide();
                        });
                    }

                    return false;
                }

                // The settings are read again from the database, and the text box values are
                // written onto that fresh access object instead of the one loaded in LoadSettings.
                DatabaseConnector.DoWithUnicorn(unicorn =>
                                      {
                                          var settings = SettingsConnector.LoadSettings(unicorn, _shop.UnicornShop);

                                          _shopSettings              = settings.To<BreuningerShopSettings>();
                                          _access                    = settings.Access.To<BreuningerAccess>();
                                          _access.MerchantNumber     = this.txbMerchantNo.Text;
                                          _access.Channel            = this.txbChannel.Text;
                                          _access.Username           = this.txbUser.Text;
                                          _access.Password           = this.txbPassword.Text;
                                          _access.FtpUsername        = this.txbFtpUser.Text;
                                          _access.FtpPassword        = this.txbFtpPassword.Text;
                                      });
                
                this.picWait.Visible    = false;
                this.picSuccess.Visible = true;
                this.picError.Visible   = false;

                if (showWaitScreen)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        SplashScreenManager.CloseForm(false);
                    });
                    ExceptionUtils.DoCatched(() =>
                    {
                        FormWaitScreen.Hide();
                    });
                }
            }

            // This is reached after a successful check, or at once when there is no connector.
            this.success = true;

            // The two feeds differ only in the shop-id suffix and feed name constants passed to
            // the connector.
            var offerFeedUrl   = _connector.GetFeedUrl(BreuningerConnector.FeedShopIdSuffixOfferData  , false, BreuningerConnector.FeedNameOfferData);
            var productFeedUrl = _connector.GetFeedUrl(BreuningerConnector.FeedShopIdSuffixProductData, false, BreuningerConnector.FeedNameProductData);

            // The splash is closed before the URL message boxes, so the dialogs are not hidden
            // behind it.
            if (showWaitScreen)
            {
                ExceptionUtils.DoCatched(() =>
                {
                    SplashScreenManager.CloseForm(false);
                });
                ExceptionUtils.DoCatched(() =>
                {
                    FormWaitScreen.Hide();
                });

                // Each URL message appears only when that feed has content. With both feeds
                // present, the user sees two dialogs in a row.
                if (offerFeedUrl.HasContent(false))
                {
                    MessageBoxUnicorn.Show("Die URL für Ihren Offerfeed für Breuninger via Tradebyte lautet\r\n" + offerFeedUrl + "\r\n\r\nBitte teilen Sie diese Ihrem Account Manager bei Tradebyte mit.\r\n\r\nBitte beachten Sie, dass es 30 Minuten dauern kann, bis Ihr Feed initial erzeugt wurde.");
                }
                if (productFeedUrl.HasContent(false))
                {
                    MessageBoxUnicorn.Show("Die URL für Ihren Productfeed für Breuninger via Tradebyte lautet\r\n"   + productFeedUrl + "\r\n\r\nBitte teilen Sie diese Ihrem Account Manager bei Tradebyte mit.\r\n\r\nBitte beachten Sie, dass es 30 Minuten dauern kann, bis Ihr Feed initial erzeugt wurde.");
                }
            }

            // A URL is written and its caption shown only when it has content; otherwise the box
            // keeps its current text.
            if (offerFeedUrl.HasContent(false))
            {
                this.lblOfferFeedUrl.Text   = offerFeedUrl;
                this.lblFeed.Visible        = true;
            }

            if (productFeedUrl.HasContent(false))
            {
                this.lblProductFeedUrl.Text = productFeedUrl;
                this.lblFeed2.Visible       = true;
            }

            if (showWaitScreen)
            {
                ExceptionUtils.DoCatched(() =>
                {
                    SplashScreenManager.CloseForm(false);
                });
                ExceptionUtils.DoCatched(() =>
                {
                    FormWaitScreen.Hide();
                });
            }

            return true;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // This is the interactive path, with a splash and message boxes; the boolean result is
            // not used here, because the status icons already show it.
            SaveSettings(true);
        }

        #endregion
    }
}
