using System.Windows.Forms;
using Draderel.Forms.Templates;
using Draderel.Marketplace;

namespace Draderel.Forms
{
	// Return tracking ids: what is sent to the marketplace when a return has none of its own.
	public class FormFallbackRetourTrackingId : FormPopupTemplate
	{
		public FormFallbackRetourTrackingId(MarketplaceConnector marketplace)
		{
			Text = "Retouren Tracking IDs";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(16), Dock = DockStyle.Fill };
			layout.Controls.Add(new Label { AutoSize = true, Text = "Hat eine Retoure in der JTL-Wawi keine eigene Tracking ID,\r\nwird die Tracking ID der ursprünglichen Sendung an den Marktplatz übertragen." });
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			layout.Controls.Add(btnOk);
			Controls.Add(layout);
			AcceptButton = btnOk;
		}
	}
}
