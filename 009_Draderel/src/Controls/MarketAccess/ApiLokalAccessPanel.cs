/*
 * Settings panel for the ApiLokal marketplace: the user picks a plugin DLL, the panel finds an
 * IPlugin export in it through MEF, and it shows the plugin's name, author, version, licence state
 * and declared variables in an editable grid. LoadSettings restores a saved setup. It rebuilds the
 * plugin path under the environment's Plugins folder and writes the database copy of the DLL there
 * when the file is missing or its version differs. It then composes the plugin and fills the grid
 * with the saved values. LoadPlugin does the same for a chosen file: it copies the file into that
 * folder and stores its bytes in the database. SaveSettings writes the labels, the licence key and
 * the grid rows back into the access object. The composed plugin sits in a static field shared by
 * every instance, so licence checks and key updates act on whichever plugin was composed last.
 */
#pragma warning disable CS1591

namespace Draderel.Controls.MarketAccess
{
    using System;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Draderel.Common.Exceptions;
    using Draderel.Common.Interface;
    using Draderel.Common.Logging;
    using Draderel.Common.Settings.Access;
    using Draderel.Common.Utils;
    using Draderel.Data;
    using Draderel.Forms;
    using Draderel.Marketplace.Api.Lokal;
    using Draderel.Utils;
    using Action = System.Action;
    using LanguageModel = Draderel.Data.LanguageModel;

    /// <summary>
    /// Reports itself to the base class as the ApiLokal market panel.
    /// </summary>
    public class ApiLokalAccessPanel : MarketSpecificAccessPanel
    {
        /// <summary>
        /// Set by LoadSettings from the shop's access settings and filled in by SaveSettings; while
        /// it is still null, SaveSettings saves nothing.
        /// </summary>
        private ApiLokalAccess _access;

        public override Common.Interface.Marketplaces Market { get; } = Common.Interface.Marketplaces.ApiLokal;

        //Es kann von extern eine fertig konfigurierte Schnittstelle in das Programm gelden werden. Die öffnet sich dann als Fenster wie die anderen mit inputfeldern etc. konfigurierten.
        private static IPlugin plugin;

        /// <summary>
        /// Number of variable rows built by the last grid fill; it decides whether the settings
        /// group is shown and, in LoadPlugin, how much scroll height is added.
        /// </summary>
        public int customValuesCount = 0;

        /// <summary>
        /// Written only by the licence check button: true after CheckLicence succeeds, false after
        /// any failure or when no plugin is loaded; loading settings or a plugin does not reset it.
        /// </summary>
        public bool validated;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnLoadApi;
        private System.Windows.Forms.Label lblPluginNameBeschreibung;
        private System.Windows.Forms.Label lblPluginAuthorBeschreibung;
        private System.Windows.Forms.Label lblPluginVersionBeschreibung;
        private System.Windows.Forms.Label lblPluginName;
        private System.Windows.Forms.Label lblPluginAuthor;
        private System.Windows.Forms.Label lblPluginVersion;
        private System.Windows.Forms.DataGridView dgvPluginValues;
        private System.Windows.Forms.Label lblLicenceBeschreibung;
        private DevExpress.XtraEditors.TextEdit txbLicence;
        private DevExpress.XtraEditors.SimpleButton btnCheckLicence;
        private DevExpress.XtraEditors.GroupControl grpLoad;
        private DevExpress.XtraEditors.GroupControl grpInformation;
        private DevExpress.XtraEditors.GroupControl grpLicence;
        private DevExpress.XtraEditors.GroupControl grpCustomSettings;

