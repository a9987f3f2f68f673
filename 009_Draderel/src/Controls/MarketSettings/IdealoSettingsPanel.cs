/*
 * Lets the user choose which attribute names are sent to idealo in the feed. Attribute names are
 * read once from the Wawi database for the fallback and German languages, deduplicated, and
 * offered in a drop-down list. Each chosen name becomes a grid row with a delete button, and both
 * adding and removing ask for confirmation first. LoadSettings converts the shop settings and
 * fills the grid, and SaveSettings writes the grid's names back into that same settings object, so
 * LoadSettings has to run before SaveSettings.
 */
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Wawi.JTL.NewTable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Database;

namespace Draderel.Controls.MarketSettings
{
    internal class IdealoSettingsPanel : MarketSpecificSettingsPanel
    {
        #region Felder & Eigenschaften
        /// <summary>
        /// Set by LoadSettings and written by SaveSettings; it is null until LoadSettings runs.
        /// </summary>
        private IdealoShopSettings _settings;
        private readonly Shop _shop;
        /// <summary>
        /// Distinct, non-empty attribute names from the database, in the order they were first met;
        /// it is the source for both the drop-down and the LoadSettings filter.
        /// </summary>
        private List<string> _attribute;
        private bool _attributeLoaded;
        public override Marketplaces Market { get; } = Marketplaces.idealo;
        /// <summary>
        /// Caption of every delete button cell. It is static, so all instances share it, and each
        /// constructor call overwrites it with the current language text.
        /// </summary>
        private static string _remove;
        #endregion

        #region Konstruktoren / LoadSettings(Methoden für Laden / Speichern der Einstellungen von / auf Form)

        /// <summary>
        /// If building the controls fails, the error is logged, a message is shown and the
        /// application is asked to exit; the attribute fetch and drop-down fill follow either way.
        /// </summary>
        internal IdealoSettingsPanel(Shop shop)
        {
            _shop = shop;
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, useExceptionHandler: false, paramLogLevel: Log.LogLevel.Error);
                Application.Exit();
            }

