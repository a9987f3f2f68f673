// Stand-in for the Wish merchant API (v2 product/variant calls, v3 warehouses), the vendor's Wish token service
// and the exchange-rate file, for local runs and tests, not Wish. Merchants ({"merchants": [{"merchant_id",
// "merchant_user_id", "warehouses": [{id, name, type, destination_countries}]}]}), exchange rates ({"rates":
// {"USD": 1.08}}), tokens and products live in wish.json of the data folder.
//   GET wish/token.php?merchant_id=   GET wish/rates.xml   wish/api/v2/product|variant/...   GET wish/api/v3/warehouses
// Answers {code, message, data}: 0 ok, 1000 missing or invalid parameter, 1004 unknown product or variant,
// 1015 expired token, 4000 missing or unknown token.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Wish : IService
	{
		private static readonly string[] ProductFields = { "name", "description", "tags", "main_image", "extra_images", "brand", "upc", "parent_sku" };
		private static readonly string[] VariantFields = { "sku", "inventory", "price", "shipping", "localized_price", "localized_currency_code", "color", "size", "main_image" };

		private readonly Store _s;

		public Wish(string data)
		{
			_s = new Store(data, "wish.json");
		}

		public string Describe => "Wish: api/ (WishBaseUrl) v2 product/variant add|update|enable|disable, product/multi-get, v3 warehouses; token.php (WishTokenUrl); rates.xml (ExchangeRatesUrl)";

		private class Fail : Exception
		{
			public readonly int Code;
			public Fail(int code, string message) : base(message) { Code = code; }
		}

		public void Handle(Req req)
		{
			lock (_s)
			{
				var path = string.Join("/", req.Path);
				if (path == "token.php") Token(req);
				else if (path == "rates.xml") Rates(req);
				else if (req.Path.Length >= 3 && req.Path[0] == "api")
				{
					try
					{
						var merchant = Authenticate(req);
						var data = req.Path[1] == "v3" && path == "api/v3/warehouses" && req.Method == "GET"
							? merchant["warehouses"] ?? new JArray()
							: req.Path[1] == "v2" ? V2(req, string.Join("/", req.Path.Skip(2)), merchant.Value<string>("merchant_id")) : throw new Fail(1000, "Unknown endpoint " + path);
						_s.Save();
						req.Json(200, new JObject { ["code"] = 0, ["message"] = string.Empty, ["data"] = data });
					}
					catch (Fail f)
					{
						req.Json(f.Code >= 4000 || f.Code == 1015 ? 401 : 400, new JObject { ["code"] = f.Code, ["message"] = f.Message, ["data"] = new JObject() });
					}
				}
				else req.Reply(404, "not found");
			}
		}

		private void Token(Req req)
		{
			var merchant = _s.List("merchants").FirstOrDefault(m => m.Value<string>("merchant_id") == req["merchant_id"]);
			if (merchant == null || string.IsNullOrEmpty(req["merchant_id"]))
			{
				req.Json(200, new JObject { ["error"] = "unknown merchant_id" });
				return;
			}
			var token = Util.Token(16);
			var expires = Util.Now + 30 * 86400;
			_s.Map("tokens")[token] = new JObject { ["merchant_id"] = req["merchant_id"], ["expiry_time"] = expires };
			_s.Save();
			req.Json(200, new JObject { ["access_token"] = token, ["expiry_time"] = expires, ["merchant_user_id"] = merchant["merchant_user_id"] });
		}

		private void Rates(Req req)
		{
			XNamespace gesmes = "http://www.gesmes.org/xml/2002-08-01", ecb = "http://www.ecb.int/vocabulary/2002-08-01/eurofxref";
			var rates = _s.Map("rates").Properties().Select(p => new XElement(ecb + "Cube", new XAttribute("currency", p.Name), new XAttribute("rate", ((decimal)p.Value).ToString(CultureInfo.InvariantCulture))));
			req.Xml(200, new XElement(gesmes + "Envelope", new XAttribute(XNamespace.Xmlns + "gesmes", gesmes), new XElement(gesmes + "subject", "Reference rates"),
				new XElement(ecb + "Cube", new XElement(ecb + "Cube", new XAttribute("time", DateTime.UtcNow.ToString("yyyy-MM-dd")), rates))).ToString());
		}

		private JToken Authenticate(Req req)
		{
			var header = req.Header("Authorization") ?? string.Empty;
			var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : req["access_token"];
			var entry = string.IsNullOrEmpty(token) ? null : _s.Map("tokens")[token];
			if (entry == null) throw new Fail(4000, "Unauthorized access: no valid access token");
			if (entry.Value<long>("expiry_time") < Util.Now) throw new Fail(1015, "Access token expired");
			return _s.List("merchants").First(m => m.Value<string>("merchant_id") == entry.Value<string>("merchant_id"));
		}

		private JObject Product(string merchant, string parentSku)
			=> _s.List("products").FirstOrDefault(p => p.Value<string>("_merchant") == merchant && p.Value<string>("parent_sku") == parentSku) as JObject
				?? throw new Fail(1004, $"No product with parent_sku '{parentSku}'");

		private JObject Variant(string merchant, string sku)
			=> _s.List("products").Where(p => p.Value<string>("_merchant") == merchant).SelectMany(p => (JArray)p["variants"]).Select(v => (JObject)v["Variant"])
				.FirstOrDefault(v => v.Value<string>("sku") == sku) ?? throw new Fail(1004, $"No variant with sku '{sku}'");

		private static string Required(Req req, string name) => string.IsNullOrEmpty(req[name]) ? throw new Fail(1000, $"Missing required param '{name}'") : req[name];

		/// <summary>Checks the fields sent on a copy first, so a refused call changes nothing.</summary>
		private static void Copy(Req req, JObject stored, string[] fields)
		{
			var target = (JObject)stored.DeepClone();
			foreach (var field in fields.Where(f => req[f] != null)) target[field] = req[field];
			if (target["tags"] != null && Util.Csv(target.Value<string>("tags")).Length > 10) throw new Fail(1000, "At most 10 tags are allowed");
			foreach (var field in new[] { "price", "shipping", "localized_price" })
			{
				if (target[field] != null && !(Util.Dec(target.Value<string>(field)) >= 0)) throw new Fail(1000, $"Param '{field}' must be a number of 0 or more");
			}
			if (target["price"] != null && Util.Dec(target.Value<string>("price")) == 0) throw new Fail(1000, "Param 'price' must be above 0");
			if (target["inventory"] != null && !(Util.Long(target.Value<string>("inventory")) >= 0)) throw new Fail(1000, "Param 'inventory' must be a whole number of 0 or more");
			if (target["main_image"] != null && !Uri.TryCreate(target.Value<string>("main_image"), UriKind.Absolute, out _)) throw new Fail(1000, "Param 'main_image' must be a URL");
			foreach (var field in fields.Where(f => req[f] != null)) stored[field] = req[field];
		}

		private JObject NewVariant(Req req, string merchant, string productId)
		{
			var sku = Required(req, "sku");
			if (_s.List("products").Where(p => p.Value<string>("_merchant") == merchant).SelectMany(p => (JArray)p["variants"]).Any(v => v["Variant"].Value<string>("sku") == sku))
				throw new Fail(1000, $"SKU '{sku}' already exists");
			Required(req, "price");
			Required(req, "inventory");
			var variant = new JObject { ["id"] = Util.Token(12), ["product_id"] = productId, ["enabled"] = "True" };
			Copy(req, variant, VariantFields);
			return new JObject { ["Variant"] = variant };
		}

		private JToken V2(Req req, string endpoint, string merchant)
		{
			switch (endpoint)
			{
				case "product/add":
				{
					foreach (var name in new[] { "name", "description", "tags", "main_image", "parent_sku", "shipping" }) Required(req, name);
					if (_s.List("products").Any(p => p.Value<string>("_merchant") == merchant && p.Value<string>("parent_sku") == req["parent_sku"]))
						throw new Fail(1000, $"A product with parent_sku '{req["parent_sku"]}' already exists");
					var product = new JObject { ["id"] = Util.Token(12), ["_merchant"] = merchant, ["enabled"] = "True", ["date_uploaded"] = DateTime.UtcNow.ToString("MM-dd-yyyy") };
					Copy(req, product, ProductFields);
					product["variants"] = new JArray(NewVariant(req, merchant, product.Value<string>("id")));
					_s.List("products").Add(product);
					return new JObject { ["Product"] = Public(product) };
				}
				case "variant/add":
				{
					var product = Product(merchant, Required(req, "parent_sku"));
					var variant = NewVariant(req, merchant, product.Value<string>("id"));
					((JArray)product["variants"]).Add(variant);
					return variant;
				}
				case "product/update":
					Copy(req, Product(merchant, Required(req, "parent_sku")), ProductFields);
					return new JObject();
				case "variant/update":
					Copy(req, Variant(merchant, Required(req, "sku")), VariantFields);
					return new JObject();
				case "product/enable":
				case "product/disable":
					Product(merchant, Required(req, "parent_sku"))["enabled"] = endpoint == "product/enable" ? "True" : "False";
					return new JObject();
				case "variant/enable":
				case "variant/disable":
					Variant(merchant, Required(req, "sku"))["enabled"] = endpoint == "variant/enable" ? "True" : "False";
					return new JObject();
				case "product/multi-get":
				{
					var start = (int)Math.Max(0, Util.Long(req["start"]) ?? 0);
					var limit = (int)Math.Min(500, Math.Max(1, Util.Long(req["limit"]) ?? 50));
					return new JArray(_s.List("products").Where(p => p.Value<string>("_merchant") == merchant).Skip(start).Take(limit).Select(p => new JObject { ["Product"] = Public(p) }));
				}
				default:
					throw new Fail(1000, $"Unknown endpoint v2/{endpoint}");
			}
		}

		private static JObject Public(JToken product)
		{
			var copy = (JObject)product.DeepClone();
			copy.Remove("_merchant");
			return copy;
		}
	}
}
