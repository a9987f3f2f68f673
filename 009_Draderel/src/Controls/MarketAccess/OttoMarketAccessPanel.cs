/*
 * Gives a settings panel where a shop's marketplace API username and password are shown, checked
 * and taken over. LoadSettings binds the panel to a shop: it creates the shop's connector, reads
 * its settings and access data, fills both text boxes and then runs a silent check through
 * SaveSettings. The Save button runs the same check with a DevExpress wait form and a message box
 * on failure. Three stacked pictures show whether the check is running, passed or failed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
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
using Draderel.Marketplace.OttoMarket;
using Draderel.Properties;

namespace Draderel.Controls.MarketAccess
{
    public class OttoMarketAccessPanel : MarketSpecificAccessPanel
    {
        public override Marketplaces Market => Marketplaces.OttoMarket;

        private OttoMarketAccess _access;
        private OttoMarketShopSettings _shopSettings;
        private OttoMarketConnector _connector;
        private Shop _shop;
        /// <summary>
        /// Holds the result of the last SaveSettings run that got past the null-access guard, so
        /// callers can read it without calling again.
        /// </summary>
        public bool success;

        private System.ComponentModel.IContainer components;
        private GroupControl grpCredentials;
        private SplashScreenManager splashScreenManager1;
        private PictureEdit picSuccess;
        private PictureEdit picError;
        private PictureEdit picWait;
        private Label lblClientSecret;
        private TextBox txbPassword;
        private Label label3;
        private TextBox txbUser;
        private Button btnSafe;


        /// <summary>
        /// If building the controls fails, the error is logged, the user is told, and the whole
        /// application is asked to exit.
        /// </summary>
        public OttoMarketAccessPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                Application.Exit();
            }

            // All three status pictures sit at the same spot, so they start hidden until a check
            // sets one of them visible.
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        private void InitializeLanguage()
        {
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override void LoadSettings(Shop shop)
        {
            _shop = shop;
            // The "as" cast leaves the connector null when the shop's connector is of another
            // type, and SaveSettings then skips the credential check.
            _connector = MarketplaceConnectors.Create(_shop.UnicornShop) as OttoMarketConnector;
            _shopSettings = _shop.Settings.To<OttoMarketShopSettings>();
            _access = _shop.Settings.Access.To<OttoMarketAccess>();

            txbUser.Text = _access.Username;
            txbPassword.Text = _access.Password;

            // Loading runs a check with no wait form or message box, so a failure shows only
            // through the error picture.
            SaveSettings();
        }

        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }


        public bool SaveSettings(bool showWaitScreen)
        {
            // Guards against calls made before LoadSettings, when no access data is bound yet.
            if (_access == null)
            {
                return false;
            }

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = true;

            // With no connector, no check is made and the method still ends by reporting success.
            if (_connector != null)
            {
                _connector.OnCreate();

                // Loadingscreen starten
                if (showWaitScreen)
                {
                    try
                    {
                        SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.Manual;
                        // The wait form's top-left corner is put at the centre of the primary
                        // screen, e.g. at (960, 540) on a 1920×1080 screen.
                        SplashScreenManager.Default.SplashFormLocation = new Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                // Checks the current text box values, not the stored access data, so unsaved edits
                // are what gets tested.
                if (!_connector.ValidateCredentials(txbUser.Text, txbPassword.Text))
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;

                    // Loadingscreen beenden
                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            SplashScreenManager.CloseForm(false);
                        });
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }

                    success = false;

                    return false;
                }

                // After a passed check, the settings are reloaded from the database and replace
                // both cached objects, so the typed credentials are applied to fresh data.
                DatabaseConnector.DoWithUnicorn(unicorn =>
                {
                    ShopSettings settings = unicorn.LoadSettings(_shop.UnicornShop);
                    _shopSettings = settings.To<OttoMarketShopSettings>();
                    _access = settings.Access.To<OttoMarketAccess>();

                    _access.Username = txbUser.Text;
                    _access.Password = txbPassword.Text;
                });

                picWait.Visible = false;
                picSuccess.Visible = true;
                picError.Visible = false;

                // Loadingscreen beenden
                if (showWaitScreen)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        SplashScreenManager.CloseForm(false);
                    });
                }

                if (showWaitScreen) FormWaitScreen.Hide();
            }

            success = true;

            return true;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // Unlike the silent check run by LoadSettings, a click shows the wait form and a
            // message box if the credentials are rejected.
            SaveSettings(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The wait, error and success pictures share one location and size, so the visibility
        /// switches in SaveSettings decide which one shows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OttoMarketAccessPanel));
            grpCredentials = new GroupControl();
            btnSafe = new Button();
            lblClientSecret = new Label();
            txbPassword = new TextBox();
            label3 = new Label();
            txbUser = new TextBox();
            picWait = new PictureEdit();
            picError = new PictureEdit();
            picSuccess = new PictureEdit();
            splashScreenManager1 = new SplashScreenManager(this, typeof(FormWait), true, true, ParentType.UserControl);
            ((System.ComponentModel.ISupportInitialize)grpCredentials).BeginInit();
            grpCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picWait.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picError.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picSuccess.Properties).BeginInit();
            SuspendLayout();
            // 
            // grpCredentials
            // 
            grpCredentials.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpCredentials.Controls.Add(btnSafe);
            grpCredentials.Controls.Add(lblClientSecret);
            grpCredentials.Controls.Add(txbPassword);
            grpCredentials.Controls.Add(label3);
            grpCredentials.Controls.Add(txbUser);
            grpCredentials.Controls.Add(picWait);
            grpCredentials.Controls.Add(picError);
            grpCredentials.Controls.Add(picSuccess);
            grpCredentials.Location = new Point(15, 14);
            grpCredentials.Name = "grpCredentials";
            grpCredentials.Size = new Size(731, 141);
            grpCredentials.TabIndex = 3;
            grpCredentials.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnSafe
            // 
            btnSafe.Location = new Point(642, 104);
            btnSafe.Name = "btnSafe";
            btnSafe.Size = new Size(75, 23);
            btnSafe.TabIndex = 140;
            btnSafe.Text = "Speichern";
            btnSafe.UseVisualStyleBackColor = true;
            btnSafe.Click += new EventHandler(btnSafe_Click);
            // 
            // lblClientSecret
            // 
            lblClientSecret.AutoSize = true;
            lblClientSecret.Location = new Point(14, 68);
            lblClientSecret.Name = "lblClientSecret";
            lblClientSecret.Size = new Size(76, 13);
            lblClientSecret.TabIndex = 138;
            lblClientSecret.Text = "API-Passwort:";
            // 
            // txbPassword
            // 
            txbPassword.Location = new Point(119, 65);
            txbPassword.Name = "txbPassword";
            txbPassword.UseSystemPasswordChar = true;
            txbPassword.Size = new Size(526, 21);
            txbPassword.TabIndex = 139;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(14, 41);
            label3.Name = "label3";
            label3.Size = new Size(75, 13);
            label3.TabIndex = 136;
            label3.Text = "API-Benutzer:";
            // 
            // txbUser
            // 
            txbUser.Location = new Point(119, 38);
            txbUser.Name = "txbUser";
            txbUser.Size = new Size(526, 21);
            txbUser.TabIndex = 137;
            // 
            // picWait
            // 
            picWait.EditValue = Resources.wait;
            picWait.Location = new Point(665, 27);
            picWait.Name = "picWait";
            picWait.Properties.Appearance.BackColor = Color.Transparent;
            picWait.Properties.Appearance.Options.UseBackColor = true;
            picWait.Properties.BorderStyle = BorderStyles.NoBorder;
            picWait.Properties.SizeMode = PictureSizeMode.Zoom;
            picWait.Size = new Size(41, 50);
            picWait.TabIndex = 6;
            // 
            // picError
            // 
            picError.EditValue = resources.GetObject("picError.EditValue");
            picError.Location = new Point(665, 27);
            picError.Name = "picError";
            picError.Properties.Appearance.BackColor = Color.Transparent;
            picError.Properties.Appearance.Options.UseBackColor = true;
            picError.Properties.BorderStyle = BorderStyles.NoBorder;
            picError.Size = new Size(41, 50);
            picError.TabIndex = 5;
            // 
            // picSuccess
            // 
            picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
            picSuccess.Location = new Point(665, 27);
            picSuccess.Name = "picSuccess";
            picSuccess.Properties.Appearance.BackColor = Color.Transparent;
            picSuccess.Properties.Appearance.Options.UseBackColor = true;
            picSuccess.Properties.BorderStyle = BorderStyles.NoBorder;
            picSuccess.Size = new Size(41, 50);
            picSuccess.TabIndex = 4;
            // 
            // OttoMarketAccessPanel
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(grpCredentials);
            Name = "OttoMarketAccessPanel";
            Size = new Size(767, 175);
            ((System.ComponentModel.ISupportInitialize)grpCredentials).EndInit();
            grpCredentials.ResumeLayout(false);
            grpCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picWait.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)picError.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)picSuccess.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
