/*
 * Edits a shop's Wawi login in WinForms boxes and checks it against the server. The boxes build a
 * copy of the loaded access, and SaveSettings writes it back into the loaded object. Check
 * connects to the server's master database, fills the mandant list with the eazybusiness
 * databases, and then lists the firms of the chosen mandant. Flags remember whether the current
 * input has been checked and how far it worked; editing a box clears that, so the next read of
 * ConnectionWorks or MandantWorks checks again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Data;
using Draderel.Forms;
using TFirma = Draderel.Wawi.JTL.Table.TFirma;

namespace Draderel.Controls
{
	// Login of the Wawi database (server, mandant = database, firm) of one shop.
	public class JTLAccessPanel : UserControl, IWawiAccessPanel
	{
		private readonly Form _owner;
		private readonly TextBox txtInstance = new TextBox { Width = 260 };
		private readonly TextBox txtUser = new TextBox { Width = 260 };
		private readonly TextBox txtPassword = new TextBox { Width = 260, UseSystemPasswordChar = true };
		private readonly ComboBox cbeMandant = new ComboBox { Width = 260 };
		private readonly ComboBox cbeFirma = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly GroupBox grpMandant = new GroupBox { Text = "Mandant", AutoSize = true };
		private readonly GroupBox grpFirma = new GroupBox { Text = "Firma", AutoSize = true };
		private readonly Button btnCheck = new Button { AutoSize = true };
		private readonly Button btnSafe = new Button { AutoSize = true };
		private readonly Label lblState = new Label { AutoSize = true };
		/// <summary>
		/// Firms of the last checked mandant, in the same order as cbeFirma's items, so a selected
		/// index points into this list.
		/// </summary>
		private List<TFirma> _firmen = new List<TFirma>();
		/// <summary>
		/// The object passed to LoadSettings; SaveSettings changes it in place.
		/// </summary>
		private JTLAccess _access;
		private Shop _shop;
		/// <summary>
		/// True while the boxes are unchanged since the last Check; Check(false) does nothing then.
		/// </summary>
		private bool _checked;
		private bool _connectionWorks;
		private bool _mandantWorks;

		public bool ReadyForUser { get; set; }

		public bool CheckProfileAllowed { get; set; } = true;

		public bool BtnSafeVisible
		{
			get => btnSafe.Visible;
			set => btnSafe.Visible = value;
		}

		public bool GrpFirmaEnabled
		{
			get => grpFirma.Enabled;
			set => grpFirma.Enabled = value;
		}

		public bool GrpMandantEnabled
		{
			get => grpMandant.Enabled;
			set => grpMandant.Enabled = value;
		}

		public JTLAccessPanel(Form owner)
		{
			_owner = owner;
			var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(10) };
			var server = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
			AddRow(server, LanguageModel.GetText("txtServer", "Server"), txtInstance);
			AddRow(server, LanguageModel.GetText("txtUser"), txtUser);
			AddRow(server, LanguageModel.GetText("txtPass"), txtPassword);
			layout.Controls.Add(new GroupBox { Text = LanguageModel.GetText("txtCredentials"), AutoSize = true, Controls = { server } });
			grpMandant.Controls.Add(cbeMandant);
			cbeMandant.Location = new System.Drawing.Point(10, 20);
			grpFirma.Controls.Add(cbeFirma);
			cbeFirma.Location = new System.Drawing.Point(10, 20);
			layout.Controls.Add(grpMandant);
			layout.Controls.Add(grpFirma);
			btnCheck.Text = LanguageModel.GetText("txtCheckConnection", "Verbindung prüfen");
			btnSafe.Text = LanguageModel.GetText("btnSave");
			layout.Controls.Add(btnCheck);
			layout.Controls.Add(lblState);
			layout.Controls.Add(btnSafe);
			Controls.Add(layout);
			foreach (var box in new Control[] { txtInstance, txtUser, txtPassword })
			{
				// Any change to server, user or password makes the next Check(false) connect
				// again.
				box.TextChanged += (s, e) => _checked = false;
			}
			cbeMandant.TextChanged += (s, e) =>
			{
				_checked = false;
				// Clearing the firms right away keeps a firm of the old mandant out of Access.
				_firmen.Clear();
			};
			btnCheck.Click += (s, e) => Check(true);
			btnSafe.Click += (s, e) =>
			{
				// SaveSettings writes into the loaded access, and only if one was loaded is the
				// shop saved.
				if (SaveSettings() && _shop != null)
				{
					DataModel.SaveShop(_shop);
				}
			};
		}

		private static void AddRow(TableLayoutPanel table, string text, Control control)
		{
			table.Controls.Add(new Label { Text = text + ":", AutoSize = true, Anchor = AnchorStyles.Left });
			table.Controls.Add(control);
		}

		// The access as the boxes show it, on a copy of the loaded one.
		public JTLAccess Access
		{
			get
			{
				// Works on a clone, so the loaded access stays unchanged until SaveSettings.
				var access = _access != null ? _access.Clone() : new JTLAccess();
				access.Instance = txtInstance.Text.Trim();
				access.User = txtUser.Text.Trim();
				// The password is taken as typed, without trimming.
				access.Password = txtPassword.Text;
				access.Database = cbeMandant.Text.Trim();
				// Company is only overwritten when a valid firm is selected, and otherwise keeps
				// the loaded value.
				var firma = cbeFirma.SelectedIndex >= 0 && cbeFirma.SelectedIndex < _firmen.Count ? _firmen[cbeFirma.SelectedIndex] : null;
				if (firma != null)
				{
					access.Company = firma.Id;
				}
				return access;
			}
		}

		public bool ConnectionWorks
		{
			get
			{
				// Reading this can open a database connection on the UI thread if the input
				// changed since the last check.
				Check(false);
				return _connectionWorks;
			}
		}

		public bool MandantWorks
		{
			get
			{
				Check(false);
				return _mandantWorks;
			}
		}

		/// <summary>
		/// FirmaName indexes _firmen with the combo's index, and MandantWorks makes sure the list
		/// was filled by the same check.
		/// </summary>
		public bool FirmaWorks => MandantWorks && cbeFirma.SelectedIndex >= 0;

		public string FirmaName => FirmaWorks ? _firmen[cbeFirma.SelectedIndex].Name : string.Empty;

		public void LoadSettings(JTLAccess access, Shop shop)
		{
			_access = access;
			_shop = shop;
			txtInstance.Text = access.Instance;
			txtUser.Text = access.User;
			txtPassword.Text = access.Password;
			cbeMandant.Text = access.Database;
			_checked = false;
			// Checks right away only when the panel is ready for the user or shows its own save
			// button.
			if (ReadyForUser || BtnSafeVisible)
			{
				Check(false);
			}
		}

		public void CheckProfile()
		{
			if (CheckProfileAllowed)
			{
				Check(true);
			}
		}

		// Connects to the server, lists the mandant databases and the firms of the chosen mandant.
		private void Check(bool force)
		{
			if (_checked && !force)
			{
				return;
			}
			// Set before connecting, so a failed check is not repeated until the input changes or
			// force is given.
			_checked = true;
			_connectionWorks = false;
			_mandantWorks = false;
			var access = Access;
			// The firm to preselect comes from the loaded access, not from the current combo
			// selection.
			var company = _access?.Company ?? 0;
			var server = access.Clone();
			server.Database = "master";
			// Connects to master, because the mandant may not exist yet; the short timeout keeps a
			// wrong server from holding the UI.
			server.ConnectionTimeout = 5;
			Cursor = Cursors.WaitCursor;
			try
			{
				var mandanten = DatabaseConnector.DoWith(db =>
				{
					var names = new List<string>();
					db.Execute("SELECT @@version");
					// Set as soon as the server answers, so a later failure still leaves the
					// connection marked as working.
					_connectionWorks = true;
					// STUFF removes the leading separator from the names joined by FOR XML PATH;
					// two databases yield "eazybusiness;eazybusiness_tm2", and none yields null,
					// which becomes an empty list.
					var list = db.ExecuteWithReturnValueString("SELECT STUFF((SELECT ';' + name FROM sys.databases WHERE name LIKE 'eazybusiness%' ORDER BY name FOR XML PATH('')), 1, 1, '')");
					names.AddRange((list ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
					return names;
				}, server);
				var mandant = cbeMandant.Text;
				cbeMandant.Items.Clear();
				cbeMandant.Items.AddRange(mandanten.Cast<object>().ToArray());
				// The typed mandant is put back after the list is replaced.
				cbeMandant.Text = mandant;
				if (mandanten.Contains(access.Database, StringComparer.OrdinalIgnoreCase))
				{
					_firmen = DatabaseConnector.DoWith(wawi => wawi.Select<TFirma>().Execute(), access) ?? new List<TFirma>();
					_mandantWorks = true;
					cbeFirma.Items.Clear();
					cbeFirma.Items.AddRange(_firmen.Select(f => (object)f.Name).ToArray());
					// With loaded Company 2 and firm ids [1, 2], index 1 is chosen; if no id
					// matches and exactly one firm exists, that one is chosen, and with more than
					// one none is chosen.
					cbeFirma.SelectedIndex = _firmen.FindIndex(f => f.Id == company);
					if (cbeFirma.SelectedIndex < 0 && _firmen.Count == 1)
					{
						cbeFirma.SelectedIndex = 0;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			// What a wizard locked opens up: the mandants once the login works, the firms once the mandant does.
			grpMandant.Enabled |= _connectionWorks;
			grpFirma.Enabled |= _mandantWorks;
			// Shows the first step that failed: connection, then mandant, then firm, and "OK" only
			// when all three work.
			lblState.Text = !_connectionWorks ? LanguageModel.GetText("txtWawiConnectionFailed") : !_mandantWorks ? LanguageModel.GetText("txtChooseMandant") : cbeFirma.SelectedIndex < 0 ? LanguageModel.GetText("txtChooseFirma") : "OK";
		}

		public bool SaveSettings()
		{
			// Without a loaded access there is nothing to write into, and false is returned.
			if (_access == null)
			{
				return false;
			}
			var access = Access;
			// Copies field by field into the loaded object, so anyone holding it, such as the
			// shop, sees the new values.
			_access.Instance = access.Instance;
			_access.User = access.User;
			_access.Password = access.Password;
			_access.Database = access.Database;
			_access.Company = access.Company;
			return true;
		}
	}
}
