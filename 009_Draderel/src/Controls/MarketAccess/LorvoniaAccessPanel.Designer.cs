using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Marketplace;
using Draderel.Properties;

namespace Draderel.Controls.MarketAccess
{
    public class LorvoniaAccessPanel : MarketSpecificAccessPanel
    {
        private LorvoniaAccess _access;
        private ShopSettings _shopSettings;
        private MarketplaceConnector _connector;

        public bool filled;
        public bool success;

        public override Marketplaces Market { get; } = Marketplaces.Lorvonia;

        private Form _parent;

        private IContainer components;
        private GroupControl grpCredentials;
        private PictureEdit picSuccess;
        private PictureEdit picError;
        private PictureEdit picWait;
        private SimpleButton btnSafe;
        private Label lblUser;
        private Label lblPassword;
        private TextBox txbPassword;
        private TextBox txbUsername;

        public LorvoniaAccessPanel(Form parentForm)
        {
            try
            {
                InitializeComponent();

                InitializeLanguage();
            }
            catch (Exception exc)
            {
                Common.Logging.Log.Warning(exc);

                ExceptionUtils.DoCatched(() =>
                {
                    Forms.MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Common.Logging.Log.LogLevel.Fatal);

                Application.Exit();
            }

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;

            _parent = parentForm;
        }

        private void InitializeLanguage()
        {
            lblUser.Text = "Benutzername:";
            lblPassword.Text = "Passwort:";

            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override void LoadSettings(Data.Shop shop)
        {
            _shopSettings = shop.Settings;
            _access = _shopSettings.Access.To<LorvoniaAccess>();

            txbUsername.Text = _access.Login;
            txbPassword.Text = _access.Password;

            ExceptionUtils.DoCatched(() =>
            {
                _connector = MarketplaceConnectors.Create(shop.UnicornShop);
            }, false, Common.Logging.Log.LogLevel.Fatal);

            SaveSettings();
        }

        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }

        public bool SaveSettings(bool showWaitScreen = false)
        {
            success = false;

            if (_access == null)
                return false;

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = true;

            if (_connector != null)
            {
                _connector.OnCreate();

                if (showWaitScreen)
                {
                    try
                    {
                        Forms.FormWaitScreen.Show(_parent, LanguageModel.GetText("txtCheckCredentials"));
                    }
                    catch (Exception exc)
                    {
                        Common.Logging.Log.Verbose(exc);
                    }
                }

                if (!_connector.ValidateCredentials(txbUsername.Text, txbPassword.Text))
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;

                    if (showWaitScreen)
                    {
                        Forms.FormWaitScreen.Hide();

                        Forms.MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }

                    return false;
                }

                success = true;

                if (showWaitScreen)
                {
                    Forms.FormWaitScreen.Hide();

                    string feedUrl = _connector.GetFeedUrl();

                    if (feedUrl.HasContent())
                    {
                        Forms.MessageBoxUnicorn.Show("Die URL für Ihren Artikelfeed für Lorvonia lautet\r\n" + feedUrl
                            + "\r\n\r\n" + "Bitte hinterlegen Sie diese in Ihrem Lorvonia Backend."
                            + "\r\n\r\n" + "Bitte beachten Sie, dass es 30 Minuten dauern kann, bis Ihr Feed erzeugt wurde.");
                    }
                }
            }

            _shopSettings.MarketCredentialFailureCount = 0;

            picWait.Visible = false;
            picSuccess.Visible = true;
            picError.Visible = false;

            _access.Login = txbUsername.Text;
            _access.Password = txbPassword.Text;

            return true;
        }

