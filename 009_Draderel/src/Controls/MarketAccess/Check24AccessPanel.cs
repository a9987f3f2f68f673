/*
 * Edits the Check24 FTP access settings of a shop: LoadSettings copies the stored host, port,
 * user, password and FTPS flag into the controls and creates a marketplace connector, and
 * SaveSettings reads them back. When a connector exists, saving first validates the credentials
 * through it, switches the wait, success and error icons, and on success fetches and shows the
 * feed URL. The settings object and connector from LoadSettings are shared with SaveSettings, so
 * LoadSettings must run first. The eye icon shows the password in clear text only while the mouse
 * button is held on it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Settings.Access;
using Draderel.Data;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Forms;
using Draderel.Common.Interface;

namespace Draderel.Controls.MarketAccess
{
    public partial class Check24AccessPanel : MarketSpecificAccessPanel
    {

        #region Members

        /// <summary>
        /// Settings object filled by LoadSettings; SaveSettings returns false without doing
        /// anything while it is still null.
        /// </summary>
        private Check24Access _access;
        /// <summary>
        /// When null, SaveSettings skips validation and the feed URL lookup and stores the field
        /// values directly.
        /// </summary>
        private MarketplaceConnector _connector = null;

        /// <summary>
        /// Reset to false at the start of each save and set to true only after ValidateCredentials
        /// succeeds, so it stays false when there is no connector.
        /// </summary>
        public bool success = false;

        public override Marketplaces Market { get; } = Marketplaces.Check24;

        #endregion

        public Check24AccessPanel()
        {
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent, which sets placeholder texts on the group and
                // button that this call replaces.
                InitializeLanguage();
                picPassVisible.BackColor = System.Drawing.Color.Transparent;
                picPassVisible.BringToFront();
            }
            catch (Exception ex)
            {
                // Any initialization failure is logged, reported if possible, and then ends the
                // application.
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                Application.Exit();
            }
            // The three status icons sit at the same location, so only one of them may be visible
            // at a time.
            picSuccess.Visible = false;
            picError.Visible = false; picWait.Visible = false;

            // The feed URL text box is styled like a label; its caption label stays hidden until a
            // URL is known.
            lblFeedUrl.ReadOnly = true;
            lblFeedUrl.BorderStyle = BorderStyle.None;
            lblFeedUrl.BackColor = this.BackColor;
            lblFeedUrl.TabStop = false;
            lblFeed.Visible = false;
        }

        #region InitializeLanguage

        private void InitializeLanguage()
        {
            this.grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            this.btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        #endregion

        public override void LoadSettings(Shop shop)
        {
            _access = shop.Settings.Access.To<Check24Access>();
            txbHost.Text = _access.Host;
            // NumericUpDown.Value throws if the stored port lies outside the control's minimum and
            // maximum.
            nudPort.Value = (int)_access.Port;
            txbUsername.Text = _access.User;
            txbPassword.Text = _access.Password;
            this.cheUseFtps.Checked = _access.UseFtps;

            _connector = MarketplaceConnectors.Create(shop.UnicornShop);           
        }

        public override bool SaveSettings()
        {
            // The base-class entry point saves without the wait screen, so no splash form or
            // message boxes appear.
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

            string fileName = String.Empty;

            this.success = false;

            if (_connector != null)
            {
                // OnCreate is called on the connector before each validation.
                _connector.OnCreate();
                if (showWaitScreen)
                {
                    try
                    {
                        // Splash form errors are only logged, so validation still runs without the
                        // wait screen.
                        DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormStartPosition = DevExpress.XtraSplashScreen.SplashFormStartPosition.RevealFromCenter;
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormLocation = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                // On failure nothing is written to _access, so the stored settings keep their old
                // values.
                if(!_connector.ValidateCredentials(txbHost.Text, (int)nudPort.Value, txbUsername.Text, txbPassword.Text, cheUseFtps.Checked, null, null, null, null, null))
                {
                    this.picWait.Visible = false;
                    this.picSuccess.Visible = false;
                    this.picError.Visible = true;
                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
                        });
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }
                    return false;
                }
                this.success = true;
                this.picWait.Visible = false;
                this.picSuccess.Visible = true;
                this.picError.Visible = false;
                if (showWaitScreen)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
                    });
                }

                // Asked for only after the credentials validated; an empty result leaves the URL
                // box and its label hidden.
                fileName = _connector.GetFeedUrl(false, null);
                if (showWaitScreen)
                {
                    FormWaitScreen.Hide();
                    if (fileName.HasContent())
                    {
                        MessageBoxUnicorn.Show("Die URL für Ihren Angebotsfeed für check24 lautet\r\n" + fileName + "\r\n\r\nBitte teilen Sie diese Ihrem check24 Account Manager mit.\r\n\r\nBitte beachten Sie, dass es 3 Stunden dauern kann, bis Ihr Feed initial erzeugt wurde.");
                    }
                }
                if (fileName.HasContent())
                {
                    lblFeedUrl.Visible = true;
                    lblFeedUrl.Text = fileName;
                    lblFeed.Visible = true;
                }
            }

            // The host is replaced after validation, so with FTPS the stored host is this fixed
            // name, whatever was typed.
            if (this.cheUseFtps.Checked)
            {
                //wenn FTPS, dann wird die URL bzw. der Hostname vereinheitlicht, egal welcher vorher mal im system hinterlegt wurde
                txbHost.Text = @"partnerftp.shopping.check24.de";
            }

            // Writes only into the in-memory settings object; this method does not persist it.
            _access.Host = txbHost.Text;
            _access.Port = (int)nudPort.Value;
            _access.User = txbUsername.Text;
            _access.Password = txbPassword.Text;
            _access.UseFtps = this.cheUseFtps.Checked;

            return true;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // A click goes through the interactive path with the wait screen and message boxes.
            SaveSettings(true);
        }

        private void picPassVisible_MouseDown(object sender, MouseEventArgs e)
        {
            txbPassword.UseSystemPasswordChar = false;
            // A PasswordChar of '\0' together with UseSystemPasswordChar false shows the text
            // unmasked.
            txbPassword.PasswordChar = '\0';
            txbPassword.Refresh();
            this.Refresh();
        }

        private void picPassVisible_MouseUp(object sender, MouseEventArgs e)
        {
            txbPassword.UseSystemPasswordChar = true;
            txbPassword.PasswordChar = '*';
            txbPassword.Refresh();
            this.Refresh();
        }

        private void picPassVisible_MouseLeave(object sender, EventArgs e)
        {
            // Same as MouseUp, so the password is masked again when the pointer leaves the icon
            // while the button is still held.
            txbPassword.UseSystemPasswordChar = true;
            txbPassword.PasswordChar = '*';
            txbPassword.Refresh();
            this.Refresh();
        }
    }
}
