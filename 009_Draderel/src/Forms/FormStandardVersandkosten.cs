/*
 * Lets the user pick one of five shipping-cost groups and opens the marketplace-specific
 * shipping-cost dialog for the chosen group. Each group button builds an empty Artikel whose
 * WawiId is the negated group number and hands it to ShowForm. ShowForm picks the dialog from the
 * shop's marketplace and shows it modally. When the window is first shown, ManoMano shops may get
 * a standard-versus-grid dialog first, controlled by the constructor flag. If building or
 * localizing the window fails, the error is logged, a message is shown and the form closes itself.
 */
using DevExpress.XtraEditors;

using System;
using System.Windows.Forms;

using Draderel.Common;
using Draderel.Common.Interface;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
    public partial class FormStandardVersandkosten : FormPopupTemplate
    {
        /// <summary>
        /// Its marketplace decides which dialog ShowForm opens, and it is passed on to every dialog
        /// this form creates.
        /// </summary>
        private readonly Shop _shop;
        /// <summary>
        /// When false, the Shown handler returns at once and the ManoMano pre-dialog never opens.
        /// </summary>
        private readonly bool _showFormBefore;

        public FormStandardVersandkosten(Shop shop, bool showFormBefore = true)
        {
            _shop = shop;
            _showFormBefore = showFormBefore;

            // An exception from InitializeComponent or InitializeLanguage is logged, and the user
            // message and Close each run through ExceptionUtils.DoCatched, so the constructor
            // still returns a form object.
            try
            {
                InitializeComponent();

                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Common.Logging.Log.Warning(ex);

                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                ExceptionUtils.DoCatched(Close);
            }
        }

        private void InitializeLanguage()
        {
            label1.Text = LanguageModel.GetText("txtStandard");

            // The designer texts " 1" to " 5" are replaced here by the localized prefix plus the
            // group number, so the buttons keep their order 1 to 5 top to bottom.
            btnShippingGroup1.Text = LanguageModel.GetText("txtShippingcostgroup") + " 1";
            btnShippingGroup2.Text = LanguageModel.GetText("txtShippingcostgroup") + " 2";
            btnShippingGroup3.Text = LanguageModel.GetText("txtShippingcostgroup") + " 3";
            btnShippingGroup4.Text = LanguageModel.GetText("txtShippingcostgroup") + " 4";
            btnShippingGroup5.Text = LanguageModel.GetText("txtShippingcostgroup") + " 5";

            btnClose.Text = LanguageModel.GetText("txtClose");

            Text = LanguageModel.GetText("txtShippingcostgroups");
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnShippingGroup1_Click(object sender, System.EventArgs e)
        {
            // The Artikel carries only a WawiId; group n is passed as -n, so this button sends -1
            // and group 5 sends -5.
            Artikel artikel = new Artikel();
            artikel.WawiId = -1;

            ShowForm(artikel);
        }

        private void btnShippingGroup2_Click(object sender, System.EventArgs e)
        {
            Artikel artikel = new Artikel();
            artikel.WawiId = -2;

            ShowForm(artikel);
        }

        private void btnShippingGroup3_Click(object sender, System.EventArgs e)
        {
            Artikel artikel = new Artikel();
            artikel.WawiId = -3;

            ShowForm(artikel);
        }

        private void btnShippingGroup4_Click(object sender, System.EventArgs e)
        {
            Artikel artikel = new Artikel();
            artikel.WawiId = -4;

            ShowForm(artikel);
        }

        private void btnShippingGroup5_Click(object sender, System.EventArgs e)
        {
            Artikel artikel = new Artikel();
            artikel.WawiId = -5;

            ShowForm(artikel);
        }

        private void ShowForm(Artikel artikel)
        {
            // Two cases open a dialog whose name differs from the marketplace: Check24 and
            // Shopware share the Check24 dialog, and Pixmania opens the Idealo dialog. Any
            // marketplace not listed reaches the default case, and the click does nothing.
            switch (_shop.Market.MarketplaceName)
            {
                case Marketplaces.Hood:
                    FormHoodVersandkosten hood = new FormHoodVersandkosten(_shop, artikel);
                    // The dialog is shown only while it is not disposed, because calling
                    // ShowDialog on a disposed form throws. Every case below follows the same
                    // pattern.
                    if (!hood.IsDisposed)
                    {
                        hood.ShowDialog();
                    }

                    break;
                case Marketplaces.Cdiscount:
                    FormCdiscountVersandkosten cd = new FormCdiscountVersandkosten(_shop, artikel);
                    if (!cd.IsDisposed)
                    {
                        cd.ShowDialog();
                    }

                    break;
                case Marketplaces.Meinpaket:
                    FormMeinPaketVersandkosten mein = new FormMeinPaketVersandkosten(_shop, artikel);
                    if (!mein.IsDisposed)
                    {
                        mein.ShowDialog();
                    }

                    break;
                case Marketplaces.Ricardo:
                    FormRicardoVersandkosten ric = new FormRicardoVersandkosten(_shop, artikel);
                    if (!ric.IsDisposed)
                    {
                        ric.ShowDialog();
                    }

                    break;
                case Marketplaces.Wish:
                    FormWishVersandkosten wish = new FormWishVersandkosten(_shop, artikel);
                    if (!wish.IsDisposed)
                    {
                        wish.ShowDialog();
                    }

                    break;
                case Marketplaces.ManoMano:
                    FormManoManoVersandkosten manomano = new FormManoManoVersandkosten(_shop, artikel);
                    if (!manomano.IsDisposed)
                    {
                        manomano.ShowDialog();
                    }

                    break;
                case Marketplaces.Pixmania:
                    FormIdealoVersandkosten idealo = new FormIdealoVersandkosten(_shop, artikel);
                    if (!idealo.IsDisposed)
                    {
                        idealo.ShowDialog();
                    }

                    break;
                case Marketplaces.Check24:
                case Marketplaces.Shopware:
                    FormCheck24Versandkosten check24 = new FormCheck24Versandkosten(_shop, artikel);
                    if (!check24.IsDisposed)
                    {
                        check24.ShowDialog();
                    }

                    break;
                case Marketplaces.Metro:
                    FormMetroVersandkosten metro = new FormMetroVersandkosten(_shop, artikel);
                    if (!metro.IsDisposed)
                    {
                        metro.ShowDialog();
                    }

                    break;
                case Marketplaces.Otto:
                    FormOttoVersandkosten otto = new FormOttoVersandkosten(_shop, artikel);
                    if (!otto.IsDisposed)
                    {
                        otto.ShowDialog();
                    }

                    break;
                default: break;
            }
        }

        private void FormStandardVersandkosten_Shown(object sender, EventArgs e)
        {
            // Shown is raised once, after the form first appears, so the pre-dialog opens modally
            // on top of the group buttons only at startup.
            if (!_showFormBefore) return;

            if (_shop.Market.MarketplaceName == Marketplaces.ManoMano)
            {
                FormManoManoVersandkostenStandardVsGrid form = new FormManoManoVersandkostenStandardVsGrid(_shop);
                form.ShowDialog();
            }
        }
    }
}