        /// <summary>
        /// If designer setup or localisation throws, the exception is logged, an error box is shown
        /// through ExceptionUtils.DoCatched with logging off, and the whole application exits.
        /// </summary>
        public ApiLokalAccessPanel()
        {
            try
            {
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Off);
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Applies the same localised texts that InitializeComponent sets; the plugin name caption
        /// and the load group keep their fixed text.
        /// </summary>
        private void InitializeLanguage()
        {
            this.btnLoadApi.Text = LanguageModel.GetText("btnLoadPlugin");

            this.lblPluginAuthorBeschreibung.Text = LanguageModel.GetText("txtManufacturer") + ":";
            this.lblPluginVersionBeschreibung.Text = LanguageModel.GetText("txtVersion") + ":";

            this.lblLicenceBeschreibung.Text = LanguageModel.GetText("txtLicencekey") + ":";
            this.btnCheckLicence.Text = LanguageModel.GetText("btnCheck");

            this.grpInformation.Text = LanguageModel.GetText("txtInformation");
            this.grpLicence.Text = LanguageModel.GetText("txtLicence");
            this.grpCustomSettings.Text = LanguageModel.GetText("txtSettings");
        }

        /// <summary>
        /// Set by LoadSettings and used by LoadPlugin as the target shop when the chosen plugin's
        /// bytes are saved to the database.
        /// </summary>
        private Shop _shop;

        /// <summary>
        /// Fills the labels from the saved access, then, only when a plugin name was saved,
        /// restores the DLL, composes it and rebuilds the variable grid from the saved values.
        /// </summary>
        public override void LoadSettings(Shop shop)
        {            
            this._shop = shop;

            this._access = shop.Settings.Access.To<ApiLokalAccess>();
            // The "..." placeholder matters: SaveSettings refuses to save while the name label
            // still shows it.
            this.lblPluginName.Text = this._access.Pluginname ?? "...";
            this.lblPluginAuthor.Text = this._access.Herausgeber ?? "...";
            this.lblPluginVersion.Text = this._access.Version ?? "...";
            this.txbLicence.Text = this._access.LicenceKey ?? string.Empty;

            //Das Plugin von unicorns liste laden
            if (this._access.Pluginname != null)
            {
                // The plugin path has the form Plugins\<Herausgeber>\<Pluginname>.dll under the
                // environment path, the same layout LoadPlugin copies into.
                string assemblyPath = Path.Combine(UnicornEnvironment.EnvironmentPath, "Plugins");

                if (!Directory.Exists(assemblyPath))
                {
                    Directory.CreateDirectory(assemblyPath);
                }

                // With no saved publisher, a fresh random folder is used on each call, so the file
                // never exists yet and the database copy is written there.
                assemblyPath = Path.Combine(assemblyPath, this._access.Herausgeber ?? Guid.NewGuid().ToString());
                if (!Directory.Exists(assemblyPath))
                {
                    Directory.CreateDirectory(assemblyPath);
                }

                // Path.Combine runs before ".dll" is appended, so the extension is added to the
                // plugin name itself.
                assemblyPath = Path.Combine(assemblyPath, this._access.Pluginname) + ".dll";
                if (!File.Exists(assemblyPath)) //the local plugin assembly does not exist, so load binary from database
                {
                    Binary EXEBinary = DataModel.LoadBinary(shop, "ApiLocalPluginDll");
                    // The file is written only when the database holds non-empty bytes; otherwise
                    // GetPlugin runs on a path that may not exist and leaves plugin null.
                    if (EXEBinary != null && EXEBinary.BinaryBytes != null && EXEBinary.BinaryBytes.Length > 0)
                    {
                        this.StoreBinary(assemblyPath, EXEBinary.BinaryBytes);
                    }
                }
                // GetPlugin replaces the shared static plugin, setting it to null when nothing
                // could be composed from the file.
                GetPlugin(assemblyPath);

                // Without a plugin, the grid, the group visibility and the licence colour stay as
                // they were.
                if (plugin == null) return;

                //local assembly exists, but is other version as db binary
                Binary localBinary = DataModel.LoadBinary(shop, "ApiLocalPluginDll");
                if (localBinary != null && !plugin.Version.Equals(localBinary.Version))
                {
                    Log.Info("Local plugin assembly version differences from db plugin binary, try to update local assembly now");
                    this.StoreBinary(assemblyPath, localBinary.BinaryBytes);
                    GetPlugin(assemblyPath);
                    if (plugin == null)
                    {
                        return;
                    }
                }

                // The saved key is pushed into the plugin first so that GetAccessFlags and
                // CheckLicence below work with it.
                plugin.SetAccess(new Access { LicenceKey = this.txbLicence.Text });

                // Saved values keyed by variable name; a variable with no saved entry falls back
                // to a per-type default below.
                Dictionary<string, string> Configuration = this._access.Variables;
                Access accessFlags = plugin.GetAccessFlags();

                // The grid is rebuilt on each load from two unnamed columns, 87 and 318 pixels
                // wide, with the name on the left and the editor on the right.
                this.dgvPluginValues.Rows.Clear();
                this.dgvPluginValues.Columns.Clear();

                DataGridViewColumn column = new DataGridViewColumn();
                DataGridViewColumn column2 = new DataGridViewColumn();

                column.Width = 87;
                column2.Width = 318;

                this.dgvPluginValues.Columns.Add(column);
                this.dgvPluginValues.Columns.Add(column2);
                // Selection colours are set to the normal colours so that a selected cell looks
                // the same as an unselected one.
                this.dgvPluginValues.DefaultCellStyle.SelectionBackColor = this.dgvPluginValues.DefaultCellStyle.BackColor;
                this.dgvPluginValues.DefaultCellStyle.SelectionForeColor = this.dgvPluginValues.DefaultCellStyle.ForeColor;

                this.customValuesCount = 0;
                // One row per declared variable: a read-only name cell, then an editor cell chosen
                // by the variable's GUIType.
                foreach (KeyValuePair<string, Var> kvp in accessFlags.Variables)
                {
                    this.customValuesCount++;

                    DataGridViewRow Row = new DataGridViewRow();
                    Row.Height = 22;

                    DataGridViewTextBoxCell cellKeyHeadline =
                        new DataGridViewTextBoxCell { Value = kvp.Key };
                    Row.Cells.Add(cellKeyHeadline);
                    Row.Cells[0].ReadOnly = true;

                    //TXT
                    if (kvp.Value.Type == GUIType.textbox)
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell
                        {
                            Value = Configuration.ContainsKey(kvp.Key)
                                ? Configuration[kvp.Key]
                                : string.Empty
                        };
                        Row.Cells.Add(cell);
                    }
                    //Checkbox
                    if (kvp.Value.Type == GUIType.checkbox)
                    {
                        // Checked only when the saved text, trimmed and lower-cased, equals
                        // "true": " True " gives checked, while "1" or a missing entry gives
                        // unchecked.
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell
                        {
                            Value = Configuration.ContainsKey(kvp.Key) &&
                                    Configuration[kvp.Key].ToLower().Trim() == "true"
                        };
                        Row.Cells.Add(cell);
                    }

                    //Dropdown
                    if (kvp.Value.Type == GUIType.dropdown)
                    {
                        DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();

                        foreach (string value in kvp.Value.DropdownValues)
                        {
                            cell.Items.Add(value);
                        }

                        // Picks the saved value, otherwise the first option; with no options it
                        // shows the localised "no entry" text.
                        cell.Value = Configuration.ContainsKey(kvp.Key)
                            ? Configuration[kvp.Key]
                            : kvp.Value.DropdownValues.Count > 0
                                ? kvp.Value.DropdownValues[0]
                                : LanguageModel.GetText("cbxKeinEintrag");

                        Row.Cells.Add(cell);
                    }

                    this.dgvPluginValues.Rows.Add(Row);
                }

                //Wenn es mehr als 0 custom vars gibt, muss die GroupBox eingeblendet werden.
                this.grpCustomSettings.Visible = this.customValuesCount > 0;

                // Only colours the licence field by the check result; unlike the check button, it
                // shows no message and leaves validated unchanged.
                if (plugin.CheckLicence())
                {
                    this.txbLicence.BackColor = Color.LightGreen;
                }
                else
                {
                    this.txbLicence.BackColor = Color.LightPink;
                }
            }


        }

