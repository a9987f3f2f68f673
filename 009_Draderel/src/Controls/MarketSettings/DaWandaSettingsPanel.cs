/*
 * Shows the DaWanda shop settings as three check boxes. LoadSettings converts the generic
 * ShopSettings to DaWandaShopSettings, keeps that object in _settings and copies its flags into
 * the boxes. SaveSettings writes the box states back into the same object, so LoadSettings must
 * run first. If building the controls fails, the constructor logs the error, shows a message and
 * asks the application to exit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Settings.Shops;

namespace Draderel.Controls.MarketSettings
{
    internal class DaWandaSettingsPanel : MarketSpecificSettingsPanel
    {
        /// <summary>
        /// Assigned only by LoadSettings and null until then; SaveSettings writes straight into
        /// this object.
        /// </summary>
        private Common.Settings.Shops.DaWandaShopSettings _settings;

        #region Initializing

        public override Common.Interface.Marketplaces Market { get; } = Common.Interface.Marketplaces.DaWanda;

        internal DaWandaSettingsPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Common.Logging.Log.Warning(ex);
                // Showing the message is itself wrapped so that a second failure while reporting
                // cannot escape the constructor.
                Common.Utils.ExceptionUtils.DoCatched(() => Forms.MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtProblemOnFormInitialize")), false, Common.Logging.Log.LogLevel.Fatal);
                System.Windows.Forms.Application.Exit();
            }
        }

        private void InitializeLanguage()
        {
            // Only this caption is replaced with translated text; the other two boxes keep the
            // German captions set in InitializeComponent.
            cheNoVakoChild.Text = Data.LanguageModel.GetText("txtNoVakoChilds");
        }

        #endregion Initializing

        #region Settings

        public override void LoadSettings(Common.Settings.ShopSettings settings)
        {
            _settings = settings.To<DaWandaShopSettings>();
            cheNoVakoChild.Checked = _settings.NoVakoChildListing;
            cheNoVakoChildDescAdd.Checked = _settings.NoVakoChildListingDescAdd;
            cheExcluseNotConfirmedOrdersWithComment.Checked = _settings.ExcluseNotConfirmedOrdersWithComment;
        }

        public override void SaveSettings()
        {
            _settings.NoVakoChildListing = cheNoVakoChild.Checked;
            // The description hint is stored only together with its parent flag. For example, if
            // cheNoVakoChild is unchecked and cheNoVakoChildDescAdd is checked, false is saved.
            _settings.NoVakoChildListingDescAdd = _settings.NoVakoChildListing && cheNoVakoChildDescAdd.Checked;
            _settings.ExcluseNotConfirmedOrdersWithComment = cheExcluseNotConfirmedOrdersWithComment.Checked;
        }

        #endregion Settings

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblRakutenVariations;
        private DevExpress.XtraEditors.CheckEdit cheNoVakoChild;
        private DevExpress.XtraEditors.CheckEdit cheExcluseNotConfirmedOrdersWithComment;
        private DevExpress.XtraEditors.CheckEdit cheNoVakoChildDescAdd;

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
            this.cheNoVakoChild = new DevExpress.XtraEditors.CheckEdit();
            this.cheExcluseNotConfirmedOrdersWithComment = new DevExpress.XtraEditors.CheckEdit();
            this.cheNoVakoChildDescAdd = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNoVakoChild.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheExcluseNotConfirmedOrdersWithComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNoVakoChildDescAdd.Properties)).BeginInit();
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
            // cheNoVakoChild
            // 
            this.cheNoVakoChild.Location = new System.Drawing.Point(3, 3);
            this.cheNoVakoChild.Name = "cheNoVakoChild";
            this.cheNoVakoChild.Properties.Caption = "Keine VakoKinder anlegen (nur Vaterartikel)";
            this.cheNoVakoChild.Size = new System.Drawing.Size(428, 19);
            this.cheNoVakoChild.TabIndex = 15;
            // 
            // cheExcluseNotConfirmedOrdersWithComment
            // 
            this.cheExcluseNotConfirmedOrdersWithComment.Location = new System.Drawing.Point(3, 56);
            this.cheExcluseNotConfirmedOrdersWithComment.Name = "cheExcluseNotConfirmedOrdersWithComment";
            this.cheExcluseNotConfirmedOrdersWithComment.Properties.Caption = "Bestellung mit Kommentar erst nach Freigabe auf DaWanda in Wawi übernehmen";
            this.cheExcluseNotConfirmedOrdersWithComment.Size = new System.Drawing.Size(428, 19);
            this.cheExcluseNotConfirmedOrdersWithComment.TabIndex = 16;
            // 
            // cheNoVakoChildDescAdd
            // 
            this.cheNoVakoChildDescAdd.Location = new System.Drawing.Point(22, 28);
            this.cheNoVakoChildDescAdd.Name = "cheNoVakoChildDescAdd";
            this.cheNoVakoChildDescAdd.Properties.Caption = "In Artikelbeschreibung auf VakoKinder hinweisen";
            this.cheNoVakoChildDescAdd.Size = new System.Drawing.Size(409, 19);
            this.cheNoVakoChildDescAdd.TabIndex = 17;
            // 
            // DaWandaSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cheNoVakoChildDescAdd);
            this.Controls.Add(this.cheExcluseNotConfirmedOrdersWithComment);
            this.Controls.Add(this.cheNoVakoChild);
            this.Controls.Add(this.lblRakutenVariations);
            this.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.Name = "DaWandaSettingsPanel";
            this.Size = new System.Drawing.Size(437, 86);
            ((System.ComponentModel.ISupportInitialize)(this.cheNoVakoChild.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheExcluseNotConfirmedOrdersWithComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNoVakoChildDescAdd.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Designer
    }
}
