/*
 * A borderless, always-on-top start window showing the program name, an info line and a progress
 * bar. The caller updates them through Progress and InfoText.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Draderel.Forms
{
	public class FormSplashScreen : Form
	{
		/// <summary>
		/// Progress must stay between 0 and 100, because ProgressBar throws for values outside
		/// Minimum and Maximum.
		/// </summary>
		private readonly ProgressBar pbProgress = new ProgressBar { Dock = DockStyle.Bottom, Height = 18, Maximum = 100 };
		private readonly Label lblInfo = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft };

		public FormSplashScreen()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;
			BackColor = Color.White;
			ClientSize = new Size(420, 160);
			Controls.Add(new Label { Dock = DockStyle.Fill, Text = "unicorn 2", Font = new Font(Font.FontFamily, 24f), TextAlign = ContentAlignment.MiddleCenter });
			Controls.Add(lblInfo);
			// The bar is added last, so it is docked first at the very bottom, and the info line
			// sits above it.
			Controls.Add(pbProgress);
		}

		public int Progress
		{
			get => pbProgress.Value;
			set => pbProgress.Value = value;
		}

		public string InfoText
		{
			get => lblInfo.Text;
			set => lblInfo.Text = value;
		}
	}
}
