/*
 * Edits the settings of one Rewe shop. LoadSettings copies a ReweShopSettings object into the
 * controls, and SaveSettings writes the controls back into that same object, so LoadSettings must
 * run before SaveSettings or the invoice checkbox handler can do anything. The attribute and
 * return-reason mapping boxes hold entries of the form "source->target;". The add buttons append
 * to these entries, and ToTupleList validates the whole text both when adding and when saving.
 * Changing the invoice checkbox can, after the user confirms, apply the invoice lock to orders
 * already stored in the Wawi database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Controls.MarketSettings
{
    public partial class ReweSettingsPanel : MarketSpecificSettingsPanel
    {
        /// <summary>
        /// Assigned by LoadSettings and then changed in place by SaveSettings; the checkbox handler
        /// treats null as "not loaded yet".
        /// </summary>
        private ReweShopSettings _settings;
        private readonly Shop _shop;
        /// <summary>
        /// Pending value for HandleAllOrders: LoadSettings loads it and btnFullOrder_Click sets it
        /// to true. Only SaveSettings writes it back, and no code in this panel resets it to false.
        /// </summary>
        private bool _allOrders;

        /// <inheritdoc />
        public override Marketplaces Market { get; } = Marketplaces.Rewe;

        private ReweSettingsPanel()
        {
        }

        internal ReweSettingsPanel(Shop shop) : this()
        {
            // Checked before any controls are built, so a null shop throws to the caller instead
            // of reaching the log-and-exit path below.
            _shop = shop ?? throw new ArgumentNullException(nameof(shop));
            try
            {
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception e)
            {
                // A failure while building the controls is logged and the application is asked to
                // exit, so the constructor still returns normally.
                Log.Warning(e);
                Application.Exit();
            }
        }

        private void InitializeLanguage()
        {
        }

        /// <inheritdoc />
        public override void LoadSettings(ShopSettings settings)
        {
            // The converted instance is kept, so SaveSettings later writes into this same object.
            _settings = settings.To<ReweShopSettings>();
            txtDeliveryStatementApiId.Text = _settings.DeliveryStatementApiId;
            txtPricingApiId.Text = _settings.PricingApiId;
            txtLineItemStateInitial.Text = _settings.LineItemStateInitial;
            txtLineItemStateExported.Text = _settings.LineItemStateExported;
            txtLineItemStateOpen.Text = _settings.LineItemStateOpen;
            txtLineItemStateShipping.Text = _settings.LineItemStateShipping;
            txtLineItemStateReturnProcessed.Text = _settings.LineItemStateReturnProcessed;
            txtLineItemStatePicking.Text = _settings.LineItemStatePicking;
            txtLineItemStatePicked.Text = _settings.LineItemStatePicked;
            txtLineItemStateShipped.Text = _settings.LineItemStateShipped;
            txtLineItemStateBackorder.Text = _settings.LineItemStateBackorder;
            txtLineItemStatePartnerCancelled.Text = _settings.LineItemStatePartnerCancelled;
            txtLineItemStateCustomerCancelled.Text = _settings.LineItemStateCustomerCancelled;
            txtLineItemStateFailed.Text = _settings.LineItemStateFailed;
            txtLineItemStateReturnDenied.Text = _settings.LineItemStateReturnDenied;
            txtLineItemStateUnknownLost.Text = _settings.LineItemStateUnknownLost;
            txtLineItemStateReturnInitiated.Text = _settings.LineItemStateReturnInitiated;
            txtTax0ApiId.Text = _settings.Tax0ApiId;
            txtTax7ApiId.Text = _settings.Tax7ApiId;
            txtTax19ApiId.Text = _settings.Tax19ApiId;
            txbAttributToReweMapping.Text = _settings.AttributToReweAttributMapping;
            txbRetoureToReweMapping.Text = _settings.RetoureToReweRetoureMapping;
            _allOrders = _settings.HandleAllOrders;
            // The handler is detached while Checked is set from the stored value, so loading never
            // opens the Wawi prompt. Removing a handler that is not attached does nothing, so
            // repeated loads never stack subscriptions.
            this.cheDisallowWawiInvoiceCreation.CheckedChanged -= this.CheDisallowWawiInvoiceCreationOnCheckedChanged;
            this.cheDisallowWawiInvoiceCreation.Checked = _settings.DisallowWawiInvoiceCreation;
            this.cheDisallowWawiInvoiceCreation.CheckedChanged += this.CheDisallowWawiInvoiceCreationOnCheckedChanged;
        }

        /// <inheritdoc />
        public override void SaveSettings()
        {
            _settings.DeliveryStatementApiId = this.txtDeliveryStatementApiId.Text;
            _settings.PricingApiId = this.txtPricingApiId.Text;
            _settings.LineItemStateInitial = this.txtLineItemStateInitial.Text;
            _settings.LineItemStateExported = this.txtLineItemStateExported.Text;
            _settings.LineItemStateOpen = this.txtLineItemStateOpen.Text;
            _settings.LineItemStateShipping = this.txtLineItemStateShipping.Text;
            _settings.LineItemStateReturnProcessed = this.txtLineItemStateReturnProcessed.Text;
            _settings.LineItemStatePicking = this.txtLineItemStatePicking.Text;
            _settings.LineItemStatePicked = this.txtLineItemStatePicked.Text;
            _settings.LineItemStateShipped = this.txtLineItemStateShipped.Text;
            _settings.LineItemStateBackorder = this.txtLineItemStateBackorder.Text;
            _settings.LineItemStatePartnerCancelled = this.txtLineItemStatePartnerCancelled.Text;
            _settings.LineItemStateCustomerCancelled = this.txtLineItemStateCustomerCancelled.Text;
            _settings.LineItemStateFailed = this.txtLineItemStateFailed.Text;
            _settings.LineItemStateReturnDenied = this.txtLineItemStateReturnDenied.Text;
            _settings.LineItemStateUnknownLost = this.txtLineItemStateUnknownLost.Text;
            _settings.LineItemStateReturnInitiated = this.txtLineItemStateReturnInitiated.Text;
            _settings.Tax0ApiId = this.txtTax0ApiId.Text;
            _settings.Tax7ApiId = this.txtTax7ApiId.Text;
            _settings.Tax19ApiId = this.txtTax19ApiId.Text;
            // The text is trimmed because a trailing line break after the last ";" would become an
            // empty entry and make ToTupleList fail. If the text is rejected, including when the
            // box is empty, the previously stored mapping is kept without any message.
            string txbAttribute = this.txbAttributToReweMapping.Text.Trim();
            if (ToTupleList(txbAttribute) != null)
                _settings.AttributToReweAttributMapping = txbAttribute;

            string txbRetoure = this.txbRetoureToReweMapping.Text.Trim();
            if (ToTupleList(txbRetoure) != null)
                _settings.RetoureToReweRetoureMapping = txbRetoure;

            if (_settings.HandleAllOrders != _allOrders)
                _settings.HandleAllOrders = _allOrders;
            _settings.DisallowWawiInvoiceCreation = this.cheDisallowWawiInvoiceCreation.Checked;
        }

        private void CheDisallowWawiInvoiceCreationOnCheckedChanged(object sender, EventArgs e)
        {
            // Nothing happens until settings are loaded and ShopInsteadOfTrigger is positive,
            // because that value selects the Wawi shop whose orders are updated.
            if (_settings == null || _settings.ShopInsteadOfTrigger <= 0)
                return;
            JTLAccess connection = _settings.JtlAccess;
            // Without usable connection data, only a warning is logged and the change stays in the
            // checkbox until it is saved.
            if(connection.IsNullOrEmpty())
            {
                Log.Warning("ReweSettingsPanel.CheDisallowWawiInvoiceCreationOnCheckedChanged");
                return;
            }
            // "gesperrt" (locked) is shown when the box is now checked and "entsperrt" (unlocked)
            // when it is not. Only an OK answer touches the database.
            bool checkedState = cheDisallowWawiInvoiceCreation.Checked;
            DialogResult result = MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Auf Wawi anwenden",
                $"Soll bei in Wawi bereits abgeholten Bestellungen für diesen Shop die Rechnungserzeugng rückwirkend {(checkedState ? "gesperrt" : "entsperrt")} werden?");
            if (result != DialogResult.OK)
                return;
            // The connector is disposed right after the single update call.
            using (DatabaseConnector db = new DatabaseConnector(connection))
            {
                TAuftrag.SetRechnungsSperreForSpecificWawiShop(db, _settings.ShopInsteadOfTrigger, cheDisallowWawiInvoiceCreation.Checked);
            }
        }

        /// <summary>
        /// Clears only the read-only API id and state fields; the mappings and the checkbox stay
        /// unchanged. The empty values reach the settings only when SaveSettings runs.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.txtDeliveryStatementApiId.Clear();
            this.txtPricingApiId.Clear();
            this.txtLineItemStateInitial.Clear();
            this.txtLineItemStateExported.Clear();
            this.txtLineItemStateOpen.Clear();
            this.txtLineItemStateShipping.Clear();
            this.txtLineItemStateReturnProcessed.Clear();
            this.txtLineItemStatePicking.Clear();
            this.txtLineItemStatePicked.Clear();
            this.txtLineItemStateShipped.Clear();
            this.txtLineItemStateBackorder.Clear();
            this.txtLineItemStatePartnerCancelled.Clear();
            this.txtLineItemStateCustomerCancelled.Clear();
            this.txtLineItemStateFailed.Clear();
            this.txtLineItemStateReturnDenied.Clear();
            this.txtLineItemStateUnknownLost.Clear();
            this.txtLineItemStateReturnInitiated.Clear();
            this.txtTax0ApiId.Clear();
            this.txtTax7ApiId.Clear();
            this.txtTax19ApiId.Clear();
        }
        

        private void btnFullOrder_Click(object sender, EventArgs e)
        {
            // This only sets the flag; nothing changes until SaveSettings copies it into the
            // settings.
            _allOrders = true;
        }

        private void btnAddAttributeMapping_Click(object sender, EventArgs e)
        {
            string wawi = this.txbWawiAttribut.Text;
            string rewe = this.txbReweAttribut.Text;
            if (string.IsNullOrWhiteSpace(wawi) || string.IsNullOrWhiteSpace(rewe))
            {
                MessageBox.Show("Sowohl Wawi als auch Rewe-Attribut muss gefüllt sein");
                return;
            }

            string mapping = this.txbAttributToReweMapping.Text;
            // Starts each new entry on its own line. For an empty box with Wawi "A" and Rewe "B",
            // the text becomes "\r\nA->B;".
            if (!mapping.EndsWith("\r\n"))
                mapping += "\r\n";
            mapping += wawi + "->" + rewe + ";";
            // The whole text is checked again, not just the new entry, so a malformed older entry
            // or a duplicate pair rejects the add and keeps the inputs.
            if (ToTupleList(mapping) != null)
            {
                this.txbAttributToReweMapping.Text = mapping;
                this.txbWawiAttribut.Clear();
                this.txbReweAttribut.Clear();
            }
            else
                MessageBox.Show("Das Mapping ist nicht gültig");
        }

        private void btnAddRetoureMapping_Click(object sender, EventArgs e)
        {
            string wawi = this.txbWawiRetoure.Text;
            // Index 0 is the ">> Bitte auswählen <<" placeholder and -1 means no selection; both
            // give an empty code that is rejected below. Otherwise the first two characters are
            // the code, for example "05 - Artikel defekt" gives "05".
            string rewe = this.cbxReweRetoure.SelectedIndex == 0 || this.cbxReweRetoure.SelectedIndex == -1 ? string.Empty : this.cbxReweRetoure.Text.Substring(0, 2);
            if (string.IsNullOrWhiteSpace(wawi) || string.IsNullOrWhiteSpace(rewe))
            {
                MessageBox.Show("Sowohl Wawi als auch Rewe-Retoure muss gefüllt sein");
                return;
            }

            string mapping = this.txbRetoureToReweMapping.Text;
            if (!mapping.EndsWith("\r\n"))
                mapping += "\r\n";
            mapping += wawi + "->" + rewe + ";";
            if (ToTupleList(mapping) != null)
            {
                this.txbRetoureToReweMapping.Text = mapping;
                this.txbWawiRetoure.Clear();
                this.cbxReweRetoure.SelectedIndex = 0;
            }
            else
                MessageBox.Show("Das Mapping ist nicht gültig");
        }

        /// <summary>
        /// Returns null for any invalid text, and otherwise the pairs in order. For example,
        /// "a-&gt;b;\r\nc-&gt;d;" splits into "a-&gt;b" and "\r\nc-&gt;d", the newline is stripped,
        /// and the result is the pairs (a,b) and (c,d).
        /// </summary>
        private static List<Tuple<string, string>> ToTupleList(string mapping)
        {
            if (string.IsNullOrWhiteSpace(mapping))
                return null;

            // RemoveEmptyEntries drops only zero-length pieces. A piece of blanks, or of only a
            // newline, survives here and later fails the part-count check.
            string[] entries = mapping.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (entries.Length == 0)
                return null;

            // Environment.NewLine is "\r\n" on Windows. Entries with identical text are merged
            // silently, so "a->b;a->b;" is accepted.
            entries = entries.Select(x => x.Replace(Environment.NewLine, string.Empty)).Distinct().ToArray();
            List<Tuple<string, string>> result = null;
            foreach (string entry in entries)
            {
                // Empty parts are dropped, so "a->" gives one part and "a->b->c" gives three, and
                // both make the whole mapping invalid.
                string[] parts = entry.Split(new[] { "->" }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                    return null;

                string source = parts[0].Trim();
                string target = parts[1].Trim();
                if (string.IsNullOrWhiteSpace(source) || string.IsNullOrWhiteSpace(target))
                    return null;

                if (result == null)
                    result = new List<Tuple<string, string>>();
                Tuple<string, string> pair = new Tuple<string, string>(source, target);
                // Tuple compares by value, so "a->b;a ->b;" passes Distinct (the texts differ) but
                // trims to the same pair here and is rejected. A repeated source with a different
                // target, as in "a->b;a->c;", is accepted.
                if (result.Contains(pair))
                    return null;
                result.Add(pair);
            }

            // Not null here, because at least one entry exists and each entry either returns null
            // or adds a pair.
            return result;
        }
    }
}
