/*
 * Loads the shop's marketplace articles on a background task and tries to match each one to a Wawi
 * article automatically. Unmatched articles go to a list the user maps by hand. The constructor
 * builds the marketplace connector. Shown starts a loader: AddElementToDictionary handles each
 * loaded article and puts it into _dictAutoMapped, _itemsList or _deleteOrIgnoreArtikelList, and
 * FillGrid then fills the grids once loading ends. Row n of dgvParents stands for _itemsList[n],
 * and the handlers store the user's choices back into that item. Save copies the marketplace
 * identifiers onto the chosen Wawi articles and hands them, with the delete-or-ignore list, to
 * FormArticleMapperDeletion.
 */
using System.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Common.Settings;
using Draderel.Data;
using Draderel.Marketplace;
using Draderel.Wawi.JTL.NewTable;
using Constants = Draderel.Common.Interface.Constants;

namespace Draderel.Forms
{
    using WawiObject = Common.Interface.WawiObject;

    public partial class FormArticleMapper : Templates.FormPopupTemplate
    {
        #region fields

        /// <summary>
        /// Items still open for manual mapping, in dgvParents row order: every handler uses a
        /// dgvParents row index as an index into this list, so rows must be added one per item in
        /// list order. Save reads MappedWawiArtikel and MappedWawiVakoArtikel from these items.
        /// </summary>
        private readonly List<ArticleMapperItem> _itemsList = new List<ArticleMapperItem>();
        /// <summary>
        /// Marketplace articles handed to the deletion dialog: emulated Wawi child candidates added
        /// by AddElementToDictionary, plus manual items Save finds still unmapped; Save checks
        /// Contains before adding so an article is listed once.
        /// </summary>
        private readonly List<Artikel> _deleteOrIgnoreArtikelList = new List<Artikel>();
        /// <summary>
        /// Makes the explanation about emulated child articles appear once per form, even when many
        /// loaded articles produce them.
        /// </summary>
        private bool _deleteNotificationShown;

        private readonly Shop _shop;
        private readonly Common.Settings.ShopSettings _shopSettings;
        private readonly DatabaseConnector _unicorn;
        private readonly DatabaseConnector _wawi;
        /// <summary>
        /// Created and initialised in the constructor; its features, languages and Shop are read
        /// while mapping and generating child candidates.
        /// </summary>
        private readonly MarketplaceConnector _connector;
        /// <summary>
        /// Passed to every TArtikel lookup; false when the connector reports
        /// Features.ForcesOwnMapper.
        /// </summary>
        private readonly bool _loadParentsFromWawi;

        /// <summary>
        /// Back colour of the marketplace cell once a Wawi article is chosen; _unmappedStyle marks
        /// rows still open.
        /// </summary>
        private readonly DataGridViewCellStyle _mappedStyle = new DataGridViewCellStyle { BackColor = Color.LightGreen };
        private readonly DataGridViewCellStyle _unmappedStyle = new DataGridViewCellStyle { BackColor = Color.LightCoral };

        /// <summary>
        /// Marketplace item to the Wawi article it was matched with automatically. Dictionary.Add
        /// throws on a repeated key, so AddElementToDictionary adds each item at most once, guarded
        /// by parentBoolRow, ContainsKey and early returns.
        /// </summary>
        private readonly Dictionary<ArticleMapperItem, Artikel> _dictAutoMapped = new Dictionary<ArticleMapperItem, Artikel>();

        /// <summary>
        /// Placeholder in the search-term column; Search ignores it and CellBeginEdit greys it out,
        /// so the check is by exact text.
        /// </summary>
        private const string SuchbegriffDefault = "Suchbegriff";

        /// <summary>
        /// Counters shown in the header labels; _newArticlesFromMarketplace excludes already mapped
        /// and uploaded articles and is the denominator of both "x / y" labels.
        /// </summary>
        private int _marketplaceListCounter;
        private int _newArticlesFromMarketplace;
        private int _alreadyMappedArticles;

        /// <summary>
        /// Sentinel combo entries. Handlers compare cell values against these instances with Equals
        /// and treat a match as "no mapping", so they must never be saved as a real choice.
        /// </summary>
        private readonly Artikel _notMappedArtikel = new Artikel { Name = "Bitte auswählen ...", ShopId = "" };
        private readonly VakoArtikel _nothingFoundVako = new VakoArtikel { Name = "Kein Eintrag gefunden.", ShopId = "" };
        private readonly VakoArtikel _notMappedVako = new VakoArtikel { Name = "Bitte auswählen ...", ShopId = "" };
        private readonly Artikel _nothingFoundArtikel = new Artikel { Name = "Kein Eintrag gefunden, bitte Suchfeld rechts benutzen ...", ShopId = "" };

        #endregion

        /// <summary>
        /// Takes the shop and two database connectors. Any exception during control setup is
        /// logged, shown as a message, and the form is closed.
        /// </summary>
        public FormArticleMapper(Shop shop, DatabaseConnector unicorn, DatabaseConnector wawi)
        {
            _shop = shop;
            _unicorn = unicorn;
            _wawi = wawi;

            // The connector must exist and have run OnCreate before Supports is queried on the
            // next line.
            _connector = MarketplaceConnectors.Create(_shop.UnicornShop);
            _connector.OnCreate();

            // For example, a connector that forces its own mapper makes every later candidate
            // lookup run with parent loading off.
            _loadParentsFromWawi = !_connector.Supports(Features.ForcesOwnMapper);

            _shopSettings = _shop.Settings;

            try
            {
                // InitializeComponent must come first, as InitializeLanguage and InitializeFilter
                // write into the controls it creates.
                InitializeComponent();
                InitializeLanguage();
                InvokeUtil.InvokeIfRequired(this, InitializeFilter);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize", null)));
                ExceptionUtils.DoCatched(Close);
            }
        }

        /// <summary>
        /// Adds one combo entry per FilterEnum name; cbFilter_SelectedIndexChanged switches on
        /// these exact strings, so an enum name without a matching case falls through to clearing
        /// the search column.
        /// </summary>
        private void InitializeFilter()
        {
            foreach (var item in Enum.GetNames(typeof(FilterEnum)))
            {
                cbFilter.Items.Add(item);
            }
        }

