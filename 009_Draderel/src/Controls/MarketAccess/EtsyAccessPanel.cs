/*
 * Lets the user get an Etsy token through a login dialog and then pick one of that account's
 * shops. LoadSettings must run before the token button is clicked, because the click handler reads
 * _access and _shop. A token that differs from the previous one marks the panel successful, and it
 * fills the shop combo box with names fetched through EtsyConnector. Choosing a name writes the
 * matching shop id straight into the shop settings. SaveSettings only returns true, because all
 * changes go directly into the settings objects.
 */
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace.Etsy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Draderel.Controls.MarketAccess
{
	public class EtsyAccessPanel : MarketSpecificAccessPanel
	{
		private Shop _shop;

		private EtsyAccess _access;

		/// <summary>
		/// Placeholder entry for the combo box; the selection handler compares the chosen text
		/// against it to detect that no shop is chosen.
		/// </summary>
		private string _bitteAuswaehlen;

		/// <summary>
		/// ShopId, Shopname
		/// </summary>
		private IReadOnlyDictionary<long, string> _getEtsyShops;

		private IContainer components;

		private GroupControl grpToken;

		private SimpleButton btnCreateToken;

		private PictureEdit picError;

		private PictureEdit picSuccess;

		public GroupControl grpSelectShop;

		private PictureEdit picSuccessShop;

		private ComboBoxEdit cbeShop;

		private PictureEdit picErrorShop;

		/// <summary>
		/// Set by each token click and true only when that click produced a new token; it drives
		/// the button, the icons and whether the shop group is shown.
		/// </summary>
		public bool Success { get; private set; }

		public override Marketplaces Market { get; } = Marketplaces.Etsy;

		public EtsyAccessPanel()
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
			// Starting state: only the token button is usable, and the shop group stays hidden
			// until a token is obtained.
			btnCreateToken.Enabled = true;
			picSuccess.Visible = false;
			picError.Visible = false;
			grpSelectShop.Visible = false;
		}

		private void InitializeLanguage()
		{
			_bitteAuswaehlen = LanguageModel.GetText("txtBitteAuswählen", null);
			btnCreateToken.Text = LanguageModel.GetText("txtGenerateToken", null);
			grpSelectShop.Text = LanguageModel.GetText("txtAddShop", null);
		}

		public override void LoadSettings(Shop shop)
		{
			_shop = shop;
			_access = shop.Settings.Access.To<EtsyAccess>();
		}

		public override bool SaveSettings()
		{
			return true;
		}

		private void btnCreateToken_Click(object sender, global::System.EventArgs e)
		{
			Success = false;
			// The old token is kept so that, after the dialog closes, the code can tell whether
			// the dialog replaced it.
			string permanentToken = _access.PermanentToken;
			FormEtsyLoginNew formEtsyLoginNew = new FormEtsyLoginNew(_access);
			try
			{
				formEtsyLoginNew.ShowDialog();
			}
			catch (Exception)
			{
			}
			if (StringExtensions.HasContent(_access.PermanentToken))
			{
				// Success needs a non-empty token that the dialog stored: either no previous token
				// or a different one, so a dialog closed without a new token leaves Success false.
				if (StringExtensions.IsNullOrEmpty(permanentToken) || !permanentToken.Equals(_access.PermanentToken))
				{
					Success = true;
					// A new token clears the count of earlier credential failures.
					_shop.Settings.MarketCredentialFailureCount = 0L;
				}
			}
			// After success the button is disabled, so this panel cannot request another token.
			btnCreateToken.Enabled = !Success;
			picSuccess.Visible = Success;
			picError.Visible = !Success;
			if (Success)
			{
				LoadEtsyUserShop();
			}
		}

		private void LoadEtsyUserShop()
		{
			EtsyShopSettings etsyShopSettings = _shop.Settings.To<EtsyShopSettings>();
			cbeShop.Properties.Items.Clear();
			// The placeholder is added only when no shop is stored yet: with EtsyShopId 0 the list
			// reads placeholder followed by the shop names, otherwise it holds just the names.
			if (etsyShopSettings.EtsyShopId == 0)
			{
				cbeShop.Properties.Items.Add(_bitteAuswaehlen);
			}
			using (EtsyConnector etsyConnector = new EtsyConnector(_shop.UnicornShop))
			{
				// The dictionary is kept in a field so the selection handler can map a chosen name
				// back to its id.
				_getEtsyShops = etsyConnector.GetEtsyShops(_access, etsyShopSettings);
				foreach (global::System.Collections.Generic.KeyValuePair<long, string> getEtsyShop in _getEtsyShops)
				{
					cbeShop.Properties.Items.Add(getEtsyShop.Value);
				}
			}
			grpSelectShop.Visible = Success;
		}

		private void cbeShop_SelectedValueChanged(object sender, global::System.EventArgs e)
		{
			if (((object)cbeShop.SelectedItem).ToString() == _bitteAuswaehlen)
			{
				picErrorShop.Visible = true;
				picSuccessShop.Visible = false;
				return;
			}
			if (_getEtsyShops == null)
			{
				picErrorShop.Visible = true;
				picSuccessShop.Visible = false;
				return;
			}
			// Matches by display name, so if two shops share a name the first one wins; with no
			// match the default pair has Key 0.
			KeyValuePair<long, string> keyValuePair = _getEtsyShops.FirstOrDefault((global::System.Collections.Generic.KeyValuePair<long, string> x) => x.Value == ((object)cbeShop.SelectedItem).ToString());
			// Ids of 0 or less write nothing and leave the icons as they were.
			if (keyValuePair.Key > 0)
			{
				_shop.Settings.To<EtsyShopSettings>().EtsyShopId = keyValuePair.Key;
				picErrorShop.Visible = false;
				picSuccessShop.Visible = true;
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

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EtsyAccessPanel));
			this.grpToken = new GroupControl();
			this.picSuccess = new PictureEdit();
			this.picError = new PictureEdit();
			this.btnCreateToken = new SimpleButton();
			this.grpSelectShop = new GroupControl();
			this.picSuccessShop = new PictureEdit();
			this.picErrorShop = new PictureEdit();
			this.cbeShop = new ComboBoxEdit();
			((ISupportInitialize)this.grpToken).BeginInit();
			this.grpToken.SuspendLayout();
			((ISupportInitialize)this.picSuccess.Properties).BeginInit();
			((ISupportInitialize)this.picError.Properties).BeginInit();
			((ISupportInitialize)this.grpSelectShop).BeginInit();
			this.grpSelectShop.SuspendLayout();
			((ISupportInitialize)this.picSuccessShop.Properties).BeginInit();
			((ISupportInitialize)this.picErrorShop.Properties).BeginInit();
			((ISupportInitialize)this.cbeShop.Properties).BeginInit();
			this.SuspendLayout();
			// 
			// grpToken
			// 
			this.grpToken.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.grpToken.Controls.Add(this.picSuccess);
			this.grpToken.Controls.Add(this.picError);
			this.grpToken.Controls.Add(this.btnCreateToken);
			this.grpToken.Location = new Point(18, 16);
			this.grpToken.Name = "grpToken";
			this.grpToken.Size = new Size(246, 96);
			this.grpToken.TabIndex = 2;
			this.grpToken.Text = "Token";
			// 
			// picSuccess
			// 
			this.picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
			this.picSuccess.Location = new Point(179, 33);
			this.picSuccess.Name = "picSuccess";
			this.picSuccess.Properties.Appearance.BackColor = Color.Transparent;
			this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccess.Properties.BorderStyle = BorderStyles.NoBorder;
			this.picSuccess.Size = new Size(43, 41);
			this.picSuccess.TabIndex = 4;
			this.picSuccess.Visible = false;
			// 
			// picError
			// 
			this.picError.EditValue = resources.GetObject("picError.EditValue");
			this.picError.Location = new Point(179, 33);
			this.picError.Name = "picError";
			this.picError.Properties.Appearance.BackColor = Color.Transparent;
			this.picError.Properties.Appearance.Options.UseBackColor = true;
			this.picError.Properties.BorderStyle = BorderStyles.NoBorder;
			this.picError.Size = new Size(43, 41);
			this.picError.TabIndex = 3;
			this.picError.Visible = false;
			// 
			// btnCreateToken
			// 
			this.btnCreateToken.Location = new Point(20, 33);
			this.btnCreateToken.Name = "btnCreateToken";
			this.btnCreateToken.Size = new Size(143, 41);
			this.btnCreateToken.TabIndex = 0;
			this.btnCreateToken.Text = "!! MISSING TRANSLATION !!";
			this.btnCreateToken.Click += new EventHandler(this.btnCreateToken_Click);
			// 
			// grpSelectShop
			// 
			this.grpSelectShop.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grpSelectShop.Controls.Add(this.picSuccessShop);
			this.grpSelectShop.Controls.Add(this.picErrorShop);
			this.grpSelectShop.Controls.Add(this.cbeShop);
			this.grpSelectShop.Location = new Point(18, 118);
			this.grpSelectShop.Name = "grpSelectShop";
			this.grpSelectShop.Size = new Size(246, 75);
			this.grpSelectShop.TabIndex = 15;
			this.grpSelectShop.Text = "!! MISSING TRANSLATION !!";
			// 
			// picSuccessShop
			// 
			this.picSuccessShop.EditValue = resources.GetObject("picSuccessShop.EditValue");
			this.picSuccessShop.Location = new Point(179, 24);
			this.picSuccessShop.Name = "picSuccessShop";
			this.picSuccessShop.Properties.Appearance.BackColor = Color.Transparent;
			this.picSuccessShop.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccessShop.Properties.BorderStyle = BorderStyles.NoBorder;
			this.picSuccessShop.Size = new Size(43, 41);
			this.picSuccessShop.TabIndex = 5;
			this.picSuccessShop.Visible = false;
			// 
			// picErrorShop
			// 
			this.picErrorShop.EditValue = resources.GetObject("picErrorShop.EditValue");
			this.picErrorShop.Location = new Point(179, 24);
			this.picErrorShop.Name = "picErrorShop";
			this.picErrorShop.Properties.Appearance.BackColor = Color.Transparent;
			this.picErrorShop.Properties.Appearance.Options.UseBackColor = true;
			this.picErrorShop.Properties.BorderStyle = BorderStyles.NoBorder;
			this.picErrorShop.Size = new Size(43, 41);
			this.picErrorShop.TabIndex = 6;
			this.picErrorShop.Visible = false;
			// 
			// cbeShop
			// 
			this.cbeShop.Location = new Point(20, 34);
			this.cbeShop.Name = "cbeShop";
			this.cbeShop.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			this.cbeShop.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
			this.cbeShop.Size = new Size(143, 20);
			this.cbeShop.TabIndex = 2;
			this.cbeShop.SelectedValueChanged += new EventHandler(this.cbeShop_SelectedValueChanged);
			// 
			// EtsyAccessPanel
			// 
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.grpSelectShop);
			this.Controls.Add(this.grpToken);
			this.Name = "EtsyAccessPanel";
			this.Size = new Size(286, 210);
			((ISupportInitialize)this.grpToken).EndInit();
			this.grpToken.ResumeLayout(false);
			((ISupportInitialize)this.picSuccess.Properties).EndInit();
			((ISupportInitialize)this.picError.Properties).EndInit();
			((ISupportInitialize)this.grpSelectShop).EndInit();
			this.grpSelectShop.ResumeLayout(false);
			((ISupportInitialize)this.picSuccessShop.Properties).EndInit();
			((ISupportInitialize)this.picErrorShop.Properties).EndInit();
			((ISupportInitialize)this.cbeShop.Properties).EndInit();
			this.ResumeLayout(false);
		}
	}
}
