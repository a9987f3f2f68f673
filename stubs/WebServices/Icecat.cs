// Stand-in for the Icecat XML product data service (xml_server3.cgi?ean_upc=|prod_id=;vendor=;lang=;output=productxml
// with HTTP basic credentials), for local runs and tests, not Icecat. Users and products live in icecat.json of
// the data folder, in this stand-in's own format, which a test fills:
//   {"users": {"name": "password"}, "products": [{"ean", "prod_id", "vendor", "lang", "name", "title", "high_pic",
//    "low_pic", "thumb_pic", "long_desc", "short_desc", "pictures": [url], "features": {"name": "value"}}]}
// A product matches by EAN, or by product id and vendor (case-insensitive), in the language asked for; it is
// answered as Icecat's <ICECAT-interface><Product Code="1" .../>, an unknown one with Code="-1" and a message.
// Pictures may name entries of "images": {"name.png": base64}, served as img/name.png with their size given.
using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Icecat : IService
	{
		private readonly Store _s;

		public Icecat(string data)
		{
			_s = new Store(data, "icecat.json");
		}

		public string Describe => "Icecat product XML (IcecatUrl = this + xml_server3.cgi?): by ean_upc or prod_id+vendor, lang; basic auth";

		private byte[] Image(string name)
		{
			lock (_s)
				return _s.Map("images").Value<string>(name) is string data ? Convert.FromBase64String(data) : null;
		}

		public void Handle(Req req)
		{
			if (req.Path.Length == 2 && req.Path[0] == "img" && req.Method == "GET")
			{
				var image = Image(req.Path[1]);
				if (image == null) req.Reply(404, "not found");
				else req.Reply(200, image, req.Path[1].EndsWith(".png") ? "image/png" : "image/jpeg");
				return;
			}
			if (req.Path.Length != 1 || req.Path[0] != "xml_server3.cgi" || req.Method != "GET")
			{
				req.Reply(404, "not found");
				return;
			}
			JToken product;
			lock (_s)
			{
				var login = req.Basic();
				if (login == null || _s.Map("users").Value<string>(login.Item1) != login.Item2)
				{
					req.Ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Icecat\"");
					req.Reply(401, "Authorization required");
					return;
				}
				// parameters are key=value pairs separated by ';' (or '&'), not URL-encoded by the caller
				var query = Uri.UnescapeDataString(req.Ctx.Request.Url.Query.TrimStart('?'));
				var args = query.Split(';', '&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).GroupBy(p => p[0].Trim()).ToDictionary(g => g.Key, g => g.Last()[1].Trim());
				string Arg(string key) => args.TryGetValue(key, out var v) ? v : null;
				bool Same(JToken p, string field, string value) => value != null && string.Equals(p.Value<string>(field), value, StringComparison.OrdinalIgnoreCase);
				var lang = Arg("lang") ?? "en";
				product = _s.List("products").FirstOrDefault(p => Same(p, "lang", lang)
					&& (Arg("ean_upc") != null ? Same(p, "ean", Arg("ean_upc")) : Same(p, "prod_id", Arg("prod_id")) && Same(p, "vendor", Arg("vendor"))));
			}
			// a picture named in "images" is served here (its URL and size); any other value passes as given
			object[] Pic(string name, string size, string value) => Image(value ?? string.Empty) is byte[] image
				? new object[] { new XAttribute(name, req.Base + "img/" + value), new XAttribute(size, image.Length) }
				: new object[] { new XAttribute(name, value ?? string.Empty) };
			XElement answer;
			if (product == null)
				answer = new XElement("Product", new XAttribute("Code", "-1"), new XAttribute("ErrorMessage", "The requested XML data-sheet is not present in the Icecat database."));
			else
			{
				answer = new XElement("Product", new XAttribute("Code", "1"), new XAttribute("Name", product.Value<string>("name") ?? string.Empty),
					new XAttribute("Title", product.Value<string>("title") ?? product.Value<string>("name") ?? string.Empty),
					new XAttribute("Prod_id", product.Value<string>("prod_id") ?? string.Empty),
					Pic("HighPic", "HighPicSize", product.Value<string>("high_pic")), Pic("LowPic", "LowPicSize", product.Value<string>("low_pic")),
					Pic("ThumbPic", "ThumbPicSize", product.Value<string>("thumb_pic")),
					new XElement("EANCode", new XAttribute("EAN", product.Value<string>("ean") ?? string.Empty)),
					new XElement("ProductDescription", new XAttribute("LongDesc", product.Value<string>("long_desc") ?? string.Empty),
						new XAttribute("ShortDesc", product.Value<string>("short_desc") ?? string.Empty), new XAttribute("langid", product.Value<string>("lang"))),
					new XElement("ProductGallery", (product["pictures"] as JArray ?? new JArray()).Select(url => new XElement("ProductPicture",
						Pic("Pic", "Size", (string)url), Pic("LowPic", "LowSize", (string)url), Pic("ThumbPic", "ThumbSize", (string)url)))),
					(product["features"] as JObject ?? new JObject()).Properties().Select(f => new XElement("ProductFeature",
						new XAttribute("Presentation_Value", (string)f.Value), new XElement("Feature", new XElement("Name", new XAttribute("Value", f.Name))))));
			}
			req.Xml(200, new XDocument(new XDeclaration("1.0", "UTF-8", null), new XElement("ICECAT-interface", answer)).ToString());
		}
	}
}
