using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// The parcel sizes a logistician shop offers (ShopSettings.LogisticanParcel); the caller saves the shop.
	public class FormParcel : FormPopupTemplate
	{
		public FormParcel(ShopSettings settings)
		{
			Text = LanguageModel.GetText("txtParcel", "Pakete");
			ClientSize = new System.Drawing.Size(640, 360);
			var parcels = new BindingList<Paket>(settings.LogisticanParcel.ToList());
			var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = parcels, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
			var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var btnCancel = new Button { Text = LanguageModel.GetText("txtCancel"), DialogResult = DialogResult.Cancel };
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk"), DialogResult = DialogResult.OK };
			btnOk.Click += (s, e) => settings.LogisticanParcel = parcels.ToList();
			bottom.Controls.Add(btnCancel);
			bottom.Controls.Add(btnOk);
			Controls.Add(grid);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
