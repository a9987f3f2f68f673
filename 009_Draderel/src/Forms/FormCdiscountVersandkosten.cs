/*
 * Edits an article's shipping costs: a base price and an additional price for each delivery
 * method, grouped into small-parcel home delivery, big-parcel home delivery and three relay
 * methods. The constructor loads the article's ArtikelSettings and passes its VersandkostenGroup
 * dictionary to EnableShippingClasses, which ticks the matching boxes and fills the text fields.
 * btnAcceptShippingGroup feeds a class template through that same method. The small- and
 * big-parcel boxes set each other to opposite values, and their CheckedChanged handlers tick,
 * enable and clear the method boxes and fields below them. On OK the field texts are parsed back
 * into a dictionary keyed exactly as EnableShippingClasses reads it, checked, and saved together
 * with the shop settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
    public class FormCdiscountVersandkosten : FormPopupTemplate
    {
        Shop shop;
        Common.Artikel artikel;
        /// <summary>
        /// Loaded in the constructor. btnOk_Click replaces only its VersandkostenGroup before
        /// saving it for the article.
        /// </summary>
        public Common.Settings.ArtikelSettings settings;
        CdiscountShopSettings cdiscountSettings;

        IContainer components;
        Label lblLieferkosten;
        Label lblZusatzkosten;
        TextBox tbStandardMain;
        TextBox tbStandardAdditional;
        TextBox tbTrackedAdditional;
        TextBox tbTrackedMain;
        TextBox tbRegisteredAdditional;
        TextBox tbRegisteredMain;
        TextBox tbExpressAdditional;
        TextBox tbExpressMain;
        TextBox tbEcoAdditional;
        TextBox tbEcoMain;
        TextBox tbUsualAdditional;
        TextBox tbUsualMain;
        TextBox tbComfortAdditional;
        TextBox tbComfortMain;
        TextBox tbMondialRelayAdditional;
        TextBox tbMondialRelayMain;
        TextBox tbRelaisColisAdditional;
        TextBox tbRelaisColisMain;
        TextBox tbSoColissimoAdditional;
        TextBox tbSoColissimoMain;
        Label lblPreiseVersandkosten;
        SimpleButton btnOk;
        SimpleButton btnCancel;
        SimpleButton btnAcceptShippingGroup;
        /// <summary>
        /// The designer disables these method boxes, except cheExpress. Their Checked state is
        /// driven by the parcel-group handlers and EnableShippingClasses, not by the user.
        /// </summary>
        CheckEdit cheStandard;
        CheckEdit cheTracked;
        CheckEdit cheRegistered;
        CheckEdit cheExpress;
        CheckEdit cheEco;
        CheckEdit cheUsual;
        CheckEdit cheComfort;
        CheckEdit cheMondialRelay;
        CheckEdit cheRelaisColis;
        CheckEdit cheSoColissimo;
        /// <summary>
        /// Offers shipping classes 1 to 5. btnAcceptShippingGroup reads its Text.
        /// </summary>
        ComboBoxEdit cbVersandklasse;
        SimpleButton btnStandardVersandgruppen;
        /// <summary>
        /// Once either parcel handler has run, cheSmallParcel and cheBigParcel hold opposite
        /// values.
        /// </summary>
        CheckEdit cheSmallParcel;
        CheckEdit cheBigParcel;
        CheckEdit chePickUp;

        public FormCdiscountVersandkosten(Shop shop, Common.Artikel artikel)
        {
            this.shop = shop;
            this.artikel = artikel;
            cdiscountSettings = shop.Settings.To<CdiscountShopSettings>();

            try
            {
                InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); });
                ExceptionUtils.DoCatched(Close);
            }

            this.cbVersandklasse.Text = "1";
            // For a WawiId of zero or less, a fresh Artikel carrying only that WawiId is passed,
            // and the class-settings button is hidden. A negative WawiId is the same key that
            // btnAcceptShippingGroup uses for class templates.
            if (artikel.WawiId > 0)
                settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, artikel); 
            else
            {
                settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, new Common.Artikel { WawiId = artikel.WawiId });
                this.btnStandardVersandgruppen.Visible = false;
            }

            Dictionary<string, double> dic = settings.VersandkostenGroup ?? new Dictionary<string, double>();
            // No saved costs: ticking small parcel fires its handler, which enables the Standard,
            // Tracked and Registered fields empty. The return then skips EnableShippingClasses.
            if (dic.Count.Equals(0))
            {
                cheSmallParcel.Checked = true;
                return;
            }

            this.EnableShippingClasses(dic);
        }

        /// <summary>
        /// Must run after InitializeComponent, because it replaces the placeholder captions on
        /// controls created there.
        /// </summary>
        void InitializeLanguage()
        {
            this.Text = LanguageModel.GetText("txtShippingCost", "Versandkosten");

            btnStandardVersandgruppen.Text = LanguageModel.GetText("txtShippingGroupSettings", "Versandgruppen-Einstellungen");
            lblPreiseVersandkosten.Text = LanguageModel.GetText("txtPriceFromShippinggroup", "Preise aus Versandgruppe");
            btnAcceptShippingGroup.Text = LanguageModel.GetText("txtOverwrite", "übernehmen");
            cheSmallParcel.Text = LanguageModel.GetText("txtSmallParcel", "Lieferung nach Hause - kleine Pakete (bis 30kg)");
            lblLieferkosten.Text = LanguageModel.GetText("txtMain", "Grundpreis");
            lblZusatzkosten.Text = LanguageModel.GetText("txtAdditional", "Zusatzkosten");            
            cheStandard.Text = LanguageModel.GetText("txtStandard", "Standard");
            cheTracked.Text = LanguageModel.GetText("txtTracked", "Mit Sendungsverfolgung");
            cheRegistered.Text = LanguageModel.GetText("txtRegistered", "Als Einschreiben");
            cheExpress.Text = LanguageModel.GetText("txtExpress", "Express");
            cheBigParcel.Text = LanguageModel.GetText("txtBigParcel", "Lieferung nach Hause - große Pakete (ab 30kg)");
            cheEco.Text = LanguageModel.GetText("txtEco", "Eco");
            cheUsual.Text = LanguageModel.GetText("txtUsual", "Usual");
            cheComfort.Text = LanguageModel.GetText("txtComfort", "Comfort");
            chePickUp.Text = LanguageModel.GetText("txtPickUp", "Selbstabholung (im Geschäft)");
            cheMondialRelay.Text = LanguageModel.GetText("txtMondialRelay", "Mondial Relay");
            cheRelaisColis.Text = LanguageModel.GetText("txtRelaisColis", "Relais Colis");
            cheSoColissimo.Text = LanguageModel.GetText("txtSoColissimo", "So Colissimo");
            btnOk.Text = LanguageModel.GetText("txtOk", "Ok");
            btnCancel.Text = LanguageModel.GetText("txtCancel", "Abbrechen");
        }

        /// <summary>
        /// Loads the chosen shipping class's template, stored under the negated class number (class
        /// "3" reads WawiId -3). Its costs are applied over the current fields. Fields whose key is
        /// missing from the template keep their text, unless a group switch clears them. Combo
        /// text that is not a whole number, and a class without saved costs, load nothing.
        /// </summary>
        void btnAcceptShippingGroup_Click(object sender, EventArgs e)
        {
            int groupNumber;
            if (!int.TryParse(cbVersandklasse.Text, out groupNumber))
            {
                return;
            }
            Common.Artikel art = new Common.Artikel {WawiId = groupNumber * -1};
            Common.Settings.ArtikelSettings templateSettings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, art);

            this.EnableShippingClasses(templateSettings.VersandkostenGroup ?? new Dictionary<string, double>());
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            // Each field's Text is read whether or not the field is enabled. Clearing a field when
            // its group or method is switched off is therefore what keeps it out of the saved set.
            // Values are parsed with the current culture, matching the "0.00" formatting used when
            // loading. Text that does not parse as a number is named in a message, the dialog stays
            // open and nothing is saved.
            foreach (TextBox tb in this.Controls.OfType<TextBox>())
            {
                if (tb.Text.HasContent(false) && !double.TryParse(tb.Text, out _))
                {
                    // Substring(2) drops the "tb" prefix, so "tbEcoMain" is reported as "EcoMain",
                    // the same text used as its dictionary key.
                    MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtShippingCost", "Versandkosten") + ": " + tb.Name.Substring(2));
                    return;
                }
            }
            // Starts a new dictionary, so keys left out here disappear from the saved settings.
            // Each key is added at most once, so Add cannot meet a duplicate.
            Dictionary<string, double> dic = new Dictionary<string, double>();
            if (tbStandardMain.Text.HasContent(false))
                dic.Add("StandardMain", Convert.ToDouble(tbStandardMain.Text));
            if (tbStandardAdditional.Text.HasContent(false))
                dic.Add("StandardAdditional", Convert.ToDouble(tbStandardAdditional.Text));
            if (tbTrackedMain.Text.HasContent(false))
                dic.Add("TrackedMain", Convert.ToDouble(tbTrackedMain.Text));
            if (tbTrackedAdditional.Text.HasContent(false))
                dic.Add("TrackedAdditional", Convert.ToDouble(tbTrackedAdditional.Text));
            if (tbRegisteredMain.Text.HasContent(false))
                dic.Add("RegisteredMain", Convert.ToDouble(tbRegisteredMain.Text));
            if (tbRegisteredAdditional.Text.HasContent(false))
                dic.Add("RegisteredAdditional", Convert.ToDouble(tbRegisteredAdditional.Text));
            if (tbExpressMain.Text.HasContent(false))
                dic.Add("ExpressMain", Convert.ToDouble(tbExpressMain.Text));
            if (tbExpressAdditional.Text.HasContent(false))
                dic.Add("ExpressAdditional", Convert.ToDouble(tbExpressAdditional.Text));
            if (tbEcoMain.Text.HasContent(false))
                dic.Add("EcoMain", Convert.ToDouble(tbEcoMain.Text));
            if (tbEcoAdditional.Text.HasContent(false))
                dic.Add("EcoAdditional", Convert.ToDouble(tbEcoAdditional.Text));
            if (tbUsualMain.Text.HasContent(false))
                dic.Add("UsualMain", Convert.ToDouble(tbUsualMain.Text));
            if (tbUsualAdditional.Text.HasContent(false))
                dic.Add("UsualAdditional", Convert.ToDouble(tbUsualAdditional.Text));
            if (tbComfortMain.Text.HasContent(false))
                dic.Add("ComfortMain", Convert.ToDouble(tbComfortMain.Text));
            if (tbComfortAdditional.Text.HasContent(false))
                dic.Add("ComfortAdditional", Convert.ToDouble(tbComfortAdditional.Text));
            if (tbMondialRelayMain.Text.HasContent(false))
                dic.Add("MondialRelayMain", Convert.ToDouble(tbMondialRelayMain.Text));
            if (tbMondialRelayAdditional.Text.HasContent(false))
                dic.Add("MondialRelayAdditional", Convert.ToDouble(tbMondialRelayAdditional.Text));
            if (tbRelaisColisMain.Text.HasContent(false))
                dic.Add("RelaisColisMain", Convert.ToDouble(tbRelaisColisMain.Text));
            if (tbRelaisColisAdditional.Text.HasContent(false))
                dic.Add("RelaisColisAdditional", Convert.ToDouble(tbRelaisColisAdditional.Text));
            if (tbSoColissimoMain.Text.HasContent(false))
                dic.Add("SoColissimoMain", Convert.ToDouble(tbSoColissimoMain.Text));
            if (tbSoColissimoAdditional.Text.HasContent(false))
                dic.Add("SoColissimoAdditional", Convert.ToDouble(tbSoColissimoAdditional.Text));

            // Only these three base prices are required. Additional prices and all other methods
            // are optional. The check applies only while the small-parcel group is chosen.
            if (cheSmallParcel.Checked && (!dic.ContainsKey("StandardMain") || !dic.ContainsKey("TrackedMain") || !dic.ContainsKey("RegisteredMain")))
            {
                MessageBoxUnicornWithAlert.Show(true, "Es müssen die angehakten Versandkostengruppen ALLE mit Kosten (oder 0,00) eingestellt werden.");
                return;
            }
            // This message only informs; saving continues after it is closed.
            if (dic.ContainsKey("ExpressMain"))
                MessageBoxUnicorn.Show(true, "Bitte aktivieren Sie den Express Versand nur,\r\nwenn Sie diesen zuvor (!) in Ihrem cdiscount Backend bereits\r\naktiviert und konfiguriert haben.");

            // The article settings are saved first, then the shop settings, and only then does the
            // dialog close.
            settings.VersandkostenGroup = dic;
            DataModel.UnicornModel.Save(shop.UnicornShop, artikel, settings);
            DataModel.UnicornModel.Save(shop.UnicornShop, shop.Settings);
            this.Close();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs when cheSmallParcel_CheckedChanged or EnableShippingClasses sets the box.
        /// Unchecking disables the fields but leaves their text, so the text is still read on OK.
        /// </summary>
        void cheStandard_CheckedChanged(object sender, EventArgs e)
        {
            tbStandardMain.Enabled = cheStandard.Checked;
            tbStandardAdditional.Enabled = cheStandard.Checked;
        }

        void cheTracked_CheckedChanged(object sender, EventArgs e)
        {
            tbTrackedMain.Enabled = cheTracked.Checked;
            tbTrackedAdditional.Enabled = cheTracked.Checked;
        }
        
        void cheRegistered_CheckedChanged(object sender, EventArgs e)
        {
            tbRegisteredMain.Enabled = cheRegistered.Checked;
            tbRegisteredAdditional.Enabled = cheRegistered.Checked;
        }
        
        /// <summary>
        /// cheExpress is the only small-parcel method the user can toggle. Clearing the text on
        /// uncheck is what drops the Express keys from the saved set.
        /// </summary>
        void cheExpress_CheckedChanged(object sender, EventArgs e)
        {
            tbExpressMain.Enabled = cheExpress.Checked;
            tbExpressAdditional.Enabled = cheExpress.Checked;
            if (!cheExpress.Checked)
            {
                tbExpressMain.Text = string.Empty;
                tbExpressAdditional.Text = string.Empty;
            }
        }
        
        /// <summary>
        /// Eco, Usual and Comfort are ticked and unticked by cheSmallParcel_CheckedChanged as the
        /// big-parcel group changes. Their text is cleared by cheBigParcel_CheckedChanged, not
        /// here.
        /// </summary>
        void cheEco_CheckedChanged(object sender, EventArgs e)
        {
            tbEcoMain.Enabled = cheEco.Checked;
            tbEcoAdditional.Enabled = cheEco.Checked;
        }
        
        void cheUsual_CheckedChanged(object sender, EventArgs e)
        {
            tbUsualMain.Enabled = cheUsual.Checked;
            tbUsualAdditional.Enabled = cheUsual.Checked;
        }
        
        void cheComfort_CheckedChanged(object sender, EventArgs e)
        {
            tbComfortMain.Enabled = cheComfort.Checked;
            tbComfortAdditional.Enabled = cheComfort.Checked;
        }

        /// <summary>
        /// For the three relay methods, both fields stay disabled whatever the box state. Their
        /// text therefore comes only from EnableShippingClasses.
        /// </summary>
        void cheMondialRelay_CheckedChanged(object sender, EventArgs e)
        {
            tbMondialRelayMain.Enabled = false;
            tbMondialRelayAdditional.Enabled = false;
        }

        void cheRelaisColis_CheckedChanged(object sender, EventArgs e)
        {
            tbRelaisColisMain.Enabled = false;
            tbRelaisColisAdditional.Enabled = false;
        }

        void cheSoColissimo_CheckedChanged(object sender, EventArgs e)
        {
            tbSoColissimoMain.Enabled = false;
            tbSoColissimoAdditional.Enabled = false;
        }

        void cheSmallParcel_CheckedChanged(object sender, EventArgs e)
        {
            // Texts are cleared before the method boxes are unticked, so leaving small parcel
            // removes Standard, Registered, Tracked and Express from what OK saves.
            if (!cheSmallParcel.Checked)
            {
                tbStandardMain.Text = string.Empty;
                tbStandardAdditional.Text = string.Empty;
                tbRegisteredMain.Text = string.Empty;
                tbRegisteredAdditional.Text = string.Empty;
                tbTrackedMain.Text = string.Empty;
                tbTrackedAdditional.Text = string.Empty;
                tbExpressMain.Text = string.Empty;
                tbExpressAdditional.Text = string.Empty;
            }
            cheStandard.Checked = cheSmallParcel.Checked;
            cheRegistered.Checked = cheSmallParcel.Checked;
            cheTracked.Checked = cheSmallParcel.Checked;
            tbStandardMain.Enabled = cheSmallParcel.Checked;
            tbStandardAdditional.Enabled = cheSmallParcel.Checked;
            tbRegisteredMain.Enabled = cheSmallParcel.Checked;
            tbRegisteredAdditional.Enabled = cheSmallParcel.Checked;
            tbTrackedMain.Enabled = cheSmallParcel.Checked;
            tbTrackedAdditional.Enabled = cheSmallParcel.Checked;
            // Express is unticked only when the group is left. Entering the group just enables
            // cheExpress and does not tick it.
            if (!cheSmallParcel.Checked)
            {
                cheExpress.Checked = cheSmallParcel.Checked;
                tbExpressMain.Enabled = cheSmallParcel.Checked;
                tbExpressAdditional.Enabled = cheSmallParcel.Checked;
            }
            cheExpress.Enabled = cheSmallParcel.Checked;
            // Setting cheBigParcel fires its handler, which sets cheSmallParcel back to the value
            // it already holds. Because the events are raised on changes, this exchange stops
            // there.
            cheBigParcel.Checked = !cheSmallParcel.Checked;
            cheEco.Checked = !cheSmallParcel.Checked;
            cheComfort.Checked = !cheSmallParcel.Checked;
            cheUsual.Checked = !cheSmallParcel.Checked;
            tbEcoMain.Enabled = !cheSmallParcel.Checked;
            tbEcoAdditional.Enabled = !cheSmallParcel.Checked;
            tbComfortMain.Enabled = !cheSmallParcel.Checked;
            tbComfortAdditional.Enabled = !cheSmallParcel.Checked;
            tbUsualMain.Enabled = !cheSmallParcel.Checked;
            tbUsualAdditional.Enabled = !cheSmallParcel.Checked;
        }

        /// <summary>
        /// Applies a cost dictionary key by key, writing each value with "0.00" in the current
        /// culture (4.9 becomes "4.90", or "4,90" in a comma-decimal culture). Unknown keys are
        /// ignored. Because each key ticks its parcel group, mixing groups clears earlier values.
        /// Example: StandardMain=4.9 then EcoMain=19 first fills tbStandardMain, then ticks big
        /// parcel, which unticks small parcel and clears the Standard text, leaving only Eco shown.
        /// </summary>
        void EnableShippingClasses(Dictionary<string, double> versandkostenDic)
        {
            foreach (KeyValuePair<string, double> kvp in versandkostenDic)
            {
                switch (kvp.Key)
                {
                    // Small-parcel keys. Ticking cheSmallParcel comes before the text assignment,
                    // so a group switch clears other fields but never the value being written.
                    case "StandardMain":
                        cheSmallParcel.Checked = true;
                        cheStandard.Checked = true;
                        tbStandardMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "StandardAdditional":
                        cheSmallParcel.Checked = true;
                        cheStandard.Checked = true;
                        tbStandardAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    case "TrackedMain":
                        cheSmallParcel.Checked = true;
                        cheTracked.Checked = true;
                        tbTrackedMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "TrackedAdditional":
                        cheSmallParcel.Checked = true;
                        cheTracked.Checked = true;
                        tbTrackedAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    case "RegisteredMain":
                        cheSmallParcel.Checked = true;
                        cheRegistered.Checked = true;
                        tbRegisteredMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "RegisteredAdditional":
                        cheSmallParcel.Checked = true;
                        cheRegistered.Checked = true;
                        tbRegisteredAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    case "ExpressMain":
                        cheSmallParcel.Checked = true;
                        cheExpress.Checked = true;
                        tbExpressMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "ExpressAdditional":
                        cheSmallParcel.Checked = true;
                        cheExpress.Checked = true;
                        tbExpressAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    // Big-parcel keys. Ticking cheBigParcel unticks cheSmallParcel, whose handler
                    // clears all small-parcel texts.
                    case "EcoMain":
                        cheBigParcel.Checked = true;
                        cheEco.Checked = true;
                        tbEcoMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "EcoAdditional":
                        cheBigParcel.Checked = true;
                        cheEco.Checked = true;
                        tbEcoAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    case "UsualMain":
                        cheBigParcel.Checked = true;
                        cheUsual.Checked = true;
                        tbUsualMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "UsualAdditional":
                        cheBigParcel.Checked = true;
                        cheUsual.Checked = true;
                        tbUsualAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    case "ComfortMain":
                        cheBigParcel.Checked = true;
                        cheComfort.Checked = true;
                        tbComfortMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "ComfortAdditional":
                        cheBigParcel.Checked = true;
                        cheComfort.Checked = true;
                        tbComfortAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    // Relay keys touch neither parcel group, so they never clear or switch other
                    // fields.
                    case "MondialRelayMain":
                        cheMondialRelay.Checked = true;
                        tbMondialRelayMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "MondialRelayAdditional":
                        cheMondialRelay.Checked = true;
                        tbMondialRelayAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    case "RelaisColisMain":
                        cheRelaisColis.Checked = true;
                        tbRelaisColisMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "RelaisColisAdditional":
                        cheRelaisColis.Checked = true;
                        tbRelaisColisAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                    case "SoColissimoMain":
                        cheSoColissimo.Checked = true;
                        tbSoColissimoMain.Text = kvp.Value.ToString("0.00");
                        break;
                    case "SoColissimoAdditional":
                        cheSoColissimo.Checked = true;
                        tbSoColissimoAdditional.Text = kvp.Value.ToString("0.00");
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the modal dialog for this shop. Nothing on this form is reread when it closes.
        /// </summary>
        void btnStandardVersandgruppen_Click(object sender, EventArgs e)
        {
            new FormStandardVersandkosten(shop, true).ShowDialog();
        }

        /// <summary>
        /// Setting cheSmallParcel here runs that whole handler first. When big parcel is unticked,
        /// the big-parcel texts are cleared afterwards.
        /// </summary>
        void cheBigParcel_CheckedChanged(object sender, EventArgs e)
        {
            cheSmallParcel.Checked = !cheBigParcel.Checked;
            if (!cheBigParcel.Checked)
            {
                tbEcoMain.Text = string.Empty;
                tbEcoAdditional.Text = string.Empty;
                tbComfortMain.Text = string.Empty;
                tbComfortAdditional.Text = string.Empty;
                tbUsualMain.Text = string.Empty;
                tbUsualAdditional.Text = string.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers. This is why the constructor's later Checked
        /// assignments already trigger them. All price fields, and all method boxes except
        /// cheExpress, start disabled. btnOk_Click finds the price fields through this.Controls, so
        /// they must stay direct children of the form to be validated. chePickUp has no handler and
        /// stays disabled.
        /// </summary>
        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormCdiscountVersandkosten));
            this.lblLieferkosten = new Label();
            this.lblZusatzkosten = new Label();
            this.tbStandardMain = new TextBox();
            this.tbStandardAdditional = new TextBox();
            this.tbTrackedAdditional = new TextBox();
            this.tbTrackedMain = new TextBox();
            this.tbRegisteredAdditional = new TextBox();
            this.tbRegisteredMain = new TextBox();
            this.tbExpressAdditional = new TextBox();
            this.tbExpressMain = new TextBox();
            this.tbEcoAdditional = new TextBox();
            this.tbEcoMain = new TextBox();
            this.tbUsualAdditional = new TextBox();
            this.tbUsualMain = new TextBox();
            this.tbComfortAdditional = new TextBox();
            this.tbComfortMain = new TextBox();
            this.tbMondialRelayAdditional = new TextBox();
            this.tbMondialRelayMain = new TextBox();
            this.tbRelaisColisAdditional = new TextBox();
            this.tbRelaisColisMain = new TextBox();
            this.tbSoColissimoAdditional = new TextBox();
            this.tbSoColissimoMain = new TextBox();
            this.lblPreiseVersandkosten = new Label();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnAcceptShippingGroup = new SimpleButton();
            this.cheStandard = new CheckEdit();
            this.cheTracked = new CheckEdit();
            this.cheRegistered = new CheckEdit();
            this.cheExpress = new CheckEdit();
            this.cheEco = new CheckEdit();
            this.cheUsual = new CheckEdit();
            this.cheComfort = new CheckEdit();
            this.cheMondialRelay = new CheckEdit();
            this.cheRelaisColis = new CheckEdit();
            this.cheSoColissimo = new CheckEdit();
            this.cbVersandklasse = new ComboBoxEdit();
            this.btnStandardVersandgruppen = new SimpleButton();
            this.cheSmallParcel = new CheckEdit();
            this.cheBigParcel = new CheckEdit();
            this.chePickUp = new CheckEdit();
            ((ISupportInitialize)(this.cheStandard.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheTracked.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheRegistered.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheExpress.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheEco.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheUsual.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheComfort.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheMondialRelay.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheRelaisColis.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheSoColissimo.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbVersandklasse.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheSmallParcel.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheBigParcel.Properties)).BeginInit();
            ((ISupportInitialize)(this.chePickUp.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLieferkosten
            // 
            this.lblLieferkosten.AutoSize = true;
            this.lblLieferkosten.Location = new Point(272, 58);
            this.lblLieferkosten.Name = "lblLieferkosten";
            this.lblLieferkosten.Size = new Size(144, 13);
            this.lblLieferkosten.TabIndex = 2;
            this.lblLieferkosten.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblZusatzkosten
            // 
            this.lblZusatzkosten.AutoSize = true;
            this.lblZusatzkosten.Location = new Point(463, 58);
            this.lblZusatzkosten.Name = "lblZusatzkosten";
            this.lblZusatzkosten.Size = new Size(144, 13);
            this.lblZusatzkosten.TabIndex = 4;
            this.lblZusatzkosten.Text = "!! MISSING TRANSLATION !!";
            // 
            // tbStandardMain
            // 
            this.tbStandardMain.Enabled = false;
            this.tbStandardMain.Location = new Point(279, 83);
            this.tbStandardMain.Name = "tbStandardMain";
            this.tbStandardMain.Size = new Size(141, 21);
            this.tbStandardMain.TabIndex = 6;
            // 
            // tbStandardAdditional
            // 
            this.tbStandardAdditional.Enabled = false;
            this.tbStandardAdditional.Location = new Point(498, 83);
            this.tbStandardAdditional.Name = "tbStandardAdditional";
            this.tbStandardAdditional.Size = new Size(141, 21);
            this.tbStandardAdditional.TabIndex = 8;
            // 
            // tbTrackedAdditional
            // 
            this.tbTrackedAdditional.Enabled = false;
            this.tbTrackedAdditional.Location = new Point(498, 110);
            this.tbTrackedAdditional.Name = "tbTrackedAdditional";
            this.tbTrackedAdditional.Size = new Size(141, 21);
            this.tbTrackedAdditional.TabIndex = 13;
            // 
            // tbTrackedMain
            // 
            this.tbTrackedMain.Enabled = false;
            this.tbTrackedMain.Location = new Point(279, 112);
            this.tbTrackedMain.Name = "tbTrackedMain";
            this.tbTrackedMain.Size = new Size(141, 21);
            this.tbTrackedMain.TabIndex = 11;
            // 
            // tbRegisteredAdditional
            // 
            this.tbRegisteredAdditional.Enabled = false;
            this.tbRegisteredAdditional.Location = new Point(498, 137);
            this.tbRegisteredAdditional.Name = "tbRegisteredAdditional";
            this.tbRegisteredAdditional.Size = new Size(141, 21);
            this.tbRegisteredAdditional.TabIndex = 18;
            // 
            // tbRegisteredMain
            // 
            this.tbRegisteredMain.Enabled = false;
            this.tbRegisteredMain.Location = new Point(279, 138);
            this.tbRegisteredMain.Name = "tbRegisteredMain";
            this.tbRegisteredMain.Size = new Size(141, 21);
            this.tbRegisteredMain.TabIndex = 16;
            // 
            // tbExpressAdditional
            // 
            this.tbExpressAdditional.Enabled = false;
            this.tbExpressAdditional.Location = new Point(498, 164);
            this.tbExpressAdditional.Name = "tbExpressAdditional";
            this.tbExpressAdditional.Size = new Size(141, 21);
            this.tbExpressAdditional.TabIndex = 23;
            // 
            // tbExpressMain
            // 
            this.tbExpressMain.Enabled = false;
            this.tbExpressMain.Location = new Point(279, 165);
            this.tbExpressMain.Name = "tbExpressMain";
            this.tbExpressMain.Size = new Size(141, 21);
            this.tbExpressMain.TabIndex = 21;
            // 
            // tbEcoAdditional
            // 
            this.tbEcoAdditional.Enabled = false;
            this.tbEcoAdditional.Location = new Point(498, 218);
            this.tbEcoAdditional.Name = "tbEcoAdditional";
            this.tbEcoAdditional.Size = new Size(141, 21);
            this.tbEcoAdditional.TabIndex = 33;
            // 
            // tbEcoMain
            // 
            this.tbEcoMain.Enabled = false;
            this.tbEcoMain.Location = new Point(279, 218);
            this.tbEcoMain.Name = "tbEcoMain";
            this.tbEcoMain.Size = new Size(141, 21);
            this.tbEcoMain.TabIndex = 31;
            // 
            // tbUsualAdditional
            // 
            this.tbUsualAdditional.Enabled = false;
            this.tbUsualAdditional.Location = new Point(498, 244);
            this.tbUsualAdditional.Name = "tbUsualAdditional";
            this.tbUsualAdditional.Size = new Size(141, 21);
            this.tbUsualAdditional.TabIndex = 38;
            // 
            // tbUsualMain
            // 
            this.tbUsualMain.Enabled = false;
            this.tbUsualMain.Location = new Point(279, 244);
            this.tbUsualMain.Name = "tbUsualMain";
            this.tbUsualMain.Size = new Size(141, 21);
            this.tbUsualMain.TabIndex = 36;
            // 
            // tbComfortAdditional
            // 
            this.tbComfortAdditional.Enabled = false;
            this.tbComfortAdditional.Location = new Point(498, 271);
            this.tbComfortAdditional.Name = "tbComfortAdditional";
            this.tbComfortAdditional.Size = new Size(141, 21);
            this.tbComfortAdditional.TabIndex = 43;
            // 
            // tbComfortMain
            // 
            this.tbComfortMain.Enabled = false;
            this.tbComfortMain.Location = new Point(279, 270);
            this.tbComfortMain.Name = "tbComfortMain";
            this.tbComfortMain.Size = new Size(141, 21);
            this.tbComfortMain.TabIndex = 41;
            // 
            // tbMondialRelayAdditional
            // 
            this.tbMondialRelayAdditional.Enabled = false;
            this.tbMondialRelayAdditional.Location = new Point(498, 323);
            this.tbMondialRelayAdditional.Name = "tbMondialRelayAdditional";
            this.tbMondialRelayAdditional.Size = new Size(141, 21);
            this.tbMondialRelayAdditional.TabIndex = 53;
            // 
            // tbMondialRelayMain
            // 
            this.tbMondialRelayMain.Enabled = false;
            this.tbMondialRelayMain.Location = new Point(279, 323);
            this.tbMondialRelayMain.Name = "tbMondialRelayMain";
            this.tbMondialRelayMain.Size = new Size(141, 21);
            this.tbMondialRelayMain.TabIndex = 51;
            // 
            // tbRelaisColisAdditional
            // 
            this.tbRelaisColisAdditional.Enabled = false;
            this.tbRelaisColisAdditional.Location = new Point(498, 350);
            this.tbRelaisColisAdditional.Name = "tbRelaisColisAdditional";
            this.tbRelaisColisAdditional.Size = new Size(141, 21);
            this.tbRelaisColisAdditional.TabIndex = 58;
            // 
            // tbRelaisColisMain
            // 
            this.tbRelaisColisMain.Enabled = false;
            this.tbRelaisColisMain.Location = new Point(279, 350);
            this.tbRelaisColisMain.Name = "tbRelaisColisMain";
            this.tbRelaisColisMain.Size = new Size(141, 21);
            this.tbRelaisColisMain.TabIndex = 56;
            // 
            // tbSoColissimoAdditional
            // 
            this.tbSoColissimoAdditional.Enabled = false;
            this.tbSoColissimoAdditional.Location = new Point(498, 377);
            this.tbSoColissimoAdditional.Name = "tbSoColissimoAdditional";
            this.tbSoColissimoAdditional.Size = new Size(141, 21);
            this.tbSoColissimoAdditional.TabIndex = 63;
            // 
            // tbSoColissimoMain
            // 
            this.tbSoColissimoMain.Enabled = false;
            this.tbSoColissimoMain.Location = new Point(279, 377);
            this.tbSoColissimoMain.Name = "tbSoColissimoMain";
            this.tbSoColissimoMain.Size = new Size(141, 21);
            this.tbSoColissimoMain.TabIndex = 61;
            // 
            // lblPreiseVersandkosten
            // 
            this.lblPreiseVersandkosten.AutoSize = true;
            this.lblPreiseVersandkosten.Location = new Point(455, 18);
            this.lblPreiseVersandkosten.Name = "lblPreiseVersandkosten";
            this.lblPreiseVersandkosten.Size = new Size(144, 13);
            this.lblPreiseVersandkosten.TabIndex = 130;
            this.lblPreiseVersandkosten.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(564, 441);
            this.btnOk.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(74, 23);
            this.btnOk.TabIndex = 133;
            this.btnOk.Text = "!! MISSING TRANSLATION !!";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(647, 441);
            this.btnCancel.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(74, 23);
            this.btnCancel.TabIndex = 134;
            this.btnCancel.Text = "!! MISSING TRANSLATION !!";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnAcceptShippingGroup
            // 
            this.btnAcceptShippingGroup.Location = new Point(648, 13);
            this.btnAcceptShippingGroup.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnAcceptShippingGroup.Name = "btnAcceptShippingGroup";
            this.btnAcceptShippingGroup.Size = new Size(74, 23);
            this.btnAcceptShippingGroup.TabIndex = 135;
            this.btnAcceptShippingGroup.Text = "!! MISSING TRANSLATION !!";
            this.btnAcceptShippingGroup.Click += new EventHandler(this.btnAcceptShippingGroup_Click);
            // 
            // cheStandard
            // 
            this.cheStandard.Enabled = false;
            this.cheStandard.Location = new Point(14, 84);
            this.cheStandard.Name = "cheStandard";
            this.cheStandard.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheStandard.Size = new Size(200, 19);
            this.cheStandard.TabIndex = 136;
            this.cheStandard.CheckedChanged += new EventHandler(this.cheStandard_CheckedChanged);
            // 
            // cheTracked
            // 
            this.cheTracked.Enabled = false;
            this.cheTracked.Location = new Point(14, 110);
            this.cheTracked.Name = "cheTracked";
            this.cheTracked.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheTracked.Size = new Size(200, 19);
            this.cheTracked.TabIndex = 137;
            this.cheTracked.CheckedChanged += new EventHandler(this.cheTracked_CheckedChanged);
            // 
            // cheRegistered
            // 
            this.cheRegistered.Enabled = false;
            this.cheRegistered.Location = new Point(14, 136);
            this.cheRegistered.Name = "cheRegistered";
            this.cheRegistered.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheRegistered.Size = new Size(200, 19);
            this.cheRegistered.TabIndex = 138;
            this.cheRegistered.CheckedChanged += new EventHandler(this.cheRegistered_CheckedChanged);
            // 
            // cheExpress
            // 
            this.cheExpress.Location = new Point(14, 162);
            this.cheExpress.Name = "cheExpress";
            this.cheExpress.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheExpress.Size = new Size(200, 19);
            this.cheExpress.TabIndex = 139;
            this.cheExpress.CheckedChanged += new EventHandler(this.cheExpress_CheckedChanged);
            // 
            // cheEco
            // 
            this.cheEco.Enabled = false;
            this.cheEco.Location = new Point(14, 216);
            this.cheEco.Name = "cheEco";
            this.cheEco.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheEco.Size = new Size(200, 19);
            this.cheEco.TabIndex = 141;
            this.cheEco.CheckedChanged += new EventHandler(this.cheEco_CheckedChanged);
            // 
            // cheUsual
            // 
            this.cheUsual.Enabled = false;
            this.cheUsual.Location = new Point(14, 242);
            this.cheUsual.Name = "cheUsual";
            this.cheUsual.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheUsual.Size = new Size(200, 19);
            this.cheUsual.TabIndex = 142;
            this.cheUsual.CheckedChanged += new EventHandler(this.cheUsual_CheckedChanged);
            // 
            // cheComfort
            // 
            this.cheComfort.Enabled = false;
            this.cheComfort.Location = new Point(14, 268);
            this.cheComfort.Name = "cheComfort";
            this.cheComfort.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheComfort.Size = new Size(200, 19);
            this.cheComfort.TabIndex = 143;
            this.cheComfort.CheckedChanged += new EventHandler(this.cheComfort_CheckedChanged);
            // 
            // cheMondialRelay
            // 
            this.cheMondialRelay.Enabled = false;
            this.cheMondialRelay.Location = new Point(14, 321);
            this.cheMondialRelay.Name = "cheMondialRelay";
            this.cheMondialRelay.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheMondialRelay.Size = new Size(200, 19);
            this.cheMondialRelay.TabIndex = 145;
            this.cheMondialRelay.CheckedChanged += new EventHandler(this.cheMondialRelay_CheckedChanged);
            // 
            // cheRelaisColis
            // 
            this.cheRelaisColis.Enabled = false;
            this.cheRelaisColis.Location = new Point(14, 346);
            this.cheRelaisColis.Name = "cheRelaisColis";
            this.cheRelaisColis.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheRelaisColis.Size = new Size(200, 19);
            this.cheRelaisColis.TabIndex = 146;
            this.cheRelaisColis.CheckedChanged += new EventHandler(this.cheRelaisColis_CheckedChanged);
            // 
            // cheSoColissimo
            // 
            this.cheSoColissimo.Enabled = false;
            this.cheSoColissimo.Location = new Point(14, 373);
            this.cheSoColissimo.Name = "cheSoColissimo";
            this.cheSoColissimo.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheSoColissimo.Size = new Size(200, 19);
            this.cheSoColissimo.TabIndex = 147;
            this.cheSoColissimo.CheckedChanged += new EventHandler(this.cheSoColissimo_CheckedChanged);
            // 
            // cbVersandklasse
            // 
            this.cbVersandklasse.EditValue = "1";
            this.cbVersandklasse.Location = new Point(605, 15);
            this.cbVersandklasse.Name = "cbVersandklasse";
            this.cbVersandklasse.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cbVersandklasse.Properties.DropDownRows = 5;
            this.cbVersandklasse.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cbVersandklasse.Size = new Size(34, 20);
            this.cbVersandklasse.TabIndex = 154;
            // 
            // btnStandardVersandgruppen
            // 
            this.btnStandardVersandgruppen.Location = new Point(17, 14);
            this.btnStandardVersandgruppen.Name = "btnStandardVersandgruppen";
            this.btnStandardVersandgruppen.Size = new Size(198, 23);
            this.btnStandardVersandgruppen.TabIndex = 155;
            this.btnStandardVersandgruppen.Text = "!! MISSING TRANSLATION !!";
            this.btnStandardVersandgruppen.Click += new EventHandler(this.btnStandardVersandgruppen_Click);
            // 
            // cheSmallParcel
            // 
            this.cheSmallParcel.Location = new Point(12, 55);
            this.cheSmallParcel.Name = "cheSmallParcel";
            this.cheSmallParcel.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheSmallParcel.Size = new Size(200, 19);
            this.cheSmallParcel.TabIndex = 159;
            this.cheSmallParcel.CheckedChanged += new EventHandler(this.cheSmallParcel_CheckedChanged);
            // 
            // cheBigParcel
            // 
            this.cheBigParcel.Location = new Point(12, 191);
            this.cheBigParcel.Name = "cheBigParcel";
            this.cheBigParcel.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheBigParcel.Size = new Size(200, 19);
            this.cheBigParcel.TabIndex = 160;
            this.cheBigParcel.CheckedChanged += new EventHandler(this.cheBigParcel_CheckedChanged);
            // 
            // chePickUp
            // 
            this.chePickUp.Enabled = false;
            this.chePickUp.Location = new Point(12, 296);
            this.chePickUp.Name = "chePickUp";
            this.chePickUp.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.chePickUp.Size = new Size(200, 19);
            this.chePickUp.TabIndex = 161;
            // 
            // FormCdiscountVersandkosten
            // 
            this.Appearance.BackColor = SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(733, 476);
            this.Controls.Add(this.chePickUp);
            this.Controls.Add(this.cheBigParcel);
            this.Controls.Add(this.cheSmallParcel);
            this.Controls.Add(this.btnStandardVersandgruppen);
            this.Controls.Add(this.cbVersandklasse);
            this.Controls.Add(this.cheSoColissimo);
            this.Controls.Add(this.cheRelaisColis);
            this.Controls.Add(this.cheMondialRelay);
            this.Controls.Add(this.cheComfort);
            this.Controls.Add(this.cheUsual);
            this.Controls.Add(this.cheEco);
            this.Controls.Add(this.cheExpress);
            this.Controls.Add(this.cheRegistered);
            this.Controls.Add(this.cheTracked);
            this.Controls.Add(this.cheStandard);
            this.Controls.Add(this.btnAcceptShippingGroup);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblPreiseVersandkosten);
            this.Controls.Add(this.tbSoColissimoAdditional);
            this.Controls.Add(this.tbSoColissimoMain);
            this.Controls.Add(this.tbRelaisColisAdditional);
            this.Controls.Add(this.tbRelaisColisMain);
            this.Controls.Add(this.tbMondialRelayAdditional);
            this.Controls.Add(this.tbMondialRelayMain);
            this.Controls.Add(this.tbComfortAdditional);
            this.Controls.Add(this.tbComfortMain);
            this.Controls.Add(this.tbUsualAdditional);
            this.Controls.Add(this.tbUsualMain);
            this.Controls.Add(this.tbEcoAdditional);
            this.Controls.Add(this.tbEcoMain);
            this.Controls.Add(this.tbExpressAdditional);
            this.Controls.Add(this.tbExpressMain);
            this.Controls.Add(this.tbRegisteredAdditional);
            this.Controls.Add(this.tbRegisteredMain);
            this.Controls.Add(this.tbTrackedAdditional);
            this.Controls.Add(this.tbTrackedMain);
            this.Controls.Add(this.tbStandardAdditional);
            this.Controls.Add(this.tbStandardMain);
            this.Controls.Add(this.lblZusatzkosten);
            this.Controls.Add(this.lblLieferkosten);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
            this.Name = "FormCdiscountVersandkosten";
            this.Text = "!! MISSING TRANSLATION !!";
            ((ISupportInitialize)(this.cheStandard.Properties)).EndInit();
            ((ISupportInitialize)(this.cheTracked.Properties)).EndInit();
            ((ISupportInitialize)(this.cheRegistered.Properties)).EndInit();
            ((ISupportInitialize)(this.cheExpress.Properties)).EndInit();
            ((ISupportInitialize)(this.cheEco.Properties)).EndInit();
            ((ISupportInitialize)(this.cheUsual.Properties)).EndInit();
            ((ISupportInitialize)(this.cheComfort.Properties)).EndInit();
            ((ISupportInitialize)(this.cheMondialRelay.Properties)).EndInit();
            ((ISupportInitialize)(this.cheRelaisColis.Properties)).EndInit();
            ((ISupportInitialize)(this.cheSoColissimo.Properties)).EndInit();
            ((ISupportInitialize)(this.cbVersandklasse.Properties)).EndInit();
            ((ISupportInitialize)(this.cheSmallParcel.Properties)).EndInit();
            ((ISupportInitialize)(this.cheBigParcel.Properties)).EndInit();
            ((ISupportInitialize)(this.chePickUp.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
