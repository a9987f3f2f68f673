/*
 * Sets up to five tiers for each delivery region (Germany, Austria, Switzerland, Europe, world,
 * and marketplace fulfillment where supported). Each tier pairs an upper weight or cost limit with
 * a shipping method, and the tiers are stored in the shop's settings. The constructor builds and
 * localizes the controls, then calls LoadSettings. LoadSettings reads the shop's shipping methods
 * into _versandartDic (id to name, with 0 meaning "keine"), fills every combo box from it, then
 * selects the stored ids and writes the stored limits. SafeSettings runs from the save button and
 * reverses that path: it maps each selected name back to its id through the same dictionary,
 * derives the limits and saves the shop. txeGewicht_Validating keeps each limit above the previous
 * tier and below the next one, finding those boxes through the trailing digit of the control name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Forms
{
    public partial class FormFallbackVersandart : FormPopupTemplate
    {
        #region constructor

        /// <summary>
        /// The shop may be null; LoadSettings then returns at once, the combo boxes stay empty and
        /// the limit boxes keep the designer's sample values.
        /// </summary>
        public FormFallbackVersandart(Shop shop)
        {
            // Stored before anything else because LoadSettings, SafeSettings and the validation
            // handler all read it.
            this._shop = shop;
            try
            {
                this.InitializeComponent();

                this.InitializeLanguage();
            }
            catch (Exception ex)
            {
                // A failure while building or localizing the form is logged, reported and ends the
                // application. Application.Exit returns to the caller, so the statements after the
                // catch still run.
                Log.Warning(ex);
                Draderel.Common.Utils.ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")), false);

                Application.Exit();
            }

            // The fulfillment group starts hidden and disabled; LoadSettings shows it only when
            // the shop's marketplace connector reports FulfillmentByMarketplace support.
            this.grpFulfillment.Enabled = false;
            this.grpFulfillment.Visible = false;

            this.LoadSettings();
        }

        

        /// <summary>
        /// Replaces the designer's German captions with texts from LanguageModel. The weight
        /// headers set here are overwritten with fixed German texts once LoadSettings checks a
        /// radio button, because the CheckedChanged handlers call SetLableText.
        /// </summary>
        private void InitializeLanguage()
        {
            this.grpDeutschland.Text = LanguageModel.GetText("txtDeliveryLand") + ": " + LanguageModel.GetText("txtGermany");
            this.lblShippingMethod1.Text = LanguageModel.GetText("txtShippingMethod");
            this.lblWeight1.Text = LanguageModel.GetText("txtWeightUpTo");

            this.grpÖsterreich.Text = LanguageModel.GetText("txtDeliveryLand") + ": " + LanguageModel.GetText("txtAustria");
            this.lblShippingMethod2.Text = LanguageModel.GetText("txtShippingMethod");
            this.lblWeight2.Text = LanguageModel.GetText("txtWeightUpTo");

            this.grpSchweiz.Text = LanguageModel.GetText("txtDeliveryLand") + ": " + LanguageModel.GetText("txtSwiss");
            this.lblShippingMethod3.Text = LanguageModel.GetText("txtShippingMethod");
            this.lblWeight3.Text = LanguageModel.GetText("txtWeightUpTo");

            this.grpEuropa.Text = LanguageModel.GetText("txtDeliveryLand") + ": " + LanguageModel.GetText("txtEurope");
            this.lblShippingMethod4.Text = LanguageModel.GetText("txtShippingMethod");
            this.lblWeight4.Text = LanguageModel.GetText("txtWeightUpTo");

            this.grpWelt.Text = LanguageModel.GetText("txtDeliveryLand") + ": " + LanguageModel.GetText("txtWorld");
            this.lblShippingMethod5.Text = LanguageModel.GetText("txtShippingMethod");
            this.lblWeight5.Text = LanguageModel.GetText("txtWeightUpTo");

            // The fulfillment group keeps its designer caption; only its column headers are
            // localized.
            this.lblShippingMethod6.Text = LanguageModel.GetText("txtShippingMethod");
            this.lblWeight6.Text = LanguageModel.GetText("txtWeightUpTo");

            this.btnSafe.Text = LanguageModel.GetText("txtSave");
            this.btnCancel.Text = LanguageModel.GetText("txtCancel");
            this.Text = "Versandart";
        }
        #endregion
        #region Variable

        private readonly Shop _shop;
        /// <summary>
        /// Display name of the id 0 entry, which marks a tier as having no shipping method.
        /// </summary>
        private const string CsKeine = "keine";
        /// <summary>
        /// Written into the limit box of a region's only used tier before saving, so that one
        /// method covers every order up to this limit.
        /// </summary>
        private const string Cs999 = "999,99";
        private bool _supportsFulfillment = false;
        /// <summary>
        /// Custom format with at most three decimals and no forced digits. Under a comma-decimal
        /// culture 0.75 shows as ",75", 9999 as "9999", and 0 as an empty string.
        /// </summary>
        private const string Cs3NachkommastellenFormat = "##.###";
        /// <summary>
        /// Two-way map between shipping method id and name. LoadSettings fills it, SetSelected
        /// reads it from id to name, and GetSelected from name to id, so GetSelected only finds
        /// names that were added here.
        /// </summary>
        private readonly BiDictionary<long, string> _versandartDic = new BiDictionary<long, string>();

        #endregion

        #region private Method
        /// <summary>
        /// Replaces the item list of every given combo box with the same items; with null or no
        /// items each list is only cleared, leaving nothing to select.
        /// </summary>
        private static void Setup(object[] itemsToAdd, params ComboBoxEdit[] controls)
        {
            if (itemsToAdd == null || itemsToAdd.Length == 0)
            {
                foreach (ComboBoxEdit control in controls)
                {
                    control.Properties.Items.Clear();
                }
                return;
            }

            foreach (ComboBoxEdit control in controls)
            {
                control.Properties.Items.Clear();
                control.Properties.Items.AddRange(itemsToAdd);
            }
        }

        /// <summary>
        /// Selects the name stored for a method id. When the id is not in _versandartDic, for
        /// example a method that no longer passes the filter in LoadSettings, a default is picked
        /// from the tier number, which is the trailing digit of the control name.
        /// </summary>
        private void SetSelected(ComboBoxEdit control, long lValue)
        {
            if (_versandartDic.TryGetByFirst(lValue, out var tempValue))
            {
                control.SelectedItem = tempValue;
            }
            else
            {
                string name = control.Name;
                char charLfs = name[name.Length - 1];
                if (!char.IsDigit(charLfs)) return;
                // Subtracting 48, the character code of '0', turns the digit into its value: for
                // cbxDe3 the character '3' (51) gives 3.
                int index = charLfs - 48;
                if (index < 1 || index > 5) return;

                // Tier 1 falls back to the first dictionary entry whose name is not "keine", so
                // the lowest tier gets a real shipping method rather than none.
                if (index == 1)
                {
                    tempValue = _versandartDic.FirstOrDefault(x => x.Second != CsKeine).Second;
                    control.SelectedItem = tempValue;
                }
                else if (_versandartDic.TryGetByFirst(0, out tempValue))
                {
                    // Tiers 2 to 5 fall back to "keine", which LoadSettings always adds under id
                    // 0. Example: cbxAu4 holds id 42, which is no longer loaded, so '4' gives tier
                    // 4 and "keine" is selected.
                    control.SelectedItem = tempValue;
                }
                else
                {
                    tempValue = _versandartDic.FirstOrDefault(x => x.Second != CsKeine).Second;
                    control.SelectedItem = tempValue;
                }
            }
        }

        /// <summary>
        /// Maps the selected display name back to its id; "keine" yields 0, which SafeSettings
        /// treats as an unused tier.
        /// </summary>
        private long GetSelected(ComboBoxEdit control)
        {
            return _versandartDic.GetBySecond((string)control.SelectedItem);
        }

        /// <summary>
        /// Writes a stored limit with Cs3NachkommastellenFormat in the current culture.
        /// </summary>
        private static void SetText3Nks(Control control, double xValue)
        {
            control.Text = xValue.ToString(Cs3NachkommastellenFormat);
        }

        /// <summary>
        /// Parses a limit with the current culture. Empty or unparsable text gives 0, which the
        /// validation handler replaces and SafeSettings stores unchanged.
        /// </summary>
        private static double GetDouble3Nks(Control control)
        {
            string value = control.Text;
            if (value.IsNullOrEmpty()) return 0;

            if (double.TryParse(value, out var result)) return result;

            return 0;
        }

        /// <summary>
        /// Loads the shipping method list and the stored fallback settings into the controls. Order
        /// matters: the dictionary and combo lists must be filled before SetSelected picks a name.
        /// The radio buttons are set last, so their handlers relabel all groups after everything
        /// else is in place.
        /// </summary>
        private void LoadSettings()
        {
            if (_shop == null) return;

            MarketplaceConnector connector = MarketplaceConnectors.Create(_shop.UnicornShop);
            // Showing, filling, loading and saving the fulfillment group all depend on this flag.
            _supportsFulfillment = connector.Supports(Features.FulfillmentByMarketplace);
            if (_supportsFulfillment)
            {
                this.grpFulfillment.Enabled = true;
                this.grpFulfillment.Visible = true;
            }

            // Offers only methods with Aktiv and EigeneVersandart set and MainVersandart 0,
            // keeping just their id and name.
            var shippingMethods = _shop.Wawi.GetOldOrNew<Draderel.Wawi.JTL.Table.TVersandart, Draderel.Wawi.JTL.NewTable.TVersandart, Draderel.Common.Interface.Versandart>().Where(v => v.Aktiv && v.EigeneVersandart && v.MainVersandart == 0).Select(v => new { v.WawiId, v.Name }).ToList();
            // Cleared before refilling. Id 0 is added as "keine" ahead of any Wawi method, which
            // SetSelected relies on for tiers 2 to 5.
            _versandartDic.Clear();
            _versandartDic.Add(0, CsKeine);
            foreach (var shippingMethod in shippingMethods)
            {
                // If Add throws ArgumentException, the method's name and id are shown to the user,
                // it is left out of the dictionary, and the loop continues with the rest.
                try
                {
                    _versandartDic.Add(shippingMethod.WawiId, shippingMethod.Name);
                }
                catch (ArgumentException)
                {
                    MessageBox.Show($"Der Wert {shippingMethod.Name}({shippingMethod.WawiId}) ist mehrfach vorhanden.\r\nDies deutet auf Dubletten in der Wawi hin. Bitte prüfen Sie die Versandarten in der Wawi.");
                }
            }

            // Union puts "keine" first and drops repeated names, so each combo shows "keine"
            // followed by the distinct method names in loading order.
            object[] itemsToAdd = new string[] { CsKeine }.Union(shippingMethods.Select(x => x.Name)).ToArray<object>();

            Setup(itemsToAdd, this.cbxDe1, this.cbxDe2, this.cbxDe3, this.cbxDe4, this.cbxDe5,
                this.cbxAu1, this.cbxAu2, this.cbxAu3, this.cbxAu4, this.cbxAu5,
                this.cbxCh1, this.cbxCh2, this.cbxCh3, this.cbxCh4, this.cbxCh5,
                this.cbxEu1, this.cbxEu2, this.cbxEu3, this.cbxEu4, this.cbxEu5,
                this.cbxWo1, this.cbxWo2, this.cbxWo3, this.cbxWo4, this.cbxWo5);

            // Without fulfillment support these combo boxes stay empty and are never read.
            if (_supportsFulfillment)
            {
                Setup(itemsToAdd, this.cbxFul1, this.cbxFul2, this.cbxFul3, this.cbxFul4, this.cbxFul5);
            }

            var setting = _shop.Settings;

            // Stored ids are applied region by region; ids that are not found fall back as
            // described in SetSelected.
            this.SetSelected(this.cbxDe1, setting.DefaultShippingDe1);
            this.SetSelected(this.cbxDe2, setting.DefaultShippingDe2);
            this.SetSelected(this.cbxDe3, setting.DefaultShippingDe3);
            this.SetSelected(this.cbxDe4, setting.DefaultShippingDe4);
            this.SetSelected(this.cbxDe5, setting.DefaultShippingDe5);

            this.SetSelected(this.cbxAu1, setting.DefaultShippingAu1);
            this.SetSelected(this.cbxAu2, setting.DefaultShippingAu2);
            this.SetSelected(this.cbxAu3, setting.DefaultShippingAu3);
            this.SetSelected(this.cbxAu4, setting.DefaultShippingAu4);
            this.SetSelected(this.cbxAu5, setting.DefaultShippingAu5);

            this.SetSelected(this.cbxCh1, setting.DefaultShippingCh1);
            this.SetSelected(this.cbxCh2, setting.DefaultShippingCh2);
            this.SetSelected(this.cbxCh3, setting.DefaultShippingCh3);
            this.SetSelected(this.cbxCh4, setting.DefaultShippingCh4);
            this.SetSelected(this.cbxCh5, setting.DefaultShippingCh5);

            this.SetSelected(this.cbxEu1, setting.DefaultShippingEu1);
            this.SetSelected(this.cbxEu2, setting.DefaultShippingEu2);
            this.SetSelected(this.cbxEu3, setting.DefaultShippingEu3);
            this.SetSelected(this.cbxEu4, setting.DefaultShippingEu4);
            this.SetSelected(this.cbxEu5, setting.DefaultShippingEu5);

            this.SetSelected(this.cbxWo1, setting.DefaultShippingWo1);
            this.SetSelected(this.cbxWo2, setting.DefaultShippingWo2);
            this.SetSelected(this.cbxWo3, setting.DefaultShippingWo3);
            this.SetSelected(this.cbxWo4, setting.DefaultShippingWo4);
            this.SetSelected(this.cbxWo5, setting.DefaultShippingWo5);

            if (_supportsFulfillment)
            {
                this.SetSelected(this.cbxFul1, setting.DefaultShippingFul1);
                this.SetSelected(this.cbxFul2, setting.DefaultShippingFul2);
                this.SetSelected(this.cbxFul3, setting.DefaultShippingFul3);
                this.SetSelected(this.cbxFul4, setting.DefaultShippingFul4);
                this.SetSelected(this.cbxFul5, setting.DefaultShippingFul5);
            }


            // Limits overwrite the designer samples; a stored 0 shows as an empty box because of
            // the format. Setting Text from code does not raise Validating, so stored values are
            // not rechecked here.
            SetText3Nks(this.txeGewichtDe1, setting.DefaultShippingDe1UpTo);
            SetText3Nks(this.txeGewichtDe2, setting.DefaultShippingDe2UpTo);
            SetText3Nks(this.txeGewichtDe3, setting.DefaultShippingDe3UpTo);
            SetText3Nks(this.txeGewichtDe4, setting.DefaultShippingDe4UpTo);
            SetText3Nks(this.txeGewichtDe5, setting.DefaultShippingDe5UpTo);

            SetText3Nks(this.txeGewichtAu1, setting.DefaultShippingAu1UpTo);
            SetText3Nks(this.txeGewichtAu2, setting.DefaultShippingAu2UpTo);
            SetText3Nks(this.txeGewichtAu3, setting.DefaultShippingAu3UpTo);
            SetText3Nks(this.txeGewichtAu4, setting.DefaultShippingAu4UpTo);
            SetText3Nks(this.txeGewichtAu5, setting.DefaultShippingAu5UpTo);

            SetText3Nks(this.txeGewichtCh1, setting.DefaultShippingCh1UpTo);
            SetText3Nks(this.txeGewichtCh2, setting.DefaultShippingCh2UpTo);
            SetText3Nks(this.txeGewichtCh3, setting.DefaultShippingCh3UpTo);
            SetText3Nks(this.txeGewichtCh4, setting.DefaultShippingCh4UpTo);
            SetText3Nks(this.txeGewichtCh5, setting.DefaultShippingCh5UpTo);

            SetText3Nks(this.txeGewichtEu1, setting.DefaultShippingEu1UpTo);
            SetText3Nks(this.txeGewichtEu2, setting.DefaultShippingEu2UpTo);
            SetText3Nks(this.txeGewichtEu3, setting.DefaultShippingEu3UpTo);
            SetText3Nks(this.txeGewichtEu4, setting.DefaultShippingEu4UpTo);
            SetText3Nks(this.txeGewichtEu5, setting.DefaultShippingEu5UpTo);

            SetText3Nks(this.txeGewichtWo1, setting.DefaultShippingWo1UpTo);
            SetText3Nks(this.txeGewichtWo2, setting.DefaultShippingWo2UpTo);
            SetText3Nks(this.txeGewichtWo3, setting.DefaultShippingWo3UpTo);
            SetText3Nks(this.txeGewichtWo4, setting.DefaultShippingWo4UpTo);
            SetText3Nks(this.txeGewichtWo5, setting.DefaultShippingWo5UpTo);

            if (_supportsFulfillment)
            {
                SetText3Nks(this.txeGewichtFul1, setting.DefaultShippingFul1UpTo);
                SetText3Nks(this.txeGewichtFul2, setting.DefaultShippingFul2UpTo);
                SetText3Nks(this.txeGewichtFul3, setting.DefaultShippingFul3UpTo);
                SetText3Nks(this.txeGewichtFul4, setting.DefaultShippingFul4UpTo);
                SetText3Nks(this.txeGewichtFul5, setting.DefaultShippingFul5UpTo);
            }

            // Both radio buttons start unchecked, so exactly one of these assignments changes a
            // state. That change raises the CheckedChanged handler that relabels every header and
            // unit.
            bool useKosten = setting.UseKostenInsteadOfWeightForShipping;
            this.radioGewicht.Checked = !useKosten;
            this.radioKosten.Checked = useKosten;
        }

        /// <summary>
        /// Copies the controls back into _shop.Settings and saves the shop. Each region follows the
        /// same three steps: read the selected ids, force the only used tier's limit to Cs999, then
        /// store limits only for tiers with a method.
        /// </summary>
        private void SafeSettings()
        {
            var s = _shop.Settings;

            #region Deutschland

            s.DefaultShippingDe1 = GetSelected(this.cbxDe1);
            s.DefaultShippingDe2 = GetSelected(this.cbxDe2);
            s.DefaultShippingDe3 = GetSelected(this.cbxDe3);
            s.DefaultShippingDe4 = GetSelected(this.cbxDe4);
            s.DefaultShippingDe5 = GetSelected(this.cbxDe5);
            // Counts the tiers holding a real method, that is an id above 0.
            int c = 0;
            if (s.DefaultShippingDe1 > 0) c++;
            if (s.DefaultShippingDe2 > 0) c++;
            if (s.DefaultShippingDe3 > 0) c++;
            if (s.DefaultShippingDe4 > 0) c++;
            if (s.DefaultShippingDe5 > 0) c++;
            // With a single used tier, that tier's box gets 999,99. Example: only cbxDe2 holds a
            // method, so c is 1, txeGewichtDe2 becomes "999,99", DefaultShippingDe2UpTo receives
            // the value parsed from it, and the other four limits become 0. With two or more used
            // tiers, the typed limits are kept.
            if (c == 1)
            {
                if (s.DefaultShippingDe1 > 0) this.txeGewichtDe1.Text = Cs999;
                if (s.DefaultShippingDe2 > 0) this.txeGewichtDe2.Text = Cs999;
                if (s.DefaultShippingDe3 > 0) this.txeGewichtDe3.Text = Cs999;
                if (s.DefaultShippingDe4 > 0) this.txeGewichtDe4.Text = Cs999;
                if (s.DefaultShippingDe5 > 0) this.txeGewichtDe5.Text = Cs999;
            }
            // A tier set to "keine" stores 0 as its limit, whatever its box holds.
            s.DefaultShippingDe1UpTo = s.DefaultShippingDe1 > 0 ? GetDouble3Nks(this.txeGewichtDe1) : 0;
            s.DefaultShippingDe2UpTo = s.DefaultShippingDe2 > 0 ? GetDouble3Nks(this.txeGewichtDe2) : 0;
            s.DefaultShippingDe3UpTo = s.DefaultShippingDe3 > 0 ? GetDouble3Nks(this.txeGewichtDe3) : 0;
            s.DefaultShippingDe4UpTo = s.DefaultShippingDe4 > 0 ? GetDouble3Nks(this.txeGewichtDe4) : 0;
            s.DefaultShippingDe5UpTo = s.DefaultShippingDe5 > 0 ? GetDouble3Nks(this.txeGewichtDe5) : 0;
            #endregion
            #region Österreich

            // Austria, Switzerland, Europe and world repeat the German steps with their own
            // controls and settings, reusing the counter c.
            s.DefaultShippingAu1 = GetSelected(this.cbxAu1);
            s.DefaultShippingAu2 = GetSelected(this.cbxAu2);
            s.DefaultShippingAu3 = GetSelected(this.cbxAu3);
            s.DefaultShippingAu4 = GetSelected(this.cbxAu4);
            s.DefaultShippingAu5 = GetSelected(this.cbxAu5);
            c = 0;
            if (s.DefaultShippingAu1 > 0) c++;
            if (s.DefaultShippingAu2 > 0) c++;
            if (s.DefaultShippingAu3 > 0) c++;
            if (s.DefaultShippingAu4 > 0) c++;
            if (s.DefaultShippingAu5 > 0) c++;
            if (c == 1)
            {
                if (s.DefaultShippingAu1 > 0) this.txeGewichtAu1.Text = Cs999;
                if (s.DefaultShippingAu2 > 0) this.txeGewichtAu2.Text = Cs999;
                if (s.DefaultShippingAu3 > 0) this.txeGewichtAu3.Text = Cs999;
                if (s.DefaultShippingAu4 > 0) this.txeGewichtAu4.Text = Cs999;
                if (s.DefaultShippingAu5 > 0) this.txeGewichtAu5.Text = Cs999;
            }
            s.DefaultShippingAu1UpTo = s.DefaultShippingAu1 > 0 ? GetDouble3Nks(this.txeGewichtAu1) : 0;
            s.DefaultShippingAu2UpTo = s.DefaultShippingAu2 > 0 ? GetDouble3Nks(this.txeGewichtAu2) : 0;
            s.DefaultShippingAu3UpTo = s.DefaultShippingAu3 > 0 ? GetDouble3Nks(this.txeGewichtAu3) : 0;
            s.DefaultShippingAu4UpTo = s.DefaultShippingAu4 > 0 ? GetDouble3Nks(this.txeGewichtAu4) : 0;
            s.DefaultShippingAu5UpTo = s.DefaultShippingAu5 > 0 ? GetDouble3Nks(this.txeGewichtAu5) : 0;
            #endregion
            #region Schweiz

            s.DefaultShippingCh1 = GetSelected(this.cbxCh1);
            s.DefaultShippingCh2 = GetSelected(this.cbxCh2);
            s.DefaultShippingCh3 = GetSelected(this.cbxCh3);
            s.DefaultShippingCh4 = GetSelected(this.cbxCh4);
            s.DefaultShippingCh5 = GetSelected(this.cbxCh5);
            c = 0;
            if (s.DefaultShippingCh1 > 0) c++;
            if (s.DefaultShippingCh2 > 0) c++;
            if (s.DefaultShippingCh3 > 0) c++;
            if (s.DefaultShippingCh4 > 0) c++;
            if (s.DefaultShippingCh5 > 0) c++;
            if (c == 1)
            {
                if (s.DefaultShippingCh1 > 0) this.txeGewichtCh1.Text = Cs999;
                if (s.DefaultShippingCh2 > 0) this.txeGewichtCh2.Text = Cs999;
                if (s.DefaultShippingCh3 > 0) this.txeGewichtCh3.Text = Cs999;
                if (s.DefaultShippingCh4 > 0) this.txeGewichtCh4.Text = Cs999;
                if (s.DefaultShippingCh5 > 0) this.txeGewichtCh5.Text = Cs999;
            }
            s.DefaultShippingCh1UpTo = s.DefaultShippingCh1 > 0 ? GetDouble3Nks(this.txeGewichtCh1) : 0;
            s.DefaultShippingCh2UpTo = s.DefaultShippingCh2 > 0 ? GetDouble3Nks(this.txeGewichtCh2) : 0;
            s.DefaultShippingCh3UpTo = s.DefaultShippingCh3 > 0 ? GetDouble3Nks(this.txeGewichtCh3) : 0;
            s.DefaultShippingCh4UpTo = s.DefaultShippingCh4 > 0 ? GetDouble3Nks(this.txeGewichtCh4) : 0;
            s.DefaultShippingCh5UpTo = s.DefaultShippingCh5 > 0 ? GetDouble3Nks(this.txeGewichtCh5) : 0;
            #endregion
            #region Europa

            s.DefaultShippingEu1 = GetSelected(this.cbxEu1);
            s.DefaultShippingEu2 = GetSelected(this.cbxEu2);
            s.DefaultShippingEu3 = GetSelected(this.cbxEu3);
            s.DefaultShippingEu4 = GetSelected(this.cbxEu4);
            s.DefaultShippingEu5 = GetSelected(this.cbxEu5);
            c = 0;
            if (s.DefaultShippingEu1 > 0) c++;
            if (s.DefaultShippingEu2 > 0) c++;
            if (s.DefaultShippingEu3 > 0) c++;
            if (s.DefaultShippingEu4 > 0) c++;
            if (s.DefaultShippingEu5 > 0) c++;
            if (c == 1)
            {
                if (s.DefaultShippingEu1 > 0) this.txeGewichtEu1.Text = Cs999;
                if (s.DefaultShippingEu2 > 0) this.txeGewichtEu2.Text = Cs999;
                if (s.DefaultShippingEu3 > 0) this.txeGewichtEu3.Text = Cs999;
                if (s.DefaultShippingEu4 > 0) this.txeGewichtEu4.Text = Cs999;
                if (s.DefaultShippingEu5 > 0) this.txeGewichtEu5.Text = Cs999;
            }
            s.DefaultShippingEu1UpTo = s.DefaultShippingEu1 > 0 ? GetDouble3Nks(this.txeGewichtEu1) : 0;
            s.DefaultShippingEu2UpTo = s.DefaultShippingEu2 > 0 ? GetDouble3Nks(this.txeGewichtEu2) : 0;
            s.DefaultShippingEu3UpTo = s.DefaultShippingEu3 > 0 ? GetDouble3Nks(this.txeGewichtEu3) : 0;
            s.DefaultShippingEu4UpTo = s.DefaultShippingEu4 > 0 ? GetDouble3Nks(this.txeGewichtEu4) : 0;
            s.DefaultShippingEu5UpTo = s.DefaultShippingEu5 > 0 ? GetDouble3Nks(this.txeGewichtEu5) : 0;
            #endregion
            #region Welt

            s.DefaultShippingWo1 = GetSelected(this.cbxWo1);
            s.DefaultShippingWo2 = GetSelected(this.cbxWo2);
            s.DefaultShippingWo3 = GetSelected(this.cbxWo3);
            s.DefaultShippingWo4 = GetSelected(this.cbxWo4);
            s.DefaultShippingWo5 = GetSelected(this.cbxWo5);
            c = 0;
            if (s.DefaultShippingWo1 > 0) c++;
            if (s.DefaultShippingWo2 > 0) c++;
            if (s.DefaultShippingWo3 > 0) c++;
            if (s.DefaultShippingWo4 > 0) c++;
            if (s.DefaultShippingWo5 > 0) c++;
            if (c == 1)
            {
                if (s.DefaultShippingWo1 > 0) this.txeGewichtWo1.Text = Cs999;
                if (s.DefaultShippingWo2 > 0) this.txeGewichtWo2.Text = Cs999;
                if (s.DefaultShippingWo3 > 0) this.txeGewichtWo3.Text = Cs999;
                if (s.DefaultShippingWo4 > 0) this.txeGewichtWo4.Text = Cs999;
                if (s.DefaultShippingWo5 > 0) this.txeGewichtWo5.Text = Cs999;
            }
            s.DefaultShippingWo1UpTo = s.DefaultShippingWo1 > 0 ? GetDouble3Nks(this.txeGewichtWo1) : 0;
            s.DefaultShippingWo2UpTo = s.DefaultShippingWo2 > 0 ? GetDouble3Nks(this.txeGewichtWo2) : 0;
            s.DefaultShippingWo3UpTo = s.DefaultShippingWo3 > 0 ? GetDouble3Nks(this.txeGewichtWo3) : 0;
            s.DefaultShippingWo4UpTo = s.DefaultShippingWo4 > 0 ? GetDouble3Nks(this.txeGewichtWo4) : 0;
            s.DefaultShippingWo5UpTo = s.DefaultShippingWo5 > 0 ? GetDouble3Nks(this.txeGewichtWo5) : 0;
            #endregion
            // Fulfillment values are written only with marketplace support; otherwise the stored
            // fulfillment settings are left as they were.
            if (_supportsFulfillment)
            {
                #region Fulfillment
                s.DefaultShippingFul1 = GetSelected(this.cbxFul1);
                s.DefaultShippingFul2 = GetSelected(this.cbxFul2);
                s.DefaultShippingFul3 = GetSelected(this.cbxFul3);
                s.DefaultShippingFul4 = GetSelected(this.cbxFul4);
                s.DefaultShippingFul5 = GetSelected(this.cbxFul5);
                c = 0;
                if (s.DefaultShippingFul1 > 0) c++;
                if (s.DefaultShippingFul2 > 0) c++;
                if (s.DefaultShippingFul3 > 0) c++;
                if (s.DefaultShippingFul4 > 0) c++;
                if (s.DefaultShippingFul5 > 0) c++;
                if (c == 1)
                {
                    if (s.DefaultShippingFul1 > 0) this.txeGewichtFul1.Text = Cs999;
                    if (s.DefaultShippingFul2 > 0) this.txeGewichtFul2.Text = Cs999;
                    if (s.DefaultShippingFul3 > 0) this.txeGewichtFul3.Text = Cs999;
                    if (s.DefaultShippingFul4 > 0) this.txeGewichtFul4.Text = Cs999;
                    if (s.DefaultShippingFul5 > 0) this.txeGewichtFul5.Text = Cs999;
                }
                s.DefaultShippingFul1UpTo = s.DefaultShippingFul1 > 0 ? GetDouble3Nks(this.txeGewichtFul1) : 0;
                s.DefaultShippingFul2UpTo = s.DefaultShippingFul2 > 0 ? GetDouble3Nks(this.txeGewichtFul2) : 0;
                s.DefaultShippingFul3UpTo = s.DefaultShippingFul3 > 0 ? GetDouble3Nks(this.txeGewichtFul3) : 0;
                s.DefaultShippingFul4UpTo = s.DefaultShippingFul4 > 0 ? GetDouble3Nks(this.txeGewichtFul4) : 0;
                s.DefaultShippingFul5UpTo = s.DefaultShippingFul5 > 0 ? GetDouble3Nks(this.txeGewichtFul5) : 0;
                #endregion
            }

            #region savin
            // The mode comes from radioKosten. Once saved, it also decides which messages
            // txeGewicht_Validating shows.
            s.UseKostenInsteadOfWeightForShipping = this.radioKosten.Checked;
            // Saves the whole shop, including every setting changed above, before confirming to
            // the user.
            DataModel.SaveShop(_shop);
            #endregion

            MessageBoxUnicorn.Show("Die Versandart - Einstellungen wurden gespeichert.");
        }

        #endregion

        #region Eventhandler
        /// <summary>
        /// Closes without writing anything; edits remain only in the controls.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Saves, then closes. The focused limit box runs its Validating as focus moves to the
        /// button, so that box is corrected before SafeSettings reads it.
        /// </summary>
        private void btnSafe_Click(object sender, EventArgs e)
        {
            this.SafeSettings();
            this.Close();
        }
        /// <summary>
        /// Checks a limit box when focus leaves it and corrects the text instead of cancelling;
        /// e.Cancel is never set, so focus always moves on. Only the country groups' boxes are
        /// wired to this handler in the designer; the fulfillment boxes are not.
        /// </summary>
        private void txeGewicht_Validating(object sender, CancelEventArgs e)
        {
            var control = (TextEdit)sender;
            // Dots become commas, so a value typed as 1.5 is kept as 1,5; the neighbouring boxes'
            // texts get the same replacement before they are parsed.
            control.Text = control.Text.Replace('.', ',');
            // An empty box is accepted and not compared with its neighbours.
            if (string.IsNullOrEmpty(control.Text)) return;
            double value = GetDouble3Nks(control);
            // Zero, negative or unparsable input is replaced by 0,001, the smallest value three
            // decimals allow, and the neighbour checks are skipped. The message wording follows
            // the saved cost or weight setting, not the current radio button.
            if (value <= 0)
            {
                MessageBoxUnicorn.Show(_shop.Settings.UseKostenInsteadOfWeightForShipping ? "Die Kosten müssen größer 0 sein." : "Das Gewicht muss größer 0 sein.");
                control.Text = "0,001";
                return;
            }

            // Neighbours are found by name: the trailing digit is the tier (1 to 5), and the same
            // name with that digit changed names the box above or below.
            string name = control.Name;
            char charLfs = name[name.Length - 1];
            if (!char.IsDigit(charLfs)) return;
            int index = charLfs - 48;
            if (index < 1 || index > 5) return;

            if (index > 1)
            {
                // For txeGewichtDe3 this gives "txeGewichtDe2". Find is called on the parent's
                // controls without descending, so only the same group is searched.
                string controlName = name.Substring(0, name.Length - 1) + (index - 1);
                if (control.Parent.Controls.Find(controlName, false)[0] is TextEdit registeredWeight)
                {
                    string registeredText = registeredWeight.Text;
                    if (!string.IsNullOrEmpty(registeredText))
                    {
                        registeredText = registeredText.Replace('.', ',');
                        double registeredValue = Convert.ToDouble(registeredText);
                        // A limit that is not above the previous tier's is raised just over it.
                        // Example: De2 holds 1,75 and 1,5 is typed into De3; 1.5 <= 1.75, so De3
                        // becomes 1.751, written in the current culture. An empty or zero previous
                        // box is not compared.
                        if (registeredValue > 0 && value <= registeredValue)
                        {
                            MessageBoxUnicorn.Show(_shop.Settings.UseKostenInsteadOfWeightForShipping ? $"Die Kosten müssen höher, als die vorherigen Kosten sein,\r\nalso höher als {registeredText}" : $"Das Gewicht muss größer, als das vorherige Gewicht sein,\r\nalso größer als {registeredText}");
                            control.Text = (registeredValue + 0.001).ToString(System.Globalization.CultureInfo.CurrentCulture);
                        }
                    }
                }
            }

            // Tier 5 has no next tier. This check compares the value as typed, not as corrected
            // above.
            if (index < 5)
            {
                string controlName = name.Substring(0, name.Length - 1) + (index + 1);

                if (control.Parent.Controls.Find(controlName, false)[0] is TextEdit registeredWeight)
                {
                    string registeredText = registeredWeight.Text;
                    if (!string.IsNullOrEmpty(registeredText))
                    {
                        registeredText = registeredText.Replace('.', ',');
                        double registeredValue = Convert.ToDouble(registeredText);
                        // A limit that is not below the next tier's is lowered just under it.
                        // Example: De4 holds 9,75 and 12 is typed into De3; 12 >= 9.75, so De3
                        // becomes 9.749.
                        if (registeredValue > 0 && value >= registeredValue)
                        {
                            MessageBoxUnicorn.Show(_shop.Settings.UseKostenInsteadOfWeightForShipping ? $"Die Kosten müssen geringer, als die nächsten Kosten sein,\r\nalso geringer als {registeredText}" : $"Das Gewicht muss kleiner, als das nächste Gewicht sein,\r\nalso kleiner als {registeredText}");
                            control.Text = (registeredValue - 0.001).ToString(System.Globalization.CultureInfo.CurrentCulture);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A switch raises CheckedChanged on both radio buttons, once for the one turning off and
        /// once for the one turning on. Only the handler of the button now checked relabels, so
        /// each switch relabels exactly once.
        /// </summary>
        private void radioGewicht_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.radioGewicht.Checked) return;

            SetLableText("Gewicht bis", "kg");
        }
        /// <summary>
        /// Cost mode shows "EUR" as the unit next to each limit box.
        /// </summary>
        private void radioKosten_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.radioKosten.Checked) return;

            SetLableText("Kosten bis", "EUR");
        }

        /// <summary>
        /// Writes the header text into all six groups' lblWeight labels and the unit text into each
        /// group's five unit labels. label1 to label10 belong to Germany and Austria, label13 to
        /// label17 to Switzerland, label20 to label24 to Europe, label27 to label31 to the world,
        /// and label12, 18, 19, 25 and 26 to fulfillment. A new tier or group needs its labels
        /// added here.
        /// </summary>
        private void SetLableText(string lblWeightText, string lblText)
        {
            this.lblWeight1.Text = lblWeightText;
            this.lblWeight2.Text = lblWeightText;
            this.lblWeight3.Text = lblWeightText;
            this.lblWeight4.Text = lblWeightText;
            this.lblWeight5.Text = lblWeightText;
            this.lblWeight6.Text = lblWeightText;


            this.label1.Text = lblText;
            this.label2.Text = lblText;
            this.label3.Text = lblText;
            this.label4.Text = lblText;
            this.label5.Text = lblText;
            this.label6.Text = lblText;
            this.label7.Text = lblText;
            this.label8.Text = lblText;
            this.label9.Text = lblText;
            this.label10.Text = lblText;

            this.label13.Text = lblText;
            this.label14.Text = lblText;
            this.label15.Text = lblText;
            this.label16.Text = lblText;
            this.label17.Text = lblText;

            this.label20.Text = lblText;
            this.label21.Text = lblText;
            this.label22.Text = lblText;
            this.label23.Text = lblText;
            this.label24.Text = lblText;

            this.label27.Text = lblText;
            this.label28.Text = lblText;
            this.label29.Text = lblText;
            this.label30.Text = lblText;
            this.label31.Text = lblText;

            this.label26.Text = lblText;
            this.label25.Text = lblText;
            this.label19.Text = lblText;
            this.label18.Text = lblText;
            this.label12.Text = lblText;
        }

        #endregion
    }
}