        private void txb_TextChanged(object sender, EventArgs e)
        {
            filled = (txbUsername.Text.Trim().Length > 0 && txbPassword.Text.Trim().Length > 0);
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManoManoAccessPanel));
            grpCredentials = new GroupControl();
            picSuccess = new PictureEdit();
            picError = new PictureEdit();
            picWait = new PictureEdit();
            btnSafe = new SimpleButton();
            lblUser = new Label();
            lblPassword = new Label();
            txbPassword = new TextBox();
            txbUsername = new TextBox();
            ((ISupportInitialize)grpCredentials).BeginInit();
            grpCredentials.SuspendLayout();
            ((ISupportInitialize)picSuccess.Properties).BeginInit();
            ((ISupportInitialize)picError.Properties).BeginInit();
            ((ISupportInitialize)picWait.Properties).BeginInit();
            SuspendLayout();
            // 
            // grpCredentials
            // 
            grpCredentials.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpCredentials.Controls.Add(picSuccess);
            grpCredentials.Controls.Add(picError);
            grpCredentials.Controls.Add(picWait);
            grpCredentials.Controls.Add(btnSafe);
            grpCredentials.Controls.Add(lblUser);
            grpCredentials.Controls.Add(lblPassword);
            grpCredentials.Controls.Add(txbPassword);
            grpCredentials.Controls.Add(txbUsername);
            grpCredentials.Location = new Point(5, 4);
            grpCredentials.Name = "grpCredentials";
            grpCredentials.Size = new Size(514, 126);
            grpCredentials.TabIndex = 4;
            grpCredentials.Text = "!! MISSING TRANSLATION !!";
            // 
            // picSuccess
            // 
            picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
            picSuccess.Location = new Point(438, 26);
            picSuccess.Name = "picSuccess";
            picSuccess.Properties.Appearance.BackColor = Color.Transparent;
            picSuccess.Properties.Appearance.Options.UseBackColor = true;
            picSuccess.Properties.BorderStyle = BorderStyles.NoBorder;
            picSuccess.Size = new Size(41, 50);
            picSuccess.TabIndex = 7;
            // 
            // picError
            // 
            picError.EditValue = resources.GetObject("picError.EditValue");
            picError.Location = new Point(438, 26);
            picError.Name = "picError";
            picError.Properties.Appearance.BackColor = Color.Transparent;
            picError.Properties.Appearance.Options.UseBackColor = true;
            picError.Properties.BorderStyle = BorderStyles.NoBorder;
            picError.Size = new Size(41, 50);
            picError.TabIndex = 6;
            // 
            // picWait
            // 
            picWait.EditValue = Resources.wait;
            picWait.Location = new Point(438, 26);
            picWait.Name = "picWait";
            picWait.Properties.Appearance.BackColor = Color.Transparent;
            picWait.Properties.Appearance.Options.UseBackColor = true;
            picWait.Properties.BorderStyle = BorderStyles.NoBorder;
            picWait.Properties.SizeMode = PictureSizeMode.Zoom;
            picWait.Size = new Size(41, 50);
            picWait.TabIndex = 5;
            // 
            // btnSafe
            // 
            btnSafe.Location = new Point(357, 87);
            btnSafe.Name = "btnSafe";
            btnSafe.Size = new Size(75, 23);
            btnSafe.TabIndex = 3;
            btnSafe.Text = "simpleButton1";
            btnSafe.Click += new EventHandler(btnSafe_Click);
            // 
            // lblUser
            // 
            lblUser.AutoSize = true;
            lblUser.Location = new Point(7, 31);
            lblUser.Name = "lblUser";
            lblUser.Size = new Size(148, 13);
            lblUser.TabIndex = 0;
            lblUser.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(7, 63);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(148, 13);
            lblPassword.TabIndex = 2;
            lblPassword.Text = "!! MISSING TRANSLATION !!:";
            // 
            // txbPassword
            // 
            txbPassword.Location = new Point(91, 60);
            txbPassword.Name = "txbPassword";
            txbPassword.UseSystemPasswordChar = true;
            txbPassword.Size = new Size(341, 21);
            txbPassword.TabIndex = 1;
            txbPassword.TextChanged += new EventHandler(txb_TextChanged);
            // 
            // txbUsername
            // 
            txbUsername.Location = new Point(91, 24);
            txbUsername.Name = "txbUsername";
            txbUsername.Size = new Size(341, 21);
            txbUsername.TabIndex = 0;
            txbUsername.TextChanged += new EventHandler(txb_TextChanged);
            // 
            // LorvoniaAccessPanel
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(grpCredentials);
            Name = "ManoManoAccessPanel";
            Size = new Size(524, 135);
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