        /// <summary>
        /// Called from FillGrid, which may run on the loader's thread, so the work is re-posted to
        /// the UI thread with Invoke when needed. Exceptions are logged and leave the grids as far
        /// as they got.
        /// </summary>
        private void FillDataGrids()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(FillDataGrids));
                }
                else
                {
                    // Columns first: Populate adds rows whose cells must line up with these
                    // columns by position.
                    AddColumns();

                    Populate();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Builds one dgvParents row per non-null _itemsList entry and one read-only two-cell row
        /// per auto-mapped pair on the second tab. A failing item is logged and skipped, and the
        /// loop goes on with the next one.
        /// </summary>
        private void Populate()
        {
            foreach (var mappedItem in _itemsList.Where(mappedItem => mappedItem != null))
            {
                try
                {
                    // Row index equals list index only while AddNewArtikelRow adds a row for every
                    // item, which needs a marketplace article and a non-null candidate list.
                    AddNewArtikelRow(mappedItem.MarketplaceArtikel, mappedItem.ArtikelCandidates);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, _shop?.UnicornShop);
                }
            }

            foreach(var dictItem in _dictAutoMapped)
            {
                try
                {
                    // Auto-mapped row: marketplace name in green, then the Wawi article's
                    // DisplayName; both cells are read-only.
                    var row = new DataGridViewRow();

                    var dgvCell = new DataGridViewTextBoxCell()
                    {
                        Value = dictItem.Key.MarketplaceArtikel.DisplayName,
                        Style = _mappedStyle
                    };

                    row.Cells.Add(dgvCell);

                    row.Cells[0].ReadOnly = true;

                    var dgvCell2 = new DataGridViewTextBoxCell()
                    {
                        Value = dictItem.Value.DisplayName,
                    };

                    row.Cells.Add(dgvCell2);

                    row.Cells[1].ReadOnly = true;

                    dgvAutoMappedArticles.Rows.Add(row);
                }
                catch(Exception ex)
                {
                    Log.Warning(ex, _shop?.UnicornShop);
                }
            }
        }

        /// <summary>
        /// Rebuilds the columns of all three grids with localized headers. The handlers rely on the
        /// column positions set here: dgvParents 0 marketplace, 1 Wawi combo, 2 search term, 3
        /// search button; dgvChildren 0 marketplace, 1 Wawi child combo.
        /// </summary>
        private void AddColumns()
        {
            //dgvParents column
            dgvParents.ColumnCount = 4;
            // Clear removes the columns just created by ColumnCount, so only the four added below
            // remain.
            dgvParents.Columns.Clear();
            dgvParents.Columns.Add(new DataGridViewColumn
            {
                HeaderText = LanguageModel.GetText("txtMarketplace", "Marktplatz"),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                SortMode = DataGridViewColumnSortMode.NotSortable
            });
            // Column 1 holds Artikel values; Search and the row builders later swap in per-row
            // combo cells with their own item lists.
            dgvParents.Columns.Add(new DataGridViewComboBoxColumn
            {
                HeaderText = LanguageModel.GetText("txtWawi", "Wawi"),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                AutoComplete = false,
                ValueType = typeof(Artikel)
            });
            // Column 2 is the editable search term, fixed at 300 pixels wide; CellEndEdit on it
            // starts a search.
            dgvParents.Columns.Add(new DataGridViewColumn
            {
                HeaderText = LanguageModel.GetText("txtSearchKey", SuchbegriffDefault),
                Width = 300,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None
            });
            // Column 3 holds the per-row search buttons; dgvParents_CellContentClick reacts only
            // to this index.
            dgvParents.Columns.Add(new DataGridViewColumn
            {
                HeaderText = LanguageModel.GetText("txtSearch", "Suchen"),
                Width = 75,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None
            });

            //dgvChildren column 
            dgvChildren.ColumnCount = 2;
            dgvChildren.Columns.Clear();
            dgvChildren.Columns.Add(new DataGridViewColumn
            {
                HeaderText = LanguageModel.GetText("txtMarketplace", "Marktplatz"),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                SortMode = DataGridViewColumnSortMode.NotSortable
            });
            // Children column 1; AddNewVakoRow gives each row its own combo cell with ValueType
            // VakoArtikel.
            dgvChildren.Columns.Add(new DataGridViewComboBoxColumn
            {
                HeaderText = LanguageModel.GetText("txtWawi", "Wawi"),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                AutoComplete = false,
                ValueType = typeof(long)
            });

            // Columns in AutoMappedTab
            dgvAutoMappedArticles.ColumnCount = 2;
            // Also removes the two columns the designer put on this grid, so the auto-mapped tab
            // shows only the localized pair added here.
            dgvAutoMappedArticles.Columns.Clear();
            dgvAutoMappedArticles.Columns.Add(new DataGridViewColumn
            {
                HeaderText = LanguageModel.GetText("txtMarketplace", "Marktplatz"),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                SortMode = DataGridViewColumnSortMode.NotSortable
            });

            dgvAutoMappedArticles.Columns.Add(new DataGridViewColumn
            {
                HeaderText = LanguageModel.GetText("txtWawi", "Wawi"),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                SortMode = DataGridViewColumnSortMode.NotSortable,
            });
        }

        /// <summary>
        /// Sets the form, button, label and tab texts from LanguageModel; the second argument is
        /// the German text used as fallback.
        /// </summary>
        private void InitializeLanguage()
        {
            Text = LanguageModel.GetText("txtArticleMapper", "Artikel Mapper");
            btnCancel.Text = LanguageModel.GetText("txtCancel", "Abbrechen");
            btnSave.Text = LanguageModel.GetText("txtSave", "Speichern");

            lblAutoMappedMarketplaceArticlesText.Text = LanguageModel.GetText("txtAutoMappedMarketplaceArticlesText", "Artikel wurden automatisch zugeordnet.");
            lblFoundMarketplaceArticlesText.Text = LanguageModel.GetText("txtFoundMarketplaceArticlesText", "Artikel wurden auf dem Marktplatz gefunden.");
            lblMarketplaceArticlesToMapText.Text = LanguageModel.GetText("txtMarketplaceArticlesToMapText", "Artikel müssen noch zugeordnet werden.");
            lblAlreadyMappedArticlesText.Text = LanguageModel.GetText("txtAlreadyMappedArticlesText", "Bereits zugeordnete Artikel");

            tabAutoMapped.Text = LanguageModel.GetText("txtAutoMappedArticles", "automatisch zugeordnet");
            tabToMap.Text = LanguageModel.GetText("txtArticlesToMap", "manuell zuordnen");
        }

        /// <summary>
        /// Builds the final mapping list in two passes and opens the deletion dialog. Auto-mapped
        /// pairs get the marketplace identifiers and any content the Wawi article lacks. Manual
        /// items with a chosen Wawi article get the identifiers and their mapped children. Manual
        /// items without a choice are added to the delete-or-ignore list.
        /// </summary>
        private void Save()
        {
            var allMappedItems = new List<Artikel>();

            foreach (var autoMappedItem in _dictAutoMapped)
            {
                // Get marketplace information
                var autoMappedWawiArtikel = autoMappedItem.Value;
                var marketplaceItem = autoMappedItem.Key.MarketplaceArtikel;

                // Identifiers and options are always overwritten with the marketplace values; the
                // fields below are only filled in where the rule around each one allows.
                autoMappedWawiArtikel.ShopId = marketplaceItem.ShopId;
                autoMappedWawiArtikel.ShopSku = marketplaceItem.ShopSku;
                autoMappedWawiArtikel.Option1 = marketplaceItem.Option1;
                autoMappedWawiArtikel.Option2 = marketplaceItem.Option2;
                autoMappedWawiArtikel.Option3 = marketplaceItem.Option3;

                // Portal data is taken from the marketplace only when the Wawi article has no
                // PortalId of its own.
                if (autoMappedWawiArtikel.PortalId.IsNullOrEmpty())
                {
                    autoMappedWawiArtikel.MultiPortalId.ValueUser = marketplaceItem.PortalId;
                    autoMappedWawiArtikel.MultiPortalName.ValueUser = marketplaceItem.PortalName;
                }

                // Images, children and attributes are copied only when the Wawi side has none; for
                // example, a Wawi article with two images keeps them even if the marketplace has
                // five.
                if (marketplaceItem.ArtikelBilder.Any() && !autoMappedWawiArtikel.ArtikelBilder.Any())
                {
                    autoMappedWawiArtikel.ArtikelBilder = marketplaceItem.ArtikelBilder;
                }

                if (autoMappedWawiArtikel.VakoArtikel.Count == 0 && marketplaceItem.VakoArtikel.Count > 0)
                {
                    autoMappedWawiArtikel.VakoArtikel = marketplaceItem.VakoArtikel;
                }

                // The marketplace name wins unless it is empty or equals the "name follows"
                // placeholder from Constants; the same rule applies to both descriptions below.
                if (marketplaceItem.Name.HasContent() && marketplaceItem.Name != Constants.NameFolgt())
                {
                    autoMappedWawiArtikel.Name = marketplaceItem.Name;
                }

                if (marketplaceItem.Beschreibung.HasContent() && marketplaceItem.Beschreibung != Constants.BeschreibungFolgt())
                {
                    autoMappedWawiArtikel.Beschreibung = marketplaceItem.Beschreibung;
                }

                if (marketplaceItem.KurzBeschreibung.HasContent() && marketplaceItem.KurzBeschreibung != Constants.KurzBeschreibungFolgt())
                {
                    autoMappedWawiArtikel.KurzBeschreibung = marketplaceItem.KurzBeschreibung;
                }

                if (marketplaceItem.ArtikelAttribute != null && marketplaceItem.ArtikelAttribute.Any())
                {
                    if (autoMappedWawiArtikel.ArtikelAttribute == null || autoMappedWawiArtikel.ArtikelAttribute.Count == 0)
                    {
                        autoMappedWawiArtikel.ArtikelAttribute = marketplaceItem.ArtikelAttribute;
                    }
                }

                allMappedItems.Add(autoMappedWawiArtikel);
            }

            // Manual items. MappedWawiArtikel is set by the row-leave, cell-end-edit and
            // search-all handlers, and stays null while a sentinel is selected.
            foreach (var mappedItem in _itemsList)
            {
                if (mappedItem.MappedWawiArtikel != null)
                {
                    mappedItem.MappedWawiArtikel.ShopId = mappedItem.MarketplaceArtikel.ShopId;
                    mappedItem.MappedWawiArtikel.ShopSku = mappedItem.MarketplaceArtikel.ShopSku;

                    // Key is the marketplace child, value the Wawi child chosen in
                    // dgvChildren_CellEndEdit; the same copy rules as above apply to each pair,
                    // with the sub-ids and sub-SKUs added.
                    foreach (var mappedWawiVakoArtikel in mappedItem.MappedWawiVakoArtikel)
                    {
                        mappedWawiVakoArtikel.Value.ShopId = mappedWawiVakoArtikel.Key.ShopId;
                        mappedWawiVakoArtikel.Value.ShopSku = mappedWawiVakoArtikel.Key.ShopSku;
                        mappedWawiVakoArtikel.Value.ShopSubId = mappedWawiVakoArtikel.Key.ShopSubId;
                        mappedWawiVakoArtikel.Value.ShopSubSku = mappedWawiVakoArtikel.Key.ShopSubSku;
                        mappedWawiVakoArtikel.Value.Option1 = mappedWawiVakoArtikel.Key.Option1;
                        mappedWawiVakoArtikel.Value.Option2 = mappedWawiVakoArtikel.Key.Option2;
                        mappedWawiVakoArtikel.Value.Option3 = mappedWawiVakoArtikel.Key.Option3;

                        if (mappedWawiVakoArtikel.Value.PortalId.IsNullOrEmpty())
                        {
                            mappedWawiVakoArtikel.Value.MultiPortalId.ValueUser = mappedWawiVakoArtikel.Key.PortalId;
                            mappedWawiVakoArtikel.Value.MultiPortalName.ValueUser = mappedWawiVakoArtikel.Key.PortalName;
                        }

                        if (mappedWawiVakoArtikel.Key.ArtikelBilder.Any() && !mappedWawiVakoArtikel.Value.ArtikelBilder.Any())
                        {
                            mappedWawiVakoArtikel.Value.ArtikelBilder = mappedWawiVakoArtikel.Key.ArtikelBilder;
                        }

                        if (mappedWawiVakoArtikel.Key.Name.HasContent() && mappedWawiVakoArtikel.Key.Name != Constants.NameFolgt())
                        {
                            mappedWawiVakoArtikel.Value.Name = mappedWawiVakoArtikel.Key.Name;
                        }

                        if (mappedWawiVakoArtikel.Key.Beschreibung.HasContent() && mappedWawiVakoArtikel.Key.Beschreibung != Constants.BeschreibungFolgt())
                        {
                            mappedWawiVakoArtikel.Value.Beschreibung = mappedWawiVakoArtikel.Key.Beschreibung;
                        }

                        if (mappedWawiVakoArtikel.Key.KurzBeschreibung.HasContent() && mappedWawiVakoArtikel.Key.KurzBeschreibung != Constants.KurzBeschreibungFolgt())
                        {
                            mappedWawiVakoArtikel.Value.KurzBeschreibung = mappedWawiVakoArtikel.Key.KurzBeschreibung;
                        }

                        if (mappedWawiVakoArtikel.Key.ArtikelAttribute != null && mappedWawiVakoArtikel.Key.ArtikelAttribute.Any())
                        {
                            if (mappedWawiVakoArtikel.Value.ArtikelAttribute == null || mappedWawiVakoArtikel.Value.ArtikelAttribute.Count == 0)
                            {
                                mappedWawiVakoArtikel.Value.ArtikelAttribute = mappedWawiVakoArtikel.Key.ArtikelAttribute;
                            }
                        }

                        // Each mapped child is appended to the parent's VakoArtikel list, so the
                        // parent carries its children into the deletion dialog.
                        mappedItem.MappedWawiArtikel.VakoArtikel.Add(mappedWawiVakoArtikel.Value);
                    }

                    allMappedItems.Add(mappedItem.MappedWawiArtikel);
                }
                else if (!_deleteOrIgnoreArtikelList.Contains(mappedItem.MarketplaceArtikel))
                {
                    // Fallback order is ShopSku, then ShopId. For example, no number, ShopSku
                    // "A-1" and ShopId "99" gives "A-1"; with both empty the number stays empty.
                    if (mappedItem.MarketplaceArtikel.ArtikelNummer.IsNullOrEmpty())
                    {
                        if (mappedItem.MarketplaceArtikel.ShopSku.HasContent())
                        {
                            mappedItem.MarketplaceArtikel.ArtikelNummer = mappedItem.MarketplaceArtikel.ShopSku;
                        }
                        else if (mappedItem.MarketplaceArtikel.ShopId.HasContent())
                        {
                            mappedItem.MarketplaceArtikel.ArtikelNummer = mappedItem.MarketplaceArtikel.ShopId;
                        }
                    }

                    _deleteOrIgnoreArtikelList.Add(mappedItem.MarketplaceArtikel);
                }
            }

            // Shown modally, so Save only returns after the deletion dialog is closed.
            var formArticleMapperDeletion = new FormArticleMapperDeletion(allMappedItems, _deleteOrIgnoreArtikelList, _connector, _unicorn, _wawi, _shop);
            formArticleMapperDeletion.ShowDialog();
        }

        /// <summary>
        /// Saves, tells the user the mapper is done, and closes the form.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();

            MessageBoxUnicorn.Show(true, "Der Artikelmapper ist nun fertig und wird geschlossen.");

            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Searches the Wawi for the term in the row's column 2 and rebuilds that row's Wawi combo
        /// from the hits. An empty term or the placeholder does nothing. On hits the row's
        /// candidates become the filtered result list. With no hits the current row shows only the
        /// nothing-found entry.
        /// </summary>
        private void Search(int rowIndex)
        {
            var row = dgvParents.Rows[rowIndex];

            var searchValueString = row.Cells[2].Value?.ToString();

            if (string.IsNullOrEmpty(searchValueString) || searchValueString.Equals(SuchbegriffDefault))
            {
                return;
            }

            var searchTerm = searchValueString;

            var displayName = row.Cells[0].Value?.ToString();

            // The item is found by the marketplace DisplayName in column 0; when none matches,
            // hits are found but not applied to the row.
            var listItem = _itemsList.Find(x => x.MarketplaceArtikel.DisplayName.Equals(displayName));

            // One probe article carries the term in every searchable field, so a single GetArtikel
            // call can match by name, EAN, article number or manufacturer.
            var marketplaceArtikel = new Artikel
            {
                Name = searchTerm,
                Ean = searchTerm,
                ArtikelNummer = searchTerm,
                Hersteller = new Hersteller(searchTerm),
            };

            // A numeric term is also tried as a WawiId; for example "4711" sets WawiId 4711, while
            // "AB-12" leaves it unset.
            if(long.TryParse(searchTerm, out var result))
            {
                marketplaceArtikel.WawiId = result;
            }

            var artikels = TArtikel.GetArtikel(_wawi, _unicorn, _shop.UnicornShop, marketplaceArtikel, _loadParentsFromWawi, true);

            var artikelCount = artikels.Count;

            if (artikelCount > 0)
            {
                if (listItem == null)
                {
                    return;
                }

                try
                {
                    // create New DataGridViewComboBoxCell for the wawi cell
                    var newWawiCell = new DataGridViewComboBoxCell
                    {
                        Tag = "Wawi",
                    };

                    // add a default option to the cell
                    newWawiCell.Items.Add(_notMappedArtikel);
                    newWawiCell.DisplayMember = "DisplayName";
                    newWawiCell.ValueMember = "Self";
                    newWawiCell.Value = newWawiCell.Items[0];

                    // loop through each artikel found
                    for (var i = 0; i < artikels.Count; i++)
                    {
                        // if Article is Vako and Marketplace Vakos have more than 0 items, remove it
                        // Shops do not allow articles having vako and parent parameters anyway
                        if (artikels[i].IsVako && listItem.MarketplaceArtikel.VakoArtikel.Count > 0)
                        {
                            // A Wawi child cannot stand in for a marketplace article that has
                            // children of its own; i-- keeps the loop on the element that slid
                            // into this index.
                            artikels.RemoveAt(i); // Vako with vako parents not allowed in marketplaces
                            i--;
                            continue;
                        }

                        // add it as a candidate to the items list
                        _itemsList[rowIndex].ArtikelCandidates.Add(artikels[i]);

                        newWawiCell.Items.Add(artikels[i]);
                    }

                    // add the candidates to the items list
                    _itemsList[rowIndex].ArtikelCandidates = artikels;

                    // override the cell
                    row.Cells[1] = newWawiCell;

                    // If  only one Element was Added to newWawiCell, then the value of Original Cell is SetTo 0, which is Default Value "Bitte Auswählen." with hope that Another Element was Added
                    if(newWawiCell.Items.Count == 2)
                    {
                        ((DataGridViewComboBoxCell)row.Cells[1]).Value = ((DataGridViewComboBoxCell)row.Cells[1]).Items[1];
                    }

                    // make sure the "bitte auswählen" is set correctly, if no artikel has been found before
                    if(dgvParents.CurrentRow != null && ((DataGridViewComboBoxCell)dgvParents.CurrentRow.Cells[1]).Items.Count > 1)
                    {
                        ((DataGridViewComboBoxCell)dgvParents.CurrentRow.Cells[1]).Items[0] = _notMappedArtikel;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
            else
            {
                // add empty combobox, because no candidates were found
                if (dgvParents.CurrentRow != null)
                {
                    var nothingFoundWawiCell = new DataGridViewComboBoxCell
                    {
                        Tag = "Wawi",
                    };
                    nothingFoundWawiCell.Items.Add(_nothingFoundArtikel);
                    nothingFoundWawiCell.Value = nothingFoundWawiCell.Items[0];
                    nothingFoundWawiCell.ValueType = typeof(Artikel);
                    nothingFoundWawiCell.DisplayMember = "DisplayName";
                    nothingFoundWawiCell.ValueMember = "Self";

                    dgvParents.CurrentRow.Cells[1] = nothingFoundWawiCell;
                }

                // The candidate list is reduced to the sentinel as well, so no older hits remain
                // on the item.
                _itemsList[rowIndex].ArtikelCandidates = new List<Artikel> { _nothingFoundArtikel };
            }
        }

        /// <summary>
        /// Only clicks in column 3, the search button, start a search.
        /// </summary>
        private void dgvParents_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3)
            {
                Search(e.RowIndex);
            }
        }

        /// <summary>
        /// Sets the search cell's text colour at edit start: dark grey while it still holds the
        /// placeholder, black for a real term.
        /// </summary>
        private void dgvParents_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e == null || e.ColumnIndex < 0) return;

            if (e.ColumnIndex == 2)
            {
                if (dgvParents.Rows[e.RowIndex].Cells[2].Value.Equals(SuchbegriffDefault))
                {
                    dgvParents.Rows[e.RowIndex].Cells[2].Style = new DataGridViewCellStyle { ForeColor = Color.DarkGray };
                }
                else
                {
                    dgvParents.Rows[e.RowIndex].Cells[2].Style = new DataGridViewCellStyle { ForeColor = Color.Black };
                }
            }
        }

        /// <summary>
        /// Column 1: stores the chosen Wawi article on the item, colours the marketplace cell, and
        /// for a marketplace parent with children regenerates and shows the child candidates.
        /// Column 2: an empty term restores the placeholder and leaves only nothing-found in the
        /// combo; any other term runs Search.
        /// </summary>
        private void dgvParents_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var rowIndex = e.RowIndex;

            if (e.ColumnIndex == 1 && rowIndex >= 0)
            {
                var row = dgvParents.Rows[rowIndex];

                //auto mapped an artikel man manually changes the "Bitte auswählen"-Col
                _itemsList[rowIndex].MappedWawiArtikel = (Artikel)row.Cells[1].Value; //Holds the value of the selection

                // Cleared first so child candidates from a previously chosen Wawi parent do not
                // mix with those of the new choice.
                _itemsList[rowIndex].VakoCandidates.Clear();

                // Either sentinel counts as unmapped and turns the marketplace cell red; any real
                // article turns it green.
                if (row.Cells[1].Value.Equals(_nothingFoundArtikel) || row.Cells[1].Value.Equals(_notMappedArtikel))
                {
                    row.Cells[0].Style = _unmappedStyle;
                }
                else
                {
                    row.Cells[0].Style = _mappedStyle;
                }

                //add possible vakos to dgvChildren 
                if (_itemsList[rowIndex].MarketplaceArtikel.VakoArtikel.Count > 0 && !_itemsList[rowIndex].MarketplaceArtikel.IsVako)
                {
                    _itemsList[rowIndex].VakoCandidates.AddRange(TArtikel.GenerateVakosFromParent(_shop.UnicornShop, _connector.SupportedLanguages.ToList(), _connector.SupportedFeatures.ToList(), _shopSettings, _itemsList[rowIndex].MappedWawiArtikel));
                    AddPossibleVakosTodgvChildren(rowIndex);
                }
            }

            if (e.ColumnIndex == 2)
            {
                var row = dgvParents.Rows[rowIndex];

                if (!Draderel.Utils.TextUtils.HasContent(row.Cells[2].Value))
                {
                    row.Cells[e.ColumnIndex].Style = new DataGridViewCellStyle { ForeColor = Color.LightGray };
                    row.Cells[e.ColumnIndex].Value = SuchbegriffDefault;
                    ((DataGridViewComboBoxCell)row.Cells[1]).Items.Clear();
                    ((DataGridViewComboBoxCell)row.Cells[1]).Items.Add(_nothingFoundArtikel);
                }
                else
                {
                    Search(rowIndex);
                }
            }
        }

        /// <summary>
        /// Refills dgvChildren for one parent row. It finds the combo item of that row whose
        /// WawiId, ArtikelNummer and Name all appear in the text of the selected value and treats
        /// it as the Wawi parent. Each marketplace child then gets a row listing only candidates
        /// under that parent, preselecting a saved choice or else entry 0. dgvChildren_CellEndEdit
        /// reads the child at the row's index, so row order follows VakoArtikel order.
        /// </summary>
        private void AddPossibleVakosTodgvChildren(int parentRowIndex)
        {
            InvokeUtil.InvokeIfRequired(dgvChildren, () => dgvChildren.Rows.Clear());

            try
            {
                for (var i = 0; i < _itemsList[parentRowIndex].MarketplaceArtikel.VakoArtikel.Count; i++)
                {
                    var vako = _itemsList[parentRowIndex].MarketplaceArtikel.VakoArtikel[i];

                    if (vako == null)
                    {
                        continue;
                    }

                    var wawiParentArtikel = new Artikel();

                    foreach (Artikel item in ((DataGridViewComboBoxCell)dgvParents.Rows[parentRowIndex].Cells[1]).Items)
                    {
                        // Sentinels and other entries with WawiId 0 or below can never count as
                        // the selected parent.
                        if (item.WawiId > 0)
                        {
                            if (dgvParents.Rows[parentRowIndex].Cells[1].Value.ToString().Contains(item.WawiId.ToString()) && dgvParents.Rows[parentRowIndex].Cells[1].Value.ToString().Contains(item.ArtikelNummer) && dgvParents.Rows[parentRowIndex].Cells[1].Value.ToString().Contains(item.Name))
                            {
                                wawiParentArtikel = item;
                                break;
                            }
                        }
                    }

                    // No matching Wawi parent means this child gets no row at all.
                    if (wawiParentArtikel.WawiId > 0)
                    {
                        AddNewVakoRow(vako, _itemsList[parentRowIndex].VakoCandidates, wawiParentArtikel.WawiId, parentRowIndex);

                        if (!SetPreviouslySelectedValue(vako, i, parentRowIndex))
                        {
                            // Entry 0 is the please-choose sentinel when there are candidates,
                            // otherwise nothing-found.
                            dgvChildren.Rows[i].Cells[1].Value = ((DataGridViewComboBoxCell)dgvChildren.Rows[i].Cells[1]).Items[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so the children grid keeps only the rows added
                // before it.
                Log.Warning("Article Mapper: " + ex.Message);
            }
        }

        //Press ENTER or F3 to start search, press Search Button still supported
        private void dgvParents_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Return && e.KeyCode != Keys.F3) return;


            // The key search works only while the first selected cell is the search term or the
            // button column.
            if (dgvParents.SelectedCells[0].ColumnIndex >= 2) Search(dgvParents.SelectedCells[0].RowIndex); 
        }

        /// <summary>
        /// Runs once per loaded marketplace article. It skips articles that _unicorn already has
        /// mapped and uploaded, then collects Wawi candidates through a fallback chain and matches
        /// children the same way. The item is then either auto-mapped into _dictAutoMapped, sent to
        /// the delete-or-ignore list, or left in _itemsList for manual mapping. The final branches
        /// remove and re-add the item so it appears in _itemsList at most once.
        /// </summary>
        private void AddElementToDictionary(DatabaseConnector unicorn, ArticleMapperItem mapperItem, bool wasVako = false)
        {
            _marketplaceListCounter++;
            // Every loaded article is counted here, including those skipped as already mapped
            // below.
            UpdateUi(lblFoundMarketplaceArticlesCount, _marketplaceListCounter);

            if (string.IsNullOrEmpty(mapperItem.MarketplaceArtikel.ArtikelNummer))
            {
                // Without its own article number the ShopSku is used, so the number lookup below
                // can still run.
                mapperItem.MarketplaceArtikel.ArtikelNummer = mapperItem.MarketplaceArtikel.ShopSku;
            }

            var artikelInUnicorn = UArtikel.GetFromShopId(unicorn, _shop.UnicornShop, mapperItem.MarketplaceArtikel);

            // is artikel already mapped and uploaded?
            if (artikelInUnicorn != null && artikelInUnicorn.IsUploaded())
            {
                Log.Verbose($"{mapperItem.MarketplaceArtikel} is already mapped and uploaded");

                _alreadyMappedArticles++;
                UpdateUi(lblAlreadyMappedArticlesCount, _alreadyMappedArticles);
                return;
            }

            // From here on the article counts as new and enters the denominator of both "x / y"
            // labels.
            _newArticlesFromMarketplace++;

            var wawiArtikelCandidates = new List<Artikel>();

            // Fallback chain: article number, then EAN, WawiId, Mpn and name, each tried only
            // while the earlier steps found nothing. For example, no number hit but three EAN hits
            // stops the chain at three candidates.
            if (!string.IsNullOrEmpty(mapperItem.MarketplaceArtikel.ArtikelNummer))
            {
                wawiArtikelCandidates = TArtikel.GetArtikelByArtNr(_wawi, unicorn, _shop.UnicornShop, mapperItem.MarketplaceArtikel.ArtikelNummer, _loadParentsFromWawi);
            }

            if (wawiArtikelCandidates.Count == 0 && !string.IsNullOrEmpty(mapperItem.MarketplaceArtikel.Ean))
            {
                wawiArtikelCandidates = TArtikel.GetArtikelByEan(_wawi, unicorn, _shop.UnicornShop, mapperItem.MarketplaceArtikel.Ean, _loadParentsFromWawi);
            }

            if (wawiArtikelCandidates.Count == 0 && mapperItem.MarketplaceArtikel.WawiId > 0)
            {
                wawiArtikelCandidates = TArtikel.GetArtikelByWawiId(_wawi, unicorn, _shop.UnicornShop, mapperItem.MarketplaceArtikel.WawiId, _loadParentsFromWawi, true);
            }

            if (wawiArtikelCandidates.Count == 0 && !string.IsNullOrEmpty(mapperItem.MarketplaceArtikel.Mpn))
            {
                wawiArtikelCandidates = TArtikel.GetArtikelByHAN(_wawi, unicorn, _shop.UnicornShop, mapperItem.MarketplaceArtikel.Mpn, _loadParentsFromWawi);
            }

            if (wawiArtikelCandidates.Count == 0 && !string.IsNullOrEmpty(mapperItem.MarketplaceArtikel.Name))
            {
                wawiArtikelCandidates = TArtikel.GetArtikelByName(_wawi, unicorn, _shop.UnicornShop, mapperItem.MarketplaceArtikel.Name, null, _loadParentsFromWawi, true, true);
            }

            Log.Verbose($"{wawiArtikelCandidates.Count} Wawi Artikelkandidaten gefunden.");

            // Each marketplace child goes through the same chain. A unique hit sets the child's
            // WawiId. Otherwise the hits are narrowed by equal EAN, then by equal WawiId, then
            // against the parent candidates' article numbers, with Condition as tie-breaker in
            // each step.
            foreach (var vakoArtikel in mapperItem.MarketplaceArtikel.VakoArtikel)
            {
                var wawiCandidates = new List<Artikel>();
                var isMatched = false;

                if (!string.IsNullOrEmpty(vakoArtikel.ArtikelNummer))
                {
                    wawiCandidates = TArtikel.GetArtikelByArtNr(_wawi, unicorn, _shop.UnicornShop, vakoArtikel.ArtikelNummer, _loadParentsFromWawi);
                }

                if (wawiCandidates.Count == 0 && !string.IsNullOrEmpty(vakoArtikel.Ean))
                {
                    wawiCandidates = TArtikel.GetArtikelByEan(_wawi, unicorn, _shop.UnicornShop, vakoArtikel.Ean, _loadParentsFromWawi);
                }

                if (wawiCandidates.Count == 0 && vakoArtikel.WawiId > 0)
                {
                    wawiCandidates = TArtikel.GetArtikelByWawiId(_wawi, unicorn, _shop.UnicornShop, vakoArtikel.WawiId, _loadParentsFromWawi, true);
                }

                if (wawiCandidates.Count == 0 && !string.IsNullOrEmpty(vakoArtikel.Mpn))
                {
                    wawiCandidates = TArtikel.GetArtikelByHAN(_wawi, unicorn, _shop.UnicornShop, vakoArtikel.Mpn, _loadParentsFromWawi);
                }

                if (wawiCandidates.Count == 0 && !string.IsNullOrEmpty(vakoArtikel.Name))
                {
                    wawiCandidates = TArtikel.GetArtikelByName(_wawi, unicorn, _shop.UnicornShop, vakoArtikel.Name, null, _loadParentsFromWawi, true, true);
                }

                // Exactly one candidate is taken as the match; zero or several fall through to the
                // narrowing steps.
                if (wawiCandidates.Count == 1)
                {
                    vakoArtikel.WawiId = wawiCandidates[0].WawiId;
                    isMatched = true;
                }

                if (isMatched)
                {
                    continue;
                }

                // maybe the EANs matched only partly, so check for them along with the condition
                var tempCandidates = wawiCandidates.FindAll(a => a.Ean == vakoArtikel.Ean);

                if (tempCandidates.Count == 1)
                {
                    vakoArtikel.WawiId = tempCandidates[0].WawiId;
                    isMatched = true;
                }

                if (tempCandidates.Count > 0)
                {
                    tempCandidates = tempCandidates.FindAll(a => a.Condition == vakoArtikel.Condition);

                    if (tempCandidates.Count == 1)
                    {
                        vakoArtikel.WawiId = tempCandidates[0].WawiId;
                        isMatched = true;
                    }
                }

                if (!isMatched)
                {
                    // or compare with the wawiid's
                    tempCandidates = wawiCandidates.FindAll(a => a.WawiId == vakoArtikel.WawiId);

                    if (tempCandidates.Count == 1)
                    {
                        vakoArtikel.WawiId = tempCandidates[0].WawiId;
                        isMatched = true;
                    }

                    if (tempCandidates.Count > 0)
                    {
                        tempCandidates = tempCandidates.FindAll(a => a.Condition == vakoArtikel.Condition);

                        if (tempCandidates.Count == 1)
                        {
                            vakoArtikel.WawiId = tempCandidates[0].WawiId;
                            isMatched = true;
                        }
                    }
                }

                if (!isMatched)
                {
                    // or compare with the article numbers of the parent candidates
                    tempCandidates = wawiArtikelCandidates.FindAll(a => a.ArtikelNummer == vakoArtikel.ArtikelNummer);

                    if (tempCandidates.Count == 1)
                    {
                        vakoArtikel.WawiId = tempCandidates[0].WawiId;
                        isMatched = true;
                    }

                    if (tempCandidates.Count > 0)
                    {
                        tempCandidates = tempCandidates.FindAll(a => a.Condition == vakoArtikel.Condition);

                        if (tempCandidates.Count == 1)
                        {
                            vakoArtikel.WawiId = tempCandidates[0].WawiId;
                            isMatched = true;
                        }
                    }
                }
            }

            // Set once a child's Wawi article has a Wawi parent; the whole item is then
            // auto-mapped to that parent, and later children only skip.
            var parentBoolRow = false;

            foreach (var vakoArtikel in mapperItem.MarketplaceArtikel.VakoArtikel)
            {
                if (parentBoolRow || vakoArtikel.WawiId <= 0) continue;
                // Reloads the child's Wawi article with parent loading on, so Parent can be read;
                // anything other than exactly one result is skipped.
                var wawiParentCandidates = TArtikel.GetArtikelByWawiId(_wawi, unicorn, _shop.UnicornShop, vakoArtikel.WawiId, true, true);

                if (wawiParentCandidates == null || wawiParentCandidates.Count != 1)
                {
                    continue;
                }

                var previousParentMapping = wawiParentCandidates[0];

                if (previousParentMapping.Parent == null || previousParentMapping.Parent.WawiId <= 0)
                {
                    continue;
                }

                var wawiMappedParent = TArtikel.GetArtikelByWawiId(_wawi, unicorn, _shop.UnicornShop, previousParentMapping.Parent.WawiId, true, true);

                if (wawiMappedParent == null || wawiMappedParent.Count != 1)
                {
                    continue;
                }

                // Records the Wawi parent on the marketplace child as well as in the auto-mapped
                // dictionary.
                vakoArtikel.Parent.WawiId = wawiMappedParent[0].WawiId;

                if (parentBoolRow)
                {
                    continue;
                }

                _dictAutoMapped.Add(mapperItem, wawiMappedParent[0]);
                parentBoolRow = true;
            }

            // Wawi child articles found as candidates for a marketplace article that is not itself
            // a child. They are removed from the candidates and collected for the delete-or-ignore
            // list.
            var emulatedVakosToDelete = new List<VakoArtikel>();

            for (var i = 0; i < wawiArtikelCandidates.Count; i++)
            {
                var candidate = wawiArtikelCandidates[i];

                // With wasVako set, or for a candidate that is not a child, the candidate stays in
                // the list.
                if (wasVako || !candidate.IsVako) continue;

                // i-- keeps the loop on the element that slid into this index.
                wawiArtikelCandidates.RemoveAt(i);
                i--;
                if (mapperItem.MarketplaceArtikel != null)
                {
                    // An empty ShopId, or one containing any of these markers, is replaced by the
                    // marketplace ShopId before the conversion.
                    if (candidate.ShopId.IsNullOrEmpty() || 
                        candidate.ShopId.Contains("Artikel-") || 
                        candidate.ShopId.Contains("Uni2Raw-") || 
                        candidate.ShopId.Contains("Emulated-") ||
                        candidate.ShopId.Contains("emulatedVakoChilds"))
                    {
                        candidate.ShopId = mapperItem.MarketplaceArtikel.ShopId;
                    }
                }

                emulatedVakosToDelete.Add(VakoArtikel.GetVakoFromArtikel(candidate));
            }

            // set candidates
            if (!_dictAutoMapped.ContainsKey(mapperItem))
            {
                if (wawiArtikelCandidates.Count == 1)
                {
                    _dictAutoMapped.Add(mapperItem, wawiArtikelCandidates[0]);
                    return;
                }

                //Filter EANs out of the Results
                var filteredByEanArtikelCandidates = wawiArtikelCandidates.FindAll(a => a.Ean == mapperItem.MarketplaceArtikel.Ean);

                if (filteredByEanArtikelCandidates.Count == 1)
                {
                    _dictAutoMapped.Add(mapperItem, filteredByEanArtikelCandidates[0]);
                    return;
                }

                if (filteredByEanArtikelCandidates.Count > 0)
                {
                    //Filter the conditions out of the EANs

                    filteredByEanArtikelCandidates = filteredByEanArtikelCandidates.FindAll(a => a.Condition == mapperItem.MarketplaceArtikel.Condition);

                    if (filteredByEanArtikelCandidates.Count == 1)
                    {
                        _dictAutoMapped.Add(mapperItem, filteredByEanArtikelCandidates[0]);
                        return;
                    }
                }

                //Try a WAWIID Mapping

                filteredByEanArtikelCandidates = wawiArtikelCandidates.FindAll(a => a.WawiId == mapperItem.MarketplaceArtikel.WawiId);

                if (filteredByEanArtikelCandidates.Count == 1)
                {
                    _dictAutoMapped.Add(mapperItem, filteredByEanArtikelCandidates[0]);
                    return;
                }

                if (filteredByEanArtikelCandidates.Count > 0)
                {
                    filteredByEanArtikelCandidates = filteredByEanArtikelCandidates.FindAll(a => a.Condition == mapperItem.MarketplaceArtikel.Condition);

                    if (filteredByEanArtikelCandidates.Count == 1)
                    {
                        _dictAutoMapped.Add(mapperItem, filteredByEanArtikelCandidates[0]);
                        return;
                    }
                }

                //Try an ArtikelNummer Mapping

                filteredByEanArtikelCandidates = wawiArtikelCandidates.FindAll(a => a.ArtikelNummer == mapperItem.MarketplaceArtikel.ArtikelNummer);

                if (filteredByEanArtikelCandidates.Count == 1)
                {
                    _dictAutoMapped.Add(mapperItem, filteredByEanArtikelCandidates[0]);
                    return;
                }

                if (filteredByEanArtikelCandidates.Count > 0)
                {
                    filteredByEanArtikelCandidates = filteredByEanArtikelCandidates.FindAll(a => a.Condition == mapperItem.MarketplaceArtikel.Condition);

                    if (filteredByEanArtikelCandidates.Count == 1)
                    {
                        _dictAutoMapped.Add(mapperItem, filteredByEanArtikelCandidates[0]);
                        return;
                    }
                }
            }

            // if artikel is parent or partent with childs
            if (mapperItem.MarketplaceArtikel.VakoArtikel.Count > 0 && !mapperItem.MarketplaceArtikel.IsVako)
            {
                foreach (var wawiArtikelCandidate in wawiArtikelCandidates)
                {

                    mapperItem.VakoCandidates.AddRange(TArtikel.GenerateVakosFromParent(
                        _shop.UnicornShop, _connector.SupportedLanguages.ToList(), _connector.SupportedFeatures.ToList(), _shopSettings, wawiArtikelCandidate));

                    mapperItem.ArtikelCandidates.Add(wawiArtikelCandidate);

                    Log.Verbose($"{mapperItem.VakoCandidates.Count} Vako Kandidaten wurden gefunden.");
                }

                foreach (var vakoArtikel in mapperItem.VakoCandidates)
                {
                    // A generated child takes the WawiId of an emulated child with the same
                    // DisplayName; for a null result the comparison with 0 is false and nothing is
                    // set.
                    var tempWawiId = emulatedVakosToDelete
                            .FirstOrDefault(v => v.DisplayName == vakoArtikel.DisplayName)
                            ?.WawiId;

                    if (tempWawiId > 0)
                    {
                        vakoArtikel.WawiId = (long)tempWawiId;
                    }
                }

                // remove the item if it got automatically mapped
                if (_itemsList.Contains(mapperItem))
                {
                    _itemsList.Remove(mapperItem);
                }

                //add the now found values
                foreach (var wawiArtikelCandidate in wawiArtikelCandidates)
                {
                    if (!mapperItem.ArtikelCandidates.Contains(wawiArtikelCandidate))
                    {
                        mapperItem.ArtikelCandidates.Add(wawiArtikelCandidate);
                    }
                }

                _itemsList.Add(mapperItem);
            }

            // remove the item if it got automatically mapped
            if (_itemsList.Contains(mapperItem))
            {
                _itemsList.Remove(mapperItem);
            }

            //add the now found values
            foreach (var wawiArtikelCandidate in wawiArtikelCandidates)
            {
                if (!mapperItem.ArtikelCandidates.Contains(wawiArtikelCandidate))
                {
                    mapperItem.ArtikelCandidates.Add(wawiArtikelCandidate);
                }
            }

            // Mapped through a child's Wawi parent, so no manual row is needed.
            if (parentBoolRow)
            {
                return;
            }
            
            // Articles with emulated Wawi children go to the deletion dialog instead of manual
            // mapping, and the explanation appears only for the first such article.
            if (emulatedVakosToDelete.Count > 0)
            {
                if (!_deleteNotificationShown)
                {
                    MessageBoxUnicornWithAlert.Show(true,
                        $"Auf {_connector.Shop.Marketplace} wurden Artikel gefunden,\r\ndie in der Wawi Variationskombinationskinder sind, auf {_connector.Shop.Marketplace}\r\njedoch als einzelne Artikel angelegt wurden.\r\nDiese Artikel können von unicorn 2 leider nicht verwaltet werden,\r\nda die Artikeldetails immer von der Wawi übernommen werden, hier jedoch\r\nvom fertigen auf {_connector.Shop.Marketplace} grundlegend differenzieren.\r\n\r\nDa der Marktplatz Variationskombinationen unterstützt, müssen diese\r\neinmalig im Marktplatz gelöscht werden um danach von unicorn frisch\r\nund als korrekte Variationskombination neu angelegt zu werden.\r\n\r\nIm nächsten Fenster werden Ihnen die problematischen Artikel dargestellt.\r\nBitte wählen Sie hier, ob Sie diese löschen oder ignorieren möchten.");
                    _deleteNotificationShown = true;
                }
                _deleteOrIgnoreArtikelList.AddRange(emulatedVakosToDelete);
                return;
            }
            //add marketalce mapping item to listitem
            _itemsList.Add(mapperItem);
        }

        /// <summary>
        /// Runs when the loader reports it has finished. It builds the grids, then writes the final
        /// counters. For example, 10 new articles, 6 auto-mapped and 4 in the manual list show "6 /
        /// 10" and "4 / 10". Finally the wait form is closed.
        /// </summary>
        private void FillGrid()
        {
            FillDataGrids();

            UpdateUi(lblFoundMarketplaceArticlesCount, _marketplaceListCounter);
            UpdateUi(lblAlreadyMappedArticlesCount, _alreadyMappedArticles);
            UpdateUi(lblAutoMappedMarketplaceArticlesCount, $"{_dictAutoMapped.Count} / {_newArticlesFromMarketplace}");
            UpdateUi(lblMarketplaceArticlesToMapCount, $"{_itemsList.Count} / {_newArticlesFromMarketplace}");

            ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
        }

        /// <summary>
        /// Sets and repaints a label on its own thread; any exception is swallowed, so a failed
        /// label update never reaches the loader that called it.
        /// </summary>
        private static void UpdateUi(Control label, object newValue)
        {
            try
            {
                InvokeUtil.InvokeIfRequired(label, () =>
                {
                    label.Text = newValue.ToString();
                    label.Refresh();
                });
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Shows the help dialog modally first, then the wait form, resets the mapping state and
        /// starts the loader on a Task. Per article the loader raises AddElementToDictionary and at
        /// the end FillGrid. These can run off the UI thread, which is why they reach controls only
        /// through Invoke helpers.
        /// </summary>
        private void FormArticleMapper_Shown(object sender, EventArgs e)
        {
            try
            {
                // Each splash call is wrapped separately, so a failure in one does not keep the
                // help dialog or the loading from starting.
                ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
                new FormHelp(
                    "Möchten Sie die Dokumentation zum Artikelmapper öffnen?\r\nWir empfehlen diese in jedem Fall als Leitfaden zu lesen!",
                    "http://help.example/dokumapper").ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionUtils.DoCatched(() => Log.Verbose(ex));
            }

            try
            {
                ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));

                ExceptionUtils.DoCatched(() => SplashScreenManager.ShowForm(this, typeof(FormWait), true, true, false));

                if (SplashScreenManager.Default != null)
                {
                    if (!SplashScreenManager.Default.IsSplashFormVisible)
                    {
                        SplashScreenManager.Default.ShowWaitForm();
                    }

                    SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtPleaseWait", "Bitte warten"));
                    SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtSearchingForMarketplaceArticles", "Suche Artikel auf dem Marktplatz"));
                }
            }
            catch (Exception ex)
            {
                ExceptionUtils.DoCatched(() => Log.Verbose(ex));
            }

            // Cleared before loading, so the loader always starts from empty mapping state.
            _itemsList.Clear();
            _dictAutoMapped.Clear();

            Task.Factory.StartNew(() =>
            {
                var amaLoader = new LoadMappingArticles();
                amaLoader.OnArticleLoaded += AddElementToDictionary;
                amaLoader.OnArticleLoadFinished += FillGrid;
                amaLoader.StartLoading(_connector, _unicorn);
            });
        }

        /// <summary>
        /// Adds one dgvParents row with the four cells the columns expect. The Wawi combo starts on
        /// the nothing-found sentinel, followed by the candidates. The search cell is pre-filled in
        /// order: EAN, WawiId if above 0, article number, then empty. For example, EAN null and
        /// WawiId 12 gives "12". An empty EAN string is used as is, since only null falls through.
        /// </summary>
        private void AddNewArtikelRow(Artikel marketplaceArtikel, List<Artikel> artikelCandidates)
        {
            if (marketplaceArtikel == null || artikelCandidates == null)
            {
                return;
            }

            var row = new DataGridViewRow();

            var marketPlaceCell = new DataGridViewTextBoxCell
            {
                Tag = "Marktplatz",
                Value = marketplaceArtikel.DisplayName ?? "unknown",
                Style = _unmappedStyle
            };

            row.Cells.Add(marketPlaceCell);

            row.Cells[0].ReadOnly = true;

            var wawiArtikelCell = new DataGridViewComboBoxCell
            {
                Tag = "Wawi",
            };

            wawiArtikelCell.Items.Add(_nothingFoundArtikel);
            wawiArtikelCell.Value = wawiArtikelCell.Items[0];
            // Handlers cast the cell's value to Artikel, so the value type stays Artikel while the
            // text shown is DisplayName.
            wawiArtikelCell.ValueType = typeof(Artikel);
            wawiArtikelCell.DisplayMember = "DisplayName";
            wawiArtikelCell.ValueMember = "Self";

            foreach (var item in artikelCandidates)
            {
                wawiArtikelCell.Items.Add(item);
            }

            row.Cells.Add(wawiArtikelCell);

            var searchCell = new DataGridViewTextBoxCell
            {
                Tag = SuchbegriffDefault,
                Value = marketplaceArtikel.Ean ?? (marketplaceArtikel.WawiId > 0 ? marketplaceArtikel.WawiId.ToString() : null) ?? marketplaceArtikel.ArtikelNummer ?? string.Empty,
                Style = new DataGridViewCellStyle { ForeColor = Color.LightGray }
            };

            row.Cells.Add(searchCell);

            var searchButtonCell = new DataGridViewButtonCell
            {
                Tag = "Suchen",
                Value = "Suchen"
            };

            row.Cells.Add(searchButtonCell);

            dgvParents.Rows.Add(row);
        }

        /// <summary>
        /// Adds one dgvChildren row for a marketplace child. Its combo lists only candidates whose
        /// Parent.WawiId equals parentWawiId, and entry 0 becomes please-choose when any exist,
        /// else stays nothing-found. The row is added on the grid's thread.
        /// </summary>
        private void AddNewVakoRow(VakoArtikel marketplaceVako, List<VakoArtikel> vakoCandidates, long parentWawiId, int rowIndex)
        {
            if (marketplaceVako == null || vakoCandidates == null)
            {
                return;
            }

            var row = new DataGridViewRow();

            var marketPlaceCell = new DataGridViewTextBoxCell
            {
                Tag = "Marktplatz",
                Value = marketplaceVako.DisplayName ?? "unknown",
                Style = _unmappedStyle
            };

            row.Cells.Add(marketPlaceCell);

            row.Cells[0].ReadOnly = true;

            var wawiVakosCell = new DataGridViewComboBoxCell
            {
                Tag = "WawiVakos",
            };

            wawiVakosCell.Items.Add(_nothingFoundVako);

            // only get candidates, whose parents are the current parent
            foreach (var candidate in vakoCandidates.Where(v => v.Parent.WawiId == parentWawiId))
            {
                wawiVakosCell.Items.Add(candidate);
            }

            if (wawiVakosCell.Items.Count > 1)
            {
                wawiVakosCell.Items[0] = _notMappedVako;
            }

            wawiVakosCell.ValueType = typeof(VakoArtikel);
            wawiVakosCell.DisplayMember = "DisplayName";
            wawiVakosCell.ValueMember = "Self";

            row.Cells.Add(wawiVakosCell);

            InvokeUtil.InvokeIfRequired(dgvChildren, () =>
            {
                dgvChildren.Rows.Add(row);
            });
        }

        /// <summary>
        /// Restores the Wawi child saved earlier for this marketplace child when the user returns
        /// to a parent row. It returns false when no current row exists or nothing is stored, so
        /// the caller falls back to entry 0.
        /// </summary>
        private bool SetPreviouslySelectedValue(VakoArtikel marketplaceVako, int childrenRowIndex, int parentRowIndex)
        {
            // change combobox value to previously selected value
            if (dgvParents.CurrentRow != null && _itemsList[parentRowIndex].MappedWawiVakoArtikel.Count > 0 && _itemsList[parentRowIndex].MappedWawiVakoArtikel.ContainsKey(marketplaceVako))
            {
                dgvChildren.Rows[childrenRowIndex].Cells[1].Value = _itemsList[parentRowIndex].MappedWawiVakoArtikel[marketplaceVako];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handling the event with no code keeps DataGridView from showing its default error dialog
        /// for values that do not fit a cell.
        /// </summary>
        private void dgvParents_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            
        }

        /// <summary>
        /// The parent is the current row of dgvParents, and the child row index selects the
        /// marketplace child used as key. Choosing the nothing-found or please-choose entry removes
        /// the stored mapping; any other choice replaces the old one.
        /// </summary>
        private void dgvChildren_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                var parentRowIndex = -1;

                if(dgvParents.CurrentRow != null)
                {
                    parentRowIndex = dgvParents.CurrentRow.Index;
                }
                
                if (parentRowIndex >= 0)
                {
                    // The child combo holds VakoArtikel values, sentinels included, so the cast
                    // succeeds for every entry.
                    var mappedWawiVako = (VakoArtikel)dgvChildren.Rows[e.RowIndex].Cells[1].Value;

                    var key = _itemsList[parentRowIndex].MarketplaceArtikel.VakoArtikel[e.RowIndex];

                    // The old mapping is removed first, so the Add below never meets an existing
                    // key and a sentinel choice leaves no mapping.
                    if (_itemsList[parentRowIndex].MappedWawiVakoArtikel.ContainsKey(key))
                    {
                        _itemsList[parentRowIndex].MappedWawiVakoArtikel.Remove(key);
                    }

                    if(mappedWawiVako.Equals(_nothingFoundVako) || mappedWawiVako.Equals(_notMappedVako))
                    {
                        return;
                    }

                    _itemsList[parentRowIndex].MappedWawiVakoArtikel.Add(key, mappedWawiVako);
                }
            }
        }

        /// <summary>
        /// The selection is committed to the item when the row loses focus, and Save reads
        /// MappedWawiArtikel. Both sentinels are stored as null.
        /// </summary>
        private void dgvParents_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (!dgvParents.Rows[e.RowIndex].Cells[1].Value.Equals(_nothingFoundArtikel) && !dgvParents.Rows[e.RowIndex].Cells[1].Value.Equals(_notMappedArtikel))
            {
                _itemsList[e.RowIndex].MappedWawiArtikel = (Artikel)dgvParents.Rows[e.RowIndex].Cells[1].Value;
            }
            else
            {
                _itemsList[e.RowIndex].MappedWawiArtikel = null;
            }
        }

        /// <summary>
        /// Clears the children grid whenever a parent row is entered and refills it only when that
        /// item has child candidates; a row without them leaves the grid empty.
        /// </summary>
        private void dgvParents_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            dgvChildren.Rows.Clear();

            if (_itemsList[e.RowIndex].VakoCandidates.Count > 0)
            {
                AddPossibleVakosTodgvChildren(e.RowIndex);
            }
        }

        /// <summary>
        /// Writes the chosen field of each row's marketplace article into the search column, as a
        /// starting term for the search buttons. "Alles" and any unknown entry clear the column
        /// instead.
        /// </summary>
        private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ArticleMapperItem item;

            var filter = cbFilter.SelectedItem.ToString();

            switch (filter)
            {


                case "Ean":
                    foreach (DataGridViewRow row in dgvParents.Rows)
                    {
                        // The item is found by the DisplayName in column 0; the first match wins,
                        // and no match writes an empty term.
                        item = _itemsList.Find(i => i.MarketplaceArtikel.DisplayName == row.Cells[0].Value.ToString());
                        row.Cells[2].Value = item?.MarketplaceArtikel.Ean ?? string.Empty;
                    }

                    break;

                case "WawiId":
                    foreach (DataGridViewRow row in dgvParents.Rows)
                    {
                        item = _itemsList.Find(i => i.MarketplaceArtikel.DisplayName == row.Cells[0].Value.ToString());
                        // An article without WawiId writes "0" here, since a long is never null.
                        row.Cells[2].Value = item?.MarketplaceArtikel.WawiId.ToString() ?? string.Empty;
                    }

                    break;

                case "Artikelnummer":
                    foreach (DataGridViewRow row in dgvParents.Rows)
                    {
                        item = _itemsList.Find(i => i.MarketplaceArtikel.DisplayName == row.Cells[0].Value.ToString());
                        row.Cells[2].Value = item?.MarketplaceArtikel.ArtikelNummer ?? string.Empty;
                    }

                    break;

                case "Hersteller":
                    foreach (DataGridViewRow row in dgvParents.Rows)
                    {
                        item = _itemsList.Find(i => i.MarketplaceArtikel.DisplayName == row.Cells[0].Value.ToString());
                        row.Cells[2].Value = item?.MarketplaceArtikel.Hersteller.Name ?? string.Empty;
                    }

                    break;

                case "Name":
                    foreach (DataGridViewRow row in dgvParents.Rows)
                    {
                        item = _itemsList.Find(i => i.MarketplaceArtikel.DisplayName == row.Cells[0].Value.ToString());
                        row.Cells[2].Value = item?.MarketplaceArtikel.Name ?? string.Empty;
                    }

                    break;

                case "HAN":
                    foreach (DataGridViewRow row in dgvParents.Rows)
                    {
                        item = _itemsList.Find(i => i.MarketplaceArtikel.DisplayName == row.Cells[0].Value.ToString());
                        row.Cells[2].Value = item?.MarketplaceArtikel.ArtikelNummer ?? string.Empty;
                    }

                    break;

                case "Alles":
                default:
                    foreach (DataGridViewRow row in dgvParents.Rows)
                    {
                        row.Cells[2].Value = string.Empty;
                    }

                    break;
            }
        }

        /// <summary>
        /// Runs Search for every dgvParents row under the wait form, then commits each row's
        /// selection to its item and colours the marketplace cell. Rows whose term is empty or the
        /// placeholder keep their current value, since Search returns early for them.
        /// </summary>
        private void btnSearchAll_Click(object sender, EventArgs e)
        {
            try
            {
                
                ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));

                ExceptionUtils.DoCatched(() => SplashScreenManager.ShowForm(this, typeof(FormWait), true, true, false));

                if (SplashScreenManager.Default != null)
                {
                    if (!SplashScreenManager.Default.IsSplashFormVisible)
                    {
                        SplashScreenManager.Default.ShowWaitForm();
                    }

                    SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtPleaseWait", "Bitte warten"));
                }
            }
            catch (Exception ex)
            {
                ExceptionUtils.DoCatched(() => Log.Verbose(ex));
            }

            foreach (DataGridViewRow row in dgvParents.Rows)
            {
                Search(row.Index);

                if (row.Cells[1].Value != null)
                {
                    var selectedArtikel = (Artikel)row.Cells[1].Value;

                    // Either sentinel is stored as null, the same as in dgvParents_RowLeave, so
                    // Save treats the row as unmapped.
                    _itemsList[row.Index].MappedWawiArtikel = !Equals(selectedArtikel, _notMappedArtikel) && !Equals(selectedArtikel, _nothingFoundArtikel) ? selectedArtikel : null;

                    if (_itemsList[row.Index].MappedWawiArtikel != null)
                    {
                        row.Cells[0].Style = _mappedStyle;
                    }
                    else
                    {
                        row.Cells[0].Style = _unmappedStyle;
                    }
                }
            }

            try
            {
                ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));

                if (SplashScreenManager.Default != null && !SplashScreenManager.Default.IsSplashFormVisible)
                {
                    SplashScreenManager.Default.CloseWaitForm();
                }
            }
            catch (Exception ex)
            {
                ExceptionUtils.DoCatched(() => Log.Verbose(ex));
            }
        }
    }
}
