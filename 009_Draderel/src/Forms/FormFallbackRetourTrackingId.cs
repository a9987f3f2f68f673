/*
 * Shows a fixed notice that the given marketplace supports return tracking ids, which are sent
 * during the order sync, with an OK button that closes the dialog.
 */
using System.Windows.Forms;
using Draderel.Forms.Templates;
using Draderel.Marketplace;

namespace Draderel.Forms
{
	// Return tracking ids of a marketplace that supports them.
	public class FormFallbackRetourTrackingId : FormPopupTemplate
	{
		public FormFallbackRetourTrackingId(MarketplaceConnector marketplace)
		{
			Text = "Retouren Tracking IDs";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(16), Dock = DockStyle.Fill };
			// The marketplace name is the connector's type name without "Connector", so a type
			// named FooConnector reads as "Foo".
			layout.Controls.Add(new Label { AutoSize = true, Text = "Retouren Tracking IDs unterstützt der Marktplatz " + marketplace.GetType().Name.Replace("Connector", string.Empty) + ".\r\nSie werden beim Bestellabgleich übertragen." });
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			layout.Controls.Add(btnOk);
			Controls.Add(layout);
			AcceptButton = btnOk;
		}
	}
}
