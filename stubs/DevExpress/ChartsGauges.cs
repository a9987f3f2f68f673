// Stand-in for the DevExpress WinForms library, written for running the configuration program (009) here;
// not the real library. A simple line chart and the digital gauge background layer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
	public enum ViewType { Bar, Line, Point, Pie, Area, Spline }

	public class SeriesPoint
	{
		public SeriesPoint(object argument, params double[] values) { Argument = argument; Values = values; }
		public object Argument { get; }
		public double[] Values { get; }
	}

	public class SeriesViewBase { public Color Color { get; set; } = Color.SteelBlue; }

	public class Series
	{
		public Series(string name, ViewType viewType) { Name = name; ViewType = viewType; }
		public string Name { get; set; }
		public ViewType ViewType { get; }
		public SeriesViewBase View { get; } = new SeriesViewBase();
		public List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
	}

	public class BorderOptions { public DefaultBoolean Visibility { get; set; } }
	public class CrosshairOptions { public bool ShowCrosshairLabels { get; set; } = true; }
	public class Legend { public DefaultBoolean Visibility { get; set; } }

	public class SeriesCollection : List<Series>
	{
		internal event EventHandler Changed;
		public new void Add(Series s) { base.Add(s); Changed?.Invoke(this, EventArgs.Empty); }
		public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
	}

	// Draws each series as a polyline over its points, arguments evenly spaced, values scaled to the tallest point.
	public class ChartControl : Control, ISupportInitialize
	{
		public ChartControl()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			Series.Changed += (s, e) => Invalidate();
		}
		public SeriesCollection Series { get; } = new SeriesCollection();
		public Series[] SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); foreach (var x in value) Series.Add(x); } }
		public BorderOptions BorderOptions { get; } = new BorderOptions();
		public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();
		public Legend Legend { get; } = new Legend();
		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>
		/// Every series is drawn as a line whatever its ViewType, and Legend, BorderOptions and
		/// CrosshairOptions are ignored, unlike DevExpress, which draws bars, points, pies or areas
		/// by view type and shows a legend and crosshair labels.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var area = new Rectangle(30, 10, Width - 40, Height - 30);
			e.Graphics.DrawRectangle(Pens.LightGray, area);
			foreach (var s in Series)
			{
				if (s.Points.Count == 0) continue;
				var max = Math.Max(1e-9, s.Points.Max(p => p.Values.Length > 0 ? p.Values[0] : 0));
				var pts = s.Points.Select((p, i) => new PointF(area.X + (s.Points.Count == 1 ? 0 : i * area.Width / (float)(s.Points.Count - 1)),
					area.Bottom - (float)((p.Values.Length > 0 ? p.Values[0] : 0) / max * area.Height))).ToArray();
				using (var pen = new Pen(s.View.Color, 2)) if (pts.Length > 1) e.Graphics.DrawLines(pen, pts);
				e.Graphics.DrawString(max.ToString("0.##"), Font, Brushes.Gray, 0, area.Y);
			}
		}
	}
}

namespace DevExpress.XtraGauges.Core.Base
{
	public struct PointF2D
	{
		public PointF2D(float x, float y) { X = x; Y = y; }
		public float X { get; set; }
		public float Y { get; set; }
	}
}

namespace DevExpress.XtraGauges.Core.Model
{
	public enum DigitalBackgroundShapeSetType { Style1, Style2, Style3, Style4, NintyDegreeFlatCut }
}

namespace DevExpress.XtraGauges.Win.Gauges.Digital
{
	// Only its settings are kept: the layer has no gauge around it in the program.
	public class DigitalBackgroundLayerComponent : Component, ISupportInitialize
	{
		public string Name { get; set; } = "";
		public int AcceptOrder { get; set; }
		public int ZOrder { get; set; }
		public Core.Base.PointF2D TopLeft { get; set; }
		public Core.Base.PointF2D BottomRight { get; set; }
		public Core.Model.DigitalBackgroundShapeSetType ShapeType { get; set; }
		public void BeginInit() { }
		public void EndInit() { }
	}
}
