/*
 * Edits three marketplace credentials (customer number, shop number, API key), checks them through
 * a marketplace connector and writes them into the shop's access settings. LoadSettings must run
 * first: it fills the text boxes from the stored access object and creates the connector, and
 * SaveSettings relies on both. Saving validates only when a connector exists, shows one of three
 * status pictures and copies the text boxes into the access object only if validation passes or is
 * skipped. The save button runs the same path with a wait screen and a message box on failure.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;

namespace Draderel.Controls.MarketAccess
{
	public class ShopgateAccessPanel : MarketSpecificAccessPanel
	{
		private ShopgateAccess _access;

		private Common.Settings.ShopSettings _shopSettings;

		private MarketplaceConnector _connector;

		/// <summary>
		/// True only when all three boxes hold non-whitespace text; "  " in any box makes it false
		/// because of Trim.
		/// </summary>
		public bool filled;

		private DevExpress.XtraEditors.GroupControl grpCredentioals;

		private Label lblCustomerNumber;

		private TextBox txbCustomerNumber;

		private TextBox txbShopNumber;

		private TextBox txbApiKey;

		private Label lblApiKey;

		private Label lblShopNumber;

		private DevExpress.XtraEditors.SimpleButton btnSafe;

		private DevExpress.XtraEditors.PictureEdit picSuccess;

		private DevExpress.XtraEditors.PictureEdit picError;

		private DevExpress.XtraEditors.PictureEdit picWait;

		private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;

		private System.ComponentModel.IContainer components;

		public override Marketplaces Market => Marketplaces.ShopgateGerman;

		public ShopgateAccessPanel()
		{
			try
			{
				InitializeComponent();
				InitializeLanguage();
			}
			catch (Exception ex)
			{
				// If building the controls or their texts throws, the error is logged, a message
				// is shown and the application is told to exit.
				Log.Warning(ex);
				ExceptionUtils.DoCatched(delegate
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
				});
				Application.Exit();
			}
			// The three status pictures share one location, so they all start hidden and
			// SaveSettings makes at most one visible.
			picSuccess.Visible = false;
			picError.Visible = false;
			picWait.Visible = false;
		}

		private void InitializeLanguage()
		{
			lblCustomerNumber.Text = LanguageModel.GetText("txtKdNr") + ":";
			lblShopNumber.Text = LanguageModel.GetText("txtShopNumber") + ":";
			grpCredentioals.Text = LanguageModel.GetText("txtCredentials");
			btnSafe.Text = LanguageModel.GetText("btnSave");
		}

		public override void LoadSettings(Draderel.Data.Shop shop)
		{
			_shopSettings = shop.Settings;
			// SaveSettings later writes into this same access object, so edits reach the shop
			// settings only through it.
			_access = _shopSettings.Access.To<ShopgateAccess>();
			txbApiKey.Text = _access.ApiKey;
			txbCustomerNumber.Text = _access.CustomerNumber;
			txbShopNumber.Text = _access.ShopNumber;
			// When no connector is set, SaveSettings stores the values without checking them.
			ExceptionUtils.DoCatched(delegate
			{
				_connector = MarketplaceConnectors.Create(shop.UnicornShop);
			});
		}

		public override bool SaveSettings()
		{
			// The overridden entry point saves without a wait screen or message box.
			return SaveSettings(showWaitScreen: false);
		}

		public bool SaveSettings(bool showWaitScreen = false)
		{
			bool result = true;
			if (_access == null)
			{
				// Returns false if LoadSettings has not run yet.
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
						DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
						DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
						DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
						DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormStartPosition = DevExpress.XtraSplashScreen.SplashFormStartPosition.Manual;
						// The wait form is placed at the screen centre point, e.g. (960, 540) on a
						// 1920×1080 screen.
						DevExpress.XtraSplashScreen.SplashScreenManager.Default.SplashFormLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
					}
					catch (Exception ex)
					{
						// Wait-screen problems are only logged so that validation still runs.
						Log.Verbose(ex);
					}
				}
				// Invalid credentials return false and leave the stored access values unchanged.
				if (!_connector.ValidateCredentials(txbApiKey.Text, txbCustomerNumber.Text, txbShopNumber.Text))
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
						MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
					}
					return false;
				}
				// A successful check resets the shop's credential failure counter.
				_shopSettings.MarketCredentialFailureCount = 0L;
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
			}
			_access.ApiKey = txbApiKey.Text;
			_access.CustomerNumber = txbCustomerNumber.Text;
			_access.ShopNumber = txbShopNumber.Text;
			return result;
		}

		private void txb_TextChanged(object sender, EventArgs e)
		{
			filled = txbApiKey.Text.Trim().Length > 0 && txbCustomerNumber.Text.Trim().Length > 0 && txbShopNumber.Text.Trim().Length > 0;
		}

		private void btnSafe_Click(object sender, EventArgs e)
		{
			SaveSettings(showWaitScreen: true);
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
		/// The labels get their real texts from InitializeLanguage afterwards; lblApiKey is not set
		/// there and keeps its fixed text.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Draderel.Controls.MarketAccess.ShopgateAccessPanel));
			this.lblCustomerNumber = new System.Windows.Forms.Label();
			this.txbCustomerNumber = new System.Windows.Forms.TextBox();
			this.txbShopNumber = new System.Windows.Forms.TextBox();
			this.txbApiKey = new System.Windows.Forms.TextBox();
			this.lblApiKey = new System.Windows.Forms.Label();
			this.lblShopNumber = new System.Windows.Forms.Label();
			this.grpCredentioals = new DevExpress.XtraEditors.GroupControl();
			this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
			this.picWait = new DevExpress.XtraEditors.PictureEdit();
			this.picError = new DevExpress.XtraEditors.PictureEdit();
			this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
			((System.ComponentModel.ISupportInitialize)(this.grpCredentioals)).BeginInit();
			this.grpCredentioals.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblCustomerNumber
			// 
			this.lblCustomerNumber.AutoSize = true;
			this.lblCustomerNumber.Location = new System.Drawing.Point(5, 30);
			this.lblCustomerNumber.Name = "lblCustomerNumber";
			this.lblCustomerNumber.Size = new System.Drawing.Size(148, 13);
			this.lblCustomerNumber.TabIndex = 0;
			this.lblCustomerNumber.Text = "!! MISSING TRANSLATION !!:";
			// 
			// txbCustomerNumber
			// 
			this.txbCustomerNumber.Location = new System.Drawing.Point(107, 27);
			this.txbCustomerNumber.Name = "txbCustomerNumber";
			this.txbCustomerNumber.Size = new System.Drawing.Size(325, 21);
			this.txbCustomerNumber.TabIndex = 0;
			this.txbCustomerNumber.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// txbShopNumber
			// 
			this.txbShopNumber.Location = new System.Drawing.Point(107, 62);
			this.txbShopNumber.Name = "txbShopNumber";
			this.txbShopNumber.Size = new System.Drawing.Size(325, 21);
			this.txbShopNumber.TabIndex = 1;
			this.txbShopNumber.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// txbApiKey
			// 
			this.txbApiKey.Location = new System.Drawing.Point(107, 97);
			this.txbApiKey.Name = "txbApiKey";
			this.txbApiKey.Size = new System.Drawing.Size(325, 21);
			this.txbApiKey.TabIndex = 2;
			this.txbApiKey.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// lblApiKey
			// 
			this.lblApiKey.AutoSize = true;
			this.lblApiKey.Location = new System.Drawing.Point(5, 100);
			this.lblApiKey.Name = "lblApiKey";
			this.lblApiKey.Size = new System.Drawing.Size(49, 13);
			this.lblApiKey.TabIndex = 4;
			this.lblApiKey.Text = "API Key:";
			// 
			// lblShopNumber
			// 
			this.lblShopNumber.AutoSize = true;
			this.lblShopNumber.Location = new System.Drawing.Point(5, 65);
			this.lblShopNumber.Name = "lblShopNumber";
			this.lblShopNumber.Size = new System.Drawing.Size(148, 13);
			this.lblShopNumber.TabIndex = 5;
			this.lblShopNumber.Text = "!! MISSING TRANSLATION !!:";
			// 
			// grpCredentioals
			// 
			this.grpCredentioals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) |System.Windows.Forms.AnchorStyles.Right)));
			this.grpCredentioals.Controls.Add(this.picSuccess);
			this.grpCredentioals.Controls.Add(this.picError);
			this.grpCredentioals.Controls.Add(this.picWait);
			this.grpCredentioals.Controls.Add(this.btnSafe);
			this.grpCredentioals.Controls.Add(this.lblCustomerNumber);
			this.grpCredentioals.Controls.Add(this.lblApiKey);
			this.grpCredentioals.Controls.Add(this.lblShopNumber);
			this.grpCredentioals.Controls.Add(this.txbCustomerNumber);
			this.grpCredentioals.Controls.Add(this.txbShopNumber);
			this.grpCredentioals.Controls.Add(this.txbApiKey);
			this.grpCredentioals.Location = new System.Drawing.Point(20, 17);
			this.grpCredentioals.Name = "grpCredentioals";
			this.grpCredentioals.Size = new System.Drawing.Size(512, 167);
			this.grpCredentioals.TabIndex = 6;
			this.grpCredentioals.Text = "!! MISSING TRANSLATION !!";
			// 
			// btnSafe
			// 
			this.btnSafe.Location = new System.Drawing.Point(357, 124);
			this.btnSafe.Name = "btnSafe";
			this.btnSafe.Size = new System.Drawing.Size(75, 23);
			this.btnSafe.TabIndex = 6;
			this.btnSafe.Text = "simpleButton1";
			this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
			// 
			// picWait
			// 
			this.picWait.EditValue = global::Draderel.Properties.Resources.wait;
			this.picWait.Location = new System.Drawing.Point(438, 65);
			this.picWait.Name = "picWait";
			this.picWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picWait.Properties.Appearance.Options.UseBackColor = true;
			this.picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.picWait.Size = new System.Drawing.Size(41, 50);
			this.picWait.TabIndex = 7;
			// 
			// picError
			// 
			this.picError.EditValue = ((object)(resources.GetObject("picError.EditValue")));
			this.picError.Location = new System.Drawing.Point(438, 65);
			this.picError.Name = "picError";
			this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picError.Properties.Appearance.Options.UseBackColor = true;
			this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picError.Size = new System.Drawing.Size(41, 50);
			this.picError.TabIndex = 8;
			// 
			// picSuccess
			// 
			this.picSuccess.EditValue = ((object)(resources.GetObject("picSuccess.EditValue")));
			this.picSuccess.Location = new System.Drawing.Point(438, 65);
			this.picSuccess.Name = "picSuccess";
			this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picSuccess.Size = new System.Drawing.Size(41, 50);
			this.picSuccess.TabIndex = 9;
			// 
			// ShopgateAccessPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.grpCredentioals);
			this.Name = "ShopgateAccessPanel";
			this.Size = new System.Drawing.Size(555, 206);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentioals)).EndInit();
			this.grpCredentioals.ResumeLayout(false);
			this.grpCredentioals.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