        /// <summary>
        /// Returns false without touching the access when no settings were loaded or no plugin is
        /// shown, meaning the name label is empty or still "...".
        /// </summary>
        public override bool SaveSettings()
        {
            if ((this._access == null) || !this.lblPluginName.Text.HasContent() || this.lblPluginName.Text.Equals("...")) 
                return false;

            // Plugin data is taken from the labels, so it reflects whatever LoadSettings or
            // LoadPlugin last displayed.
            this._access.Pluginname = this.lblPluginName.Text;
            this._access.Herausgeber = this.lblPluginAuthor.Text;
            this._access.Version = this.lblPluginVersion.Text;
            this._access.LicenceKey = this.txbLicence.Text;

            Dictionary<string, string> variables = new Dictionary<string, string>();

            // Each row gives name to value through ToString; a checkbox cell yields "True" or
            // "False", which LoadSettings reads back case-insensitively.
            foreach (DataGridViewRow row in this.dgvPluginValues.Rows)
            {
                string key = row.Cells[0].Value.ToString();
                string value = row.Cells[1].Value.ToString();
                variables.Add(key, value);
            }

            // Replaces the whole dictionary, so values for variables the current plugin no longer
            // declares are dropped.
            this._access.Variables = variables;

            return true;
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file; write errors are logged and swallowed, so
        /// the caller goes on to compose whatever file is there.
        /// </summary>
        private void StoreBinary(string path, byte[] binaryBytes)
        {
            try
            {
                FileStream EXE = new FileStream(path, FileMode.Create, FileAccess.Write);
                EXE.Write(binaryBytes, 0, binaryBytes.Length);
                EXE.Close();
                Log.Info("Stored plugin assembly from database to local filesystem");
            }
            catch (Exception ex)
            {
                Log.Error("Could not store plugin assembly from database to local filesystem: ", ex.Message);
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Clears the shared plugin first, so every early exit or failed composition leaves it
        /// null; otherwise it holds the first IPlugin the container exports.
        /// </summary>
        private static void GetPlugin(string file)
        {
            plugin = null;

            Plugin osc = new Plugin();

            AggregateCatalog catalog = new AggregateCatalog();
            string assemblyName = Path.GetFileName(file);
            string assemblyPath = Path.GetDirectoryName(file);

            // GetFileName or GetDirectoryName gives an empty result for a path with no file name
            // or no directory part.
            if (assemblyName.IsNullOrEmpty() || assemblyPath.IsNullOrEmpty())
            {
                // Invalid files.
                return;
            }
            // The file name serves as the catalog's search pattern, so only that one DLL in the
            // folder is scanned.
            catalog.Catalogs.Add(new DirectoryCatalog(assemblyPath, assemblyName));

            // A composition failure is only logged; the importer's Plugins may then be null or
            // empty, which the check below handles.
            try
            {
                CompositionContainer container = new CompositionContainer(catalog);
                container.ComposeParts(osc);
            }
            catch (CompositionException ex)
            {
                Log.Warning(ex.ToString());
            }

            // Only the first exported plugin is taken; any further exports are ignored.
            if (osc.Plugins != null)
            {
                foreach (IPlugin p in osc.Plugins)
                {
                    plugin = p;
                    return;
                }
            }
        }

        /// <summary>
        /// Handler for the load button: composes a plugin from a user-chosen DLL, copies it into
        /// the Plugins folder, saves its bytes, and builds a fresh grid of defaults.
        /// </summary>
        private void LoadPlugin(object sender, EventArgs e)
        {
            string file = string.Empty;
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = @"unicorn 2 Plugin (*.dll)|*.dll";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                file = fd.FileName;
            }

            // Cancelling the dialog leaves the path empty and nothing changes.
            if (!file.HasContent())
            {
                return;
            }

            // Same composition as GetPlugin, but run on the chosen file's own folder and without
            // clearing the shared plugin first.
            Plugin osc = new Plugin();

            AggregateCatalog catalog = new AggregateCatalog();
            string assemblyName = Path.GetFileName(file);
            string assemblyPath = Path.GetDirectoryName(file);

            if (assemblyName.IsNullOrEmpty() || assemblyPath.IsNullOrEmpty())
            {
                // Invalid files.
                return;
            }
            catalog.Catalogs.Add(new DirectoryCatalog(assemblyPath, assemblyName));

            try
            {
                CompositionContainer container = new CompositionContainer(catalog);
                container.ComposeParts(osc);
            }
            catch (CompositionException ex)
            {
                Log.Warning(ex.ToString());
            }

            bool found = false;
            if (osc.Plugins != null)
            {
                foreach (IPlugin p in osc.Plugins)
                {
                    plugin = p;
                    found = true;
                    break;
                }
            }

            // When nothing was found, the shared plugin keeps its previous value and the labels
            // are left unchanged.
            if (!found || plugin == null)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtNoValidPlugin"));
                return;
            }

            this.lblPluginName.Text = plugin.Name;
            this.lblPluginAuthor.Text = plugin.Author;
            this.lblPluginVersion.Text = plugin.Version;


            //Plugin in Unicrons liste kopieren
            
            string assemblyPath2 = Path.Combine(UnicornEnvironment.EnvironmentPath, "Plugins");

            if (!Directory.Exists(assemblyPath2))
            {
                Directory.CreateDirectory(assemblyPath2);
            }

            // Folder and file are named after the plugin's author and name, which SaveSettings
            // stores as Herausgeber and Pluginname, so LoadSettings later finds the copy here.
            assemblyPath2 = Path.Combine(assemblyPath2, plugin.Author);
            if (!Directory.Exists(assemblyPath2))
            {
                Directory.CreateDirectory(assemblyPath2);
            }

            assemblyPath2 = Path.Combine(assemblyPath2, plugin.Name) + ".dll";
            try
            {
                // Overwrites an existing copy; a copy failure is only shown, and the database save
                // below still reads from the original file.
                File.Copy(file, assemblyPath2, true);
            }
            catch(Exception exception)
            {
                MessageBoxUnicorn.Show(exception.Message);
            }

            //Binärdaten aktualisieren
            DataModel.SaveBinary(this._shop, new Binary { Key = "ApiLocalPluginDll", Version = plugin.Version, BinaryBytes = File.ReadAllBytes(file) });

            // Unlike LoadSettings, no saved values are applied: text cells start with the
            // variable's own name, checkboxes unchecked, and dropdowns on their first option or
            // the "no entry" text.
            Access accessFlags = plugin.GetAccessFlags();

            this.dgvPluginValues.Rows.Clear();
            this.dgvPluginValues.Columns.Clear();

            DataGridViewColumn column = new DataGridViewColumn();
            DataGridViewColumn column2 = new DataGridViewColumn();

            column.Width = 87;
            column2.Width = 318;

            this.dgvPluginValues.Columns.Add(column);
            this.dgvPluginValues.Columns.Add(column2);
            this.dgvPluginValues.DefaultCellStyle.SelectionBackColor = this.dgvPluginValues.DefaultCellStyle.BackColor;
            this.dgvPluginValues.DefaultCellStyle.SelectionForeColor = this.dgvPluginValues.DefaultCellStyle.ForeColor;

            this.customValuesCount = 0;
            foreach (KeyValuePair<string, Var> kvp in accessFlags.Variables)
            {
                this.customValuesCount++;

                DataGridViewRow Row = new DataGridViewRow();
                Row.Height = 22;

                DataGridViewTextBoxCell cellKeyHeadline =
                    new DataGridViewTextBoxCell { Value = kvp.Key };
                Row.Cells.Add(cellKeyHeadline);
                Row.Cells[0].ReadOnly = true;

                //TXT
                if (kvp.Value.Type == GUIType.textbox)
                {
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell { Value = kvp.Key };
                    Row.Cells.Add(cell);
                }

                //Checkbox
                if (kvp.Value.Type == GUIType.checkbox)
                {
                    DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell { Value = false };
                    Row.Cells.Add(cell);
                }

                if (kvp.Value.Type == GUIType.dropdown)
                {
                    DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();

                    foreach (string value in kvp.Value.DropdownValues)
                    {
                        cell.Items.Add(value);
                    }

                    cell.Value = kvp.Value.DropdownValues.Count > 0
                        ? kvp.Value.DropdownValues[0]
                        : LanguageModel.GetText("cbxKeinEintrag");
                    Row.Cells.Add(cell);
                }

                this.dgvPluginValues.Rows.Add(Row);
            }

            this.grpCustomSettings.Visible = this.customValuesCount > 0;
            if (this.grpCustomSettings.Visible)
            {
                // Each variable adds 30 pixels plus 50 for the group, e.g. 3 variables add 140;
                // this is added to the current minimum height on each load.
                this.AutoScrollMinSize = new Size(this.AutoScrollMinSize.Width, this.AutoScrollMinSize.Height + 50 + (30 * this.customValuesCount));
            }
            // Forces a repaint so the new labels, grid and group visibility show at once.
            this.Invalidate();
            this.Refresh();

        }

        /// <summary>
        /// Gives the editable text cells a box look: column 1 text cells are painted with every
        /// part except the border, then a dark-grey frame is drawn around them, because the grid
        /// itself has no cell borders.
        /// </summary>
        private void dgvPluginValues_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells arrive with negative indices, and checkbox or combo cells keep the
            // default painting.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || this.dgvPluginValues.Rows[e.RowIndex].Cells[e.ColumnIndex].GetType() != typeof(DataGridViewTextBoxCell))
                return;

            if (e.ColumnIndex == 1)
            {
                e.Paint(e.CellBounds,
                    DataGridViewPaintParts.Background | DataGridViewPaintParts.ContentBackground |
                    DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon |
                    DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);

                using (Pen p = new Pen(Color.DarkGray, 1))
                {
                    Rectangle rect = e.CellBounds;
                    // Width and height shrink by 2 so that the rectangle's right and bottom edges
                    // fall inside the cell and are not clipped by the next cell.
                    rect.Width = rect.Width - 2;
                    rect.Height = rect.Height - 2;

                    e.Graphics.DrawRectangle(p, rect);
                }

                // Marks the cell as painted so the grid skips its default drawing.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Checks the licence of the shared plugin with whatever key it last received, showing the
        /// result, colouring the field and setting validated.
        /// </summary>
        private void btnCheckLicence_Click(object sender, EventArgs e)
        {
            if (plugin == null)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtNoPluginLoadet"));
                this.validated = false;
                return;
            }

            try
            {
                if (plugin.CheckLicence())
                {
                    this.txbLicence.BackColor = Color.LightGreen;
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtLicenceValid"));
                    this.validated = true;
                }
                else
                {
                    this.txbLicence.BackColor = Color.LightPink;
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtLicenceNotValid"));
                    this.validated = false;
                }
            }
            catch (LicenceException)
            {
                this.txbLicence.BackColor = Color.LightPink;
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtLicenceNotValid"));
                this.validated = false;
            }
            catch (Exception ex)
            {
                // For other errors, an empty key field is shown as the "no licence" message rather
                // than the raw exception text.
                if (string.IsNullOrWhiteSpace(this.txbLicence.Text))
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtNoLicence"));
                }
                else
                {
                    MessageBoxUnicorn.Show(ex.Message);
                }
                this.validated = false;
            }
        }

