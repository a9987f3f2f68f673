/*
 * Shows a fixed notice that the marketplace supports article links (matching proposals), which are
 * sent during the article sync, with an OK button that closes the dialog.
 */
using System.Windows.Forms;
using Draderel.Common.Settings;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// Article links (matching proposals) of a marketplace that supports them.
	public class FormArtikelLinks : FormPopupTemplate
	{
		public FormArtikelLinks(ShopSettings settings)
		{
			Text = "Artikel-Links";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			// With AutoSize and GrowAndShrink the dialog takes the size of the label and the
			// button.
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(16), Dock = DockStyle.Fill };
			layout.Controls.Add(new Label { AutoSize = true, Text = "Artikel-Links (Matching-Vorschläge) unterstützt dieser Marktplatz.\r\nSie werden beim Artikelabgleich übertragen." });
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			layout.Controls.Add(btnOk);
			Controls.Add(layout);
			AcceptButton = btnOk;
		}
	}
}
