/*
 * Shows one grid row per database login, the licence login first and then each shop's JTL access,
 * and opens HeidiSQL for a row when its button is clicked. The constructor builds the grid and
 * then calls LoadLogin once per login. LoadLogin splits a host text of the form
 * "host\mandant,port" into its parts, checks whether the host is an IP, and stores the result in
 * _databaseLogins keyed by the shop id it also writes into cell 0. The click handler reads that id
 * back to find the login and build the HeidiSQL command line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Forms {
    public class FormDatabase : Templates.FormPopupTemplate {
        private IContainer components;
        private PictureBox picAttention;
        private Label lblAttention;
        private Label lblAttentionText;
        private DataGridView dgvDatabases;
        private SimpleButton btnClose;
        private DataGridViewTextBoxColumn ShopId;
        private DataGridViewTextBoxColumn Marktplatz;
        private DataGridViewTextBoxColumn Shop;
        private DataGridViewTextBoxColumn Db;
        private DataGridViewTextBoxColumn Verwalten;

        public FormDatabase() {
            _databaseLogins = new Dictionary<int, DatabaseLogin>();

            // If the designer or language setup throws, the error is logged, a message is shown
            // and Close is requested, but the grid setup below still runs.
            try {
                InitializeComponent();
                InitializeLanguage();
            } catch (Exception exc) {
                Log.Warning(exc);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                ExceptionUtils.DoCatched(Close);
            }

            // Clearing replaces the designer columns, so the grid shows exactly these five columns
            // and their header texts. The rows added later must have five cells in the same order.
            dgvDatabases.Rows.Clear();
            dgvDatabases.Columns.Clear();
            dgvDatabases.Columns.Add(new DataGridViewTextBoxColumn { Width = 30, HeaderText = "Id" });
            dgvDatabases.Columns.Add(new DataGridViewTextBoxColumn { Width = 80, HeaderText = "Marktplatz" });
            dgvDatabases.Columns.Add(new DataGridViewTextBoxColumn { Width = 100, HeaderText = "Shop" });
            dgvDatabases.Columns.Add(new DataGridViewTextBoxColumn { Width = 100, HeaderText = "DB" });
            dgvDatabases.Columns.Add(new DataGridViewTextBoxColumn { Width = 80, HeaderText = "" });

            LoadUnicorn();
            LoadShops();
        }

        /// <summary>
        /// Maps the shop id shown in cell 0 of each row to its parsed login. The licence login uses
        /// key -1.
        /// </summary>
        private readonly Dictionary<int, DatabaseLogin> _databaseLogins;

        private void InitializeLanguage() {
            lblAttention.Text = LanguageModel.GetText("txtAttention") + ":";
            lblAttentionText.Text = LanguageModel.GetText("txtAttentionChangesDatabase");

            Marktplatz.HeaderText = LanguageModel.GetText("txtMarketplace");
            Verwalten.HeaderText = LanguageModel.GetText("txtManage");
            btnClose.Text = LanguageModel.GetText("txtClose");

            Text = LanguageModel.GetText("txtManageDatabases");
        }

        private void LoadUnicorn() {
            var login = new LicenceLogin();
            // Id -1 and an empty marketplace mark this row as the licence database rather than a
            // shop.
            LoadLogin("", -1, "unicorn 2", login.Instance, login.User, login.Password, "DRADEREL");
        }

        private void LoadShops() {
            // Flattens the shops of every market, in market order, into one row each.
            foreach (var shop in DataModel.Markets.SelectMany(m => m.Shops)) {
                LoadLogin(shop.Market.Name, Convert.ToInt32(shop.Id), shop.Name,
                    shop.Settings.JtlAccess.Instance,
                    shop.Settings.JtlAccess.User,
                    shop.Settings.JtlAccess.Password,
                    shop.Settings.JtlAccess.Database);
            }
        }

        private void LoadLogin(string marketplace, int shopId, string shopName, string host, string user, string pass,
            string db) {
            var login = new DatabaseLogin {
                User = user,
                Pass = pass
            };

            // Trace for "srv\JTLWAWI,1433": portstr becomes "1433". Host becomes "srv\JTLWAWI1433"
            // with the commas removed, then "srv\JTLWAWI" once "1433" is removed. The part after
            // the backslash gives Mandant "JTLWAWI" and Host "srv".
            if (host.Contains(",")) {
                try {
                    var portstr = host.Substring(host.IndexOf(",")).Replace(",", "");
                    // For "srv,1433\abc", the text after the comma is "1433\abc", so only the part
                    // before the backslash is kept as the port.
                    if (portstr.Contains("\\")) {
                        portstr = portstr.Substring(0, portstr.IndexOf("\\"));
                    }

                    login.Port = Convert.ToInt32(portstr.Trim());
                    login.Host = host.Replace(",", "").Trim().Replace(portstr, "").Trim();

                    if (login.Host.Contains("\\")) {
                        var mandant = login.Host.Substring(login.Host.IndexOf("\\"));
                        login.Host = login.Host.Replace(mandant, "");
                        login.Mandant = mandant.Replace("\\", "");
                    }
                }
                catch {
                    // A non-numeric port makes Convert.ToInt32 throw. The raw host text is then
                    // kept, and Port stays 0.
                    login.Host = host;
                }
            }
            else {
                login.Host = host;
            }

            // Any instance name after a backslash is cut off before the DNS lookup. IsIp becomes
            // true only when the first resolved address equals the host text, and any lookup error
            // leaves it false.
            try {
                var o = login.Host;
                if (o.Contains("\\")) {
                    o = o.Substring(0, o.IndexOf("\\"));
                }
                if (System.Net.Dns.GetHostEntry(o).AddressList[0].ToString() == o) {
                    login.IsIp = true;
                }
            }
            catch {
                // keep 
            }
            
            // Keys must be unique, because Dictionary.Add throws ArgumentException on a repeated
            // shop id.
            _databaseLogins.Add(shopId, login);

            var row = new DataGridViewRow();
            row.Cells.Add(new DataGridViewTextBoxCell {
                Value = shopId
            });
            row.Cells.Add(new DataGridViewTextBoxCell {
                Value = marketplace
            });
            row.Cells.Add(new DataGridViewTextBoxCell {
                Value = shopName
            });
            row.Cells.Add(new DataGridViewTextBoxCell {
                Value = db
            });
            // Index 4 is the only button cell. The click handler responds only to this column.
            row.Cells.Add(new DataGridViewButtonCell {
                Value = "Verwalten"
            });

            row.Cells[0].ReadOnly = true;
            row.Cells[1].ReadOnly = true;
            row.Cells[2].ReadOnly = true;
            row.Cells[3].ReadOnly = true;
            row.Cells[4].ReadOnly = true;

            dgvDatabases.Rows.Add(row);
        }

        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        private static string StripQuotes(string value) {
            // Removes double quotes so a value cannot end the quoted HeidiSQL argument early. Null
            // becomes an empty string.
            return value?.Replace("\"", "") ?? "";
        }

        private void dgvDatabases_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex != 4)
                return;

            var heidisqlPath = Path.Combine(UnicornEnvironment.LocalPath, @"heidisql.exe");
            if (!File.Exists(heidisqlPath)) {
                MessageBox.Show(@"heidisql.exe konnte nicht gefunden werden");
                return;
            }

            try {
                // Cell 0 holds the shop id written by LoadLogin, which is the dictionary key.
                // Errors from this lookup or from starting the process are swallowed by the catch
                // below.
                var dbLogin = _databaseLogins[Convert.ToInt32(dgvDatabases.Rows[e.RowIndex].Cells[0].Value)];
                if (dbLogin == null)
                    return;

                // Example: Host "srv", User "sa", Pass "x", Port 1433 and IsIp false give: -n=3
                // -h="srv" -u="sa" -p="x" -P="1433".
                var arguments = $" -n={(dbLogin.IsIp ? 4 : 3)} -h=\"{StripQuotes(dbLogin.Host)}\"";

                arguments += " -u=\"" + StripQuotes(dbLogin.User) + "\" -p=\"" + StripQuotes(dbLogin.Pass) + "\"";


                // Port 0 means no port was parsed, so HeidiSQL gets no -P argument.
                if (dbLogin.Port > 0) {
                    arguments += $" -P=\"{dbLogin.Port}\"";
                }

                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo {
                    FileName = heidisqlPath,
                    Arguments = arguments
                });
            }
            catch (Exception) {
                // keep
            }
        }

        private void picAttention_Click(object sender, EventArgs e) {
            try {
                // Connects to every shop's Wawi through the Unicorn connection. Each TBenutzer
                // call is wrapped on its own, so one failure does not skip the other or later
                // shops. Only KeyNotFoundException and DatabaseException are caught and logged
                // here.
                DatabaseConnector.DoWithUnicorn(unicorn => {
                    foreach (var shop in UShop.GetShops(unicorn, false)) {
                        DatabaseConnector.DoWithWawi(unicorn, shop, wawi => {
                            ExceptionUtils.DoCatched(() => Draderel.Wawi.JTL.NewTable.TBenutzer.GetOrCreateUnicornBenutzer(unicorn, shop));

                            // Damit die Unicorn-Benutzer im Wawi immer das aktuelle PW haben
                            ExceptionUtils.DoCatched(() => Draderel.Wawi.JTL.NewTable.TBenutzer.RestoreUnicornBenutzerpass(unicorn, shop));
                        });
                    }
                });
            }
            catch (KeyNotFoundException) {
                Log.Error("No registry data found");
            }
            catch (DatabaseException exc) {
                Log.Error("Could not read upspeed setting / could not set modulos");
                Log.Error(exc);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor clears these column definitions and replaces them.
        /// </summary>
        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(FormDatabase));
            picAttention = new PictureBox();
            lblAttention = new Label();
            lblAttentionText = new Label();
            dgvDatabases = new DataGridView();
            ShopId = new DataGridViewTextBoxColumn();
            Marktplatz = new DataGridViewTextBoxColumn();
            Shop = new DataGridViewTextBoxColumn();
            Db = new DataGridViewTextBoxColumn();
            Verwalten = new DataGridViewTextBoxColumn();
            btnClose = new SimpleButton();
            ((ISupportInitialize)picAttention).BeginInit();
            ((ISupportInitialize)dgvDatabases).BeginInit();
            SuspendLayout();
            // 
            // picAttention
            // 
            picAttention.Image = Properties.Resources.FormExceptionAlert;
            picAttention.Location = new Point(12, 12);
            picAttention.Name = "picAttention";
            picAttention.Size = new Size(100, 88);
            picAttention.SizeMode = PictureBoxSizeMode.Zoom;
            picAttention.TabIndex = 0;
            picAttention.TabStop = false;
            picAttention.Click += picAttention_Click;
            // 
            // lblAttention
            // 
            lblAttention.AutoSize = true;
            lblAttention.Font = new Font("Tahoma", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblAttention.Location = new Point(119, 13);
            lblAttention.Name = "lblAttention";
            lblAttention.Size = new Size(15, 19);
            lblAttention.TabIndex = 1;
            lblAttention.Text = ":";
            // 
            // lblAttentionText
            // 
            lblAttentionText.AutoSize = true;
            lblAttentionText.Location = new Point(120, 48);
            lblAttentionText.Name = "lblAttentionText";
            lblAttentionText.Size = new Size(0, 13);
            lblAttentionText.TabIndex = 2;
            // 
            // dgvDatabases
            // 
            dgvDatabases.AllowUserToAddRows = false;
            dgvDatabases.AllowUserToDeleteRows = false;
            dgvDatabases.AllowUserToResizeRows = false;
            dgvDatabases.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvDatabases.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvDatabases.Columns.AddRange(new DataGridViewColumn[] { ShopId, Marktplatz, Shop, Db, Verwalten });
            dgvDatabases.Location = new Point(12, 127);
            dgvDatabases.Name = "dgvDatabases";
            dgvDatabases.RowHeadersVisible = false;
            dgvDatabases.ScrollBars = ScrollBars.Vertical;
            dgvDatabases.Size = new Size(391, 150);
            dgvDatabases.TabIndex = 3;
            dgvDatabases.CellContentClick += dgvDatabases_CellContentClick;
            // 
            // ShopId
            // 
            ShopId.HeaderText = "Id";
            ShopId.Name = "ShopId";
            ShopId.Width = 66;
            // 
            // Marktplatz
            // 
            Marktplatz.HeaderText = "";
            Marktplatz.Name = "Marktplatz";
            Marktplatz.Width = 82;
            // 
            // Shop
            // 
            Shop.HeaderText = "Shop";
            Shop.Name = "Shop";
            Shop.Width = 56;
            // 
            // Db
            // 
            Db.HeaderText = "DB";
            Db.Name = "Db";
            Db.ReadOnly = true;
            // 
            // Verwalten
            // 
            Verwalten.HeaderText = "";
            Verwalten.Name = "Verwalten";
            Verwalten.Width = 80;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(328, 283);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 4;
            btnClose.Click += btnClose_Click;
            // 
            // FormDatabase
            // 
            Appearance.BackColor = SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(415, 321);
            Controls.Add(btnClose);
            Controls.Add(dgvDatabases);
            Controls.Add(lblAttentionText);
            Controls.Add(lblAttention);
            Controls.Add(picAttention);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            Name = "FormDatabase";
            Text = "";
            ((ISupportInitialize)picAttention).EndInit();
            ((ISupportInitialize)dgvDatabases).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Holds the parts LoadLogin parses from one login. Port 0 means no port was given, and Mandant
    /// is the text after the backslash, if any.
    /// </summary>
    public class DatabaseLogin {
        public string Host { get; set; }
        public string User { get; set; }
        public string Pass { get; set; }
        public int Port { get; set; }
        public bool IsIp { get; set; }
        public string Mandant { get; set; }
    }
}
