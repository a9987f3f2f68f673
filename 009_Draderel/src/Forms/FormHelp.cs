/*
 * Shows a help text and the url as a link that opens through the shell when clicked, with an OK
 * button that closes the dialog.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// A hint with a link to the documentation page named by url.
	public class FormHelp : FormPopupTemplate
	{
		public FormHelp(string text, string url)
		{
			Text = "unicorn 2 - Hilfe";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12), Dock = DockStyle.Fill };
			// A maximum width of 560 with a height of 0 makes long text wrap at 560 pixels while
			// the height grows freely.
			layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(560, 0) });
			var link = new LinkLabel { Text = url, AutoSize = true };
			link.LinkClicked += (s, e) => Process.Start(url);
			layout.Controls.Add(link);
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			layout.Controls.Add(btnOk);
			Controls.Add(layout);
			AcceptButton = btnOk;
		}
	}
}
