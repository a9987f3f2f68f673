/*
 * A popup form that edits one shop's price-adaption filter: a fixed and/or percentage surcharge or
 * discount, the order in which both apply, and optional smoothing with a target ending and a
 * rounding mode. The constructor finds or creates the filter, keeps a snapshot of its options and
 * loads them into the controls. Each later control change runs PrepareSafe, which writes the
 * control state into the filter's Options, and then RefreshForm, which enables the matching groups
 * and rebuilds the description and a sample price. Saving persists the filter and reloads the
 * shop's filters. Closing compares Options with the snapshot and can offer to save first.
 */
using Draderel.Common.Exchange;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Draderel.Utils;

namespace Draderel.Forms
{
    public class FormPriceAdaption : FormPopupTemplate
    {
        private readonly Shop _shop;
        /// <summary>
        /// The filter being edited; PrepareSafe writes into its Options after each handled change,
        /// so these Options always hold the current control state.
        /// </summary>
        private readonly Filter _priceAdaptionFilter;
        /// <summary>
        /// Snapshot of the filter as loaded; btnClose_Click compares its Options with the live
        /// filter's Options to decide whether to ask about saving.
        /// </summary>
        private readonly Filter _priceAdaptionFilterOriginal = new FilterArtikel();

        /// <summary>
        /// Stays false while the constructor fills the controls, so the change events raised by
        /// setting Checked, Text and SelectedIndex there return early in PropertyChanged instead of
        /// writing half-loaded state back into the filter.
        /// </summary>
        private readonly bool _finishLoading;

        private IContainer components;
        private GroupControl grpDescription;
        private GroupControl grpType;
        private CheckEdit cheProzent;
        private CheckEdit cheFix;
        private GroupControl grpReihenfolge;
        private ComboBoxEdit cbxReihenfolge;
        private GroupControl grpFix;
        private TextBox txbFix;
        private GroupControl grpProzent;
        private Label label1;
        private TextBox txbProzent;
        private GroupControl grpGlätten;
        private CheckEdit cheGlätten;
        private GroupControl grpGlättenZiel;
        private ComboBoxEdit cbxGlättenZiel;
        private GroupControl grpRound;
        private ComboBoxEdit cbxRound;
        private SimpleButton btnSafe;
        private SimpleButton btnClose;
        private Label lblDescription;
        private Label lblNewPrice;
        private Label lblOldPrice;
        private Label lblNewPriceDesc;
        private Label lblOldPriceDesc;
        private Label lblExample;
        private Label label2;

        public FormPriceAdaption(Shop shop)
        {
            _shop = shop;

            // On a failure to build or translate the controls, the error is logged and each
            // follow-up step (message, Close) runs through DoCatched.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);

                Common.Utils.ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });

