/*
 * Lets the user enter and check a username and password for a shop's Yatego access settings.
 * LoadSettings reads the access object, fills the text boxes and creates a connector, then
 * validates the stored values at once so a status icon shows their state as soon as the panel
 * opens. SaveSettings checks the typed text through the connector and writes it back to the access
 * object only when the check passes or there is no connector. The save button repeats this with a
 * wait screen and an error message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using log = Draderel.Common.Logging.Log;

namespace Draderel.Controls.MarketAccess
{
    public class YategoAccessPanel : MarketSpecificAccessPanel
    { 
        /// <summary>
        /// Null until LoadSettings assigns it. Every SaveSettings call before that returns false.
        /// </summary>
        private YategoAccess _access;
        private MarketplaceConnector _connector;
        /// <summary>
        /// True only when both boxes contain a non-whitespace character. It is updated on every
        /// text change of either box.
        /// </summary>
        public bool filled = false;

        private IContainer components;
        private Label lblUser;
        private TextBox txbUsername;
        private Label lblPassword;
        private TextBox txbPassword;
        private GroupControl grpCredentials;
        private SimpleButton btnSafe;
        private SplashScreenManager splashScreenManager1;
        /// <summary>
        /// The success, error and wait icons overlap at one spot. Each branch of SaveSettings turns
        /// on one of them and hides the other two.
        /// </summary>
        private PictureEdit picSuccess;
        private PictureEdit picError;
        private PictureEdit picWait;

        public override Marketplaces Market { get; } = Marketplaces.Yatego;

        public YategoAccessPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                log.Warning(e);
                ExceptionUtils.DoCatched(() =>
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"))
                    , level: log.LogLevel.Error);
                Application.Exit();
            }

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        private void InitializeLanguage()
        {
            lblUser.Text = LanguageModel.GetText("txtUser") + @":";
            lblPassword.Text = LanguageModel.GetText("txtPass") + @":";
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");

            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override void LoadSettings(Shop shop)
        {
            _access = shop.Settings.Access.To<YategoAccess>();
            txbUsername.Text = _access.User;
            txbPassword.Text = _access.Password;

            _connector = MarketplaceConnectors.Create(shop.UnicornShop);

            // This silent check happens on every load. It sets the success or error icon from the
            // stored credentials and writes them back unchanged if they pass.
            SaveSettings(false);
        }

        /// <summary>
        /// Override that validates without a wait form or message box, so the caller learns the
        /// outcome only from the result and the icons.
        /// </summary>
        public override bool SaveSettings() => SaveSettings(false);

        public bool SaveSettings(bool showWaitScreen = false)
        {
            if (_access == null)
            {
                return false;
            }

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = true;


            // When the shop has no connector, no validation happens, and the typed credentials are
            // saved with a true result.
            if (_connector != null)
            {
                if (showWaitScreen)
                {
                    try
                    {
                        // Any exception while opening or configuring the wait form is logged at
                        // verbose level only, so the credential check still runs.
                        SplashScreenManager.ShowForm((Form)null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.CenterScreen;
                        SplashScreenManager.Default.SplashFormLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception e)
                    {
                        log.Verbose(e);
                    }
                }

                // A failed check leaves the access object unchanged and returns false before the
                // copy below.
                if (!_connector.ValidateCredentials(txbUsername.Text, txbPassword.Text))
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;

                    if (showWaitScreen)
                    {
                        // The wait form is closed first, and then the invalid-credentials message
                        // box is shown.
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false), level: log.LogLevel.Error);
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }

                    return false;
                }

                picWait.Visible = false;
                picSuccess.Visible = true;
                picError.Visible = false;

                if (showWaitScreen)
                {
                    ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false), level: log.LogLevel.Error);
                }

            }
            _access.User = txbUsername.Text;
            _access.Password = txbPassword.Text;
            return true;
        }

        private void txb_TextChanged(object sender, EventArgs e)
        {
            // For example, "  " in the username box trims to length zero, so filled is false
            // whatever the password holds.
            filled = txbUsername.Text.Trim().Length > 0 && txbPassword.Text.Trim().Length > 0;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // Shows the wait form and an error message on failure. The result is not used.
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
        /// Builds the labels, boxes, button and three status icons. The icons are placed at (433,
        /// 27), and the group box is anchored on all four sides so it resizes with the panel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MeinPaketAccessPanel));
            lblUser = new Label();
            txbUsername = new TextBox();
            lblPassword = new Label();
            txbPassword = new TextBox();
            grpCredentials = new GroupControl();
            btnSafe = new SimpleButton();
            splashScreenManager1 = new SplashScreenManager(this, typeof(FormWait), true, true, ParentType.UserControl);
            picSuccess = new PictureEdit();
            picError = new PictureEdit();
            picWait = new PictureEdit();
            ((ISupportInitialize)grpCredentials).BeginInit();
            grpCredentials.SuspendLayout();
            ((ISupportInitialize)picSuccess.Properties).BeginInit();
            ((ISupportInitialize)picError.Properties).BeginInit();
            ((ISupportInitialize)picWait.Properties).BeginInit();
            SuspendLayout();
            // 
            // lblUser
            // 
            lblUser.AutoSize = true;
            lblUser.Location = new Point(5, 27);
            lblUser.Name = "lblUser";
            lblUser.Size = new Size(148, 13);
            lblUser.TabIndex = 0;
            lblUser.Text = "!! MISSING TRANSLATION !!:";
            // 
            // txbUsername
            // 
            txbUsername.Location = new Point(92, 24);
            txbUsername.Name = "txbUsername";
            txbUsername.Size = new Size(335, 21);
            txbUsername.TabIndex = 0;
            txbUsername.TextChanged += txb_TextChanged;
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(5, 62);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(148, 13);
            lblPassword.TabIndex = 2;
            lblPassword.Text = "!! MISSING TRANSLATION !!:";
            // 
            // txbPassword
            // 
            txbPassword.Location = new Point(92, 59);
            txbPassword.Name = "txbPassword";
            txbPassword.UseSystemPasswordChar = true;
            txbPassword.Size = new Size(335, 21);
            txbPassword.TabIndex = 1;
            txbPassword.TextChanged += txb_TextChanged;
            // 
            // grpCredentials
            // 
            grpCredentials.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpCredentials.Controls.Add(picWait);
            grpCredentials.Controls.Add(picError);
            grpCredentials.Controls.Add(picSuccess);
            grpCredentials.Controls.Add(btnSafe);
            grpCredentials.Controls.Add(lblUser);
            grpCredentials.Controls.Add(lblPassword);
            grpCredentials.Controls.Add(txbPassword);
            grpCredentials.Controls.Add(txbUsername);
            grpCredentials.Location = new Point(15, 14);
            grpCredentials.Name = "grpCredentials";
            grpCredentials.Size = new Size(504, 130);
            grpCredentials.TabIndex = 3;
            grpCredentials.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnSafe
            // 
            btnSafe.Location = new Point(352, 86);
            btnSafe.Name = "btnSafe";
            btnSafe.Size = new Size(75, 23);
            btnSafe.TabIndex = 3;
            btnSafe.Text = "simpleButton1";
            btnSafe.Click += btnSafe_Click;
            // 
            // picSuccess
            // 
            picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
            picSuccess.Location = new Point(433, 27);
            picSuccess.Name = "picSuccess";
            picSuccess.Properties.Appearance.BackColor = Color.Transparent;
            picSuccess.Properties.Appearance.Options.UseBackColor = true;
            picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            picSuccess.Size = new Size(41, 50);
            picSuccess.TabIndex = 4;
            // 
            // picError
            // 
            picError.EditValue = resources.GetObject("picError.EditValue");
            picError.Location = new Point(433, 27);
            picError.Name = "picError";
            picError.Properties.Appearance.BackColor = Color.Transparent;
            picError.Properties.Appearance.Options.UseBackColor = true;
            picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            picError.Size = new Size(41, 50);
            picError.TabIndex = 5;
            // 
            // picWait
            // 
            picWait.EditValue = global::Draderel.Properties.Resources.wait;
            picWait.Location = new Point(433, 27);
            picWait.Name = "picWait";
            picWait.Properties.Appearance.BackColor = Color.Transparent;
            picWait.Properties.Appearance.Options.UseBackColor = true;
            picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            picWait.Size = new Size(41, 50);
            picWait.TabIndex = 6;
            // 
            // YategoAccessPanel
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(grpCredentials);
            Name = "MeinPaketAccessPanel";
            Size = new Size(540, 167);
            ((ISupportInitialize)grpCredentials).EndInit();
            grpCredentials.ResumeLayout(false);
            grpCredentials.PerformLayout();
            ((ISupportInitialize)picSuccess.Properties).EndInit();
            ((ISupportInitialize)picError.Properties).EndInit();
            ((ISupportInitialize)picWait.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
