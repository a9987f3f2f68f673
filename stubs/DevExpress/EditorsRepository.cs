// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. Editor enums, items and the Properties (RepositoryItem*) objects of the editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Mask
{
	/// <summary>
	/// Holds the editor enums, buttons, item collections and the RepositoryItem settings objects of
	/// the editors. Settings written through Set, and changes of the nested Appearance, Mask and
	/// radio group Items, end in OnPropertiesChanged. That method raises PropertiesChanged only
	/// while no BeginInit is open; EndInit closes one level and, on reaching zero, raises it once.
	/// ComboBoxItemCollection counts BeginUpdate calls the same way, so AddRange raises Changed
	/// once rather than once per item, and RepositoryItemComboBox passes that on as ItemsChanged,
	/// not PropertiesChanged. Properties declared as plain auto-properties store their value
	/// without raising anything.
	/// </summary>
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	public class MaskProperties
	{
		public event EventHandler Changed;
		MaskType maskType;
		string editMask = "";
		public MaskType MaskType { get => maskType; set { maskType = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public string EditMask { get => editMask; set { editMask = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); } }
		public bool BeepOnError { get; set; }
		public bool ShowPlaceHolders { get; set; } = true;
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Undo, Redo, OK, Delete, Plus, Minus, Separator, Search, Clear, SpinUp, SpinDown, SpinLeft, SpinRight, DropDown }
	public enum CheckStyles { Standard, Radio, UserDefined, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, Default }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
	public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
	public enum FilterButtonShowMode { Default, Button, SmartTag }

	public class EditorButton
	{
		public EditorButton() { }
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; } = "";
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
	}

	public class EditorButtonCollection : List<EditorButton>
	{
	}

	public class ChangingEventArgs : CancelEventArgs
	{
		public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
		public object OldValue { get; }
		public object NewValue { get; set; }
	}

	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

	// Items of a combo box; Changed tells the editor to refill its list (held back between BeginUpdate and EndUpdate).
	public class ComboBoxItemCollection : CollectionBase
	{
		int lockCount;
		public event EventHandler Changed;
		public object this[int index] { get => List[index]; set => List[index] = value; }
		public int Add(object item) => List.Add(item);
		public void AddRange(ICollection items) { BeginUpdate(); foreach (var i in items) List.Add(i); EndUpdate(); }
		public void AddRange(params object[] items) => AddRange((ICollection)items);
		public int IndexOf(object item) => List.IndexOf(item);
		public bool Contains(object item) => List.Contains(item);
		public void Insert(int index, object item) => List.Insert(index, item);
		public void Remove(object item) => List.Remove(item);
		public void BeginUpdate() => lockCount++;
		public void EndUpdate() { if (--lockCount <= 0) { lockCount = 0; Raise(); } }
		void Raise() { if (lockCount == 0) Changed?.Invoke(this, EventArgs.Empty); }
		protected override void OnClearComplete() => Raise();
		protected override void OnInsertComplete(int index, object value) => Raise();
		protected override void OnRemoveComplete(int index, object value) => Raise();
		protected override void OnSetComplete(int index, object oldValue, object newValue) => Raise();
	}

	public class ImageComboBoxItem
	{
		public ImageComboBoxItem() { }
		public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
		public string Description { get; set; } = "";
		public object Value { get; set; }
		public int ImageIndex { get; set; } = -1;
		public override string ToString() => Description;
	}

	public class RadioGroupItem
	{
		public RadioGroupItem() { }
		public RadioGroupItem(object value, string description) { Value = value; Description = description; }
		public object Value { get; set; }
		public string Description { get; set; } = "";
		public bool Enabled { get; set; } = true;
	}

	public class RadioGroupItemCollection : CollectionBase
	{
		public event EventHandler Changed;
		public RadioGroupItem this[int index] => (RadioGroupItem)List[index];
		public int Add(RadioGroupItem item) => List.Add(item);
		internal int IndexOfValue(object value) { for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i; return -1; }
		public void AddRange(RadioGroupItem[] items) { foreach (var i in items) InnerList.Add(i); Changed?.Invoke(this, EventArgs.Empty); }
		protected override void OnClearComplete() => Changed?.Invoke(this, EventArgs.Empty);
		protected override void OnInsertComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
		protected override void OnRemoveComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
	}
}

namespace DevExpress.XtraEditors.Repository
{
	// The Properties object of an editor. Every setter raises PropertiesChanged so the owning editor applies it.
	public class RepositoryItem : Component, ISupportInitialize
	{
		int initCount;
		string name = "";
		public event EventHandler PropertiesChanged;

		public RepositoryItem()
		{
			Appearance.Changed += (s, e) => OnPropertiesChanged();
		}

		protected void Set<T>(ref T field, T value) { field = value; OnPropertiesChanged(); }
		protected internal void OnPropertiesChanged() { if (initCount == 0) PropertiesChanged?.Invoke(this, EventArgs.Empty); }

