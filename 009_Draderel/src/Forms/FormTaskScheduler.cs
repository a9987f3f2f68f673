/*
 * Shows, for each of two task names, whether the Windows task scheduler has a task of that name.
 * It also lets the user switch the start-up check and open the scheduler console. The status is
 * read once while the dialog is built, so a task created while it is open only shows after the
 * dialog is reopened.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Draderel.Common.Settings;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// The scheduled tasks that watch and restart the services: their state as the task scheduler reports it.
	public class FormTaskScheduler : FormPopupTemplate
	{
		private static readonly string[] Tasks = { TaskSchedulerUtils.DefaultTask, "unicorn 2 updater" };

		public FormTaskScheduler(ApplicationSettings settings)
		{
			Text = "Geplante Aufgaben";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// With two columns, each task fills one row with its name and status label. The
			// controls added after the loop continue the grid: the checkbox and the open button
			// share a row, and OK takes the next one.
			var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(16), Dock = DockStyle.Fill };
			foreach (var task in Tasks)
			{
				layout.Controls.Add(new Label { Text = task, AutoSize = true });
				layout.Controls.Add(new Label { Text = TaskSchedulerUtils.TaskExists(task) ? "vorhanden" : "fehlt", AutoSize = true });
			}
			var check = new CheckBox { Text = "Beim Start prüfen", AutoSize = true, Checked = settings.CheckTaskScheduler };
			// Each toggle writes straight into the passed settings object; closing the dialog does
			// not undo it.
			check.CheckedChanged += (s, e) => settings.CheckTaskScheduler = check.Checked;
			layout.Controls.Add(check);
			var btnOpen = new Button { Text = "Aufgabenplanung öffnen", AutoSize = true };
			btnOpen.Click += (s, e) => Process.Start("taskschd.msc");
			layout.Controls.Add(btnOpen);
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			layout.Controls.Add(btnOk);
			Controls.Add(layout);
			AcceptButton = btnOk;
		}
	}
}
