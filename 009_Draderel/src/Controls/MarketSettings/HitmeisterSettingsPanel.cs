/*
 * Edits Hitmeister shop settings; the captions and messages refer to Kaufland. The constructor
 * builds the controls and then asks MarketplaceConnectors for a connector, which can end up null.
 * LoadSettings converts the settings and fills the check boxes. It lists storefronts from the
 * connector, or from the fallback list, and selects the stored one. It then attaches the
 * inventory-feed handler, shows notices and finally sets finishedLoading. SaveSettings copies the
 * controls back, derives storefront and language from the chosen entry, and detaches the handler.
 * Each LoadSettings is therefore expected to be paired with one SaveSettings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace.Hitmeister;
using Draderel.Utils;

namespace Draderel.Controls.MarketSettings
{
    internal class HitmeisterSettingsPanel : MarketSpecificSettingsPanel
    {
        private Common.Settings.Shops.HitmeisterShopSettings _settings;

        /// <summary>
        /// Null when Create throws or returns something that is not a HitmeisterConnector; every
        /// use below checks for this.
        /// </summary>
        private readonly HitmeisterConnector _connector;
        /// <summary>
        /// Stays false while LoadSettings fills the storefront box, so
        /// cbStorefront_SelectedValueChanged ignores the selections made by the code itself.
        /// </summary>
        private bool finishedLoading = false;
        public override Common.Interface.Marketplaces Market { get; } = Common.Interface.Marketplaces.Hitmeister;

        #region Initializing

        internal HitmeisterSettingsPanel(UShop uShop)
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Common.Logging.Log.Warning(ex);
                Common.Utils.ExceptionUtils.DoCatched(() => Forms.MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtProblemOnFormInitialize")), false, Common.Logging.Log.LogLevel.Fatal);
                System.Windows.Forms.Application.Exit();
            }

            try
            {
                // The as cast gives null instead of throwing on another connector type. Any
                // exception is only logged, so the panel still opens without a connector.
                _connector = Marketplace.MarketplaceConnectors.Create(uShop) as HitmeisterConnector;
                _connector?.OnCreate();
            }
            catch (Exception ex)
            {
                Common.Logging.Log.Warning(ex);
            }
        }

        private void InitializeLanguage()
        {
        }

        #endregion Initializing

        #region Settings

        public override void LoadSettings(Common.Settings.ShopSettings settings)
        {
            _settings = settings.To<HitmeisterShopSettings>();
            // Not listing products implies not updating them. This is forced on the settings
            // object before the boxes are filled, so cheNoCsvUpdate also shows checked.
            if (_settings.NoCsvListing)
            {
                _settings.NoCsvUpdate = true;
            }

            cheNoCsvAdd.Checked = _settings.NoCsvListing;
            cheNoCsvUpdate.Checked = _settings.NoCsvUpdate;
            cheUseInventoryFeed.Checked = _settings.UseInventoryFeed;
            cheWindowsServer2012R2.Checked = _settings.UseRealDe;
            
            // Cleared first so that loading again does not duplicate the entries.
            cbStorefront.Items.Clear();
            if (_connector != null)
            {
                foreach (var storefront in _connector.Storefronts)
                {
                    cbStorefront.Items.Add(storefront.Deutsch);
                }
            }

            // Fallback storefronts are used when there is no connector or it returned none.
            if (cbStorefront.Items.Count == 0)
            {
                foreach (var fallbackStorefront in HitmeisterConnector.FallbackStorefronts)
                {
                    cbStorefront.Items.Add(fallbackStorefront.Deutsch);
                }
            }
            // Items are German country names, so the stored ISO code is turned into a Land, with
            // Germany's code passed as the fallback, and that Land's German name is selected.
            var thisStorefront = Common.Interface.Land.GetLandFromIso(_settings?.Storefront.WithFallback(Common.Interface.Land.DE.Iso2)
                                                                      ?? Common.Interface.Land.DE.Iso2);
            // finishedLoading is still false here, so this selection triggers no language notice.
            cbStorefront.SelectedItem = thisStorefront.Deutsch;

            // Attached only after the check boxes are set, so setting Checked above does not start
            // feed URL generation.
            TryUtils.DoCatched(() => { cheUseInventoryFeed.CheckedChanged += this.cheUseInventoryFeed_CheckedChanged; });

            // Shown on every load while the feed is off; after the message box it also opens the
            // guide page with Process.Start.
            if (!cheUseInventoryFeed.Checked)
            {
                var dm = new StringBuilder();
                dm.AppendLine("Es wurde entdeckt, dass Sie bisher noch keinen");
                dm.AppendLine("Angebotsfeed für Kaufland nutzen.");
                dm.AppendLine("");
                dm.AppendLine("Dies ist jedoch für unicorn und Kaufland enorm wichtig,");
                dm.AppendLine("daher aktivieren Sie bitte umgehend wie in");
                dm.AppendLine("folgender Anleitung dargestellt den Angebotsfeed");
                dm.AppendLine("");
                dm.AppendLine("links.example/angebotsfeed");
                Forms.MessageBoxUnicornWithAlert.Show(dm.ToString());
                System.Diagnostics.Process.Start("http://links.example/angebotsfeed");
            }

            // Shown until ShowMigrateNotificationV2 is set. The flag is set on the settings object
            // right after the notice, so later loads of that object skip it.
            if (_settings != null && !_settings.ShowMigrateNotificationV2)
            {
                var dm = new StringBuilder();
                dm.AppendLine("Die Kaufland API Version hat sich geändert,");
                dm.AppendLine("es ist daher nötig, dass sie 3 kurze Schritte");
                dm.AppendLine("zur Migration auf die neue Kaufland API v2");
                dm.AppendLine("durchführen. Lesen Sie dazu unseren nachfolgenden");
                dm.AppendLine("Dokumentationsartikel:");
                dm.AppendLine("");
                dm.AppendLine("links.example/migratekauflandv2");
                dm.AppendLine("");
                dm.AppendLine("Wichtig: Diese Schritte MÜSSEN gemacht werden");
                dm.AppendLine("da sonst kein Abgleich mit Kaufland mehr möglich ist.");
                Forms.MessageBoxUnicornWithAlert.Show(dm.ToString());
                System.Diagnostics.Process.Start("http://links.example/migratekauflandv2");

                _settings.ShowMigrateNotificationV2 = true;
            }

            // From here on, user changes of the storefront reach the language notice.
            finishedLoading = true;
        }

        public override void SaveSettings()
        {
            _settings.NoCsvListing = cheNoCsvAdd.Checked;
            _settings.NoCsvUpdate = cheNoCsvUpdate.Checked;
            _settings.UseInventoryFeed = cheUseInventoryFeed.Checked;
            _settings.UseRealDe = cheWindowsServer2012R2.Checked;
            // Same rule as in LoadSettings. For example, NoCsvAdd checked and NoCsvUpdate
            // unchecked still saves NoCsvUpdate as true.
            if (_settings.NoCsvListing)
            {
                _settings.NoCsvUpdate = true;
            }
            // Converts the selected German country name back to a Land; both the storefront ISO
            // code and the language come from that one entry.
            var selectedStorefront = Common.Interface.Land.GetLand((string)cbStorefront.SelectedItem);
            _settings.Storefront = selectedStorefront.Iso2;
            _settings.Language = selectedStorefront.Sprache;
            // Detaches the handler attached in LoadSettings, so a later load does not attach it a
            // second time.
            TryUtils.DoCatched(() => { cheUseInventoryFeed.CheckedChanged -= this.cheUseInventoryFeed_CheckedChanged; });
        }

        #endregion Settings

        #region Specific events

        private void txbDefaultStock_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits and control keys such as Backspace; marking any other key
            // as Handled drops it.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void cheUseInventoryFeed_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when the box is being checked and a connector exists; unchecking does
            // nothing here.
            if (cheUseInventoryFeed.Checked && _connector != null)
            {
                FormWaitScreen.Show(null, "Feed URL wird erzeugt");
                string feedUrl;
                try
                {
                    feedUrl = _connector.GetFeedUrl(true, null);
                }
                catch (Exception ex)
                {
                    Common.Logging.Log.Warning(ex);
                    // If URL generation fails, the error is logged and no dialog appears; the
                    // finally block still hides the wait screen on this path.
                    return;
                }
                finally
                {
                    FormWaitScreen.Hide();
                }

                var dm = new StringBuilder();
                dm.AppendLine("Bitte hinterlegen Sie nun wie in unserer Dokumentation");
                dm.AppendLine("gezeigt die nachfolgende Feed URL bei Kaufland.");
                dm.AppendLine("");
                dm.AppendLine(feedUrl);
                dm.AppendLine("");
                dm.AppendLine("Die nachfolgende Dokumentation zeigt Ihnen,");
                dm.AppendLine("wie Sie dies tun müssen");
                dm.AppendLine("");
                dm.AppendLine("links.example/realfeed");
                dm.AppendLine("");
                dm.AppendLine("Möchten Sie die Dokumentation nun öffnen?");
                // Only the OK result opens the documentation page.
                if (Forms.MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Dokumentation", dm.ToString()) == DialogResult.OK)
                {
                    System.Diagnostics.Process.Start("http://links.example/realfeed");
                }
            }
        }

        private void cbStorefront_SelectedValueChanged(object sender, EventArgs e)
        {
            // Skips changes made while loading and any choice of the German storefront; every
            // other storefront shows the language notice.
            if (finishedLoading && !cbStorefront.SelectedItem.ToString().Equals(Common.Interface.Land.DE.Deutsch))
            {
                Forms.MessageBoxUnicorn.Show(true, $"Bitte beachten Sie, dass Kaufland die Texte" +
                                                    $"\r\nwie Titel, Beschreibungen, Attribute, etc. ausschließlich" +
                                                    $"\r\nin der Sprache des Storefront akzeptiert." +
                                                    $"\r\n\r\nSie können diese jedoch automatisch von unicorn 2" +
                                                    $"\r\nmittels DeepL übersetzen lassen. Sprechen Sie zur Freischaltung" +
                                                    $"\r\ngerne unsere Supportkollegen unter support@vendor-support.example an.");

                var licence = new LicenceModel();
                // Without the DeepL licence only the notice is shown and DeepLAutomaticActive
                // keeps its value.
                if (licence.DeepL)
                {
                    if (Forms.MessageBoxUnicornWithButtons.Show(true, "Aktivieren", "Nicht aktivieren", "Automatische Übersetung aktivieren", $"Ihr Account ist bereits für die Übersetzung freigeschaltet.\r\n\r\nBeim autom. Übersetzungsservice werden nur Texte im Artikel übersetzt,\r\ndie noch nicht in der Sprache des Storefronts in JTL-Wawi vorliegen.\r\nHierfür wird DeepL genutzt - es fallen Kosten in Höhe von\r\n30 EUR je 1 Milliion Zeichen für die Übersetzung an.\r\n\r\nMöchten Sie die automatische Übersetzung nun aktivieren?") == DialogResult.OK)
                    {
                        // Written straight into the settings object at once, not through
                        // SaveSettings. Declining sets it to false.
                        _settings.DeepLAutomaticActive = true;
                        Forms.MessageBoxUnicorn.Show(true, "Die automatische Übersetzung wurde aktiviert.\r\n\r\nBitte lesen Sie sich nun den zugehörigen Dokumentationsartikel\r\nzum Übersetzungsservice durch, insbesondere zu den Thematiken:\r\n- Stopwords & Übersetzungsausschlüsse\r\n- Übersetzungen in JTL-Wawi finden\r\n\r\nDer Dokumentationsartikel:\r\nhttps://portal.vendor-support.example/support/solutions/articles/26000032410-wie-nutze-ich-die-%C3%BCbersetzung-der-artikeltexte-in-unicorn-2-\r\n\r\nVielen Dank");
                        System.Diagnostics.Process.Start("https://portal.vendor-support.example/support/solutions/articles/26000032410-wie-nutze-ich-die-%C3%BCbersetzung-der-artikeltexte-in-unicorn-2-");
                    }
                    else
                    {
                        _settings.DeepLAutomaticActive = false;
                    }
                }
            }
        }
        #endregion Specific events

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblRakutenVariations;
        private DevExpress.XtraEditors.CheckEdit cheNoCsvAdd;
        private DevExpress.XtraEditors.CheckEdit cheNoCsvUpdate;
        private DevExpress.XtraEditors.CheckEdit cheUseInventoryFeed;
        /// <summary>
        /// Bound to UseRealDe in LoadSettings and SaveSettings, despite the control's name.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit cheWindowsServer2012R2;
        private System.Windows.Forms.Label lblSelectLanguage;
        private System.Windows.Forms.ComboBox cbStorefront;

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
            this.lblRakutenVariations = new System.Windows.Forms.Label();
            this.cheNoCsvAdd = new DevExpress.XtraEditors.CheckEdit();
            this.cheNoCsvUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.cheUseInventoryFeed = new DevExpress.XtraEditors.CheckEdit();
            this.cheWindowsServer2012R2 = new DevExpress.XtraEditors.CheckEdit();
            this.lblSelectLanguage = new System.Windows.Forms.Label();
            this.cbStorefront = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.cheNoCsvAdd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNoCsvUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseInventoryFeed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheWindowsServer2012R2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRakutenVariations
            // 
            this.lblRakutenVariations.AutoSize = true;
            this.lblRakutenVariations.Location = new System.Drawing.Point(3, 208);
            this.lblRakutenVariations.Name = "lblRakutenVariations";
            this.lblRakutenVariations.Size = new System.Drawing.Size(0, 13);
            this.lblRakutenVariations.TabIndex = 3;
            // 
            // cheNoCsvAdd
            // 
            this.cheNoCsvAdd.Location = new System.Drawing.Point(3, 28);
            this.cheNoCsvAdd.Name = "cheNoCsvAdd";
            this.cheNoCsvAdd.Properties.Caption = "Produktdaten NICHT listen (CSV)";
            this.cheNoCsvAdd.Size = new System.Drawing.Size(428, 20);
            this.cheNoCsvAdd.TabIndex = 15;
            // 
            // cheNoCsvUpdate
            // 
            this.cheNoCsvUpdate.Location = new System.Drawing.Point(3, 53);
            this.cheNoCsvUpdate.Name = "cheNoCsvUpdate";
            this.cheNoCsvUpdate.Properties.Caption = "Geänderte Produktdaten NICHT updaten";
            this.cheNoCsvUpdate.Size = new System.Drawing.Size(428, 20);
            this.cheNoCsvUpdate.TabIndex = 19;
            // 
            // cheUseInventoryFeed
            // 
            this.cheUseInventoryFeed.Location = new System.Drawing.Point(3, 3);
            this.cheUseInventoryFeed.Name = "cheUseInventoryFeed";
            this.cheUseInventoryFeed.Properties.Caption = "Angebotsfeed nutzen";
            this.cheUseInventoryFeed.Size = new System.Drawing.Size(428, 20);
            this.cheUseInventoryFeed.TabIndex = 20;
            // 
            // cheWindowsServer2012R2
            // 
            this.cheWindowsServer2012R2.Location = new System.Drawing.Point(3, 78);
            this.cheWindowsServer2012R2.Name = "cheWindowsServer2012R2";
            this.cheWindowsServer2012R2.Properties.Caption = "Workaround für Windows Server 2012 R2";
            this.cheWindowsServer2012R2.Size = new System.Drawing.Size(428, 20);
            this.cheWindowsServer2012R2.TabIndex = 21;
            // 
            // lblSelectLanguage
            // 
            this.lblSelectLanguage.AutoSize = true;
            this.lblSelectLanguage.Location = new System.Drawing.Point(2, 119);
            this.lblSelectLanguage.Name = "lblSelectLanguage";
            this.lblSelectLanguage.Size = new System.Drawing.Size(56, 13);
            this.lblSelectLanguage.TabIndex = 23;
            this.lblSelectLanguage.Text = "Storefront:";
            // 
            // cbStorefront
            // 
            this.cbStorefront.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbStorefront.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStorefront.FormattingEnabled = true;
            this.cbStorefront.Location = new System.Drawing.Point(81, 116);
            this.cbStorefront.Name = "cbStorefront";
            this.cbStorefront.Size = new System.Drawing.Size(341, 21);
            this.cbStorefront.TabIndex = 22;
            this.cbStorefront.SelectedValueChanged += new System.EventHandler(this.cbStorefront_SelectedValueChanged);
            // 
            // HitmeisterSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblSelectLanguage);
            this.Controls.Add(this.cbStorefront);
            this.Controls.Add(this.cheWindowsServer2012R2);
            this.Controls.Add(this.cheUseInventoryFeed);
            this.Controls.Add(this.cheNoCsvUpdate);
            this.Controls.Add(this.cheNoCsvAdd);
            this.Controls.Add(this.lblRakutenVariations);
            this.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.Name = "HitmeisterSettingsPanel";
            this.Size = new System.Drawing.Size(437, 147);
            ((System.ComponentModel.ISupportInitialize)(this.cheNoCsvAdd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNoCsvUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseInventoryFeed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheWindowsServer2012R2.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Designer
    }
}
