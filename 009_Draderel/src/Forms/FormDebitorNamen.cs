/*
 * Edits the 27 collective debitor accounts, one for each surname initial A to Z plus Other, in a
 * two-column grid. Each row is bound by reflection to the ShopSettings property named
 * DebitorSammelkontenNachname_ plus the letter. OK writes every row back in the same order and
 * saves the settings through DataModel.UnicornModel.
 */
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Settings;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// One collective debitor account per first letter of the surname (A-Z, Other).
	public class FormDebitorNamen : FormPopupTemplate
	{
		public FormDebitorNamen(Shop shop)
		{
			Text = LanguageModel.GetText("txtSammelkonten");
			ClientSize = new System.Drawing.Size(360, 560);
			// With no new-row line, the grid rows match the property list one to one, which the OK
			// handler relies on.
			var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
			grid.Columns.Add("colLetter", "Nachname");
			grid.Columns.Add("colKonto", "Konto");
			grid.Columns[0].ReadOnly = true;
			// Range('A', 26) gives the char codes of A to Z, followed by "Other". The list order
			// is the row order.
			var properties = Enumerable.Range('A', 26).Select(c => ((char)c).ToString()).Concat(new[] { "Other" })
				.Select(letter => typeof(ShopSettings).GetProperty("DebitorSammelkontenNachname_" + letter)).ToList();
			foreach (var property in properties)
			{
				// The label is the text after the underscore, for example
				// DebitorSammelkontenNachname_K gives "K".
				grid.Rows.Add(property.Name.Substring(property.Name.IndexOf('_') + 1), property.GetValue(shop.Settings));
			}
			var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var btnCancel = new Button { Text = LanguageModel.GetText("txtCancel"), DialogResult = DialogResult.Cancel };
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk"), DialogResult = DialogResult.OK };
			btnOk.Click += (s, e) =>
			{
				for (var i = 0; i < properties.Count; i++)
				{
					// Convert.ToString turns an empty (null) cell into an empty string.
					properties[i].SetValue(shop.Settings, System.Convert.ToString(grid.Rows[i].Cells[1].Value));
				}
				DataModel.UnicornModel.Save(shop.UnicornShop, shop.Settings);
			};
			bottom.Controls.Add(btnCancel);
			bottom.Controls.Add(btnOk);
			Controls.Add(grid);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
