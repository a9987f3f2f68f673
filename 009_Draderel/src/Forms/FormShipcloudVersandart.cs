/*
 * Lets the user pick which shipping methods from the Wawi a shop's shipcloud settings should
 * cover. The constructor calls LoadSettings, which fills a two-way ID/name map, the combo box and
 * a grid of already chosen methods. The add button and the grid's delete button change only the
 * grid. On close, SafeSettings turns the grid's names back into Wawi IDs through the same map and
 * writes them to the settings. Grid rows are matched by the name in cell 0, so every path that
 * adds a row must keep that layout: text cell first, button cell second.
 */
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Data;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Draderel.Forms
{
	public partial class FormShipcloudVersandart : Form
	{
		/// <summary>
		/// Maps Wawi ID to shipping method name and back. 0 is reserved for the "keine" entry, so a
		/// name has to be unique for GetBySecond to find the right ID.
		/// </summary>
		private readonly BiDictionary<long, string> _versandartDic = new BiDictionary<long, string>();
		private Shop _shop;
		private ShipcloudShopSettings _settings;
		private const string CsKeine = "keine";
		private const string CsLöschen = "löschen";

		public FormShipcloudVersandart(Shop shop)
		{
			InitializeComponent();
			_shop = shop;
			LoadSettings();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			SafeSettings();
			Close();
		}

		/// <summary>
		/// Rebuilds AllowedVersandarten from the grid each time, replacing the whole list rather
		/// than merging into it.
		/// </summary>
		private void SafeSettings()
		{
			try
			{
				var allowed = new System.Collections.Generic.List<long>();
				foreach(System.Windows.Forms.DataGridViewRow r in this.dgvVersandarten.Rows)
				{
					var name = r.Cells[0].Value.ToString();
					if(!name.HasContent())
					{
						continue;
					}
					// A name missing from the map throws ArgumentException and is skipped. The
					// wawiId > 0 check also keeps the "keine" entry (ID 0) out of the list.
					try
					{
						var wawiId = _versandartDic.GetBySecond(name);
						if(wawiId > 0)
						{
							allowed.Add(wawiId);
						}
					}
					catch(ArgumentException)
					{
					}
				}
				_settings.AllowedVersandarten = allowed;
			}
			catch(Exception ex)
			{
				Log.Warning("FormShipcloudVersandart.SafeSettings():\r\n" + ex.Message.WithFallbackNoExcMsg(), _shop?.UnicornShop);
			}
		}

		private void LoadSettings()
		{
			if(_shop == null)
			{
				return;
			}

			_settings = _shop.Settings.To<ShipcloudShopSettings>();
			// Only active shipping methods that are the shop's own and have no parent
			// (MainVersandart == 0) can be chosen.
			var wawiVersandarten = _shop.Wawi.GetOldOrNew<Wawi.JTL.Table.TVersandart, Wawi.JTL.NewTable.TVersandart, Common.Interface.Versandart>()
				.Where(v => v.Aktiv && v.EigeneVersandart && v.MainVersandart == 0)
				.Select(v => new { v.WawiId, v.Name })
				.ToList();
			// With no matching methods, the map, combo box and grid stay empty.
			if(wawiVersandarten.Count == 0)
			{
				return;
			}
			_versandartDic.Clear();
			_versandartDic.Add(0, CsKeine);
			foreach(var wv in wawiVersandarten)
			{
				try
				{
					_versandartDic.Add(wv.WawiId, wv.Name);
				}
				catch(ArgumentException)
				{
					// A second entry with the same ID or name is rejected by the map, so the user
					// is warned and the first entry stays.
					MessageBox.Show($"Der Wert {wv.Name}({wv.WawiId}) ist mehrfach vorhanden.\r\nDies deutet auf Dubletten in der Wawi hin. Bitte prüfen Sie die Versandarten in der Wawi.");
				}
			}
			// Union removes duplicate names, so two Wawi entries named "DHL" show up once in the
			// list, after "keine".
			var values = new string[] { CsKeine }.Union(wawiVersandarten.Select(x => x.Name)).ToArray();
			this.cbxVersandarten.Items.Clear();
			this.cbxVersandarten.Items.AddRange(values);
			this.cbxVersandarten.SelectedItem = values[0];
			this.dgvVersandarten.Rows.Clear();
			foreach(var vaId in _settings.AllowedVersandarten)
			{
				var wawiId = (int)vaId;
				// Stored IDs that no longer resolve to a name get no row, so the next SafeSettings
				// drops them from the settings.
				if(_versandartDic.TryGetByFirst(wawiId, out string name))
				{
					var r = new DataGridViewRow();
					var tb = new DataGridViewTextBoxCell();
					tb.Value = name;
					r.Cells.Add(tb);
					r.Cells[0].ReadOnly = true;
					var bt = new DataGridViewButtonCell();
					bt.Value = CsLöschen;
					r.Cells.Add(bt);
					r.Cells[1].ReadOnly = true;
					this.dgvVersandarten.Rows.Add(r);
				}
			}
		}

		private void btnHinzufügen_Click(object sender, EventArgs e)
		{
			// "keine" is only a placeholder and cannot be added.
			if(!this.cbxVersandarten.Text.HasContent() || this.cbxVersandarten.Text == CsKeine)
			{
				MessageBoxUnicornWithAlert.Show(true, $"Bitte wählen Sie eine Versandart.");
				return;
			}
			foreach(DataGridViewRow r in this.dgvVersandarten.Rows)
			{
				if(r.Cells[0].Value.ToString() == this.cbxVersandarten.Text)
				{
					MessageBoxUnicornWithAlert.Show(true, $"Diese Versandart ist bereits hinzugefügt.");
					return;
				}
			}

			var row = new DataGridViewRow();
			var version = new DataGridViewTextBoxCell();
			version.Value = this.cbxVersandarten.Text;
			row.Cells.Add(version);
			row.Cells[0].ReadOnly = true;
			var button = new DataGridViewButtonCell();
			button.Value = CsLöschen;
			row.Cells.Add(button);
			row.Cells[1].ReadOnly = true;
			this.dgvVersandarten.Rows.Add(row);
		}

		/// <summary>
		/// Removal changes only the grid; the settings change when the form is closed through
		/// btnClose.
		/// </summary>
		private void dgvVersandarten_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if(!(((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn))
				{
					return;
				}
				// A row index of -1 means the click was on a header.
				if(e.RowIndex < 0)
				{
					return;
				}
				var versandart = this.dgvVersandarten.Rows[e.RowIndex].Cells[0].Value.ToString();
				if(!versandart.HasContent())
				{
					return;
				}
				var result = MessageBoxUnicornWithButtons.Show(
					true,
					"Entfernen", "Abbrechen",
					$"Versandart entfernen",
					$"Möchten Sie die Versandart\r\n{versandart}\r\nnicht mehr mit shipcloud überwachen?");
				if(result == DialogResult.OK)
				{
					this.dgvVersandarten.Rows.Remove(this.dgvVersandarten.Rows[e.RowIndex]);
				}
			}
			catch(Exception ex)
			{
				Log.Warning("FormShipcloudVersandart.dgvVersandarten_CellContentClick():\r\n" + ex.Message.WithFallbackNoExcMsg(), _shop.UnicornShop);
			}
		}
	}
}
