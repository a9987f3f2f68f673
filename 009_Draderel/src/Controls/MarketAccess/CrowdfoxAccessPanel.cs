/*
 * Edits and checks the Crowdfox login stored in a shop's settings. LoadSettings copies the stored
 * user and password into the two text boxes, tries to build a marketplace connector, and then runs
 * a silent check. SaveSettings reads a licence key from the licence database and asks the
 * connector to validate the entered username. It switches three overlapping status pictures (wait,
 * success, error) to show the result. Only when the check passes, or when no connector exists,
 * does it write the text box values back into the access object. The save button runs the same
 * path, but with a wait splash and message boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Properties;

namespace Draderel.Controls.MarketAccess
{
    public class CrowdfoxAccessPanel : MarketSpecificAccessPanel
    {
        /// <summary>
        /// Null until LoadSettings runs; while it is null, SaveSettings returns false and changes
        /// nothing.
        /// </summary>
        private Draderel.Common.Settings.Access.CrowdfoxAccess _access;

        /// <summary>
        /// Built inside ExceptionUtils.DoCatched in LoadSettings and may stay null. In that case
        /// SaveSettings skips validation and stores the text box values directly.
        /// </summary>
        private MarketplaceConnector _connector;

        private Draderel.Data.Shop _shop;

        /// <summary>
        /// Kept current by txb_TextChanged, which is wired to both text boxes.
        /// </summary>
        public bool filled;

        private IContainer components;

        private System.Windows.Forms.Label lblUser;

        private System.Windows.Forms.TextBox txbUsername;

        private System.Windows.Forms.Label lblPassword;

        private System.Windows.Forms.TextBox txbPassword;

        private DevExpress.XtraEditors.GroupControl grpCredentials;

        private DevExpress.XtraEditors.SimpleButton btnSafe;

        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;

        private DevExpress.XtraEditors.PictureEdit picSuccess;

        private DevExpress.XtraEditors.PictureEdit picError;

        private DevExpress.XtraEditors.PictureEdit picWait;

        public override Marketplaces Market { get; } = Marketplaces.Crowdfox;

        public CrowdfoxAccessPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
                ExceptionUtils.DoCatched(delegate
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                Application.Exit();
            }
            // All status pictures start hidden, so nothing shows until the first SaveSettings
            // call.
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        private void InitializeLanguage()
        {
            lblUser.Text = LanguageModel.GetText("txtUser") + ":";
            lblPassword.Text = LanguageModel.GetText("txtPass") + ":";
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override void LoadSettings(Draderel.Data.Shop shop)
        {
            // Converts the shop's generic access settings into the Crowdfox-specific type that
            // holds User and Password.
            _access = shop.Settings.Access.To<Draderel.Common.Settings.Access.CrowdfoxAccess>();
            _shop = shop;
            txbUsername.Text = _access.User;
            txbPassword.Text = _access.Password;
            ExceptionUtils.DoCatched(delegate
            {
                _connector = MarketplaceConnectors.Create(shop.UnicornShop);
            });
            // Silent check with no splash and no notice. The return value is discarded, but the
            // status pictures still show the outcome.
            SaveSettings(false, false);
        }

        /// <summary>
        /// Passes showWaitScreen false and leaves showNotice at its default of true, so a
        /// successful check still shows the notice box.
        /// </summary>
        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }

        /// <summary>
        /// Returns false when nothing is loaded or validation fails; in both cases _access keeps
        /// its previous user and password.
        /// </summary>
        public bool SaveSettings(bool showWaitScreen = false, bool showNotice = true)
        {
            if (_access == null)
            {
                return false;
            }
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = true;
            if (_connector != null)
            {
                if (showWaitScreen)
                {
                    try
                    {
                        // Any splash failure is only logged at verbose level, so the credential
                        // check still goes ahead.
                        DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm((Form)null, typeof(FormWait), true, true, true);
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormStartPosition = DevExpress.XtraSplashScreen.SplashFormStartPosition.CenterScreen;
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception exception)
                    {
                        Log.Verbose(exception);
                    }
                }
                // Stays empty if the licence lookup throws, because the empty catch lets execution
                // continue. ValidateCredentials then receives the empty string.
                string licenceKey = string.Empty;
                try
                {
                    DatabaseConnector.DoWith(delegate(DatabaseConnector licence)
                    {
                        licenceKey = Lic.GetLicence(licence);
                    }, new LicenceLogin());
                }
                catch
                {
                }
                // Called on the connector before every validation, not only the first.
                _connector.OnCreate();
                // Passes the licence key, shop id, entered username, true and six nulls. The
                // password box is not among the arguments.
                if (!_connector.ValidateCredentials(licenceKey, _shop.Id, txbUsername.Text, true, null, null, null, null, null, null))
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;
                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(delegate
                        {
                            DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
                        });
                        // The invalid-credentials box appears only on the splash path, that is
                        // from the save button. Silent calls show just the error picture.
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }
                    return false;
                }
                picWait.Visible = false;
                picSuccess.Visible = true;
                picError.Visible = false;
                if (showWaitScreen)
                {
                    ExceptionUtils.DoCatched(delegate
                    {
                        DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
                    });
                }
                // This notice is shown after every successful check except the silent one run by
                // LoadSettings.
                if (showNotice)
                {
                    MessageBoxUnicorn.Show("Wenn Sie Crowdfox nun zum ersten Mal an unicorn angebunden haben,\r\ndauert die Freischaltung durch Crowdfox in der Regel 2-3 Werktage.");
                }
            }
            // Reached after a passed check, or directly when no connector exists.
            _access.User = txbUsername.Text;
            _access.Password = txbPassword.Text;
            return true;
        }

        private void txb_TextChanged(object sender, EventArgs e)
        {
            // Trimming means whitespace-only input counts as empty; for example "  " in either box
            // sets filled to false.
            filled = txbUsername.Text.Trim().Length > 0 && txbPassword.Text.Trim().Length > 0;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // The button path shows the wait splash, the invalid-credentials box on failure and
            // the notice on success.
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
        /// The three pictures share location (433, 27) and size 41x50, so only the visible one is
        /// seen. The success and error images come from the resource set of MeinPaketAccessPanel,
        /// which is also the Name assigned to this control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Draderel.Controls.MarketAccess.MeinPaketAccessPanel));
            this.lblUser = new System.Windows.Forms.Label();
            this.txbUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
            this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.picError = new DevExpress.XtraEditors.PictureEdit();
            this.picWait = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
            this.grpCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(5, 27);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(148, 13);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "!! MISSING TRANSLATION !!:";
            // 
            // txbUsername
            // 
            this.txbUsername.Location = new System.Drawing.Point(92, 24);
            this.txbUsername.Name = "txbUsername";
            this.txbUsername.Size = new System.Drawing.Size(335, 21);
            this.txbUsername.TabIndex = 0;
            this.txbUsername.TextChanged += new System.EventHandler(this.txb_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(5, 62);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(148, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "!! MISSING TRANSLATION !!:";
            // 
            // txbPassword
            // 
            this.txbPassword.Location = new System.Drawing.Point(92, 59);
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.UseSystemPasswordChar = true;
            this.txbPassword.Size = new System.Drawing.Size(335, 21);
            this.txbPassword.TabIndex = 1;
            this.txbPassword.TextChanged += new System.EventHandler(this.txb_TextChanged);
            // 
            // grpCredentials
            // 
            this.grpCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCredentials.Controls.Add(this.picWait);
            this.grpCredentials.Controls.Add(this.picError);
            this.grpCredentials.Controls.Add(this.picSuccess);
            this.grpCredentials.Controls.Add(this.btnSafe);
            this.grpCredentials.Controls.Add(this.lblUser);
            this.grpCredentials.Controls.Add(this.lblPassword);
            this.grpCredentials.Controls.Add(this.txbPassword);
            this.grpCredentials.Controls.Add(this.txbUsername);
            this.grpCredentials.Location = new System.Drawing.Point(15, 14);
            this.grpCredentials.Name = "grpCredentials";
            this.grpCredentials.Size = new System.Drawing.Size(504, 130);
            this.grpCredentials.TabIndex = 3;
            this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(352, 86);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 3;
            this.btnSafe.Text = "simpleButton1";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // picSuccess
            // 
            this.picSuccess.EditValue = ((object)(resources.GetObject("picSuccess.EditValue")));
            this.picSuccess.Location = new System.Drawing.Point(433, 27);
            this.picSuccess.Name = "picSuccess";
            this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
            this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSuccess.Size = new System.Drawing.Size(41, 50);
            this.picSuccess.TabIndex = 4;
            // 
            // picError
            // 
            this.picError.EditValue = ((object)(resources.GetObject("picError.EditValue")));
            this.picError.Location = new System.Drawing.Point(433, 27);
            this.picError.Name = "picError";
            this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picError.Properties.Appearance.Options.UseBackColor = true;
            this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picError.Size = new System.Drawing.Size(41, 50);
            this.picError.TabIndex = 5;
            // 
            // picWait
            // 
            this.picWait.EditValue = global::Draderel.Properties.Resources.wait;
            this.picWait.Location = new System.Drawing.Point(433, 27);
            this.picWait.Name = "picWait";
            this.picWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picWait.Properties.Appearance.Options.UseBackColor = true;
            this.picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.picWait.Size = new System.Drawing.Size(41, 50);
            this.picWait.TabIndex = 6;
            // 
            // CrowdfoxAccessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.grpCredentials);
            this.Name = "MeinPaketAccessPanel";
            this.Size = new System.Drawing.Size(540, 167);
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
            this.grpCredentials.ResumeLayout(false);
            this.grpCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
