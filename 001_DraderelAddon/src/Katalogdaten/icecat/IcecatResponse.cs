/*
 * Parses the product XML of a catalogue server into an IcecatProduct, leaving Success at Error for
 * an empty, unreadable or refused reply. The constructor does all the work: it reads the first
 * Product element and copies its attributes, picture gallery and features, and it sets Success
 * only after all of them were read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Draderel.Addon.Katalogdaten.icecat
{
	public enum SuccessValue
	{
		Success,
		Error
	}

	public class Gallery
	{
		public string Pic;
		public string Size;
		public string Pic500x500;
		public string Pic500x500Size;
		public string LowPic;
		public string LowSize;
		public string ThumbPic;
		public string ThumbSize;
	}

	public class Feature
	{
		public string Key;
		public string Value;
	}

	public class IcecatProduct
	{
		public string Name;
		public string Title;
		public string ProdId;
		public string EAN;
		public string LongDesc;
		public string ShortDesc;
		public string HighPic;
		public string HighPicSize;
		public string Pic500x500;
		public string Pic500x500Size;
		public string LowPic;
		public string LowPicSize;
		public string ThumbPic;
		public string ThumbPicSize;
		public List<Gallery> ProductGallery = new List<Gallery>();
		public List<Feature> ProductFeature = new List<Feature>();
	}

	/// <summary>
	/// Product XML of the catalogue server (ICECAT-interface/Product). A missing reply (null), an
	/// unreadable one or a Product with a Code other than 1 counts as Error.
	/// </summary>
	public class IcecatResponse
	{
		/// <summary>
		/// Stays Error unless the constructor runs to its end.
		/// </summary>
		public SuccessValue Success { get; } = SuccessValue.Error;
		public string ErrorMessage { get; }
		/// <summary>
		/// Never null, so callers can read Result even on Error, where its fields stay null and its
		/// lists stay empty.
		/// </summary>
		public IcecatProduct Result { get; } = new IcecatProduct();

		public IcecatResponse(string xml)
		{
			if (string.IsNullOrWhiteSpace(xml)) return;
			XElement product;
			try
			{
				// Descendants finds a Product element at any depth; only the first one is used.
				product = XDocument.Parse(xml).Descendants("Product").FirstOrDefault();
			}
			catch (Exception e)
			{
				ErrorMessage = e.Message;
				return;
			}
			if (product == null) return;
			// The server's message is kept even for a refused product.
			ErrorMessage = Attr(product, "ErrorMessage");
			// The attribute is compared as text, so a missing Code or a value such as "01" also
			// counts as refused.
			if (Attr(product, "Code") != "1") return;

			Result.Name = Attr(product, "Name");
			Result.Title = Attr(product, "Title");
			Result.ProdId = Attr(product, "Prod_id");
			Result.HighPic = Attr(product, "HighPic");
			// Missing sizes become "0", so no size string of a found product is null.
			Result.HighPicSize = Attr(product, "HighPicSize") ?? "0";
			Result.Pic500x500 = Attr(product, "Pic500x500");
			Result.Pic500x500Size = Attr(product, "Pic500x500Size") ?? "0";
			Result.LowPic = Attr(product, "LowPic");
			Result.LowPicSize = Attr(product, "LowPicSize") ?? "0";
			Result.ThumbPic = Attr(product, "ThumbPic");
			Result.ThumbPicSize = Attr(product, "ThumbPicSize") ?? "0";
			Result.EAN = Attr(product.Elements("EANCode").FirstOrDefault(), "EAN");
			var description = product.Elements("ProductDescription").FirstOrDefault();
			Result.LongDesc = Attr(description, "LongDesc");
			Result.ShortDesc = Attr(description, "ShortDesc");

			foreach (var picture in product.Elements("ProductGallery").Elements("ProductPicture"))
			{
				Result.ProductGallery.Add(new Gallery
				{
					Pic = Attr(picture, "Pic"),
					Size = Attr(picture, "Size") ?? "0",
					Pic500x500 = Attr(picture, "Pic500x500"),
					Pic500x500Size = Attr(picture, "Pic500x500Size") ?? "0",
					LowPic = Attr(picture, "LowPic"),
					LowSize = Attr(picture, "LowSize") ?? "0",
					ThumbPic = Attr(picture, "ThumbPic"),
					ThumbSize = Attr(picture, "ThumbSize") ?? "0"
				});
			}

			foreach (var feature in product.Elements("ProductFeature"))
			{
				// The key is the Value attribute of Feature/Name; features without a name or
				// without Presentation_Value are left out.
				var key = Attr(feature.Element("Feature")?.Element("Name"), "Value");
				var value = Attr(feature, "Presentation_Value");
				if (!string.IsNullOrEmpty(key) && value != null)
				{
					Result.ProductFeature.Add(new Feature { Key = key, Value = value });
				}
			}

			Success = SuccessValue.Success;
		}

		/// <summary>
		/// Both steps tolerate null, so a missing element or attribute gives null instead of an
		/// exception.
		/// </summary>
		private static string Attr(XElement element, string name) => element?.Attribute(name)?.Value;
	}
}
