/*
 * Edits and checks the project key, client ID and client secret used for Rewe. LoadSettings copies
 * the three values from the shop's access settings into text boxes and creates a marketplace
 * connector, but it runs no check itself. SaveSettings shows a wait icon, calls OnCreate on the
 * connector and validates the typed values. On failure it shows an error icon and returns false
 * without changing the stored values. On success it resets the shop's credential failure count,
 * shows a success icon and writes all three values back. The Save button calls SaveSettings(true),
 * which adds a splash wait form and a failure message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Controls.MarketAccess;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;

namespace Draderel.Controls.MarketAccess
{
	public class ReweAccessPanel : MarketSpecificAccessPanel
	{
		/// <summary>
		/// Null until LoadSettings runs, and SaveSettings returns false while it is null.
		/// </summary>
		private ReweAccess _access;

		public override Marketplaces Market { get; } = Marketplaces.Rewe;
		
		private ShopSettings _shopSettings;
		
		/// <summary>
		/// Left null if creating the connector throws; SaveSettings then stores the typed values
		/// unchecked.
		/// </summary>
		private MarketplaceConnector _connector;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.GroupControl grpWebApi;
		private System.Windows.Forms.Label lblClientSecret;
		private System.Windows.Forms.TextBox txbClientId;
		private System.Windows.Forms.Label lblClientId;
		private System.Windows.Forms.TextBox txbClientSecret;
		private System.Windows.Forms.TextBox txbProjectKey;
		private System.Windows.Forms.Label lblProjectKey;
		private DevExpress.XtraEditors.PictureEdit picSuccess;
		private DevExpress.XtraEditors.PictureEdit picError;
		private DevExpress.XtraEditors.PictureEdit picWait;
		private DevExpress.XtraEditors.SimpleButton btnSafe;

		public ReweAccessPanel()
		{
			this.InitializeComponent();
		}
		public override void LoadSettings(Data.Shop shop)
		{
			_shopSettings = shop.Settings;
			this._access = shop.Settings.Access.To<ReweAccess>();
			this.txbProjectKey.Text = this._access.ProjectKey;
			this.txbClientId.Text = this._access.ClientId;
			this.txbClientSecret.Text = this._access.ClientSecret;
			
			ExceptionUtils.DoCatched(delegate
			{
				_connector = MarketplaceConnectors.Create(shop.UnicornShop);
			});
		}
		
		private void btnSafe_Click(object sender, EventArgs e)
		{
			SaveSettings(true);
		}

		public override bool SaveSettings()
		{
			return SaveSettings(false);
		}

	/// <summary>
	/// The three text box values are passed to ValidateCredentials in the order client ID, client
	/// secret, project key.
	/// </summary>
	public bool SaveSettings(bool showWaitScreen)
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
					// The splash form's location is set to half the primary screen's width and
					// height.
					DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormStartPosition =
						DevExpress.XtraSplashScreen.SplashFormStartPosition.Manual;
					DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormLocation =
						new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2,
							System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 2);
				}
				catch (Exception e)
				{
					// A failure to show the wait form is only logged, and validation continues.
					Common.Logging.Log.Verbose(e);
				}
			}
			if (!_connector.ValidateCredentials(this.txbClientId.Text, this.txbClientSecret.Text, this.txbProjectKey.Text))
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
			// Only a successful check clears the failure counter on the shared shop settings.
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
		// Reached after a successful check or when no connector exists, and it stores the text
		// exactly as typed.
		this._access.ClientId = this.txbClientId.Text;
		this._access.ClientSecret = this.txbClientSecret.Text;
		this._access.ProjectKey = this.txbProjectKey.Text;
		
		return true;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReweAccessPanel));
			this.grpWebApi = new DevExpress.XtraEditors.GroupControl();
			this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
			this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
			this.picError = new DevExpress.XtraEditors.PictureEdit();
			this.picWait = new DevExpress.XtraEditors.PictureEdit();
			this.txbProjectKey = new System.Windows.Forms.TextBox();
			this.lblProjectKey = new System.Windows.Forms.Label();
			this.lblClientSecret = new System.Windows.Forms.Label();
			this.txbClientId = new System.Windows.Forms.TextBox();
			this.lblClientId = new System.Windows.Forms.Label();
			this.txbClientSecret = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.grpWebApi)).BeginInit();
			this.grpWebApi.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// grpWebApi
			// 
			this.grpWebApi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpWebApi.Controls.Add(this.btnSafe);
			this.grpWebApi.Controls.Add(this.picSuccess);
			this.grpWebApi.Controls.Add(this.picError);
			this.grpWebApi.Controls.Add(this.picWait);
			this.grpWebApi.Controls.Add(this.txbProjectKey);
			this.grpWebApi.Controls.Add(this.lblProjectKey);
			this.grpWebApi.Controls.Add(this.lblClientSecret);
			this.grpWebApi.Controls.Add(this.txbClientId);
			this.grpWebApi.Controls.Add(this.lblClientId);
			this.grpWebApi.Controls.Add(this.txbClientSecret);
			this.grpWebApi.Location = new System.Drawing.Point(3, 3);
			this.grpWebApi.Name = "grpWebApi";
			this.grpWebApi.Size = new System.Drawing.Size(499, 186);
			this.grpWebApi.TabIndex = 4;
			this.grpWebApi.Text = "Rewe Zugangsdaten";
			// 
			// btnSafe
			// 
			this.btnSafe.Location = new System.Drawing.Point(407, 142);
			this.btnSafe.Name = "btnSafe";
			this.btnSafe.Size = new System.Drawing.Size(75, 23);
			this.btnSafe.TabIndex = 11;
			this.btnSafe.Text = "Speichern";
			this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
			// 
			// picSuccess
			// 
			this.picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
			this.picSuccess.Location = new System.Drawing.Point(441, 54);
			this.picSuccess.Name = "picSuccess";
			this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picSuccess.Size = new System.Drawing.Size(41, 50);
			this.picSuccess.TabIndex = 10;
			// 
			// picError
			// 
			this.picError.EditValue = resources.GetObject("picError.EditValue");
			this.picError.Location = new System.Drawing.Point(441, 54);
			this.picError.Name = "picError";
			this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picError.Properties.Appearance.Options.UseBackColor = true;
			this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picError.Size = new System.Drawing.Size(41, 50);
			this.picError.TabIndex = 9;
			// 
			// picWait
			// 
			this.picWait.EditValue = Draderel.Properties.Resources.wait;
			this.picWait.Location = new System.Drawing.Point(441, 54);
			this.picWait.Name = "picWait";
			this.picWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picWait.Properties.Appearance.Options.UseBackColor = true;
			this.picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.picWait.Size = new System.Drawing.Size(41, 50);
			this.picWait.TabIndex = 8;
			// 
			// txbProjectKey
			// 
			this.txbProjectKey.Location = new System.Drawing.Point(84, 33);
			this.txbProjectKey.Name = "txbProjectKey";
			this.txbProjectKey.Size = new System.Drawing.Size(351, 21);
			this.txbProjectKey.TabIndex = 6;
			// 
			// lblProjectKey
			// 
			this.lblProjectKey.AutoSize = true;
			this.lblProjectKey.Location = new System.Drawing.Point(10, 36);
			this.lblProjectKey.Name = "lblProjectKey";
			this.lblProjectKey.Size = new System.Drawing.Size(71, 13);
			this.lblProjectKey.TabIndex = 5;
			this.lblProjectKey.Text = "Projekt Name";
			// 
			// lblClientSecret
			// 
			this.lblClientSecret.AutoSize = true;
			this.lblClientSecret.Location = new System.Drawing.Point(10, 108);
			this.lblClientSecret.Name = "lblClientSecret";
			this.lblClientSecret.Size = new System.Drawing.Size(68, 13);
			this.lblClientSecret.TabIndex = 0;
			this.lblClientSecret.Text = "Client Secret";
			// 
			// txbClientId
			// 
			this.txbClientId.Location = new System.Drawing.Point(84, 69);
			this.txbClientId.Name = "txbClientId";
			this.txbClientId.Size = new System.Drawing.Size(351, 21);
			this.txbClientId.TabIndex = 1;
			// 
			// lblClientId
			// 
			this.lblClientId.AutoSize = true;
			this.lblClientId.Location = new System.Drawing.Point(10, 72);
			this.lblClientId.Name = "lblClientId";
			this.lblClientId.Size = new System.Drawing.Size(47, 13);
			this.lblClientId.TabIndex = 2;
			this.lblClientId.Text = "Client Id";
			// 
			// txbClientSecret
			// 
			this.txbClientSecret.Location = new System.Drawing.Point(84, 105);
			this.txbClientSecret.Name = "txbClientSecret";
			this.txbClientSecret.Size = new System.Drawing.Size(351, 21);
			this.txbClientSecret.TabIndex = 0;
			// 
			// ReweAccessPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpWebApi);
			this.Name = "ReweAccessPanel";
			this.Size = new System.Drawing.Size(505, 206);
			((System.ComponentModel.ISupportInitialize)(this.grpWebApi)).EndInit();
			this.grpWebApi.ResumeLayout(false);
			this.grpWebApi.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
