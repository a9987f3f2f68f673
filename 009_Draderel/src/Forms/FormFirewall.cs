/*
 * Tells the user that the program and its services connect to the marketplaces over HTTP and HTTPS
 * on ports 80 and 443. It offers a button that opens the Windows firewall settings and an OK
 * button.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// Hint on the firewall: the program and its services need outgoing web access to the marketplaces.
	public class FormFirewall : FormPopupTemplate
	{
		public FormFirewall()
		{
			Text = "Firewall";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(16), Dock = DockStyle.Fill };
			layout.Controls.Add(new Label { AutoSize = true, Text = "unicorn 2 und seine Dienste verbinden sich über HTTP und HTTPS (Ports 80 und 443)\r\nmit den Marktplätzen. Bitte lassen Sie diese ausgehenden Verbindungen\r\nin Ihrer Firewall zu." });
			var btnOpen = new Button { Text = "Firewall-Einstellungen öffnen", AutoSize = true };
			// firewall.cpl is the Windows Firewall control panel applet, started through the
			// shell.
			btnOpen.Click += (s, e) => Process.Start("firewall.cpl");
			layout.Controls.Add(btnOpen);
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			layout.Controls.Add(btnOk);
			Controls.Add(layout);
			AcceptButton = btnOk;
		}
	}
}
