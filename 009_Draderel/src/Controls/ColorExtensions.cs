using System.Drawing;

namespace Draderel.Controls
{
	// Order colours are stored as the Windows colour number (0x00BBGGRR).
	internal static class ColorExtensions
	{
		public static int ToDec(this Color color) => ColorTranslator.ToWin32(color);

		public static Color ToColor(this int value) => ColorTranslator.FromWin32(value);
	}
}
