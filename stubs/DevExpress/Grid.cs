// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. The grid: GridControl hosts a DataGridView in virtual mode, GridView maps rows and columns.
// Row handles are indices into the data source list; visible indices follow the sort order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	/// <summary>
	/// GridControl owns the DataGridView and the data source, and GridView turns them into columns
	/// and rows. Setting DataSource, attaching a view or creating the table's handle calls
	/// DataChanged. DataChanged reads the list, subscribing to ListChanged of binding lists, and
	/// then calls LayoutChanged, which sorts the row handles into order, rebuilds the table's
	/// columns when the visible set changes and resets the row count. The DataGridView then pulls
	/// each cell through CellValueNeeded, mapping visible row i to order[i] and table column j to
	/// shown[j]; edits come back through CellValuePushed into the row object along its FieldName
	/// path. Column changes call LayoutChanged and SortInfo changes call DataChanged; LayoutChanged
	/// is held off while a BeginInit or BeginUpdate count is open and is guarded against re-entry.
	/// </summary>
	public class GridControl : Control, ISupportInitialize
	{
		object dataSource;
		BaseView mainView;
		internal readonly DataGridView Table = new DataGridView
		{
			Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false, BackgroundColor = SystemColors.Window,
			AutoGenerateColumns = false, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle
		};

		public GridControl()
		{
			Controls.Add(Table);
			Table.Click += (s, e) => OnClick(e);
			Table.MouseClick += (s, e) => OnMouseClick(e);
			Table.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
			Table.KeyDown += (s, e) => OnKeyDown(e);
			Table.HandleCreated += (s, e) => (mainView as GridView)?.DataChanged();
		}

		public object DataSource
		{
			get => dataSource;
			set { dataSource = value; (mainView as GridView)?.DataChanged(); }
		}

		public string DataMember { get; set; } = "";
		public object MenuManager { get; set; }
		public RepositoryItemList RepositoryItems { get; } = new RepositoryItemList();
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();
		public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();

		public BaseView MainView
		{
			get => mainView;
			set { mainView = value; if (value != null) { value.GridControl = this; if (!ViewCollection.Contains(value)) ViewCollection.Add(value); } }
		}

		public void RefreshDataSource() => (mainView as GridView)?.DataChanged();
		public override void Refresh() { base.Refresh(); Table.Invalidate(); }
		public void BeginInit() { }
		public void EndInit() => (mainView as GridView)?.LayoutChanged();
	}

	public class RepositoryItemList : List<RepositoryItem>
	{
		public new void AddRange(IEnumerable<RepositoryItem> items) => base.AddRange(items);
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowFocus { get; set; } = true;
		public bool AllowIncrementalSearch { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowShowHide { get; set; } = true;
		public bool ReadOnly { get; set; }
		public bool ShowInCustomizationForm { get; set; } = true;
		public bool ShowInExpressionEditor { get; set; } = true;
		public bool TabStop { get; set; } = true;
	}

	public class OptionsColumnFilter
	{
		public bool AllowAutoFilter { get; set; } = true;
		public bool AllowFilter { get; set; } = true;
		public bool ImmediateUpdateAutoFilter { get; set; } = true;
		public bool ShowEmptyDateFilter { get; set; }
	}

	public class GridColumn : Component
	{
		string caption = "", fieldName = "";
		bool visible;
		int visibleIndex = -1, width = 75;
		internal GridView View;

		public string Name { get; set; } = "";
		public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }
		public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(); } }
		public string FieldNameSortGroup { get; set; } = "";
		public string ToolTip { get; set; } = "";
		public bool Visible { get => visible; set { visible = value; if (value && visibleIndex < 0) visibleIndex = View?.Columns.Count(c => c.visibleIndex >= 0) ?? 0; if (!value) visibleIndex = -1; Changed(); } }
		public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; visible = value >= 0; Changed(); } }
		public int Width { get => width; set { width = value; Changed(); } }
		public int MinWidth { get; set; } = 20;
		public int MaxWidth { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
		public object Tag { get; set; }
		void Changed() => View?.LayoutChanged();
	}

	public class GridColumnCollection : List<GridColumn>
	{
		readonly GridView view;
		internal GridColumnCollection(GridView view) { this.view = view; }
		public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
		public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
		public new void Add(GridColumn c) { c.View = view; base.Add(c); view.LayoutChanged(); }
		public new void AddRange(IEnumerable<GridColumn> columns) { foreach (var c in columns) { c.View = view; base.Add(c); } view.LayoutChanged(); }
		public new void Clear() { base.Clear(); view.LayoutChanged(); }
	}

	public class GridColumnSortInfo
	{
		public GridColumnSortInfo() { }
		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
		public GridColumn Column { get; set; }
		public ColumnSortOrder SortOrder { get; set; }
	}

	public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
	{
		internal event EventHandler Changed;
		public new void AddRange(IEnumerable<GridColumnSortInfo> items) { base.AddRange(items); Changed?.Invoke(this, EventArgs.Empty); }
		public new void Add(GridColumnSortInfo item) { base.Add(item); Changed?.Invoke(this, EventArgs.Empty); }
		public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : Component, ISupportInitialize
	{
		GridControl grid;
		public string Name { get; set; } = "";
		public GridControl GridControl { get => grid; set { if (grid == value) return; grid = value; OnGridAttached(); } }
		protected virtual void OnGridAttached() { }
		public virtual void BeginInit() { }
		public virtual void EndInit() { }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public class RowCellCustomDrawEventArgs : EventArgs
	{
		public RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, GridColumn column, int rowHandle, object cellValue, string displayText, AppearanceObject appearance)
		{ Graphics = graphics; Bounds = bounds; Column = column; RowHandle = rowHandle; CellValue = cellValue; DisplayText = displayText; Appearance = appearance; }
		public Graphics Graphics { get; }
		public Rectangle Bounds { get; }
		public GridColumn Column { get; }
		public int RowHandle { get; }
		public object CellValue { get; }
		public string DisplayText { get; set; }
		public AppearanceObject Appearance { get; }
		public bool Handled { get; set; }
	}

	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsView
	{
		public bool ShowGroupPanel { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
		public bool ShowDetailButtons { get; set; } = true;
		public bool ShowGroupExpandCollapseButtons { get; set; } = true;
		public bool ShowColumnHeaders { get; set; } = true;
		public bool ColumnAutoWidth { get; set; } = true;
		public FilterButtonShowMode HeaderFilterButtonShowMode { get; set; }
	}

	public class GridOptionsSelection
	{
		public bool MultiSelect { get; set; }
		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool EnableAppearanceFocusedRow { get; set; } = true;
		public bool UseIndicatorForSelection { get; set; } = true;
	}

	public class GridOptionsCustomization
	{
		public bool AllowGroup { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool AllowFilter { get; set; } = true;
	}

	public class RowCellClickEventArgs : MouseEventArgs
	{
		public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; Column = column; }
		public int RowHandle { get; }
		public GridColumn Column { get; }
		public object CellValue { get; internal set; }
		public bool Handled { get; set; }
	}

	public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

	public class RowStyleEventArgs : EventArgs
	{
		public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
		public int RowHandle { get; }
		public AppearanceObject Appearance { get; }
	}

	public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

	public class CustomRowCellEditEventArgs : EventArgs
	{
		public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
		public int RowHandle { get; }
		public GridColumn Column { get; }
		public RepositoryItem RepositoryItem { get; set; }
		public object CellValue { get; internal set; }
	}

	public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

	public class GridView : BaseView
	{
		public const int InvalidRowHandle = int.MinValue + 1;
		IList rows = new List<object>();
		int[] order = new int[0];
		List<GridColumn> shown = new List<GridColumn>();
		bool wired, layoutPending;
		int lockCount;
		public event RowCellClickEventHandler RowCellClick;
		public event EventHandler DoubleClick;
		public event RowStyleEventHandler RowStyle;
		public event RowCellCustomDrawEventHandler CustomDrawCell;
		public event CustomRowCellEditEventHandler CustomRowCellEdit;
		public event EventHandler CellValueChanged;

		public GridView() { Columns = new GridColumnCollection(this); SortInfo.Changed += (s, e) => DataChanged(); }
		public GridView(GridControl grid) : this() { GridControl = grid; }

		public GridColumnCollection Columns { get; }
		public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
		public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
		// Kept and handed back; the stand-in grid offers no filter editor and shows all rows.
		public string ActiveFilterString { get; set; } = "";
		public int DataRowCount => order.Length;
		/// <summary>
		/// No grouping is done here, since AllowGroup and ShowGroupPanel are only kept, so RowCount
		/// always equals DataRowCount. In DevExpress, RowCount also counts group rows.
		/// </summary>
		public int RowCount => order.Length;
		DataGridView Table => GridControl?.Table;

		protected override void OnGridAttached()
		{
			if (GridControl.MainView == null) GridControl.MainView = this;
			Wire();
			DataChanged();
		}

		public override void BeginInit() => lockCount++;
		public override void EndInit() { if (--lockCount <= 0) { lockCount = 0; LayoutChanged(); } }

		void Wire()
		{
			if (wired || Table == null) return;
			wired = true;
			var t = Table;
			t.CellValueNeeded += (s, e) => { if (e.RowIndex < order.Length && e.ColumnIndex < shown.Count) e.Value = CellValue(order[e.RowIndex], shown[e.ColumnIndex]); };
			t.CellValuePushed += (s, e) => PushValue(order[e.RowIndex], shown[e.ColumnIndex], e.Value);
			t.CellFormatting += CellFormatting;
			t.CellPainting += CellPainting;
			t.CellMouseClick += (s, e) =>
			{
				if (e.RowIndex < 0 || e.RowIndex >= order.Length) return;
				var col = e.ColumnIndex >= 0 && e.ColumnIndex < shown.Count ? shown[e.ColumnIndex] : null;
				if (e.Button == MouseButtons.Right && !t.Rows[e.RowIndex].Selected) { t.ClearSelection(); t.Rows[e.RowIndex].Selected = true; }
				RowCellClick?.Invoke(this, new RowCellClickEventArgs(e, order[e.RowIndex], col) { CellValue = col == null ? null : CellValue(order[e.RowIndex], col) });
			};
			t.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
			t.CellBeginEdit += (s, e) =>
			{
				var col = shown[e.ColumnIndex];
				var args = new CustomRowCellEditEventArgs(order[e.RowIndex], col, col.ColumnEdit);
				CustomRowCellEdit?.Invoke(this, args);
				// The editor that a CustomRowCellEdit handler assigns is used here only to cancel
				// editing, when it is a plain RepositoryItem or is ReadOnly. DevExpress shows and
				// edits the cell with the assigned editor.
				if (args.RepositoryItem != null && args.RepositoryItem.GetType() == typeof(RepositoryItem) || args.RepositoryItem?.ReadOnly == true) e.Cancel = true;
			};
			t.CurrentCellDirtyStateChanged += (s, e) => { if (t.CurrentCell is DataGridViewComboBoxCell || t.CurrentCell is DataGridViewCheckBoxCell) t.CommitEdit(DataGridViewDataErrorContexts.Commit); };
			t.DataError += (s, e) => e.ThrowException = false;
			t.ColumnHeaderMouseClick += (s, e) =>
			{
				if (e.ColumnIndex >= shown.Count || !OptionsCustomization.AllowSort) return;
				var col = shown[e.ColumnIndex];
				var desc = SortInfo.Count == 1 && SortInfo[0].Column == col && SortInfo[0].SortOrder == ColumnSortOrder.Ascending;
				SortInfo.Clear();
				SortInfo.Add(new GridColumnSortInfo(col, desc ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending));
			};
		}

		// Reads the data source again: IList (or IListSource/BindingSource) as is, any other sequence copied into a list.
		internal void DataChanged()
		{
			var src = GridControl?.DataSource;
			if (rows is IBindingList oldBl) oldBl.ListChanged -= ListChanged;
			object list = src == null ? null : ListBindingHelper.GetList(src, GridControl.DataMember);
			rows = list as IList ?? (list is IEnumerable en && !(list is string) ? en.Cast<object>().ToList() : (IList)new List<object>());
			if (rows is IBindingList bl) bl.ListChanged += ListChanged;
			LayoutChanged();
		}

		void ListChanged(object sender, ListChangedEventArgs e) { if (e.ListChangedType != ListChangedType.ItemChanged) LayoutChanged(); else Table?.Invalidate(); }

		PropertyDescriptorCollection ItemProperties() => Utils.ListItems.Properties(rows);

		// Rebuilds the DataGridView's columns and row count; called after every change of columns, sorting or data.
		internal void LayoutChanged()
		{
			var t = Table;
			if (t == null || lockCount > 0) return;
			if (layoutPending) return;
			layoutPending = true;
			try
			{
				Sort();
				// Only columns already in Columns are shown, so an empty Columns gives an empty
				// table here. DevExpress creates columns from the data source's fields when a view
				// has none.
				var wanted = Columns.Where(c => c.Visible && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
				if (!wanted.SequenceEqual(shown) || t.Columns.Count != wanted.Count)
				{
					shown = wanted;
					t.Columns.Clear();
					foreach (var c in shown) t.Columns.Add(MakeColumn(c));
				}
				else
					for (int i = 0; i < shown.Count; i++) { t.Columns[i].HeaderText = Header(shown[i]); t.Columns[i].ReadOnly = !Editable(shown[i]); }
				t.MultiSelect = OptionsSelection.MultiSelect;
				t.RowHeadersVisible = OptionsView.ShowIndicator;
				t.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
				t.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
				if (t.RowCount != order.Length) { t.RowCount = 0; t.RowCount = order.Length; }
				t.Invalidate();
			}
			finally { layoutPending = false; }
		}

		static string Header(GridColumn c) => c.Caption.Length > 0 ? c.Caption : c.FieldName;

		bool Editable(GridColumn c) => c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly && PropertyWritable(c.FieldName);

		bool PropertyWritable(string field)
		{
			if (rows is DataView) return true;
			var props = ItemProperties();
			var parts = field.Split('.');
			for (int i = 0; i < parts.Length; i++)
			{
				var p = props.Find(parts[i], false);
				if (p == null) return false;
				if (i == parts.Length - 1) return !p.IsReadOnly;
				props = TypeDescriptor.GetProperties(p.PropertyType);
			}
			return false;
		}

		DataGridViewColumn MakeColumn(GridColumn c)
		{
			DataGridViewColumn col;
			var type = FieldType(c.FieldName);
			// Only combo box, check and picture editors change the cell type here, and bool or
			// Image fields pick the check or image cell. Any other ColumnEdit, such as a lookup or
			// button edit, gets a plain text box. DevExpress displays and edits the column with
			// its ColumnEdit.
			if (c.ColumnEdit is RepositoryItemComboBox rc)
			{
				var cc = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox, FlatStyle = FlatStyle.Flat };
				foreach (var o in rc.Items) cc.Items.Add(o);
				rc.ItemsChanged += (s, e) => { cc.Items.Clear(); foreach (var o in rc.Items) cc.Items.Add(o); foreach (var o in rows.Cast<object>().Select(r => GetValue(r, c.FieldName)).Where(v => v != null && !cc.Items.Contains(v)).Distinct().ToList()) cc.Items.Add(o); };
				col = cc;
			}
			else if (type == typeof(bool) || c.ColumnEdit is BaseRepositoryItemCheckEdit) col = new DataGridViewCheckBoxColumn();
			else if (type != null && typeof(Image).IsAssignableFrom(type) || c.ColumnEdit is RepositoryItemPictureEdit) col = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
			else col = new DataGridViewTextBoxColumn();
			col.Name = c.Name.Length > 0 ? c.Name : c.FieldName;
			col.HeaderText = Header(c);
			col.SortMode = DataGridViewColumnSortMode.Programmatic;
			col.ReadOnly = !Editable(c);
			col.MinimumWidth = Math.Max(2, c.MinWidth);
			col.Width = c.MaxWidth > 0 ? Math.Min(c.Width, c.MaxWidth) : c.Width;
			if (c.MaxWidth > 0 && c.MaxWidth <= 60) col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			if (c.DisplayFormat.FormatType != FormatType.None && c.DisplayFormat.FormatString.Length > 0 && !c.DisplayFormat.FormatString.Contains("{"))
				col.DefaultCellStyle.Format = c.DisplayFormat.FormatString;
			return col;
		}

		Type FieldType(string field)
		{
			var props = ItemProperties();
			PropertyDescriptor p = null;
			foreach (var part in field.Split('.'))
			{
				p = props.Find(part, false);
				if (p == null) return null;
				props = TypeDescriptor.GetProperties(p.PropertyType);
			}
			return p?.PropertyType;
		}

		void Sort()
		{
			var idx = Enumerable.Range(0, rows.Count);
			IOrderedEnumerable<int> sorted = null;
			foreach (var si in SortInfo.Where(s => s.Column != null && s.SortOrder != ColumnSortOrder.None))
			{
				var field = si.Column.FieldNameSortGroup.Length > 0 ? si.Column.FieldNameSortGroup : si.Column.FieldName;
				Func<int, object> key = i => GetValue(rows[i], field);
				var cmp = Comparer<object>.Create(CompareValues);
				sorted = sorted == null
					? (si.SortOrder == ColumnSortOrder.Descending ? idx.OrderByDescending(key, cmp) : idx.OrderBy(key, cmp))
					: (si.SortOrder == ColumnSortOrder.Descending ? sorted.ThenByDescending(key, cmp) : sorted.ThenBy(key, cmp));
			}
			order = (sorted ?? idx).ToArray();
			if (Table != null)
				for (int i = 0; i < shown.Count && i < Table.Columns.Count; i++)
				{
					var s = SortInfo.FirstOrDefault(x => x.Column == shown[i]);
					Table.Columns[i].HeaderCell.SortGlyphDirection = s == null ? SortOrder.None : s.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.Ascending;
				}
		}

		static int CompareValues(object a, object b)
		{
			if (a == null) return b == null ? 0 : -1;
			if (b == null) return 1;
			if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
		}

		// Follows a FieldName such as "Hersteller.Name" through the row's properties (or DataRowView columns).
		internal static object GetValue(object row, string field)
		{
			object o = row;
			foreach (var part in field.Split('.'))
			{
				if (o == null || o == DBNull.Value) return null;
				if (o is DataRowView drv) { o = drv.Row.Table.Columns.Contains(part) ? drv[part] : null; continue; }
				var p = TypeDescriptor.GetProperties(o).Find(part, false);
				if (p == null) return null;
				o = p.GetValue(o);
			}
			return o == DBNull.Value ? null : o;
		}

		void PushValue(int rowHandle, GridColumn column, object value)
		{
			var parts = column.FieldName.Split('.');
			object o = rows[rowHandle];
			for (int i = 0; i < parts.Length - 1 && o != null; i++) o = GetValue(o, parts[i]);
			if (o == null) return;
			var last = parts[parts.Length - 1];
			if (o is DataRowView drv) { drv[last] = value ?? DBNull.Value; }
			else
			{
				var p = TypeDescriptor.GetProperties(o).Find(last, false);
				if (p == null || p.IsReadOnly) return;
				if (value != null && !p.PropertyType.IsInstanceOfType(value))
				{
					var target = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
					if (value is string s && s.Length == 0 && !target.IsValueType) value = null;
					else value = target.IsEnum ? Enum.Parse(target, value.ToString()) : Convert.ChangeType(value, target);
				}
				p.SetValue(o, value);
			}
			CellValueChanged?.Invoke(this, EventArgs.Empty);
		}

		object CellValue(int rowHandle, GridColumn column) => rowHandle >= 0 && rowHandle < rows.Count ? GetValue(rows[rowHandle], column.FieldName) : null;

		void CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= order.Length) return;
			var handle = order[e.RowIndex];
			var col = shown[e.ColumnIndex];
			var app = new AppearanceObject();
			RowStyle?.Invoke(this, new RowStyleEventArgs(handle, app));
			e.CellStyle.SelectionBackColor = SystemColors.Highlight;
			e.CellStyle.SelectionForeColor = SystemColors.HighlightText;
			if (!app.BackColor.IsEmpty) { e.CellStyle.BackColor = app.BackColor; e.CellStyle.SelectionBackColor = ControlPaint.Dark(app.BackColor, 0.1f); e.CellStyle.SelectionForeColor = SystemColors.ControlText; }
			if (!app.ForeColor.IsEmpty) e.CellStyle.ForeColor = app.ForeColor;
			if (app.HasFont) e.CellStyle.Font = app.Font;
			if (col.DisplayFormat.FormatString.Contains("{") && e.Value != null) { e.Value = string.Format(col.DisplayFormat.FormatString, e.Value); e.FormattingApplied = true; }
		}

		// An editor of the plain RepositoryItem type (from CustomRowCellEdit) shows nothing; CustomDrawCell draws over the default painting.
		void CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= order.Length || e.ColumnIndex < 0 || e.ColumnIndex >= shown.Count) return;
			if (CustomRowCellEdit == null && CustomDrawCell == null) return;
			var handle = order[e.RowIndex];
			var col = shown[e.ColumnIndex];
			var edit = new CustomRowCellEditEventArgs(handle, col, col.ColumnEdit) { CellValue = CellValue(handle, col) };
			CustomRowCellEdit?.Invoke(this, edit);
			var empty = edit.RepositoryItem != null && edit.RepositoryItem.GetType() == typeof(RepositoryItem);
			if (!empty && CustomDrawCell == null) return;
			e.Paint(e.CellBounds, empty ? DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground : DataGridViewPaintParts.All);
			var args = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, col, handle, edit.CellValue, Convert.ToString(e.FormattedValue), new AppearanceObject());
			// Default painting has already run before the handler, and any Handled or DisplayText
			// the handler sets is ignored. In DevExpress, setting Handled to true suppresses the
			// default painting, and a changed DisplayText is the text that gets drawn.
			CustomDrawCell?.Invoke(this, args);
			e.Handled = true;
		}

		public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
		public int GetVisibleRowHandle(int visibleIndex) => visibleIndex >= 0 && visibleIndex < order.Length ? order[visibleIndex] : InvalidRowHandle;
		public int GetVisibleIndex(int rowHandle) => Array.IndexOf(order, rowHandle);
		public object GetRowCellValue(int rowHandle, string fieldName) { var c = Columns[fieldName]; return c != null ? CellValue(rowHandle, c) : rowHandle >= 0 && rowHandle < rows.Count ? GetValue(rows[rowHandle], fieldName) : null; }
		public object GetRowCellValue(int rowHandle, GridColumn column) => CellValue(rowHandle, column);
		public string GetRowCellDisplayText(int rowHandle, string fieldName) { var c = Columns[fieldName]; return c != null ? GetRowCellDisplayText(rowHandle, c) : Convert.ToString(GetRowCellValue(rowHandle, fieldName)); }
		public string GetRowCellDisplayText(int rowHandle, GridColumn column)
		{
			var v = CellValue(rowHandle, column);
			if (v == null) return "";
			if (column.DisplayFormat.FormatType != FormatType.None && column.DisplayFormat.FormatString.Length > 0) return column.DisplayFormat.Format(v);
			return column.ColumnEdit?.GetDisplayText(v) ?? v.ToString();
		}

		public int FocusedRowHandle
		{
			get { var r = Table?.CurrentCell?.RowIndex ?? -1; return r >= 0 && r < order.Length ? order[r] : InvalidRowHandle; }
			set
			{
				var vi = GetVisibleIndex(value);
				if (Table == null || vi < 0 || Table.ColumnCount == 0) return;
				var ci = Math.Max(0, Table.CurrentCell?.ColumnIndex ?? 0);
				Table.CurrentCell = Table.Rows[vi].Cells[ci];
			}
		}


		public int[] GetSelectedRows()
		{
			if (Table == null) return new int[0];
			var sel = Table.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).Where(i => i < order.Length).OrderBy(i => i).Select(i => order[i]).ToArray();
			if (sel.Length == 0 && FocusedRowHandle != InvalidRowHandle) sel = new[] { FocusedRowHandle };
			return sel;
		}

		public void SelectRow(int rowHandle) { var vi = GetVisibleIndex(rowHandle); if (Table != null && vi >= 0) Table.Rows[vi].Selected = true; }
		public void RefreshData() => DataChanged();
		public void BeginUpdate() => lockCount++;
		public void EndUpdate() => EndInit();

		public void BestFitColumns()
		{
			var t = Table;
			if (t == null) return;
			t.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
			for (int i = 0; i < shown.Count && i < t.Columns.Count; i++)
				if (shown[i].MaxWidth > 0 && t.Columns[i].Width > shown[i].MaxWidth) t.Columns[i].Width = shown[i].MaxWidth;
		}
	}
}
