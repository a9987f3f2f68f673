/*
 * Edits the marketplace options kept in a RakutenShopSettings object: a cross-selling title,
 * several on/off flags and how to handle articles with too many variations. The constructor first
 * builds the controls, then fills in the localized texts and the two combo box entries.
 * LoadSettings converts the shared ShopSettings, stores the result and copies each value into its
 * control. SaveSettings copies the controls back into that stored object. The variation choice is
 * saved from the combo box text, so it is compared against the same localized strings that filled
 * the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls.MarketSettings
{
    internal class RakutenSettingsPanel : MarketSpecificSettingsPanel
    {
        /// <summary>
        /// Filled by LoadSettings and updated in place by SaveSettings; it is null until
        /// LoadSettings has run, so SaveSettings depends on that order.
        /// </summary>
        private RakutenShopSettings _settings;
        private IContainer components;
        private Label lblRakutenVariations;
        private Label lblCrossSellingTitle;
        private TextEdit txtCrossSellingTitle;
        private CheckEdit chxRakutenShopConnectModul;
        private CheckEdit chxRakutenReverseCrossselling;
        private ComboBoxEdit cbxRakutenVariationsNew;
        private CheckEdit chxRakutenNoManufacturer;
        private CheckEdit cheMax7500DescLength;
        private CheckEdit cheUseRakutenProxy;
        private CheckEdit cheNoCategoryDescription;
        
        public override Marketplaces Market { get; } = Marketplaces.Rakuten;

        internal RakutenSettingsPanel()
        {
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent because it writes into controls created there;
                // it also adds the two combo box entries, whose order (index 0 adds the first five
                // variations, index 1 does not add the article) LoadSettings relies on.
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
            lblRakutenVariations.Text          = LanguageModel.GetText("txtRakutenSupportsOnly5Variations");
            lblCrossSellingTitle.Text          = LanguageModel.GetText("txtCrossSellingTitle") + ":";
            cbxRakutenVariationsNew.Properties.Items.Add(LanguageModel.GetText("txtAddArticleWithFirst5Variations"));
            cbxRakutenVariationsNew.Properties.Items.Add(LanguageModel.GetText("txtDontAddArticle"));
            chxRakutenNoManufacturer.Text      = LanguageModel.GetText("txtNoManufacturer");
        }

        public override void LoadSettings(ShopSettings settings)
        {
            _settings            = settings.To<RakutenShopSettings>();
            txtCrossSellingTitle.Text          = _settings.CrosssellingTitle;
            chxRakutenReverseCrossselling.Checked = _settings.ReverseCrossseling;
            chxRakutenShopConnectModul.Checked    = _settings.Connect;
            chxRakutenNoManufacturer.Checked      = _settings.NoManufacturer;
            // Only DontAddArticle selects the second entry; every other enum value falls back to
            // the first, add-first-five entry.
            if (_settings.HandleToManyEigenschaften == RakutenShopSettings.HandleToManyEigenschaftenEnum.DontAddArticle)
            {
                cbxRakutenVariationsNew.Text       = LanguageModel.GetText("txtDontAddArticle");
                cbxRakutenVariationsNew.SelectedIndex = 1;
            }
            else
            {
                cbxRakutenVariationsNew.Text       = LanguageModel.GetText("txtAddArticleWithFirst5Variations");
                cbxRakutenVariationsNew.SelectedIndex = 0;
            }
            cheMax7500DescLength.Checked      = _settings.Max7500DescLength;
            cheNoCategoryDescription.Checked = _settings.NoCategoryDescription;
            cheUseRakutenProxy.Checked           = _settings.UseRakutenProxy;
        }

        public override void SaveSettings()
        {
            // Surrounding spaces are dropped before storing, so "  Accessories " is saved as
            // "Accessories".
            _settings.CrosssellingTitle            = txtCrossSellingTitle.Text.Trim();
            _settings.ReverseCrossseling           = chxRakutenReverseCrossselling.Checked;
            _settings.Connect                      = chxRakutenShopConnectModul.Checked;
            _settings.NoManufacturer               = chxRakutenNoManufacturer.Checked;
            // The choice is read from the displayed text, not the index. It must exactly equal the
            // localized txtDontAddArticle string. Any other text, including an empty one when
            // nothing is selected, stores AddFirst5Variations. The editor hides its text field, so
            // the text normally comes only from the two added entries.
            if (cbxRakutenVariationsNew.Text.Equals(LanguageModel.GetText("txtDontAddArticle")))
            {
                _settings.HandleToManyEigenschaften = RakutenShopSettings.HandleToManyEigenschaftenEnum.DontAddArticle;
            }
            else
            {
                _settings.HandleToManyEigenschaften = RakutenShopSettings.HandleToManyEigenschaftenEnum.AddFirst5Variations;
            }
            _settings.Max7500DescLength             = cheMax7500DescLength.Checked;
            _settings.NoCategoryDescription         = cheNoCategoryDescription.Checked;
            _settings.UseRakutenProxy               = cheUseRakutenProxy.Checked;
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
            lblRakutenVariations = new Label();
            lblCrossSellingTitle = new Label();
            txtCrossSellingTitle = new TextEdit();
            chxRakutenShopConnectModul = new CheckEdit();
            chxRakutenReverseCrossselling = new CheckEdit();
            cbxRakutenVariationsNew = new ComboBoxEdit();
            chxRakutenNoManufacturer = new CheckEdit();
            cheMax7500DescLength = new CheckEdit();
            cheUseRakutenProxy = new CheckEdit();
            cheNoCategoryDescription = new CheckEdit();
            ((ISupportInitialize)txtCrossSellingTitle.Properties).BeginInit();
            ((ISupportInitialize)chxRakutenShopConnectModul.Properties).BeginInit();
            ((ISupportInitialize)chxRakutenReverseCrossselling.Properties).BeginInit();
            ((ISupportInitialize)cbxRakutenVariationsNew.Properties).BeginInit();
            ((ISupportInitialize)chxRakutenNoManufacturer.Properties).BeginInit();
            ((ISupportInitialize)cheMax7500DescLength.Properties).BeginInit();
            ((ISupportInitialize)cheUseRakutenProxy.Properties).BeginInit();
            ((ISupportInitialize)cheNoCategoryDescription.Properties).BeginInit();
            SuspendLayout();
            // lblRakutenVariations
            lblRakutenVariations.AutoSize = true;
            lblRakutenVariations.Location = new Point(3, 67);
            lblRakutenVariations.Name = "lblRakutenVariations";
            lblRakutenVariations.Size = new Size(149, 13);
            lblRakutenVariations.TabIndex = 3;
            lblRakutenVariations.Text = "!! MISSING TRANSLATION !!";
            // lblCrossSellingTitle
            lblCrossSellingTitle.AutoSize = true;
            lblCrossSellingTitle.Location = new Point(0, 34);
            lblCrossSellingTitle.Name = "lblCrossSellingTitle";
            lblCrossSellingTitle.Size = new Size(152, 13);
            lblCrossSellingTitle.TabIndex = 11;
            lblCrossSellingTitle.Text = "!! MISSING TRANSLATION !!:";
            // txtCrossSellingTitle
            txtCrossSellingTitle.Location = new Point(99, 31);
            txtCrossSellingTitle.Name = "txtCrossSellingTitle";
            txtCrossSellingTitle.Size = new Size(325, 20);
            txtCrossSellingTitle.TabIndex = 12;
            // chxRakutenShopConnectModul
            chxRakutenShopConnectModul.Location = new Point(1, 3);
            chxRakutenShopConnectModul.Name = "chxRakutenShopConnectModul";
            chxRakutenShopConnectModul.Properties.Caption = "Connect!-Modul";
            chxRakutenShopConnectModul.Size = new Size(107, 19);
            chxRakutenShopConnectModul.TabIndex = 13;
            // chxRakutenReverseCrossselling
            chxRakutenReverseCrossselling.Location = new Point(114, 3);
            chxRakutenReverseCrossselling.Name = "chxRakutenReverseCrossselling";
            chxRakutenReverseCrossselling.Properties.Caption = "Reverse Cross-Selling";
            chxRakutenReverseCrossselling.Size = new Size(130, 19);
            chxRakutenReverseCrossselling.TabIndex = 14;
            // cbxRakutenVariationsNew
            cbxRakutenVariationsNew.Location = new Point(99, 101);
            cbxRakutenVariationsNew.Name = "cbxRakutenVariationsNew";
            cbxRakutenVariationsNew.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cbxRakutenVariationsNew.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            cbxRakutenVariationsNew.Size = new Size(325, 20);
            cbxRakutenVariationsNew.TabIndex = 15;
            // chxRakutenNoManufacturer
            chxRakutenNoManufacturer.Location = new Point(250, 3);
            chxRakutenNoManufacturer.Name = "chxRakutenNoManufacturer";
            chxRakutenNoManufacturer.Properties.Caption = "Keine Hersteller übertragen";
            chxRakutenNoManufacturer.Size = new Size(164, 19);
            chxRakutenNoManufacturer.TabIndex = 16;
            // cheMax7500DescLength
            cheMax7500DescLength.Location = new Point(1, 136);
            cheMax7500DescLength.Name = "cheMax7500DescLength";
            cheMax7500DescLength.Properties.Caption = "Beschreibung auf 7500 Zeichen kürzen (länger kann Fehler ergeben)";
            cheMax7500DescLength.Size = new Size(423, 19);
            cheMax7500DescLength.TabIndex = 17;
            // cheUseRakutenProxy
            cheUseRakutenProxy.Location = new Point(0, 194);
            cheUseRakutenProxy.Name = "cheUseRakutenProxy";
            cheUseRakutenProxy.Properties.Caption = "Rakuten Proxy benutzen";
            cheUseRakutenProxy.Size = new Size(423, 19);
            cheUseRakutenProxy.TabIndex = 18;
            // cheNoCategoryDescription
            cheNoCategoryDescription.Location = new Point(0, 161);
            cheNoCategoryDescription.Name = "cheNoCategoryDescription";
            cheNoCategoryDescription.Properties.Caption = "Keine Kategoriebeschreibung (beugt Nichtanlegung / Fehler vor)";
            cheNoCategoryDescription.Size = new Size(423, 19);
            cheNoCategoryDescription.TabIndex = 19;
            // RakutenSettingsPanel
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(cheNoCategoryDescription);
            Controls.Add(cheUseRakutenProxy);
            Controls.Add(cheMax7500DescLength);
            Controls.Add(chxRakutenNoManufacturer);
            Controls.Add(cbxRakutenVariationsNew);
            Controls.Add(chxRakutenReverseCrossselling);
            Controls.Add(chxRakutenShopConnectModul);
            Controls.Add(txtCrossSellingTitle);
            Controls.Add(lblCrossSellingTitle);
            Controls.Add(lblRakutenVariations);
            Name = "RakutenSettingsPanel";
            Size = new Size(437, 216);
            ((ISupportInitialize)txtCrossSellingTitle.Properties).EndInit();
            ((ISupportInitialize)chxRakutenShopConnectModul.Properties).EndInit();
            ((ISupportInitialize)chxRakutenReverseCrossselling.Properties).EndInit();
            ((ISupportInitialize)cbxRakutenVariationsNew.Properties).EndInit();
            ((ISupportInitialize)chxRakutenNoManufacturer.Properties).EndInit();
            ((ISupportInitialize)cheMax7500DescLength.Properties).EndInit();
            ((ISupportInitialize)cheUseRakutenProxy.Properties).EndInit();
            ((ISupportInitialize)cheNoCategoryDescription.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
