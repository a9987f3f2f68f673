/*
 * Lists the files in the Templates folder beside the program whose extension begins with .htm and
 * shows the selected one in a browser pane. A missing folder gives an empty list.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draderel.Data;
using Draderel.Utils;

namespace Draderel.Forms
{
	// The standard templates shipped in the program's Templates folder, with a preview.
	public class FormTemplateStandard : Form
	{
		public FormTemplateStandard()
		{
			Text = LanguageModel.GetText("txtStandardTemplate");
			ClientSize = new System.Drawing.Size(1000, 650);
			var list = new ListBox { Dock = DockStyle.Left, Width = 250 };
			var preview = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
			var folder = Path.Combine(UnicornEnvironment.LocalPath, "Templates");
			var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.htm*") : new string[0];
			list.Items.AddRange(files.Select(f => (object)Path.GetFileName(f)).ToArray());
			// The files and the list items share one order, so the selected index picks the path
			// of the clicked name. The file is read again on every selection.
			list.SelectedIndexChanged += (s, e) => preview.DocumentText = File.ReadAllText(files[list.SelectedIndex]);
			// Docking is laid out in reverse order of adding, so the left list takes its width
			// first and the preview fills the rest.
			Controls.Add(preview);
			Controls.Add(list);
		}
	}
}
