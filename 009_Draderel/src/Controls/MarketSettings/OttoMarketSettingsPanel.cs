/*
 * Edits the settings of one marketplace shop, mainly a grid that maps each Wawi item condition to
 * one of the return conditions the marketplace connector allows. LoadSettings builds the grid from
 * the connector's allowed conditions and the Wawi condition list. It also fills two lookups that
 * link the shown texts to a Wawi id and to a Condition value. SaveSettings reads the grid back
 * through those same lookups, so it relies on LoadSettings having run. Three check boxes carry
 * flags, and the invoice box can push its state to existing Wawi orders. A button enables request
 * logging for 15 minutes and saves immediately.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Marketplace.OttoMarket.Model.Returns.v2;
using Condition = Draderel.Marketplace.OttoMarket.Model.Returns.v2.Condition;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Controls.MarketSettings
{
    internal class OttoMarketSettingsPanel : MarketSpecificSettingsPanel
    {
        private OttoMarketShopSettings _settings;
        private readonly Shop _shop;

        #region Language

        /// <summary>
        /// These fields are static, so every constructor call rewrites them. _bitte_auswaehlen is
        /// the first item of every combo cell, and SaveSettings skips rows that still show it.
        /// </summary>
        private static string _bitte_auswaehlen;
        private static string _wawi_zustand;
        private static string _otto_zustand;

        #endregion

        public override Marketplaces Market { get; } = Marketplaces.otto;

        /// <summary>
        /// Leaves _shop null and builds no controls.
        /// </summary>
        private OttoMarketSettingsPanel()
        {
            // Used for IDE Support
        }

        /// <summary>
        /// The shop is stored before the controls are built, so it is set even when initialization
        /// fails.
        /// </summary>
        internal OttoMarketSettingsPanel(Shop shop)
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
                // Showing the message is wrapped, so an error while showing it still reaches the
                // exit request.
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                Application.Exit();
            }
        }

        private void InitializeLanguage()
        {
            _bitte_auswaehlen = "! Bitte auswählen !";
            _wawi_zustand = "Wawi Zustand";
            _otto_zustand = "Otto Zustand";
        }

        #region Overrides

        #region Settings

        /// <summary>
        /// Maps a shown Wawi condition name to the id used as the key of RetourenZustandMappings.
        /// SaveSettings uses it to turn the first grid column back into that id.
        /// </summary>
        private Dictionary<string, long> wawiZustandMapping;

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<OttoMarketShopSettings>();

            try
            {
                // The connector supplies AllowedRetourenZustände. OnCreate is called on it before
                // that list is read.
                MarketplaceConnector connector = MarketplaceConnectors.Create(_shop.UnicornShop);
                connector.OnCreate();

                var allowedRetourenConditionHumanReadableList = new List<string>();
                // Both lookups are recreated on each load, so names from an earlier load cannot
                // reach SaveSettings.
                wawiZustandMapping = new Dictionary<string, long>();
                ottoZustandMapping = new Dictionary<string, Condition>();


                DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                {
                    foreach (var condition in connector.AllowedRetourenZustände)
                    {
                        try
                        {
                            // Each allowed condition is listed by its description. One with empty
                            // text is left out of both the list and the lookup. A duplicate
                            // description makes Add throw after the list entry was added; that
                            // error is logged here.
                            var id = condition.GetDescription();

                            if (id.HasContent())
                            {
                                allowedRetourenConditionHumanReadableList.Add(id);
                                ottoZustandMapping.Add(id, condition);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex.Message.WithFallbackNoExcMsg(), _shop.UnicornShop);
                        }
                    }

                    // With no usable allowed condition, the grid is left as it was and no Wawi
                    // conditions are read. wawiZustandMapping then stays empty, so SaveSettings
                    // keeps no row and stores an empty mapping.
                    if (allowedRetourenConditionHumanReadableList.Count <= 0) return;

                    // ### Zustands Mapping ###
                    dgvZustandMapping.Rows.Clear();
                    // Columns are rebuilt on every load: a text column for the Wawi name and a
                    // combo column whose items are filled per cell below.
                    dgvZustandMapping.Columns.Clear();

                    var dgvTextWawiZustand = new DataGridViewTextBoxColumn();
                    var dgvComboOttoZustand = new DataGridViewComboBoxColumn();

                    dgvTextWawiZustand.HeaderText = _wawi_zustand;
                    dgvTextWawiZustand.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

                    dgvComboOttoZustand.HeaderText = _otto_zustand;
                    dgvComboOttoZustand.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    dgvZustandMapping.Columns.Add(dgvTextWawiZustand);
                    dgvZustandMapping.Columns.Add(dgvComboOttoZustand);

                    var all = TZustand.GetAll(wawi);

                    if (all != null)
                        foreach (var zustand in all)
                        {
                            try
                            {
                                // If reading the name throws, the catch below logs it and drops
                                // only this condition's row.
                                var zustandSprache = TZustandSprache.Get(wawi, zustand.Id, 1);
                                var wawiText = zustandSprache.Name;

                                if (wawiText.HasContent())
                                {
                                    // The grid shows the name, but the id is what gets saved. If a
                                    // second condition has the same name, Add throws and the catch
                                    // drops that row.
                                    wawiZustandMapping.Add(wawiText, zustandSprache.Id);

                                    // The preselection comes first from the saved string for this
                                    // id, then from TryMapConditionFromWawi if that gives nothing.
                                    // A result outside the allowed list is discarded. For example,
                                    // a saved string whose condition the connector no longer
                                    // allows ends with the placeholder shown.
                                    Condition? ottoZustand = null;

                                    if(_settings.RetourenZustandMappings.ContainsKey(zustandSprache.Id))
                                        ottoZustand = ReturnedPositionItem.GetConditionFromOttoConditionString(_settings.RetourenZustandMappings[zustandSprache.Id]);

                                    if (!ottoZustand.HasValue)
                                        ottoZustand = zustand.TryMapConditionFromWawi(wawi);

                                    if (ottoZustand.HasValue && !connector.AllowedRetourenZustände.Contains(ottoZustand.Value))
                                        ottoZustand = null;

                                    DataGridViewRow newRow = new DataGridViewRow();

                                    //Wawi Zustand Name
                                    DataGridViewTextBoxCell newWawiZustand = new DataGridViewTextBoxCell();
                                    newWawiZustand.Value = wawiText;
                                    newRow.Cells.Add(newWawiZustand);
                                    // The name cell stays editable. SaveSettings skips any row
                                    // whose edited name no longer matches a loaded name.
                                    newRow.Cells[0].ReadOnly = false;

                                    //Otto Zustand ComboBox
                                    var ottoZustandCell = new DataGridViewComboBoxCell();
                                    // Each cell lists the placeholder first and then each allowed
                                    // description once, so no text appears twice.
                                    ottoZustandCell.Items.Add(_bitte_auswaehlen);
                                    foreach (var entry in allowedRetourenConditionHumanReadableList)
                                    {
                                        if (!ottoZustandCell.Items.Contains(entry))
                                            ottoZustandCell.Items.Add(entry);
                                    }

                                    // A combo cell's value has to be one of its items, so a
                                    // description missing from the allowed list falls back to the
                                    // placeholder.
                                    if (ottoZustand.HasValue)
                                    {
                                        var desc = ottoZustand.GetDescription();
                                        if (allowedRetourenConditionHumanReadableList.Contains(desc))
                                            ottoZustandCell.Value = desc;
                                        else
                                            ottoZustandCell.Value = _bitte_auswaehlen;
                                    }
                                    else
                                        ottoZustandCell.Value = _bitte_auswaehlen;

                                    newRow.Cells.Add(ottoZustandCell);
                                    newRow.Cells[1].ReadOnly = false;

                                    dgvZustandMapping.Rows.Add(newRow);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex?.Message.WithFallbackNoExcMsg(), _shop.UnicornShop);
                            }
                        }
                });
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message.WithFallbackNoExcMsg(), _shop.UnicornShop);
            }

            // The flags are set after the outer catch, so they are filled even when building the
            // grid failed.
            cheSetPrioHighAttributsAsMandatory.Checked = _settings.SetPrioHighAttributsAsMandatory;

            cheDisallowWawiInvoiceCreation.Checked = _settings.DisallowWawiInvoiceCreation;
            // The handler is attached after the stored value is set, so loading does not raise the
            // retroactive prompt.
            cheDisallowWawiInvoiceCreation.CheckedChanged += CheDisallowWawiInvoiceCreationOnCheckedChanged;

            cheUseWawiOrderPositionTitles.Checked = _settings.UseWawiOrderPositionTitles;
        }

        /// <summary>
        /// Runs only when settings are loaded and ShopInsteadOfTrigger is above zero. On OK, the
        /// box's new state is applied to orders of that Wawi shop id. Exceptions are logged, and
        /// the box keeps its state.
        /// </summary>
        private void CheDisallowWawiInvoiceCreationOnCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (_settings != null && _settings.ShopInsteadOfTrigger > 0)
                    if (MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Auf Wawi anwenden", $"Soll bei in Wawi bereits abgeholten Bestellungen für diesen Shop die Rechnungserzeugng rückwirkend {(cheDisallowWawiInvoiceCreation.Checked ? "gesperrt" : "entsperrt")} werden?") == DialogResult.OK)
                    {
                        DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                        {
                            TAuftrag.SetRechnungsSperreForSpecificWawiShop(wawi, _settings.ShopInsteadOfTrigger,
                                    cheDisallowWawiInvoiceCreation.Checked);
                        });
                    }

            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public override void SaveSettings()
        {
            try
            {
                // Built from scratch from the grid. A row counts only if both cells have text, the
                // condition is not the placeholder, both texts are found in the lookups from
                // LoadSettings, and the condition converts back to a non-empty string. A row left
                // on the placeholder therefore removes that id from the saved mapping.
                var mapping = new Dictionary<long, string>();

                foreach (DataGridViewRow row in dgvZustandMapping.Rows)
                {
                    try
                    {
                        if (row?.Cells == null || row.Cells.Count < 2)
                            continue;

                        var wawiZustandString = row.Cells[0].Value?.ToString() ?? string.Empty;
                        var ottoZustandString = row.Cells[1].Value?.ToString() ?? string.Empty;

                        if (!wawiZustandString.HasContent()) continue;
                        if (!ottoZustandString.HasContent()) continue;

                        if (ottoZustandString == _bitte_auswaehlen) continue;

                        if (!wawiZustandMapping.ContainsKey(wawiZustandString))
                            continue;

                        var wawiZustand =
                            wawiZustandMapping[wawiZustandString];

                        if (!ottoZustandMapping.ContainsKey(ottoZustandString))
                            continue;

                        var mappedOttoZustandString = ReturnedPositionItem.GetOttoConditionStringFromCondition(ottoZustandMapping[ottoZustandString]);
                        
                        if (!mappedOttoZustandString.HasContent())
                            continue;

                        // If two rows carry the same edited name, they resolve to the same id. The
                        // second Add then throws and that row is logged and dropped.
                        mapping.Add(wawiZustand, mappedOttoZustandString);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message.WithFallbackNoExcMsg(), _shop.UnicornShop);
                    }
                }

                // Replaces the whole mapping. An exception outside the per-row catch skips this
                // line and the flags below, leaving the settings object unchanged.
                _settings.RetourenZustandMappings = mapping;

                _settings.SetPrioHighAttributsAsMandatory = cheSetPrioHighAttributsAsMandatory.Checked;

                _settings.DisallowWawiInvoiceCreation = cheDisallowWawiInvoiceCreation.Checked;

                _settings.UseWawiOrderPositionTitles = cheUseWawiOrderPositionTitles.Checked;
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message.WithFallbackNoExcMsg(), _shop.UnicornShop);
            }
        }

        /// <summary>
        /// Maps a shown condition description to its Condition value. LoadSettings fills it and
        /// SaveSettings reads it.
        /// </summary>
        private Dictionary<string, Condition> ottoZustandMapping;

        #endregion

        /// <summary>
        /// Sets the logging end to now plus 15 minutes and saves _settings at once under this
        /// panel's name. The save contains what _settings already holds, not any control values
        /// that SaveSettings has not yet copied back.
        /// </summary>
        private void btnActivateRequestLog_Click(object sender, EventArgs e)
        {
            _settings.LogRequestsTill = DateTime.Now.AddMinutes(15);

            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                SettingsConnector.SaveSettings(unicorn, nameof(OttoMarketSettingsPanel), _shop.UnicornShop, _settings);
            });

            MessageBoxUnicorn.Show(true, "Die Requests werden nun für 15 Minuten geloggt.");
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpZustandMapping;
        private System.Windows.Forms.DataGridView dgvZustandMapping;
        private System.Windows.Forms.Label lblOttoZustandMappingH1;
        private System.Windows.Forms.CheckBox cheSetPrioHighAttributsAsMandatory;
        private System.Windows.Forms.CheckBox cheDisallowWawiInvoiceCreation;
        private System.Windows.Forms.CheckBox cheUseWawiOrderPositionTitles;
        private System.Windows.Forms.Button btnActivateRequestLog;

        /// <summary>
        /// Disposes the designer container when present, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OttoMarketSettingsPanel));
            this.grpZustandMapping = new System.Windows.Forms.GroupBox();
            this.dgvZustandMapping = new System.Windows.Forms.DataGridView();
            this.lblOttoZustandMappingH1 = new System.Windows.Forms.Label();
            this.cheSetPrioHighAttributsAsMandatory = new System.Windows.Forms.CheckBox();
            this.cheDisallowWawiInvoiceCreation = new System.Windows.Forms.CheckBox();
            this.cheUseWawiOrderPositionTitles = new System.Windows.Forms.CheckBox();
            this.btnActivateRequestLog = new System.Windows.Forms.Button();
            this.grpZustandMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvZustandMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // grpZustandMapping
            // 
            this.grpZustandMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpZustandMapping.Controls.Add(this.dgvZustandMapping);
            this.grpZustandMapping.Controls.Add(this.lblOttoZustandMappingH1);
            this.grpZustandMapping.Location = new System.Drawing.Point(16, 130);
            this.grpZustandMapping.Name = "grpZustandMapping";
            this.grpZustandMapping.Size = new System.Drawing.Size(406, 245);
            this.grpZustandMapping.TabIndex = 0;
            this.grpZustandMapping.TabStop = false;
            this.grpZustandMapping.Text = "Artikelzustand Mapping";
            // 
            // dgvZustandMapping
            // 
            this.dgvZustandMapping.AllowUserToAddRows = false;
            this.dgvZustandMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvZustandMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvZustandMapping.Location = new System.Drawing.Point(9, 105);
            this.dgvZustandMapping.Name = "dgvZustandMapping";
            this.dgvZustandMapping.RowHeadersVisible = false;
            this.dgvZustandMapping.Size = new System.Drawing.Size(391, 134);
            this.dgvZustandMapping.TabIndex = 1;
            // 
            // lblOttoZustandMappingH1
            // 
            this.lblOttoZustandMappingH1.AutoSize = true;
            this.lblOttoZustandMappingH1.Location = new System.Drawing.Point(6, 23);
            this.lblOttoZustandMappingH1.Name = "lblOttoZustandMappingH1";
            this.lblOttoZustandMappingH1.Size = new System.Drawing.Size(389, 65);
            this.lblOttoZustandMappingH1.TabIndex = 0;
            this.lblOttoZustandMappingH1.Text = resources.GetString("lblOttoZustandMappingH1.Text");
            // 
            // cheSetPrioHighAttributsAsMandatory
            // 
            this.cheSetPrioHighAttributsAsMandatory.AutoSize = true;
            this.cheSetPrioHighAttributsAsMandatory.Location = new System.Drawing.Point(25, 15);
            this.cheSetPrioHighAttributsAsMandatory.Name = "cheSetPrioHighAttributsAsMandatory";
            this.cheSetPrioHighAttributsAsMandatory.Size = new System.Drawing.Size(298, 17);
            this.cheSetPrioHighAttributsAsMandatory.TabIndex = 1;
            this.cheSetPrioHighAttributsAsMandatory.Text = "Attribute mit Priorität \"Hoch\" als Pflichtattribute importieren";
            this.cheSetPrioHighAttributsAsMandatory.UseVisualStyleBackColor = true;
            // 
            // cheDisallowWawiInvoiceCreation
            // 
            this.cheDisallowWawiInvoiceCreation.AutoSize = true;
            this.cheDisallowWawiInvoiceCreation.Location = new System.Drawing.Point(25, 38);
            this.cheDisallowWawiInvoiceCreation.Name = "cheDisallowWawiInvoiceCreation";
            this.cheDisallowWawiInvoiceCreation.Size = new System.Drawing.Size(226, 17);
            this.cheDisallowWawiInvoiceCreation.TabIndex = 2;
            this.cheDisallowWawiInvoiceCreation.Text = "Verhindere Rechnungserzeugung in Wawi";
            this.cheDisallowWawiInvoiceCreation.UseVisualStyleBackColor = true;
            // 
            // cheUseWawiOrderPositionTitles
            // 
            this.cheUseWawiOrderPositionTitles.AutoSize = true;
            this.cheUseWawiOrderPositionTitles.Location = new System.Drawing.Point(25, 61);
            this.cheUseWawiOrderPositionTitles.Name = "cheUseWawiOrderPositionTitles";
            this.cheUseWawiOrderPositionTitles.Size = new System.Drawing.Size(345, 17);
            this.cheUseWawiOrderPositionTitles.TabIndex = 3;
            this.cheUseWawiOrderPositionTitles.Text = "Bestellpositionen: Nutze den Artikel-Titel aus JTL-Wawi, statt OTTO";
            this.cheUseWawiOrderPositionTitles.UseVisualStyleBackColor = true;
            // 
            // btnActivateRequestLog
            // 
            this.btnActivateRequestLog.Location = new System.Drawing.Point(25, 91);
            this.btnActivateRequestLog.Name = "btnActivateRequestLog";
            this.btnActivateRequestLog.Size = new System.Drawing.Size(397, 23);
            this.btnActivateRequestLog.TabIndex = 4;
            this.btnActivateRequestLog.Text = "Requests für 15 Minuten loggen";
            this.btnActivateRequestLog.UseVisualStyleBackColor = true;
            this.btnActivateRequestLog.Click += new System.EventHandler(this.btnActivateRequestLog_Click);
            // 
            // OttoMarketSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnActivateRequestLog);
            this.Controls.Add(this.cheUseWawiOrderPositionTitles);
            this.Controls.Add(this.cheDisallowWawiInvoiceCreation);
            this.Controls.Add(this.cheSetPrioHighAttributsAsMandatory);
            this.Controls.Add(this.grpZustandMapping);
            this.Name = "OttoMarketSettingsPanel";
            this.Size = new System.Drawing.Size(437, 391);
            this.grpZustandMapping.ResumeLayout(false);
            this.grpZustandMapping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvZustandMapping)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
