/*
 * Edits and checks a client key and a secret key for the MetroMarkets marketplace. LoadSettings
 * copies both keys from the shop's access settings into two text boxes, creates a marketplace
 * connector, and then validates the stored keys at once through SaveSettings(false). SaveSettings
 * shows a wait icon and checks the typed keys with the connector. If the check fails, it shows an
 * error icon and keeps the old keys. If the check passes, it resets the shop's credential failure
 * count and writes the keys back. The Save button runs the same path, adding a splash wait form
 * and a message box on failure.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;

namespace Draderel.Controls.MarketAccess
{
	public class MetroMarketsAccessPanel : MarketSpecificAccessPanel
	{
		/// <summary>
		/// Stays null until LoadSettings runs, and SaveSettings returns false while it is null.
		/// </summary>
		private MetroMarketsAccess _access;

		public override Marketplaces Market { get; } = Marketplaces.MetroMarkets;

		private ShopSettings _shopSettings;
		
		/// <summary>
		/// Stays null if creating the connector throws inside DoCatched; SaveSettings then writes
		/// the typed keys back without any validation.
		/// </summary>
		private MarketplaceConnector _connector;

		public bool filled;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.TextBox txbUsername;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txbPassword;
		private DevExpress.XtraEditors.GroupControl grpCredentials;
		private DevExpress.XtraEditors.SimpleButton btnSafe;
		private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
		private DevExpress.XtraEditors.PictureEdit picWait;
		private DevExpress.XtraEditors.PictureEdit picError;
		private DevExpress.XtraEditors.PictureEdit picSuccess;

		/// <summary>
		/// If building the controls fails, the error is logged, a message is shown and the
		/// application is asked to exit; after that all three status icons start hidden.
		/// </summary>
		public MetroMarketsAccessPanel()
		{
			try
			{
				this.InitializeComponent();
				this.InitializeLanguage();
			}
			catch (Exception ex)
			{
				Common.Logging.Log.Warning(ex);
				ExceptionUtils.DoCatched(delegate
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
				});
				System.Windows.Forms.Application.Exit();
			}
			this.picSuccess.Visible = false;
			this.picError.Visible = false;
			this.picWait.Visible = false;
		}

		private void InitializeLanguage()
		{
			this.grpCredentials.Text = LanguageModel.GetText("txtCredentials") + ":";
			this.btnSafe.Text = LanguageModel.GetText("btnSave");
		}

		/// <summary>
		/// Runs validation right away without a wait screen, so the status icon reflects the stored
		/// keys as soon as the panel is loaded.
		/// </summary>
		public override void LoadSettings(Data.Shop shop)
		{
			_shopSettings = shop.Settings;
			this._access = shop.Settings.Access.To<MetroMarketsAccess>();
			this.txbUsername.Text = this._access.ClientKey;
			this.txbPassword.Text = this._access.SecretKey;
			ExceptionUtils.DoCatched(delegate
			{
				_connector = MarketplaceConnectors.Create(shop.UnicornShop);
			});
			SaveSettings(false);
		}

		public override bool SaveSettings()
		{
			return SaveSettings(false);
		}

		/// <summary>
		/// Returns false when nothing has been loaded or when the connector rejects the keys;
		/// returns true after a successful check or when there is no connector. OnCreate is called
		/// before every check.
		/// </summary>
		public bool SaveSettings(bool showWaitScreen = false)
		{
			if (this._access == null)
			{
				return false;
			}
			this.picSuccess.Visible = false;
			this.picError.Visible = false;
			this.picWait.Visible = true;
			if (_connector != null)
			{
				_connector.OnCreate();
				if (showWaitScreen)
				{

					try
					{
						DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(
							null, typeof(FormWait), true, true, true);
						DevExpress.XtraSplashScreen.SplashScreenManager.Default.
							SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
						DevExpress.XtraSplashScreen.SplashScreenManager.Default.
							SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
						// The splash form is placed manually at half the primary screen's width
						// and height; for example, a 1920×1080 screen gives the location (960,
						// 540).
						DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormStartPosition =
							DevExpress.XtraSplashScreen.SplashFormStartPosition.Manual;
						DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormLocation =
							new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2,
								System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 2);
					}
					catch (Exception e)
					{
						// A wait form that fails to show is only logged, and the credential check
						// below still runs.
						Common.Logging.Log.Verbose(e);
					}
				}
				// On rejection, the access object keeps its previous keys, because the write-back
				// below is never reached.
				if (!_connector.ValidateCredentials(this.txbUsername.Text, this.txbPassword.Text))
				{
					this.picWait.Visible = false;
					this.picSuccess.Visible = false;
					this.picError.Visible = true;

					if (showWaitScreen)
					{
						ExceptionUtils.DoCatched(delegate
						{
							DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
						});
						MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
					}
					return false;
				}
				_shopSettings.MarketCredentialFailureCount = 0;
				this.picWait.Visible = false;
				this.picSuccess.Visible = true;
				this.picError.Visible = false;
				if (showWaitScreen)
				{
					ExceptionUtils.DoCatched(delegate
					{
						DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
					});
				}
			}
			// Both this path and the no-connector path store the raw text, with no trimming.
			this._access.ClientKey = this.txbUsername.Text;
			this._access.SecretKey = this.txbPassword.Text;
			return true;
		}

		private void txb_TextChanged(object sender, EventArgs e)
		{
			
				// True only when both boxes contain something other than whitespace; for example,
				// "  " in either box makes it false.
				this.filled = (this.txbUsername.Text.Trim().Length > 0 && this.txbPassword.Text.Trim().Length > 0);

		}

		private void btnSafe_Click(object sender, EventArgs e)
		{
			SaveSettings(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MetroMarketsAccessPanel));
			this.lblUser = new System.Windows.Forms.Label();
			this.txbUsername = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txbPassword = new System.Windows.Forms.TextBox();
			this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
			this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
			this.picError = new DevExpress.XtraEditors.PictureEdit();
			this.picWait = new DevExpress.XtraEditors.PictureEdit();
			this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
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
			this.lblUser.Location = new System.Drawing.Point(5, 34);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(59, 13);
			this.lblUser.TabIndex = 0;
			this.lblUser.Text = "Client Key:";
			// 
			// txbUsername
			// 
			this.txbUsername.Location = new System.Drawing.Point(93, 31);
			this.txbUsername.Name = "txbUsername";
			this.txbUsername.Size = new System.Drawing.Size(553, 21);
			this.txbUsername.TabIndex = 0;
			this.txbUsername.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(5, 69);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(63, 13);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Secret Key:";
			// 
			// txbPassword
			// 
			this.txbPassword.Location = new System.Drawing.Point(93, 66);
			this.txbPassword.Name = "txbPassword";
			this.txbPassword.UseSystemPasswordChar = true;
			this.txbPassword.Size = new System.Drawing.Size(553, 21);
			this.txbPassword.TabIndex = 1;
			this.txbPassword.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// grpCredentials
			// 
			this.grpCredentials.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpCredentials.Controls.Add(this.picSuccess);
			this.grpCredentials.Controls.Add(this.picError);
			this.grpCredentials.Controls.Add(this.picWait);
			this.grpCredentials.Controls.Add(this.btnSafe);
			this.grpCredentials.Controls.Add(this.lblUser);
			this.grpCredentials.Controls.Add(this.lblPassword);
			this.grpCredentials.Controls.Add(this.txbPassword);
			this.grpCredentials.Controls.Add(this.txbUsername);
			this.grpCredentials.Location = new System.Drawing.Point(18, 15);
			this.grpCredentials.Name = "grpCredentials";
			this.grpCredentials.Size = new System.Drawing.Size(747, 189);
			this.grpCredentials.TabIndex = 3;
			this.grpCredentials.Text = "!! MISSING TRANSLATION !!:";
			// 
			// picSuccess
			// 
			this.picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
			this.picSuccess.Location = new System.Drawing.Point(666, 31);
			this.picSuccess.Name = "picSuccess";
			this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picSuccess.Size = new System.Drawing.Size(41, 50);
			this.picSuccess.TabIndex = 7;
			// 
			// picError
			// 
			this.picError.EditValue = resources.GetObject("picError.EditValue");
			this.picError.Location = new System.Drawing.Point(666, 31);
			this.picError.Name = "picError";
			this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picError.Properties.Appearance.Options.UseBackColor = true;
			this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picError.Size = new System.Drawing.Size(41, 50);
			this.picError.TabIndex = 6;
			// 
			// picWait
			// 
			this.picWait.EditValue = Draderel.Properties.Resources.wait;
			this.picWait.Location = new System.Drawing.Point(666, 31);
			this.picWait.Name = "picWait";
			this.picWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picWait.Properties.Appearance.Options.UseBackColor = true;
			this.picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.picWait.Size = new System.Drawing.Size(41, 50);
			this.picWait.TabIndex = 5;
			// 
			// btnSafe
			// 
			this.btnSafe.Location = new System.Drawing.Point(571, 93);
			this.btnSafe.Name = "btnSafe";
			this.btnSafe.Size = new System.Drawing.Size(75, 23);
			this.btnSafe.TabIndex = 3;
			this.btnSafe.Text = "simpleButton1";
			this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
			// 
			// MetroMarketsAccessPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.grpCredentials);
			this.Name = "MetroMarketsAccessPanel";
			this.Size = new System.Drawing.Size(785, 224);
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
