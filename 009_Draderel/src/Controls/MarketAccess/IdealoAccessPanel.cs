/*
 * A WinForms user control that edits and checks one shop's idealo access data. LoadSettings takes
 * the connector, shop settings and access object from the shop, fills the boxes and radio buttons,
 * then calls SaveSettings at once so the stored credentials are checked on load. SaveSettings
 * validates either the token (v1) or the client id, secret and shop id (v2) through the connector.
 * It switches the wait, success and error icons and shows the feed URL. It writes the boxes back
 * into the access object and shop settings only after validation succeeds, or directly when no
 * connector exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Marketplace;
using Draderel.Marketplace.Idealo;

namespace Draderel.Controls.MarketAccess
{
	public class IdealoAccessPanel : MarketSpecificAccessPanel
	{
		private IdealoAccess _access;

		private IdealoShopSettings _shopSettings;

		private IdealoConnector _connector;

		/// <summary>
		/// True when the shop id is non-blank and either the token or both client id and secret are
		/// non-blank; kept current by txb_TextChanged.
		/// </summary>
		public bool filled;

		private System.ComponentModel.IContainer components;

		private Label lblShopId;

		private TextBox txbShopId;

		private DevExpress.XtraEditors.GroupControl grpCredentials;

		private DevExpress.XtraEditors.SimpleButton btnSafe;

		private SplashScreenManager splashScreenManager1;

		private DevExpress.XtraEditors.PictureEdit picSuccess;

		private DevExpress.XtraEditors.PictureEdit picError;

		private DevExpress.XtraEditors.PictureEdit picWait;

		private Label lblToken;

		private TextBox txbToken;

		private Label lblName;

		private TextBox txbName;

		private TextBox lblFeedUrl;

		private Label lblFeed;

		private Label label1;

		private RadioButton rbV2;

		private RadioButton rbV1;


		private Label lblClientSecret;

		private TextBox txbClientPasswort;

		private Label label3;

		private TextBox txbClientId;

		public override Marketplaces Market { get; } = Marketplaces.Idealo;


		public IdealoAccessPanel()
		{
			try
			{
				InitializeComponent();
				InitializeLanguage();
			}
			catch (Exception ex)
			{
				// If building the controls or their texts fails, the error is logged, a message is
				// shown and the application is asked to exit.
				Log.Warning(ex);
				ExceptionUtils.DoCatched(delegate
				{
					Forms.MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
				});
				System.Windows.Forms.Application.Exit();
			}
			picSuccess.Visible = false;
			picError.Visible = false;
			picWait.Visible = false;
			// A read-only, borderless box in the panel's colour looks like a label, but its feed
			// URL can still be selected and copied.
			lblFeedUrl.ReadOnly = true;
			lblFeedUrl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			lblFeedUrl.BackColor = BackColor;
			lblFeedUrl.TabStop = false;
			lblFeed.Visible = false;
		}

		private void InitializeLanguage()
		{
			grpCredentials.Text = LanguageModel.GetText("txtCredentials");
			btnSafe.Text = LanguageModel.GetText("btnSave");
		}

		public override void LoadSettings(Shop shop)
		{
			_connector = MarketplaceConnectors.Create(shop.UnicornShop) as IdealoConnector;
			_shopSettings = shop.Settings.To<IdealoShopSettings>();
			_access = shop.Settings.Access.To<IdealoAccess>();
			if (_access.ShopId.HasContent())
			{
				_access.ShopId = _access.ShopId.Trim();
			}
			txbShopId.Text = _access.ShopId;
			txbName.Text = _access.Name;
			txbToken.Text = _access.Token;
			// The handlers are detached while the radio buttons are set, so they do not run during
			// this restore, and are reattached afterwards.
			rbV1.CheckedChanged -= rbV1_CheckedChanged;
			rbV2.CheckedChanged -= rbV2_CheckedChanged;
			if (_shopSettings.UseIdealoV2Api)
			{
				rbV1.Checked = false;
				rbV2.Checked = true;
				txbToken.ReadOnly = true;
				txbClientId.ReadOnly = false;
				txbClientPasswort.ReadOnly = false;
				txbClientId.Text = _access.ClientId;
				txbClientPasswort.Text = _access.ClientSecret;
			}
			else
			{
				rbV1.Checked = true;
				rbV2.Checked = false;
				txbToken.ReadOnly = false;
				txbClientId.ReadOnly = true;
				txbClientPasswort.ReadOnly = true;
				txbClientId.Text = string.Empty;
				txbClientPasswort.Text = string.Empty;
			}
			rbV1.CheckedChanged += rbV1_CheckedChanged;
			rbV2.CheckedChanged += rbV2_CheckedChanged;
			// Validates the loaded credentials without splash or message boxes, only setting the
			// status icon.
			SaveSettings();
		}

		public override bool SaveSettings()
		{
			return this.SaveSettings(showWaitScreen: false);
		}

		public bool SaveSettings(bool showWaitScreen)
		{
			// Returns false when LoadSettings has not run yet, because _access is then null.
			if (_access == null)
			{
				return false;
			}
			picSuccess.Visible = false;
			picError.Visible = false;
			picWait.Visible = true;
			string text = string.Empty;
			if (_connector != null)
			{
				_connector.OnCreate();
				if (showWaitScreen)
				{
					// Splash errors are only logged, for example when a wait form is already open,
					// since throwExceptionIfAlreadyOpened is true.
					try
					{
						SplashScreenManager.ShowForm((Form)null, typeof(Forms.FormWait), useFadeIn: true, useFadeOut: true, throwExceptionIfAlreadyOpened: true);
						SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
						SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
						SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.Manual;
						// Puts the splash's top-left corner at the screen centre, e.g. (960, 540)
						// on a 1920×1080 primary screen.
						SplashScreenManager.Default.SplashFormLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
					}
					catch (Exception e)
					{
						Log.Verbose(e);
					}
				}
				if (rbV1.Checked)
				{
					// The version is set on the connector before validation so the check uses the
					// chosen API.
					_connector.Version = "v1";
					if (!_connector.ValidateCredentials(txbToken.Text))
					{
						picWait.Visible = false;
						picSuccess.Visible = false;
						picError.Visible = true;
						if (showWaitScreen)
						{
							ExceptionUtils.DoCatched(delegate
							{
								SplashScreenManager.CloseForm();
							});
							Forms.MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
						}
						// On failure nothing is written to _access, so the stored values stay
						// unchanged.
						return false;
					}
				}
				else
				{
					_connector.Version = "v2";
					// For v2 the token is passed as null, and the client id, secret and shop id
					// are used instead.
					if (!_connector.ValidateCredentials(null, txbClientId.Text, txbClientPasswort.Text, txbShopId.Text))
					{
						picWait.Visible = false;
						picSuccess.Visible = false;
						picError.Visible = true;
						if (showWaitScreen)
						{
							ExceptionUtils.DoCatched(delegate
							{
								SplashScreenManager.CloseForm();
							});
							Forms.MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
						}
						return false;
					}
				}
				picWait.Visible = false;
				picSuccess.Visible = true;
				picError.Visible = false;
				if (showWaitScreen)
				{
					ExceptionUtils.DoCatched(delegate
					{
						SplashScreenManager.CloseForm();
					});
				}
				// The feed URL is fetched only after successful validation. It appears in a
				// message box only for an explicit save.
				text = _connector.GetFeedUrl();
				if (showWaitScreen)
				{
					Forms.FormWaitScreen.Hide();
					if (text.HasContent())
					{
						Forms.MessageBoxUnicorn.Show("Die URL für Ihren Angebotsfeed für idealo lautet\r\n" + text + "\r\n\r\nBitte teilen Sie diese Ihrem idealo Account Manager mit.\r\n\r\nBitte beachten Sie, dass es 3 Stunden dauern kann, bis Ihr Feed initial erzeugt wurde.");
					}
				}
				// An empty URL leaves the field as it was, so a URL shown earlier is not hidden by
				// a later empty result.
				if (text.HasContent())
				{
					lblFeedUrl.Visible = true;
					lblFeedUrl.Text = text;
					lblFeed.Visible = true;
				}
			}
			_access.ShopId = txbShopId.Text;
			if (_access.ShopId.HasContent())
			{
				_access.ShopId = _access.ShopId.Trim();
			}
			_access.Name = txbName.Text;
			// Only the selected version's credentials are overwritten; the other set stays in
			// _access untouched.
			if (rbV1.Checked)
			{
				_shopSettings.UseIdealoV2Api = false;
				_access.Token = txbToken.Text;
			}
			else
			{
				_shopSettings.UseIdealoV2Api = true;
				_access.ClientId = txbClientId.Text;
				_access.ClientSecret = txbClientPasswort.Text;
			}
			return true;
		}

		private void txb_TextChanged(object sender, EventArgs e)
		{
			// Example: shop id "123", token blank, client id "a" and secret " " give false,
			// because the secret trims to empty.
			filled = txbShopId.Text.Trim().Length > 0 && (txbToken.Text.Trim().Length > 0 || (txbClientId.Text.Trim().Length > 0 && txbClientPasswort.Text.Trim().Length > 0));
		}

		private void btnSafe_Click(object sender, EventArgs e)
		{
			// Runs the full save with splash and message boxes; the returned result is not used
			// here.
			SaveSettings(showWaitScreen: true);
		}

		/// <summary>
		/// Switching to v1 empties the client id and secret boxes, so switching back to v2 shows
		/// them blank until the next load.
		/// </summary>
		private void rbV1_CheckedChanged(object sender, EventArgs e)
		{
			if (rbV1.Checked)
			{
				rbV2.Checked = false;
				txbToken.ReadOnly = false;
				txbClientId.ReadOnly = true;
				txbClientPasswort.ReadOnly = true;
				txbClientId.Text = string.Empty;
				txbClientPasswort.Text = string.Empty;
			}
		}

		/// <summary>
		/// Switching to v2 makes the token read-only but keeps its text.
		/// </summary>
		private void rbV2_CheckedChanged(object sender, EventArgs e)
		{
			if (rbV2.Checked)
			{
				rbV1.Checked = false;
				txbToken.ReadOnly = true;
				txbClientId.ReadOnly = false;
				txbClientPasswort.ReadOnly = false;
			}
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
		/// The three status pictures share one location, so SaveSettings makes at most one of them
		/// visible at a time. The group and button captions set here are replaced by
		/// InitializeLanguage.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Draderel.Controls.MarketAccess.IdealoAccessPanel));
			this.lblShopId = new System.Windows.Forms.Label();
			this.txbShopId = new System.Windows.Forms.TextBox();
			this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
			this.lblClientSecret = new System.Windows.Forms.Label();
			this.txbClientPasswort = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txbClientId = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.rbV2 = new System.Windows.Forms.RadioButton();
			this.rbV1 = new System.Windows.Forms.RadioButton();
			this.lblFeedUrl = new System.Windows.Forms.TextBox();
			this.lblFeed = new System.Windows.Forms.Label();
			this.lblToken = new System.Windows.Forms.Label();
			this.txbToken = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txbName = new System.Windows.Forms.TextBox();
			this.picWait = new DevExpress.XtraEditors.PictureEdit();
			this.picError = new DevExpress.XtraEditors.PictureEdit();
			this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
			this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
			this.grpCredentials.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblShopId
			// 
			this.lblShopId.AutoSize = true;
			this.lblShopId.Location = new System.Drawing.Point(16, 27);
			this.lblShopId.Name = "lblShopId";
			this.lblShopId.Size = new System.Drawing.Size(45, 13);
			this.lblShopId.TabIndex = 0;
			this.lblShopId.Text = "ShopId:";
			// 
			// txbShopId
			// 
			this.txbShopId.Location = new System.Drawing.Point(121, 24);
			this.txbShopId.Name = "txbShopId";
			this.txbShopId.Size = new System.Drawing.Size(526, 21);
			this.txbShopId.TabIndex = 0;
			this.txbShopId.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// grpCredentials
			// 
			this.grpCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.grpCredentials.Controls.Add(this.lblClientSecret);
			this.grpCredentials.Controls.Add(this.txbClientPasswort);
			this.grpCredentials.Controls.Add(this.label3);
			this.grpCredentials.Controls.Add(this.txbClientId);
			this.grpCredentials.Controls.Add(this.label1);
			this.grpCredentials.Controls.Add(this.rbV2);
			this.grpCredentials.Controls.Add(this.rbV1);
			this.grpCredentials.Controls.Add(this.lblFeedUrl);
			this.grpCredentials.Controls.Add(this.lblFeed);
			this.grpCredentials.Controls.Add(this.lblToken);
			this.grpCredentials.Controls.Add(this.txbToken);
			this.grpCredentials.Controls.Add(this.lblName);
			this.grpCredentials.Controls.Add(this.txbName);
			this.grpCredentials.Controls.Add(this.picWait);
			this.grpCredentials.Controls.Add(this.picError);
			this.grpCredentials.Controls.Add(this.picSuccess);
			this.grpCredentials.Controls.Add(this.btnSafe);
			this.grpCredentials.Controls.Add(this.lblShopId);
			this.grpCredentials.Controls.Add(this.txbShopId);
			this.grpCredentials.Location = new System.Drawing.Point(15, 14);
			this.grpCredentials.Name = "grpCredentials";
			this.grpCredentials.Size = new System.Drawing.Size(731, 285);
			this.grpCredentials.TabIndex = 3;
			this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
			// 
			// lblClientSecret
			// 
			this.lblClientSecret.AutoSize = true;
			this.lblClientSecret.Location = new System.Drawing.Point(16, 177);
			this.lblClientSecret.Name = "lblClientSecret";
			this.lblClientSecret.Size = new System.Drawing.Size(85, 13);
			this.lblClientSecret.TabIndex = 138;
			this.lblClientSecret.Text = "Client Passwort:";
			// 
			// txbClientPasswort
			// 
			this.txbClientPasswort.Location = new System.Drawing.Point(121, 174);
			this.txbClientPasswort.Name = "txbClientPasswort";
			this.txbClientPasswort.UseSystemPasswordChar = true;
			this.txbClientPasswort.Size = new System.Drawing.Size(526, 21);
			this.txbClientPasswort.TabIndex = 139;
			this.txbClientPasswort.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 150);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(53, 13);
			this.label3.TabIndex = 136;
			this.label3.Text = "Client-ID:";
			// 
			// txbClientId
			// 
			this.txbClientId.Location = new System.Drawing.Point(121, 147);
			this.txbClientId.Name = "txbClientId";
			this.txbClientId.Size = new System.Drawing.Size(526, 21);
			this.txbClientId.TabIndex = 137;
			this.txbClientId.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 120);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 13);
			this.label1.TabIndex = 135;
			this.label1.Text = "API Version:";
			// 
			// rbV2
			// 
			this.rbV2.AutoSize = true;
			this.rbV2.Location = new System.Drawing.Point(185, 118);
			this.rbV2.Name = "rbV2";
			this.rbV2.Size = new System.Drawing.Size(37, 17);
			this.rbV2.TabIndex = 134;
			this.rbV2.TabStop = true;
			this.rbV2.Text = "v2";
			this.rbV2.UseVisualStyleBackColor = true;
			this.rbV2.CheckedChanged += new System.EventHandler(this.rbV2_CheckedChanged);
			// 
			// rbV1
			// 
			this.rbV1.AutoSize = true;
			this.rbV1.Location = new System.Drawing.Point(121, 118);
			this.rbV1.Name = "rbV1";
			this.rbV1.Size = new System.Drawing.Size(37, 17);
			this.rbV1.TabIndex = 133;
			this.rbV1.TabStop = true;
			this.rbV1.Text = "v1";
			this.rbV1.UseVisualStyleBackColor = true;
			this.rbV1.CheckedChanged += new System.EventHandler(this.rbV1_CheckedChanged);
			// 
			// lblFeedUrl
			// 
			this.lblFeedUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblFeedUrl.Location = new System.Drawing.Point(121, 238);
			this.lblFeedUrl.Name = "lblFeedUrl";
			this.lblFeedUrl.Size = new System.Drawing.Size(585, 21);
			this.lblFeedUrl.TabIndex = 132;
			// 
			// lblFeed
			// 
			this.lblFeed.AutoSize = true;
			this.lblFeed.Location = new System.Drawing.Point(16, 238);
			this.lblFeed.Name = "lblFeed";
			this.lblFeed.Size = new System.Drawing.Size(57, 13);
			this.lblFeed.TabIndex = 131;
			this.lblFeed.Text = "Feed URL:";
			// 
			// lblToken
			// 
			this.lblToken.AutoSize = true;
			this.lblToken.Location = new System.Drawing.Point(16, 81);
			this.lblToken.Name = "lblToken";
			this.lblToken.Size = new System.Drawing.Size(40, 13);
			this.lblToken.TabIndex = 9;
			this.lblToken.Text = "Token:";
			// 
			// txbToken
			// 
			this.txbToken.Location = new System.Drawing.Point(121, 78);
			this.txbToken.Name = "txbToken";
			this.txbToken.Size = new System.Drawing.Size(526, 21);
			this.txbToken.TabIndex = 10;
			this.txbToken.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(16, 54);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(38, 13);
			this.lblName.TabIndex = 7;
			this.lblName.Text = "Name:";
			// 
			// txbName
			// 
			this.txbName.Location = new System.Drawing.Point(121, 51);
			this.txbName.Name = "txbName";
			this.txbName.Size = new System.Drawing.Size(526, 21);
			this.txbName.TabIndex = 8;
			this.txbName.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// picWait
			// 
			this.picWait.EditValue = global::Draderel.Properties.Resources.wait;
			this.picWait.Location = new System.Drawing.Point(665, 27);
			this.picWait.Name = "picWait";
			this.picWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picWait.Properties.Appearance.Options.UseBackColor = true;
			this.picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.picWait.Size = new System.Drawing.Size(41, 50);
			this.picWait.TabIndex = 6;
			// 
			// picError
			// 
			this.picError.EditValue = ((object)(resources.GetObject("picError.EditValue")));
			this.picError.Location = new System.Drawing.Point(665, 27);
			this.picError.Name = "picError";
			this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picError.Properties.Appearance.Options.UseBackColor = true;
			this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picError.Size = new System.Drawing.Size(41, 50);
			this.picError.TabIndex = 5;
			// 
			// picSuccess
			// 
			this.picSuccess.EditValue = ((object)(resources.GetObject("picSuccess.EditValue")));
			this.picSuccess.Location = new System.Drawing.Point(665, 27);
			this.picSuccess.Name = "picSuccess";
			this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picSuccess.Size = new System.Drawing.Size(41, 50);
			this.picSuccess.TabIndex = 4;
			// 
			// btnSafe
			// 
			this.btnSafe.Location = new System.Drawing.Point(572, 118);
			this.btnSafe.Name = "btnSafe";
			this.btnSafe.Size = new System.Drawing.Size(75, 23);
			this.btnSafe.TabIndex = 3;
			this.btnSafe.Text = "simpleButton1";
			this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
			// 
			// IdealoAccessPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.grpCredentials);
			this.Name = "IdealoAccessPanel";
			this.Size = new System.Drawing.Size(767, 313);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
			this.grpCredentials.ResumeLayout(false);
			this.grpCredentials.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
