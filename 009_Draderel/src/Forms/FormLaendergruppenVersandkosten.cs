/*
 * Lets the user enter one shipping cost and one delivery-day count, then applies both to every
 * country of a chosen country group. Each group button calls SetDataAndClose with its
 * LandKriterien value. That method validates the two edit fields, fills the public Laender
 * dictionary and closes the form. The caller reads Laender after the dialog closes; Cancel closes
 * without touching it.
 */
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using System;
using System.Collections.Generic;

namespace Draderel.Forms
{
    /// <summary>Dialog zur Eingabe der Versandkosten für Ländergruppen</summary>
    public partial class FormLaendergruppenVersandkosten : FormPopupTemplate
    {
        // Felder
        public Dictionary<Land, (double Versandkosten, int Tage)> Laender = new Dictionary<Land, (double Versandkosten, int Tage)>();

        // Konstruktoren
        public FormLaendergruppenVersandkosten()
        {
            try
            {
                // InitializeLanguage must run after InitializeComponent, because it writes into
                // the controls that InitializeComponent creates.
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                // If setup fails, the warning is logged first, then the message box and the Close
                // call are each passed to ExceptionUtils.DoCatched separately.
                ExceptionUtils.DoCatched(delegate
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(new Action(this.Close), false, Log.LogLevel.Error);
            }
        }

        // Methoden (Private)
        private void InitializeLanguage()
        {
            // Form
            this.Text = LanguageModel.GetText("txtCountryGroups");
            // Button
            this.btnCancel.Text = LanguageModel.GetText("txtCancel");
            // These localized texts replace the captions set in the designer file.
            this.lblVk.Text = LanguageModel.GetText("txtShippingCost");
            this.btnDach.Text = LanguageModel.GetText("txtDACH");
            this.btnEu.Text = LanguageModel.GetText("txtEu");
            this.btnEuropa.Text = LanguageModel.GetText("txtEuropa");
            this.btnNordamerika.Text = LanguageModel.GetText("txtNorthamerika");
            this.btnSuedamerika.Text = LanguageModel.GetText("txtSouthamerica");
            this.btnAsien.Text = LanguageModel.GetText("txtAsia");
            this.btnAfrika.Text = LanguageModel.GetText("txtAfrica");
            this.btnWelt.Text = LanguageModel.GetText("txtWorld");
        }

        private void CloseForm()
        {
            this.Close();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }

        private double GetVersandkosten()
        {
            var result = -1.0;
            try
            {
                result = Convert.ToDouble(this.txeVk.EditValue.ToString());
            }
            catch
            {
            }
            return result;
        }

        private int GetTage()
        {
            // Same -1 marker as for the cost; the text must parse as a whole number, e.g. "3"
            // gives 3, while text with a decimal part makes Convert.ToInt32 throw and yields -1.
            var result = -1;
            try
            {
                result = Convert.ToInt32(this.txeTage.EditValue.ToString());
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Cost is checked before days; on either failure a message is shown, the dialog stays open
        /// and Laender keeps its previous content.
        /// </summary>
        private void SetDataAndClose(LandKriterien gruppe)
        {
            var versandkosten = this.GetVersandkosten();
            if (versandkosten < 0.0)
            {
                MessageBoxUnicorn.Show(true, "Bitte geben Sie eine gültige Zahl für die Versandkosten ein.");
                return;
            }
            var tage = this.GetTage();
            if (tage < 0)
            {
                MessageBoxUnicorn.Show(true, "Bitte geben Sie eine gültige Zahl für die Tage ein.");
                return;
            }
            // Clearing first means only the group applied last is returned.
            this.Laender.Clear();
            foreach (var lan in Land.GetLaender(gruppe))
            {
                // Every country of the group gets the same pair, e.g. cost 4.90 and 3 days for
                // each D-A-CH country; Add throws if the list names a country twice.
                this.Laender.Add(lan, (versandkosten, tage));
            }
            this.CloseForm();
        }

        /// <summary>
        /// The group buttons differ only in the LandKriterien value they pass on.
        /// </summary>
        private void btnDach_Click(object sender, EventArgs e)
        {
            this.SetDataAndClose(LandKriterien.DACH);
        }

        private void btnWelt_Click(object sender, EventArgs e)
        {
            this.SetDataAndClose(LandKriterien.Welt);
        }

        private void btnEu_Click(object sender, EventArgs e)
        {
            this.SetDataAndClose(LandKriterien.EU);
        }

        private void btnEuropa_Click(object sender, EventArgs e)
        {
            this.SetDataAndClose(LandKriterien.Europa);
        }

        private void btnNordamerika_Click(object sender, EventArgs e)
        {
            this.SetDataAndClose(LandKriterien.Nordamerika);
        }

        private void btnSuedamerika_Click(object sender, EventArgs e)
        {
            this.SetDataAndClose(LandKriterien.Suedamerika);
        }

        private void btnAsien_Click(object sender, EventArgs e)
        {
            this.SetDataAndClose(LandKriterien.Asien);
        }

        private void btnAfrika_Click(object sender, EventArgs e)
        {
            this.SetDataAndClose(LandKriterien.Afrika);
        }
    }
}
