/*
 * Lets the user view, reorder, edit, add, delete and save the article filters of one shop in a
 * grid. ShowFilters turns each stored filter of _shop into a FormFilter whose option and action
 * values are mostly ComboBox objects with a preselected entry. ShowDGV sorts that list by
 * Position, renumbers it from 0 and rebuilds every grid row from it. Grid row 0 is a zero-height
 * placeholder, so grid row r always belongs to filterList[r - 1], an offset every event handler
 * relies on. Cell edits and drag moves write back into filterList, and saving turns each
 * FormFilter back into a stored filter through CreateFilterFromFormFilter, using the same lookup
 * methods that built the combos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Properties;
using Draderel.Utils;
using NewTable = Draderel.Wawi.JTL.NewTable;
using OldTable = Draderel.Wawi.JTL.Table;

using Convert = System.Convert;

namespace Draderel.Forms
{
    public partial class FormArticleFilter : FormPopupTemplate
    {
        /// <summary>
        /// Pixel height of every filter row. ShowDGV adds it once per filter to both the grid and
        /// the form height, and yOldMaximum uses it as the height of the row being dragged.
        /// </summary>
        private const int  ROWHEIGHT             = 22;
        /// <summary>
        /// Number of filters the form treats as stored. ShowFilters counts each one it lists (the
        /// type 4 filter it skips is not counted), a delete subtracts one, and safe resets it to
        /// filterList.Count. btnClose_Click treats any difference from filterList.Count as an
        /// unsaved change.
        /// </summary>
        public int         filterOriginalCount   = 0;
        /// <summary>
        /// Change marker read by btnClose_Click and cleared by safe; it is public, so code outside
        /// this class can set it.
        /// </summary>
        public bool        filterAdded           = false;
        /// <summary>
        /// Shop being edited: source of the stored filters and of every lookup list, and target of
        /// deletions and saves.
        /// </summary>
        private readonly   Shop                 _shop;
        /// <summary>
        /// Stored filter with type code 4. ShowFilters keeps it out of the grid and out of
        /// filterOriginalCount, and safe writes it back as loaded after the listed filters; it
        /// stays null when the shop has none.
        /// </summary>
        private Filter                          priceAdaptionFilter;

        /// <summary>
        /// True from a MouseDown on the dragger column of a filter row until the next MouseUp;
        /// MouseMove reorders only while it is set.
        /// </summary>
        private bool isDrag;
        /// <summary>
        /// filterList index of the row being dragged, that is, the grid row index minus 1. The
        /// placeholder row therefore gives -1 and a point on no row gives -2. repaintDragDrop moves
        /// it along with the dragged filter.
        /// </summary>
        private int mdrIndex;
        /// <summary>
        /// Top Y coordinate, in grid client pixels, of the grid row that currently holds the
        /// dragged filter. MouseMove measures its 10 pixel trigger bands from this value and from
        /// yOldMaximum.
        /// </summary>
        private long yOldMinimum = 0;
        /// <summary>
        /// Working list shown in the grid, with index i on grid row i + 1. It is public, and this
        /// form passes itself to FormArtikelfilterHinzufuegen. ShowDGV replaces the list object
        /// each time it runs and empties the old one, so a reference kept across a ShowDGV call
        /// points at an empty list.
        /// </summary>
        public List<FormFilter> filterList = new List<FormFilter>();
        /// <summary>
        /// Cache behind ZustandDictionary, keyed by the numeric value of each Condition member.
        /// CreateFilterFromFormFilter reads this field directly, so it only holds entries once the
        /// property has been read.
        /// </summary>
        private Dictionary<long, string> zustandDictionary = new Dictionary<long, string>();
        /// <summary>
        /// Text shown in the type column for each FilterTyp. ShowDGV indexes it directly, so a
        /// FilterTyp without an entry throws KeyNotFoundException, and an edit in the type column
        /// maps text back to a key through it. Being static, the texts are fetched once, in the
        /// language active when the class is first used.
        /// </summary>
        public static Dictionary<FilterTyp, string> filterNames = new Dictionary<FilterTyp, string>
        {
            {FilterTyp.AllArticle, LanguageModel.GetText("txtAlleArtikel")},
            {FilterTyp.Hersteller, LanguageModel.GetText("txtArtikelHersteller")},
            {FilterTyp.Kundengruppe, LanguageModel.GetText("txtArtikelKunden")},
            {FilterTyp.Preis, LanguageModel.GetText("txtArtikelPreis")},
            {FilterTyp.PreisDifferenz, LanguageModel.GetText("txtArtikelPreisDifferenz")},
            {FilterTyp.Dropshipping, LanguageModel.GetText("txtArtikelDropshipping")},
            {FilterTyp.Stock, LanguageModel.GetText("txtArtikelLager")},
            {FilterTyp.Webshop, LanguageModel.GetText("txtAktivAusWebShop")},
            {FilterTyp.WebshopInvert, LanguageModel.GetText("txtAktivInvertAusWebShop")},
            {FilterTyp.Pictures, LanguageModel.GetText("txtArtikelPictures")},
            {FilterTyp.VariantenVakos, LanguageModel.GetText("txtArtikelVakoCount")},
            {FilterTyp.DynamischerText, LanguageModel.GetText("txtArtikelDynText")},
            {FilterTyp.Lieferstatus, LanguageModel.GetText("txtArtikelLieferstatus")},
            {FilterTyp.Lager, LanguageModel.GetText("txtArtikelLokalesLager")},
            {FilterTyp.Versandklasse, LanguageModel.GetText("txtArtikelVersandklasse")},
            {FilterTyp.Artikelgewicht, LanguageModel.GetText("txtArtikelArtikelgewicht")},
            {FilterTyp.Versandgewicht, LanguageModel.GetText("txtArtikelVersandgewicht")},
            {FilterTyp.Zustand, LanguageModel.GetText("txtArtikelCondition")},
            {FilterTyp.EanNichtVorhanden, LanguageModel.GetText("txtArtikelWithoutBarcode")}
        };
        /// <summary>
        /// Second text per FilterTyp, with the same keys as filterNames; static and public, and
        /// filled once in the same way.
        /// </summary>
        public static Dictionary<FilterTyp, string> filterNamesHinzu = new Dictionary<FilterTyp, string>
        {
            {FilterTyp.AllArticle, LanguageModel.GetText("txtFilterAllArticle")},
            {FilterTyp.Hersteller, LanguageModel.GetText("txtFilterHersteller")},
            {FilterTyp.Kundengruppe, LanguageModel.GetText("txtFilterKundengruppe")},
            {FilterTyp.Preis, LanguageModel.GetText("txtFilterPreis")},
            {FilterTyp.PreisDifferenz, LanguageModel.GetText("txtFilterPreisDifferenz")},
            {FilterTyp.Dropshipping, LanguageModel.GetText("txtFilterDropshipping")},
            {FilterTyp.Stock, LanguageModel.GetText("txtFilterLagerbestand")},
            {FilterTyp.Webshop, LanguageModel.GetText("txtFilterWebshop")},
            {FilterTyp.WebshopInvert, LanguageModel.GetText("txtFilterWebshopInvert")},
            {FilterTyp.Pictures, LanguageModel.GetText("txtFilterPictures")},
            {FilterTyp.VariantenVakos, LanguageModel.GetText("txtFilterVako")},
            {FilterTyp.DynamischerText, LanguageModel.GetText("txtFilterDynText")},
            {FilterTyp.Lieferstatus, LanguageModel.GetText("txtFilterLieferstatus")},
            {FilterTyp.Lager, LanguageModel.GetText("txtFilterLokalesLager")},
            {FilterTyp.Versandklasse, LanguageModel.GetText("txtFilterVersandklasse")},
            {FilterTyp.Artikelgewicht, LanguageModel.GetText("txtFilterArtikelgewicht")},
            {FilterTyp.Versandgewicht, LanguageModel.GetText("txtFilterVersandgewicht")},
            {FilterTyp.Zustand, LanguageModel.GetText("txtFilterCondition")},
            {FilterTyp.EanNichtVorhanden, LanguageModel.GetText("txtFilterBarcode")}
        };

        /// <summary>
        /// Loads the shop's filters and shows them. If building the controls throws, it logs, tells
        /// the user and closes, and then still goes on to list the filters, because the catch does
        /// not return.
        /// </summary>
        public FormArticleFilter(Shop shop)
        {
            // Assigned first because ShowFilters and every lookup method read _shop.
            _shop = shop;

            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                // Logged before anything else, so the exception is recorded before the message and
                // Close run, each inside its own ExceptionUtils.DoCatched call.
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });

                ExceptionUtils.DoCatched(Close);
            }
            // ShowFilters fills filterList from _shop and must run before ShowDGV, which only
            // renders what is already in filterList.
            ShowFilters();
            ShowDGV();

            // Making the selection color equal to the background hides the row the grid selects by
            // default; MouseDown later switches it to orange for dragging.
            dgvArticleFilter.DefaultCellStyle.SelectionBackColor = dgvArticleFilter.DefaultCellStyle.BackColor;
            dgvArticleFilter.ClearSelection();
            dgvArticleFilter.Refresh();

            // Subscribed once here; the handler itself manages the per-edit KeyPress subscription.
            dgvArticleFilter.EditingControlShowing += dgvArticleFilter_EditingControlShowing;
        }

        /// <summary>
        /// Sets the same texts as InitializeComponent again from LanguageModel, so calling it again
        /// picks up the current language.
        /// </summary>
        private void InitializeLanguage()
        {
            btnClose.Text               = LanguageModel.GetText("txtClose");
            btnAdd.Text                 = LanguageModel.GetText("txtAdd");
            btnSafe.Text                = LanguageModel.GetText("txtSave");
            lblFilterHinweis.Text       = LanguageModel.GetText("txtFilterFromTopToDown");
            Text                        = LanguageModel.GetText("txtArticleFilter");
        }

        /// <summary>
        /// Runs each time a cell enters edit mode and decides whether the editing text box gets the
        /// Option2_KeyPress handler.
        /// </summary>
        private void dgvArticleFilter_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its editing control across cells, so the handler is detached first.
            // Without this, every edit would add one more subscription, and a cell outside column
            // 4 would keep the handler left over from an earlier edit.
            e.Control.KeyPress -= Option2_KeyPress;
            // Column 4 holds the second option (Option2); see the column order in InitializeDGV.
            if (dgvArticleFilter.CurrentCell.ColumnIndex is 4)
            {
                TextBox tb = e.Control as TextBox;
                // Only a text box that already shows text gets the handler, so an empty Option2
                // cell is edited without it.
                if (tb != null && tb.Text.HasContent())
                {
                    tb.KeyPress += Option2_KeyPress;
                }
            }
        }

        private void Option2_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Recreates the seven columns in the order ShowDGV adds cells: dragger, active check box,
        /// type, option 1, option 2, action and delete button. Every handler's column index refers
        /// to this order, so inserting a column shifts them all.
        /// </summary>
        private void InitializeDGV()
        {
            // Rows are cleared before columns; ShowDGV adds all rows again right afterwards.
            dgvArticleFilter.Rows.Clear();
            dgvArticleFilter.Columns.Clear();
            dgvArticleFilter.Columns.Add(new DataGridViewColumn { Width = 30 });
            dgvArticleFilter.Columns.Add(new DataGridViewColumn { Width = 20 });
            dgvArticleFilter.Columns.Add(new DataGridViewColumn { Width = 200 });
            dgvArticleFilter.Columns.Add(new DataGridViewColumn { Width = 175 });
            dgvArticleFilter.Columns.Add(new DataGridViewColumn { Width = 50 });
            dgvArticleFilter.Columns.Add(new DataGridViewColumn { Width = 200 });
            dgvArticleFilter.Columns.Add(new DataGridViewColumn { Width = 55 });
        }

        /// <summary>
        /// Rebuilds the whole grid from filterList and resizes the grid and form to fit. It is
        /// called after every structural change (startup, delete, add, each drag step), so grid
        /// state that CellValueChanged has not copied into filterList does not survive a call.
        /// </summary>
        private void ShowDGV()
        {
            InitializeDGV();
            // Starting heights before any filter row: 6 px for the grid and 110 px for the form,
            // and each filter adds ROWHEIGHT to both. With 3 filters the grid becomes 6 + 66 = 72
            // and the form 110 + 66 = 176 pixels high.
            int  height       = 6;
            int  formHeight   = 110;

            #region HeaderRow

            // Zero-height placeholder row at index 0 with read-only empty cells in all seven
            // columns. It shifts every filter one row down, which is why the handlers use RowIndex
            // - 1.
            DataGridViewRow firstRow = new DataGridViewRow {Height = 0};
            DataGridViewTextBoxCell draggerHeader = new DataGridViewTextBoxCell {Value = ""};
            firstRow.Cells.Add(draggerHeader);
            firstRow.Cells[0].ReadOnly = true;
            DataGridViewTextBoxCell filterNrHeader = new DataGridViewTextBoxCell   {Value = ""};
            firstRow.Cells.Add(filterNrHeader);
            firstRow.Cells[1].ReadOnly = true;
            DataGridViewTextBoxCell wenn = new DataGridViewTextBoxCell              {Value = ""};
            firstRow.Cells.Add(wenn);
            firstRow.Cells[2].ReadOnly = true;
            DataGridViewTextBoxCell welcheArt = new DataGridViewTextBoxCell         {Value = "" };
            firstRow.Cells.Add(welcheArt);
            firstRow.Cells[3].ReadOnly = true;
            DataGridViewTextBoxCell option1Header = new DataGridViewTextBoxCell     {Value = ""};
            firstRow.Cells.Add(option1Header); 
            firstRow.Cells[4].ReadOnly = true;
            DataGridViewTextBoxCell option2Header = new DataGridViewTextBoxCell     {Value = ""};
            firstRow.Cells.Add(option2Header); 
            firstRow.Cells[5].ReadOnly = true;
            DataGridViewTextBoxCell aktion = new DataGridViewTextBoxCell            {Value = ""}; 
            firstRow.Cells.Add(aktion); 
            firstRow.Cells[6].ReadOnly = true;

            dgvArticleFilter.Rows.Add(firstRow);
            
            #endregion
   
            // Brings the list into Position order before renumbering. List.Sort is not stable, so
            // two filters with the same Position may come out in either order.
            filterList.Sort((x, y) => x.Position.CompareTo(y.Position));

            // A fresh FormFilter is made for each entry, with every field carried over except
            // Position, which becomes the running index. Example: Positions 3, 7, 7, 12 become 0,
            // 1, 2, 3.
            List<FormFilter> reOrderedFormFilter = new List<FormFilter>();

            int num = 0;

            foreach (FormFilter ff in filterList)
            {
                FormFilter newFilter = new FormFilter
                {
                    DbFilter = ff.DbFilter,
                    Id = ff.Id,
                    Changed = ff.Changed,
                    Action = ff.Action,
                    Active = ff.Active,
                    Typ = ff.Typ,
                    Option1 = ff.Option1,
                    Option2 = ff.Option2,
                    Position = num++
                };

                reOrderedFormFilter.Add(newFilter);
            }
            
            // The old list object is emptied before filterList points at the new one.
            filterList.Clear();
            filterList = reOrderedFormFilter;

            foreach (FormFilter ff in filterList)
            {
                #region FilterRows
                // Cell order in each filter row must match InitializeDGV: 0 dragger image, 1
                // active, 2 type text, 3 Option1, 4 Option2, 5 Action, 6 delete button.
                DataGridViewRow newRow = new DataGridViewRow { Height = ROWHEIGHT };
                DataGridViewImageCell draggerCell = new DataGridViewImageCell{ Value = Resources.riffleklein };
                newRow.Cells.Add(draggerCell);
                newRow.Cells[0].ReadOnly = true;
                // The active check box is editable; CellValueChanged copies it back into
                // FormFilter.Active.
                DataGridViewCheckBoxCell active = new DataGridViewCheckBoxCell {Value = ff.Active};
                newRow.Cells.Add(active);
                // The type text is read-only, so a filter's type is not edited in the grid.
                DataGridViewTextBoxCell typ = new DataGridViewTextBoxCell { Value = filterNames[ff.Typ] };
                newRow.Cells.Add(typ);
                newRow.Cells[2].ReadOnly = true;

                // The cell kind follows the runtime type of Option1. A ComboBox becomes a combo
                // cell listing the ToString of each item, with the selected item preset; a bool
                // becomes a check box; anything else becomes a text cell holding the value. A null
                // Option1 gives an empty read-only text cell.
                if (ff.Option1 != null)
                {
                    if (ff.Option1.GetType() == typeof(ComboBox))
                    {
                        ComboBox comboBox = (ComboBox)ff.Option1;
                        DataGridViewComboBoxCell ff1 = new DataGridViewComboBoxCell();
                        foreach (object item in comboBox.Items)
                        {
                            ff1.Items.Add(item.ToString());
                        }
                        // With no selection (SelectedIndex -1) the combo cell is left without a
                        // value.
                        if (comboBox.SelectedIndex >= 0 && comboBox.SelectedIndex < comboBox.Items.Count)
                        {
                            ff1.Value = comboBox.Items[comboBox.SelectedIndex];
                        }

                        newRow.Cells.Add(ff1);
                    }
                    else if (ff.Option1.GetType() == typeof(Boolean) || Equals(ff.Option1.GetType(), typeof(bool)))
                    {
                        DataGridViewCheckBoxCell ff1 = new DataGridViewCheckBoxCell {Value = (Boolean)ff.Option1};
                        newRow.Cells.Add(ff1);
                    }
                    else
                    {
                        DataGridViewTextBoxCell ff1 = new DataGridViewTextBoxCell { Value = ff.Option1 };
                        
                        newRow.Cells.Add(ff1);
                    }
                }
                else
                {
                    DataGridViewTextBoxCell dc2 = new DataGridViewTextBoxCell {Value = ""};
                    newRow.Cells.Add(dc2);
                    // Index 3 is the Option1 cell just added after cells 0 to 2.
                    newRow.Cells[3].ReadOnly = true;
                }

                // Same rules as for Option1, applied to the Option2 cell at index 4. Price, stock,
                // count, weight and text options arrive here as plain values and become text
                // cells.
                if (ff.Option2 != null)
                {
                    if (ff.Option2.GetType() == typeof(ComboBox))
                    {
                        ComboBox comboBox = (ComboBox)ff.Option2;
                        DataGridViewComboBoxCell ff1 = new DataGridViewComboBoxCell();
                        foreach (object item in comboBox.Items)
                        {
                            ff1.Items.Add(item.ToString());
                        }
                        if (comboBox.SelectedIndex >= 0 && comboBox.SelectedIndex < comboBox.Items.Count)
                        {
                            ff1.Value = comboBox.Items[comboBox.SelectedIndex];
                        }

                        newRow.Cells.Add(ff1);
                    }
                    else if (ff.Option2.GetType() == typeof(Boolean) || Equals(ff.Option2.GetType(), typeof(bool)))
                    {
                        DataGridViewCheckBoxCell ff1 = new DataGridViewCheckBoxCell {Value = (Boolean)ff.Option2};
                        newRow.Cells.Add(ff1);
                    }
                    else
                    {
                        DataGridViewTextBoxCell ff1 = new DataGridViewTextBoxCell { Value = ff.Option2 };
                        newRow.Cells.Add(ff1);
                    }
                }
                else
                {
                    DataGridViewTextBoxCell dc3 = new DataGridViewTextBoxCell {Value = ""};
                    newRow.Cells.Add(dc3);
                    newRow.Cells[4].ReadOnly = true;
                }

                // Same rules for the Action cell at index 5. The webshop types have no action, so
                // they get a read-only empty cell here.
                if (ff.Action != null)
                {
                    if (ff.Action.GetType() == typeof(ComboBox))
                    {
                        ComboBox comboBox = (ComboBox)ff.Action;
                        DataGridViewComboBoxCell ff1 = new DataGridViewComboBoxCell();
                        foreach (object item in comboBox.Items)
                        {
                            ff1.Items.Add(item.ToString());
                        }
                        if(comboBox.SelectedIndex >= 0 && comboBox.SelectedIndex < comboBox.Items.Count)
                        {
                            ff1.Value = comboBox.Items[comboBox.SelectedIndex];
                        }
                       

                        newRow.Cells.Add(ff1);
                    }
                    else if (ff.Action.GetType() == typeof(Boolean) || Equals(ff.Action.GetType(), typeof(bool)))
                    {
                        DataGridViewCheckBoxCell ff1 = new DataGridViewCheckBoxCell {Value = (Boolean)ff.Action};
                        newRow.Cells.Add(ff1);
                    }
                    else
                    {
                        DataGridViewTextBoxCell ff1 = new DataGridViewTextBoxCell { Value = ff.Action };
                        newRow.Cells.Add(ff1);
                    }
                }
                else
                {
                    DataGridViewTextBoxCell dc4 = new DataGridViewTextBoxCell {Value = ""};
                    newRow.Cells.Add(dc4);
                    newRow.Cells[5].ReadOnly = true;
                }

                // Delete button; CellContentClick reacts to clicks in column 6.
                DataGridViewButtonCell fd = new DataGridViewButtonCell { Value = LanguageModel.GetText("txtLöschen") };
                newRow.Cells.Add(fd);

                dgvArticleFilter.Rows.Add(newRow);

                // Each filter row adds its height to both running totals.
                height += ROWHEIGHT;
                formHeight += ROWHEIGHT;
                #endregion
            }

            // The form height is set from the totals. The grid is hidden when it holds only the
            // placeholder row, that is, when filterList is empty.
            Height = formHeight;
            dgvArticleFilter.Height = height;
            dgvArticleFilter.Visible = dgvArticleFilter.Rows.Count > 1;
            dgvArticleFilter.Refresh();
        }

        /// <summary>
        /// Converts each stored filter of _shop into a FormFilter and appends it to filterList,
        /// keeping Id, Position, IsActive and the stored filter itself. The numeric Type code picks
        /// the FilterTyp and how Options become cell values: ids become preselected lookup combos,
        /// the stored direction becomes the over/under combo, and amounts are kept as stored. A
        /// code without a case below still adds a FormFilter with only those four fields set.
        /// </summary>
        private void ShowFilters()
        {
            foreach (var filter in _shop.ArticleFilter)
            {
                FormFilter newFilter = new FormFilter {Id = filter.Id, DbFilter = filter, Position = filter.Position,Active = filter.IsActive};
                switch (filter.Type)
                {
                    case 0: //allArticleChange
                        newFilter.Typ       = FilterTyp.AllArticle;
                        // filter.Value picks the action text: true gives the activate text and
                        // false the deactivate text, and deAktivirenCbx preselects the combo by
                        // that text.
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1   = null;
                        newFilter.Option2   = null;
                        break;

                    case 2: //customerPricesChange
                        newFilter.Typ       = FilterTyp.Kundengruppe;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        // The option value is the stored id as text; kundengruppeCbx turns it back
                        // into the matching name for preselection.
                        newFilter.Option1   = kundengruppeCbx(filter.Options["Customer"].ToString());
                        newFilter.Option2   = null;
                        break;

                    case 1: //manufacturerPricesChange
                        newFilter.Typ       = FilterTyp.Hersteller;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1   = herstellerCbx(filter.Options["Manufacturer"].ToString());
                        newFilter.Option2   = null;
                        break;

                    case 3: //priceAll
                        newFilter.Typ       = FilterTyp.Preis;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        // The stored direction is compared after lower-casing and trimming, so "
                        // Over " counts as over. Every other value, including "under" or an
                        // unknown word, selects the under entry.
                        newFilter.Option1   = priceCbx(filter.Options["OverUnder"].ToString().ToLower().Trim().Equals("over") ? LanguageModel.GetText("txtÜber") : LanguageModel.GetText("txtUnter"));
                        newFilter.Option2   = filter.Options["Price"];
                        break;

                    case 4: //priceAll -> intern kein Filter
                        // Type 4 is set aside and skipped by continue, so it is neither listed nor
                        // counted in filterOriginalCount; safe writes it back unchanged.
                        this.priceAdaptionFilter = filter;
                        continue;

                    case 7: //priceDiffAll
                        newFilter.Typ       = FilterTyp.PreisDifferenz;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1   = priceCbx(filter.Options["OverUnder"].ToString().ToLower().Trim().Equals("over") ? LanguageModel.GetText("txtÜber") : LanguageModel.GetText("txtUnter"));
                        newFilter.Option2   = filter.Options["Delta"];
                        break;

                    case 8: //Dropshipping
                        newFilter.Typ       = FilterTyp.Dropshipping;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1   = null;
                        newFilter.Option2   = null;
                        break;

                    case 5: //shopArtActivate
                        newFilter.Typ       = FilterTyp.Webshop;
                        // Webshop filters carry no action, so Action stays null and the action
                        // cell is read-only.
                        newFilter.Action    = null;
                        newFilter.Option1   = webshopCbx(filter.Options["WawiShop"].ToString());
                        newFilter.Option2   = null;
                        break;

                    case 14: //shopArtInvertActivate
                        newFilter.Typ       = FilterTyp.WebshopInvert;
                        newFilter.Action    = null;
                        newFilter.Option1   = webshopCbx(filter.Options["WawiShop"].ToString());
                        newFilter.Option2   = null;
                        break;

                    case 6: //stockAll
                        newFilter.Typ       = FilterTyp.Stock;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1   = stockCbx(filter.Options["OverUnder"].ToString().ToLower().Trim().Equals("over") ? LanguageModel.GetText("txtÜber") : LanguageModel.GetText("txtUnter"));
                        newFilter.Option2   = filter.Options["Stock"];
                        break;

                    case 9: //picturesAll
                        newFilter.Typ       = FilterTyp.Pictures;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1   = picturesCbx(filter.Options["OverUnder"].ToString().ToLower().Trim().Equals("over") ? LanguageModel.GetText("txtÜber") : LanguageModel.GetText("txtUnter"));
                        newFilter.Option2   = filter.Options["Count"];
                        break;

                    case 10://atrvakosAll
                        newFilter.Typ       = FilterTyp.VariantenVakos;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1   = vakoCbx(filter.Options["OverUnder"].ToString().ToLower().Trim().Equals("over") ? LanguageModel.GetText("txtÜber") : LanguageModel.GetText("txtUnter"));
                        newFilter.Option2   = filter.Options["Count"];
                        break;

                    case 11: //dynArticle
                        newFilter.Typ       = FilterTyp.DynamischerText;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        // Property holds a code such as "ean"; dynCbx maps it to its label through
                        // getDynProperties.
                        newFilter.Option1 = dynCbx(filter.Options["Property"].ToString());
                        newFilter.Option2 = filter.Options["Text"];
                        break;

                    case 12://deliveryAll
                        newFilter.Typ       = FilterTyp.Lieferstatus;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        // The delivery status is stored as its text, so lieferstatusCbx selects it
                        // directly without an id lookup.
                        newFilter.Option1   = lieferstatusCbx(filter.Options["Delivery"].ToString());
                        newFilter.Option2   = null;
                        break;

                    case 13://lagerAll
                        newFilter.Typ       = FilterTyp.Lager;
                        newFilter.Action    = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1   = lagerCbx(filter.Options["Lager"].ToString());
                        newFilter.Option2   = null;
                        break;

                    case 15: //versandklasseAll
                        newFilter.Typ = FilterTyp.Versandklasse;
                        newFilter.Action = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1 = versandklasseCbx(filter.Options["ShippingClass"].ToString());
                        newFilter.Option2 = null;
                        break;

                    case 16: //artikelgewicht 
                        newFilter.Typ = FilterTyp.Artikelgewicht;
                        newFilter.Action = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        // stockCbx builds the same two over/under entries that artikelgewichtCbx
                        // builds, so the resulting combo is the same.
                        newFilter.Option1 = stockCbx(filter.Options["OverUnder"].ToString().ToLower().Trim().Equals("over")  ? LanguageModel.GetText("txtÜber") : LanguageModel.GetText("txtUnter"));
                        newFilter.Option2 = filter.Options["Artikelgewicht"];
                        break;

                    case 17: //Versandgewicht
                        newFilter.Typ = FilterTyp.Versandgewicht;
                        newFilter.Action = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1 = stockCbx(filter.Options["OverUnder"].ToString().ToLower().Trim().Equals("over") ? LanguageModel.GetText("txtÜber") : LanguageModel.GetText("txtUnter"));
                        newFilter.Option2 = filter.Options["Versandgewicht"];
                        break;

                    case 18: //Condition Zustand / Used
                        newFilter.Typ = FilterTyp.Zustand;
                        newFilter.Action = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        // Condition holds the numeric Condition value as text; zustandCbx maps it
                        // to its label.
                        newFilter.Option1 = zustandCbx(filter.Options["Condition"].ToString());
                        newFilter.Option2 = null;
                        break;

                    case 19: //Artikel ohne EAN
                        newFilter.Typ = FilterTyp.EanNichtVorhanden;
                        newFilter.Action = deAktivirenCbx(filter.Value ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren"));
                        newFilter.Option1 = null;
                        newFilter.Option2 = null;
                        break;
                }

                // Counted only for filters that reach filterList; the type 4 filter left the loop
                // earlier.
                filterOriginalCount++;
                filterList.Add(newFilter);
            }
        }

        #region CbxMethoden 

        /// <summary>
        /// Builds the action combo with the activate and deactivate texts, in that order, and
        /// preselects value by exact text. A null or empty value leaves nothing selected, and so
        /// does a text that is not in the list, because IndexOf then returns -1.
        /// </summary>
        public ComboBox deAktivirenCbx(string value)
        {
            ComboBox newCbx = new ComboBox();
            newCbx.Items.Add(LanguageModel.GetText("txtAktivieren"));
            newCbx.Items.Add(LanguageModel.GetText("txtDeaktivieren"));

            if (!string.IsNullOrEmpty(value))
            {
                newCbx.SelectedIndex = newCbx.Items.IndexOf(value);
            }

            return newCbx;
        }

        /// <summary>
        /// Builds a combo of manufacturer names from getHersteller and preselects value. value may
        /// be a stored id or a name taken from a grid cell: it is first parsed as a long and looked
        /// up, and when parsing fails or the id is unknown, the text itself is looked up among the
        /// names. Example: with {42: "name A"}, both "42" and "name A" select "name A", while "7"
        /// selects nothing.
        /// </summary>
        public ComboBox herstellerCbx(string value)
        {
            ComboBox newCbx = new ComboBox();
            // dict is used only to translate an id into a name; the items come from a second
            // getHersteller call.
            Dictionary<long, string> dict = getHersteller();
            foreach (var item in getHersteller())
            {
                try
                {
                    if (item.Value != null && item.Value.HasContent())
                    {
                        newCbx.Items.Add(item.Value);
                    }
                }
                catch
                {
                }
            }

            if (!string.IsNullOrEmpty(value))
            {
                string newValue;
                try
                {
                    // Convert.ToInt64 throws FormatException on a name, and the catch turns that
                    // into a lookup by text.
                    long id = Convert.ToInt64(value);
                    if (dict.ContainsKey(id))
                    {
                        newValue = dict[id];
                    }
                    else
                    {
                        newValue = value;
                    }
                }
                catch
                {
                    newValue = value;
                }

                try
                {
                    // IndexOf returns -1 for a name that is not in the list, which leaves the
                    // combo without a selection.
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(newValue);
                }
                catch
                {
                }
            }

            return newCbx;
        }

        /// <summary>
        /// Same id-or-name preselection as herstellerCbx, over the customer group names from
        /// getKundengruppen; CreateFilterFromFormFilter later turns the selected name back into its
        /// id.
        /// </summary>
        public ComboBox kundengruppeCbx(string value)
        {
            ComboBox newCbx = new ComboBox();
            Dictionary<long, string> dict = getKundengruppen();
            foreach (var item in getKundengruppen())
            {
                try
                {
                    if (item.Value != null && item.Value.HasContent())
                    {
                        newCbx.Items.Add(item.Value);
                    }
                }
                catch
                {
                }
            }

            if (!string.IsNullOrEmpty(value))
            {
                string newValue;

                try
                {
                    long id = Convert.ToInt64(value);
                    if (dict.ContainsKey(id))
                    {
                        newValue = dict[id];
                    }
                    else
                    {
                        newValue = value;
                    }
                }
                catch
                {
                    newValue = value;
                }

                try
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(newValue);
                }
                catch
                {
                }
            }

            return newCbx;
        }

        /// <summary>
        /// Over/under combo for the price filters. value must match one of the two texts exactly,
        /// otherwise nothing is selected; the conversion back treats anything but the over text as
        /// "under".
        /// </summary>
        public ComboBox priceCbx(string value)
        {
            ComboBox newCbx = new ComboBox();

            newCbx.Items.Add(LanguageModel.GetText("txtÜber"));
            newCbx.Items.Add(LanguageModel.GetText("txtUnter"));

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(value);
                }
            }
            catch
            {
            }

            return newCbx;
        }

        /// <summary>
        /// Same id-or-name preselection as herstellerCbx, over the shop names from getWebshops;
        /// both webshop filter types use it.
        /// </summary>
        public ComboBox webshopCbx(string value)
        {
            ComboBox newCbx = new ComboBox();
            Dictionary<long, string> dict = getWebshops();
            foreach (var item in getWebshops())
            {
                try
                {
                    if (item.Value != null && item.Value.HasContent())
                    {
                        newCbx.Items.Add(item.Value);
                    }
                }
                catch
                {
                }
            }

            if (!string.IsNullOrEmpty(value))
            {
                string newValue;

                try
                {
                    long id = Convert.ToInt64(value);
                    if (dict.ContainsKey(id))
                    {
                        newValue = dict[id];
                    }
                    else
                    {
                        newValue = value;
                    }
                }
                catch
                {
                    newValue = value;
                }

                try
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(newValue);
                }
                catch
                {
                }
            }

            return newCbx;
        }

        /// <summary>
        /// Over/under combo with the same entries as priceCbx; ShowFilters also uses it for the two
        /// weight filters.
        /// </summary>
        public ComboBox stockCbx(string value)
        {
            ComboBox newCbx = new ComboBox();

            newCbx.Items.Add(LanguageModel.GetText("txtÜber"));
            newCbx.Items.Add(LanguageModel.GetText("txtUnter"));

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(value);
                }
            }
            catch
            {
            }

            return newCbx;
        }

        /// <summary>
        /// Over/under combo for the picture count filter, built like priceCbx.
        /// </summary>
        public ComboBox picturesCbx(string value)
        {
            ComboBox newCbx = new ComboBox();

            newCbx.Items.Add(LanguageModel.GetText("txtÜber"));
            newCbx.Items.Add(LanguageModel.GetText("txtUnter"));

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(value);
                }
            }
            catch
            {
            }

            return newCbx;
        }

        /// <summary>
        /// Over/under combo for the variant count filter, built like priceCbx.
        /// </summary>
        public ComboBox vakoCbx(string value)
        {
            ComboBox newCbx = new ComboBox();

            newCbx.Items.Add(LanguageModel.GetText("txtÜber"));
            newCbx.Items.Add(LanguageModel.GetText("txtUnter"));

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(value);
                }
            }
            catch
            {
            }
            return newCbx;
        }

        /// <summary>
        /// Combo of property labels from getDynProperties. value may be a property code, which is
        /// mapped to its label, or already a label, which is used as is. So "ean" and "EAN" both
        /// select "EAN", and an unknown text selects nothing.
        /// </summary>
        public ComboBox dynCbx(string value)
        {
            ComboBox newCbx = new ComboBox();
            Dictionary<string, string> dict = getDynProperties();
            foreach (var item in getDynProperties())
            {
                try
                {
                    if (item.Value != null && item.Value.HasContent())
                    {
                        newCbx.Items.Add(item.Value);
                    }
                }
                catch
                {
                }
            }

            if (!string.IsNullOrEmpty(value))
            {
                string newValue;

                try
                {

                    // String keys need no parsing, so unlike the id-based builders the lookup is a
                    // plain ContainsKey.
                    if (dict.ContainsKey(value))
                    {
                        newValue = dict[value];
                    }
                    else
                    {
                        newValue = value;
                    }
                }
                catch
                {
                    newValue = value;
                }

                try
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(newValue);
                }
                catch
                {
                }
            }


            return newCbx;
        }

        /// <summary>
        /// Combo of delivery status texts from getLieferProperties, preselected by exact text. The
        /// list is gathered across all shops of all markets, so texts from other shops' data are
        /// offered as well.
        /// </summary>
        public ComboBox lieferstatusCbx(string value)
        {
            ComboBox newCbx = new ComboBox();

            foreach (var item in getLieferProperties())
            {
                try
                {
                    newCbx.Items.Add(item);
                }
                catch
                {
                }
            }

            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(value);
                }
                catch
                {
                }
            }

            return newCbx;
        }

        /// <summary>
        /// Same id-or-name preselection as herstellerCbx, over the warehouse names from getLager.
        /// getLager returns an empty map when reading fails, and the combo then has no entries and
        /// no selection.
        /// </summary>
        public ComboBox lagerCbx(string value)
        {
            ComboBox newCbx = new ComboBox();
                Dictionary<long, string> dict = getLager();
                foreach (var item in getLager())
                {
                    try
                    {
                        if (item.Value != null && item.Value.HasContent())
                        {
                            newCbx.Items.Add(item.Value);
                        }
                    }
                    catch
                    {
                    }
                }
                if (!string.IsNullOrEmpty(value))
                { 
                    string newValue;
                    try
                    {
                        long id = Convert.ToInt64(value);
                        if (dict.ContainsKey(id))
                        {
                            newValue = dict[id];
                        }
                        else
                        {
                            newValue = value;
                        }
                    }
                    catch
                    {
                        newValue = value;
                    }
                    try
                    {
                        newCbx.SelectedIndex = newCbx.Items.IndexOf(newValue);
                    }
                    catch
                    {
                    }
                }
                return newCbx;
            }

        /// <summary>
        /// Same id-or-name preselection as herstellerCbx, over the shipping class names from
        /// getVersandklassen.
        /// </summary>
        public ComboBox versandklasseCbx(string value)
        {
            ComboBox newCbx = new ComboBox();
            Dictionary<long, string> dict = getVersandklassen();

            foreach (var item in getVersandklassen())  
            {
                try
                {
                    if (item.Value != null && item.Value.HasContent())
                    {
                        newCbx.Items.Add(item.Value);
                    }
                }
                catch
                {
                }
            }
            if (!string.IsNullOrEmpty(value))
            {
                    string newValue;
                    try
                    {
                        long id = Convert.ToInt64(value);
                        if (dict.ContainsKey(id))
                        {
                            newValue = dict[id];
                        }
                        else
                        {
                            newValue = value;
                        }
                    }
                    catch
                    {
                        newValue = value;
                    }

                    try
                    {
                        newCbx.SelectedIndex = newCbx.Items.IndexOf(newValue);
                    }
                    catch
                    {
                    }
                }
            return newCbx;
        }

        /// <summary>
        /// Over/under combo for the item weight filter; CellValueChanged uses it when that option
        /// changes.
        /// </summary>
        public ComboBox artikelgewichtCbx(string value)
        {
            ComboBox newCbx = new ComboBox();
            newCbx.Items.Add(LanguageModel.GetText("txtÜber"));
            newCbx.Items.Add(LanguageModel.GetText("txtUnter"));

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(value);
                }
            }
            catch
            {
            }

            return newCbx;
        }

        /// <summary>
        /// Over/under combo for the shipping weight filter, used the same way by CellValueChanged.
        /// </summary>
        public ComboBox versandgewichtCbx(string value)
        {
            ComboBox newCbx = new ComboBox();

            newCbx.Items.Add(LanguageModel.GetText("txtÜber"));
            newCbx.Items.Add(LanguageModel.GetText("txtUnter"));

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    newCbx.SelectedIndex = newCbx.Items.IndexOf(value);
                }
            }
            catch
            {
            }

            return newCbx;
        }

        /// <summary>
        /// Maps each Condition value to a lower-case label, built on first use and returned from
        /// the cache afterwards. The label is the member name, except that Damaged, VeryGood and
        /// New get the texts set below; all labels are lower-cased, so New becomes "wie neu".
        /// </summary>
        public Dictionary<long, string> ZustandDictionary
        {
            get
            {
                // A filled cache is returned as is, so the map is built once per form.
                if (this.zustandDictionary != null && this.zustandDictionary.Count > 0)
                {
                    return this.zustandDictionary;
                }

                if (this.zustandDictionary == null)
                {
                    this.zustandDictionary = new Dictionary<long, string>();
                }

                foreach (var vari in Enum.GetValues(typeof(Condition)))
                {
                    string fallBackCondition = vari.ToString();

                    if ((Condition)vari == Condition.Damaged)
                    {
                        fallBackCondition = "B-Ware";
                    }

                    if ((Condition)vari == Condition.VeryGood)
                    {
                        fallBackCondition = "Sehr gut";
                    }

                    if ((Condition)vari == Condition.New)
                    {
                        fallBackCondition = "Wie neu";
                    }

                    // Lower-casing here is what lets zustandCbx find each label with IndexOf,
                    // since its items are lower-cased too.
                    this.zustandDictionary[(int)vari] = fallBackCondition.ToLower();
                }

                return this.zustandDictionary;
            }
        }

        /// <summary>
        /// Lists the condition labels, already lower-case, in the order of ZustandDictionary; any
        /// exception yields the labels collected so far.
        /// </summary>
        public List<string> getZuständeString()
        {
            List<string> zList = new List<string>();
            try
            {
                foreach (var z in ZustandDictionary)
                {
                    try
                    {
                        zList.Add(z.Value.ToLower());
                    }
                    catch
                    {
                        
                    }
                }
            }
            catch
            {
                
            }

            return zList;
        }

            /// <summary>
            /// Builds a combo of lower-case condition labels and preselects value. value is first
            /// read as a numeric Condition key; if it does not parse or is not a key, the catch
            /// compares it with every label, ignoring case. Example: "wie neu" from a grid cell
            /// fails to parse and is then found by text.
            /// </summary>
            public ComboBox zustandCbx(string value)
            {
                ComboBox newCbx = new ComboBox();

                foreach (var condi in ZustandDictionary)
                {
                    // ToLower is applied last, so every item is lower-case whatever UppercaseFirst
                    // returns, matching the lower-case labels searched for below.
                    newCbx.Items.Add(condi.Value.UppercaseFirst().ToLower());
                }
                if (!string.IsNullOrEmpty(value))
                {

                    try
                    {
                        // Throws FormatException for a label or KeyNotFoundException for an
                        // unknown number; both lead to the text comparison in the catch.
                        string condition = ZustandDictionary[Convert.ToInt64(value)];

                        foreach (var z in ZustandDictionary)
                        {
                            if (condition.ToLower().Equals(z.Value.ToLower()))
                            {
                                newCbx.SelectedIndex = newCbx.Items.IndexOf(z.Value);
                                break;
                            }
                        }
                    }
                    catch
                    {
                        try
                        {
                            foreach (var z in ZustandDictionary)
                            {
                                if (value.ToLower().Equals(z.Value.ToLower()))
                                {
                                    newCbx.SelectedIndex = newCbx.Items.IndexOf(z.Value);
                                    break;
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                return newCbx;
            }

        #endregion

        /// <summary>
        /// Deletes the filter on the clicked row after a yes/no question, reacting only to the
        /// button column 6. For a stored filter the deletion goes to the shop and data model at
        /// once, independent of any later save.
        /// </summary>
        private void dgvArticleFilter_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 6) //Lösch-Button
            {
                return;
            }
     
            if (MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("txtJa"),
                                                  LanguageModel.GetText("txtNein"),
                                                  LanguageModel.GetText("txtFilterLöschen"),
                                                  LanguageModel.GetText("txtFilterLöschenFrage")) == DialogResult.OK)
            {
                 // RowIndex - 1 skips the placeholder row.
                 FormFilter ff = filterList[e.RowIndex-1];

                 // An Id above 0 marks a stored filter; a filter that has not been saved yet is
                 // only dropped from filterList.
                 if (ff.Id > 0)
                 {
                     // A new Filter is built from the row's values and handed to both removal
                     // calls. Errors from those calls are ignored, and the row is removed from the
                     // list anyway.
                     Filter filter = CreateFilterFromFormFilter(ff);

                     try
                     {
                         _shop.ArticleFilter.Remove(filter);
                         DataModel.RemoveFilter(_shop, filter);
                     }
                     catch{}
                 }

                 filterList.Remove(ff);
                 // Lowering the stored count together with the list keeps btnClose_Click from
                 // seeing the deletion as a pending change, since it has already been carried out.
                 filterOriginalCount--;
                 // ShowDGV renumbers Position so the remaining filters stay 0 to n-1.
                 ShowDGV();
            }
        }

        /// <summary>
        /// Copies a grid edit back into the FormFilter on that row (RowIndex - 1) and marks it
        /// changed. Option cells are rebuilt through the same builder methods used for loading;
        /// they receive the displayed text and so take their lookup-by-name path.
        /// </summary>
        private void dgvArticleFilter_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Every column, the dragger column included, sets Changed, so btnClose_Click asks
            // before closing.
            filterList[e.RowIndex - 1].Changed = true;

            switch(e.ColumnIndex)
            {
                case 0: //dragger

                    break;

                case 1: //checkBox
                    filterList[e.RowIndex - 1].Active = (Boolean) dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value;
                    break;

                case 2: //FilterTyp
                    // Reverse lookup from display text to FilterTyp; when nothing matches, the
                    // result is the enum's default value.
                    filterList[e.RowIndex - 1].Typ = filterNames.Where(pair => pair.Value == (string)dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value).Select(pair => pair.Key).FirstOrDefault();
                    break;

                // Option1 combos are recreated from the chosen text; types without a first option
                // are set to null.
                case 3: //option1
                    switch (filterList[e.RowIndex - 1].Typ)
                    {
                        case FilterTyp.AllArticle:              filterList[e.RowIndex - 1].Option1 = null;break;
                        // For example, choosing "name A" calls herstellerCbx("name A"). Its id
                        // parse fails, so "name A" is preselected, and CreateFilterFromFormFilter
                        // later maps it back to id 42.
                        case FilterTyp.Hersteller:              filterList[e.RowIndex - 1].Option1 = herstellerCbx      (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.Kundengruppe:            filterList[e.RowIndex - 1].Option1 = kundengruppeCbx    (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.Preis:                   filterList[e.RowIndex - 1].Option1 = priceCbx          (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.PreisDifferenz:          filterList[e.RowIndex - 1].Option1 = priceCbx          (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.Dropshipping:            filterList[e.RowIndex - 1].Option1 = null;              break;
                        case FilterTyp.Webshop:                 filterList[e.RowIndex - 1].Option1 = webshopCbx         (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.WebshopInvert:           filterList[e.RowIndex - 1].Option1 = webshopCbx         (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.Stock:                   filterList[e.RowIndex - 1].Option1 = stockCbx           (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.Pictures:                filterList[e.RowIndex - 1].Option1 = picturesCbx        (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.VariantenVakos:          filterList[e.RowIndex - 1].Option1 = vakoCbx            (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.DynamischerText:         filterList[e.RowIndex - 1].Option1 = dynCbx             (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.Lieferstatus:            filterList[e.RowIndex - 1].Option1 = lieferstatusCbx    (dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString());break;
                        case FilterTyp.Lager:                   filterList[e.RowIndex - 1].Option1 = lagerCbx           (dgvArticleFilter[e.ColumnIndex,e.RowIndex].Value.ToString());break;
                        case FilterTyp.Versandklasse:           filterList[e.RowIndex - 1].Option1 = versandklasseCbx   (dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString());break;
                        case FilterTyp.Artikelgewicht:          filterList[e.RowIndex - 1].Option1 = artikelgewichtCbx  (dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString());break;
                        case FilterTyp.Versandgewicht:          filterList[e.RowIndex - 1].Option1 = versandgewichtCbx  (dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString());break;
                        case FilterTyp.Zustand:                 filterList[e.RowIndex - 1].Option1 = zustandCbx         (dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString());break;
                        case FilterTyp.EanNichtVorhanden:       filterList[e.RowIndex - 1].Option1 = null;              break;
                    }
                    break;

                // Second options are kept as the cell text. CreateFilterFromFormFilter parses them
                // as numbers for the price, stock, count and weight types and keeps the dynamic
                // text as is.
                case 4: //option2
                    switch (filterList[e.RowIndex - 1].Typ)
                    {
                        case FilterTyp.AllArticle:          filterList[e.RowIndex - 1].Option2 = null;break;
                        case FilterTyp.Hersteller:          filterList[e.RowIndex - 1].Option2 = null;break;
                        case FilterTyp.Kundengruppe:        filterList[e.RowIndex - 1].Option2 = null;break;
                        case FilterTyp.Preis:               filterList[e.RowIndex - 1].Option2 = dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString();break;
                        case FilterTyp.PreisDifferenz:      filterList[e.RowIndex - 1].Option2 = dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString();break;
                        case FilterTyp.Dropshipping:        filterList[e.RowIndex - 1].Option2 = null;break;
                        case FilterTyp.Webshop:             filterList[e.RowIndex - 1].Option2 = null;break;
                        case FilterTyp.WebshopInvert:       filterList[e.RowIndex - 1].Option2 = null;break;
                        case FilterTyp.Stock:               filterList[e.RowIndex - 1].Option2 = dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString();break;
                        case FilterTyp.Pictures:            filterList[e.RowIndex - 1].Option2 = dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString();break;
                        case FilterTyp.VariantenVakos:      filterList[e.RowIndex - 1].Option2 = dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString();break;
                        case FilterTyp.DynamischerText:     filterList[e.RowIndex - 1].Option2 = dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString();break;
                        case FilterTyp.Lieferstatus:        filterList[e.RowIndex - 1].Option2 = null;break;
                        case FilterTyp.Lager:               filterList[e.RowIndex - 1].Option2 = null;break;
                        case FilterTyp.Versandklasse:       filterList[e.RowIndex - 1].Option2 = null; break;
                        case FilterTyp.Artikelgewicht:      filterList[e.RowIndex - 1].Option2 = dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString(); break;
                        case FilterTyp.Versandgewicht:      filterList[e.RowIndex - 1].Option2 = dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString(); break;
                        case FilterTyp.Zustand:             filterList[e.RowIndex - 1].Option2 = null; break;
                        case FilterTyp.EanNichtVorhanden:   filterList[e.RowIndex - 1].Option2 = null; break;
                    }
                    break;

                case 5://Action
                    // Action combos are rebuilt from the chosen text by deAktivirenCbx.
                    filterList[e.RowIndex - 1].Action   = deAktivirenCbx(dgvArticleFilter[e.ColumnIndex, e.RowIndex].Value.ToString());
                    break;
            }
        }

        /// <summary>
        /// Shows a split cursor over the dragger column, where a drag can start.
        /// </summary>
        private void dgvArticleFilter_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex is 0)
            {
                this.dgvArticleFilter.Cursor = Cursors.HSplit;
            }
        }

        /// <summary>
        /// Restores the normal cursor when the pointer leaves the dragger column.
        /// </summary>
        private void dgvArticleFilter_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex is 0)
            {
                this.dgvArticleFilter.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Bottom edge of the dragged row, one ROWHEIGHT below yOldMinimum.
        /// </summary>
        long yOldMaximum => yOldMinimum + ROWHEIGHT;

        /// <summary>
        /// Any drag entering the grid is offered as a move.
        /// </summary>
        private void dgvArticleFilter_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves the dragged filter to the list index under the given point and redraws. The
        /// dragged entry gets that index as Position and the entry already there shifts one step
        /// toward the old place; ShowDGV then sorts and renumbers, which swaps the two rows.
        /// Example: dragging index 3 up onto index 2 gives those entries Positions 2 and 3, so
        /// after sorting they trade places and mdrIndex becomes 2.
        /// </summary>
        private void repaintDragDrop(Point e)
        {
            // HitTest gives -1 for no row, so tempIndex is -2 there. The placeholder row gives -1,
            // which is kept and sorts the dragged filter to the top.
            int tempIndex = dgvArticleFilter.HitTest(e.X, e.Y).RowIndex - 1;
            if (tempIndex < -1)
            {
                // No row under the pointer: above the rows means the top, below them the bottom.
                tempIndex = e.Y < this.yOldMinimum ? 0 : filterList.Count - 1;
            }
            // Guard so that an out-of-range index from a drag started off the filter rows changes
            // nothing.
            if (mdrIndex >= 0 && mdrIndex < filterList.Count)
            {
                filterList[mdrIndex].Position = tempIndex;
            }
            // Moving up pushes the occupant down by one; moving down pulls it up by one. Only that
            // one occupant changes, and MouseMove calls this only within 10 pixels beyond the
            // current row edge, which normally keeps each step to a single row.
            if (tempIndex < this.mdrIndex)
            {
                if (tempIndex >= 0 && tempIndex < filterList.Count)
                {
                    filterList[tempIndex].Position++;
                }
            }
            else if (tempIndex != this.mdrIndex)
            {
                if (tempIndex >= 0 && tempIndex < filterList.Count)
                {
                    filterList[tempIndex].Position--;
                }
            }

            // mdrIndex follows the dragged filter, which sits at tempIndex after the re-sort.
            if(tempIndex != this.mdrIndex)
            {
                this.mdrIndex = tempIndex;
            }
            // tempIndex + 1 converts the list index back into a grid row; the top of that row
            // becomes the reference line for the next trigger band.
            this.yOldMinimum = dgvArticleFilter.GetRowDisplayRectangle(tempIndex + 1, false).Y;

            // Every step rebuilds all rows from filterList.
            ShowDGV();
        }

        /// <summary>
        /// While the left button is held during a drag started in column 0, crossing just past the
        /// dragged row's top or bottom edge moves it by one row, and the row under the pointer is
        /// highlighted.
        /// </summary>
        private void dgvArticleFilter_MouseMove(object sender, MouseEventArgs e)
        {
            // The button flags are compared as integers, so the move counts only when Left is the
            // only button pressed.
            if (Convert.ToBoolean(Convert.ToInt32(e.Button) == Convert.ToInt32(MouseButtons.Left)) && this.mdrIndex != -1 && isDrag)
            {
                // Upward band: up to 10 pixels above the row top. With yOldMinimum 50 this is Y 40
                // to 49.
                if (e.Y <= ((this.yOldMinimum - 1)) && e.Y >= (this.yOldMinimum - 10))
                {
                    repaintDragDrop(new Point(e.X, e.Y));
                }

                // Downward band: up to 10 pixels below the row bottom. With yOldMinimum 50,
                // yOldMaximum is 72 and the band is Y 73 to 82. The two tests run in turn, the
                // second against the yOldMinimum the first may have just moved.
                if (e.Y >= ((this.yOldMaximum + 1)) && e.Y <= (this.yOldMaximum + 10))
                {
                    repaintDragDrop(new Point(e.X, e.Y));
                }
                
                // Raw grid row index, placeholder included, so it is compared with row.Index
                // directly.
                int curY = dgvArticleFilter.HitTest(e.X, e.Y).RowIndex;
                
                foreach (DataGridViewRow row in this.dgvArticleFilter.Rows)
                {
                    row.Selected = row.Index == curY;
                }

                // With no row selected, the selection color goes back to the background so nothing
                // looks highlighted; otherwise the selected row shows orange.
                if (dgvArticleFilter.SelectedRows.Count == 0)
                {
                    dgvArticleFilter.DefaultCellStyle.SelectionBackColor = dgvArticleFilter.DefaultCellStyle.BackColor;
                    dgvArticleFilter.ClearSelection();
                    dgvArticleFilter.Refresh();
                }
                else
                {
                    dgvArticleFilter.DefaultCellStyle.SelectionBackColor = Pens.Orange.Color;
                }
            }
        }

        /// <summary>
        /// Records where a press happened and starts a drag when it lands on the dragger column of
        /// a filter row.
        /// </summary>
        private void dgvArticleFilter_MouseDown(object sender, MouseEventArgs e)
        {
            dgvArticleFilter.DefaultCellStyle.SelectionBackColor = Pens.Orange.Color;
            // Converted to a filterList index by subtracting the placeholder row.
            this.mdrIndex = dgvArticleFilter.HitTest(e.X, e.Y).RowIndex - 1;
            // Top of the pressed row, which is the first reference line for MouseMove's trigger
            // bands.
            this.yOldMinimum = dgvArticleFilter.HitTest(e.X, e.Y).RowY;
            // A drag needs the dragger column and a row other than the placeholder.
            if (dgvArticleFilter.HitTest(e.X, e.Y).ColumnIndex == 0 && this.mdrIndex != -1)
            {
                dgvArticleFilter.Rows[this.mdrIndex].Selected = true;           
                this.isDrag = true;
            }
        }

        /// <summary>
        /// Moves the dragged filter to the drop point through the same routine MouseMove uses.
        /// </summary>
        private void dgvArticleFilter_DragDrop(object sender, DragEventArgs e)
        {
            repaintDragDrop(new Point(e.X, e.Y));
        }

        /// <summary>
        /// Clears any row highlight and ends the drag; positions already changed stay in
        /// filterList.
        /// </summary>
        private void dgvArticleFilter_MouseUp(object sender, MouseEventArgs e)
        {
            foreach (DataGridViewRow row in this.dgvArticleFilter.Rows)
            {
                row.Selected = false;
            }
            isDrag = false;
        }

        /// <summary>
        /// Opens the add dialog modally with this form and then redraws, so whatever the dialog
        /// left in filterList is sorted, renumbered and shown.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            new FormArtikelfilterHinzufuegen(this).ShowDialog();
            ShowDGV();
        }

        /// <summary>
        /// Saves without asking, then closes; a failed save keeps the form open.
        /// </summary>
        private void btnSafe_Click(object sender, EventArgs e)
        {
            if (safe())
                this.Close();
        }

        /// <summary>
        /// Closes the form, first asking whether to save when anything differs from the last load
        /// or save: a Changed flag on any filter, a list size different from filterOriginalCount,
        /// or filterAdded. Choosing save closes only if the save succeeds. Choosing drop closes
        /// without saving, though deletions were already written when they were made.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            bool change = false;

            foreach (var f in filterList)
            {
                if (f.Changed)
                {
                    change = true;
                }
            }

            if (filterList != null && filterList.Count != filterOriginalCount)
            {
                change = true;
            }

            if (filterAdded)
            {
                change = true;
            }

            if (change)
            {

                if (MessageBoxUnicornWithButtons.Show(
                        LanguageModel.GetText("txtSave"),
                        LanguageModel.GetText("txtDrop"),
                        LanguageModel.GetText("txtFilterChanges"),
                        LanguageModel.GetText("txtAskSaveFilterChanges")) == DialogResult.OK)
                {

                    // A failed save returns here, keeping the form open with the edits in place.
                    if (!safe())
                        return;

                }
            }
            this.Close();

        }

        /// <summary>
        /// Turns a FormFilter back into a stored article filter for this shop. Names chosen in
        /// combos are mapped back to ids through the same lookup methods that built the combos,
        /// over/under becomes "over" or "under", and the second option is parsed as a number where
        /// the type needs one. The numeric Type codes here are the inverse of the cases in
        /// ShowFilters.
        /// </summary>
        private Filter CreateFilterFromFormFilter(FormFilter filter)
        {
            Filter newFilter        = new FilterArtikel();
            newFilter.Id            = filter.Id;
            newFilter.FilterTarget  = Filter.Target.Article;
            // The shop id comes from the shop's UnicornShop, converted to int.
            newFilter.ShopId        = Convert.ToInt32(_shop.UnicornShop.Id);
            newFilter.Position      = filter.Position;
            newFilter.IsActive      = filter.Active;

            // Webshop filters have a null Action, so their Action keeps whatever FilterArtikel
            // starts with. Any text other than the activate text, including no selection, becomes
            // Deactivate.
            if (filter.Action != null)
            {
                newFilter.Action = ((ComboBox)filter.Action).Text.Equals(LanguageModel.GetText("txtAktivieren"))
                                       ? Filter.FilterAction.Activate
                                       : Filter.FilterAction.Deactivate;
            }

            switch (filter.Typ)
            {
                case FilterTyp.AllArticle:
                    newFilter.Type = 0;break;

                case FilterTyp.Hersteller:
                    newFilter.Type = 1;

                    // Each option is written whether or not the new filter already has the key, so
                    // the branch works whatever Options a new FilterArtikel starts with.
                    if (newFilter.Options.ContainsKey("Manufacturer"))
                    {
                        // A name with no match yields the default pair, so the stored id is then
                        // "0"; with duplicate names the first match wins.
                        newFilter.Options["Manufacturer"] = getHersteller().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString();
                    }
                    else
                    {
                        newFilter.Options.Add("Manufacturer", getHersteller().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString());
                    }
                    break;

                case FilterTyp.Kundengruppe:
                    newFilter.Type = 2;

                    if (newFilter.Options.ContainsKey("Customer"))
                    {
                        newFilter.Options["Customer"] = getKundengruppen().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString();
                    }
                    else
                    {
                        newFilter.Options.Add("Customer", getKundengruppen().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString());
                    }
                    break;

                case FilterTyp.Preis:
                    newFilter.Type = 3;

                    if (newFilter.Options.ContainsKey("OverUnder"))
                    {
                        // Only the exact over text gives "over"; an empty or unselected combo
                        // gives "under".
                        newFilter.Options["OverUnder"] = ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under";
                    }
                    else
                    {
                        newFilter.Options.Add("OverUnder", ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under");
                    }

                    if (newFilter.Options.ContainsKey("Price"))
                    {
                        newFilter.Options["Price"] = Convert.ToDouble(filter.Option2.ToString());
                    }
                    else
                    {
                        newFilter.Options.Add("Price", Convert.ToDouble(filter.Option2.ToString()));
                    }
                    break;

                case FilterTyp.PreisDifferenz:
                    newFilter.Type = 7;

                    if (newFilter.Options.ContainsKey("OverUnder"))
                    {
                        newFilter.Options["OverUnder"] = ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under";
                    }
                    else
                    {
                        newFilter.Options.Add("OverUnder", ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under");
                    }

                    if (newFilter.Options.ContainsKey("Delta"))
                    {
                        newFilter.Options["Delta"] = Convert.ToDouble(filter.Option2.ToString());
                    }
                    else
                    {
                        newFilter.Options.Add("Delta", Convert.ToDouble(filter.Option2.ToString()));
                    }
                    break;

                case FilterTyp.Dropshipping:
                    newFilter.Type = 8;
                    break;

                case FilterTyp.Webshop:
                    newFilter.Type = 5;
                    if (newFilter.Options.ContainsKey("WawiShop"))
                    {
                        newFilter.Options["WawiShop"] = getWebshops().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString();
                    }
                    else
                    {
                        newFilter.Options.Add("WawiShop", getWebshops().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString());
                    }
                    break;

                case FilterTyp.WebshopInvert:
                    newFilter.Type = 14;
                    if (newFilter.Options.ContainsKey("WawiShop"))
                    {
                        newFilter.Options["WawiShop"] = getWebshops().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString();
                    }
                    else
                    {
                        newFilter.Options.Add("WawiShop", getWebshops().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString());
                    }
                    break;

                case FilterTyp.Stock:
                    newFilter.Type = 6;

                    if (newFilter.Options.ContainsKey("OverUnder"))
                    {
                        newFilter.Options["OverUnder"] = ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under";
                    }
                    else
                    {
                        newFilter.Options.Add("OverUnder", ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under");
                    }

                    if (newFilter.Options.ContainsKey("Stock"))
                    {
                        newFilter.Options["Stock"] = Convert.ToDouble(filter.Option2.ToString());
                    }
                    else
                    {
                        newFilter.Options.Add("Stock", Convert.ToDouble(filter.Option2.ToString()));
                    }
                    break;

                case FilterTyp.Pictures:
                    newFilter.Type = 9;

                    if (newFilter.Options.ContainsKey("OverUnder"))
                    {
                        newFilter.Options["OverUnder"] = ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under";
                    }
                    else
                    {
                        newFilter.Options.Add("OverUnder", ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under");
                    }

                    if (newFilter.Options.ContainsKey("Count"))
                    {
                        // Counts are parsed with Convert.ToInt32, so "3.5" throws FormatException
                        // just like non-numeric text.
                        newFilter.Options["Count"] = Convert.ToInt32(filter.Option2.ToString());
                    }
                    else
                    {
                        newFilter.Options.Add("Count", Convert.ToInt32(filter.Option2.ToString()));
                    }
                    break;

                case FilterTyp.VariantenVakos:
                    newFilter.Type = 10;

                    if (newFilter.Options.ContainsKey("OverUnder"))
                    {
                        newFilter.Options["OverUnder"] = ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under";
                    }
                    else
                    {
                        newFilter.Options.Add("OverUnder", ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under");
                    }

                    if (newFilter.Options.ContainsKey("Count"))
                    {
                        newFilter.Options["Count"] = Convert.ToInt32(filter.Option2.ToString());
                    }
                    else
                    {
                        newFilter.Options.Add("Count", Convert.ToInt32(filter.Option2.ToString()));
                    }
                    break;

                case FilterTyp.DynamischerText:
                    newFilter.Type = 11;

                    if (newFilter.Options.ContainsKey("Property"))
                    {
                        // The label is mapped back to its property code; an unknown label gives a
                        // null key.
                        newFilter.Options["Property"] = getDynProperties().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key;
                    }
                    else
                    {
                        newFilter.Options.Add("Property", getDynProperties().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key);
                    }

                    if (newFilter.Options.ContainsKey("Text"))
                    {
                        newFilter.Options["Text"] = filter.Option2.ToString();
                    }
                    else
                    {
                        newFilter.Options.Add("Text", filter.Option2.ToString());
                    }

                    break;

                case FilterTyp.Lieferstatus:
                    newFilter.Type = 12;

                    if (newFilter.Options.ContainsKey("Delivery"))
                    {
                        // The delivery status is stored as the chosen text itself.
                        newFilter.Options["Delivery"] = ((ComboBox)filter.Option1).Text;
                    }
                    else
                    {
                        newFilter.Options.Add("Delivery", ((ComboBox)filter.Option1).Text);
                    }
                    break;

                case FilterTyp.Lager:
                    newFilter.Type = 13;

                    if (newFilter.Options.ContainsKey("Lager"))
                    {
                        newFilter.Options["Lager"] = getLager().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString();
                    }
                    else
                    {
                        newFilter.Options.Add("Lager", getLager().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString());
                    }
                    break;

                case FilterTyp.Versandklasse:
                    newFilter.Type = 15;
                    if (newFilter.Options.ContainsKey("ShippingClass"))
                    {
                        // Shipping class names map back to ids through getVersandklassen.
                        newFilter.Options["ShippingClass"] = getVersandklassen().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString();
                    }
                    else
                    {
                        newFilter.Options.Add("ShippingClass", getVersandklassen().FirstOrDefault(x => x.Value == ((ComboBox)filter.Option1).Text).Key.ToString());
                    }
                    break;

                case FilterTyp.Artikelgewicht:
                    newFilter.Type = 16;

                    if (newFilter.Options.ContainsKey("OverUnder"))
                    {
                        newFilter.Options["OverUnder"] = ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under";
                    }
                    else
                    {
                        newFilter.Options.Add("OverUnder", ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under");
                    }

                    if (newFilter.Options.ContainsKey("Artikelgewicht"))
                    {
                        newFilter.Options["Artikelgewicht"] = Convert.ToDouble(filter.Option2.ToString());
                    }
                    else
                    {
                        newFilter.Options.Add("Artikelgewicht", Convert.ToDouble(filter.Option2.ToString()));
                    }
                    break;

                case FilterTyp.Versandgewicht:
                    newFilter.Type = 17;

                    if (newFilter.Options.ContainsKey("OverUnder"))
                    {
                        newFilter.Options["OverUnder"] = ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under";
                    }
                    else
                    {
                        newFilter.Options.Add("OverUnder", ((ComboBox)filter.Option1).Text.Equals(LanguageModel.GetText("txtÜber")) ? "over" : "under");
                    }

                    if (newFilter.Options.ContainsKey("Versandgewicht"))
                    {
                        newFilter.Options["Versandgewicht"] = Convert.ToDouble(filter.Option2.ToString());
                    }
                    else
                    {
                        newFilter.Options.Add("Versandgewicht", Convert.ToDouble(filter.Option2.ToString()));
                    }
                    break;

                case FilterTyp.Zustand:
                    newFilter.Type = 18;

                    if (newFilter.Options.ContainsKey("Condition"))
                    {
                        // Reads zustandDictionary directly and compares ignoring case. The field
                        // holds entries once ZustandDictionary has been read, which zustandCbx
                        // does whenever it builds a condition combo; no match gives key 0.
                        newFilter.Options["Condition"] = this.zustandDictionary.FirstOrDefault(x => x.Value.ToLower().Equals(((ComboBox)filter.Option1).Text.ToLower())).Key.ToString();
                    }
                    else
                    {
                        newFilter.Options.Add("Condition", this.zustandDictionary.FirstOrDefault(x => x.Value.ToLower().Equals(((ComboBox)filter.Option1).Text.ToLower())).Key.ToString()); 
                    }
                    break;

                case FilterTyp.EanNichtVorhanden:
                    // Type 19 has no options.
                    newFilter.Type = 19;
                    break;
            }
            
            return newFilter;
        }

        /// <summary>
        /// Writes every filter in the list, changed or not, with its renumbered Position, then
        /// writes the hidden type 4 filter unchanged. Counters and Changed flags are reset so a
        /// following Close does not ask again. A value that does not parse saves nothing and
        /// returns false.
        /// </summary>
        private bool safe()
        {
            List<Filter> newFilters;
            try
            {
                // Converting the whole list up front means a FormatException stops the save before
                // anything is written.
                newFilters = filterList.Select(f => CreateFilterFromFormFilter(f)).ToList();
            }
            catch (FormatException ex)
            {
                // The exception message is shown, and returning false keeps the form open.
                MessageBoxUnicorn.Show(ex.Message);
                return false;
            }

            // newFilters[i] belongs to filterList[i] because Select keeps the order.
            for (int i = 0; i < filterList.Count; i++)
            {
                DataModel.SaveFilter(_shop, newFilters[i]);
                // Each saved filter counts as unchanged again.
                filterList[i].Changed = false;
            }

            if (priceAdaptionFilter != null)
            {
                DataModel.SaveFilter(_shop, priceAdaptionFilter);
            }

            filterOriginalCount = filterList.Count;
            filterAdded         = false;
            
            // The shop is flagged and saved after its filters.
            _shop.EssentialSettingChanged = true;
            DataModel.SaveShop(_shop);
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtFilterSaved"));

            // Replaces the shop's filter list with a fresh read through UnicornModel.GetFilter;
            // filterList is not rebuilt from it.
            _shop.ArticleFilter = new UnicornModel().GetFilter(_shop.UnicornShop);
            return true;
        }

        /// <summary>
        /// Maps property codes to labels. dynCbx selects by label and CreateFilterFromFormFilter
        /// maps labels back to codes; a new map is built on each call.
        /// </summary>
        public Dictionary<string, string> getDynProperties()
        {
            return new Dictionary<string, string>
                       {
                           {"kategoriebaum", LanguageModel.GetText("txtKategoriebaum")},
                           {"name", "Name"},
                           {"artnr", LanguageModel.GetText("txtArtNr")},
                           {"ean", "EAN"},
                           {"mpn", LanguageModel.GetText("txtMpn")},
                           {"isbn", "ISBN"}
                       };
        }

        /// <summary>
        /// Same labels as getDynProperties, in the same order, without the codes.
        /// </summary>
        public List<string> getDynPropertiesString()
        {
            return new List<string>
                       {
                           {LanguageModel.GetText("txtKategoriebaum")},
                           {"Name"},
                           {LanguageModel.GetText("txtArtNr")},
                           {"EAN"},
                           {LanguageModel.GetText("txtMpn")},
                           {"ISBN"}
                       };
        }

        /// <summary>
        /// Delivery texts from the Wawi of every shop in every market, with blanks removed and
        /// duplicates dropped; Distinct compares case-sensitively.
        /// </summary>
        public List<string> getLieferProperties()
        {
            return DataModel.Markets.SelectMany(m => m.Shops).SelectMany(s => s.Wawi.Lieferzeiten).Where(l => !string.IsNullOrWhiteSpace(l)).Distinct().ToList();
        }

        /// <summary>
        /// Manufacturer id-to-name map from the shop's Wawi, skipping blank names. ToDictionary
        /// throws ArgumentException if two rows share a WawiId.
        /// </summary>
        public Dictionary<long, string> getHersteller()
        {
            return
                _shop.Wawi.GetOldOrNew<OldTable.THersteller, NewTable.THersteller, Hersteller>()
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x => new { x.WawiId, x.Name })
                    .ToDictionary(k => k.WawiId, v => v.Name);
        }

        /// <summary>
        /// Manufacturer names only, skipping blank ones; duplicates are kept.
        /// </summary>
        public List<string> getHerstellerString()
        {
            return
                _shop.Wawi.GetOldOrNew<OldTable.THersteller, NewTable.THersteller, Hersteller>()
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x => x.Name)
                    .ToList();
        }

        /// <summary>
        /// Customer group id-to-name map, built like getHersteller.
        /// </summary>
        public Dictionary<long, string> getKundengruppen()
        {
            return
                _shop.Wawi.GetOldOrNew<OldTable.TKundenGruppe, NewTable.TKundenGruppe, Kundengruppe>()
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x => new {x.WawiId, x.Name})
                    .ToDictionary(k=>k.WawiId,v=>v.Name);
        }

        /// <summary>
        /// Customer group names only, built like getHerstellerString.
        /// </summary>
        public List<string> getKundengruppenString()
        {
            return
                _shop.Wawi.GetOldOrNew<OldTable.TKundenGruppe, NewTable.TKundenGruppe, Kundengruppe>()
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x=>x.Name)
                    .ToList();
        }

        /// <summary>
        /// Wawi shop id-to-name map, built like getHersteller.
        /// </summary>
        public Dictionary<long, string> getWebshops()
        {
            return
                _shop.Wawi.GetOldOrNew<OldTable.TShop, NewTable.TShop, WawiShop>()
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x => new {x.WawiId, x.Name})
                    .ToDictionary(k => k.WawiId, v => v.Name);
        }

        /// <summary>
        /// Wawi shop names only, blank ones skipped.
        /// </summary>
        public List<string> getWebshopsString()
        {
            return
                _shop.Wawi.GetOldOrNew<OldTable.TShop, NewTable.TShop, WawiShop>()
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x => x.Name)
                    .ToList();
        }

        /// <summary>
        /// Warehouse id-to-name map. Any exception while reading gives an empty map, and the
        /// warehouse combo then stays empty.
        /// </summary>
        public Dictionary<long, string> getLager()
        {
            try
            {
                return
                    _shop.Wawi.GetOldOrNew<OldTable.TWarenLager, NewTable.TWarenLager, WarenLager>()
                        .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                        .Select(x => new {x.WawiId, x.Name})
                        .ToDictionary(k => k.WawiId, v => v.Name);
            }
            catch (Exception)
            {
                return new Dictionary<long, string>();
            }
        }

        /// <summary>
        /// Warehouse names only; any exception gives an empty list.
        /// </summary>
        public List<string> getLagerString()
        {
            try
            {
                return
                    _shop.Wawi.GetOldOrNew<OldTable.TWarenLager, NewTable.TWarenLager, WarenLager>()
                        .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                        .Select(x => x.Name)
                        .ToList();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Shipping class id-to-name map from _shop.Wawi.Versandklassen. Unlike getLager,
        /// exceptions are not caught here.
        /// </summary>
        public Dictionary<long, string> getVersandklassen()
        {
            return
                _shop.Wawi.Versandklassen
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x => new {x.WawiId, x.Name})
                    .ToDictionary(k => k.WawiId, v => v.Name);
        }

        /// <summary>
        /// Shipping class names only, blank ones skipped.
        /// </summary>
        public List<string> getVersandklassenString()
        {
            return
                _shop.Wawi.Versandklassen
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x => x.Name)
                    .ToList();
        }
    }
}
