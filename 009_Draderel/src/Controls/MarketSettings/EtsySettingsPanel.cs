/*
 * Shows a settings panel for one Etsy shop that maps checkboxes and text boxes to EtsyShopSettings
 * fields and keeps a grid of manufacturers marked as self-made. LoadSettings converts the generic
 * settings. When JtlAccess is set, it reads the manufacturers from the shop's Wawi once, fills the
 * combo box and adds grid rows for the stored ids. SaveSettings turns the grid's names back into
 * ids through that same dictionary. The _loading flag keeps confirmation dialogs from appearing
 * while LoadSettings restores values. The buttons add or remove grid rows, and the clean button
 * starts an Etsy cleanup through a marketplace connector after the user confirms.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Marketplace.Etsy;
using Draderel.Wawi.JTL;
using Application = System.Windows.Forms.Application;

#endregion

namespace Draderel.Controls.MarketSettings {
    /// <inheritdoc />
    /// <summary>
    /// etsy interface settings
    /// </summary>
    /// <seealso cref="T:Draderel.Controls.MarketSettings.MarketSpecificSettingsPanel" />
    internal class EtsySettingsPanel : MarketSpecificSettingsPanel {
        public override Marketplaces Market { get; } = Marketplaces.Etsy;

        private EtsyShopSettings      _settings;
        private readonly Data.Shop    _shop;

        /// <summary>
        /// Maps manufacturer id to name and is filled once by LoadHersteller. It stays null when
        /// JtlAccess is empty, and SaveSettings then leaves EtsySelfHersteller unchanged.
        /// </summary>
        private Dictionary<long, string> _hersteller;

        /// <summary>
        /// Caption for the delete-button cells. Because it is static, all panel instances share the
        /// value set last by InitializeLanguage.
        /// </summary>
        private static string _remove;
        /// <summary>
        /// True only while LoadSettings runs, so the handlers do not open dialogs for values that
        /// are just being restored.
        /// </summary>
        private        bool   _loading;

        /// <summary>
        /// Name of the manufacturer column, used to locate it in the grid.
        /// </summary>
        private const string CsSelfHersteller = "SelfHersteller";

        private IContainer                  components;
        private DataGridView                dgvSelfHersteller;
        private DataGridViewTextBoxColumn   SelfHersteller;
        private DataGridViewButtonColumn    Delete;
        private Label                       lblSelfHerstellerTitle;
        private ComboBox                    cbxSelfHersteller;
        private Button                      btnAddSelftHersteller;
        private CheckBox                    cbAlwaysDraft;
        private CheckBox                    cbxNoGrundpreis;
        private CheckBox                    cbxDontUpdateWhoMadeIsSupply;
        private TextBox                     txtWhenMade;
        private Label                       lblWhoMade;
        private ToolTip                     toolTip1;
        private Label                       lblWhenMade;
        private TextBox                     txtWhoMade;
        private CheckBox                    cbxNoPictureChanges;
        private Button                      btnCleanEtsy;
        private CheckBox                    cbxCheckExpired;
        private CheckBox                    cbxDeleteNotUnicornPictures;

        internal EtsySettingsPanel(Data.Shop shop) {
            _shop = shop;

            try {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex) {
                Log.Warning(ex);

                ExceptionUtils.DoCatched(() => {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Fatal);

                Application.Exit();
            }

            // Stops the mouse wheel from changing the selection while the list is closed.
            cbxSelfHersteller.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
        }

        private void InitializeLanguage() {
            _remove = LanguageModel.GetText("txtDelete");
        }

        /// <summary>
        /// WinForms passes HandledMouseEventArgs for MouseWheel. Marking the event handled stops a
        /// closed combo box from cycling through its items while the user scrolls the panel.
        /// </summary>
        private void comboBoxIgnoreMouseWheel_MouseWheel(object sender, MouseEventArgs e) {
            if (!((ComboBox) sender).DroppedDown) {
                ((HandledMouseEventArgs) e).Handled = true;
            }
        }

        public override void LoadSettings(ShopSettings settings) {
            _loading = true;

            _settings = settings.To<EtsyShopSettings>();

            // Manufacturer names come only from the Wawi, so without JtlAccess no rows are added.
            if (!_settings.JtlAccess.IsNullOrEmpty()) {
                LoadHersteller();

                // Stored ids with no entry in the dictionary, such as an id of 0 or one with a
                // blank name, are skipped without notice.
                foreach (var e in _settings.EtsySelfHersteller) {
                    if (_hersteller.ContainsKey(e)) {
                        AddSelfHerstellerToDgv(_hersteller[e]);
                    }
                }
            }

            cbAlwaysDraft.Checked = _settings.AlwasyDraft;
            cbxCheckExpired.Checked = _settings.CheckExpiredListingsEveryDay;

            cbxNoGrundpreis.Checked = _settings.NoGrundpreisImTitel;
            cbxDontUpdateWhoMadeIsSupply.Checked = _settings.DontUpdateWhoMadeIsSupply;
            txtWhenMade.Text = _settings.WhenMadeFallback;
            txtWhoMade.Text = _settings.WhoMadeFallback;
            cbxNoPictureChanges.Checked = _settings.NoPictureChanges;
            cbxDeleteNotUnicornPictures.Checked = _settings.DeleteNotUnicornPictures;

            _loading = false;
        }

        public override void SaveSettings() {
            var selfHersteller = new List<string>();

            // Gathers distinct names; for example, grid rows A, A, B give [A, B].
            foreach (var h in GetHerstellersFromDgv()) {
                if (!selfHersteller.Contains(h)) {
                    selfHersteller.Add(h);
                }
            }

            if (_hersteller != null) {
                // Maps names back to ids. Every id whose name matches is kept, and ids missing
                // from the dictionary are dropped. Example: {1:A, 2:B, 3:A} with grid [A] gives
                // [1, 3].
                _settings.EtsySelfHersteller = _hersteller.Where(h => selfHersteller.Contains(h.Value)).Select(v => v.Key)
                    .ToList();
            }

            _settings.AlwasyDraft = cbAlwaysDraft.Checked;
            _settings.CheckExpiredListingsEveryDay = cbxCheckExpired.Checked;

            _settings.NoGrundpreisImTitel = cbxNoGrundpreis.Checked;
            _settings.DontUpdateWhoMadeIsSupply = cbxDontUpdateWhoMadeIsSupply.Checked;
            _settings.WhenMadeFallback = txtWhenMade.Text;
            var whoMade = txtWhoMade.Text;

            // Offers to replace the apostrophe spelling with the tooltip's wording; any other
            // text, or a No answer, is saved exactly as typed.
            if (whoMade.Equals("Ich war's", StringComparison.CurrentCultureIgnoreCase)) {
                if (MessageBox.Show(@"Meinten Sie Vielleicht >Ich war es< wie es im ToolTip steht?", @"Siehe Tooltip",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes) {
                    whoMade = "Ich war es";
                }
            }

            _settings.WhoMadeFallback = whoMade;
            _settings.NoPictureChanges = cbxNoPictureChanges.Checked;
            _settings.DeleteNotUnicornPictures = cbxDeleteNotUnicornPictures.Checked;
        }

        private void LoadHersteller() {
            // Loads at most once per panel, so later LoadSettings calls reuse the dictionary and
            // do not add duplicate combo items.
            if (_hersteller != null) {
                return;
            }

            // Drops entries with a non-positive WawiId or a blank name. ToDictionary throws if two
            // remaining entries share a WawiId.
            _hersteller = _shop.Wawi.GetOldOrNew<Wawi.JTL.Table.THersteller, Wawi.JTL.NewTable.THersteller, Hersteller>()
                .Where(x => x.WawiId > 0 && !string.IsNullOrWhiteSpace(x.Name)).Select(
                    x => new {
                        k = x.WawiId, v = x.Name
                    }).ToDictionary(k => k.k, v => v.v);

            foreach (var h in _hersteller) {
                cbxSelfHersteller.Items.Add(h.Value);
            }
        }

        private void AddSelfHerstellerToDgv(string hersteller) {
            // Adding a name that is already listed does nothing, so the grid holds each name at
            // most once.
            if (GetHerstellersFromDgv().ToList().Contains(hersteller)) {
                return;
            }

            // Builds cells by hand in column order: the name first, then a delete button showing
            // _remove.
            var r = new DataGridViewRow();

            var herstellerCell = new DataGridViewTextBoxCell {
                Value = hersteller
            };

            r.Cells.Add(herstellerCell);

            var deleteCell = new DataGridViewButtonCell {
                Value = _remove
            };

            r.Cells.Add(deleteCell);

            dgvSelfHersteller.Rows.Add(r);
        }

        private IEnumerable<string> GetHerstellersFromDgv() {
            // Finds the column by name and uses its DisplayIndex as the cell index; if the column
            // is missing, nothing is yielded.
            var dgvColumElement = -1;

            if (dgvSelfHersteller.Columns.Contains(CsSelfHersteller) && dgvSelfHersteller.Columns[CsSelfHersteller] != null) {
                dgvColumElement = dgvSelfHersteller.Columns[CsSelfHersteller].DisplayIndex;
            }

            if (dgvColumElement == -1) {
                yield break;
            }

            foreach (DataGridViewRow r in dgvSelfHersteller.Rows) {
                var v = r.Cells[dgvColumElement].Value.ToString();

                // Values without content are left out of the result.
                if (v.HasContent()) {
                    yield return v;
                }
            }
        }

        private void dgvSelfHersteller_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            // Only clicks on button cells in data rows continue; header clicks arrive with
            // RowIndex -1.
            if (!(((DataGridView) sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn) || e.RowIndex < 0) {
                return;
            }

            var dgvColumElement = -1;

            if (dgvSelfHersteller.Columns.Contains(CsSelfHersteller) && dgvSelfHersteller.Columns[CsSelfHersteller] != null) {
                dgvColumElement = dgvSelfHersteller.Columns[CsSelfHersteller].DisplayIndex;
            }

            if (dgvColumElement == -1) {
                return;
            }

            // Removes the row only after confirmation; any exception while reading the cell or
            // removing the row is logged and swallowed.
            try {
                var h = dgvSelfHersteller.Rows[e.RowIndex].Cells[dgvColumElement].Value.ToString();

                if (MessageBoxUnicornWithButtons.Show(true, "Entfernen", "Abbrechen", $"{h} entfernen",
                        "Möchten Sie den Hersteller " + h + " nicht mehr\r\n" +
                        "als \"selbst hergestellt\" - Hersteller für Etsy definieren ?") == DialogResult.OK) {
                    dgvSelfHersteller.Rows.Remove(dgvSelfHersteller.Rows[e.RowIndex]);
                }
            }
            catch (Exception ex) {
                Log.Warning(ex);
            }
        }

        private void btnAddSelftHersteller_Click(object sender, EventArgs e) {
            // Nothing is added unless the selected item has content.
            var v = cbxSelfHersteller.SelectedItem?.ToString();

            if (v.HasContent()) {
                AddSelfHerstellerToDgv(v);
            }
        }

        private void cbxNoGrundpreis_CheckedChanged(object sender, EventArgs e) {
            if (_loading) {
                return;
            }

            // Only switching the option on asks for confirmation. Cancelling unchecks the box,
            // which re-enters this handler and returns at this check.
            if (!cbxNoGrundpreis.Checked) {
                return;
            }

            if (MessageBoxUnicornWithButtons.Show(true, "Sicher", "Abbrechen", "Sind Sie sicher?", "\r\n" +
                    "Bitte informieren Sie sich vorher warum wir den Grundpreis im Titel anzeigen\r\n" +
                    "\r\n" +
                    "https://www.google.com/search?q=etsy+grundpreis+abmahnung\r\n" +
                    "\r\n" +
                    "Danke") != DialogResult.OK) {
                cbxNoGrundpreis.Checked = false;
            }
        }

        private void btnCleanEtsy_Click(object sender, EventArgs e) {
            // Keeps the cleanup from starting while settings are being loaded.
            if (_loading) {
                return;
            }

            if (MessageBoxUnicornWithButtons.Show(true, "Okay", "Abbrechen", "Sind Sie sicher?", "\r\n" +
                    "Durch diese Funktion wird beim nächsten Update auf Etsy aufgeräumt.\r\n" +
                    "Das heisst, dass alle nicht mit Unicorn verbundenen Artikel auf Etsy\r\n" +
                    "von aktiv auf deaktiviert gesetzt werden\r\n" +
                    "sowie alle unbekannten Entwürfe gelöscht werden.\r\n" +
                    "\r\n" +
                    "Mit dieser Hilfe ist es möglich Duplikate zu identifizieren.") != DialogResult.OK) {
                return;
            }

            // Creates a connector for this shop. If the result is not an EtsyConnector, the
            // null-conditional calls do nothing. OnCreate runs before CleanEtsyNow.
            var etsyConnector = MarketplaceConnectors.Create(_shop.UnicornShop) as EtsyConnector;

            etsyConnector?.OnCreate();
            etsyConnector?.CleanEtsyNow();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(EtsySettingsPanel));
            dgvSelfHersteller = new DataGridView();
            SelfHersteller = new DataGridViewTextBoxColumn();
            Delete = new DataGridViewButtonColumn();
            lblSelfHerstellerTitle = new Label();
            cbxSelfHersteller = new ComboBox();
            btnAddSelftHersteller = new Button();
            cbAlwaysDraft = new CheckBox();
            cbxNoGrundpreis = new CheckBox();
            cbxDontUpdateWhoMadeIsSupply = new CheckBox();
            txtWhenMade = new TextBox();
            lblWhoMade = new Label();
            toolTip1 = new ToolTip(components);
            lblWhenMade = new Label();
            txtWhoMade = new TextBox();
            cbxNoPictureChanges = new CheckBox();
            btnCleanEtsy = new Button();
            cbxCheckExpired = new CheckBox();
            cbxDeleteNotUnicornPictures = new CheckBox();
            ((ISupportInitialize) dgvSelfHersteller).BeginInit();
            SuspendLayout();
            // 
            // dgvSelfHersteller
            // 
            dgvSelfHersteller.AllowUserToAddRows = false;
            dgvSelfHersteller.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvSelfHersteller.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSelfHersteller.Columns.AddRange(new DataGridViewColumn[] {
                SelfHersteller, Delete
            });
            dgvSelfHersteller.Location = new System.Drawing.Point(13, 264);
            dgvSelfHersteller.Name = "dgvSelfHersteller";
            dgvSelfHersteller.RowHeadersVisible = false;
            dgvSelfHersteller.ScrollBars = ScrollBars.Vertical;
            dgvSelfHersteller.Size = new System.Drawing.Size(409, 183);
            dgvSelfHersteller.TabIndex = 0;
            dgvSelfHersteller.CellContentClick += dgvSelfHersteller_CellContentClick;
            // 
            // SelfHersteller
            // 
            SelfHersteller.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            SelfHersteller.HeaderText = "Hersteller";
            SelfHersteller.Name = CsSelfHersteller;
            SelfHersteller.ReadOnly = true;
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
            lblSelfHerstellerTitle.Location = new System.Drawing.Point(10, 240);
            lblSelfHerstellerTitle.Name = "lblSelfHerstellerTitle";
            lblSelfHerstellerTitle.Size = new System.Drawing.Size(208, 13);
            lblSelfHerstellerTitle.TabIndex = 3;
            lblSelfHerstellerTitle.Text = "Als \"selbst hergestellt\" definierte Hersteller:";
            // 
            // cbxSelfHersteller
            // 
            cbxSelfHersteller.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            cbxSelfHersteller.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxSelfHersteller.FormattingEnabled = true;
            cbxSelfHersteller.Location = new System.Drawing.Point(13, 453);
            cbxSelfHersteller.Name = "cbxSelfHersteller";
            cbxSelfHersteller.Size = new System.Drawing.Size(328, 21);
            cbxSelfHersteller.TabIndex = 1;
            // 
            // btnAddSelftHersteller
            // 
            btnAddSelftHersteller.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAddSelftHersteller.Location = new System.Drawing.Point(347, 453);
            btnAddSelftHersteller.Name = "btnAddSelftHersteller";
            btnAddSelftHersteller.Size = new System.Drawing.Size(75, 23);
            btnAddSelftHersteller.TabIndex = 2;
            btnAddSelftHersteller.Text = "Hinzufügen";
            btnAddSelftHersteller.UseVisualStyleBackColor = true;
            btnAddSelftHersteller.Click += btnAddSelftHersteller_Click;
            // 
            // cbAlwaysDraft
            // 
            cbAlwaysDraft.AutoSize = true;
            cbAlwaysDraft.Location = new System.Drawing.Point(13, 20);
            cbAlwaysDraft.Name = "cbAlwaysDraft";
            cbAlwaysDraft.Size = new System.Drawing.Size(257, 17);
            cbAlwaysDraft.TabIndex = 4;
            cbAlwaysDraft.Text = "Artikel immer als Entwurf / Inaktiv anlegen lassen";
            cbAlwaysDraft.UseVisualStyleBackColor = true;
            // 
            // cbxNoGrundpreis
            // 
            cbxNoGrundpreis.AutoSize = true;
            cbxNoGrundpreis.Location = new System.Drawing.Point(13, 66);
            cbxNoGrundpreis.Name = "cbxNoGrundpreis";
            cbxNoGrundpreis.Size = new System.Drawing.Size(230, 17);
            cbxNoGrundpreis.TabIndex = 6;
            cbxNoGrundpreis.Text = "Keinen Grundpreis im Titel (Abmahngefahr!)";
            cbxNoGrundpreis.UseVisualStyleBackColor = true;
            cbxNoGrundpreis.CheckedChanged += cbxNoGrundpreis_CheckedChanged;
            // 
            // cbxDontUpdateWhoMadeIsSupply
            // 
            cbxDontUpdateWhoMadeIsSupply.AutoSize = true;
            cbxDontUpdateWhoMadeIsSupply.Location = new System.Drawing.Point(13, 155);
            cbxDontUpdateWhoMadeIsSupply.Name = "cbxDontUpdateWhoMadeIsSupply";
            cbxDontUpdateWhoMadeIsSupply.Size = new System.Drawing.Size(316, 17);
            cbxDontUpdateWhoMadeIsSupply.TabIndex = 8;
            cbxDontUpdateWhoMadeIsSupply.Text = "Weder who_made noch is_supply updaten (Wiederverkäufer)";
            cbxDontUpdateWhoMadeIsSupply.UseVisualStyleBackColor = true;
            // 
            // txtWhenMade
            // 
            txtWhenMade.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtWhenMade.Location = new System.Drawing.Point(124, 204);
            txtWhenMade.Name = "txtWhenMade";
            txtWhenMade.Size = new System.Drawing.Size(298, 20);
            txtWhenMade.TabIndex = 9;
            toolTip1.SetToolTip(txtWhenMade, resources.GetString("txtWhenMade.ToolTip"));
            // 
            // lblWhoMade
            // 
            lblWhoMade.AutoSize = true;
            lblWhoMade.Location = new System.Drawing.Point(10, 181);
            lblWhoMade.Name = "lblWhoMade";
            lblWhoMade.Size = new System.Drawing.Size(102, 13);
            lblWhoMade.TabIndex = 10;
            lblWhoMade.Text = "Fallback who_made";
            toolTip1.SetToolTip(lblWhoMade,
                "Wer hat es hergestellt - dieser Wert wird nach Etsy übertragen, falls kein Wert im Artikelattribut ist");
            // 
            // lblWhenMade
            // 
            lblWhenMade.AutoSize = true;
            lblWhenMade.Location = new System.Drawing.Point(10, 207);
            lblWhenMade.Name = "lblWhenMade";
            lblWhenMade.Size = new System.Drawing.Size(108, 13);
            lblWhenMade.TabIndex = 12;
            lblWhenMade.Text = "Fallback when_made";
            toolTip1.SetToolTip(lblWhenMade,
                "Wann hergestellt - dieser Wert wird nach Etsy übertragen, falls kein Wert im Artikelattribut ist");
            // 
            // txtWhoMade
            // 
            txtWhoMade.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtWhoMade.Location = new System.Drawing.Point(124, 178);
            txtWhoMade.Name = "txtWhoMade";
            txtWhoMade.Size = new System.Drawing.Size(298, 20);
            txtWhoMade.TabIndex = 11;
            toolTip1.SetToolTip(txtWhoMade,
                "Mögliche Werte:\r\nIch war es\r\nEin Mitglied meines Shops\r\nEine andere Firma oder Person");
            // 
            // cbxNoPictureChanges
            // 
            cbxNoPictureChanges.AutoSize = true;
            cbxNoPictureChanges.Location = new System.Drawing.Point(13, 89);
            cbxNoPictureChanges.Name = "cbxNoPictureChanges";
            cbxNoPictureChanges.Size = new System.Drawing.Size(268, 17);
            cbxNoPictureChanges.TabIndex = 13;
            cbxNoPictureChanges.Text = "Keine nachträglichen Bilder Updates / Löschungen";
            cbxNoPictureChanges.UseVisualStyleBackColor = true;
            // 
            // btnCleanEtsy
            // 
            btnCleanEtsy.Location = new System.Drawing.Point(323, 230);
            btnCleanEtsy.Name = "btnCleanEtsy";
            btnCleanEtsy.Size = new System.Drawing.Size(99, 23);
            btnCleanEtsy.TabIndex = 14;
            btnCleanEtsy.Text = "Shop Aufräumen";
            btnCleanEtsy.UseVisualStyleBackColor = true;
            btnCleanEtsy.Click += btnCleanEtsy_Click;
            // 
            // cbxCheckExpired
            // 
            cbxCheckExpired.AutoSize = true;
            cbxCheckExpired.Location = new System.Drawing.Point(13, 43);
            cbxCheckExpired.Name = "cbxCheckExpired";
            cbxCheckExpired.Size = new System.Drawing.Size(284, 17);
            cbxCheckExpired.TabIndex = 15;
            cbxCheckExpired.Text = "Abgelaufene Artikel auf Etsy täglich aktivieren (Kosten)";
            cbxCheckExpired.UseVisualStyleBackColor = true;
            // 
            // cbxDeleteNotUnicornPictures
            // 
            cbxDeleteNotUnicornPictures.AutoSize = true;
            cbxDeleteNotUnicornPictures.Location = new System.Drawing.Point(13, 112);
            cbxDeleteNotUnicornPictures.Name = "cbxDeleteNotUnicornPictures";
            cbxDeleteNotUnicornPictures.Size = new System.Drawing.Size(205, 17);
            cbxDeleteNotUnicornPictures.TabIndex = 16;
            cbxDeleteNotUnicornPictures.Text = "Nicht-Wawi Bilder löschen (Dubletten)";
            cbxDeleteNotUnicornPictures.UseVisualStyleBackColor = true;
            // 
            // EtsySettingsPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(cbxDeleteNotUnicornPictures);
            Controls.Add(cbxCheckExpired);
            Controls.Add(btnCleanEtsy);
            Controls.Add(cbxNoPictureChanges);
            Controls.Add(lblWhenMade);
            Controls.Add(txtWhoMade);
            Controls.Add(lblWhoMade);
            Controls.Add(txtWhenMade);
            Controls.Add(cbxDontUpdateWhoMadeIsSupply);
            Controls.Add(cbxNoGrundpreis);
            Controls.Add(cbAlwaysDraft);
            Controls.Add(btnAddSelftHersteller);
            Controls.Add(cbxSelfHersteller);
            Controls.Add(lblSelfHerstellerTitle);
            Controls.Add(dgvSelfHersteller);
            Name = "EtsySettingsPanel";
            Size = new System.Drawing.Size(437, 479);
            ((ISupportInitialize) dgvSelfHersteller).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