                Common.Utils.ExceptionUtils.DoCatched(Close);
            }

            // Uses the first of the shop's filters whose Type is the price-adaption option; if
            // there is none, a new filter bound to this shop's id is created.
            var filter = _shop.ArticleFilter.FirstOrDefault(x => x.Type == (byte)Filter.Option.PriceAdaption);

            if (filter == null)
            {
                filter = new FilterArtikel
                {
                    Type = (byte)Filter.Option.PriceAdaption,
                    ShopId = Convert.ToInt32(_shop.Id),
                };
            }

            _priceAdaptionFilter = filter;
            // Position is set before the snapshot is taken, so the snapshot carries 999 as well.
            _priceAdaptionFilter.Position = 999;

            _priceAdaptionFilterOriginal.IsActive = _priceAdaptionFilter.IsActive;
            _priceAdaptionFilterOriginal.Position = _priceAdaptionFilter.Position;
            _priceAdaptionFilterOriginal.ShopId = _priceAdaptionFilter.ShopId;
            _priceAdaptionFilterOriginal.Type = _priceAdaptionFilter.Type;
            // The options are copied into a new dictionary, so later writes to the live filter's
            // Options don't change the snapshot.
            _priceAdaptionFilterOriginal.Options = new Dictionary<string, object>(_priceAdaptionFilter.Options);

            var fixAdaption = GetOptionsValue(_priceAdaptionFilter, "ExtraChargeEnabled", false);
            cheFix.Checked = fixAdaption;

            var prozentAdaption = GetOptionsValue(_priceAdaptionFilter, "ExtraPercentageEnabled", false);
            cheProzent.Checked = prozentAdaption;

            if (fixAdaption)
            {
                // The stored value is converted to string with the current culture in
                // GetOptionsValue; when the key is missing the textbox keeps its current text.
                txbFix.Text = GetOptionsValue(_priceAdaptionFilter, "ExtraCharge", txbFix.Text);
            }

            if (prozentAdaption)
            {
                txbProzent.Text = GetOptionsValue(_priceAdaptionFilter, "ExtraPercentage", txbProzent.Text);
            }

            // The application order is only read when both kinds of adaption are on, and smoothing
            // only when at least one is on, matching what PrepareSafe writes.
            if (fixAdaption && prozentAdaption)
            {
                var reihenfolgeValue = GetOptionsValue(_priceAdaptionFilter, "Sequence", 0);
                cbxReihenfolge.SelectedIndex = reihenfolgeValue;
            }

            if (fixAdaption || prozentAdaption)
            {
                var smoothAdaption = GetOptionsValue(_priceAdaptionFilter, "SmoothEnabled", false);
                cheGlätten.Checked = smoothAdaption;

                if (smoothAdaption)
                {
                    var smoothValue = GetOptionsValue(_priceAdaptionFilter, "Smooth", 0);
                    // The stored indices are used directly as combo positions, so they rely on the
                    // item order set in InitializeLanguage.
                    cbxGlättenZiel.SelectedIndex = smoothValue;

                    var roundlValue = GetOptionsValue(_priceAdaptionFilter, "Round", 0);
                    cbxRound.SelectedIndex = roundlValue;
                }
            }

            _finishLoading = true;
        }

        /// <summary>
        /// Sets all captions and refills the three combo boxes. The item order is part of the
        /// stored data: cbxRound index 0, 1, 2 and cbxGlättenZiel index 0 to 5 are saved as "Round"
        /// and "Smooth" and mapped by position in RefreshForm, so reordering items changes the
        /// meaning of saved filters.
        /// </summary>
        private void InitializeLanguage()
        {
            Text = LanguageModel.GetText("txtPriceAdaption");
            btnClose.Text = LanguageModel.GetText("txtClose");
            btnSafe.Text = LanguageModel.GetText("txtSave");

            // Round
            grpRound.Text = LanguageModel.GetText("txtRound");
            cbxRound.EditValue = LanguageModel.GetText("txtCommercial");
            cbxRound.Properties.Items.Clear();
            cbxRound.Properties.Items.AddRange(
                                                LanguageModel.GetText("txtCommercial"),
                                                LanguageModel.GetText("txtRoundEverytimeUp"),
                                                LanguageModel.GetText("txtRoundEverytimeDown")
                                            );

            // Glättung - Ziel
            grpGlättenZiel.Text = LanguageModel.GetText("txtTarget");
            cbxGlättenZiel.EditValue = LanguageModel.GetText("txtX99X49Short");
            cbxGlättenZiel.Properties.Items.Clear();
            cbxGlättenZiel.Properties.Items.AddRange(
                                                        LanguageModel.GetText("txtX00Short"),
                                                        LanguageModel.GetText("txtX00X50Short"),
                                                        LanguageModel.GetText("txtX99Short"),
                                                        LanguageModel.GetText("txtX99X49Short"),
                                                        LanguageModel.GetText("txtX95Short"),
                                                        LanguageModel.GetText("txtX95X45Short")
                                                      );

            // Glättung
            grpGlätten.Text = LanguageModel.GetText("txtGlätten");
            cheGlätten.Properties.Caption = LanguageModel.GetText("txtPriceGlätten");

            // Prozent
            grpProzent.Text = LanguageModel.GetText("txtPriceAdaptionProzent");

            // Fix
            grpFix.Text = LanguageModel.GetText("txtPriceAdaptionFix");

            // Reihefolge
            grpReihenfolge.Text = LanguageModel.GetText("txtSorting");
            cbxReihenfolge.EditValue = LanguageModel.GetText("txtSortFixProzent");
            cbxReihenfolge.Properties.Items.Clear();
            cbxReihenfolge.Properties.Items.AddRange(
                                                        LanguageModel.GetText("txtSortFixProzent"),
                                                        LanguageModel.GetText("txtSortProzentFix")
                                                      );

            // Type
            grpType.Text = LanguageModel.GetText("txtTyp");
            cheProzent.Properties.Caption = LanguageModel.GetText("txtPriceAdaptionProzent");
            cheFix.Properties.Caption = LanguageModel.GetText("txtPriceAdaptionFix");

            // Description
            grpDescription.Text = LanguageModel.GetText("txtDescription");
            lblNewPriceDesc.Text = LanguageModel.GetText("txtPriceNew") + ":";
            lblOldPriceDesc.Text = LanguageModel.GetText("txtPriceOld") + ":";
            lblExample.Text = LanguageModel.GetText("txtExample") + ":";
            label2.Text = LanguageModel.GetText("txtTakeOldPriceIfNewIsLessOrEqual0");

            lblDescription.Text = LanguageModel.GetText("txtAcutalPricesArentChanged");
        }

        /// <summary>
        /// Reads an option and converts it to T with the current culture, or returns the fallback
        /// when the key is absent. For example, with a culture whose decimal separator is a comma,
        /// a stored double 2.5 read as string gives "2,5".
        /// </summary>
        private static T GetOptionsValue<T>(Filter filter, string key, T fallback = default(T)) where T : IConvertible
        {
            if (filter.Options.TryGetValue(key, out var value))
            {
                return (T) Convert.ChangeType(value, typeof(T), Thread.CurrentThread.CurrentCulture);
            }

            return fallback;
        }

        /// <summary>
        /// Stores the value boxed, with its own type (bool, int or double), so later Equals
        /// comparisons in checkForChanges see both value and type.
        /// </summary>
        private static void SetOptionsValue<T>(Filter filter, string key, T value) where T : IConvertible
        {
            filter.Options[key] = value;
        }

        /// <summary>
        /// Parses an amount text with the current culture. Text that is not a number gives 0.
        /// </summary>
        private static double ToAmount(string text)
        {
            return double.TryParse(text.WithFallback("0,00"), out var value) ? value : 0;
        }

        /// <summary>
        /// Copies the control state into the filter's Options. With neither adaption checked, the
        /// filter is deactivated and amounts and flags are cleared. Otherwise amounts are parsed
        /// with ToAmount, and Sequence, Smooth and Round are written only when they apply; when
        /// they don't, any earlier values under those keys stay in Options.
        /// </summary>
        private void PrepareSafe()
        {
            bool extraEnable = cheFix.Checked, extraPercentageEnable = cheProzent.Checked;

            if (!extraEnable && !extraPercentageEnable)
            {
                _priceAdaptionFilter.IsActive = false;

                SetOptionsValue(_priceAdaptionFilter, "ExtraChargeEnabled", false);
                SetOptionsValue(_priceAdaptionFilter, "ExtraPercentageEnabled", false);
                SetOptionsValue(_priceAdaptionFilter, "ExtraCharge", 0);
                SetOptionsValue(_priceAdaptionFilter, "ExtraPercentage", 0);
                SetOptionsValue(_priceAdaptionFilter, "SmoothEnabled", false);

                return;
            }

            _priceAdaptionFilter.IsActive = true;

            SetOptionsValue(_priceAdaptionFilter, "ExtraChargeEnabled", extraEnable);
            SetOptionsValue(_priceAdaptionFilter, "ExtraPercentageEnabled", extraPercentageEnable);
            // A disabled kind stores the int 0, an enabled one the parsed double; text that does
            // not parse also gives 0.
            SetOptionsValue(_priceAdaptionFilter, "ExtraCharge", extraEnable ? ToAmount(txbFix.Text) : 0);
            SetOptionsValue(_priceAdaptionFilter, "ExtraPercentage", extraPercentageEnable ? ToAmount(txbProzent.Text) : 0);

            if (extraEnable & extraPercentageEnable)
            {
                SetOptionsValue(_priceAdaptionFilter, "Sequence", cbxReihenfolge.SelectedIndex);
            }

            bool smooth = cheGlätten.Checked;
            SetOptionsValue(_priceAdaptionFilter, "SmoothEnabled", smooth);

            if (smooth)
            {
                SetOptionsValue(_priceAdaptionFilter, "Smooth", cbxGlättenZiel.SelectedIndex);
                SetOptionsValue(_priceAdaptionFilter, "Round", cbxRound.SelectedIndex);
            }
        }

        /// <summary>
        /// PrepareSafe runs first so the saved filter matches the controls even if no change event
        /// has run since they were last set. After saving, the shop's filter list is reloaded so it
        /// reflects the stored state.
        /// </summary>
        private void Safe()
        {
            PrepareSafe();

            DataModel.SaveFilter(_shop, _priceAdaptionFilter);

            MessageBoxUnicorn.Show(LanguageModel.GetText("txtEinstellungenGespeichert"));

            // Replaces the shop's whole ArticleFilter list with a freshly fetched one.
            _shop.ArticleFilter = new UnicornModel().GetFilter(_shop.UnicornShop);
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            Safe();

            Close();
        }

        /// <summary>
        /// Returns true as soon as a key of dic1 is missing in dic2 or has a value that is not
        /// Equal to dic2's value. Only dic1's keys are walked, so a key present only in dic2 does
        /// not count as a change; two empty dictionaries give false.
        /// </summary>
        private bool checkForChanges(Dictionary<string, object> dic1, Dictionary<string, object> dic2)
        {
            foreach (var pair in dic1)
            {
                if (!dic2.ContainsKey(pair.Key))
                {
                    return true;
                }

                if (!pair.Value.Equals(dic2[pair.Key]))
                {
                    return true;
                }
            }

            return false;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // prüfe auf Veränderungen
            if (checkForChanges(_priceAdaptionFilter.Options, _priceAdaptionFilterOriginal.Options))
            {
                // OK saves the changes; any other answer discards them, and the form closes either
                // way.
                if (MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("txtSave"),
                        LanguageModel.GetText("txtVerwerfen"), LanguageModel.GetText("txtPriceAdaptionSettings"),
                        LanguageModel.GetText("txtAskSavePriceAdaptionChangings")) == DialogResult.OK)
                {
                    Safe();
                }
            }

            Close();
        }

        /// <summary>
        /// Shared handler for all check boxes, combo boxes and both textboxes. Non-textbox senders
        /// go straight to PrepareSafe and RefreshForm. Textbox text is first normalised to the
        /// comma decimal style and then checked as a number before the same two steps run.
        /// </summary>
        private void PropertyChanged(object sender, EventArgs e)
        {
            if (!_finishLoading)
            {
                return;
            }

            if (!(sender is TextBox textbox))
            {
                PrepareSafe();

                RefreshForm();

                return;
            }

            // Empty text is left alone, so the user can clear the field; RefreshForm later refills
            // empty fields with "0,00".
            if (textbox.Text.IsNullOrEmpty())
            {
                return;
            }

            // Each assignment to textbox.Text raises TextChanged again and re-enters this handler
            // with the new text; the caret is moved explicitly because the assignment resets it.
            textbox.Text = textbox.Text.Trim();

            if (textbox.Text.IsNullOrEmpty())
            {
                return;
            }

            // Points become commas, so "1.5" becomes "1,5" and the caret lands after the comma.
            if (textbox.Text.Contains('.'))
            {
                textbox.Text = textbox.Text.Replace('.', ',');
                textbox.Select(textbox.Text.IndexOf(',') + 1, 0);
            }

            // A leading separator gets a zero, so ",5" becomes "0,5".
            if (textbox.Text[0].Equals(',') || textbox.Text[0].Equals('.'))
            {
                textbox.Text = "0" + textbox.Text;
                textbox.Select(textbox.Text.Length, 0);
            }

            // A sign followed by a separator gets a zero after the sign. For example "-.5" first
            // becomes "-,5" above and then "-0,5" here.
            if (textbox.Text.Length > 1)
            {
                if (textbox.Text[0].Equals('+') || textbox.Text[0].Equals('-'))
                {
                    if (textbox.Text[1].Equals(',') || textbox.Text[1].Equals('.'))
                    {
                        textbox.Text = textbox.Text[0] + "0" + textbox.Text.Substring(1);
                        textbox.Select(textbox.Text.Length, 0);
                    }
                }
            }

            // A lone sign is accepted without validation so that a negative or explicit positive
            // number can still be typed.
            if (textbox.Text.Equals("-") || textbox.Text.Equals("+"))
            {
                return;
            }

            try
            {
                // Only a check: the number is parsed with the current culture and the result is
                // discarded; a failure shows a message and resets the field to "0,00".
                Convert.ToDouble(textbox.Text);

                PrepareSafe();

                RefreshForm();
            }
            catch
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtErrorNumberFormatingPriceAdaption"));

                textbox.Text = "0,00";
            }
        }

        /// <summary>
        /// Rebuilds the form from the check boxes. Exactly one of the four fixed/percentage cases
        /// applies, which sets the enabled groups, clears the unused amount and writes the
        /// description. Smoothing, if checked, appends its text and enables target and rounding.
        /// Last, a sample new price is computed for 13.82.
        /// </summary>
        private void RefreshForm()
        {
            // Empty or whitespace-only amounts are replaced with "0,00" so the parsing below has a
            // number to work with; these assignments also raise TextChanged.
            if (!txbFix.Text.Trim().HasContent())
            {
                txbFix.Text = "0,00";
            }

            if (!txbProzent.Text.Trim().HasContent())
            {
                txbProzent.Text = "0,00";
            }

            if (!cheFix.Checked && !cheProzent.Checked)
            {
                grpReihenfolge.Enabled = false;
                grpFix.Enabled = false;
                grpProzent.Enabled = false;
                grpGlätten.Enabled = false;
                grpGlättenZiel.Enabled = false;
                grpRound.Enabled = false;

                // With no adaption selected, both amounts are reset and smoothing is unchecked, so
                // nothing stale is shown or saved.
                txbFix.Text = "0,00";
                txbProzent.Text = "0,00";
                cheGlätten.Checked = false;

                lblDescription.Text = LanguageModel.GetText("txtAcutalPricesArentChanged");
            }

            if (cheFix.Checked && !cheProzent.Checked)
            {
                grpReihenfolge.Enabled = false;
                grpFix.Enabled = true;
                grpProzent.Enabled = false;
                grpGlätten.Enabled = true;
                grpGlättenZiel.Enabled = false;
                grpRound.Enabled = false;

                txbProzent.Text = "0,00";

                // A non-negative amount is described as a surcharge, a negative one as a discount
                // with the minus removed; for example "-2,50" is shown as a discount of "2,50".
                if (!txbFix.Text.HasContent() || ToAmount(txbFix.Text) >= 0)
                {
                    lblDescription.Text = string.Format(LanguageModel.GetText("txtAufpreisFixWirdAngewandt"), txbFix.Text.HasContent() ? txbFix.Text : "0,00");
                }
                else
                {
                    lblDescription.Text = string.Format(LanguageModel.GetText("txtRabattFixWirdAngewandt"), txbFix.Text.HasContent() ? txbFix.Text.Replace("-", "") : "0,00");
                }
            }

            if (cheProzent.Checked && !cheFix.Checked)
            {
                grpReihenfolge.Enabled = false;
                grpFix.Enabled = false;
                grpProzent.Enabled = true;
                grpGlätten.Enabled = true;
                grpGlättenZiel.Enabled = false;
                grpRound.Enabled = false;

                txbFix.Text = "0,00";

                if (!txbProzent.Text.HasContent() || ToAmount(txbProzent.Text) >= 0)
                {
                    lblDescription.Text = string.Format(LanguageModel.GetText("txtAufpreisProzentWirdAngewandt"), txbProzent.Text.HasContent() ? txbProzent.Text : "0,00");
                }
                else
                {
                    lblDescription.Text = string.Format(LanguageModel.GetText("txtRabattProzentWirdAngewandt"), txbProzent.Text.HasContent() ? txbProzent.Text.Replace("-", "") : "0,00");
                }
            }

            if (cheFix.Checked && cheProzent.Checked)
            {
                grpReihenfolge.Enabled = true;
                grpFix.Enabled = true;
                grpProzent.Enabled = true;
                grpGlätten.Enabled = true;
                grpGlättenZiel.Enabled = false;
                grpRound.Enabled = false;

                try
                {
                    // Index 0 describes fixed then percentage, any other index percentage then
                    // fixed, with each amount labelled as discount or surcharge by its sign.
                    if (cbxReihenfolge.SelectedIndex == 0)
                    {
                        lblDescription.Text =
                            string.Format(
                                LanguageModel.GetText("txtAufpreisFixProzentWirdAngewandt"),
                                txbFix.Text.HasContent() && Convert.ToDouble(txbFix.Text) < 0 ?
                                    LanguageModel.GetText("txtRabatt") :
                                    LanguageModel.GetText("txtAufpreis"),
                                txbFix.Text.HasContent() ?
                                        txbFix.Text.Replace("-", "") :
                                        "0,00",
                                (txbProzent.Text.HasContent() && Convert.ToDouble(txbProzent.Text) < 0) ?
                                    LanguageModel.GetText("txtRabatt") :
                                    LanguageModel.GetText("txtAufpreis"),
                                txbProzent.Text.HasContent() ? txbProzent.Text.Replace("-", "") : "0,00");
                    }
                    else
                    {
                        lblDescription.Text =
                            string.Format(
                                LanguageModel.GetText("txtAufpreisProzentFixWirdAngewandt"),
                                (txbProzent.Text.HasContent() && Convert.ToDouble(txbProzent.Text) < 0) ?
                                    LanguageModel.GetText("txtRabatt") :
                                    LanguageModel.GetText("txtAufpreis"),
                                txbProzent.Text.HasContent() ? txbProzent.Text.Replace("-", "") : "0,00",
                                (txbFix.Text.HasContent() && Convert.ToDouble(txbFix.Text) < 0) ?
                                    LanguageModel.GetText("txtRabatt") :
                                    LanguageModel.GetText("txtAufpreis"),
                                txbFix.Text.HasContent() ? txbFix.Text.Replace("-", "") : "0,00");
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }

            // The smoothing text is appended to the description set above after a blank line; an
            // index outside the known cases leaves the empty string.
            if (cheGlätten.Checked)
            {
                grpGlättenZiel.Enabled = true;
                grpRound.Enabled = true;

                var roundText = string.Empty;
                switch (cbxRound.SelectedIndex)
                {
                    case 0:
                        roundText = LanguageModel.GetText("txtRundungKaufmännisch");
                        break;
                    case 1:
                        roundText = LanguageModel.GetText("txtRundungAuf");
                        break;
                    case 2:
                        roundText = LanguageModel.GetText("txtRundungAb");
                        break;
                }

                var rundText = string.Empty;
                switch (cbxGlättenZiel.SelectedIndex)
                {
                    case 0:
                        rundText = LanguageModel.GetText("txtX00");
                        break;
                    case 1:
                        rundText = LanguageModel.GetText("txtX50X00");
                        break;
                    case 2:
                        rundText = LanguageModel.GetText("txtX99");
                        break;
                    case 3:
                        rundText = LanguageModel.GetText("txtX49X99");
                        break;
                    case 4:
                        rundText = LanguageModel.GetText("txtX95");
                        break;
                    case 5:
                        rundText = LanguageModel.GetText("txtX45X95");
                        break;
                }

                lblDescription.Text +=
                    string.Format(
                        "\r\n\r\n" + LanguageModel.GetText("txtAfterThatPriceIsGlättet"), roundText, rundText);
            }

            // Example
            try
            {
                // Maps the target index to the ending passed to the calculation: 0→0, 1→50, 2→99,
                // 3→49, 4→95, and any other index to 45.
                int smooth = cbxGlättenZiel.SelectedIndex == 0 ? 0 : cbxGlättenZiel.SelectedIndex == 1 ? 50 : cbxGlättenZiel.SelectedIndex == 2 ? 99 : cbxGlättenZiel.SelectedIndex == 3 ? 49 : cbxGlättenZiel.SelectedIndex == 4 ? 95 : 45;

                // The sample uses the fixed price 13.82, the same value shown as the old price,
                // together with the current amounts, the order string, the smoothing flag, the
                // target ending and the rounding mode string; a parse or calculation error is
                // logged and the previous sample stays.
                lblNewPrice.Text =
                    Preisanpassung.berechnen(
                            13.82,
                            Convert.ToDouble(txbFix.Text.HasContent() ? txbFix.Text : "0,00"),
                            Convert.ToDouble(txbProzent.Text.HasContent() ? txbProzent.Text : "0,00"),
                            cbxReihenfolge.SelectedIndex == 0 ? "fix,prozent" : "prozent,fix",
                            cheGlätten.Checked,
                            smooth,
                            cbxRound.SelectedIndex == 0
                                ? "commercial"
                                : cbxRound.SelectedIndex == 1
                                    ? "aufrunden"
                                    : "abrunden"
                        ).ToString();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Disposes the designer's component container, if one exists, before the base form cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. All groups except type and description start disabled.
        /// Every check box, combo box and textbox is wired to PropertyChanged, and the two price
        /// labels start at "13,82", matching the sample price used in RefreshForm.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormPriceAdaption));
            this.btnClose = new SimpleButton();
            this.btnSafe = new SimpleButton();
            this.grpRound = new GroupControl();
            this.cbxRound = new ComboBoxEdit();
            this.grpGlättenZiel = new GroupControl();
            this.cbxGlättenZiel = new ComboBoxEdit();
            this.grpGlätten = new GroupControl();
            this.cheGlätten = new CheckEdit();
            this.grpProzent = new GroupControl();
            this.label1 = new Label();
            this.txbProzent = new TextBox();
            this.grpFix = new GroupControl();
            this.txbFix = new TextBox();
            this.grpReihenfolge = new GroupControl();
            this.cbxReihenfolge = new ComboBoxEdit();
            this.grpType = new GroupControl();
            this.cheProzent = new CheckEdit();
            this.cheFix = new CheckEdit();
            this.grpDescription = new GroupControl();
            this.lblNewPrice = new Label();
            this.lblOldPrice = new Label();
            this.lblNewPriceDesc = new Label();
            this.lblOldPriceDesc = new Label();
            this.lblExample = new Label();
            this.lblDescription = new Label();
            this.label2 = new Label();
            ((ISupportInitialize)(this.grpRound)).BeginInit();
            this.grpRound.SuspendLayout();
            ((ISupportInitialize)(this.cbxRound.Properties)).BeginInit();
            ((ISupportInitialize)(this.grpGlättenZiel)).BeginInit();
            this.grpGlättenZiel.SuspendLayout();
            ((ISupportInitialize)(this.cbxGlättenZiel.Properties)).BeginInit();
            ((ISupportInitialize)(this.grpGlätten)).BeginInit();
            this.grpGlätten.SuspendLayout();
            ((ISupportInitialize)(this.cheGlätten.Properties)).BeginInit();
            ((ISupportInitialize)(this.grpProzent)).BeginInit();
            this.grpProzent.SuspendLayout();
            ((ISupportInitialize)(this.grpFix)).BeginInit();
            this.grpFix.SuspendLayout();
            ((ISupportInitialize)(this.grpReihenfolge)).BeginInit();
            this.grpReihenfolge.SuspendLayout();
            ((ISupportInitialize)(this.cbxReihenfolge.Properties)).BeginInit();
            ((ISupportInitialize)(this.grpType)).BeginInit();
            this.grpType.SuspendLayout();
            ((ISupportInitialize)(this.cheProzent.Properties)).BeginInit();
            ((ISupportInitialize)(this.cheFix.Properties)).BeginInit();
            ((ISupportInitialize)(this.grpDescription)).BeginInit();
            this.grpDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(509, 414);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = LanguageModel.GetText("txtClose");
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(428, 414);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 4;
            this.btnSafe.Text = LanguageModel.GetText("txtSave");
            this.btnSafe.Click += new EventHandler(this.btnSafe_Click);
            // 
            // grpRound
            // 
            this.grpRound.Controls.Add(this.cbxRound);
            this.grpRound.Enabled = false;
            this.grpRound.Location = new System.Drawing.Point(12, 331);
            this.grpRound.Name = "grpRound";
            this.grpRound.Size = new System.Drawing.Size(319, 54);
            this.grpRound.TabIndex = 3;
            this.grpRound.Text = LanguageModel.GetText("txtRound");
            // 
            // cbxRound
            // 
            this.cbxRound.EditValue = LanguageModel.GetText("txtCommercial");
            this.cbxRound.Location = new System.Drawing.Point(8, 25);
            this.cbxRound.Name = "cbxRound";
            this.cbxRound.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cbxRound.Properties.Items.AddRange(new object[] {
            LanguageModel.GetText("txtCommercial"),
            LanguageModel.GetText("txtRoundEverytimeUp"),
            LanguageModel.GetText("txtRoundEverytimeDown")});
            this.cbxRound.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbxRound.Size = new System.Drawing.Size(306, 20);
            this.cbxRound.TabIndex = 0;
            this.cbxRound.SelectedIndexChanged += new EventHandler(this.PropertyChanged);
            // 
            // grpGlättenZiel
            // 
            this.grpGlättenZiel.Controls.Add(this.cbxGlättenZiel);
            this.grpGlättenZiel.Enabled = false;
            this.grpGlättenZiel.Location = new System.Drawing.Point(12, 271);
            this.grpGlättenZiel.Name = "grpGlättenZiel";
            this.grpGlättenZiel.Size = new System.Drawing.Size(319, 54);
            this.grpGlättenZiel.TabIndex = 2;
            this.grpGlättenZiel.Text = LanguageModel.GetText("txtTarget");
            // 
            // cbxGlättenZiel
            // 
            this.cbxGlättenZiel.EditValue = LanguageModel.GetText("txtX99X49Short");
            this.cbxGlättenZiel.Location = new System.Drawing.Point(8, 25);
            this.cbxGlättenZiel.Name = "cbxGlättenZiel";
            this.cbxGlättenZiel.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cbxGlättenZiel.Properties.Items.AddRange(new object[] {
            LanguageModel.GetText("txtX00Short"),
            LanguageModel.GetText("txtX00X50Short"),
            LanguageModel.GetText("txtX99Short"),
            LanguageModel.GetText("txtX99X49Short"),
            LanguageModel.GetText("txtX95Short"),
            LanguageModel.GetText("txtX95X45Short")});
            this.cbxGlättenZiel.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbxGlättenZiel.Size = new System.Drawing.Size(306, 20);
            this.cbxGlättenZiel.TabIndex = 0;
            this.cbxGlättenZiel.SelectedIndexChanged += new EventHandler(this.PropertyChanged);
            // 
            // grpGlätten
            // 
            this.grpGlätten.Controls.Add(this.cheGlätten);
            this.grpGlätten.Enabled = false;
            this.grpGlätten.Location = new System.Drawing.Point(12, 213);
            this.grpGlätten.Name = "grpGlätten";
            this.grpGlätten.Size = new System.Drawing.Size(319, 52);
            this.grpGlätten.TabIndex = 2;
            this.grpGlätten.Text = LanguageModel.GetText("txtGlätten");
            // 
            // cheGlätten
            // 
            this.cheGlätten.Location = new System.Drawing.Point(6, 25);
            this.cheGlätten.Name = "cheGlätten";
            this.cheGlätten.Properties.Caption = LanguageModel.GetText("txtPriceGlätten");
            this.cheGlätten.Size = new System.Drawing.Size(303, 19);
            this.cheGlätten.TabIndex = 0;
            this.cheGlätten.CheckedChanged += new EventHandler(this.PropertyChanged);
            // 
            // grpProzent
            // 
            this.grpProzent.Controls.Add(this.label1);
            this.grpProzent.Controls.Add(this.txbProzent);
            this.grpProzent.Enabled = false;
            this.grpProzent.Location = new System.Drawing.Point(158, 153);
            this.grpProzent.Name = "grpProzent";
            this.grpProzent.Size = new System.Drawing.Size(173, 54);
            this.grpProzent.TabIndex = 2;
            this.grpProzent.Text = LanguageModel.GetText("txtPriceAdaptionProzent");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(145, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "%";
            // 
            // txbProzent
            // 
            this.txbProzent.Location = new System.Drawing.Point(5, 25);
            this.txbProzent.Name = "txbProzent";
            this.txbProzent.Size = new System.Drawing.Size(136, 21);
            this.txbProzent.TabIndex = 0;
            this.txbProzent.TextChanged += new EventHandler(this.PropertyChanged);
            // 
            // grpFix
            // 
            this.grpFix.Controls.Add(this.txbFix);
            this.grpFix.Enabled = false;
            this.grpFix.Location = new System.Drawing.Point(12, 153);
            this.grpFix.Name = "grpFix";
            this.grpFix.Size = new System.Drawing.Size(133, 54);
            this.grpFix.TabIndex = 1;
            this.grpFix.Text = LanguageModel.GetText("txtPriceAdaptionFix");
            // 
            // txbFix
            // 
            this.txbFix.Location = new System.Drawing.Point(8, 25);
            this.txbFix.Name = "txbFix";
            this.txbFix.Size = new System.Drawing.Size(120, 21);
            this.txbFix.TabIndex = 0;
            this.txbFix.TextChanged += new EventHandler(this.PropertyChanged);
            // 
            // grpReihenfolge
            // 
            this.grpReihenfolge.Controls.Add(this.cbxReihenfolge);
            this.grpReihenfolge.Enabled = false;
            this.grpReihenfolge.Location = new System.Drawing.Point(12, 93);
            this.grpReihenfolge.Name = "grpReihenfolge";
            this.grpReihenfolge.Size = new System.Drawing.Size(319, 54);
            this.grpReihenfolge.TabIndex = 1;
            this.grpReihenfolge.Text = LanguageModel.GetText("txtSorting");
            // 
            // cbxReihenfolge
            // 
            this.cbxReihenfolge.EditValue = LanguageModel.GetText("txtSortFixProzent");
            this.cbxReihenfolge.Location = new System.Drawing.Point(8, 25);
            this.cbxReihenfolge.Name = "cbxReihenfolge";
            this.cbxReihenfolge.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cbxReihenfolge.Properties.Items.AddRange(new object[] {
            LanguageModel.GetText("txtSortFixProzent"),
            LanguageModel.GetText("txtSortProzentFix")});
            this.cbxReihenfolge.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbxReihenfolge.Size = new System.Drawing.Size(306, 20);
            this.cbxReihenfolge.TabIndex = 0;
            this.cbxReihenfolge.SelectedIndexChanged += new EventHandler(this.PropertyChanged);
            // 
            // grpType
            // 
            this.grpType.Controls.Add(this.cheProzent);
            this.grpType.Controls.Add(this.cheFix);
            this.grpType.Location = new System.Drawing.Point(12, 12);
            this.grpType.Name = "grpType";
            this.grpType.Size = new System.Drawing.Size(319, 75);
            this.grpType.TabIndex = 1;
            this.grpType.Text = LanguageModel.GetText("txtTyp");
            // 
            // cheProzent
            // 
            this.cheProzent.Location = new System.Drawing.Point(6, 50);
            this.cheProzent.Name = "cheProzent";
            this.cheProzent.Properties.Caption = LanguageModel.GetText("txtPriceAdaptionProzent");
            this.cheProzent.Size = new System.Drawing.Size(303, 19);
            this.cheProzent.TabIndex = 1;
            this.cheProzent.CheckedChanged += new EventHandler(this.PropertyChanged);
            // 
            // cheFix
            // 
            this.cheFix.Location = new System.Drawing.Point(6, 25);
            this.cheFix.Name = "cheFix";
            this.cheFix.Properties.Caption = LanguageModel.GetText("txtPriceAdaptionFix");
            this.cheFix.Size = new System.Drawing.Size(303, 19);
            this.cheFix.TabIndex = 0;
            this.cheFix.CheckedChanged += new EventHandler(this.PropertyChanged);
            // 
            // grpDescription
            // 
            this.grpDescription.Controls.Add(this.lblNewPrice);
            this.grpDescription.Controls.Add(this.lblOldPrice);
            this.grpDescription.Controls.Add(this.lblNewPriceDesc);
            this.grpDescription.Controls.Add(this.lblOldPriceDesc);
            this.grpDescription.Controls.Add(this.lblExample);
            this.grpDescription.Controls.Add(this.lblDescription);
            this.grpDescription.Location = new System.Drawing.Point(337, 12);
            this.grpDescription.Name = "grpDescription";
            this.grpDescription.Size = new System.Drawing.Size(247, 373);
            this.grpDescription.TabIndex = 0;
            this.grpDescription.Text = LanguageModel.GetText("txtDescription");
            // 
            // lblNewPrice
            // 
            this.lblNewPrice.AutoSize = true;
            this.lblNewPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewPrice.Location = new System.Drawing.Point(88, 340);
            this.lblNewPrice.Name = "lblNewPrice";
            this.lblNewPrice.Size = new System.Drawing.Size(35, 13);
            this.lblNewPrice.TabIndex = 6;
            this.lblNewPrice.Text = "13,82";
            // 
            // lblOldPrice
            // 
            this.lblOldPrice.AutoSize = true;
            this.lblOldPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOldPrice.Location = new System.Drawing.Point(88, 319);
            this.lblOldPrice.Name = "lblOldPrice";
            this.lblOldPrice.Size = new System.Drawing.Size(35, 13);
            this.lblOldPrice.TabIndex = 5;
            this.lblOldPrice.Text = "13,82";
            // 
            // lblNewPriceDesc
            // 
            this.lblNewPriceDesc.AutoSize = true;
            this.lblNewPriceDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewPriceDesc.Location = new System.Drawing.Point(10, 340);
            this.lblNewPriceDesc.Name = "lblNewPriceDesc";
            this.lblNewPriceDesc.Size = new System.Drawing.Size(65, 13);
            this.lblNewPriceDesc.TabIndex = 4;
            this.lblNewPriceDesc.Text = LanguageModel.GetText("txtPriceNew") + ":";
            // 
            // lblOldPriceDesc
            // 
            this.lblOldPriceDesc.AutoSize = true;
            this.lblOldPriceDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOldPriceDesc.Location = new System.Drawing.Point(10, 319);
            this.lblOldPriceDesc.Name = "lblOldPriceDesc";
            this.lblOldPriceDesc.Size = new System.Drawing.Size(59, 13);
            this.lblOldPriceDesc.TabIndex = 3;
            this.lblOldPriceDesc.Text = LanguageModel.GetText("txtPriceOld") + ":";
            // 
            // lblExample
            // 
            this.lblExample.AutoSize = true;
            this.lblExample.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExample.Location = new System.Drawing.Point(10, 287);
            this.lblExample.Name = "lblExample";
            this.lblExample.Size = new System.Drawing.Size(46, 13);
            this.lblExample.TabIndex = 2;
            this.lblExample.Text = LanguageModel.GetText("txtExample") + ":";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(10, 21);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(232, 251);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = " ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 400);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(318, 26);
            this.label2.TabIndex = 6;
            this.label2.Text = LanguageModel.GetText("txtTakeOldPriceIfNewIsLessOrEqual0");
            // 
            // FormPriceAdaption
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 451);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSafe);
            this.Controls.Add(this.grpRound);
            this.Controls.Add(this.grpGlättenZiel);
            this.Controls.Add(this.grpGlätten);
            this.Controls.Add(this.grpProzent);
            this.Controls.Add(this.grpFix);
            this.Controls.Add(this.grpReihenfolge);
            this.Controls.Add(this.grpType);
            this.Controls.Add(this.grpDescription);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormPriceAdaption";
            this.Text = LanguageModel.GetText("txtPriceAdaption");
            ((ISupportInitialize)(this.grpRound)).EndInit();
            this.grpRound.ResumeLayout(false);
            ((ISupportInitialize)(this.cbxRound.Properties)).EndInit();
            ((ISupportInitialize)(this.grpGlättenZiel)).EndInit();
            this.grpGlättenZiel.ResumeLayout(false);
            ((ISupportInitialize)(this.cbxGlättenZiel.Properties)).EndInit();
            ((ISupportInitialize)(this.grpGlätten)).EndInit();
            this.grpGlätten.ResumeLayout(false);
            ((ISupportInitialize)(this.cheGlätten.Properties)).EndInit();
            ((ISupportInitialize)(this.grpProzent)).EndInit();
            this.grpProzent.ResumeLayout(false);
            this.grpProzent.PerformLayout();
            ((ISupportInitialize)(this.grpFix)).EndInit();
            this.grpFix.ResumeLayout(false);
            this.grpFix.PerformLayout();
            ((ISupportInitialize)(this.grpReihenfolge)).EndInit();
            this.grpReihenfolge.ResumeLayout(false);
            ((ISupportInitialize)(this.cbxReihenfolge.Properties)).EndInit();
            ((ISupportInitialize)(this.grpType)).EndInit();
            this.grpType.ResumeLayout(false);
            ((ISupportInitialize)(this.cheProzent.Properties)).EndInit();
            ((ISupportInitialize)(this.cheFix.Properties)).EndInit();
            ((ISupportInitialize)(this.grpDescription)).EndInit();
            this.grpDescription.ResumeLayout(false);
            this.grpDescription.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
