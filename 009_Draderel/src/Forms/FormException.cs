/*
 * Shows the text of an unexpected error in a read-only box, with buttons to close the dialog or
 * copy the text. The caller creates the form, passes the message through SetErrorMessage and then
 * shows it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	/// <summary>
	/// Error dialog whose header can report that the process is ending.
	/// </summary>
	public class FormException : FormPopupTemplate
	{
		private readonly Label lblHeader = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(8), Text = "In unicorn 2 ist ein unerwarteter Fehler aufgetreten." };
		private readonly TextBox txtMessage = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

		public FormException()
		{
			Text = "unicorn 2 - Fehler";
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(640, 400);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var btnClose = new Button { Text = "Schließen", DialogResult = DialogResult.OK };
			var btnCopy = new Button { Text = "Kopieren", AutoSize = true };
			btnCopy.Click += (s, e) => Clipboard.SetText(txtMessage.Text);
			buttons.Controls.Add(btnClose);
			buttons.Controls.Add(btnCopy);
			// The Fill box is added first, so it is docked last and takes only the space the
			// header and the buttons leave.
			Controls.Add(txtMessage);
			Controls.Add(lblHeader);
			Controls.Add(buttons);
			AcceptButton = btnClose;
		}

		// args is set for exceptions of other threads; when the runtime ends the process, the header says so.
		public void SetErrorMessage(string message, UnhandledExceptionEventArgs args = null)
		{
			txtMessage.Text = message;
			if (args != null && args.IsTerminating)
			{
				// The note is appended to the header only when the runtime reports that it is
				// terminating.
				lblHeader.Text += " unicorn 2 wird beendet.";
			}
		}
	}
}
