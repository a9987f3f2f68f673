/*
 * Shows up to twelve check boxes, one for each language the shop's marketplace connector supports,
 * where a checked box marks a language to exclude. The constructor builds the connector from the
 * shop and fills the boxes through LoadSettings. The OK button runs SafeSettings, which reads the
 * boxes back into the shop settings' DisallowedLanguages, saves them and closes the form.
 */
using System;
using System.Collections.Generic;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;

namespace Draderel.Forms
{
    public partial class FormLanguages : FormPopupTemplate
    {
        private readonly ShopSettings _settings;
        private readonly UShop _uShop;
        private readonly MarketplaceConnector _connector;

        public FormLanguages(Shop shop)
        {
            if (shop == null)
            {
                throw new ArgumentNullException("shop");
            }

            // If designer setup throws, the error is logged, a message is shown and application
            // exit is requested, yet construction continues to the lines below.
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);

                try
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }
                catch (Exception e)
                {
                    Log.ReleaseVerbose(e);
                }

                System.Windows.Forms.Application.Exit();
            }

            this._settings = shop.Settings;
            this._uShop = shop.UnicornShop;
            // OnCreate runs before LoadSettings, which reads the connector's SupportedLanguages.
            this._connector = MarketplaceConnectors.Create(this._uShop);
            this._connector.OnCreate();
            this.LoadSettings();
        }

        /// <summary>
        /// Applied to boxes past the supported count; leaving them unchecked keeps them out of the
        /// list SafeSettings builds from checked boxes.
        /// </summary>
        private static void HideCheckEdit(CheckEdit cheDisable)
        {
            cheDisable.Visible = false;
            cheDisable.Text = "- - -";
            cheDisable.Enabled = false;
            cheDisable.Checked = false;
            cheDisable.ReadOnly = false;
            cheDisable.ToolTip = "Der Marktplatz unterstützt nicht so viele Sprachen.";
            cheDisable.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
        }

        /// <summary>
        /// A checked box means the language is excluded, so isDisallowed sets the starting check
        /// state.
        /// </summary>
        private static void SetCheckEdit(CheckEdit cheDisable, string text, bool isDisallowed)
        {
            cheDisable.Visible = true;
            cheDisable.Text = text;
            cheDisable.Checked = isDisallowed;
            cheDisable.Enabled = true;
            cheDisable.ToolTip = text + " nicht an den Marktplatz übertragen.";
            cheDisable.ToolTipTitle = LanguageModel.GetText("txtInformationEinzeln");
        }

        private void LoadSettings()
        {
            var count = _connector.SupportedLanguages.Count;

            // do not exceed 12
            for (var i = 0; i < 12; i++)
            {
                // Boxes are found among the form's controls by their names cheDisable1 to
                // cheDisable12; index i maps to box i+1 and to SupportedLanguages[i].
                var cheDisable = (CheckEdit)this.Controls[$"cheDisable{i + 1}"];

                if (i < count)
                {
                    var sprache = _connector.SupportedLanguages[i];
                    var isDisallowed = _settings.DisallowedLanguages.Contains(sprache);

                    SetCheckEdit(cheDisable, sprache.Name, isDisallowed);
                }
                else
                {
                    HideCheckEdit(cheDisable);
                }
            }

            // With zero or one supported language, box 1 is rebuilt below as an unchecked
            // read-only entry so the only language cannot be excluded; with zero, its label falls
            // back to Deutsch.
            if (count >= 2)
            {
                return;
            }

            var name = "Deutsch";

            if (count == 1)
            {
                name = _connector.SupportedLanguages[0].Name;
            }

            SetCheckEdit(cheDisable1, name, false);
            cheDisable1.ReadOnly = true;
            cheDisable1.ToolTip = "Es wird nur die Sprache " + name +
                                  " unterstützt, daher ist es nicht möglich diese abzuwählen.";
        }

        private void SafeSettings()
        {
            // Collects the languages whose boxes are checked, which are then saved as excluded.
            var allowed = new List<Sprache>();
            Sprache sprache;

            for (var i = 0; i < 12; i++)
            {
                var cheDisable = (CheckEdit)this.Controls[$"cheDisable{i + 1}"];
                // Languages are matched by display name against the box text; hidden boxes read "-
                // - -" and are unchecked, so they add nothing.
                sprache = _connector.SupportedLanguages.Find(x => x.Name == cheDisable.Text);

                if (cheDisable.Checked)
                {
                    allowed.Add(sprache);
                }
            }

            // Excluding every supported language is refused: with 3 supported and all 3 checked,
            // the first supported language is taken back out and 2 are saved.
            if (allowed.Count > 0 && allowed.Count == _connector.SupportedLanguages.Count)
            {
                sprache = _connector.SupportedLanguages[0];
                MessageBoxUnicornWithAlert.Show(true,
                    $"Sie können nicht alle Sprachen abwählen.\r\n\r\n{sprache} wird daher wieder hinzugefügt.");
                allowed.Remove(sprache);
            }

            // The previous list object is emptied before the new list replaces it.
            _settings.DisallowedLanguages.Clear();
            _settings.DisallowedLanguages = allowed;

            ShopSettings.Save(_uShop, _settings, "GUI", true);
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            this.SafeSettings();
            this.Close();
        }

        /// <summary>
        /// Only shows a message; in the zero- and one-language cases LoadSettings has already made
        /// box 1 read-only.
        /// </summary>
        private void cheDisable1_Click(object sender, EventArgs e)
        {
            if (_connector.SupportedLanguages.Count == 0)
            {
                MessageBoxUnicornWithAlert.Show(true,
                    "Es wird nur die Sprache Deutsch unterstützt, daher ist es nicht möglich diese abzuwählen.");
            }

            if (_connector.SupportedLanguages.Count == 1)
            {
                MessageBoxUnicornWithAlert.Show(true,
                    $"Es wird nur die Sprache {_connector.SupportedLanguages[0]} unterstützt, daher ist es nicht möglich diese abzuwählen.");
            }
        }
    }
}
