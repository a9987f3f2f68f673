/*
 * Lets the user pick the Hood shop mode from three tiers. The constructor adds the tier names in
 * the order Silber, Gold, Platin, so indices 0, 1 and 2 match those set in LoadSettings.
 * LoadSettings maps the stored enum to a name and index. SaveSettings maps the chosen text back to
 * the enum, and it falls back to Silber for anything it does not recognise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Draderel.Controls.MarketSettings
{
    internal class HoodSettingsPanel : MarketSpecificSettingsPanel
    {
        private Common.Settings.Shops.HoodShopSettings _settings;

        /// <summary>
        /// These names are shared by the item list, LoadSettings and SaveSettings, so the text
        /// comparisons in SaveSettings match the list items exactly.
        /// </summary>
        private const string Silber = "Silber";
        private const string Gold = "Gold";
        private const string Platin = "Platin";
        public override Common.Interface.Marketplaces Market { get; } = Common.Interface.Marketplaces.Hood;

        #region Initializing

        internal HoodSettingsPanel()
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

            // The order of these three calls fixes the indices used in LoadSettings; reordering
            // them would select the wrong tier.
            cbxHoodShopMode.Properties.Items.Add(Silber);
            cbxHoodShopMode.Properties.Items.Add(Gold);
            cbxHoodShopMode.Properties.Items.Add(Platin);
        }

        private void InitializeLanguage()
        {
        }

        #endregion Initializing

        #region Settings

        public override void LoadSettings(Common.Settings.ShopSettings settings)
        {
            _settings = settings.To<Common.Settings.Shops.HoodShopSettings>();

            // For example, ShopModeEnum.Platin shows the text "Platin" at index 2. Silber and any
            // other enum value fall to the default case and show Silber at index 0.
            switch (_settings.ShopMode)
            {
                case Common.Settings.Shops.HoodShopSettings.ShopModeEnum.Gold:
                    cbxHoodShopMode.Text = Gold;
                    cbxHoodShopMode.SelectedIndex = 1;
                    break;
                case Common.Settings.Shops.HoodShopSettings.ShopModeEnum.Platin:
                    cbxHoodShopMode.Text = Platin;
                    cbxHoodShopMode.SelectedIndex = 2;
                    break;
                default:
                    cbxHoodShopMode.Text = Silber;
                    cbxHoodShopMode.SelectedIndex = 0;
                    break;
            }
        }

        public override void SaveSettings()
        {
            // Matches on the displayed text. The editor has text editing disabled, so the text
            // normally comes from the list; an empty or unknown text saves as Silber.
            switch (cbxHoodShopMode.Text)
            {
                case Gold:
                    _settings.ShopMode = Common.Settings.Shops.HoodShopSettings.ShopModeEnum.Gold;
                    break;
                case Platin:
                    _settings.ShopMode = Common.Settings.Shops.HoodShopSettings.ShopModeEnum.Platin;
                    break;
                case Silber:
                    _settings.ShopMode = Common.Settings.Shops.HoodShopSettings.ShopModeEnum.Silber;
                    break;
                default:
                    _settings.ShopMode = Common.Settings.Shops.HoodShopSettings.ShopModeEnum.Silber;
                    break;
            }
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
        #endregion Specific events

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.ComboBoxEdit cbxHoodShopMode;
        private System.Windows.Forms.Label lblShop;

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
            this.cbxHoodShopMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblShop = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cbxHoodShopMode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbxHoodShopMode
            // 
            this.cbxHoodShopMode.Location = new System.Drawing.Point(265, 15);
            this.cbxHoodShopMode.Name = "cbxHoodShopMode";
            this.cbxHoodShopMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxHoodShopMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxHoodShopMode.Size = new System.Drawing.Size(160, 20);
            this.cbxHoodShopMode.TabIndex = 15;
            // 
            // lblShop
            // 
            this.lblShop.AutoSize = true;
            this.lblShop.Location = new System.Drawing.Point(12, 18);
            this.lblShop.Name = "lblShop";
            this.lblShop.Size = new System.Drawing.Size(35, 13);
            this.lblShop.TabIndex = 16;
            this.lblShop.Text = "Shop:";
            // 
            // HoodSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblShop);
            this.Controls.Add(this.cbxHoodShopMode);
            this.Name = "HoodSettingsPanel";
            this.Size = new System.Drawing.Size(437, 50);
            ((System.ComponentModel.ISupportInitialize)(this.cbxHoodShopMode.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Designer
    }
}
