/*
 * Lets the user edit one on/off option of a MeinPaketShopSettings object through a single check
 * box. LoadSettings converts the shared ShopSettings with To, keeps the result and shows its
 * HideInsteadDelete flag in the box. SaveSettings writes the box state back into that same kept
 * object, so LoadSettings has to run before SaveSettings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls.MarketSettings
{
    internal class MeinPaketSettingsPanel : MarketSpecificSettingsPanel
    {
        /// <summary>
        /// Set by LoadSettings and written by SaveSettings, so both work on one settings object; it
        /// stays null until LoadSettings has run.
        /// </summary>
        private MeinPaketShopSettings _settings;
        private IContainer components;
        private Label lblRakutenVariations;
        private CheckEdit cheHideInsteadDelete;

        public override Marketplaces Market { get; } = Marketplaces.MeinPaket;

        internal MeinPaketSettingsPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false);
                Application.Exit();
            }
        }

        private void InitializeLanguage()
        {

        }

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<MeinPaketShopSettings>();

            cheHideInsteadDelete.Checked = _settings.HideInsteadDelete;
        }

        public override void SaveSettings()
        {
            ExceptionUtils.DoCatched(() =>
            {
                _settings.HideInsteadDelete = cheHideInsteadDelete.Checked;
            }, false);
        }

        private void txbDefaultStock_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) )
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Releases the designer's components container only on an explicit dispose, then lets the
        /// base class release the panel and its child controls.
        /// </summary>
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
            lblRakutenVariations = new Label();
            cheHideInsteadDelete = new CheckEdit();
            ((ISupportInitialize)cheHideInsteadDelete.Properties).BeginInit();
            SuspendLayout();
            // lblRakutenVariations
            lblRakutenVariations.AutoSize = true;
            lblRakutenVariations.Location = new Point(3, 208);
            lblRakutenVariations.Name = "lblRakutenVariations";
            lblRakutenVariations.Size = new Size(0, 13);
            lblRakutenVariations.TabIndex = 3;
            // cheHideInsteadDelete
            cheHideInsteadDelete.Location = new Point(6, 3);
            cheHideInsteadDelete.Name = "cheHideInsteadDelete";
            cheHideInsteadDelete.Properties.Caption = "Artikel deaktivieren, anstatt zu löschen";
            cheHideInsteadDelete.Size = new Size(428, 19);
            cheHideInsteadDelete.TabIndex = 15;
            // MeinPaketSettingsPanel
            BackColor = SystemColors.Window;
            Controls.Add(cheHideInsteadDelete);
            Controls.Add(lblRakutenVariations);
            Margin = new Padding(3, 8, 3, 8);
            Name = "MeinPaketSettingsPanel";
            Size = new Size(437, 27);
            ((ISupportInitialize)cheHideInsteadDelete.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
