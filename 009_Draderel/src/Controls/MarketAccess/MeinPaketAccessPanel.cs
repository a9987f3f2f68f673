/*
 * Lets a user enter a MeinPaket user name and password for one shop, check them against the
 * marketplace and store them. LoadSettings must run first: it keeps the shop settings and access
 * object, fills both boxes, creates a connector and then validates once without a splash form. The
 * Save button and the parameterless SaveSettings lead into SaveSettings(bool). That method writes
 * the typed values into the access object only after a passed check, or when no connector exists.
 * Status icons show the check's progress and result, and the filled flag tracks whether both boxes
 * hold text.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Application = System.Windows.Forms.Application;

namespace Draderel.Controls.MarketAccess
{
    public partial class MeinPaketAccessPanel : MarketSpecificAccessPanel
    {
        /// <summary>
        /// Einstellungsobjekt aus der Datei
        /// </summary>
        private MeinPaketAccess _access;

        /// <summary>
        /// Shop settings kept by LoadSettings. Their MarketCredentialFailureCount is set to 0 only
        /// after a passed check.
        /// </summary>
        private Common.Settings.ShopSettings _shopSettings;

        /// <summary>
        /// While this is null, for example before LoadSettings, SaveSettings skips validation and
        /// stores the typed values unchecked.
        /// </summary>
        private MarketplaceConnector _connector;

        /// <summary>
        /// True only when both boxes contain non-whitespace text. It is updated on every text
        /// change in either box.
        /// </summary>
        public bool filled = false;

        public MeinPaketAccessPanel()
        {
            // A failure while building the layout or translating the texts is logged and reported,
            // and then the application is asked to exit.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(delegate
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                Application.Exit();
            }

            // The three icons overlap at one position, so they start hidden and SaveSettings
            // switches between them.
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        /// <summary>
        /// übersetzt die Texte auf der Form.
        /// </summary>
        private void InitializeLanguage()
        {
            // Each label takes its text from LanguageModel and adds a trailing colon.
            lblUser.Text = LanguageModel.GetText("txtUser") + ":";
            lblPassword.Text = LanguageModel.GetText("txtPass") + ":";
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override Common.Interface.Marketplaces Market => Marketplaces.MeinPaket;

        /// <summary>
        /// Stores the shop settings and MeinPaketAccess object and puts its values into the boxes.
        /// The connector is created inside ExceptionUtils.DoCatched.
        /// </summary>
        public override void LoadSettings(Data.Shop shop)
        {
            _shopSettings = shop.Settings;
            _access = shop.Settings.Access.To<MeinPaketAccess>();
            txbUsername.Text = _access.User;
            txbPassword.Text = _access.Password;
            ExceptionUtils.DoCatched(delegate
            {
                _connector = MarketplaceConnectors.Create(shop.UnicornShop);
            });
            // Validates the loaded values at once, without the splash form or message box. This
            // sets the success or error icon as soon as the panel is loaded.
            this.SaveSettings();
        }

        /// <summary>
        /// Silent variant: the result shows only in the icons and the return value.
        /// </summary>
        public override bool SaveSettings() {
            return SaveSettings(false);
        }

        public bool SaveSettings(bool showWaitScreen = false) {
            // There is nothing to save into until LoadSettings has supplied the access object.
            if (_access == null) return false;

            // Reset states
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = true;

            if (_connector != null) {
                // Show the wait screen
                if (showWaitScreen) {
                    // Show Wait screen
                    try {
                        // A splash form failure is only logged so the check goes ahead. The form's
                        // location is the middle of the primary screen, e.g. (960, 540) for
                        // 1920×1080.
                        SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        SplashScreenManager.Default.SplashFormStartPosition = DevExpress.XtraSplashScreen.SplashFormStartPosition.Manual;
                        SplashScreenManager.Default.SplashFormLocation = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception e) {
                        Log.Verbose(e);
                    }
                }

                // If the credentials are rejected, the error icon shows. With the splash form on,
                // it is closed and a message is shown. The method returns before _access is
                // changed.
                if (_connector.ValidateCredentials(username: txbUsername.Text, password: txbPassword.Text) == false)
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;

                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => {
                            SplashScreenManager.CloseForm(false);
                        });

                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }

                    return false;
                }

                // The failure count reset and the success icon belong to a passed check only.
                _shopSettings.MarketCredentialFailureCount = 0;
                picWait.Visible = false;
                picSuccess.Visible = true;
                picError.Visible = false;

                if (showWaitScreen) {
                    ExceptionUtils.DoCatched(() => {
                        SplashScreenManager.CloseForm(false);
                    });
                }
            }

            // This is reached after a passed check or with no connector. In the second case the
            // failure count stays as it was.
            _access.User = txbUsername.Text;
            _access.Password = txbPassword.Text;

            return true;
        }

        /// <summary>
        /// prüft, ob beide Textbox Felder ausgefüllt sind und schreibt das im Merker filled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txb_TextChanged(object sender, EventArgs e) {
            filled = txbUsername.Text.Trim().Length > 0 && txbPassword.Text.Trim().Length > 0;
        }

        private void btnSafe_Click(object sender, EventArgs e) {
           SaveSettings(true);
        }

    }
}
