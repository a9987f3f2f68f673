/*
 * Shows one check box for ShopgateShopSettings.UsePaypalAdress, with a read-only, borderless text
 * box beside it that holds the localized explanation. LoadSettings converts the shared
 * ShopSettings, keeps the result and ticks the box from the flag. SaveSettings writes the box
 * state back into that kept object, so it needs LoadSettings to have run first.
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
    public class ShopgateSettingsPanel : MarketSpecificSettingsPanel
    {
        private ShopgateShopSettings _settings;
        private IContainer components;
        private RichTextBox rtfPaymentText;
        private CheckEdit chxPayment;

        public override Marketplaces Market { get; } = Marketplaces.Shopgate;

        public ShopgateSettingsPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                // A failure while building the controls is logged and reported, then the whole
                // application is asked to exit.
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
            // The check box caption is empty, so this text, placed over the box to the right of
            // its check mark, is the only label the user sees for it.
            rtfPaymentText.Text = LanguageModel.GetText("txtDeliveryAdressOverride");
        }

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<ShopgateShopSettings>();

            chxPayment.Checked = _settings.UsePaypalAdress;
        }

        public override void SaveSettings()
        {
            _settings.UsePaypalAdress = chxPayment.Checked;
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
            rtfPaymentText = new RichTextBox();
            chxPayment = new CheckEdit();
            ((ISupportInitialize)chxPayment.Properties).BeginInit();
            SuspendLayout();
            // rtfPaymentText
            rtfPaymentText.BackColor = SystemColors.Window;
            rtfPaymentText.BorderStyle = BorderStyle.None;
            rtfPaymentText.Location = new Point(24, 6);
            rtfPaymentText.Name = "rtfPaymentText";
            rtfPaymentText.ReadOnly = true;
            rtfPaymentText.Size = new Size(399, 34);
            rtfPaymentText.TabIndex = 1;
            rtfPaymentText.Text = LanguageModel.GetText("txtDeliveryAdressOverride");
            // chxPayment
            chxPayment.Location = new Point(1, 3);
            chxPayment.Name = "chxPayment";
            chxPayment.Properties.Caption = string.Empty;
            chxPayment.Size = new Size(422, 19);
            chxPayment.TabIndex = 2;
            // ShopgateSettingsPanel
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(rtfPaymentText);
            Controls.Add(chxPayment);
            Name = "ShopgateSettingsPanel";
            Size = new Size(426, 46);
            ((ISupportInitialize)chxPayment.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
