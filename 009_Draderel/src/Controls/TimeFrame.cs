/*
 * Lets the user mark hours of a week with the mouse and converts the marks to and from time ranges
 * per day. One bool array, cells[day, hour], holds the state: the mouse handlers write it, OnPaint
 * draws it, and TimeFrames reads or replaces it. A press flips the cell under the pointer.
 * Dragging with the left button gives every cell it passes that same value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Draderel.Controls
{
	// Week grid of 7 days x 24 hours; selected hours become per day the ranges [from, to] (to 24:00 at midnight).
	public class TimeFrame : Control
	{
		private const int Days = 7;
		private const int Hours = 24;
		private const int LabelWidth = 40;
		private const int HeaderHeight = 18;
		private static readonly string[] DayNames = { "Mo", "Di", "Mi", "Do", "Fr", "Sa", "So" };
		private readonly bool[,] cells = new bool[Days, Hours];
		private Point hot = new Point(-1, -1);
		private bool paintValue;

		public Color GridBack { get; set; } = Color.White;
		public Color HotTrack { get; set; } = Color.Red;
		public Color Selected { get; set; } = SystemColors.Highlight;

		public TimeFrame()
		{
			DoubleBuffered = true;
		}

		public List<List<TimeSpan[]>> TimeFrames
		{
			get
			{
				var result = new List<List<TimeSpan[]>>();
				for (var day = 0; day < Days; day++)
				{
					var ranges = new List<TimeSpan[]>();
					for (var hour = 0; hour < Hours; hour++)
					{
						if (!cells[day, hour])
						{
							continue;
						}
						// Consecutive selected hours merge into one range: hours 8, 9 and 10 give
						// [08:00, 11:00], and hours 22 and 23 give an end of 24 hours. The inner
						// loop stops on the first unselected hour, which the outer increment then
						// skips.
						var start = hour;
						while (hour < Hours && cells[day, hour])
						{
							hour++;
						}
						ranges.Add(new[] { TimeSpan.FromHours(start), TimeSpan.FromHours(hour) });
					}
					result.Add(ranges);
				}
				return result;
			}
			set
			{
				ClearAllCells();
				for (var day = 0; value != null && day < Math.Min(Days, value.Count); day++)
				{
					foreach (var range in value[day] ?? new List<TimeSpan[]>())
					{
						// An end at or before the start runs to midnight, so [22:00, 00:00] marks
						// hours 22 and 23. Otherwise partial hours round outward, so [08:30,
						// 10:15] marks hours 8, 9 and 10. Days past the seventh are ignored, and a
						// null day list marks nothing.
						var to = range[1] <= range[0] ? Hours : (int)Math.Ceiling(range[1].TotalHours);
						for (var hour = (int)range[0].TotalHours; hour < Math.Min(Hours, to); hour++)
						{
							cells[day, hour] = true;
						}
					}
				}
				Invalidate();
			}
		}

		public void ClearAllCells()
		{
			Array.Clear(cells, 0, cells.Length);
			Invalidate();
		}

		/// <summary>
		/// Subtracting one pixel leaves room for the closing grid line: a width of 1000 gives (1000
		/// - 40 - 1) / 24 ≈ 39.96 per hour.
		/// </summary>
		private SizeF CellSize => new SizeF((Width - LabelWidth - 1) / (float)Hours, (Height - HeaderHeight - 1) / (float)Days);

		private Point CellAt(Point location)
		{
			var size = CellSize;
			var hour = (int)((location.X - LabelWidth) / size.Width);
			var day = (int)((location.Y - HeaderHeight) / size.Height);
			// The explicit range checks are needed because the int cast truncates toward zero,
			// which would put a point just left of the grid into hour 0. X is the hour and Y the
			// day.
			return location.X < LabelWidth || location.Y < HeaderHeight || hour >= Hours || day >= Days ? new Point(-1, -1) : new Point(hour, day);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			var cell = CellAt(e.Location);
			if (cell.X < 0)
			{
				return;
			}
			// The clicked cell's new value becomes the drag value, so a drag that starts on a
			// selected cell clears the cells it passes.
			paintValue = !cells[cell.Y, cell.X];
			cells[cell.Y, cell.X] = paintValue;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var cell = CellAt(e.Location);
			if (e.Button == MouseButtons.Left && cell.X >= 0)
			{
				cells[cell.Y, cell.X] = paintValue;
			}
			hot = cell;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			hot = new Point(-1, -1);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			var size = CellSize;
			g.Clear(BackColor);
			using (var back = new SolidBrush(GridBack))
			using (var selected = new SolidBrush(Selected))
			using (var hotPen = new Pen(HotTrack, 2))
			{
				for (var hour = 0; hour < Hours; hour++)
				{
					TextRenderer.DrawText(g, hour.ToString("00"), Font, new Point(LabelWidth + (int)(hour * size.Width), 2), ForeColor);
				}
				for (var day = 0; day < Days; day++)
				{
					TextRenderer.DrawText(g, DayNames[day], Font, new Point(4, HeaderHeight + (int)(day * size.Height) + 2), ForeColor);
					for (var hour = 0; hour < Hours; hour++)
					{
						var rect = new RectangleF(LabelWidth + hour * size.Width, HeaderHeight + day * size.Height, size.Width, size.Height);
						g.FillRectangle(cells[day, hour] ? selected : back, rect);
						g.DrawRectangle(Pens.LightGray, rect.X, rect.Y, rect.Width, rect.Height);
						if (hot.X == hour && hot.Y == day)
						{
							g.DrawRectangle(hotPen, rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
						}
					}
				}
			}
		}
	}
}
