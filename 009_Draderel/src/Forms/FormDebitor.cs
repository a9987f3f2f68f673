/*
 * Shows and edits a shop's debitor-number settings in a modal form. The constructor builds and
 * translates the controls, wires change handlers that enable or disable dependent controls, then
 * fills the controls from the shop's settings. The checkbox gates the method choice, method index
 * 1 gates the collective-account group, and inside that group the selected option enables either
 * the fixed account box or one of two buttons. Saving writes the control values back into the same
 * settings object and persists it; cancelling closes without writing.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
    public partial class FormDebitor : FormPopupTemplate
    {
        /// <summary>
        /// Shop whose Settings object is read by LoadSettings and changed in place by SafeSettings.
        /// </summary>
        private readonly Shop _shop;
        public FormDebitor(Shop shop)
        {
            _shop = shop;

            // If building or translating the controls fails, the error is logged, a translated
            // message is shown (guarded by DoCatched), and Application.Exit is requested.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);

                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); }, false, Log.LogLevel.Error);
                Application.Exit();
            }

            // These handlers are registered before LoadSettings runs, so its assignments also
            // trigger them. Option 0 enables the fixed account box, option 1 the payment-type
            // button, and option 2 the surname button.
            rdgSammelkonten.SelectedIndexChanged += (sender, args) =>
            {
                txeFestesKonto.Enabled = rdgSammelkonten.SelectedIndex == 0;
                btnSettingZahlungsart.Enabled = rdgSammelkonten.SelectedIndex == 1;
                btnSettingNachname.Enabled = rdgSammelkonten.SelectedIndex == 2;
            };

            rdgMethod.SelectedIndexChanged += (sender, args) =>
            {
                grpSammelkonten.Enabled = rdgMethod.SelectedIndex == 1;
            };

            cheDebitorActive.CheckedChanged += (sender, args) =>
            {
                // Unchecking disables both the method choice and the group. Checking re-enables
                // the group only if method index 1 is selected.
                rdgMethod.Enabled = cheDebitorActive.Checked;

                if (!cheDebitorActive.Checked)
                {
                    grpSammelkonten.Enabled = false;
                    return;
                }

                grpSammelkonten.Enabled = rdgMethod.SelectedIndex == 1;
            };

            LoadSettings();
        }

        private void InitializeLanguage()
        {
            Text = LanguageModel.GetText("txtFormDebitor");

            cheDebitorActive.Text = LanguageModel.GetText("txtIsDebitorActive");
            cheDebitorActive.Properties.Caption = LanguageModel.GetText("txtIsDebitorActive");

            grpSammelkonten.Text = LanguageModel.GetText("txtSammelkonten");

            // The designer items are replaced in the same order, because the handlers and the
            // stored settings refer to the positions 0, 1 and 2.
            rdgMethod.Properties.Items.Clear();
            rdgMethod.Properties.Items.AddRange(new[]
            {
                new RadioGroupItem(null, LanguageModel.GetText("txtTakeNextFreeDebitor")),
                new RadioGroupItem(null, LanguageModel.GetText("txtTakeSammelkonto"))
            });

            rdgSammelkonten.Properties.Items.Clear();
            rdgSammelkonten.Properties.Items.AddRange(new[]
            {
                new RadioGroupItem(null, LanguageModel.GetText("txtOnlyOneSammelkontoForThisShop") + ":"),
                new RadioGroupItem(null, LanguageModel.GetText("txtSammelkontoJeZahlungsart")),
                new RadioGroupItem(null, LanguageModel.GetText("txtSammelkontoJe1BuchstabeNachname"))
            });

            btnSettingZahlungsart.Text = LanguageModel.GetText("txtSet");
            btnSettingNachname.Text = LanguageModel.GetText("txtSet");

            btnSafe.Text = LanguageModel.GetText("txtSave");
            btnCancel.Text = LanguageModel.GetText("txtCancel");
        }

        private void LoadSettings()
        {
            cheDebitorActive.Checked = _shop.Settings.DebitorActive;

            // Any stored value other than 1, for example 0 or 7, selects index 0, the next free
            // debitor number.
            if (_shop.Settings.DebitorMethod == 1)
            {
                rdgMethod.SelectedIndex = 1;
            }
            else
            {
                rdgMethod.SelectedIndex = 0;
            }

            // Unknown values such as 3 or -1 fall back to option 0, the fixed account.
            switch (_shop.Settings.DebitorSammelkontenMethod)
            {
                case 1:
                    rdgSammelkonten.SelectedIndex = 1;
                    break;
                case 2:
                    rdgSammelkonten.SelectedIndex = 2;
                    break;
                default:
                    rdgSammelkonten.SelectedIndex = 0;
                    break;
            }

            // An empty setting falls back to nine zeros, which fits the nine-digit mask on the
            // box.
            txeFestesKonto.Text = _shop.Settings.DebitorFestesSammelkonto.HasContent(false) ? _shop.Settings.DebitorFestesSammelkonto : "000000000";

            // The enabled states are set here directly with the same rules as the handlers. This
            // keeps them right even when an assignment above left a value unchanged and raised no
            // change event.
            txeFestesKonto.Enabled = rdgSammelkonten.SelectedIndex == 0;
            btnSettingZahlungsart.Enabled = rdgSammelkonten.SelectedIndex == 1;
            btnSettingNachname.Enabled = rdgSammelkonten.SelectedIndex == 2;

            grpSammelkonten.Enabled = rdgMethod.SelectedIndex == 1;

            rdgMethod.Enabled = cheDebitorActive.Checked;

            if (!cheDebitorActive.Checked)
            {
                grpSammelkonten.Enabled = false;
                return;
            }

            grpSammelkonten.Enabled = rdgMethod.SelectedIndex == 1;
        }

        private void SafeSettings()
        {
            _shop.Settings.DebitorActive = cheDebitorActive.Checked;
            // Selected indexes are stored as they are, matching the mapping LoadSettings applies
            // when reading them back.
            _shop.Settings.DebitorMethod = rdgMethod.SelectedIndex;
            _shop.Settings.DebitorSammelkontenMethod = rdgSammelkonten.SelectedIndex;
            _shop.Settings.DebitorFestesSammelkonto = txeFestesKonto.Text;

            // Persists the changed settings for this shop's UnicornShop entry.
            DataModel.UnicornModel.Save(_shop.UnicornShop, _shop.Settings);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            SafeSettings();
            Close();
        }

        private void btnSettingNachname_Click(object sender, EventArgs e)
        {
            // Opens a modal dialog for the same shop; this form waits until it closes.
            var lFormDebitorNamen = new FormDebitorNamen(_shop);
            lFormDebitorNamen.ShowDialog();
        }

        private void btnSettingZahlungsart_Click(object sender, EventArgs e)
        {
            var lFormDebitorZahlungsarten = new FormDebitorZahlungsarten(_shop);
            lFormDebitorZahlungsarten.ShowDialog();
        }
    }
}
