// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. Bar items and the ribbon: a strip of page tabs, each page a row of groups with item buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
	public enum CheckBoxVisibility { None, BeforeText, AfterText }

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
		public BarItem Item { get; }
		public BarItemLink Link { get; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class BarItemLink
	{
		internal BarItemLink(BarItem item) { Item = item; }
		public BarItem Item { get; }
	}

	public class BarItemLinkCollection : List<BarItemLink>
	{
		internal event EventHandler Changed;
		public BarItemLink Add(BarItem item) { var l = new BarItemLink(item); base.Add(l); Changed?.Invoke(this, EventArgs.Empty); return l; }
	}

	// A command shown by the ribbon; the ribbon builds one WinForms control per link and updates it on Changed.
	public class BarItem : Component
	{
		string caption = "";
		bool enabled = true;
		Image glyph, largeGlyph;
		BarItemVisibility visibility;
		SuperToolTip superTip;
		internal event EventHandler Changed;
		public event ItemClickEventHandler ItemClick;

		protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
		public string Name { get; set; } = "";
		public int Id { get; set; }
		public Guid CategoryGuid { get; set; }
		public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
		public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
		public Image Glyph { get => glyph; set { glyph = value; OnChanged(); } }
		public Image LargeGlyph { get => largeGlyph; set { largeGlyph = value; OnChanged(); } }
		public Image GlyphDisabled { get; set; }
		public BarItemVisibility Visibility { get => visibility; set { visibility = value; OnChanged(); } }
		public SuperToolTip SuperTip { get => superTip; set { superTip = value; OnChanged(); } }
		/// <summary>
		/// RibbonStyle is stored but ignored: the ribbon here draws every plain item as a large
		/// button at least 72 pixels wide, while DevExpress lays items out large or small by these
		/// flags.
		/// </summary>
		public RibbonItemStyles RibbonStyle { get; set; } = RibbonItemStyles.All;
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public bool Visible => visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime;

		protected internal virtual void OnClick(BarItemLink link) { if (enabled) ItemClick?.Invoke(this, new ItemClickEventArgs(this, link)); }
	}

	public class BarButtonItem : BarItem
	{
	}


	public class BarCheckItem : BarItem
	{
		bool isChecked;
		public event ItemClickEventHandler CheckedChanged;
		/// <summary>
		/// CheckBoxVisibility is ignored, and a check item always appears as a CheckBox here,
		/// whereas DevExpress draws it as a toggle button unless a check box is asked for.
		/// </summary>
		public CheckBoxVisibility CheckBoxVisibility { get; set; }
		public bool Checked
		{
			get => isChecked;
			set { if (isChecked == value) return; isChecked = value; OnChanged(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); }
		}
		protected internal override void OnClick(BarItemLink link) { if (!Enabled) return; Checked = !Checked; base.OnClick(link); }
	}

	public class BarStaticItem : BarItem
	{
		/// <summary>
		/// TextAlignment and AutoSize are ignored; a static item is always an auto-sized Label
		/// here.
		/// </summary>
		public StringAlignment TextAlignment { get; set; }
		public bool AutoSize { get; set; } = true;
	}

	public class BarEditItem : BarItem
	{
		object editValue;
		RepositoryItem edit;
		public event EventHandler EditValueChanged;
		public RepositoryItem Edit { get => edit; set { edit = value; OnChanged(); } }
		public int EditWidth { get; set; } = 100;
		public object EditValue
		{
			get => editValue;
			set { if (Equals(editValue, value)) return; editValue = value; OnChanged(); EditValueChanged?.Invoke(this, EventArgs.Empty); }
		}
	}

	/// <summary>
	/// This popup menu only keeps its settings and never opens, unlike DevExpress, whose popup menu
	/// lists item links and shows them on ShowPopup.
	/// </summary>
	public class PopupMenu : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		public PopupMenu() { }
		public PopupMenu(IContainer container) { container?.Add(this); }
		public string Name { get; set; } = "";
		public RibbonControl Ribbon { get; set; }
		public int MinWidth { get; set; }
	}
}

