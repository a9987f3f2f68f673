/*
 * A small DevExpress wait form whose progress panel shows a fixed German caption.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace Draderel.Forms
{
	public class FormWait : WaitForm
	{
		public FormWait()
		{
			ClientSize = new Size(260, 70);
			Controls.Add(new ProgressPanel { Dock = DockStyle.Fill, Caption = "Bitte warten", Description = "..." });
		}
	}
}
