/*
 * Edits a Smartvie username and password and checks them with a marketplace connector before
 * storing them in the access settings. LoadSettings fills the text boxes, creates the connector
 * and validates at once without a wait screen. The Save button validates again, this time with a
 * splash screen and a message on failure. The credentials are copied into _access only when
 * validation passes or no connector exists.
 */
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;

namespace Draderel.Controls.MarketAccess
{
	public class SmartvieAccessPanel : MarketSpecificAccessPanel
	{
		private SmartvieAccess _access;

		private MarketplaceConnector _connector;

		/// <summary>
		/// True when both trimmed fields are non-empty; it is updated on every text change and is
		/// not read in this class.
		/// </summary>
		public bool filled;

		private IContainer components;

		private Label lblUser;

		private TextBox txbUsername;

		private Label lblPassword;

		private TextBox txbPassword;

		private GroupControl grpCredentials;

		private SimpleButton btnSafe;

		private SplashScreenManager splashScreenManager1;

		private PictureEdit picSuccess;

		private PictureEdit picError;

		private PictureEdit picWait;

		public override Marketplaces Market { get; } = Marketplaces.Smartvie;

		public SmartvieAccessPanel()
		{
			try
			{
				this.InitializeComponent();
				this.InitializeLanguage();
			}
			catch (Exception exc)
			{
				Log.Warning(exc);
				ExceptionUtils.DoCatched(delegate
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize", null));
				});
				global::System.Windows.Forms.Application.Exit();
			}
			picSuccess.Visible = false;
			picError.Visible = false;
			picWait.Visible = false;
		}

		private void InitializeLanguage()
		{
			lblUser.Text = LanguageModel.GetText("txtUser", null) + ":";
			lblPassword.Text = LanguageModel.GetText("txtPass", null) + ":";
			grpCredentials.Text = LanguageModel.GetText("txtCredentials", null);
			btnSafe.Text = LanguageModel.GetText("btnSave", null);
		}

		public override void LoadSettings(Shop shop)
		{
			_access = shop.Settings.Access.To<SmartvieAccess>();
			txbUsername.Text = _access.User;
			txbPassword.Text = _access.Password;
			_connector = MarketplaceConnectors.Create(shop.UnicornShop);
			// The stored credentials are checked silently, so the icons show their state as soon
			// as the panel loads.
			SaveSettings(false);
		}

		public override bool SaveSettings()
		{
			return SaveSettings(false);
		}

