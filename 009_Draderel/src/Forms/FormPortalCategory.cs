/*
 * Lets the user pick a marketplace category, either by drilling level by level through a
 * MySQL-backed category tree in dataGridView1 or by keyword search shown in dgvSearchResults. The
 * Shown event loads the top level; each open or choose click appends to the path text, raises
 * _ebene and calls UpdateDgv, which either lists the children or, when a final category is
 * reached, calls Save. Save fills Portalcategory, sets DialogResult.OK, releases the database
 * connection and closes the form, so the caller reads Portalcategory after an OK result.
 * _categoriesIndex links the grid to Save: it holds the categories of the rows currently shown,
 * keyed by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraSplashScreen;
using MySql.Data.MySqlClient;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Marketplace;

namespace Draderel.Forms
{
    public partial class FormPortalCategory : Forms.Templates.FormPopupTemplate
    {
        #region Declarations
        /// <summary>
        /// Win32 window-class style that asks Windows to draw a drop shadow; it is ORed into
        /// CreateParams below.
        /// </summary>
        private const int CsDropshadow = 0x00020000;
        private readonly Shop _shop;
        private readonly Artikel _artikel;
        /// <summary>
        /// Result for the caller: filled by Save just before the form closes with DialogResult.OK.
        /// </summary>
        public PortalCategory Portalcategory { get; }

        private readonly Kategorie _kategorie;
        private readonly MarketplaceConnector _connector;
        /// <summary>
        /// Maps the ID of each row now in dataGridView1 to its Category; rebuilt on every non-empty
        /// listing, so a leaf lookup in UpdateDgv only finds IDs from the listing just shown.
        /// </summary>
        private readonly Dictionary<String, Category> _categoriesIndex = new Dictionary<String, Category>();
        /// <summary>
        /// True when the connector supports category paths; this switches the grid to separate open
        /// and choose buttons and lets a choose click save at once.
        /// </summary>
        private readonly Boolean _noEndpointNeeding;
        private readonly MySQL _mysql;
        /// <summary>
        /// Holds the localized text of the panel to show, compared in GrowPanel against the
        /// localized "txtSuche" text.
        /// </summary>
        private String _activePanel;
        /// <summary>
        /// Current depth in the category tree, 0 at the top; raised by open and choose, lowered by
        /// the back button.
        /// </summary>
        private Int32 _ebene;
        /// <summary>
        /// Localized placeholder shown in the search box while it is empty.
        /// </summary>
        private String _sSuchText;
        /// <summary>
        /// Chosen path built as ": A: B"; each drill step appends ": name", the back button removes
        /// the last segment, and Save drops the leading ": ".
        /// </summary>
        private String _portalpfad = String.Empty;
        /// <summary>
        /// Gates OnSearch; it starts true and nothing shown here changes it.
        /// </summary>
        private Boolean _allowSearch = true;
        #endregion

        #region Constructor
        public FormPortalCategory(Shop shop, Artikel artikel = null, Kategorie kategorie = null)
        {                 
            _connector = MarketplaceConnectors.Create(shop.UnicornShop);
            // Without category suggestion support the form aborts at once, before any field is
            // assigned, so the caller sees DialogResult.Abort.
            if (!_connector.Supports(Features.CategorySuggestions))
            {
                MessageBoxUnicorn.Show("{0} " + LanguageModel.GetText("txtNoPortalcatSupport"), shop.Market.Name);
                DialogResult = DialogResult.Abort;
                ExceptionUtils.DoCatched(() =>
                {
                    _mysql?.connection?.Close();
                });
                ExceptionUtils.DoCatched(() =>
                {
                    _mysql?.connection?.Dispose();
                });
                Close();
                return;
            } 
            // OnCreate runs only after the feature check has passed.
            _connector.OnCreate();
            _noEndpointNeeding = _connector.Supports(Features.CategoryPaths);
            _shop = shop;
            _artikel = artikel;
            _kategorie = kategorie;
            Portalcategory = new PortalCategory(shop.Market.MarketplaceName.ToString());
            // Database helper used by every category listing and search in this form.
            _mysql = new MySQL("SERVER=storage-db.example; DATABASE=eanportal;UID=<db-user>;PASSWORD=<db-password>;");
            // Initialize checks the connection state before building any controls.
            Initialize();
        }

        private void Initialize()
        {
            _ebene = 0;
            // Each Math.Abs(a - b).Equals(0) is true only when a equals b, so this stops when the
            // connection is missing, Broken or Closed.
            if (_mysql?.connection == null || Math.Abs(Convert.ToInt32(_mysql.connection.State) - Convert.ToInt32(ConnectionState.Broken))
                .Equals(0)
                || Math.Abs(Convert.ToInt32(_mysql.connection.State) - Convert.ToInt32(ConnectionState.Closed)).Equals(0))
            {
                MessageBoxUnicorn.Show(true, "Es konnte keine Verbindung mit der Portalkategorie Datenbank hergestellt werden.\r\n\r\nBitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                Close();
                // Returns before InitializeComponent, so no controls are built on this path.
                return;
            }
            try {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex) {
            	Log.Warning(ex);
                // Each step is wrapped on its own so a failing message box still lets the form
                // close.
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); });
                ExceptionUtils.DoCatched(Close);
            }
            // Starts in path mode: the search area shrinks to a 25-pixel strip at the top and
            // panel2 with the grid fills the rest.
            _activePanel = LanguageModel.GetText("txtPfad");
            btnFormPortalSuchen.Visible = true;
            btnFormPortalPfad.Visible = false;
            btnFormPortalSuchen.Enabled = true;
            btnFormPortalZurück.Visible = false;
            panel1.BackColor = Color.LightGray;
            panel2.BackColor = Color.WhiteSmoke;
            panel1.Location = new Point(0, 0);
            panel2.Location = new Point(0, 25);
            panel1.Size = new Size(485, 25);
            panel2.Size = new Size(485, 338);

            _sSuchText = LanguageModel.GetText("txtStichwort");
            txtBoxFormPortalkatSearch.Text = _sSuchText;
            
            // With category paths the open column gets 60 pixels and the name column shrinks to
            // 345; otherwise column 1 gets width 0 and only the choose column stays usable.
            if (_noEndpointNeeding) {
            	dataGridView1.Columns[0].Width = 345;
            	dataGridView1.Columns[1].Width = 60;
            	dataGridView1.Columns[2].Width = 80;
            }
            else {
            	dataGridView1.Columns[1].Width = 0;
            }
        }

        private void InitializeLanguage()
        {
            btnFormPortalDoSearch.Text = LanguageModel.GetText("txtSuche");
            // Initialize overwrites this with the same text and also stores it in _sSuchText for
            // the placeholder checks.
            txtBoxFormPortalkatSearch.Text = LanguageModel.GetText("txtStichwort");
            btnFormPortalSuchen.Text = LanguageModel.GetText("txtSuche");
            KatName.HeaderText = LanguageModel.GetText("txtCategoryNameShort");
            auswählen.HeaderText = LanguageModel.GetText("txtAuswählen");
            btnFormPortalZurück.Text = LanguageModel.GetText("txtBack");
            btnFormPortalPfad.Text = LanguageModel.GetText("txtPath");

            // Title
            Text = LanguageModel.GetText("txtPortalcategory");
        }
        #endregion

        #region Layout
        protected override CreateParams CreateParams
        {
            get
            {
                // Adds the drop-shadow bit to whatever class style the base form already sets.
                var createParams = base.CreateParams;
                createParams.ClassStyle |= CsDropshadow;
                return createParams;
            }
        }
        #endregion

        #region Events
        private void FormPortalcategories_Shown(object sender, EventArgs e)
        {       
        	// Loads the top level: depth 0 and an empty parent ID, with "rakuten" as the
        	// marketplace name when no shop is set.
        	UpdateDgv(_shop != null ? _shop.Market.MarketplaceName.ToString().ToLower() : "rakuten" , _ebene, string.Empty);
        }

        private void Save(Category foundCategory)
        {
            Portalcategory.Category = foundCategory;
            // The stored ID comes from the connector's mapping of the category key, not from the
            // key itself.
            Portalcategory.ID = _connector.GetPortalIdFromKey(foundCategory.ID);
            // Strips the leading ": " from the path, e.g. ": Home: Garden" becomes "Home: Garden";
            // a path shorter than 3 characters is left as it is.
            if (_portalpfad.Length >= 3)
            {
                _portalpfad = _portalpfad.Substring(2);
            }
            
            DialogResult = DialogResult.OK;
            // Close and Dispose are wrapped one by one so a failing Close still lets Dispose run.
            ExceptionUtils.DoCatched(() =>
            {
                _mysql.connection.Close();
            });
            ExceptionUtils.DoCatched(() =>
            {
                _mysql.connection.Dispose();
            });
            Close();
        }
        #endregion

        /// <summary>
        /// Lists the children of id at depth lookEbene, or saves the category for id when a choose
        /// click in path mode asks for it or the query returns no children.
        /// </summary>
        private void UpdateDgv(string shop, int lookEbene, string id, bool openSubcategories = true)
        {
	        string sDescription;
            string sCaption = LanguageModel.GetText("txtBitteWarten");
            sDescription = "";
            try
            {
                // Splash failures are only logged, so loading goes on without the wait form.
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(sCaption);
                SplashScreenManager.Default.SetWaitFormDescription(sDescription);
            }
            catch (Exception e) {
            	Log.Verbose(e);
            	// there are so may exceptions, we cant do anything to prevent them
            }


            // A choose click in path mode saves at once without asking for children; id must be a
            // key from the listing just shown, and a missing key throws inside the try around Save
            // and is only logged.
            if (_noEndpointNeeding && !openSubcategories) {
            	ExceptionUtils.DoCatched(() => {
	                SplashScreenManager.CloseForm(false);
	            });
	
	
                sCaption = LanguageModel.GetText("txtPortalkatFound");
                sDescription = _categoriesIndex[id].ToString();

	            try {
                    SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                    SplashScreenManager.Default.SetWaitFormCaption(sCaption);
                    SplashScreenManager.Default.SetWaitFormDescription(sDescription);
                }
                catch (Exception e) {
                    Log.Verbose(e);
                    // there are so may exceptions, we cant do anything to prevent them
                }
                // Blocks the UI thread for half a second so the found-category caption can be seen
                // before the form closes.
                Thread.Sleep(500);
                ExceptionUtils.DoCatched(() => {
                    SplashScreenManager.CloseForm(false);
                });
                try {
                    Save(_categoriesIndex[id]);
                }
                catch (Exception e) {
                    Log.Verbose(e);
                }
                return;
            }

            try
            {
                // The query result depends on the marketplace name, the depth and the parent ID
                // together.
                var cats = _mysql.GetCategories(shop, lookEbene, id);
                if (cats.Count > 0) {
                    // The grid and the index are cleared only when there are children, so an empty
                    // result keeps the previous rows for the leaf lookup below.
                    dataGridView1.Rows.Clear();            	
                    _categoriesIndex.Clear();
                    try {
                    	if (cats.Count > 1) {
                                // Ordinal name order, so uppercase letters sort before lowercase
                                // ones.
                                cats.Sort((x, y) => String.CompareOrdinal(x.Name, y.Name));
						}
                    }
                    catch (Exception e) {
                        Log.Warning(e);
                    }
                    foreach (var cat in cats) {
                    	if (_noEndpointNeeding) {
                        	// Row cells fill the columns KatName, btnOpen, auswählen, ID and
                        	// ParentID; both hidden ID columns receive cat.ID, and the back button
                        	// reads column 3.
                        	dataGridView1.Rows.Add(cat.Name, LanguageModel.GetText("txtOpen"), LanguageModel.GetText("txtAuswählen"), cat.ID, cat.ID);
                    	}
                    	else {
                        	dataGridView1.Rows.Add(cat.Name, LanguageModel.GetText("txtAuswählen"), LanguageModel.GetText("txtAuswählen"), cat.ID, cat.ID);
                    	}
                        // A repeated ID keeps the first category in the index, but every row is
                        // still added to the grid.
                        if (!_categoriesIndex.ContainsKey(cat.ID)) {
                            _categoriesIndex.Add(cat.ID, cat);
                        }
                    }
                    ExceptionUtils.DoCatched(() =>
                    {
                        SplashScreenManager.CloseForm(false);
                    });
                }
                else {
                    ExceptionUtils.DoCatched(() =>
                    {
                        SplashScreenManager.CloseForm(false);
                    });
                    sCaption = LanguageModel.GetText("txtPortalkatFound");
                    sDescription = _categoriesIndex[id].ToString();

                    try {
                        SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(sCaption);
                        SplashScreenManager.Default.SetWaitFormDescription(sDescription);
                    }
                    catch (Exception e) {
                        Log.Verbose(e);
                        // there are so may exceptions, we cant do anything to prevent them
                    }
                    Thread.Sleep(500);
                    ExceptionUtils.DoCatched(() => {
                        SplashScreenManager.CloseForm(false);
                    });
                    try
                    {
                        Save(_categoriesIndex[id]);
                    }
                    catch (Exception e) {
                        Log.Verbose(e);
                    }
                    return;
	            }
                try
                {
                	if (!_noEndpointNeeding) {
                        // With more than 15 rows the column is 18 pixels narrower: 82 instead of
                        // 100, or 327 instead of 345 for the name column.
                        dataGridView1.Columns[1].Width = dataGridView1.RowCount > 15 ? 82 : 100;
                    }
                	else {
                        dataGridView1.Columns[0].Width = dataGridView1.RowCount > 15 ? 327 : 345;
                    }
                }
                catch (Exception e) {
                    Log.Verbose(e);
                }

                // Below the top level the grid moves down 50 pixels to make room for the back
                // button.
                if (_ebene > 0) {
                    dataGridView1.Location = new Point(0, 50);
                    dataGridView1.Size = new Size(485, 286);
                    btnFormPortalZurück.Visible = true;
                }
                else {
                    dataGridView1.Location = new Point(0, 0);
                    dataGridView1.Size = new Size(485, 336);
                    btnFormPortalZurück.Visible = false;
                }
            }
            catch (Exception e) {
                Log.Verbose(e);
                ExceptionUtils.DoCatched(() =>
                {
                    SplashScreenManager.CloseForm(false);
                });
            }
            Refresh();
        }

        private void GrowPanel()
        {
            // Animates in 10-pixel steps; the form is fixed at 401 pixels high, so growing runs
            // while i < 336, 32 steps taking panel1 from 25 to 345 pixels and panel2's top from 25
            // to 345.
            if (_activePanel.Equals(LanguageModel.GetText("txtSuche"))) {
                for (var i = panel1.Height; i < Height - 65; i += 10) {
                    panel1.Height += 10;
                    panel2.Height -= 10;
                    panel2.Location = new Point(0, panel2.Location.Y + 10);
                    Refresh();
                }

                dataGridView1.Visible = false;
                btnFormPortalSuchen.Visible = false;
                btnFormPortalPfad.Visible = true;
                btnFormPortalZurück.Visible = false;
            }
            else {
                dataGridView1.Visible = true;
                // Collapsing reverses the same 32 steps until panel1 is back to 25 pixels.
                for (var i = panel1.Height; i > 25; i -= 10) {
                    panel1.Height -= 10;
                    panel2.Height += 10;
                    panel2.Location = new Point(0, panel2.Location.Y - 10);
                    Refresh();
                }

                btnFormPortalSuchen.Visible = true;
                btnFormPortalPfad.Visible = false;
                // The back button only returns when the user is below the top level.
                if (_ebene > 0)
                    btnFormPortalZurück.Visible = true;
            }

            Refresh();
        }

        private void btnFormPortalSuchen_Click(object sender, EventArgs e)
        {
            _activePanel = LanguageModel.GetText("txtSuche");
            GrowPanel();
        }

        private void btnFormPortalPfad_Click(object sender, EventArgs e)
        {
            _activePanel = LanguageModel.GetText("txtPfad");
            GrowPanel();
        }

        private void btnFormPortalZurück_Click(object sender, EventArgs e)
        {
            // Removes the last ": name" segment; at index 0 only one segment is left, which stays
            // until Save trims it.
            var i = _portalpfad.LastIndexOf(": ", StringComparison.Ordinal);
            if (i > 0) _portalpfad = _portalpfad.Remove(i);
	        string shopName;
	        if (_shop == null) {
                shopName = "rakuten";
            }
            else {
                shopName = _shop.Market.MarketplaceName.ToString().ToLower();
            }

            // Goes up one level using the ID of the first row now shown; an empty grid throws
            // here.
            UpdateDgv(shopName, --_ebene, dataGridView1.Rows[0].Cells[3].Value.ToString());
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var dgv = (DataGridView)sender;
            // Clicks on text cells and the header row are ignored; only button columns act.
            if (dgv.Columns[e.ColumnIndex].GetType() != typeof(DataGridViewButtonColumn))
            {
                return;
            }
            // Without category paths any button column chooses; with them column 1 opens a level
            // and column 2 chooses.
            if (!_noEndpointNeeding) {
            	ChooseCategory(e.RowIndex);
            }
            else
            {
                if (e.ColumnIndex == 1) {
            		OpenCategory(e.RowIndex);
                }
            	if (e.ColumnIndex == 2) {
        			ChooseCategory(e.RowIndex);
            	}
            }
        }

        private void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking the name works like the choose button.
            if (e.ColumnIndex != 0) return;
            ChooseCategory(e.RowIndex);
        }

        private void ChooseCategory(int rowIndex)
        {
            _portalpfad = _portalpfad + ": " + dataGridView1.Rows[rowIndex].Cells[0].Value;

	        string shopName;
	        if (_shop == null) {
                shopName = "rakuten";
			}
            else {
                shopName = _shop.Market.MarketplaceName.ToString().ToLower();
            }
            // openSubcategories false only saves at once in path mode; otherwise UpdateDgv still
            // lists children, so choosing keeps drilling until a level has none.
            UpdateDgv(shopName, ++_ebene, dataGridView1.Rows[rowIndex].Cells[3].Value.ToString(), false);
        }

        private void OpenCategory(int rowIndex)
        {
            _portalpfad = _portalpfad + ": " + dataGridView1.Rows[rowIndex].Cells[0].Value;
            string shopName;
	        if (_shop == null) {
                shopName = "rakuten";
            }
            else {
                shopName = _shop.Market.MarketplaceName.ToString().ToLower();
            }
            // Opening always lists the children, even in path mode.
            UpdateDgv(shopName, ++_ebene, dataGridView1.Rows[rowIndex].Cells[3].Value.ToString());
        }

        private void txtBoxFormPortalkatSearch_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on focus but keeps text the user has typed.
            if (txtBoxFormPortalkatSearch.Text.Equals(_sSuchText))
            {
                txtBoxFormPortalkatSearch.Text = "";
            }
        }

        private void txtBoxFormPortalkatSearch_Leave(object sender, EventArgs e)
        {
            // Puts the placeholder back when the box is left empty or holds only whitespace.
            if (txtBoxFormPortalkatSearch.Text.Trim().Equals(""))
            {
                txtBoxFormPortalkatSearch.Text = _sSuchText;
            }
        }
        private void btnFormPortalDoSearch_Click(object sender, EventArgs e)
        {
            OnSearch();
        }

        /// <summary>
        /// handles all that needs doing when the user searches for something = when he clicks the search button
        /// </summary>
        private void OnSearch() {
            // When search is off the message is shown and no query runs.
            if (!_allowSearch)
            {
                MessageBoxUnicorn.Show("Die Suche steht in dieser Version nicht zur Verfügung.");
                return;
            }

            // Validation uses the trimmed text, e.g. "  ab " gives "ab" with length 2 and is
            // rejected; the untrimmed text is what goes to Search.
            var searchstring = txtBoxFormPortalkatSearch.Text.Trim();
            if (searchstring.Equals("") || searchstring.Equals(_sSuchText))
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtSuchbegriffEingeben"));
                return;
            }
            if (searchstring.Length < 3)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtSuchbegriff3Buchstaben"));
                return;
            }
            try
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtSuche") + @" ...");
            }
            catch (Exception e) {
            	Log.Verbose(e);
            }

            Search(_shop != null ? _shop.Market.MarketplaceName.ToString().ToLower() : "rakuten", txtBoxFormPortalkatSearch.Text);
            ExceptionUtils.DoCatched(() => {
                SplashScreenManager.CloseForm(false);
            });
       }

        /// <summary>
        /// Rebuilds dgvSearchResults from the ID-to-path pairs returned by GetPortal; any failure
        /// is shown to the user as a message box.
        /// </summary>
        private void Search(string plattform, string searchstring)
        {
            try
            {
                dgvSearchResults.Rows.Clear();

                var rowDict = _mysql.GetPortal(plattform, searchstring);
                foreach (var row in rowDict) {
                    // Cells are added in the grid's column order: hidden ID, path, then a choose
                    // button.
                    var tempRow = new DataGridViewRow();
                    var idCell = new DataGridViewTextBoxCell {
                                                                 Value = row.Key
                                                             };
                    tempRow.Cells.Add(idCell);
                    tempRow.Cells[0].ReadOnly = true;

                    var pathCell = new DataGridViewTextBoxCell {
                                                                   Value = row.Value
                                                               };
                    tempRow.Cells.Add(pathCell);
                    tempRow.Cells[1].ReadOnly = true;

                    var btnCell = new DataGridViewButtonCell {
                                                                 Value = "Auswählen"
                                                             };
                    tempRow.Cells.Add(btnCell);
                    tempRow.Cells[2].ReadOnly = true;
                    dgvSearchResults.Rows.Add(tempRow);
                }
                dgvSearchResults.Refresh();
            }
            catch (Exception ex) {
                MessageBoxUnicorn.Show(ex.Message);
            }
        }

        private void txtBoxFormPortalkatSearch_KeyDown(object sender, KeyEventArgs e) {
            // Return in the search box runs the same search as the button.
            if (e.KeyCode == Keys.Return)
            {
                OnSearch();
            }
        }

        private void dgvSearchResults_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // send line to the caller
            var dgv = (DataGridView) sender;
            // The column check comes before the header check, so clicks on the ID or path text do
            // nothing.
            if (!(dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn)) {
                // its not a click on the button
                return;
            }
            if (e.RowIndex < 0) {
                // we are in the header!
                return;
            }
            // Column 0 holds the hidden ID and column 1 the full path.
            var id = dgv.Rows[e.RowIndex].Cells[0].Value.ToString();
            var path = dgv.Rows[e.RowIndex].Cells[1].Value.ToString();
            
            // extract the name from the path
            var pos = path.LastIndexOf(":", StringComparison.Ordinal);
            // Keeps only the last segment, e.g. "Home: Garden: Tools" gives "Tools"; with no
            // colon, a colon at position 0, or a blank last segment, the full path is kept.
            if (pos > 0) {
                try {
		            var name = path.Substring(pos + 1);
		            if (name.HasContent()) {
		                path = name.Trim();
		            }
                }
                catch (Exception ex) {
                    Log.Warning(ex);
                }
            }
            // The search result is saved like a chosen tree category, with the short name as the
            // category name.
            var foundCategory = new Category(id, path);
            Save(foundCategory);
        }
    }
}
