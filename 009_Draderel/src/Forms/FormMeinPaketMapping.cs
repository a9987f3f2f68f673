/*
 * Shows an editable mapping from the shop's attribute names to the attribute names the connector
 * allows, and stores the result in the shop's VakoNameMapping. Initialize builds the editor and
 * merges the saved mapping with the current attribute list, matching names without regard to case
 * or surrounding spaces. When OK is clicked, Save writes the edited pairs back and persists the
 * shop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace.MeinPaket;
using Draderel.Utils;

namespace Draderel.Forms
{
    public partial class FormMeinPaketMapping : FormPopupTemplate
    {
        /// <summary>
        /// Created in Initialize; Save reads from it.
        /// </summary>
        private Controls.MappingControl<string, string> mapping;

        private Shop shop;

        public FormMeinPaketMapping(Shop shop)
        {
            this.shop = shop;

            // On failure the error is logged, the user is told, and Close is attempted, each
            // inside DoCatched.
            try
            {
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched((Action) (() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"))));
                ExceptionUtils.DoCatched(new Action(this.Close));
            }

            // Runs outside the try, so it runs even after a failed initialization.
            this.Initialize();
        }

        private void InitializeLanguage()
        {
            this.btnClose.Text = LanguageModel.GetText("txtClose");
        }

        private void Initialize()
        {
            this.mapping = new Controls.MappingControl<string, string>();
            this.mapping.Dock = DockStyle.Fill;

            this.panel1.Controls.Add(this.mapping);

            var connector = new MeinPaketConnector(this.shop.UnicornShop);

            // A copy, so entries added for new attribute names reach the shop settings only
            // through Save.
            var map = new Dictionary<string, string>(this.shop.Settings.VakoNameMapping);

            // Keys are trimmed and lowercased, and the first entry wins, so "Farbe" and "farbe "
            // share the key "farbe".
            var map2 = new Dictionary<string, string>();
            foreach (var item in map)
            {
                if (item.Key.HasContent(true))
                {
                    var key2 = item.Key.Trim().ToLower();

                    if (!map2.ContainsKey(key2))
                        map2.Add(key2, item.Value);
                }
            }

            foreach (var attr in this.shop.Wawi.Eigenschaften)
            {
                if (attr.Name.HasContent(true))
                {
                    var name = attr.Name;
                    var key2 = name.Trim().ToLower();

                    // A name missing under its exact spelling takes the value of a loose match, or
                    // null; "FARBE" inherits the value saved for "Farbe".
                    if (!map.ContainsKey(name))
                    {
                        if (map2.ContainsKey(key2))
                            map.Add(name, map2[key2]);
                        else
                            map.Add(name, null);
                    }
                }
            }

            map.OrderBy(DictionaryColumn.KEY, DictionarySorting.ASCENDING);

            this.mapping.Map(map, connector.AllowedAttributes.Keys.OrderBy(k => k));
        }

        private void Save()
        {
            // Keys are trimmed and existing entries are overwritten; saved entries the control
            // does not return stay as they are.
            foreach (var m in this.mapping.GetMapping())
            {
                var k = m.Key.Trim();

                if (this.shop.Settings.VakoNameMapping.ContainsKey(k))
                    this.shop.Settings.VakoNameMapping[k] = m.Value;
                else
                    this.shop.Settings.VakoNameMapping.Add(k, m.Value);
            }

            DataModel.SaveShop(this.shop);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Save();

            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
