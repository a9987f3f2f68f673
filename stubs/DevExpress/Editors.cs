// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. The editors, each built on the WinForms control that does the work.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class XtraForm : Form
	{
		public XtraForm()
		{
			Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
		}
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		/// <summary>
		/// LookAndFeel is held but never read, so skins and styles set through it change nothing
		/// here, unlike DevExpress.
		/// </summary>
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}

	// A control hosting one WinForms control (Inner) that does the work; the host passes on its events.
	public class BaseControl : Control, ISupportInitialize
	{
		static readonly ToolTip toolTips = new ToolTip();
		string toolTip = "", toolTipTitle = "";
		bool showToolTips = true;
		BorderStyles borderStyle;
		protected Control Inner { get; private set; }

		public BaseControl()
		{
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			Appearance.Changed += (s, e) => ApplyAppearance();
		}

		protected void Host(Control inner)
		{
			Inner = inner;
			inner.Dock = DockStyle.Fill;
			inner.Click += (s, e) => OnClick(e);
			inner.DoubleClick += (s, e) => OnDoubleClick(e);
			inner.MouseClick += (s, e) => OnMouseClick(e);
			inner.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
			inner.MouseDown += (s, e) => OnMouseDown(e);
			inner.MouseUp += (s, e) => OnMouseUp(e);
			inner.MouseEnter += (s, e) => OnMouseEnter(e);
			inner.MouseLeave += (s, e) => OnMouseLeave(e);
			inner.MouseWheel += (s, e) => ForwardWheel(e);
			inner.KeyDown += (s, e) => OnKeyDown(e);
			inner.KeyUp += (s, e) => OnKeyUp(e);
			inner.KeyPress += (s, e) => OnKeyPress(e);
			inner.GotFocus += (s, e) => OnGotFocus(e);
			inner.LostFocus += (s, e) => OnLostFocus(e);
			inner.DragDrop += (s, e) => OnDragDrop(e);
			inner.DragEnter += (s, e) => OnDragEnter(e);
			Controls.Add(inner);
		}

		// Wheel handlers cast the arguments to HandledMouseEventArgs to stop the inner control scrolling.
		protected void ForwardWheel(MouseEventArgs e)
		{
			var h = e as HandledMouseEventArgs ?? new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
			OnMouseWheel(h);
			if (h != e && h.Handled && e is HandledMouseEventArgs he) he.Handled = true;
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public object MenuManager { get; set; }
		/// <summary>
		/// SuperTip is kept but never shown; only ToolTipTitle and ToolTip reach a plain WinForms
		/// tooltip, where DevExpress would display the super tooltip.
		/// </summary>
		public SuperToolTip SuperTip { get; set; }
		public ToolTipIconType ToolTipIconType { get; set; }
		public string ToolTipTitle { get => toolTipTitle; set { toolTipTitle = value ?? ""; ApplyToolTip(); } }
		public string ToolTip { get => toolTip; set { toolTip = value ?? ""; ApplyToolTip(); } }
		public bool ShowToolTips { get => showToolTips; set { showToolTips = value; ApplyToolTip(); } }
		public virtual BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; ApplyBorder(value); } }

		void ApplyToolTip()
		{
			var text = !showToolTips ? "" : toolTipTitle.Length > 0 ? toolTipTitle + Environment.NewLine + toolTip : toolTip;
			toolTips.SetToolTip(this, text);
			if (Inner != null) toolTips.SetToolTip(Inner, text);
		}

		protected virtual void ApplyBorder(BorderStyles style) { }
		protected virtual void ApplyAppearance() { if (Inner != null) Appearance.ApplyTo(Inner); }

		protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); if (Inner != null) AppearanceObject.SetBackColor(Inner, BackColor); }
		protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); if (Inner != null) Inner.ForeColor = ForeColor; }
		protected override void Select(bool directed, bool forward) { if (Inner != null) Inner.Select(); else base.Select(directed, forward); }
		public new bool Focus() => Inner != null ? Inner.Focus() : base.Focus();
		public override bool Focused => Inner != null ? Inner.Focused : base.Focused;

		public virtual void BeginInit() { }
		public virtual void EndInit() { }
	}

	public class BaseStyleControl : BaseControl
	{
	}

	public class LabelControl : BaseStyleControl
	{
		readonly Label label = new Label { AutoSize = false, BackColor = Color.Transparent };
		LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
		public LabelControl() { Host(label); label.UseMnemonic = false; }
		public override string Text { get => label.Text; set { label.Text = value; FitSize(); } }
		public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; FitSize(); } }
		protected override void ApplyBorder(BorderStyles style) => label.BorderStyle = style == BorderStyles.NoBorder || style == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
		protected override void ApplyAppearance()
		{
			base.ApplyAppearance();
			var h = Appearance.TextOptions.HAlignment;
			label.TextAlign = h == HorzAlignment.Center ? ContentAlignment.TopCenter : h == HorzAlignment.Far ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
			FitSize();
		}
		protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitSize(); }

		// Default sizes to the text's width; Vertical keeps the width and wraps.
		void FitSize()
		{
			if (autoSizeMode == LabelAutoSizeMode.None) return;
			if (autoSizeMode == LabelAutoSizeMode.Vertical)
				Height = label.GetPreferredSize(new Size(Width, 0)).Height;
			else
				Size = label.GetPreferredSize(Size.Empty);
		}
	}

	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

	public class BaseButton : BaseStyleControl, IButtonControl
	{
		protected readonly Button button = new Button { UseVisualStyleBackColor = true };
		public BaseButton() { Host(button); SetStyle(ControlStyles.Selectable, false); }
		public override string Text { get => button.Text; set => button.Text = value; }
		public DialogResult DialogResult { get; set; }
		public void NotifyDefault(bool value) { }
		public void PerformClick() => button.PerformClick();
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			var form = FindForm();
			if (form != null && DialogResult != DialogResult.None) form.DialogResult = DialogResult;
		}
	}

	public class SimpleButton : BaseButton
	{
		public Image Image { get => button.Image; set { button.Image = value; button.ImageAlign = ContentAlignment.MiddleLeft; button.TextImageRelation = TextImageRelation.ImageBeforeText; } }
		/// <summary>
		/// AllowFocus and ButtonStyle are stored but ignored, so the button still takes focus when
		/// AllowFocus is false, unlike DevExpress.
		/// </summary>
		public bool AllowFocus { get; set; } = true;
		public bool UseVisualStyleBackColor { get => button.UseVisualStyleBackColor; set => button.UseVisualStyleBackColor = value; }
		public BorderStyles ButtonStyle { get; set; }
	}

	// Base of all editors: EditValue, Properties and the events around changing the value.
	public class BaseEdit : BaseControl
	{
		object editValue;
		bool settingValue;
		readonly RepositoryItem properties;
		public event EventHandler EditValueChanged;
		public event ChangingEventHandler EditValueChanging;

		public BaseEdit()
		{
			properties = CreateProperties();
			properties.PropertiesChanged += (s, e) => ApplyProperties();
		}

		protected virtual RepositoryItem CreateProperties() => new RepositoryItem();
		public RepositoryItem Properties => properties;
		public bool IsModified { get; set; }
		public bool ReadOnly { get => properties.ReadOnly; set => properties.ReadOnly = value; }

		public virtual object EditValue
		{
			get => editValue;
			set
			{
				if (Equals(editValue, value)) return;
				editValue = value;
				settingValue = true;
				try { ShowValue(value); } finally { settingValue = false; }
				EditValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected virtual void ShowValue(object value) { }
		protected virtual void ApplyProperties() { ApplyAppearance(); ApplyBorder(properties.BorderStyle); }
		protected override void ApplyAppearance() { base.ApplyAppearance(); if (Inner != null) properties.Appearance.ApplyTo(Inner); }

		// Called when the inner control's value changed; false when an EditValueChanging handler cancelled a user's change.
		// Only the user's changes mark the editor modified; validation clears the mark.
		protected bool UserChanged(object value, bool byUser = true)
		{
			if (settingValue || Equals(editValue, value)) return true;
			if (byUser)
			{
				var args = new ChangingEventArgs(editValue, value);
				EditValueChanging?.Invoke(this, args);
				if (args.Cancel) return false;
				value = args.NewValue;
				IsModified = true;
			}
			editValue = value;
			EditValueChanged?.Invoke(this, EventArgs.Empty);
			return true;
		}

		protected override void OnValidated(EventArgs e) { base.OnValidated(e); IsModified = false; }

		public override void EndInit() => ApplyProperties();
	}

	public class TextEdit : BaseEdit
	{
		protected readonly TextBox textBox;
		string lastText = "";
		bool settingText;
		public TextEdit() : this(false) { }
		protected TextEdit(bool multiline)
		{
			textBox = new TextBox { Multiline = multiline, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
			Host(textBox);
			textBox.TextChanged += TextBoxTextChanged;
			textBox.KeyPress += MaskKeyPress;
			if (!multiline) Size = new Size(100, 20);
			prompt.Click += (s, e) => textBox.Focus();
			textBox.GotFocus += (s, e) => ShowPrompt();
			textBox.LostFocus += (s, e) => ShowPrompt();
			Controls.Add(prompt);
			prompt.BringToFront();
		}

		// Properties.NullValuePrompt: grey text over the empty box while it has no focus.
		readonly Label prompt = new Label { ForeColor = SystemColors.GrayText, AutoSize = false, Visible = false, UseMnemonic = false };
		void ShowPrompt()
		{
			prompt.Text = Properties.NullValuePrompt;
			prompt.BackColor = textBox.BackColor;
			prompt.SetBounds(3, 2, Math.Max(0, Width - 6), Math.Max(0, Math.Min(Height, 20) - 4));
			prompt.Visible = prompt.Text.Length > 0 && textBox.Text.Length == 0 && !textBox.Focused;
		}
		protected override void OnResize(EventArgs e) { base.OnResize(e); ShowPrompt(); }
		public void Select(int start, int length) => textBox.Select(start, length);

		protected override RepositoryItem CreateProperties() => new RepositoryItemTextEdit();
		public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
		public override string Text { get => textBox.Text; set { settingText = true; try { textBox.Text = value; } finally { settingText = false; } } }

		protected override void ShowValue(object value)
		{
			textBox.Text = value == null ? "" : value is IFormattable f && Properties.DisplayFormat.FormatString.Length > 0 ? Properties.DisplayFormat.Format(value) : Convert.ToString(value, CultureInfo.CurrentCulture);
			lastText = textBox.Text;
		}

		void TextBoxTextChanged(object sender, EventArgs e)
		{
			if (textBox.Text != lastText)
			{
				if (!UserChanged(textBox.Text, !settingText)) { var pos = textBox.SelectionStart; textBox.Text = lastText; textBox.SelectionStart = Math.Min(pos, lastText.Length); return; }
				lastText = textBox.Text;
			}
			ShowPrompt();
			OnTextChanged(e);
		}

		// Numeric masks take digits, a minus sign and (unless the mask is for whole numbers) the decimal separator.
		void MaskKeyPress(object sender, KeyPressEventArgs e)
		{
			// Only numeric masks are checked, and only key by key: a minus sign or separator is
			// accepted anywhere and more than once, and other mask types such as DateTime or RegEx
			// are not enforced at all, whereas DevExpress keeps the text matching the mask.
			if (Properties.Mask.MaskType != MaskType.Numeric || char.IsControl(e.KeyChar)) return;
			var mask = Properties.Mask.EditMask.ToLowerInvariant();
			var whole = mask == "d" || mask == "n0" || mask == "f0" || mask.StartsWith("d") || mask == "" || mask.Contains("#") && !mask.Contains(".") && !mask.Contains(",");
			var sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			var ok = char.IsDigit(e.KeyChar) || e.KeyChar == '-' || (!whole && (sep.IndexOf(e.KeyChar) >= 0 || e.KeyChar == '.' || e.KeyChar == ','));
			if (!ok) { e.Handled = true; if (Properties.Mask.BeepOnError) System.Media.SystemSounds.Beep.Play(); }
		}

		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			var p = Properties;
			textBox.ReadOnly = p.ReadOnly;
			textBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
			textBox.PasswordChar = p.PasswordChar;
			textBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
			ShowPrompt();
		}

		protected override void ApplyBorder(BorderStyles style) => textBox.BorderStyle = style == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
	}

	public class MemoEdit : TextEdit
	{
		public MemoEdit() : base(true) { textBox.ScrollBars = ScrollBars.Vertical; textBox.AcceptsReturn = true; }
		protected override RepositoryItem CreateProperties() => new RepositoryItemMemoEdit();
		public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			textBox.ScrollBars = Properties.ScrollBars;
			textBox.WordWrap = Properties.WordWrap;
		}
	}

	public class ButtonEdit : TextEdit
	{
		protected override RepositoryItem CreateProperties() => new RepositoryItemButtonEdit();
		public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
	}

	public class ComboBoxEdit : BaseEdit
	{
		readonly ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, IntegralHeight = false };
		bool filling;
		public event EventHandler SelectedIndexChanged;
		public event EventHandler SelectedValueChanged;

		public ComboBoxEdit()
		{
			Host(combo);
			Size = new Size(100, 20);
			Properties.ItemsChanged += (s, e) => FillItems();
			combo.SelectedIndexChanged += (s, e) =>
			{
				if (filling) return;
				UserChanged(combo.SelectedItem);
				SelectedIndexChanged?.Invoke(this, e);
				SelectedValueChanged?.Invoke(this, e);
			};
			combo.TextChanged += (s, e) => { if (!filling) { if (combo.SelectedIndex < 0) UserChanged(combo.Text); OnTextChanged(e); } };
			combo.KeyPress += (s, e) => { if (Properties.TextEditStyle != TextEditStyles.Standard || Properties.ReadOnly) e.Handled = true; };
			combo.MouseClick += (s, e) => { if (Properties.TextEditStyle != TextEditStyles.Standard && !Properties.ReadOnly) combo.DroppedDown = true; };
			combo.DropDown += (s, e) => { if (Properties.ReadOnly) BeginInvoke(new Action(() => combo.DroppedDown = false)); };
		}

		protected override RepositoryItem CreateProperties() => new RepositoryItemComboBox();
		public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

		void FillItems()
		{
			var text = combo.Text;
			filling = true;
			try
			{
				combo.BeginUpdate();
				combo.Items.Clear();
				foreach (var i in Properties.Items) combo.Items.Add(i);
				combo.EndUpdate();
				var idx = EditValue == null ? -1 : combo.Items.IndexOf(EditValue);
				combo.SelectedIndex = idx;
				if (idx < 0) combo.Text = text;
			}
			finally { filling = false; }
		}

		protected override void ShowValue(object value)
		{
			var idx = value == null ? -1 : combo.Items.IndexOf(value);
			if (idx < 0 && value != null) idx = combo.FindStringExact(value.ToString());
			filling = true;
			try
			{
				combo.SelectedIndex = idx;
				if (idx < 0) combo.Text = value?.ToString() ?? "";
			}
			finally { filling = false; }
			SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			OnTextChanged(EventArgs.Empty);
		}

		public override string Text { get => combo.Text; set => EditValue = value; }
		public int SelectedIndex
		{
			get => combo.SelectedIndex;
			set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
		}
		public object SelectedItem { get => combo.SelectedItem; set => EditValue = value; }

		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
			combo.Sorted = Properties.Sorted;
		}
	}

	public class LookUpEdit : BaseEdit
	{
		/// <summary>
		/// This lookup is a plain drop-down list of display texts, while DevExpress opens a popup
		/// showing the data source's columns.
		/// </summary>
		readonly ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		bool binding;
		public LookUpEdit()
		{
			Host(combo);
			Size = new Size(100, 20);
			combo.SelectedIndexChanged += (s, e) => { if (!binding) { UserChanged(CurrentValue()); OnTextChanged(e); } };
		}
		protected override RepositoryItem CreateProperties() => new RepositoryItemLookUpEdit();
		public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
		public override string Text { get => combo.Text; set { var i = combo.FindStringExact(value); if (i >= 0) combo.SelectedIndex = i; } }

		object CurrentValue() => combo.SelectedIndex < 0 ? null : Properties.ValueMember.Length > 0 ? combo.SelectedValue : combo.SelectedItem;

		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			var p = Properties;
			if (combo.DataSource == p.DataSource && combo.DisplayMember == p.DisplayMember && combo.ValueMember == p.ValueMember) return;
			binding = true;
			try
			{
				combo.DataSource = null;
				combo.DisplayMember = p.DisplayMember;
				combo.ValueMember = p.ValueMember;
				combo.DataSource = p.DataSource;
				ShowValue(EditValue);
			}
			finally { binding = false; }
		}

		protected override void ShowValue(object value)
		{
			binding = true;
			try
			{
				if (value == null) combo.SelectedIndex = -1;
				else if (Properties.ValueMember.Length > 0 && combo.DataSource != null) combo.SelectedValue = value;
				else combo.SelectedItem = value;
			}
			catch (Exception) { combo.SelectedIndex = -1; }
			finally { binding = false; }
		}
	}

	public class CheckEdit : BaseEdit
	{
		readonly CheckBox box = new CheckBox();
		bool setting;
		public event EventHandler CheckedChanged;
		public event EventHandler CheckStateChanged;

		public CheckEdit()
		{
			Host(box);
			Size = new Size(75, 19);
			box.CheckedChanged += (s, e) => { UserChanged(box.Checked, !setting); CheckedChanged?.Invoke(this, e); };
			box.CheckStateChanged += (s, e) => CheckStateChanged?.Invoke(this, e);
			base.EditValue = false;
		}
		protected override RepositoryItem CreateProperties() => new RepositoryItemCheckEdit();
		public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
		public override string Text { get => Properties.Caption; set => Properties.Caption = value; }
		// Through CheckState: Mono's CheckBox.Checked setter raises CheckedChanged only.
		public bool Checked { get => box.Checked; set => Set(() => box.CheckState = value ? CheckState.Checked : CheckState.Unchecked); }
		public CheckState CheckState { get => box.CheckState; set => Set(() => box.CheckState = value); }
		public override object EditValue { get => box.Checked; set => Checked = value is bool b ? b : value != null && value != DBNull.Value && Convert.ToBoolean(value); }
		void Set(Action a) { setting = true; try { a(); } finally { setting = false; } }

		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			box.Text = Properties.Caption;
			box.AutoCheck = !Properties.ReadOnly;
			box.UseMnemonic = false;
		}
	}

	public class PictureEdit : BaseEdit
	{
		readonly PictureBox picture = new PictureBox();
		public PictureEdit() { Host(picture); picture.SizeMode = PictureBoxSizeMode.Normal; }
		protected override RepositoryItem CreateProperties() => new RepositoryItemPictureEdit();
		public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
		public Image Image { get => picture.Image; set => EditValue = value; }
		public PictureSizeMode SizeMode { get => Properties.SizeMode; set => Properties.SizeMode = value; }

		protected override void ShowValue(object value)
		{
			if (value is byte[] bytes && bytes.Length > 0)
				using (var ms = new MemoryStream(bytes)) picture.Image = new Bitmap(Image.FromStream(ms));
			else
				picture.Image = value as Image;
		}

		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			var m = Properties.SizeMode;
			picture.SizeMode = m == PictureSizeMode.Zoom || m == PictureSizeMode.Squeeze ? PictureBoxSizeMode.Zoom
				: m == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.StretchImage;
			if (m == PictureSizeMode.Squeeze && picture.Image != null && picture.Image.Width <= Width && picture.Image.Height <= Height)
				picture.SizeMode = PictureBoxSizeMode.CenterImage;
		}

		protected override void ApplyBorder(BorderStyles style) => picture.BorderStyle = style == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
	}

	public class ProgressBarControl : BaseEdit
	{
		readonly ProgressBar bar = new ProgressBar();
		public ProgressBarControl() { Host(bar); base.EditValue = 0; }
		protected override RepositoryItem CreateProperties() => new RepositoryItemProgressBar();
		public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
		/// <summary>
		/// ShowProgressInTaskBar is ignored here; DevExpress mirrors the progress on the taskbar
		/// button when it is true.
		/// </summary>
		public bool ShowProgressInTaskBar { get; set; }
		public int Position { get => bar.Value; set => EditValue = value; }
		public override object EditValue { get => bar.Value; set => ShowValue(value); }
		public void Increment(int value) => Position = bar.Value + value;

		protected override void ShowValue(object value)
		{
			var v = value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
			bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, v));
		}

		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
			bar.Maximum = Properties.Maximum;
			bar.Step = Properties.Step;
		}
	}

	public class MarqueeProgressBarControl : BaseEdit
	{
		readonly ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee };
		public MarqueeProgressBarControl() { Host(bar); }
		protected override RepositoryItem CreateProperties() => new RepositoryItemMarqueeProgressBar();
		public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;
		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			bar.Style = Properties.Stopped ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
			bar.MarqueeAnimationSpeed = Properties.MarqueeAnimationSpeed;
		}
	}

	// Radio buttons laid out evenly, one per Properties.Items entry; EditValue is the picked item's Value.
	public class RadioGroup : BaseEdit
	{
		readonly Panel panel = new Panel();
		int selectedIndex = -1;
		bool building, byIndex;
		public event EventHandler SelectedIndexChanged;
		public RadioGroup() { Host(panel); }
		protected override RepositoryItem CreateProperties() => new RepositoryItemRadioGroup();
		public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;

		// Kept apart from EditValue: items may share a Value (often null), the index still tells them apart.
		public int SelectedIndex
		{
			get => selectedIndex;
			set
			{
				if (value < -1 || value >= Properties.Items.Count) value = -1;
				if (selectedIndex == value) return;
				byIndex = true;
				try { base.EditValue = value < 0 ? null : Properties.Items[value].Value; } finally { byIndex = false; }
				Pick(value);
			}
		}

		public override object EditValue { get => base.EditValue; set => base.EditValue = value; }

		protected override void ShowValue(object value) { if (!byIndex) Pick(Properties.Items.IndexOfValue(value)); }

		void Pick(int index)
		{
			selectedIndex = index;
			building = true;
			for (int i = 0; i < panel.Controls.Count; i++) ((RadioButton)panel.Controls[i]).Checked = i == index;
			building = false;
			SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			building = true;
			panel.SuspendLayout();
			panel.Controls.Clear();
			var n = Properties.Items.Count;
			var vertical = Properties.Columns == 1 || Properties.Columns == 0 && Height >= n * 20;
			for (int i = 0; i < n; i++)
			{
				var item = Properties.Items[i];
				var rb = new RadioButton { Text = item.Description, Enabled = item.Enabled, AutoCheck = !Properties.ReadOnly, Checked = i == selectedIndex, Tag = i };
				if (vertical) rb.SetBounds(4, i * Math.Max(20, Height / Math.Max(1, n)), Math.Max(10, Width - 8), 20);
				else rb.SetBounds(4 + i * (Width / Math.Max(1, n)), Math.Max(0, (Height - 20) / 2), Math.Max(10, Width / Math.Max(1, n) - 4), 20);
				rb.CheckedChanged += (s, e) =>
				{
					var r = (RadioButton)s;
					if (building || !r.Checked) return;
					var idx = (int)r.Tag;
					if (UserChanged(Properties.Items[idx].Value)) { selectedIndex = idx; SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
				};
				rb.MouseWheel += (s, e) => ForwardWheel(e);
				panel.Controls.Add(rb);
			}
			panel.ResumeLayout();
			building = false;
		}

		protected override void OnResize(EventArgs e) { base.OnResize(e); if (Properties.Items.Count > 0) ApplyProperties(); }
	}

	public class ColorPickEdit : BaseEdit
	{
		readonly Button button = new Button { FlatStyle = FlatStyle.Flat };
		public ColorPickEdit()
		{
			Host(button);
			Size = new Size(100, 20);
			// A click opens the standard ColorDialog, whereas DevExpress drops down its own colour
			// palette below the editor.
			button.Click += (s, e) =>
			{
				using (var dlg = new ColorDialog { Color = Color })
					if (dlg.ShowDialog(FindForm()) == DialogResult.OK) { if (UserChanged(dlg.Color)) ShowValue(dlg.Color); }
			};
			base.EditValue = Color.Empty;
		}
		protected override RepositoryItem CreateProperties() => new RepositoryItemColorPickEdit();
		public new RepositoryItemColorPickEdit Properties => (RepositoryItemColorPickEdit)base.Properties;
		public Color Color { get => EditValue is Color c ? c : Color.Empty; set => EditValue = value; }
		protected override void ShowValue(object value)
		{
			var c = value is Color col ? col : Color.Empty;
			button.BackColor = c.IsEmpty ? SystemColors.Control : c;
			button.Text = c.IsEmpty ? "" : c.IsNamedColor ? c.Name : "#" + (c.ToArgb() & 0xFFFFFF).ToString("X6");
		}
	}

	public class GroupControl : GroupBox, ISupportInitialize
	{
		string caption = "";
		bool showCaption = true;
		public GroupControl()
		{
			Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
			// AppearanceCaption only triggers a repaint here; its font and colours are not applied
			// to the caption, unlike DevExpress.
			AppearanceCaption.Changed += (s, e) => Invalidate();
		}
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// BorderStyle is stored but not applied, so the GroupBox frame looks the same at any
		/// setting, unlike DevExpress, which can hide or restyle the border.
		/// </summary>
		public BorderStyles BorderStyle { get; set; }
		public override string Text { get => caption; set { caption = value ?? ""; base.Text = showCaption ? caption : ""; } }
		public bool ShowCaption { get => showCaption; set { showCaption = value; base.Text = value ? caption : ""; } }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class PanelControl : Panel, ISupportInitialize
	{
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// BorderStyle is kept but not applied, so this panel shows no border at any setting, while
		/// DevExpress draws one unless NoBorder is chosen.
		/// </summary>
		public BorderStyles BorderStyle { get; set; }
		public void BeginInit() { }
		public void EndInit() { }
	}
}