		public string Name { get => name; set => name = value ?? ""; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
		bool autoHeight = true, readOnly;
		BorderStyles borderStyle;
		public bool AutoHeight { get => autoHeight; set => Set(ref autoHeight, value); }
		public bool ReadOnly { get => readOnly; set => Set(ref readOnly, value); }
		public BorderStyles BorderStyle { get => borderStyle; set => Set(ref borderStyle, value); }
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public FormatInfo EditFormat { get; } = new FormatInfo();
		public string NullText { get; set; } = "";

		public virtual void BeginInit() => initCount++;
		public virtual void EndInit() { if (--initCount <= 0) { initCount = 0; OnPropertiesChanged(); } }
		public virtual string GetDisplayText(object value) => value == null ? "" : DisplayFormat.Format(value);
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		public RepositoryItemTextEdit() { Mask.Changed += (s, e) => OnPropertiesChanged(); }
		string nullValuePrompt = "";
		bool useSystemPasswordChar, nullValuePromptShowForEmptyValue;
		char passwordChar;
		int maxLength;
		public MaskProperties Mask { get; } = new MaskProperties();
		public string NullValuePrompt { get => nullValuePrompt; set => Set(ref nullValuePrompt, value ?? ""); }
		public bool NullValuePromptShowForEmptyValue { get => nullValuePromptShowForEmptyValue; set => Set(ref nullValuePromptShowForEmptyValue, value); }
		public bool UseSystemPasswordChar { get => useSystemPasswordChar; set => Set(ref useSystemPasswordChar, value); }
		public char PasswordChar { get => passwordChar; set => Set(ref passwordChar, value); }
		public int MaxLength { get => maxLength; set => Set(ref maxLength, value); }
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
		System.Windows.Forms.ScrollBars scrollBars = System.Windows.Forms.ScrollBars.Vertical;
		bool wordWrap = true;
		public System.Windows.Forms.ScrollBars ScrollBars { get => scrollBars; set => Set(ref scrollBars, value); }
		public bool WordWrap { get => wordWrap; set => Set(ref wordWrap, value); }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		TextEditStyles textEditStyle;
		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
		public TextEditStyles TextEditStyle { get => textEditStyle; set => Set(ref textEditStyle, value); }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		int dropDownRows = 7;
		bool sorted;
		public RepositoryItemComboBox() { Items.Changed += (s, e) => ItemsChanged?.Invoke(this, EventArgs.Empty); }
		public event EventHandler ItemsChanged;
		public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
		public int DropDownRows { get => dropDownRows; set => Set(ref dropDownRows, value); }
		public bool Sorted { get => sorted; set => Set(ref sorted, value); }
	}

	public class RepositoryItemImageEdit : RepositoryItemButtonEdit
	{
		public PictureSizeMode SizeMode { get; set; }
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		PictureSizeMode sizeMode;
		public PictureSizeMode SizeMode { get => sizeMode; set => Set(ref sizeMode, value); }
	}

	public class BaseRepositoryItemCheckEdit : RepositoryItem
	{
		string caption = "";
		CheckStyles checkStyle;
		public string Caption { get => caption; set => Set(ref caption, value ?? ""); }
		public CheckStyles CheckStyle { get => checkStyle; set => Set(ref checkStyle, value); }
		public Image PictureChecked { get; set; }
		public Image PictureUnchecked { get; set; }
	}

	public class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit
	{
	}

	public class RepositoryItemProgressBar : RepositoryItem
	{
		int maximum = 100, minimum, step = 10;
		public int Maximum { get => maximum; set => Set(ref maximum, value); }
		public int Minimum { get => minimum; set => Set(ref minimum, value); }
		public int Step { get => step; set => Set(ref step, value); }
		public bool PercentView { get; set; } = true;
		public bool ShowTitle { get; set; }
		public Color StartColor { get; set; }
		public Color EndColor { get; set; }
	}

	public class RepositoryItemMarqueeProgressBar : RepositoryItem
	{
		bool stopped;
		public bool Stopped { get => stopped; set => Set(ref stopped, value); }
		public int MarqueeAnimationSpeed { get; set; } = 100;
		public Color StartColor { get; set; }
		public Color EndColor { get; set; }
		public bool ShowTitle { get; set; }
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		public RepositoryItemRadioGroup() { Items.Changed += (s, e) => OnPropertiesChanged(); }
		public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
		public int Columns { get; set; }
	}

	public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
	{
		public LookUpColumnInfo this[string fieldName] => Find(c => c.FieldName == fieldName);
	}

	public class LookUpColumnInfo
	{
		public LookUpColumnInfo() { }
		public LookUpColumnInfo(string fieldName) { FieldName = fieldName; Caption = fieldName; }
		public string FieldName { get; set; } = "";
		public string Caption { get; set; } = "";
		public bool Visible { get; set; } = true;
	}

	public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
	{
		object dataSource;
		string displayMember = "", valueMember = "";
		public object DataSource { get => dataSource; set => Set(ref dataSource, value); }
		public string DisplayMember { get => displayMember; set => Set(ref displayMember, value ?? ""); }
		public string ValueMember { get => valueMember; set => Set(ref valueMember, value ?? ""); }
		public bool ShowHeader { get; set; } = true;
		public bool PopupSizeable { get; set; } = true;
		public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();

		// Fills Columns with the public properties of the data source's items.
		public void PopulateColumns()
		{
			Columns.Clear();
			var list = System.Windows.Forms.ListBindingHelper.GetList(dataSource) as IList;
			if (list == null) return;
			foreach (PropertyDescriptor p in ListItems.Properties(list))
				Columns.Add(new LookUpColumnInfo(p.Name));
		}
	}

	public class RepositoryItemColorPickEdit : RepositoryItemButtonEdit
	{
	}
}