namespace DevExpress.XtraBars.Ribbon
{
	public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, TabletOffice, OfficeUniversal, Office2019 }

	[Flags]
	public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

	public class RibbonForm : DevExpress.XtraEditors.XtraForm
	{
		public RibbonControl Ribbon { get; set; }
		public DefaultBoolean AllowFormGlass { get; set; }
	}


	public class ApplicationMenu : PopupMenu
	{
		public ApplicationMenu() { }
		public ApplicationMenu(IContainer container) : base(container) { }
	}

	/// <summary>
	/// Page categories are kept in PageCategories but never drawn by the ribbon here, unlike
	/// DevExpress, which shows category headers over their pages.
	/// </summary>
	public class RibbonPageCategory : Component
	{
		public string Name { get; set; } = "";
		public string Text { get; set; } = "";
	}

	public class RibbonPageGroup : Component
	{
		string text = "";
		bool visible = true, enabled = true;
		internal event EventHandler Changed;
		public RibbonPageGroup() { ItemLinks.Changed += (s, e) => Changed?.Invoke(this, e); }
		public RibbonPageGroup(string text) : this() { this.text = text; }
		public string Name { get; set; } = "";
		public string Text { get => text; set { text = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); } }
		public bool Visible { get => visible; set { visible = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public bool Enabled { get => enabled; set { enabled = value; Changed?.Invoke(this, EventArgs.Empty); } }
		/// <summary>
		/// ShowCaptionButton is stored but no caption button is drawn, while DevExpress shows one
		/// in the group caption when it is true.
		/// </summary>
		public bool ShowCaptionButton { get; set; } = true;
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
	}

	public class RibbonPageGroupCollection : List<RibbonPageGroup>
	{
		internal event EventHandler Changed;
		public new void Add(RibbonPageGroup g) { base.Add(g); Changed?.Invoke(this, EventArgs.Empty); }
		public new void AddRange(IEnumerable<RibbonPageGroup> groups) { base.AddRange(groups); Changed?.Invoke(this, EventArgs.Empty); }
		public new void Remove(RibbonPageGroup g) { base.Remove(g); Changed?.Invoke(this, EventArgs.Empty); }
	}

	public class RibbonPage : Component
	{
		string text = "";
		bool visible = true;
		internal event EventHandler Changed;
		public RibbonPage() { Groups.Changed += (s, e) => Changed?.Invoke(this, e); }
		public RibbonPage(string text) : this() { this.text = text; }
		public string Name { get; set; } = "";
		public string Text { get => text; set { text = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); } }
		public bool Visible { get => visible; set { if (visible == value) return; visible = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
	}

	public class RibbonPageCollection : List<RibbonPage>
	{
		internal event EventHandler Changed;
		public new void Add(RibbonPage p) { base.Add(p); Changed?.Invoke(this, EventArgs.Empty); }
		public new void AddRange(IEnumerable<RibbonPage> pages) { base.AddRange(pages); Changed?.Invoke(this, EventArgs.Empty); }
		public RibbonPage this[string text] => this.FirstOrDefault(p => p.Text == text);
	}

	public class RibbonPageCategoryCollection : List<RibbonPageCategory> { }
	public class RibbonBarItems : List<BarItem> { }
	public class RepositoryItemCollection : List<RepositoryItem> { }

	/// <summary>
	/// No quick access toolbar is shown here, so ShowCustomizeItem changes nothing.
	/// </summary>
	public class RibbonQuickAccessToolbar
	{
		public bool ShowCustomizeItem { get; set; } = true;
	}

	// The ribbon: a TabControl whose tabs are the visible pages; each tab shows the visible groups side by side,
	// each group a column of item controls with the group caption underneath.
	public class RibbonControl : Control, ISupportInitialize
	{
		/// <summary>
		/// The ribbon here is a TabControl of plain WinForms controls;
		/// ApplicationButtonDropDownControl, ShowApplicationButton, RibbonStyle and
		/// ExpandCollapseItem are kept but nothing shows them, unlike DevExpress, which draws an
		/// application button and can collapse the ribbon.
		/// </summary>
		readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
		readonly ToolTip toolTip = new ToolTip();
		readonly Dictionary<BarItem, List<Control>> views = new Dictionary<BarItem, List<Control>>();
		readonly Dictionary<RibbonPage, TabPage> tabPages = new Dictionary<RibbonPage, TabPage>();
		bool dirty = true, building, initializing;
		RibbonPage selectedPage;
		public event EventHandler SelectedPageChanged;

		public RibbonControl()
		{
			Dock = DockStyle.Top;
			Height = 140;
			Controls.Add(tabs);
			ExpandCollapseItem = new BarButtonItem { Name = "ExpandCollapseItem" };
			Pages.Changed += (s, e) => Rebuild();
			tabs.SelectedIndexChanged += (s, e) =>
			{
				if (building) return;
				var page = tabs.SelectedTab?.Tag as RibbonPage;
				if (page == selectedPage) return;
				selectedPage = page;
				SelectedPageChanged?.Invoke(this, EventArgs.Empty);
			};
			tabs.Click += (s, e) => OnClick(e);
			tabs.MouseClick += (s, e) => OnMouseClick(e);
			tabs.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
		}

		public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
		public RibbonPageCategoryCollection PageCategories { get; } = new RibbonPageCategoryCollection();
		public RibbonBarItems Items { get; } = new RibbonBarItems();
		public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
		public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
		public BarItem ExpandCollapseItem { get; }
		public object ApplicationButtonDropDownControl { get; set; }
		public int MaxItemId { get; set; }
		public RibbonControlStyle RibbonStyle { get; set; }
		public DefaultBoolean ShowApplicationButton { get; set; }
		public bool ShowToolbarCustomizeItem { get; set; } = true;

		public RibbonPage SelectedPage
		{
			get => selectedPage;
			set
			{
				if (selectedPage == value) return;
				selectedPage = value;
				EnsureBuilt();
				if (value != null && tabPages.TryGetValue(value, out var tp) && tabs.TabPages.Contains(tp)) { building = true; tabs.SelectedTab = tp; building = false; }
				SelectedPageChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void BeginInit() => initializing = true;
		public void EndInit()
		{
			initializing = false;
			foreach (var p in Pages) { p.Changed -= PageChanged; p.Changed += PageChanged; foreach (var g in p.Groups) { g.Changed -= PageChanged; g.Changed += PageChanged; } }
			foreach (var i in Items) { i.Changed -= ItemChanged; i.Changed += ItemChanged; }
			Rebuild();
		}

		void PageChanged(object sender, EventArgs e)
		{
			if (sender is RibbonPage p) foreach (var g in p.Groups) { g.Changed -= PageChanged; g.Changed += PageChanged; }
			Rebuild();
		}

		void ItemChanged(object sender, EventArgs e)
		{
			if (sender is BarItem item && views.TryGetValue(item, out var list)) foreach (var c in list) UpdateView(item, c);
		}

		void Rebuild() { dirty = true; if (!initializing && IsHandleCreated) BeginInvoke(new Action(EnsureBuilt)); }
		protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); EnsureBuilt(); }

		void EnsureBuilt()
		{
			if (!dirty || initializing) return;
			dirty = false;
			building = true;
			tabs.SuspendLayout();
			tabs.TabPages.Clear();
			views.Clear();
			foreach (var page in Pages)
			{
				page.Changed -= PageChanged; page.Changed += PageChanged;
				if (!tabPages.TryGetValue(page, out var tp)) tabPages[page] = tp = new TabPage { Tag = page, BackColor = SystemColors.Window };
				tp.Text = page.Text;
				foreach (Control c in tp.Controls.Cast<Control>().ToList()) c.Dispose();
				tp.Controls.Clear();
				var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
				foreach (var group in page.Groups.Where(g => g.Visible)) flow.Controls.Add(BuildGroup(group));
				tp.Controls.Add(flow);
				if (page.Visible) tabs.TabPages.Add(tp);
			}
			if (selectedPage != null && selectedPage.Visible && tabPages.TryGetValue(selectedPage, out var sel)) tabs.SelectedTab = sel;
			tabs.ResumeLayout();
			building = false;
			var now = tabs.SelectedTab?.Tag as RibbonPage;
			if (now != selectedPage) { selectedPage = now; SelectedPageChanged?.Invoke(this, EventArgs.Empty); }
		}

		Control BuildGroup(RibbonPageGroup group)
		{
			group.Changed -= PageChanged; group.Changed += PageChanged;
			var box = new Panel { Height = 92, Enabled = group.Enabled, Margin = new Padding(2, 0, 6, 0) };
			var items = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, WrapContents = false, AutoSize = true, Location = new Point(0, 0), Height = 72 };
			foreach (var link in group.ItemLinks)
			{
				var c = BuildItem(link);
				if (!views.TryGetValue(link.Item, out var list)) views[link.Item] = list = new List<Control>();
				list.Add(c);
				link.Item.Changed -= ItemChanged; link.Item.Changed += ItemChanged;
				UpdateView(link.Item, c);
				items.Controls.Add(c);
			}
			box.Controls.Add(items);
			var caption = new Label { Text = group.Text, AutoSize = false, Height = 16, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
			box.Width = Math.Max(items.PreferredSize.Width, TextRenderer.MeasureText(group.Text, caption.Font).Width + 8);
			caption.SetBounds(0, 74, box.Width, 16);
			box.Controls.Add(caption);
			box.Paint += (s, e) => e.Graphics.DrawLine(SystemPens.ControlLight, box.Width - 1, 4, box.Width - 1, 88);
			return box;
		}

		Control BuildItem(BarItemLink link)
		{
			var item = link.Item;
			switch (item)
			{
				case BarCheckItem ci:
					var cb = new CheckBox { AutoSize = true, Margin = new Padding(3, 20, 3, 3) };
					cb.Click += (s, e) => ci.OnClick(link);
					cb.AutoCheck = false;
					return cb;
				case BarStaticItem _:
					return new Label { AutoSize = true, Margin = new Padding(3, 24, 3, 3) };
				case BarEditItem ei:
					var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Margin = new Padding(3, 10, 3, 3) };
					panel.Controls.Add(new Label { AutoSize = true });
					Control editor;
					// Only a combo box repository item gets a ComboBox; any other repository item
					// becomes a TextBox here, unlike DevExpress, which shows the editor that item
					// describes.
					if (ei.Edit is RepositoryItemComboBox rc)
					{
						var combo = new ComboBox { Width = ei.EditWidth };
						foreach (var o in rc.Items) combo.Items.Add(o);
						combo.SelectedIndexChanged += (s, e) => ei.EditValue = combo.SelectedItem;
						editor = combo;
					}
					else
					{
						var tb = new TextBox { Width = ei.EditWidth };
						tb.TextChanged += (s, e) => ei.EditValue = tb.Text;
						editor = tb;
					}
					panel.Controls.Add(editor);
					return panel;
				default:
					var b = new Button { Size = new Size(72, 66), TextImageRelation = TextImageRelation.ImageAboveText, FlatStyle = FlatStyle.Flat, Margin = new Padding(1) };
					b.FlatAppearance.BorderSize = 0;
					b.Click += (s, e) => item.OnClick(link);
					return b;
			}
		}

		void UpdateView(BarItem item, Control c)
		{
			c.Visible = item.Visible;
			c.Enabled = item.Enabled;
			toolTip.SetToolTip(c, item.SuperTip?.ToString() ?? "");
			switch (item)
			{
				case BarCheckItem ci:
					var cb = (CheckBox)c;
					cb.Text = ci.Caption;
					cb.Checked = ci.Checked;
					break;
				case BarStaticItem si:
					c.Text = si.Caption;
					break;
				case BarEditItem ei:
					var panel = (FlowLayoutPanel)c;
					panel.Controls[0].Text = ei.Caption;
					var editor = panel.Controls[1];
					var text = ei.EditValue?.ToString() ?? "";
					if (editor.Text != text) editor.Text = text;
					break;
				default:
					var b = (Button)c;
					b.Text = item.Caption;
					var img = item.LargeGlyph ?? item.Glyph;
					b.Image = img == null ? null : img.Width > 32 || img.Height > 32 ? new Bitmap(img, new Size(32, 32)) : img;
					var w = Math.Max(72, TextRenderer.MeasureText(item.Caption, b.Font).Width + 10);
					if (b.Width != w) b.Width = w;
					break;
			}
		}
	}
}
