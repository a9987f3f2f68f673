/*
 * Shows and edits a shop's web API key and URL, read from and written back to the shop's access
 * settings. LoadSettings must run before SaveSettings, because SaveSettings returns false while no
 * access object is loaded. Both text boxes share one TextChanged handler that keeps the public
 * filled flag current.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls.MarketAccess
{
	public class ApiWebAccessPanel : MarketSpecificAccessPanel
	{
		/// <summary>
		/// Set by LoadSettings; SaveSettings writes the edited values into this same object.
		/// </summary>
		private ApiWebAccess _access;
		public bool filled;
		private System.ComponentModel.IContainer components;
		private Label lblApiKey;
		private TextBox txbApiKey;
		private TextBox txbApiUrl;
		private Label lblApiUrl;
		private DevExpress.XtraEditors.GroupControl grpWebApi;

		public override Marketplaces Market { get; } = Marketplaces.Sendcloud;

		public ApiWebAccessPanel()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception exception)
			{
				Log.Warning(exception);
				// If the designer setup throws, the error is logged, a message is shown and the
				// application exits.
				ExceptionUtils.DoCatched((System.Action)(() =>
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
				}));
				Application.Exit();
			}
		}

		public override void LoadSettings(Shop shop)
		{
			_access = shop.Settings.Access.To<ApiWebAccess>();
			txbApiKey.Text = _access.ApiKey;
			txbApiUrl.Text = _access.ApiUrl;
		}

		public override bool SaveSettings()
		{
			if (_access == null) return false;
			_access.ApiKey = txbApiKey.Text;
			try
			{
				UriBuilder uri = new UriBuilder(txbApiUrl.Text) { Scheme = txbApiUrl.Text.Contains("https://") ? "https" : "http" };
				_access.ApiUrl = uri.Uri.ToString();
			}
			catch(Exception ex)
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtFalseUrl") + "\r\n\r\n{0}", ex.Message);
				return false;
			}
			return true;
		}
		private void txbApiUrl_TextChanged(object sender, EventArgs e)
		{
			// filled becomes true only when the key is not blank and the URL parses.
			if (txbApiKey.Text.Trim().Length > 0)
			{
				try
				{
					new UriBuilder(txbApiUrl.Text) { Scheme = txbApiUrl.Text.Contains("https://") ? "https" : "http" }.Uri.ToString();
					filled = true;
					return;
				}
				catch { }
			}
			filled = false;
		}

		#region Vom Designer generierter Code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblApiKey = new System.Windows.Forms.Label();
			this.txbApiKey = new System.Windows.Forms.TextBox();
			this.txbApiUrl = new System.Windows.Forms.TextBox();
			this.lblApiUrl = new System.Windows.Forms.Label();
			this.grpWebApi = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)(this.grpWebApi)).BeginInit();
			this.grpWebApi.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblApiKey
			// 
			this.lblApiKey.AutoSize = true;
			this.lblApiKey.Location = new System.Drawing.Point(5, 73);
			this.lblApiKey.Name = "lblApiKey";
			this.lblApiKey.Size = new System.Drawing.Size(48, 13);
			this.lblApiKey.TabIndex = 0;
			this.lblApiKey.Text = "API Key:";
			// 
			// txbApiKey
			// 
			this.txbApiKey.Location = new System.Drawing.Point(61, 70);
			this.txbApiKey.Name = "txbApiKey";
			this.txbApiKey.Size = new System.Drawing.Size(428, 20);
			this.txbApiKey.TabIndex = 0;
			this.txbApiKey.TextChanged += new System.EventHandler(this.txbApiUrl_TextChanged);
			// 
			// txbApiUrl
			// 
			this.txbApiUrl.Location = new System.Drawing.Point(61, 34);
			this.txbApiUrl.Name = "txbApiUrl";
			this.txbApiUrl.Size = new System.Drawing.Size(428, 20);
			this.txbApiUrl.TabIndex = 1;
			this.txbApiUrl.TextChanged += new System.EventHandler(this.txbApiUrl_TextChanged);
			// 
			// lblApiUrl
			// 
			this.lblApiUrl.AutoSize = true;
			this.lblApiUrl.Location = new System.Drawing.Point(5, 37);
			this.lblApiUrl.Name = "lblApiUrl";
			this.lblApiUrl.Size = new System.Drawing.Size(43, 13);
			this.lblApiUrl.TabIndex = 2;
			this.lblApiUrl.Text = "API Url:";
			// 
			// grpWebApi
			// 
			this.grpWebApi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpWebApi.Controls.Add(this.lblApiKey);
			this.grpWebApi.Controls.Add(this.txbApiUrl);
			this.grpWebApi.Controls.Add(this.lblApiUrl);
			this.grpWebApi.Controls.Add(this.txbApiKey);
			this.grpWebApi.Location = new System.Drawing.Point(16, 12);
			this.grpWebApi.Name = "grpWebApi";
			this.grpWebApi.Size = new System.Drawing.Size(504, 108);
			this.grpWebApi.TabIndex = 3;
			this.grpWebApi.Text = "Web API";
			// 
			// ApiWebAccessPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.grpWebApi);
			this.Name = "ApiWebAccessPanel";
			this.Size = new System.Drawing.Size(541, 139);
			((System.ComponentModel.ISupportInitialize)(this.grpWebApi)).EndInit();
			this.grpWebApi.ResumeLayout(false);
			this.grpWebApi.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
