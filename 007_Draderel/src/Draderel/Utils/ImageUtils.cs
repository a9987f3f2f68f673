using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Draderel.Utils
{
	public static class ImageUtils
	{
		/// <summary>
		/// Whether the bytes hold an image System.Drawing can read.
		/// </summary>
		public static bool IsValidImage(byte[] bytes)
		{
			if (bytes == null || bytes.Length == 0) return false;
			try
			{
				using (var stream = new MemoryStream(bytes))
				using (Image.FromStream(stream))
					return true;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		public static Image ByteArrayToImage(byte[] bytes)
		{
			using (var stream = new MemoryStream(bytes))
			using (var image = Image.FromStream(stream))
				return new Bitmap(image);
		}

		/// <summary>
		/// The image as JPEG bytes.
		/// </summary>
		public static byte[] ImageToByteArray(Image image)
		{
			using (var stream = new MemoryStream())
			{
				image.Save(stream, ImageFormat.Jpeg);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// A copy of the image on a white background.
		/// </summary>
		public static Image RemoveTransparency(Image image)
		{
			var result = new Bitmap(image.Width, image.Height);
			using (var graphics = Graphics.FromImage(result))
			{
				graphics.Clear(Color.White);
				graphics.DrawImage(image, 0, 0, image.Width, image.Height);
			}
			return result;
		}
	}
}
