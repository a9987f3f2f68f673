/*
 * Edits and checks the login name and password for one shop's ManoMano marketplace access, and
 * shows the product feed URL once the login is validated. LoadSettings fills the text boxes from
 * the shop's access record and tries to build a marketplace connector, without running a check.
 * SaveSettings validates the typed values through that connector, fetches the feed URL, writes the
 * values back into the access record and sets one of three overlapping status icons. The save
 * button runs the same path with a wait screen and a message carrying the URL.
 */
using System;
using System.ComponentModel;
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
    public partial class ManoManoAccessPanel : MarketSpecificAccessPanel
    {
        public override Marketplaces Market { get; } = Marketplaces.ManoMano;

        private ManoManoAccess _access;
        private ShopSettings _shopSettings;
        /// <summary>
        /// Stays null if creating it in LoadSettings does not complete; SaveSettings then stores
        /// the typed values without any check.
        /// </summary>
        private MarketplaceConnector _connector = null;

        /// <summary>
        /// True only when both boxes contain non-blank text after trimming; a password made only of
        /// spaces keeps it false.
        /// </summary>
        public bool filled;
        public bool success;

        /// <summary>
        /// Owner form for the wait screen shown during a check.
        /// </summary>
        private readonly Form _parent;

        public ManoManoAccessPanel(Form parentForm)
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

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;

            _parent = parentForm;

            // The URL box is styled to look like a plain label but remains a read-only text box,
            // so its text can still be selected and copied. Its caption stays hidden until a save
            // has validated.
            lblFeedUrl.ReadOnly = true;
            lblFeedUrl.BorderStyle = BorderStyle.None;
            lblFeedUrl.BackColor = BackColor;
            lblFeedUrl.TabStop = false;
            lblFeed.Visible = false;
        }

        private void InitializeLanguage()
        {
            this.lblUser.Text = "Benutzername:";
            this.lblPassword.Text = "Passwort:";

            this.grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            this.btnSafe.Text = LanguageModel.GetText("btnSave");

            this.lblFeed.Text = "Feed URL:";
        }

        /// <summary>
        /// Loading only fills the boxes; the status icons stay hidden until SaveSettings runs.
        /// </summary>
        public override void LoadSettings(Shop shop)
        {
            this._shopSettings = shop.Settings;
            this._access = shop.Settings.Access.To<ManoManoAccess>();

            this.txbUsername.Text = this._access.Login;
            this.txbPassword.Text = this._access.Password;

            ExceptionUtils.DoCatched(() => {
                _connector = MarketplaceConnectors.Create(shop.UnicornShop);
            });
        }

        public override bool SaveSettings()
        {
            return this.SaveSettings(false);
        }
        public bool SaveSettings(bool showWaitScreen = false)
        {
            this.success = false;

            // There is no record to write into before LoadSettings, so this returns false before
            // touching the icons.
            if (this._access == null)
            {
                return false;
            }

            this.picSuccess.Visible = false;
            this.picError.Visible = false;
            this.picWait.Visible = true;

            // Starts empty so the feed row can still be filled when fetching the URL fails.
            string feedUrl = string.Empty;
            if (_connector != null)
            {
                // OnCreate is called on the connector before every validation.
                _connector.OnCreate();

                if (showWaitScreen)
                {
                    try
                    {
                        // If the wait screen cannot be shown, the failure is only logged and the
                        // check continues.
                        FormWaitScreen.Show(_parent, LanguageModel.GetText("txtCheckCredentials"));
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }
                
                // A rejected login returns here, so the access record keeps its earlier login and
                // password and the feed row is left as it was.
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

                try
                {
                    // Fetched on every successful check, not only from the button, so silent saves
                    // also refresh the feed row.
                    feedUrl = _connector.GetFeedUrl(false);
                }
                catch (Exception ex)
                {
                    // The wait screen is still hidden below, and the login is stored without a feed URL.
                    Log.Warning(ex);
                }
                
                if (showWaitScreen)
                {
                    FormWaitScreen.Hide();
                    
                    // An empty URL, including one left empty by a failed fetch, shows no message.
                    if (feedUrl.HasContent())
                    {
                        MessageBoxUnicorn.Show("Die URL für Ihren Artikelfeed für ManoMano lautet\r\n"+feedUrl+"\r\n\r\nBitte teilen Sie diese Ihrem Account Manager bei ManoMano mit.\r\n\r\nBitte beachten Sie, dass es 30 Minuten dauern kann, bis Ihr Feed initial erzeugt wurde.");
                    }
                }
            }

            // Also reached when no connector exists; the counter is then reset and the values
            // stored even though nothing was checked.
            this._shopSettings.MarketCredentialFailureCount = 0;

            this.picWait.Visible = false;
            this.picSuccess.Visible = true;
            this.picError.Visible = false;

            this._access.Login = this.txbUsername.Text;
            this._access.Password = this.txbPassword.Text;

            // success is true only after a passed check, so the feed row stays hidden when there
            // is no connector. After a failed fetch the row is shown with an empty URL.
            if (success)
            {
                lblFeedUrl.Text = feedUrl;
                lblFeed.Visible = true;
            }
            return true;
        }

        private void txb_TextChanged(object sender, EventArgs e)
        {
            this.filled = this.txbUsername.Text.Trim().Length > 0 && this.txbPassword.Text.Trim().Length > 0;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // The button runs the same save with the wait screen and messages; its return value is
            // not used here.
            this.SaveSettings(true);
        }
    }
}
