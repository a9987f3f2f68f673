/*
 * Lets the user enter FTP host, port, user and password for a shop's Check24 Fashion access,
 * checks them through a marketplace connector and writes them back into the shop's access
 * settings. LoadSettings must run first: it fills the fields from the stored access object and
 * creates the connector that SaveSettings uses. SaveSettings validates the entries, switches the
 * wait, error and success icons, and after a successful check fetches a feed URL and shows it in a
 * read-only text box. The eye picture reveals the password only while the mouse button is held on
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Log = Draderel.Common.Logging.Log;

namespace Draderel.Controls.MarketAccess
{
    public partial class Check24FashionAccessPanel : MarketSpecificAccessPanel
    {
        public override Common.Interface.Marketplaces Market { get; } = Common.Interface.Marketplaces.Check24_Fashion;

        private Check24FashionAccess _access;
        private MarketplaceConnector _connector;

        /// <summary>
        /// Reset to false on each SaveSettings call that gets past the null check on _access, and
        /// set to true only once the connector accepts the credentials.
        /// </summary>
        public bool success = false;

        public Check24FashionAccessPanel()
        {
            // If building the controls throws, the exception is logged, a message is shown and the
            // application is asked to exit.
            try
            {
                InitializeComponent();
                InitializeLanguage();
                picPassVisible.BackColor = Color.Transparent;
                picPassVisible.BringToFront();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")), false);
                Application.Exit();
            }

            // The three status icons share one location, so they start hidden and SaveSettings
            // shows at most one of them.
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;

            // Styles the URL box like a label so the feed URL can be selected and copied but not
            // edited; its caption stays hidden until a URL arrives.
            lblFeedUrl.ReadOnly = true;
            lblFeedUrl.BorderStyle = BorderStyle.None;
            lblFeedUrl.BackColor = BackColor;
            lblFeedUrl.TabStop = false;
            lblFeed.Visible = false;
        }

        private void InitializeLanguage()
        {
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");

            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override void LoadSettings(Data.Shop shop)
        {
            // Sets _access and _connector; SaveSettings returns false until _access has been set
            // here.
            _access = shop.Settings.Access.To<Check24FashionAccess>();

            txbHost.Text = _access.Host;
            nudPort.Value = (decimal)_access.Port;
            txbUsername.Text = _access.User;
            txbPassword.Text = _access.Password;
            _connector = MarketplaceConnectors.Create(shop.UnicornShop);
        }

        /// <summary>
        /// The base-class entry point saves quietly, without the splash screen or message boxes.
        /// </summary>
        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }

        public bool SaveSettings(bool showWaitScreen = false)
        {
            if (_access == null)
            {
                return false;
            }

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = true;

            string feedUrl = string.Empty;
            success = false;

            // Without a connector, validation and the feed lookup are skipped, yet the field
            // values are still copied into _access and true is returned.
            if (_connector != null)
            {
                _connector.OnCreate();

                // A failure to show the splash screen is only logged, so validation still runs.
                if (showWaitScreen)
                {
                    try
                    {
                        SplashScreenManager.ShowForm((Form)null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.Manual;
                        SplashScreenManager.Default.SplashFormLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                // On rejection the method returns before the fields are copied, so _access keeps
                // its previous values.
                if (!_connector.ValidateCredentials(txbHost.Text, (int)nudPort.Value, txbUsername.Text, txbPassword.Text))
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;
                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false), false);
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }

                    return false;
                }

                success = true;
                picWait.Visible = false;
                picSuccess.Visible = true;
                picError.Visible = false;
                if (showWaitScreen)
                {
                    ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false), false);
                }

                // The feed URL is requested only after a successful check; the box and its caption
                // are shown only when the URL has content, otherwise any earlier URL stays as it
                // is.
                feedUrl = _connector.GetFeedUrl();
                if (showWaitScreen)
                {
                    FormWaitScreen.Hide();
                    if (feedUrl.HasContent())
                        MessageBoxUnicorn.Show($"Die URL für Ihren Angebotsfeed für Check24Fashion lautet\r\n{feedUrl}\r\n\r\nBitte teilen Sie diese Ihrem Check24Fashion Account Manager mit.\r\n\r\nBitte beachten Sie, dass es 3 Stunden dauern kann, bis Ihr Feed initial erzeugt wurde.");
                }

                if (feedUrl.HasContent())
                {
                    lblFeedUrl.Visible = true;
                    lblFeedUrl.Text = feedUrl;
                    lblFeed.Visible = true;
                }
            }

            _access.Host = txbHost.Text;
            _access.Port = (int)nudPort.Value;
            _access.User = txbUsername.Text;
            _access.Password = txbPassword.Text;

            return true;
        }

        private void btnSafe_Click(object sender, System.EventArgs e)
        {
            SaveSettings(true);

        }

        /// <summary>
        /// A PasswordChar of '\0' together with UseSystemPasswordChar false shows the plain text
        /// while the button is held.
        /// </summary>
        private void picPassVisible_MouseDown(object sender, MouseEventArgs e)
        {
            txbPassword.UseSystemPasswordChar = false;
            txbPassword.PasswordChar = new char();
            txbPassword.Refresh();
            Refresh();
        }

        private void picPassVisible_MouseUp(object sender, MouseEventArgs e)
        {
            txbPassword.UseSystemPasswordChar = true;
            txbPassword.PasswordChar = '*';
            txbPassword.Refresh();
            Refresh();
        }

        /// <summary>
        /// Masking is restored here too, so dragging the pressed mouse off the eye hides the
        /// password again.
        /// </summary>
        private void picPassVisible_MouseLeave(object sender, EventArgs e)
        {
            txbPassword.UseSystemPasswordChar = true;
            txbPassword.PasswordChar = '*';
            txbPassword.Refresh();
            Refresh();
        }
    }
}
