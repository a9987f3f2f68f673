/*
 * Shows a log file read-only in a monospaced box, scrolled to its end. Open switches to another
 * file, and Refresh reads the current file again from the start.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Data;

namespace Draderel.Forms
{
	// Shows a log file: the one the file log provider writes, or one the user opens.
	public class FormViewer : Form
	{
		private readonly TextBox txtLog = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f) };
		private string file;

		public FormViewer()
		{
			Text = "unicorn 2 - Log";
			ClientSize = new System.Drawing.Size(900, 600);
			// This is null unless the current provider is a LoggerGroup holding a FileProvider; in
			// that case the box starts empty.
			file = (Log.Provider as Log.LoggerGroup)?.Providers.OfType<FileProvider>().FirstOrDefault()?.LogFile;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
			var btnRefresh = new Button { Text = LanguageModel.GetText("txtRefresh", "Aktualisieren"), AutoSize = true };
			btnRefresh.Click += (s, e) => LoadFile();
			var btnOpen = new Button { Text = LanguageModel.GetText("txtOpen", "Öffnen"), AutoSize = true };
			btnOpen.Click += (s, e) =>
			{
				using (var dialog = new OpenFileDialog { Filter = "Log|*.log;*.txt|*|*.*" })
				{
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						file = dialog.FileName;
						LoadFile();
					}
				}
			};
			buttons.Controls.Add(btnRefresh);
			buttons.Controls.Add(btnOpen);
			Controls.Add(txtLog);
			Controls.Add(buttons);
			LoadFile();
		}

		private void LoadFile()
		{
			// With no known file, or a file that has gone, the box keeps its previous text and the
			// title stays as it was.
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
			{
				return;
			}
			Text = "unicorn 2 - Log - " + file;
			// FileShare.ReadWrite lets the file be read while the logger still holds it open for
			// writing.
			using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var reader = new StreamReader(stream))
			{
				txtLog.Text = reader.ReadToEnd();
			}
			// Moving the caret to the end and scrolling to it brings the newest lines into view.
			txtLog.SelectionStart = txtLog.TextLength;
			txtLog.ScrollToCaret();
		}
	}
}