            FetchAttribute();
            FillCbxAttribute();
        }
        private void InitializeLanguage() {
            _remove = LanguageModel.GetText("txtDelete");
        }

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<IdealoShopSettings>();

            FetchAttribute();
            // Stored names that are no longer in the database list are left out of the grid, so
            // the next SaveSettings drops them. Example: stored ["Farbe","Alt"] with only "Farbe"
            // in the database gives a grid of one row and a saved list of ["Farbe"].
            foreach (string attribute in _settings.CustomAttributes)
            {
                if (_attribute.Contains(attribute))
                {
                    AddCustomAttributToDgv(attribute);
                }
            }
        }

        public override void SaveSettings()
        {
            // Replaces the whole stored list with the grid rows, in grid order.
            _settings.CustomAttributes = GetAttributFromDgv().ToList();
        }
        #endregion

        #region Functionen
        /// <summary>
        /// Appends items without clearing the list first; only the constructor calls it.
        /// </summary>
        private void FillCbxAttribute() {
            FetchAttribute();
            foreach (string item in _attribute) {
                cbxAttribute.Items.Add(item);
            }
        }
        private void FetchAttribute() {
            // Only the first successful call loads anything. The constructor, FillCbxAttribute and
            // LoadSettings all call this method. The list is created before the database call, so
            // if the call fails it stays empty until the next call fetches it again.
            if (_attributeLoaded) return; // Nur einmal laden. 
            _attribute = new List<string>();
            try
            {
                List<Sprache> sprachen = new List<Sprache>();
                Dictionary<Sprache, List<string>> attribute = new Dictionary<Sprache, List<string>>();
                DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                {
                    // Titles are requested for two languages: the Wawi fallback and German.
                    sprachen.Add(Sprache.WawiFallback);
                    sprachen.Add(TSpracheUsed.GetByIso(wawi, Sprache.Deutsch));
                    attribute = TAttributSprache.GetSprachenTitels(wawi, sprachen);
                });
                // Reached only when DoWithWawi returns without throwing; until then, later calls
                // try the database again.
                _attributeLoaded = true;
                foreach (KeyValuePair<Sprache, List<string>> item in attribute)
                {
                    try
                    {
                        foreach (string value in item.Value)
                        {
                            try
                            {
                                // Merges the per-language lists into one. A name that appears in
                                // both languages, such as "Farbe", is added only once, and entries
                                // for which HasContent is false are skipped.
                                if (value.HasContent() && !_attribute.Contains(value))
                                {
                                    _attribute.Add(value);
                                }
                            } catch (Exception ex)
                            {
                                Log.Warning(ex);
                            }
                        }
                    } catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Rows are created only here, because the grid does not let the user add rows. The row
        /// holds the name cell followed by a button cell, which matches the designer column order.
        /// </summary>
        private void AddCustomAttributToDgv(string customAttribut)
        {
            // Prevents the same attribute from appearing twice, both when loading settings and
            // when the user adds one.
            if (GetAttributFromDgv().ToList().Contains(customAttribut))
            {
                return;
            }

            var row = new DataGridViewRow();
            var customAttributeCell = new DataGridViewTextBoxCell
            {
                Value = customAttribut
            };

            row.Cells.Add(customAttributeCell);
            var btnCell = new DataGridViewButtonCell
            {
                Value = _remove
            };
            row.Cells.Add(btnCell);
            dgvCustomAttribute.Rows.Add(row);
        }

        /// <summary>
        /// returns all attributes entered in the grid
        /// </summary>
        /// <returns>the attribute names</returns>
        private IEnumerable<string> GetAttributFromDgv()
        {
            // Stays -1 when the attribute column is missing; in that case the method yields
            // nothing.
            int customAttributeColumnIndex = -1;
            if (dgvCustomAttribute.Columns.Contains(CustomAttribut.Name) &&
                dgvCustomAttribute.Columns[CustomAttribut.Name] != null)
            {
                customAttributeColumnIndex = dgvCustomAttribute.Columns[CustomAttribut.Name].DisplayIndex;
            }

            if (customAttributeColumnIndex == -1)
            {
                yield break;
            }

            foreach (DataGridViewRow row in dgvCustomAttribute.Rows)
            {
                var customAttribute = row.Cells[customAttributeColumnIndex].Value.ToString();
                // Rows whose text fails HasContent are not returned, so they are not saved.
                if (customAttribute.HasContent())
                {
                    yield return customAttribute;
                }
            }
        }
        #endregion

        #region Clicks / Changes
        private void dgvCustomAttribute_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only button-column clicks count. A click on the header row reports a RowIndex of -1
            // and is ignored.
            if (!(((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn) || e.RowIndex < 0)
            {
                return;
            }

            int customAttributeColumnIndex = -1;
            if (dgvCustomAttribute.Columns.Contains(CustomAttribut.Name) &&
                dgvCustomAttribute.Columns[CustomAttribut.Name] != null)
            {
                customAttributeColumnIndex = dgvCustomAttribute.Columns[CustomAttribut.Name].DisplayIndex;
            }

            if (customAttributeColumnIndex == -1)
            {
                return;
            }
            try { 
                var customAttribut = dgvCustomAttribute.Rows[e.RowIndex].Cells[customAttributeColumnIndex].Value
                    .ToString();
                if (customAttribut.HasContent())
                {
                    // The row is removed only when the dialog returns OK; cancelling leaves the
                    // grid unchanged.
                    if(MessageBoxUnicornWithButtons.Show(true, "Entfernen", "Abbrechen", customAttribut + " entfernen", "Möchten Sie das Attribut\r\n" + customAttribut + "\r\nnicht mehr an idealo im Feed übermitteln?\r\n\r\nBitte beachten Sie, dass dann der komplette Feed\r\ngelöscht und neu angelegt werden muss.\r\nDies kann u.U. bis zu 72h dauern.") == DialogResult.OK) {
                        dgvCustomAttribute.Rows.Remove(dgvCustomAttribute.Rows[e.RowIndex]);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private void btnAddSelftHersteller_Click(object sender, EventArgs e)
        {
            // Nothing selected in the drop-down means nothing to add.
            if (cbxAttribute.SelectedItem == null)
            {
                return;
            }
            string customAttribut = cbxAttribute.SelectedItem.ToString();
            if (customAttribut.HasContent())
            {
                // Same confirmation pattern as removal; the duplicate check is done inside
                // AddCustomAttributToDgv.
                if (MessageBoxUnicornWithButtons.Show(true, "Hinzufügen", "Abbrechen", customAttribut + " hinzufügen", "Möchten Sie das Attribut\r\n" + customAttribut + "\r\nan idealo im Feed übermitteln?\r\n\r\nBitte beachten Sie, dass dann der komplette Feed\r\ngelöscht und neu angelegt werden muss.\r\nDies kann u.U. bis zu 72h dauern.") == DialogResult.OK)
                {
                    AddCustomAttributToDgv(customAttribut);
                }
            }
        }

        #endregion

        #region Designer / public Methods / eventreplacement
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has AllowUserToAddRows off and a read-only name column, and the drop-down uses
        /// DropDownList. As a result, attribute names can enter only through the loaded list.
        /// </summary>
        private void InitializeComponent()
        {
            dgvCustomAttribute = new System.Windows.Forms.DataGridView();
            CustomAttribut = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Delete = new System.Windows.Forms.DataGridViewButtonColumn();
            lblSelfHerstellerTitle = new System.Windows.Forms.Label();
            cbxAttribute = new System.Windows.Forms.ComboBox();
            btnAddSelftHersteller = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)dgvCustomAttribute).BeginInit();
            SuspendLayout();
            // 
            // dgvCustomAttribute
            // 
            dgvCustomAttribute.AllowUserToAddRows = false;
            dgvCustomAttribute.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dgvCustomAttribute.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvCustomAttribute.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { CustomAttribut, Delete });
            dgvCustomAttribute.Location = new System.Drawing.Point(3, 31);
            dgvCustomAttribute.Name = "dgvCustomAttribute";
            dgvCustomAttribute.RowHeadersVisible = false;
            dgvCustomAttribute.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            dgvCustomAttribute.Size = new System.Drawing.Size(409, 165);
            dgvCustomAttribute.TabIndex = 0;
            dgvCustomAttribute.CellContentClick += dgvCustomAttribute_CellContentClick;
            // 
            // CustomAttribut
            // 
            CustomAttribut.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            CustomAttribut.HeaderText = "Attribut";
            CustomAttribut.Name = "CustomAttribut";
            CustomAttribut.ReadOnly = true;
            // 
            // Delete
            // 
            Delete.HeaderText = "Löschen";
            Delete.MinimumWidth = 60;
            Delete.Name = "Delete";
            Delete.ReadOnly = true;
            Delete.Width = 78;
            // 
            // lblSelfHerstellerTitle
            // 
            lblSelfHerstellerTitle.AutoSize = true;
            lblSelfHerstellerTitle.Location = new System.Drawing.Point(9, 6);
            lblSelfHerstellerTitle.Name = "lblSelfHerstellerTitle";
            lblSelfHerstellerTitle.Size = new System.Drawing.Size(125, 13);
            lblSelfHerstellerTitle.TabIndex = 3;
            lblSelfHerstellerTitle.Text = "Zu übertragene Attribute:";
            // 
            // cbxAttribute
            // 
            cbxAttribute.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbxAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxAttribute.FormattingEnabled = true;
            cbxAttribute.Location = new System.Drawing.Point(3, 211);
            cbxAttribute.Name = "cbxAttribute";
            cbxAttribute.Size = new System.Drawing.Size(328, 21);
            cbxAttribute.TabIndex = 1;
            // 
            // btnAddSelftHersteller
            // 
            btnAddSelftHersteller.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnAddSelftHersteller.Location = new System.Drawing.Point(337, 211);
            btnAddSelftHersteller.Name = "btnAddSelftHersteller";
            btnAddSelftHersteller.Size = new System.Drawing.Size(75, 23);
            btnAddSelftHersteller.TabIndex = 2;
            btnAddSelftHersteller.Text = "Hinzufügen";
            btnAddSelftHersteller.UseVisualStyleBackColor = true;
            btnAddSelftHersteller.Click += btnAddSelftHersteller_Click;
            // 
            // IdealoSettingsPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(btnAddSelftHersteller);
            Controls.Add(cbxAttribute);
            Controls.Add(lblSelfHerstellerTitle);
            Controls.Add(dgvCustomAttribute);
            Name = "IdealoSettingsPanel";
            Size = new System.Drawing.Size(437, 276);
            ((System.ComponentModel.ISupportInitialize)dgvCustomAttribute).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Designer-held components, released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgvCustomAttribute;
        private System.Windows.Forms.DataGridViewTextBoxColumn CustomAttribut;
        private System.Windows.Forms.DataGridViewButtonColumn Delete;
        private System.Windows.Forms.Label lblSelfHerstellerTitle;
        private System.Windows.Forms.ComboBox cbxAttribute;
        private System.Windows.Forms.Button btnAddSelftHersteller;
        #endregion
    }
}
