/*
 * Lets the user build a list of attribute names, read from the Wawi database, for a marketplace
 * shop, and set a flag that blocks invoice creation in Wawi. The constructor fetches the attribute
 * titles once into a cached list and offers them in the combo box. LoadSettings copies the stored
 * settings into the grid and checkbox, and SaveSettings writes them back into that same settings
 * object, so LoadSettings has to run first. Adding or removing a grid row asks for confirmation
 * first. Changing the checkbox can also apply the invoice block to orders that Wawi has already
 * fetched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Controls.MarketSettings
{
    /// <summary>
    /// Keeps the chosen attributes only as grid rows between LoadSettings and SaveSettings; the
    /// grid is the working copy of the list.
    /// </summary>
    internal class Check24FashionSettingsPanel : MarketSpecificSettingsPanel
    {
        public override Marketplaces Market { get; } = Marketplaces.Check24Fashion;

        /// <summary>
        /// Stays null until LoadSettings assigns it; SaveSettings writes into it without a null
        /// check.
        /// </summary>
        private Check24FashionShopSettings _settings;
        private readonly Shop _shop;

        /// <summary>
        /// Holds the distinct, non-empty attribute titles from Wawi. Null means they have not been
        /// fetched yet. If the fetch fails, the list stays empty, and that empty list also stops
        /// any further fetch attempts.
        /// </summary>
        private List<string> _attribute;

        /// <summary>
        /// Caption for every row's delete button. It is static, so all instances share the value
        /// most recently set by InitializeLanguage.
        /// </summary>
        private static string _remove;

        private IContainer components;
        private DataGridView dgvCustomAttribute;
        private Label lblSelfHerstellerTitle;
        private ComboBox cbxAttribute;
        private Button btnAddSelftHersteller;
        private DataGridViewTextBoxColumn CustomAttribut;
        private DataGridViewButtonColumn Delete;
        private CheckBox cheDisallowWawiInvoiceCreation;

        internal Check24FashionSettingsPanel(Shop shop)
        {
            _shop = shop;
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(
                    () => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")),
                    logLevel: Log.LogLevel.Error);
                Application.Exit();
            }

            // Fills the attribute cache; FillCbxAttribute then calls FetchAttribute again, which
            // returns at once because the cache already exists.
            FetchAttribute();
            FillCbxAttribute();
        }

        private void InitializeLanguage()
        {
            _remove = LanguageModel.GetText("txtDelete");
        }

        public override void LoadSettings(Common.Settings.ShopSettings settings)
        {
            _settings = settings.To<Check24FashionShopSettings>();

            // Makes sure _attribute is not null before the Contains check below; if the
            // constructor already filled it, this call does nothing.
            FetchAttribute();
            foreach (string customAttribut in _settings.CustomAttributes)
            {
                // When the Wawi list is available, saved attributes that no longer exist in Wawi
                // get no row, so the next SaveSettings drops them from the settings.
                if(_attribute.Count > 0 && !_attribute.Contains(customAttribut))
                    continue;;
                
                AddCustomAttributToDgv(customAttribut);
            }

            // Sets the stored value before the handler is attached, so loading never opens the
            // retroactive-apply dialog.
            cheDisallowWawiInvoiceCreation.Checked = _settings.DisallowWawiInvoiceCreation;

            cheDisallowWawiInvoiceCreation.CheckedChanged += CheDisallowWawiInvoiceCreationOnCheckedChanged;
        }

        private void CheDisallowWawiInvoiceCreationOnCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Asks only after settings are loaded and ShopInsteadOfTrigger is positive,
                // because that value is passed as the Wawi shop whose existing orders get the
                // invoice block. Answering no leaves Wawi untouched but keeps the new checkbox
                // state.
                if (_settings != null && _settings.ShopInsteadOfTrigger > 0
                                      && MessageBoxUnicornWithButtons.Show(true,
                                          "Ja",
                                          "Nein",
                                          "Auf Wawi anwenden",
                                          "Soll bei in Wawi bereits abgeholten Bestellungen für diesen Shop die Rechnungserzeugng rückwirkend " +
                                          (cheDisallowWawiInvoiceCreation.Checked
                                              ? "gesperrt"
                                              : "entsperrt") + " werden?") == DialogResult.OK)
                {
                    DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                    {
                        // Sends the checkbox's current state, so unchecking lifts the block that
                        // checking had set; any failure is logged and swallowed.
                        TAuftrag.SetRechnungsSperreForSpecificWawiShop(wawi, _settings.ShopInsteadOfTrigger, cheDisallowWawiInvoiceCreation.Checked);
                    });
                }
            }
            catch (Exception e2)
            {
                Log.Warning(e2);
            }
        }

        public override void SaveSettings()
        {
            // The grid order becomes the stored order; rows with an empty value are skipped by
            // GetAttributFromDgv.
            _settings.CustomAttributes = GetAttributFromDgv().ToList();
            _settings.DisallowWawiInvoiceCreation = cheDisallowWawiInvoiceCreation.Checked;
        }

        private void FillCbxAttribute()
        {
            FetchAttribute();

            foreach (string attribut in _attribute)
            {
                cbxAttribute.Items.Add(attribut);
            }
        }

        private void FetchAttribute()
        {
            // Repeated calls are cheap; the database is queried at most once per panel.
            if(_attribute != null)
                return;

            _attribute = new List<string>();
            try
            {
                List<Sprache> sprachen = new List<Sprache>();
                Dictionary<Sprache, List<string>> attribute = new Dictionary<Sprache, List<string>>();
                DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                {
                    // Queries titles in two languages, the fallback and the Wawi language found
                    // for the German ISO code, so an attribute has a chance to appear even when it
                    // is named in only one of them.
                    sprachen.Add(Sprache.WawiFallback);
                    sprachen.Add(TSpracheUsed.GetByIso(wawi, Sprache.Deutsch));
                    attribute = TAttributSprache.GetSprachenTitels(wawi, sprachen);
                });
                
                foreach (KeyValuePair<Sprache, List<string>> entry in attribute)
                {
                    // The nested try blocks let a bad entry be logged and skipped while the
                    // remaining entries are still collected.
                    try
                    {
                        foreach (string attr in entry.Value)
                        {
                            try
                            {
                                // Removes duplicates across languages: if the same title exists in
                                // both languages, it is added only once.
                                if (attr.HasContent() && !_attribute.Contains(attr))
                                {
                                    _attribute.Add(attr);
                                }
                            }
                            catch (Exception e3)
                            {
                                Log.Warning(e3);
                            }
                        }
                    }
                    catch (Exception e2)
                    {
                        Log.Warning(e2);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        private void AddCustomAttributToDgv(string customAttribut)
        {
            // Ignores names already in the grid, so a duplicate saved entry or a repeated add
            // produces one row.
            if(GetAttributFromDgv().ToList().Contains(customAttribut))
                return;

            // Cells are added in column order, text first and then the button, to match the
            // CustomAttribut and Delete columns.
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell
            {
                Value = customAttribut
            };
            row.Cells.Add(textCell);

            DataGridViewButtonCell buttonCell = new DataGridViewButtonCell
            {
                Value = _remove,
            };
            row.Cells.Add(buttonCell);

            dgvCustomAttribute.Rows.Add(row);
        }

        private IEnumerable<string> GetAttributFromDgv()
        {
            // -1 marks the column as not found; in that case the method yields nothing.
            int customAttributIndex = -1;
            if (dgvCustomAttribute.Columns.Contains(nameof(CustomAttribut)) &&
                dgvCustomAttribute.Columns[nameof(CustomAttribut)] != null)
            {
                customAttributIndex = dgvCustomAttribute.Columns[nameof(CustomAttribut)].DisplayIndex;
            }

            if (customAttributIndex == -1)
                yield break;

            foreach (DataGridViewRow row in dgvCustomAttribute.Rows)
            {
                string attribute = row.Cells[customAttributIndex].Value.ToString();
                if (attribute.HasContent())
                    yield return attribute;
            }
        }

        private void dgvCustomAttribute_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to clicks in the button column and ignores the header row, whose
            // RowIndex is -1.
            if (!(((DataGridView) sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn) || e.RowIndex < 0)
                return;

            int customAttributIndex = -1;
            if (dgvCustomAttribute.Columns.Contains(nameof(CustomAttribut)) &&
                dgvCustomAttribute.Columns[nameof(CustomAttribut)] != null)
            {
                customAttributIndex = dgvCustomAttribute.Columns[nameof(CustomAttribut)].DisplayIndex;
            }

            if (customAttributIndex == -1)
                return;

            try
            {
                string customAttribut = dgvCustomAttribute.Rows[e.RowIndex].Cells[customAttributIndex].Value.ToString();
                if (customAttribut.HasContent() && MessageBoxUnicornWithButtons.Show(true,
                        "Entfernen",
                        "Abbrechen",
                        customAttribut + " entfernen",
                        "Möchten Sie das Attribut\r\n" + customAttribut +
                        "\r\nnicht mehr an Check24Fashion im Feed übermitteln?\r\n\r\nBitte beachten Sie, dass dann der komplette Feed\r\ngelöscht und neu angelegt werden muss.\r\nDies kann u.U. bis zu 72h dauern.") == DialogResult.OK)
                {
                    // Removes only the grid row; the stored settings change when SaveSettings next
                    // runs.
                    dgvCustomAttribute.Rows.Remove(dgvCustomAttribute.Rows[e.RowIndex]);
                }
            }
            catch (Exception e2)
            {
                Log.Warning(e2);
            }
        }

        private void btnAddSelftHersteller_Click(object sender, EventArgs e)
        {
            // With nothing selected, SelectedItem is null, so customAttribut is null and the
            // method returns.
            string customAttribut = cbxAttribute.SelectedItem?.ToString();
            if(customAttribut.IsNullOrEmpty())
                return;

            if (MessageBoxUnicornWithButtons.Show(true,
                    "Hinzufügen",
                    "Abbrechen",
                    customAttribut + " hinzufügen",
                    "Möchten Sie das Attribut\r\n" + customAttribut +
                    "\r\nan Check24Fashion im Feed übermitteln?\r\n\r\nBitte beachten Sie, dass dann der komplette Feed\r\ngelöscht und neu angelegt werden muss.\r\nDies kann u.U. bis zu 72h dauern.") == DialogResult.OK)
            {
                // The confirmation appears even when the attribute is already listed, but
                // AddCustomAttributToDgv then adds no second row.
                AddCustomAttributToDgv(customAttribut);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid disallows user-added rows, so rows come only from AddCustomAttributToDgv, and
        /// both of its columns are read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvCustomAttribute = new DataGridView();
            this.CustomAttribut = new DataGridViewTextBoxColumn();
            this.Delete = new DataGridViewButtonColumn();
            this.lblSelfHerstellerTitle = new Label();
            this.cbxAttribute = new ComboBox();
            this.btnAddSelftHersteller = new Button();
            this.cheDisallowWawiInvoiceCreation = new CheckBox();
            ((ISupportInitialize)(this.dgvCustomAttribute)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvCustomAttribute
            // 
            this.dgvCustomAttribute.AllowUserToAddRows = false;
            this.dgvCustomAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvCustomAttribute.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCustomAttribute.Columns.AddRange(new DataGridViewColumn[] {
                this.CustomAttribut,
                this.Delete});
            this.dgvCustomAttribute.Location = new Point(3, 68);
            this.dgvCustomAttribute.Name = "dgvCustomAttribute";
            this.dgvCustomAttribute.RowHeadersVisible = false;
            this.dgvCustomAttribute.ScrollBars = ScrollBars.Vertical;
            this.dgvCustomAttribute.Size = new Size(409, 165);
            this.dgvCustomAttribute.TabIndex = 0;
            this.dgvCustomAttribute.CellContentClick += new DataGridViewCellEventHandler(this.dgvCustomAttribute_CellContentClick);
            // 
            // CustomAttribut
            // 
            this.CustomAttribut.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.CustomAttribut.HeaderText = "Attribut";
            this.CustomAttribut.Name = "CustomAttribut";
            this.CustomAttribut.ReadOnly = true;
            // 
            // Delete
            // 
            this.Delete.HeaderText = "Löschen";
            this.Delete.MinimumWidth = 60;
            this.Delete.Name = "Delete";
            this.Delete.ReadOnly = true;
            this.Delete.Width = 78;
            // 
            // lblSelfHerstellerTitle
            // 
            this.lblSelfHerstellerTitle.AutoSize = true;
            this.lblSelfHerstellerTitle.Location = new Point(9, 43);
            this.lblSelfHerstellerTitle.Name = "lblSelfHerstellerTitle";
            this.lblSelfHerstellerTitle.Size = new Size(125, 13);
            this.lblSelfHerstellerTitle.TabIndex = 3;
            this.lblSelfHerstellerTitle.Text = "Zu übertragene Attribute:";
            // 
            // cbxAttribute
            // 
            this.cbxAttribute.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbxAttribute.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxAttribute.FormattingEnabled = true;
            this.cbxAttribute.Location = new Point(3, 248);
            this.cbxAttribute.Name = "cbxAttribute";
            this.cbxAttribute.Size = new Size(328, 21);
            this.cbxAttribute.TabIndex = 1;
            // 
            // btnAddSelftHersteller
            // 
            this.btnAddSelftHersteller.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAddSelftHersteller.Location = new Point(337, 248);
            this.btnAddSelftHersteller.Name = "btnAddSelftHersteller";
            this.btnAddSelftHersteller.Size = new Size(75, 23);
            this.btnAddSelftHersteller.TabIndex = 2;
            this.btnAddSelftHersteller.Text = "Hinzufügen";
            this.btnAddSelftHersteller.UseVisualStyleBackColor = true;
            this.btnAddSelftHersteller.Click += new EventHandler(this.btnAddSelftHersteller_Click);
            // 
            // cheDisallowWawiInvoiceCreation
            // 
            this.cheDisallowWawiInvoiceCreation.AutoSize = true;
            this.cheDisallowWawiInvoiceCreation.Location = new Point(3, 12);
            this.cheDisallowWawiInvoiceCreation.Name = "cheDisallowWawiInvoiceCreation";
            this.cheDisallowWawiInvoiceCreation.Size = new Size(226, 17);
            this.cheDisallowWawiInvoiceCreation.TabIndex = 5;
            this.cheDisallowWawiInvoiceCreation.Text = "Verhindere Rechnungserzeugung in Wawi";
            this.cheDisallowWawiInvoiceCreation.UseVisualStyleBackColor = true;
            // 
            // Check24FashionSettingsPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.cheDisallowWawiInvoiceCreation);
            this.Controls.Add(this.btnAddSelftHersteller);
            this.Controls.Add(this.cbxAttribute);
            this.Controls.Add(this.lblSelfHerstellerTitle);
            this.Controls.Add(this.dgvCustomAttribute);
            this.Name = "Check24FashionSettingsPanel";
            this.Size = new Size(437, 276);
            ((ISupportInitialize)(this.dgvCustomAttribute)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
