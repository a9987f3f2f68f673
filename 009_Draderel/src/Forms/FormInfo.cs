/*
 * Shows the program name and the version of the executing assembly in a fixed dialog with an OK
 * button.
 */
using System.Reflection;
using System.Windows.Forms;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// About box: program name and version.
	public class FormInfo : FormPopupTemplate
	{
		public FormInfo()
		{
			Text = "Info";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// The version is read from the assembly that contains this form.
			var assembly = Assembly.GetExecutingAssembly().GetName();
			var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(16), Dock = DockStyle.Fill };
			// The title uses the form's font family at 16 points.
			layout.Controls.Add(new Label { Text = "unicorn 2", AutoSize = true, Font = new System.Drawing.Font(Font.FontFamily, 16f) });
			layout.Controls.Add(new Label { Text = "Version " + assembly.Version, AutoSize = true });
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			layout.Controls.Add(btnOk);
			Controls.Add(layout);
			AcceptButton = btnOk;
		}
	}
}
