/*
 * Shows the support portal as a link that opens through the shell, with an OK button that closes
 * the dialog.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// Where to get help: the support portal.
	public class FormKontakt : FormPopupTemplate
	{
		/// <summary>
		/// Used both as the link text and as the target opened on click.
		/// </summary>
		private const string SupportUrl = "https://portal.vendor.example/support";

		public FormKontakt()
		{
			Text = LanguageModel.GetText("txtContact", "Kontakt");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(16), Dock = DockStyle.Fill };
			layout.Controls.Add(new Label { Text = "Support", AutoSize = true });
			var link = new LinkLabel { Text = SupportUrl, AutoSize = true };
			link.LinkClicked += (s, e) => Process.Start(SupportUrl);
			layout.Controls.Add(link);
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			layout.Controls.Add(btnOk);
			Controls.Add(layout);
			AcceptButton = btnOk;
		}
	}
}
