// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. Appearance, look-and-feel, tooltip and small shared types.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }
	public enum FormatType { None, Numeric, DateTime, Custom }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum WordWrap { Default, Wrap, NoWrap }
	public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }

	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; } = "";

		public string Format(object value)
		{
			if (value == null) return "";
			if (FormatString.Length > 0 && value is IFormattable f)
				return FormatString.Contains("{") ? string.Format(FormatString, value) : f.ToString(FormatString, null);
			return value.ToString();
		}
	}

	public class TextOptions
	{
		public WordWrap WordWrap { get; set; }
		public HorzAlignment HAlignment { get; set; }
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	// Looks of a control or item; Changed lets the owner apply the values to the WinForms control.
	public class AppearanceObject
	{
		Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty;
		Font font;
		public event EventHandler Changed;
		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();
		public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
		public Color BackColor2 { get => backColor2; set { backColor2 = value; OnChanged(); } }
		public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
		public Font Font { get => font ?? Control.DefaultFont; set { font = value; Options.UseFont = value != null; OnChanged(); } }
		public bool HasFont => font != null;
		void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

		public void ApplyTo(Control c)
		{
			if (!backColor.IsEmpty) SetBackColor(c, backColor);
			if (!foreColor.IsEmpty) c.ForeColor = foreColor;
			if (font != null) c.Font = font;
		}

		// DevExpress controls take a transparent back colour; a WinForms control that can't show one keeps its own.
		internal static void SetBackColor(Control c, Color color)
		{
			try { c.BackColor = color; }
			catch (ArgumentException) when (color.A < 255) { }
		}
	}

	// Properties of a list's items: from ITypedList, the first item, or the list's item type.
	internal static class ListItems
	{
		public static PropertyDescriptorCollection Properties(System.Collections.IList list)
		{
			if (list is ITypedList typed) return typed.GetItemProperties(null);
			if (list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
			var indexer = list.GetType().GetProperty("Item", new[] { typeof(int) });
			return indexer == null || indexer.PropertyType == typeof(object) ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(indexer.PropertyType);
		}
	}

	public class ToolTipItem
	{
		public string Text { get; set; } = "";
	}

	public class ToolTipTitleItem : ToolTipItem { }

	public class SuperToolTipSetupArgs
	{
		public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
		public ToolTipItem Contents { get; } = new ToolTipItem();
		public ToolTipTitleItem Footer { get; } = new ToolTipTitleItem();
		public bool ShowFooterSeparator { get; set; }
	}

	// Shown as plain text: title, contents and footer on separate lines.
	public class SuperToolTip
	{
		public string Title { get; private set; } = "";
		public string Contents { get; private set; } = "";
		public string Footer { get; private set; } = "";

		public void Setup(SuperToolTipSetupArgs args)
		{
			Title = args.Title.Text ?? "";
			Contents = args.Contents.Text ?? "";
			Footer = args.Footer.Text ?? "";
		}

		public override string ToString()
		{
			var s = Contents;
			if (Title.Length > 0) s = Title + (s.Length > 0 ? Environment.NewLine + s : "");
			if (Footer.Length > 0) s += Environment.NewLine + (s.Length > 0 ? "----" + Environment.NewLine : "") + Footer;
			return s;
		}
	}
}

namespace DevExpress.Utils.Menu { internal class NamespacePlaceholder { } }
namespace DevExpress.Utils.Svg { internal class NamespacePlaceholder { } }
namespace DevExpress.Utils.Internal { internal class NamespacePlaceholder { } }
namespace DevExpress.Utils.Design { internal class NamespacePlaceholder { } }
namespace DevExpress.Images { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraPrinting { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraTab { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraLayout { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraRichEdit { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraRichEdit.Model { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraRichEdit.API.Native { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraEditors.Filtering { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraBars.Helpers { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraBars.Docking { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraBars.Docking2010 { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraBars.Navigation { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraBars.Alerter { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraWizard.ViewInfo { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraGrid.Views.Layout { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraGrid.Menu { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraGrid.Localization { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraGrid.Filter { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraGauges.Win.Gauges.Circular { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraGauges.Core.Presets { internal class NamespacePlaceholder { } }
namespace DevExpress.XtraGauges.Core.Drawing { internal class NamespacePlaceholder { } }

namespace DevExpress.Data
{
	public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Skins
{
	public static class SkinManager
	{
		public static bool FormSkinsEnabled { get; private set; }
		/// <summary>
		/// Only records the call in this stub. In DevExpress, this call makes skinned forms draw
		/// their own title bars and borders.
		/// </summary>
		public static void EnableFormSkins() => FormSkinsEnabled = true;
	}
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

	// Skin settings are kept; WinForms draws its own look.
	public class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
		public string SkinName { get; set; } = "";
		public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
		public bool UseDefaultLookAndFeel { get; set; } = true;
		public void SetSkinStyle(string skinName) { SkinName = skinName; Style = LookAndFeelStyle.Skin; }
	}

	public class DefaultLookAndFeel : Component
	{
		public DefaultLookAndFeel() { }
		public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
		public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
	}
}
