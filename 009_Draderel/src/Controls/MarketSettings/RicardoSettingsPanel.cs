/*
 * Edits one shop's marketplace settings in a form. LoadSettings converts the passed ShopSettings
 * with To<RicardoShopSettings>, keeps the result in _settings and copies its values into the
 * editors. SaveSettings writes the editor values back into that held object, so LoadSettings must
 * run first. The Validating handlers raise out-of-range split thresholds while the user types, and
 * the listing duration is shown in days but stored in minutes. A one-time notice appears when the
 * mouse first enters the panel.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Settings;
using Draderel.Controls.MarketSettings;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls.MarketSettings
{
    internal partial class RicardoSettingsPanel : MarketSpecificSettingsPanel
    {
        public override Common.Interface.Marketplaces Market { get; } = Common.Interface.Marketplaces.Ricardo;

        /// <summary>
        /// If initialization throws, the panel logs the error, shows a message and exits the whole
        /// application rather than showing a half-built panel.
        /// </summary>
        internal RicardoSettingsPanel()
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
                });
                System.Windows.Forms.Application.Exit();
            }

            // Enables the two split threshold editors only while splitting is checked. The handler
            // runs only on a change, so the editors keep their enabled state until cheSplit is
            // first toggled.
            cheSplit.CheckedChanged += (sender, args) =>
            {
                txeBestellwert.Enabled = cheSplit.Checked;
                txeArtikelanzahl.Enabled = cheSplit.Checked;
            };
        }

        private RicardoShopSettings _settings;
        /// <summary>
        /// Set on first display so the fee notice appears at most once per panel instance.
        /// </summary>
        private bool notificationShown;

        private void ShowNotification()
        {
            if (this.notificationShown) { return; }
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtRicardoEinstellungsgebühren"));
            this.notificationShown = true;
        }

        private void InitializeLanguage()
        {
            grpDelivery.Text = LanguageModel.GetText("txtGlobalDeliveryNotes");
            grpWarranty.Text = LanguageModel.GetText("txtGlobalWarrantyNotes");
            cheStock.Text = LanguageModel.GetText("txtOnlyArticlesWithoutStockPolicy");
            cheSplit.Text = LanguageModel.GetText("txtAutomaticOrderSplit");
            lblBestellwert.Text = LanguageModel.GetText("txtOrderValueGreaterThan");
            lblPaketanzahl.Text = LanguageModel.GetText("txtParcelAmountSmallerThan");
            cheUseJson.Text = LanguageModel.GetText("txtUseJsonInsteadOfSoap");
        }

        public override void LoadSettings(ShopSettings settings)
        {
            // Later edits and SaveSettings all go to the object held here.
            _settings = settings.To<RicardoShopSettings>();

            memDelivery.Text = _settings.RicardoGlobalDeliveryNotes;
            memWarranty.Text = _settings.RicardoGlobalWarrantyNotes;
            memVersand.Text = _settings.VersandGemaessBeschreibung;

            cheStock.Checked = _settings.OnlyArticleWithoutStockPolicy;
            cheSplit.Checked = _settings.RicardoOrderSplit;
            txeBestellwert.Text = _settings.RicardoSplitValueLimit.ToString();
            txeArtikelanzahl.Text = _settings.RicardoSplitAmountLimit.ToString();

            cheZahlungInEuro.Checked = _settings.HinweisZahlungInEuro;

            cheAllowRelistOnFailure.Checked = _settings.AllowRelistOnFailure;
            cheConsiderPriceHysteria.Checked = _settings.ConsiderPriceHysteria;
            cheUseJson.Checked = _settings.UseJson;

            // ArticleDuration is stored in minutes, so 14400 minutes shows as 10 days.
            txeListingDuration.Text = (_settings.ArticleDuration / (24 * 60)).ToString();
        }

        public override void SaveSettings()
        {
            _settings.RicardoGlobalDeliveryNotes = memDelivery.Text;
            _settings.RicardoGlobalWarrantyNotes = memWarranty.Text;
            _settings.VersandGemaessBeschreibung = memVersand.Text;

            _settings.OnlyArticleWithoutStockPolicy = cheStock.Checked;
            _settings.RicardoOrderSplit = cheSplit.Checked;
            // An unparsable entry leaves the previously stored limit unchanged. Parsing uses the
            // current culture, which fits the comma decimal in the default "62,50".
            double splitValueLimit;
            if (double.TryParse(txeBestellwert.Text, out splitValueLimit))
                _settings.RicardoSplitValueLimit = splitValueLimit;
            long splitAmountLimit;
            if (long.TryParse(txeArtikelanzahl.Text, out splitAmountLimit))
                _settings.RicardoSplitAmountLimit = splitAmountLimit;

            _settings.HinweisZahlungInEuro = cheZahlungInEuro.Checked;

            _settings.AllowRelistOnFailure = cheAllowRelistOnFailure.Checked;
            _settings.ConsiderPriceHysteria = cheConsiderPriceHysteria.Checked;
            _settings.UseJson = cheUseJson.Checked;

            try
            {
                // Days become minutes and are clamped to one to ten days: 3 becomes 4320, 15 is
                // capped at 14400 and 0 is raised to 1440. Empty or non-numeric text makes Convert
                // throw, and the catch stores ten days.
                _settings.ArticleDuration = Convert.ToInt64(txeListingDuration.Text) * 24 * 60;
                if (_settings.ArticleDuration > (10 * 24 * 60))
                    _settings.ArticleDuration = 10 * 24 * 60;
                if (_settings.ArticleDuration < (1 * 24 * 60))
                    _settings.ArticleDuration = 1 * 24 * 60;
            }
            catch (Exception error)
            {
                Log.Warning(error);
                _settings.ArticleDuration = 10 * 24 * 60;
            }
        }

        private void RicardoSettingsPanel_MouseEnter(object sender, EventArgs e)
        {
            // DoCatched keeps an error in the notice from escaping the mouse event.
            ExceptionUtils.DoCatched(() => this.ShowNotification());
        }

        private void txeBestellwert_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double bestellwert;
            // Text that does not parse, or a value under 5, is reset to 5. e.Cancel is not set, so
            // focus can still leave the field.
            if (!double.TryParse(txeBestellwert.Text, out bestellwert) || bestellwert < 5.00)
            {
                MessageBoxUnicorn.Show(string.Format(LanguageModel.GetText("txtSplitValueAtLeastXCHF"), 5));
                txeBestellwert.Text = (5.00).ToString();
            }
        }

        private void txeArtikelanzahl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            long artikelanzahl;
            // The minimum order count for splitting is 2, so an entry of 1 or empty text becomes
            // 2.
            if (!long.TryParse(txeArtikelanzahl.Text, out artikelanzahl) || artikelanzahl < (1 + 1))
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtSplitAmountAtLeast2"));
                txeArtikelanzahl.Text = (1 + 1).ToString();
            }
        }

        private void cheZahlungInEuro_CheckedChanged(object sender, EventArgs e)
        {
            // Warns only when the option is switched on; switching it off shows nothing.
            if (cheZahlungInEuro.Checked)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtBetterNoCurrencyChange"));
            }
        }
    }
}
