// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. Splash/wait forms: the given Form type is shown on the caller's UI thread (Mono's
// WinForms serves a second UI thread unreliably: a call waiting on it could hang), repainted on each change;
// caption and description go to a WaitForm or the form's ProgressPanel.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraWaitForm
{
	// A spinning ring with a caption and a description next to it.
	public class ProgressPanel : Control
	{
		readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 80 };
		string caption = "Please Wait", description = "Loading ...";
		int angle;

		public ProgressPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
			timer.Tick += (s, e) => { angle = (angle + 30) % 360; Invalidate(); };
			Size = new Size(246, 66);
		}

		public string Caption { get => caption; set { caption = value ?? ""; Invalidate(); } }
		public string Description { get => description; set { description = value ?? ""; Invalidate(); } }
		/// <summary>
		/// Appearance and LookAndFeel are kept but never read when painting in this stub, so skins
		/// and the panel's own appearance have no effect, unlike DevExpress.
		/// </summary>
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
		public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
		public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();

		protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); timer.Enabled = Visible; }
		protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); timer.Enabled = Visible; }
		protected override void Dispose(bool disposing) { if (disposing) timer.Dispose(); base.Dispose(disposing); }

		protected override void OnPaint(PaintEventArgs e)
		{
			var g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			var d = Math.Min(32, Height - 8);
			var ring = new Rectangle(6, (Height - d) / 2, d, d);
			using (var bg = new Pen(Color.LightGray, 4)) g.DrawEllipse(bg, ring);
			using (var fg = new Pen(Color.SteelBlue, 4)) g.DrawArc(fg, ring, angle, 90);
			var x = ring.Right + 8;
			var capFont = AppearanceCaption.HasFont ? AppearanceCaption.Font : new Font(Font.FontFamily, 11f);
			var descFont = AppearanceDescription.HasFont ? AppearanceDescription.Font : Font;
			var y = Height / 2 - capFont.Height;
			TextRenderer.DrawText(g, caption, capFont, new Point(x, y), AppearanceCaption.ForeColor.IsEmpty ? ForeColor : AppearanceCaption.ForeColor);
			TextRenderer.DrawText(g, description, descFont, new Point(x, Height / 2 + 2), AppearanceDescription.ForeColor.IsEmpty ? ForeColor : AppearanceDescription.ForeColor);
		}
	}

	public class WaitForm : XtraForm
	{
		public WaitForm() { FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; StartPosition = FormStartPosition.CenterScreen; }
		public virtual void SetCaption(string caption) { var p = Controls.OfType<ProgressPanel>().FirstOrDefault(); if (p != null) p.Caption = caption; }
		public virtual void SetDescription(string description) { var p = Controls.OfType<ProgressPanel>().FirstOrDefault(); if (p != null) p.Description = description; }
	}
}

namespace DevExpress.XtraSplashScreen
{
	public enum ParentType { WindowsForm, UserControl }
	public enum SplashFormStartPosition { Default, CenterScreen, Manual, RevealFromCenter, CenterParent }

	public class SplashScreenManager : Component
	{
		static SplashScreenManager current;
		readonly Control parent;
		readonly Type formType;
		Form form;

		public SplashScreenManager() { }
		/// <summary>
		/// useFadeIn, useFadeOut and the next overload's ParentType are ignored in this stub, so
		/// the form appears and closes at once, unlike DevExpress, which fades it in and out when
		/// these flags are true.
		/// </summary>
		public SplashScreenManager(ContainerControl parent, Type formType, bool useFadeIn, bool useFadeOut) { this.parent = parent; this.formType = formType; }
		public SplashScreenManager(ContainerControl parent, Type formType, bool useFadeIn, bool useFadeOut, ParentType parentType) : this(parent, formType, useFadeIn, useFadeOut) { }

		// The manager whose form is open; null when none is.
		public static SplashScreenManager Default => current;
		public SplashFormStartPosition SplashFormStartPosition { get; set; }
		public Point SplashFormLocation { get; set; }
		public int ClosingDelay { get; set; }
		public bool IsSplashFormVisible => form != null && !form.IsDisposed;

		public static void ShowForm(Type formType) => ShowForm(null, formType, true, true, true);
		public static void ShowForm(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut) => ShowForm(parentForm, formType, useFadeIn, useFadeOut, true);
		public static void ShowForm(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
		{
			if (current != null && current.IsSplashFormVisible)
			{
				if (throwExceptionIfAlreadyOpened) throw new InvalidOperationException("Splash Form has already been opened.");
				return;
			}
			new SplashScreenManager(parentForm, formType, useFadeIn, useFadeOut).ShowWaitForm();
		}

		public static void CloseForm() => CloseForm(true);
		public static void CloseForm(bool throwExceptionIfAlreadyClosed)
		{
			if (current == null || !current.IsSplashFormVisible)
			{
				if (throwExceptionIfAlreadyClosed) throw new InvalidOperationException("Splash Form has already been closed.");
				return;
			}
			current.CloseWaitForm();
		}

		public void ShowWaitForm()
		{
			if (IsSplashFormVisible) throw new InvalidOperationException("Wait Form has already been opened.");
			var owner = parent?.FindForm();
			var area = owner != null && owner.IsHandleCreated ? owner.Bounds : Screen.PrimaryScreen.WorkingArea;
			var shown = (Form)Activator.CreateInstance(formType);
			shown.ShowInTaskbar = false;
			shown.TopMost = true;
			shown.StartPosition = FormStartPosition.Manual;
			// Every start position other than Manual is centered on the owner form when it has a
			// handle, and on the primary screen's working area otherwise; so CenterScreen with a
			// parent still centers on the parent here, and RevealFromCenter has no animation.
			shown.Location = SplashFormStartPosition == SplashFormStartPosition.Manual ? SplashFormLocation
				: new Point(area.X + (area.Width - shown.Width) / 2, area.Y + (area.Height - shown.Height) / 2);
			shown.Show();
			shown.Refresh();
			form = shown;
			current = this;
		}

		public void CloseWaitForm()
		{
			var f = form;
			form = null;
			if (current == this) current = null;
			if (f == null) return;
			if (ClosingDelay > 0) Thread.Sleep(ClosingDelay);
			if (!f.IsDisposed) f.Close();
		}

		public void SetWaitFormCaption(string caption) => Send(f => { if (f is XtraWaitForm.WaitForm w) w.SetCaption(caption); else Panel(f)?.Let(p => p.Caption = caption); });
		public void SetWaitFormDescription(string description) => Send(f => { if (f is XtraWaitForm.WaitForm w) w.SetDescription(description); else Panel(f)?.Let(p => p.Description = description); });

		static XtraWaitForm.ProgressPanel Panel(Control c)
		{
			foreach (Control child in c.Controls)
			{
				if (child is XtraWaitForm.ProgressPanel p) return p;
				var inner = Panel(child);
				if (inner != null) return inner;
			}
			return null;
		}

		void Send(Action<Form> action)
		{
			var f = form;
			if (f == null || f.IsDisposed) throw new InvalidOperationException("No wait form is open.");
			action(f);
			f.Refresh();
		}

		protected override void Dispose(bool disposing) { if (disposing && IsSplashFormVisible) CloseWaitForm(); base.Dispose(disposing); }
	}

	static class Ext
	{
		public static void Let<T>(this T o, Action<T> a) => a(o);
	}
}