		/// <summary>
		/// Returns false when LoadSettings has not run or validation fails; in both cases _access
		/// keeps its old values.
		/// </summary>
		public bool SaveSettings(bool showWaitScreen = false)
		{
			if (_access is null)
			{
				return false;
			}
			picSuccess.Visible = false;
			picError.Visible = false;
			// The three icons share one location, so each branch shows exactly one of them.
			picWait.Visible = true;
			if (_connector != null)
			{
				if (showWaitScreen)
				{
					try
					{
						SplashScreenManager.ShowForm((Form)null, typeof(FormWait), true, true, true);
						SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten", null));
						SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials", null));
						SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.Manual;
						// The splash's top-left corner is placed at the screen centre: on a
						// 1920x1080 screen that is (960, 540).
						SplashScreenManager.Default.SplashFormLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
					}
					catch (Exception e)
					{
						// A failure to show the splash is only logged, and validation still runs.
						Log.Verbose(e);
					}
				}
				if (!_connector.ValidateCredentials(txbUsername.Text, txbPassword.Text))
				{
					picWait.Visible = false;
					picSuccess.Visible = false;
					picError.Visible = true;
					if (showWaitScreen)
					{
						ExceptionUtils.DoCatched(delegate
						{
							// The wait form is closed before the message box opens, so it is gone
							// while the user reads the error.
							SplashScreenManager.CloseForm(false);
						});
						MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid", null));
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
						SplashScreenManager.CloseForm(false);
					});
				}
			}
			// Reached after a successful check, or with no connector, in which case the text is
			// stored unchecked.
			_access.User = txbUsername.Text;
			_access.Password = txbPassword.Text;
			return true;
		}

		private void txb_TextChanged(object sender, EventArgs e)
		{
			// A field holding only whitespace counts as empty.
			filled = txbUsername.Text.Trim().Length > 0 && txbPassword.Text.Trim().Length > 0;
		}

		private void btnSafe_Click(object sender, EventArgs e)
		{
			// The return value is ignored; the outcome shows through the icons and, on failure, a
			// message.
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

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MeinPaketAccessPanel));
			this.lblUser = new Label();
			this.txbUsername = new TextBox();
			this.lblPassword = new Label();
			this.txbPassword = new TextBox();
			this.grpCredentials = new GroupControl();
			this.btnSafe = new SimpleButton();
			this.splashScreenManager1 = new SplashScreenManager(this, typeof(FormWait), true, true, ParentType.UserControl);
			this.picSuccess = new PictureEdit();
			this.picError = new PictureEdit();
			this.picWait = new PictureEdit();
			((ISupportInitialize)this.grpCredentials).BeginInit();
			this.grpCredentials.SuspendLayout();
			((ISupportInitialize)this.picSuccess.Properties).BeginInit();
			((ISupportInitialize)this.picError.Properties).BeginInit();
			((ISupportInitialize)this.picWait.Properties).BeginInit();
			this.SuspendLayout();
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new Point(5, 27);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new Size(148, 13);
			this.lblUser.TabIndex = 0;
			this.lblUser.Text = "!! MISSING TRANSLATION !!:";
			// 
			// txbUsername
			// 
			this.txbUsername.Location = new Point(92, 24);
			this.txbUsername.Name = "txbUsername";
			this.txbUsername.Size = new Size(335, 21);
			this.txbUsername.TabIndex = 0;
			this.txbUsername.TextChanged += new EventHandler(this.txb_TextChanged);
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new Point(5, 62);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new Size(148, 13);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "!! MISSING TRANSLATION !!:";
			// 
			// txbPassword
			// 
			this.txbPassword.Location = new Point(92, 59);
			this.txbPassword.Name = "txbPassword";
			this.txbPassword.UseSystemPasswordChar = true;
			this.txbPassword.Size = new Size(335, 21);
			this.txbPassword.TabIndex = 1;
			this.txbPassword.TextChanged += new EventHandler(this.txb_TextChanged);
			// 
			// grpCredentials
			// 
			this.grpCredentials.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grpCredentials.Controls.Add(this.picWait);
			this.grpCredentials.Controls.Add(this.picError);
			this.grpCredentials.Controls.Add(this.picSuccess);
			this.grpCredentials.Controls.Add(this.btnSafe);
			this.grpCredentials.Controls.Add(this.lblUser);
			this.grpCredentials.Controls.Add(this.lblPassword);
			this.grpCredentials.Controls.Add(this.txbPassword);
			this.grpCredentials.Controls.Add(this.txbUsername);
			this.grpCredentials.Location = new Point(15, 14);
			this.grpCredentials.Name = "grpCredentials";
			this.grpCredentials.Size = new Size(504, 130);
			this.grpCredentials.TabIndex = 3;
			this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
			// 
			// btnSafe
			// 
			this.btnSafe.Location = new Point(352, 86);
			this.btnSafe.Name = "btnSafe";
			this.btnSafe.Size = new Size(75, 23);
			this.btnSafe.TabIndex = 3;
			this.btnSafe.Text = "simpleButton1";
			this.btnSafe.Click += new EventHandler(this.btnSafe_Click);
			// 
			// picSuccess
			// 
			this.picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
			this.picSuccess.Location = new Point(433, 27);
			this.picSuccess.Name = "picSuccess";
			this.picSuccess.Properties.Appearance.BackColor = Color.Transparent;
			this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccess.Properties.BorderStyle = BorderStyles.NoBorder;
			this.picSuccess.Size = new Size(41, 50);
			this.picSuccess.TabIndex = 4;
			// 
			// picError
			// 
			this.picError.EditValue = resources.GetObject("picError.EditValue");
			this.picError.Location = new Point(433, 27);
			this.picError.Name = "picError";
			this.picError.Properties.Appearance.BackColor = Color.Transparent;
			this.picError.Properties.Appearance.Options.UseBackColor = true;
			this.picError.Properties.BorderStyle = BorderStyles.NoBorder;
			this.picError.Size = new Size(41, 50);
			this.picError.TabIndex = 5;
			// 
			// picWait
			// 
			this.picWait.EditValue = Properties.Resources.wait;
			this.picWait.Location = new Point(433, 27);
			this.picWait.Name = "picWait";
			this.picWait.Properties.Appearance.BackColor = Color.Transparent;
			this.picWait.Properties.Appearance.Options.UseBackColor = true;
			this.picWait.Properties.BorderStyle = BorderStyles.NoBorder;
			this.picWait.Properties.SizeMode = PictureSizeMode.Zoom;
			this.picWait.Size = new Size(41, 50);
			this.picWait.TabIndex = 6;
			// 
			// SmartvieAccessPanel
			// 
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.grpCredentials);
			this.Name = "MeinPaketAccessPanel";
			this.Size = new Size(540, 167);
			((ISupportInitialize)this.grpCredentials).EndInit();
			this.grpCredentials.ResumeLayout(false);
			this.grpCredentials.PerformLayout();
			((ISupportInitialize)this.picSuccess.Properties).EndInit();
			((ISupportInitialize)this.picError.Properties).EndInit();
			((ISupportInitialize)this.picWait.Properties).EndInit();
			this.ResumeLayout(false);
		}
	}
}
