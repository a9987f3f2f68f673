/*
 * Converts between Color values, hexadecimal strings and integers. Hex from a Color has eight
 * digits in ARGB order, so ToDec(Color) yields the packed ARGB integer. For example, opaque red
 * gives FFFF0000, which int.Parse reads as -65536.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Draderel.Utils
{
	public static class ColorUtils
	{
		public static string ToHex(Color color)
		{
			return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
		}
		public static string ToHex(int decValue)
		{
			return string.Format("{0:x}", decValue);
		}
		public static int ToDec(Color color)
		{
			return ToDec(ToHex(color));
		}
		public static int ToDec(string hexValue)
		{
			return int.Parse(hexValue.Replace("#", string.Empty).Trim(), NumberStyles.HexNumber);
		}
		public static Color ToColor(string hexValue)
		{
			if (!hexValue.StartsWith("#"))
			{
				hexValue = "#" + hexValue;
			}
			return ColorTranslator.FromHtml(hexValue);
		}
		public static Color ToColor(int decValue)
		{
			// Only the low 24 bits are formatted and padded to six digits, e.g. 255 becomes
			// "#0000ff", which FromHtml reads as blue.
			string hexValue = ToHex(decValue & 0xFFFFFF).PadLeft(6, '0');
			if (!hexValue.StartsWith("#"))
			{
				hexValue = "#" + hexValue;
			}
			// A value with any alpha bit set is read as packed ARGB, so its alpha is kept;
			// otherwise the HTML path yields an opaque color.
			if ((decValue & unchecked((int)0xFF000000)) != 0)
			{
				return Color.FromArgb(decValue);
			}
			return ColorTranslator.FromHtml(hexValue);
		}
		public static Int64 ToLong(int decValue)
		{
			Color color = ToColor(decValue);
			// Packs the channels as R + 256·G + 65536·B, the reverse byte order of ARGB. For
			// example, 255 (blue) becomes 16711680.
			long result = Convert.ToInt32(color.R.ToString()) + 256 * Convert.ToInt32(color.G.ToString()) + 65536 * Convert.ToInt32(color.B.ToString());
			return result;
		}
	}
}