        /// <summary>
        /// Passes the typed key to the plugin when focus leaves the field, so a following licence
        /// check uses the new key.
        /// </summary>
        private void txbLicence_Leave(object sender, EventArgs e)
        {
            if (plugin == null)
            {
                return;
            }

            plugin.SetAccess(new Access { LicenceKey = this.txbLicence.Text });
        }

        /// <summary>
        /// Releases the designer container when one exists before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: four stacked group boxes; the settings group and its grid are anchored
        /// on all sides so they stretch, and the group starts hidden until a plugin declares
        /// variables.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLoadApi = new DevExpress.XtraEditors.SimpleButton();
            this.lblPluginNameBeschreibung = new System.Windows.Forms.Label();
            this.lblPluginAuthorBeschreibung = new System.Windows.Forms.Label();
            this.lblPluginVersionBeschreibung = new System.Windows.Forms.Label();
            this.lblPluginName = new System.Windows.Forms.Label();
            this.lblPluginAuthor = new System.Windows.Forms.Label();
            this.lblPluginVersion = new System.Windows.Forms.Label();
            this.dgvPluginValues = new System.Windows.Forms.DataGridView();
            this.lblLicenceBeschreibung = new System.Windows.Forms.Label();
            this.txbLicence = new DevExpress.XtraEditors.TextEdit();
            this.btnCheckLicence = new DevExpress.XtraEditors.SimpleButton();
            this.grpLoad = new DevExpress.XtraEditors.GroupControl();
            this.grpInformation = new DevExpress.XtraEditors.GroupControl();
            this.grpLicence = new DevExpress.XtraEditors.GroupControl();
            this.grpCustomSettings = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPluginValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txbLicence.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLoad)).BeginInit();
            this.grpLoad.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpInformation)).BeginInit();
            this.grpInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicence)).BeginInit();
            this.grpLicence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCustomSettings)).BeginInit();
            this.grpCustomSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnLoadApi
            // 
            this.btnLoadApi.Location = new System.Drawing.Point(99, 24);
            this.btnLoadApi.Name = "btnLoadApi";
            this.btnLoadApi.Size = new System.Drawing.Size(127, 33);
            this.btnLoadApi.TabIndex = 3;
            this.btnLoadApi.Text = LanguageModel.GetText("btnLoadPlugin");
            this.btnLoadApi.Click += new System.EventHandler(this.LoadPlugin);
            // 
            // lblPluginNameBeschreibung
            // 
            this.lblPluginNameBeschreibung.AutoSize = true;
            this.lblPluginNameBeschreibung.Location = new System.Drawing.Point(12, 28);
            this.lblPluginNameBeschreibung.Name = "lblPluginNameBeschreibung";
            this.lblPluginNameBeschreibung.Size = new System.Drawing.Size(39, 13);
            this.lblPluginNameBeschreibung.TabIndex = 4;
            this.lblPluginNameBeschreibung.Text = "Plugin:";
            // 
            // lblPluginAuthorBeschreibung
            // 
            this.lblPluginAuthorBeschreibung.AutoSize = true;
            this.lblPluginAuthorBeschreibung.Location = new System.Drawing.Point(12, 50);
            this.lblPluginAuthorBeschreibung.Name = "lblPluginAuthorBeschreibung";
            this.lblPluginAuthorBeschreibung.Size = new System.Drawing.Size(71, 13);
            this.lblPluginAuthorBeschreibung.TabIndex = 5;
            this.lblPluginAuthorBeschreibung.Text = LanguageModel.GetText("txtManufacturer") + ":";
            // 
            // lblPluginVersionBeschreibung
            // 
            this.lblPluginVersionBeschreibung.AutoSize = true;
            this.lblPluginVersionBeschreibung.Location = new System.Drawing.Point(12, 74);
            this.lblPluginVersionBeschreibung.Name = "lblPluginVersionBeschreibung";
            this.lblPluginVersionBeschreibung.Size = new System.Drawing.Size(45, 13);
            this.lblPluginVersionBeschreibung.TabIndex = 6;
            this.lblPluginVersionBeschreibung.Text = LanguageModel.GetText("txtVersion") + ":";
            // 
            // lblPluginName
            // 
            this.lblPluginName.AutoSize = true;
            this.lblPluginName.Location = new System.Drawing.Point(96, 28);
            this.lblPluginName.Name = "lblPluginName";
            this.lblPluginName.Size = new System.Drawing.Size(16, 13);
            this.lblPluginName.TabIndex = 7;
            this.lblPluginName.Text = "...";
            // 
            // lblPluginAuthor
            // 
            this.lblPluginAuthor.AutoSize = true;
            this.lblPluginAuthor.Location = new System.Drawing.Point(96, 50);
            this.lblPluginAuthor.Name = "lblPluginAuthor";
            this.lblPluginAuthor.Size = new System.Drawing.Size(16, 13);
            this.lblPluginAuthor.TabIndex = 8;
            this.lblPluginAuthor.Text = "...";
            // 
            // lblPluginVersion
            // 
            this.lblPluginVersion.AutoSize = true;
            this.lblPluginVersion.Location = new System.Drawing.Point(96, 74);
            this.lblPluginVersion.Name = "lblPluginVersion";
            this.lblPluginVersion.Size = new System.Drawing.Size(16, 13);
            this.lblPluginVersion.TabIndex = 9;
            this.lblPluginVersion.Text = "...";
            // 
            // dgvPluginValues
            // 
            this.dgvPluginValues.AllowUserToAddRows = false;
            this.dgvPluginValues.AllowUserToDeleteRows = false;
            this.dgvPluginValues.AllowUserToResizeColumns = false;
            this.dgvPluginValues.AllowUserToResizeRows = false;
            this.dgvPluginValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPluginValues.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvPluginValues.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvPluginValues.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvPluginValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPluginValues.ColumnHeadersVisible = false;
            this.dgvPluginValues.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvPluginValues.Location = new System.Drawing.Point(13, 33);
            this.dgvPluginValues.MultiSelect = false;
            this.dgvPluginValues.Name = "dgvPluginValues";
            this.dgvPluginValues.RowHeadersVisible = false;
            this.dgvPluginValues.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvPluginValues.Size = new System.Drawing.Size(491, 201);
            this.dgvPluginValues.TabIndex = 10;
            this.dgvPluginValues.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvPluginValues_CellPainting);
            // 
            // lblLicenceBeschreibung
            // 
            this.lblLicenceBeschreibung.AutoSize = true;
            this.lblLicenceBeschreibung.Location = new System.Drawing.Point(12, 31);
            this.lblLicenceBeschreibung.Name = "lblLicenceBeschreibung";
            this.lblLicenceBeschreibung.Size = new System.Drawing.Size(57, 13);
            this.lblLicenceBeschreibung.TabIndex = 11;
            this.lblLicenceBeschreibung.Text = LanguageModel.GetText("txtLicencekey") + ":";
            // 
            // txbLicence
            // 
            this.txbLicence.Location = new System.Drawing.Point(99, 28);
            this.txbLicence.Name = "txbLicence";
            this.txbLicence.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.txbLicence.Properties.Appearance.Options.UseBackColor = true;
            this.txbLicence.Size = new System.Drawing.Size(314, 20);
            this.txbLicence.TabIndex = 12;
            this.txbLicence.Leave += new System.EventHandler(this.txbLicence_Leave);
            // 
            // btnCheckLicence
            // 
            this.btnCheckLicence.Location = new System.Drawing.Point(431, 25);
            this.btnCheckLicence.Name = "btnCheckLicence";
            this.btnCheckLicence.Size = new System.Drawing.Size(75, 25);
            this.btnCheckLicence.TabIndex = 13;
            this.btnCheckLicence.Text = LanguageModel.GetText("btnCheck");
            this.btnCheckLicence.Click += new System.EventHandler(this.btnCheckLicence_Click);
            // 
            // grpLoad
            // 
            this.grpLoad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLoad.Controls.Add(this.btnLoadApi);
            this.grpLoad.Location = new System.Drawing.Point(18, 15);
            this.grpLoad.Name = "grpLoad";
            this.grpLoad.Size = new System.Drawing.Size(520, 70);
            this.grpLoad.TabIndex = 14;
            this.grpLoad.Text = "Plugin";
            // 
            // grpInformation
            // 
            this.grpInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpInformation.Controls.Add(this.lblPluginNameBeschreibung);
            this.grpInformation.Controls.Add(this.lblPluginAuthorBeschreibung);
            this.grpInformation.Controls.Add(this.lblPluginVersionBeschreibung);
            this.grpInformation.Controls.Add(this.lblPluginName);
            this.grpInformation.Controls.Add(this.lblPluginAuthor);
            this.grpInformation.Controls.Add(this.lblPluginVersion);
            this.grpInformation.Location = new System.Drawing.Point(18, 91);
            this.grpInformation.Name = "grpInformation";
            this.grpInformation.Size = new System.Drawing.Size(520, 102);
            this.grpInformation.TabIndex = 15;
            this.grpInformation.Text = LanguageModel.GetText("txtInformation");
            // 
            // grpLicence
            // 
            this.grpLicence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLicence.Controls.Add(this.lblLicenceBeschreibung);
            this.grpLicence.Controls.Add(this.txbLicence);
            this.grpLicence.Controls.Add(this.btnCheckLicence);
            this.grpLicence.Location = new System.Drawing.Point(18, 199);
            this.grpLicence.Name = "grpLicence";
            this.grpLicence.Size = new System.Drawing.Size(520, 65);
            this.grpLicence.TabIndex = 16;
            this.grpLicence.Text = LanguageModel.GetText("txtLicence");
            // 
            // grpCustomSettings
            // 
            this.grpCustomSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCustomSettings.Controls.Add(this.dgvPluginValues);
            this.grpCustomSettings.Location = new System.Drawing.Point(18, 270);
            this.grpCustomSettings.Name = "grpCustomSettings";
            this.grpCustomSettings.Size = new System.Drawing.Size(520, 252);
            this.grpCustomSettings.TabIndex = 17;
            this.grpCustomSettings.Text = LanguageModel.GetText("txtSettings");
            this.grpCustomSettings.Visible = false;
            // 
            // ApiLokalAccessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(559, 265);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.grpCustomSettings);
            this.Controls.Add(this.grpLicence);
            this.Controls.Add(this.grpInformation);
            this.Controls.Add(this.grpLoad);
            this.Name = "ApiLokalAccessPanel";
            this.Size = new System.Drawing.Size(559, 541);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPluginValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txbLicence.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLoad)).EndInit();
            this.grpLoad.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpInformation)).EndInit();
            this.grpInformation.ResumeLayout(false);
            this.grpInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicence)).EndInit();
            this.grpLicence.ResumeLayout(false);
            this.grpLicence.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCustomSettings)).EndInit();
            this.grpCustomSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
