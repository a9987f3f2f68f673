/*
 * Edits and checks the login name and password for one shop's Bol marketplace access. LoadSettings
 * reads the shop's access record into the two text boxes and tries to build a marketplace
 * connector. It then runs SaveSettings once without a wait screen, so the status icons show
 * whether the stored login validates. SaveSettings checks the typed values through the connector
 * and writes them back into the access record only when that check passes or no connector exists.
 * The save button runs the same path with a wait screen and, on success, a message showing the
 * feed URL.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;
using Draderel.Common.Logging;

namespace Draderel.Controls.MarketAccess
{
    public partial class BolAccessPanel : MarketSpecificAccessPanel
    {
        public override Marketplaces Market { get; } = Marketplaces.Bol;

        /// <summary>
        /// Access record taken from the shop settings in LoadSettings; it is null until then, which
        /// makes SaveSettings return false.
        /// </summary>
        private BolAccess _access;
        private ShopSettings _shopSettings;
        /// <summary>
        /// Stays null if creating it in LoadSettings does not complete, and SaveSettings then skips
        /// validation entirely.
        /// </summary>
        private MarketplaceConnector _connector = null;

        /// <summary>
        /// True only when both boxes hold non-blank text after trimming; for example, a username of
        /// three spaces leaves it false.
        /// </summary>
        public bool filled;
        public bool success;

        /// <summary>
        /// Owner form passed to the wait screen during a check.
        /// </summary>
        private System.Windows.Forms.Form _parent;

        public BolAccessPanel(Form parentForm)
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

            // The three status icons share one location, so all start hidden and SaveSettings
            // later shows at most one of them.
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;

            _parent = parentForm;
        }

        private void InitializeLanguage()
        {
            // The field labels use fixed literal text, while the group caption and button text
            // come from LanguageModel.
            this.lblUser.Text = "Benutzername:";
            this.lblPassword.Text = "Passwort:";

            this.grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            this.btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override void LoadSettings(Shop shop)
        {
            this._shopSettings = shop.Settings;
            this._access = this._shopSettings.Access.To<BolAccess>();

            this.txbUsername.Text = this._access.Login;
            this.txbPassword.Text = this._access.Password;

            ExceptionUtils.DoCatched(() => {
                _connector = MarketplaceConnectors.Create(shop.UnicornShop);

            });
            // Runs the check straight after loading, so the icons show whether the stored login
            // still validates.
            SaveSettings(false);
        }

        public override bool SaveSettings()
        {
            return this.SaveSettings(false);
        }
        public bool SaveSettings(bool showWaitScreen = false)
        {
            this.success = false;

            // Before LoadSettings has run there is no record to save into, so the icons are left
            // untouched.
            if (this._access == null)
            {
                return false;
            }

            this.picSuccess.Visible = false;
            this.picError.Visible = false;
            this.picWait.Visible = true;

            if (_connector != null)
            {
                // OnCreate is called on the connector before every validation, not only the first
                // one.
                _connector.OnCreate();

                if (showWaitScreen)
                {
                    try
                    {
                        // If the wait screen cannot be shown, the failure is only logged and
                        // validation still goes ahead.
                        FormWaitScreen.Show(_parent, LanguageModel.GetText("txtCheckCredentials"));
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }
                
                // On rejection the record keeps its previous login and password, because the
                // write-back below is never reached.
                if (!_connector.ValidateCredentials(this.txbUsername.Text, this.txbPassword.Text))
                {
                    this.picWait.Visible = false;
                    this.picSuccess.Visible = false;
                    this.picError.Visible = true;

                    if (showWaitScreen)
                    {
                        FormWaitScreen.Hide();
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }
                    return false;
                }

                success = true;

                if (showWaitScreen)
                {
                    FormWaitScreen.Hide();
                    // The feed URL is fetched only on the button path, and the message appears
                    // only when the URL has content.
                    string url = _connector.GetFeedUrl(false);
                    if (url.HasContent())
                    {
                        MessageBoxUnicorn.Show("Die URL für Ihren Artikelfeed für Bol lautet\r\n"+url+"\r\n\r\nBitte hinterlegen Sie diese in Ihrem Bol Backend.\r\n\r\nBitte beachten Sie, dass es 30 Minuten dauern kann, bis Ihr Feed erzeugt wurde.");
                    }
                }
            }

            // Reached both after a passed check and when no connector exists; in the second case
            // success stays false although true is returned.
            this._shopSettings.MarketCredentialFailureCount = 0;

            this.picWait.Visible = false;
            this.picSuccess.Visible = true;
            this.picError.Visible = false;

            // The typed values become the stored credentials only here, after the checks above.
            this._access.Login = this.txbUsername.Text;
            this._access.Password = this.txbPassword.Text;

            return true;
        }

        private void txb_TextChanged(object sender, EventArgs e)
        {
            this.filled = this.txbUsername.Text.Trim().Length > 0 && this.txbPassword.Text.Trim().Length > 0;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            this.SaveSettings(true);
        }
    }
}
