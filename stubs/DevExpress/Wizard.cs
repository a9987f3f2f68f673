// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. The wizard: a header (page title, description, image), the selected page, and
// Back / Next (Finish) / Cancel buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
	public enum Direction { Backward, Forward }

	public class WizardPageValidatingEventArgs : EventArgs
	{
		public WizardPageValidatingEventArgs(Direction direction) { Direction = direction; }
		public Direction Direction { get; }
		public bool Valid { get; set; } = true;
		public string ErrorText { get; set; } = "";
	}

	public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);

	public class WizardPageChangingEventArgs : CancelEventArgs
	{
		public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
		public BaseWizardPage PrevPage { get; }
		public BaseWizardPage Page { get; set; }
		public Direction Direction { get; }
	}

	public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

	public class WizardPageChangedEventArgs : EventArgs
	{
		public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
		public BaseWizardPage PrevPage { get; }
		public BaseWizardPage Page { get; }
		public Direction Direction { get; }
	}

	public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

	public class BaseWizardPage : Panel
	{
		string text = "";
		public event WizardPageValidatingEventHandler PageValidating;
		public event EventHandler PageInit;
		public BaseWizardPage() { Visible = false; }
		public override string Text { get => text; set { text = value ?? ""; (Parent as WizardControl)?.UpdateChrome(); } }
		public WizardControl Owner => Parent as WizardControl;
		internal bool Validate(Direction d)
		{
			var e = new WizardPageValidatingEventArgs(d);
			PageValidating?.Invoke(this, e);
			if (!e.Valid && e.ErrorText.Length > 0) MessageBox.Show(FindForm(), e.ErrorText, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return e.Valid;
		}
		internal void RaiseInit() => PageInit?.Invoke(this, EventArgs.Empty);
	}

	public class WizardPage : BaseWizardPage
	{
		string description = "";
		public string DescriptionText { get => description; set { description = value ?? ""; Owner?.UpdateChrome(); } }
	}

	// Welcome and completion pages show their title and text above the page's own controls.
	public class TextWizardPage : BaseWizardPage
	{
		readonly Label titleLabel = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 34, Font = new Font(Control.DefaultFont.FontFamily, 13f, FontStyle.Bold), Padding = new Padding(4, 6, 4, 0) };
		readonly Label textLabel = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 40, Padding = new Padding(4) };
		string proceed = "";
		public TextWizardPage() { Controls.Add(textLabel); Controls.Add(titleLabel); }
		public override string Text { get => base.Text; set { base.Text = value; titleLabel.Text = base.Text; } }
		protected void ShowText()
		{
			var main = MainText;
			textLabel.Text = main + (proceed.Length > 0 ? Environment.NewLine + Environment.NewLine + proceed : "");
			textLabel.Height = Math.Max(8, textLabel.GetPreferredSize(new Size(Math.Max(100, Width - 8), 0)).Height + 8);
		}
		public string ProceedText { get => proceed; set { proceed = value ?? ""; ShowText(); } }
		protected virtual string MainText => "";
		protected override void OnResize(EventArgs e) { base.OnResize(e); ShowText(); }
	}

	public class WelcomeWizardPage : TextWizardPage
	{
		string intro = "";
		public string IntroductionText { get => intro; set { intro = value ?? ""; ShowText(); } }
		protected override string MainText => intro;
	}

	public class CompletionWizardPage : TextWizardPage
	{
		string finish = "";
		public string FinishText { get => finish; set { finish = value ?? ""; ShowText(); } }
		protected override string MainText => finish;
	}

	public class WizardPageCollection : List<BaseWizardPage>
	{
		readonly WizardControl owner;
		internal WizardPageCollection(WizardControl owner) { this.owner = owner; }
		public new void Add(BaseWizardPage page) { base.Add(page); owner.PageAdded(page); }
		public new void AddRange(IEnumerable<BaseWizardPage> pages) { foreach (var p in pages) Add(p); }
	}

	public class WizardControl : Control, ISupportInitialize
	{
		readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = SystemColors.Window };
		readonly Label title = new Label { Location = new Point(12, 8), AutoSize = true };
		readonly Label description = new Label { Location = new Point(24, 30), AutoSize = false, Height = 30 };
		readonly PictureBox picture = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.Zoom };
		readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 44 };
		readonly Button back = new Button { Size = new Size(80, 26), Text = "< &Back" }, next = new Button { Size = new Size(80, 26) }, cancel = new Button { Size = new Size(80, 26), Text = "Cancel" };
		BaseWizardPage selected;
		bool initializing, initPending;
		/// <summary>
		/// Back and Next raise only the page-change events here, and Finish raises FinishClick. The
		/// DevExpress wizard also raises NextClick and PrevClick for these buttons.
		/// </summary>
		public event WizardPageChangingEventHandler SelectedPageChanging;
		public event WizardPageChangedEventHandler SelectedPageChanged;
		public event CancelEventHandler FinishClick;
		public event CancelEventHandler CancelClick;

		public WizardControl()
		{
			Pages = new WizardPageCollection(this);
			title.Font = new Font(Control.DefaultFont.FontFamily, 11f, FontStyle.Bold);
			header.Controls.Add(picture);
			header.Controls.Add(title);
			header.Controls.Add(description);
			footer.Controls.AddRange(new Control[] { back, next, cancel });
			back.Click += (s, e) => Go(Direction.Backward);
			next.Click += (s, e) => Go(Direction.Forward);
			cancel.Click += (s, e) => DoCancel();
			Controls.Add(header);
			Controls.Add(footer);
			Dock = DockStyle.Fill;
		}

		public WizardPageCollection Pages { get; }
		public Image Image { get => picture.Image; set => picture.Image = value; }
		public int SelectedPageIndex { get => Pages.IndexOf(selected); set => SelectedPage = value >= 0 && value < Pages.Count ? Pages[value] : null; }
		/// <summary>
		/// Values set on these two are only stored, because nothing in this stub reads them. The
		/// DevExpress wizard paints itself with its appearance and look-and-feel settings.
		/// </summary>
		public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
		public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();

		public BaseWizardPage SelectedPage
		{
			get => selected;
			set
			{
				if (value == null || value == selected || !Pages.Contains(value)) return;
				var dir = Pages.IndexOf(value) >= Pages.IndexOf(selected) ? Direction.Forward : Direction.Backward;
				ChangeTo(value, dir);
			}
		}

		internal void PageAdded(BaseWizardPage page)
		{
			if (!Controls.Contains(page)) Controls.Add(page);
			page.Visible = false;
			if (selected == null && !initializing) SelectFirst();
			PerformLayout();
		}

		// The first page is shown without page-change events; its PageInit comes once the wizard is on screen.
		void SelectFirst()
		{
			selected = Pages[0];
			foreach (var p in Pages) p.Visible = p == selected;
			UpdateChrome();
			if (IsHandleCreated) selected.RaiseInit(); else initPending = true;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (initPending) { initPending = false; BeginInvoke(new Action(() => selected?.RaiseInit())); }
		}

		void ChangeTo(BaseWizardPage page, Direction dir)
		{
			var prev = selected;
			var changing = new WizardPageChangingEventArgs(prev, page, dir);
			SelectedPageChanging?.Invoke(this, changing);
			if (changing.Cancel || changing.Page == null) return;
			page = changing.Page;
			selected = page;
			foreach (var p in Pages) p.Visible = p == page;
			UpdateChrome();
			page.RaiseInit();
			SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, page, dir));
		}

		// Next on the last page is Finish: FinishClick, then the parent form closes unless cancelled.
		void Go(Direction dir)
		{
			if (selected == null) return;
			if (!selected.Validate(dir)) return;
			var idx = Pages.IndexOf(selected) + (dir == Direction.Forward ? 1 : -1);
			if (idx >= Pages.Count)
			{
				var e = new CancelEventArgs();
				FinishClick?.Invoke(this, e);
				var form = FindForm();
				if (!e.Cancel && form != null && !form.IsDisposed) { if (form.Modal) form.DialogResult = DialogResult.OK; form.Close(); }
				return;
			}
			if (idx >= 0) ChangeTo(Pages[idx], dir);
		}

		void DoCancel()
		{
			var e = new CancelEventArgs();
			CancelClick?.Invoke(this, e);
			var form = FindForm();
			if (!e.Cancel && form != null && !form.IsDisposed) { if (form.Modal && form.DialogResult == DialogResult.None) form.DialogResult = DialogResult.Cancel; form.Close(); }
		}

		internal void UpdateChrome()
		{
			if (selected == null) return;
			var i = Pages.IndexOf(selected);
			var last = i == Pages.Count - 1;
			title.Text = selected.Text;
			description.Text = (selected as WizardPage)?.DescriptionText ?? "";
			header.Visible = selected is WizardPage;
			back.Enabled = i > 0;
			next.Text = last ? "&Finish" : "&Next >";
			foreach (Control c in Controls) if (!(c is BaseWizardPage) && c != header && c != footer) c.BringToFront();
			PerformLayout();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is BaseWizardPage p) p.Visible = p == selected;
			else if (e.Control != header && e.Control != footer) e.Control.BringToFront();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			var top = header.Visible ? header.Bottom : 0;
			var content = new Rectangle(0, top, Width, Math.Max(0, footer.Top - top));
			foreach (var p in Pages) p.Bounds = p is WizardPage ? Rectangle.Inflate(content, -12, -6) : content;
			description.Width = Math.Max(50, header.Width - picture.Width - 30);
			cancel.Location = new Point(footer.Width - 92, 9);
			next.Location = new Point(cancel.Left - 92, 9);
			back.Location = new Point(next.Left - 86, 9);
		}

		public void BeginInit() => initializing = true;
		public void EndInit()
		{
			initializing = false;
			if (selected == null && Pages.Count > 0) SelectFirst();
		}
	}
}
