using System;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// The parcel sizes a logistician shop offers (ShopSettings.LogisticanParcel); the caller saves the shop.
	// An unbound grid: Mono's grid fails on the new row of a bound list, where the user adds a parcel.
	public class FormParcel : FormPopupTemplate
	{
		public FormParcel(ShopSettings settings)
		{
			Text = LanguageModel.GetText("txtParcel", "Pakete");
			ClientSize = new System.Drawing.Size(640, 360);
			var properties = typeof(Paket).GetProperties();
			var grid = new DataGridView { Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
			foreach (var property in properties)
			{
				grid.Columns.Add(property.Name, property.Name);
			}
			foreach (var paket in settings.LogisticanParcel)
			{
				grid.Rows.Add(properties.Select(p => p.GetValue(paket)).ToArray());
			}
			var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var btnCancel = new Button { Text = LanguageModel.GetText("txtCancel"), DialogResult = DialogResult.Cancel };
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk"), DialogResult = DialogResult.OK };
			btnOk.Click += (s, e) => settings.LogisticanParcel = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r =>
			{
				var paket = new Paket();
				// The cells hold text; the sizes are whole numbers, the description text.
				foreach (var property in properties)
				{
					var text = Convert.ToString(r.Cells[property.Name].Value);
					if (property.PropertyType == typeof(string)) property.SetValue(paket, text);
					else if (int.TryParse(text, out var number)) property.SetValue(paket, number);
				}
				return paket;
			}).ToList();
			bottom.Controls.Add(btnCancel);
			bottom.Controls.Add(btnOk);
			Controls.Add(grid);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
