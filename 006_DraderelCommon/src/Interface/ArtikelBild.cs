using System;
using Draderel.Common.Upload;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// A picture of an article: its URL and/or the image bytes.
	/// </summary>
	[Serializable]
	public class ArtikelBild : MappingObject
	{
		public const string DummyImageUrl = "http://download.vendor.example/sonstiges/Platzhalter.jpg";

		public string Url { get; set; }
		public string Beschreibung { get; set; }
		public byte[] Image { get; set; }
		public string Hash { get; set; }
		public long Size { get; set; }
		public int Sort { get; set; }
		public bool DefaultImage { get; set; }
		public bool AutoVisible { get; set; }
		public long ArtikelWawiId { get; set; }
		public ArtikelBildSource Source { get; set; }
		public DateTime? LastChange { get; set; }
		public DateTime? LastCheck { get; set; }
		public DateTime TimeStamp { get; set; }

		/// <summary>
		/// Placeholder picture for marketplaces that need at least one picture.
		/// </summary>
		public static ArtikelBild CreateDummyImage() => new ArtikelBild { Url = DummyImageUrl, Beschreibung = "Platzhalter" };

		/// <summary>
		/// The image bytes with their file type, or null without bytes.
		/// </summary>
		public MediaFile ToFile() => Image == null || Image.Length == 0 ? null : new MediaFile(Image);
	}
}
