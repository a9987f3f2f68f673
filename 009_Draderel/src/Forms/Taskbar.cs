/*
 * Works out where the taskbar sits from the primary screen's bounds and working area. It checks
 * bottom, top, left and right in that order and takes the first side where the working area stops
 * short. When the working area covers the whole screen, Position stays Unknown and Bounds is an
 * empty rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Draderel.Forms
{
	public enum TaskbarPosition
	{
		Unknown,
		Left,
		Top,
		Right,
		Bottom
	}

	// Where the taskbar sits on the primary screen: the strip between the screen bounds and its working area.
	public class Taskbar
	{
		public Rectangle Bounds { get; }

		public TaskbarPosition Position { get; }

		public Taskbar()
		{
			var screen = Screen.PrimaryScreen.Bounds;
			var work = Screen.PrimaryScreen.WorkingArea;
			if (work.Bottom < screen.Bottom)
			{
				Position = TaskbarPosition.Bottom;
				// A 1920x1080 screen with a working area 1040 high gives Bottom and a strip at y
				// 1040 that is 1920 wide and 40 high.
				Bounds = new Rectangle(screen.Left, work.Bottom, screen.Width, screen.Bottom - work.Bottom);
			}
			else if (work.Top > screen.Top)
			{
				Position = TaskbarPosition.Top;
				Bounds = new Rectangle(screen.Left, screen.Top, screen.Width, work.Top - screen.Top);
			}
			else if (work.Left > screen.Left)
			{
				Position = TaskbarPosition.Left;
				Bounds = new Rectangle(screen.Left, screen.Top, work.Left - screen.Left, screen.Height);
			}
			else if (work.Right < screen.Right)
			{
				Position = TaskbarPosition.Right;
				Bounds = new Rectangle(work.Right, screen.Top, screen.Right - work.Right, screen.Height);
			}
		}
	}
}
