/*
 * Builds a settings panel for the individual feed market, where the user picks which names are
 * sent with the feed. A candidate list of names is gathered from the public readable properties of
 * Artikel and from the attribute and feature titles read from the Wawi database in two languages,
 * and it fills the sorted drop-down. LoadSettings must run before SaveSettings, because it assigns
 * the settings object. It shows the saved names in the grid, and SaveSettings writes the grid rows
 * back in their order. The add button and the grid's delete buttons change only the grid, each
 * after a confirmation dialog.
 */
using System;

using System.Windows.Forms;
using System.Collections.Generic;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Interface;
using System.Linq;
using System.Reflection;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Exceptions;
using Draderel.Common;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using static Draderel.Wawi.JTL.NewTable.TMerkmalSprache;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Controls.MarketSettings
{
    internal partial class IndividualFeedSettingsPanel : MarketSpecificSettingsPanel
    {
        private IndividualFeedShopSettings _settings;
        private readonly Draderel.Data.Shop _shop;
        /// <summary>
        /// Candidate names from all three sources, created by whichever fetch runs first. Each
        /// fetch adds a name only if the list does not already hold it, so repeated fetches leave
        /// it unchanged. The check is case-sensitive, so "Farbe" and "farbe" would both be kept.
        /// </summary>
        private List<string> _attribute;
        /// <summary>
        /// Set by a failed database fetch and cleared only at the start of LoadSettings; while it
        /// is set, LoadSettings shows every saved name without checking it against the candidate
        /// list.
        /// </summary>
        private bool _wawiFetchFailed;
        /// <summary>
        /// Caption of each row's delete button, read from the language model; being static, every
        /// instance shares the last value read.
        /// </summary>
        private static string _remove;

        public override Marketplaces Market { get; } = Marketplaces.IndividualFeed;

        internal IndividualFeedSettingsPanel(Draderel.Data.Shop shop)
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

                ExceptionUtils.DoCatched(
                    () => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")),
                    logLevel: Log.LogLevel.Error
                );

                // kann nicht bis zum Main durchgrreicht weden, da sonst die Settings nicht korrekt geladen werden
                Application.Exit();
            }

            // These fetches run even after a failed initialization, because Application.Exit
            // returns to this constructor; the list must be filled before FillCbxAttribute copies
            // it into the drop-down.
            FetchProperties();
            FetchAttribute();
            FetcMerkmale();
            FillCbxAttribute();
        }

        private void InitializeLanguage()
        {
            _remove = LanguageModel.GetText("txtDelete");
        }

        public override void LoadSettings(ShopSettings settings)
        {
            // The general settings are converted to the feed-specific type here, and SaveSettings
            // writes into this object, so SaveSettings must not run before this method.
            _settings = settings.To<IndividualFeedShopSettings>();
            // The flag is cleared before refetching so that only a failure during this load
            // decides whether saved names are shown unchecked.
            _wawiFetchFailed = false;
            FetchProperties();
            FetchAttribute();
            FetcMerkmale();

            // A saved attribute is shown only if its name is still offered by the article
            // properties, attributes or features, or if those could not be read from the database;
            // any other saved name is not shown and is therefore dropped by the next SaveSettings.
            foreach (string newAttribut in _settings.CustomAttributes)
            {
                // Example: with saved names A and B and only A still a candidate, only A gets a
                // row; if a fetch failed, both get one.
                if (_wawiFetchFailed || _attribute.Contains(newAttribut))
                {
                    AddCustomAttributToDgv(newAttribut);
                }
            }
          
        }

        public override void SaveSettings()
        {
            // The grid is the only source: its rows, in their current order, replace the saved
            // list, and if the name column cannot be found the list becomes empty.
            _settings.CustomAttributes = GetAttributFromDgv().ToList();
        }

        private void FillCbxAttribute()
        {
            FetchProperties();
            FetchAttribute();
            FetcMerkmale();

            // Names are appended in fetch order, and Sorted then orders the drop-down
            // alphabetically.
            foreach (var customAttribut in _attribute)
            {
                cbxAttribute.Items.Add(customAttribut);
            }
            cbxAttribute.Sorted = true;
            cbxAttribute.Refresh();
        }

        private void FetchProperties()
        {
            if (_attribute == null)
            {
                _attribute = new List<string>();
            }

            // Only public instance properties with a getter count, so static or write-only members
            // of Artikel never become candidates.
            foreach (PropertyInfo item in typeof(Artikel).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                try
                {
                    if (!item.CanRead) continue;

                    if (item.Name.HasContent() && !_attribute.Contains(item.Name))
                    {
                        _attribute.Add(item.Name);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
        }

        private void FetchAttribute()
        {
            if (_attribute == null)
            {
                _attribute = new List<string>();
            }

            try
            { 
                List<Sprache> sprachen = new List<Sprache>();
                Dictionary<Sprache, List<string>> attribute = new Dictionary<Sprache, List<string>>();

                // The callback fills the language list and the result inside the database session;
                // if it does not run, the empty dictionary leaves the candidate list unchanged.
                DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                {
                    // Titles are asked for in the fallback language and in German as resolved by
                    // the database; the loop below merges both, so a title present in both
                    // languages is added once.
                    sprachen.Add(Sprache.WawiFallback);
                    sprachen.Add(TSpracheUsed.GetByIso(wawi, Sprache.Deutsch));
                    attribute = TAttributSprache.GetSprachenTitels(wawi, sprachen);
                });

             
                foreach (KeyValuePair<Sprache, List<string>> item in attribute)
                {
                    try
                    {
                        foreach (var customAttribut in item.Value)
                        {
                            try
                            {
                                // Empty titles are skipped, and one bad entry is logged without
                                // stopping the rest of the merge.
                                if (customAttribut.HasContent() && !_attribute.Contains(customAttribut))
                                {
                                    _attribute.Add(customAttribut);
                                }
                            }
                            catch (Exception ex)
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
            }
            catch (Exception ex)
            {
                // A failed database call is logged and noted, and the list keeps whatever the other
                // fetches have added.
                _wawiFetchFailed = true;
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Same steps as FetchAttribute, but it reads feature titles; a failure here also sets the
        /// fetch-failed flag.
        /// </summary>
        private void FetcMerkmale()
        {
            if (_attribute == null)
            {
                _attribute = new List<string>();
            }

            try
            {
                List<Sprache> sprachen = new List<Sprache>();
                Dictionary<Sprache, List<string>> merkmale = new Dictionary<Sprache, List<string>>();

                DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                {
                    sprachen.Add(Sprache.WawiFallback);
                    sprachen.Add(TSpracheUsed.GetByIso(wawi, Sprache.Deutsch));
                    merkmale = TMerkmalSprache.GetSprachenTitels(wawi, sprachen);                  
                });

                foreach (KeyValuePair<Sprache, List<string>> item in merkmale)
                {
                    try
                    {
                        foreach (var customAttribut in item.Value)
                        {
                            try
                            {
                                if (customAttribut.HasContent() && !_attribute.Contains(customAttribut))
                                {
                                    _attribute.Add(customAttribut);
                                }
                            }
                            catch (Exception ex)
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
            }
            catch (Exception ex)
            {
                _wawiFetchFailed = true;
                Log.Warning(ex);
            }
        }

        private void AddCustomAttributToDgv(string customAttribut)
        {
            // A name already in the grid is ignored, so a repeated saved name or a second add
            // leaves one row.
            if (GetAttributFromDgv().ToList().Contains(customAttribut))
            {
                return;
            }

            // Cells are added in the designer's column order, the name text first and the delete
            // button second.
            var r = new DataGridViewRow();

            var sv0 = new DataGridViewTextBoxCell { Value = customAttribut};
            r.Cells.Add(sv0);   

            var sv1 = new DataGridViewButtonCell { Value = _remove };
            r.Cells.Add(sv1);

            dgvCustomAttribute.Rows.Add(r);
        }

        /// <summary>
        /// Lazy iterator: nothing is read until it is enumerated, and callers turn it into a list
        /// with ToList.
        /// </summary>
        private IEnumerable<string> GetAttributFromDgv()
        {
            int attributIndex = -1;

            if (dgvCustomAttribute.Columns.Contains("CustomAttribut") && dgvCustomAttribute.Columns["CustomAttribut"] != null)
            {
                // The column is found by its designer name, and its DisplayIndex is used as the
                // cell position; with the designer layout that is 0.
                attributIndex = dgvCustomAttribute.Columns["CustomAttribut"].DisplayIndex;
            }

            // If the name column is missing, the sequence is empty.
            if (attributIndex == -1)
            {
                yield break;
            }

            foreach (DataGridViewRow row in dgvCustomAttribute.Rows)
            {
                var customAttribut = row.Cells[attributIndex].Value.ToString();

                // Rows with an empty name are skipped rather than returned.
                if (customAttribut.HasContent())
                {
                    yield return customAttribut;
                }
            }
        }

        private void dgvCustomAttribute_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks in a button column count, and RowIndex -1 is the header row, so header
            // clicks are ignored.
            if (!(((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn) || e.RowIndex < 0) return;

            int attributIndex = -1;

            if (dgvCustomAttribute.Columns.Contains("CustomAttribut") && dgvCustomAttribute.Columns["CustomAttribut"] != null)
            {
                attributIndex = dgvCustomAttribute.Columns["CustomAttribut"].DisplayIndex;
            }

            if (attributIndex == -1)
            {
                return;
            }

            // Any failure while reading the cell or showing the dialog is logged, and the row
            // stays.
            try
            {
                var customAttribut = dgvCustomAttribute.Rows[e.RowIndex].Cells[attributIndex].Value.ToString();

                if (customAttribut.HasContent())
                {
                    var result = MessageBoxUnicornWithButtons.Show(true, "Entfernen", "Abbrechen", $"{customAttribut} entfernen",
                        $"Möchten Sie das Attribut\r\n" +
                        $"{customAttribut}\r\n" +
                        $"nicht mehr an Ihren Feed übermitteln?\r\n\r\n" +
                        $"Bitte beachten Sie, dass dann der komplette Feed\r\n" +
                        $"gelöscht und neu angelegt werden muss.\r\n" +
                        $"Dies kann u.U. bis zu 72h dauern.");

                    // The row is removed only after the user confirms, and only from the grid; the
                    // stored list changes when SaveSettings runs.
                    if (result == DialogResult.OK)
                    {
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
            // Nothing happens if no entry is selected in the drop-down.
            if (cbxAttribute.SelectedItem == null)
            {
                return;
            }

            var customAttribut =   cbxAttribute.SelectedItem.ToString();

            if (customAttribut.HasContent())
            {
                var result = MessageBoxUnicornWithButtons.Show(true, "Hinzufügen", "Abbrechen", $"{customAttribut} hinzufügen",
                    $"Möchten Sie das Attribut\r\n" +
                    $"{customAttribut}\r\n" +
                    $"an Ihren Feed übermitteln?\r\n\r\n" +
                    $"Bitte beachten Sie, dass dann der komplette Feed\r\n" +
                    $"gelöscht und neu angelegt werden muss.\r\n" +
                    $"Dies kann u.U. bis zu 72h dauern.");

                // The dialog appears even for a name already in the grid; confirming then adds no
                // second row, because AddCustomAttributToDgv skips duplicates.
                if (result == DialogResult.OK)
                {
                    AddCustomAttributToDgv(customAttribut);
                }
            }
        }
      
    }
}
