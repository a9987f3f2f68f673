/*
 * Shows marketplace logos and records which one the user picks. The constructor builds the
 * controls, reads the licence for the allowed marketplace and the suppressed beta set, then walks
 * the given list. For each entry, InitPicBox wires the matching logo either as a clickable choice
 * or as a greyed-out box. Boxes for marketplaces not in the list keep their designer image and get
 * no handlers. Callers read SelectedMarketplace after the form closes, where unicorn means nothing
 * was chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Forms.Templates;
using Draderel.Properties;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using System.Globalization;
using Draderel.Data;
using Draderel.Licence;

namespace Draderel.Forms.Wizard
{
    public partial class WizardNewMarketplace : FormPopupTemplate
    {
        /// <summary>
        /// Stays unicorn when the form is closed with the cancel button or when a clicked
        /// marketplace only shows a notice; otherwise it holds the marketplace whose logo closed
        /// the form.
        /// </summary>
        public Marketplaces SelectedMarketplace { get; private set; } = Marketplaces.unicorn;

        public WizardNewMarketplace(List<Marketplaces> marketplaces)
        {
            try
            {
                // Form initialization
                InitializeComponent();
                InitializeLanguage();
            }
            // Catch exeptions which could be thrown on initialization
            catch (Exception ex)
            {
                Log.Warning(ex);
                // Both the message and the close are wrapped in DoCatched, so a failure while
                // reporting the initialization problem does not escape the constructor.
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); }, showMessageBox: false, logLevel: Log.LogLevel.INFO);
                ExceptionUtils.DoCatched(Close, showMessageBox: false, logLevel: Log.LogLevel.INFO);
            }

            // These defaults survive if any licence step throws. With allowed left at unicorn and
            // nothing suppressed, no listed marketplace matches, because InitPicBox is never
            // called with unicorn. Every listed box then ends up disabled.
            var allowed = Marketplaces.unicorn;
            var Supressed = new HashSet<Marketplaces>();
            try
            {
                var dbc = new DatabaseConnector(new LicenceLogin());
                // These steps run in order, and allowed is read only after Validate returns. A
                // throw from any earlier step leaves allowed at unicorn.
                var key = Lic.GetLicence(dbc);
                Lic.CheckFullLicence(dbc, key, false);
                Lic.Validate(dbc);

                allowed = Lic.GetMarketplace(dbc);
                Supressed = Lic.SuppressedBetaMarketplaces(key);
            }
            catch (Exception e)
            {
                Log.Error(LanguageModel.GetText("txtCouldntValidateLicence"), e);
            }
            

            // Changedtranspanrecy of textlabel
            lblMessageBoxUnicornTitel.BackColor = Color.Transparent;
            // Parenting the label to the banner image makes its transparent background show the
            // banner instead of the form. Its location is then measured inside pictureBox1.
            lblMessageBoxUnicornTitel.Parent = pictureBox1;
            // Each entry is offered to every InitPicBox call, but only the call whose check value
            // equals the entry does anything. The loop therefore wires exactly the boxes named in
            // the list.
            foreach (var mp in marketplaces)
            {
                InitPicBox(mp, Marketplaces.rakuten, picBoxRakuten, Resources.rakuten_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.hood, picBoxHood, Resources.hood_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.shopgate, picBoxShopgate, Resources.shopgate_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.ricardo, picBoxRicardo, Resources.ricardo_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.dawanda, picBoxDawanda, Resources.dawanda_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.check24, picBoxCheck24, Resources.check24_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.cdiscount, picBoxCDiscount, Resources.cdiscount_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.etsy, picBoxEtsy, Resources.etsy_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.crowdfox, picBoxCrowdfox, Resources.crowdfox_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.idealo, picBoxIdealo, Resources.idealo_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.wish, picBoxWish, Resources.wish_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.manomano, picBoxManoMano, Resources.manomano_neu_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.deepl, picBoxDeepL, Resources.deepL_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.rewe, picBoxRewe, Resources.rewe_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.individualfeed, picBoxIndividualFeed, Resources.individualfeed_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.metro_markets, picBoxMetroMarkets, Resources.metro_markets_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.imn, picBoxImn, Resources.imn_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.wayfair, picBoxWayfair, Resources.wayfair_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.check24fashion, picBoxCheck24Fashion, Resources.check24fashion_angepasst_grau, allowed, Supressed);
                InitPicBox(mp, Marketplaces.ottomarket, picBoxOttoMarket, Resources.otto_angepasst_grau, allowed, Supressed);
                // Breuninger passes its normal colour image as the disabled image, so a disabled
                // Breuninger box keeps the colour logo.
                InitPicBox(mp, Marketplaces.breuninger, picBoxBreuninger, Resources.breuninger_angepasst, allowed, Supressed);


                // Past the fixed cutoff moment, the Hitmeister box uses the Kaufland logos; before
                // it, a disabled box gets the Real grey logo. The colour Kaufland image is set on
                // every loop pass, whichever marketplace mp is.
                if (DateTime.Now > DateTime.ParseExact("2021-04-13 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
                {
                    picBoxHitmeister.Image = Resources.kaufland_angepasst;
                    InitPicBox(mp, Marketplaces.hitmeister, picBoxHitmeister, Resources.kaufland_angepasst_grau, allowed, Supressed);
                }
                else
                {
                    InitPicBox(mp, Marketplaces.hitmeister, picBoxHitmeister, Resources.real_angepasst_grau, allowed, Supressed);
                }
            }
        }

        /// <summary>
        /// Replaces the designer placeholder texts with localized strings. It runs right after
        /// InitializeComponent so the controls already exist.
        /// </summary>
        private void InitializeLanguage()
        {
            // Form controls
            lblMessageBoxUnicornTitel.Text = LanguageModel.GetText("txtAddANewMarketplace");
            btnCancel.Text = LanguageModel.GetText("txtClose");
            // FOrm title
            Text = LanguageModel.GetText("txtDraderelAddANewMarketplace");
        }

        /// <summary>
        /// Adds the Win32 drop-shadow class style to the window class. This gives the borderless
        /// form a shadow outline.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }

        /// <summary>
        /// Does nothing unless mp equals check. Suppression takes priority over the licence. For
        /// example, with allowed = all and suppressed = {etsy}, etsy is disabled while every other
        /// listed marketplace is enabled. With allowed = idealo, only idealo is enabled.
        /// </summary>
        private void InitPicBox(Marketplaces mp, Marketplaces check, PictureEdit picBox, Image disabledImage, Marketplaces allowed, HashSet<Marketplaces> supressed)
        {
            if (mp != check) { return; }

            bool enable;
            if (supressed.Contains(mp)) { enable = false; }
            else if (allowed == Marketplaces.all || allowed == mp) { enable = true; }
            else { enable = false;  }

            if (enable)
            {
                // The click handler reads the marketplace back from Tag rather than from mp.
                picBox.Tag = mp;
                picBox.MouseEnter += (o, args) => { ((PictureEdit)o).Cursor = Cursors.Hand; };
                picBox.MouseLeave += (o, args) => { ((PictureEdit)o).Cursor = Cursors.Default; };
                picBox.Click += (o, args) =>
                {
                    // Cdiscount, Rakuten, Dawanda and Shopgate are reset to unicorn and only show
                    // a notice. The handler returns without closing, so the user stays in the
                    // wizard and can pick again.
                    SelectedMarketplace = (Marketplaces)picBox.Tag;

                    if (SelectedMarketplace == Marketplaces.cdiscount)
                    {
                        SelectedMarketplace = Marketplaces.unicorn;
                        MessageBoxUnicornWithAlert.Show(true, "unicorn 2 unterstützt Cdiscount ab Quartal 03 / 2020 (01. Juli 2020)\r\n" +
                            "ausschließlich über IMN (International Marketplace Network).\r\n" +
                            "Die bisherige direkte Anbindung wird zu Gunsten IMN ersetzt.\r\n\r\n" +
                            "Es ist daher nicht mehr möglich, Cdiscount direkt anzubinden,\r\n" +
                            "sondern ausschließlich über IMN.\r\n\r\n" +
                            "Hinweis: Mit Cdiscount über IMN kann unicorn 2 nun auch auch FBC\r\n" +
                            "(Fulfillment by Cdiscount) Bestellungen in JTL-Wawi abwickeln!\r\n\r\n" +
                            "Mehr Informationen gibt es hier: http://vendor.example/imnmigration");
                        return;
                    } 
                    else if (SelectedMarketplace == Marketplaces.rakuten) 
                    {
                        SelectedMarketplace = Marketplaces.unicorn;
                        MessageBoxUnicornWithAlert.Show(true, "Der Marktplatz Rakuten Deutschland wurde geschlossen,\r\ndaher ist eine Anbindung auch nicht mehr möglich.");
                        return;
                    }
                    else if (SelectedMarketplace == Marketplaces.dawanda)
                    {
                        SelectedMarketplace = Marketplaces.unicorn;
                        MessageBoxUnicornWithAlert.Show(true, "Der Marktplatz Dawanda wurde geschlossen,\r\ndaher ist eine Anbindung auch nicht mehr möglich.");
                        return;
                    }
                    else if (SelectedMarketplace == Marketplaces.shopgate)
                    {
                        SelectedMarketplace = Marketplaces.unicorn;
                        MessageBoxUnicornWithAlert.Show(true, "Shopgate als Marktplatzmodell wurde in unicorn geschlossen,\r\ndaher ist eine Anbindung auch nicht mehr möglich.");
                        return;
                    }

                    // Closing here leaves SelectedMarketplace set for the caller to read.
                    Close();
                };
                picBox.Enabled = true;
            }
            else
            {
                // Swaps in the grey logo and attaches a handler that tells the user the
                // marketplace is already added or not ordered.
                picBox.Image = disabledImage;
                picBox.Click += (o, args) => {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtMarketplaceAlreadyAddedOrNotOrdered"));
                };
                picBox.Enabled = false;
            }
        }

        /// <summary>
        /// Closes without touching SelectedMarketplace, so it is still unicorn, since any logo
        /// click that set a real marketplace would already have closed the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
