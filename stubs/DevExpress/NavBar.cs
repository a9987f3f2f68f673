// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. The navigation bar: a scrolling panel listing each group's caption and its item links.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
	public class NavBarLinkEventArgs : EventArgs
	{
		public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
		public NavBarItemLink Link { get; }
	}

	public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

	public class NavElement : Component
	{
		string caption = "";
		internal event EventHandler Changed;
		public NavElement() { Appearance.Changed += (s, e) => OnChanged(); }
		protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
		public string Name { get; set; } = "";
		public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
		public object Tag { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public class NavBarItem : NavElement
	{
		bool visible = true, enabled = true;
		public event NavBarLinkEventHandler LinkClicked;
		public NavBarItem() { }
		public NavBarItem(string caption) { Caption = caption; }
		/// <summary>
		/// CanDrag is stored, but this stub has no drag-and-drop of links at all.
		/// </summary>
		public bool CanDrag { get; set; } = true;
		public bool Visible { get => visible; set { visible = value; OnChanged(); } }
		public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
		internal void RaiseLinkClicked(NavBarItemLink link) => LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
	}

	public class NavBarItemLink
	{
		internal NavBarItemLink(NavBarItem item, NavBarGroup group) { Item = item; Group = group; }
		public NavBarItem Item { get; }
		public NavBarGroup Group { get; }
		public string Caption => Item.Caption;
	}

	public class NavLinkCollection : List<NavBarItemLink>
	{
		readonly NavBarGroup group;
		internal NavLinkCollection(NavBarGroup group) { this.group = group; }
		public NavBarItemLink Add(NavBarItem item) { var l = new NavBarItemLink(item, group); base.Add(l); group.Touch(); return l; }
		public void Remove(NavBarItem item) { RemoveAll(l => l.Item == item); group.Touch(); }
	}

	public class NavBarGroup : NavElement
	{
		bool expanded = true, visible = true;
		public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
		public NavBarGroup(string caption) : this() { Caption = caption; }
		public NavLinkCollection ItemLinks { get; }
		public bool Expanded { get => expanded; set { expanded = value; OnChanged(); } }
		public bool Visible { get => visible; set { visible = value; OnChanged(); } }
		internal void Touch() => OnChanged();
	}

	public class NavElementCollection<T> : List<T> where T : NavElement
	{
		internal event EventHandler Changed;
		public T this[string name] => this.FirstOrDefault(e => e.Name == name);
		public new void Add(T e) { base.Add(e); Changed?.Invoke(this, EventArgs.Empty); }
		public void AddRange(T[] items) { base.AddRange(items); Changed?.Invoke(this, EventArgs.Empty); }
		public new void Remove(T e) { base.Remove(e); Changed?.Invoke(this, EventArgs.Empty); }
		public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
	}

	public class NavGroupCollection : NavElementCollection<NavBarGroup> { }

	public class NavItemCollection : NavElementCollection<NavBarItem>
	{
		public NavBarItem Add() { var i = new NavBarItem(); Add(i); return i; }
	}

	public class OptionsNavPane
	{
		/// <summary>
		/// ExpandedWidth is only stored in this stub and nothing reads it, so the bar's width never
		/// follows it, unlike DevExpress, where it sets the width of the expanded navigation pane.
		/// </summary>
		public int ExpandedWidth { get; set; }
	}


	// Lists each visible group as a caption row (click toggles Expanded) followed by its links when expanded.
	public class NavBarControl : Panel, ISupportInitialize
	{
		int updateCount;
		bool dirty, pending;
		NavBarGroup activeGroup;

		public NavBarControl()
		{
			AutoScroll = true;
			BackColor = SystemColors.Window;
			Groups.Changed += (s, e) => { foreach (var g in Groups) { g.Changed -= ElementChanged; g.Changed += ElementChanged; } Refill(); };
			Items.Changed += (s, e) => { foreach (var i in Items) { i.Changed -= ElementChanged; i.Changed += ElementChanged; } Refill(); };
		}

		public NavGroupCollection Groups { get; } = new NavGroupCollection();
		public NavItemCollection Items { get; } = new NavItemCollection();
		public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		/// <summary>
		/// Setting ActiveGroup here only stores the group: nothing is raised, expanded or redrawn,
		/// whereas DevExpress switches the group shown in the navigation pane view.
		/// </summary>
		public NavBarGroup ActiveGroup { get => activeGroup; set => activeGroup = value; }

		void ElementChanged(object sender, EventArgs e) => Refill();
		public void BeginUpdate() => updateCount++;
		public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; if (dirty) Refill(); } }
		public void BeginInit() => BeginUpdate();
		public void EndInit() => EndUpdate();

		// Rebuilt after the current event, so a link's own click handler may change the bar.
		void Refill()
		{
			dirty = true;
			if (updateCount > 0 || pending || !IsHandleCreated) return;
			pending = true;
			BeginInvoke(new Action(Rebuild));
		}

		protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }

		void Rebuild()
		{
			pending = false;
			if (updateCount > 0) return;
			dirty = false;
			SuspendLayout();
			foreach (Control c in Controls.Cast<Control>().ToList()) c.Dispose();
			Controls.Clear();
			var rows = new List<Control>();
			foreach (var group in Groups.Where(g => g.Visible))
			{
				var g = group;
				var head = new Label
				{
					Text = (g.Expanded ? "\u25BE " : "\u25B8 ") + g.Caption, Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft,
					Font = new Font(g.Appearance.Font, FontStyle.Bold), BackColor = SystemColors.Control, Cursor = Cursors.Hand, Tag = g
				};
				head.Click += (s, e) => { ActiveGroup = g; g.Expanded = !g.Expanded; };
				rows.Add(head);
				if (!g.Expanded) continue;
				foreach (var link in g.ItemLinks.Where(l => l.Item.Visible))
				{
					var l = link;
					var row = new Panel { Dock = DockStyle.Top, Height = 22 };
					var item = new LinkLabel
					{
						Text = l.Item.Caption, Location = new Point(16, 0), Height = 22, AutoSize = false, Width = Math.Max(40, Width - 20), Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right,
						TextAlign = ContentAlignment.MiddleLeft, Font = l.Item.Appearance.Font, Enabled = l.Item.Enabled, LinkBehavior = LinkBehavior.HoverUnderline, Tag = l
					};
					item.LinkColor = l.Item.Appearance.ForeColor.IsEmpty ? SystemColors.ControlText : l.Item.Appearance.ForeColor;
					item.LinkClicked += (s, e) => { ActiveGroup = g; l.Item.RaiseLinkClicked(l); };
					item.Click += (s, e) => OnClick(e);
					item.MouseClick += (s, e) => OnMouseClick(e);
					row.Controls.Add(item);
					rows.Add(row);
				}
			}
			rows.Reverse();
			Controls.AddRange(rows.ToArray());
			foreach (Control c in Controls) { c.Click += (s, e) => OnClick(e); c.MouseClick += (s, e) => OnMouseClick(e); c.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e); }
			ResumeLayout();
		}
	}
}
