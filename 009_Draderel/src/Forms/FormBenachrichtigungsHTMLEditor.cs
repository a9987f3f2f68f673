/*
 * Edits notification mail HTML in a text box on the left, with a browser preview on the right that
 * renders again on each change. The public code field follows the text box, so the caller reads
 * the edited HTML there after the dialog closes.
 */
using System.Windows.Forms;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// Edits the HTML of a notification mail with a live preview; code holds the text when the editor closes.
	public class FormBenachrichtigungsHTMLEditor : FormPopupTemplate
	{
		private readonly TextBox txtCode = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsReturn = true, AcceptsTab = true };
		private readonly WebBrowser wbPreview = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };

		public string code;

		public FormBenachrichtigungsHTMLEditor(string html)
		{
			code = html;
			Text = LanguageModel.GetText("txtHtmlEditor", "HTML Editor");
			ClientSize = new System.Drawing.Size(1000, 650);
			var split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 500 };
			split.Panel1.Controls.Add(txtCode);
			split.Panel2.Controls.Add(wbPreview);
			txtCode.Text = html;
			// A null html gives an empty preview page.
			wbPreview.DocumentText = html ?? string.Empty;
			txtCode.TextChanged += (s, e) =>
			{
				// code changes with every edit, not on OK, so the edits stay in code however the
				// window is closed.
				code = txtCode.Text;
				wbPreview.DocumentText = code;
			};
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk"), Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			Controls.Add(split);
			Controls.Add(btnOk);
		}
	}
}
