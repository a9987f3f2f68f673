// Stand-in for the Etsy REST API v2 (the endpoints EtsyConnector, its models and the Etsy forms call), for local
// runs and tests, not Etsy. Keeps users, OAuth tokens, shops, sections, shipping templates, countries, taxonomy
// properties, listings (images, inventory, translations, attributes) and receipts (transactions, payments,
// adjustments, shipments) in etsy.json of the data folder; a test seeds accounts and orders there. Signed calls
// need OAuth 1 parameters with a signature and a token this stand-in issued or was seeded with (the signature
// itself is not recomputed); a request token without oauth_callback is out of band (the sign-in page shows the
// code to copy). Errors come as plain text like Etsy's; lists as {count, results, type}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Etsy : IService
	{
		private static readonly string[] Languages = { "de", "en", "es", "fr", "it", "ja", "nl", "pl", "pt", "ru" };
		private static readonly string[] WhoMade = { "i_did", "collective", "someone_else" };
		private static readonly string[] OAuthParams = { "oauth_consumer_key", "oauth_nonce", "oauth_signature", "oauth_signature_method", "oauth_timestamp" };

		private readonly Store _s;
		private readonly string _imageDir;
		private readonly string _base;

		public Etsy(string data, string baseUrl)
		{
			_s = new Store(data, "etsy.json");
			_imageDir = Path.Combine(data, "etsy-images");
			Directory.CreateDirectory(_imageDir);
			_base = baseUrl;
		}

		public string Describe => "Etsy API v2 (EtsyBaseUrl = this + v2/): OAuth 1 tokens, users, shops, sections, shipping templates, taxonomy, listings with images/inventory/translations/attributes, receipts, payments, tracking";

		private class Fail : Exception
		{
			public readonly int Status;
			public Fail(int status, string message) : base(message) { Status = status; }
		}

		/// <summary>
		/// No rate limit is kept here, so calls never run out. Etsy limits calls per second and per
		/// day, and it reports the remaining quota in response headers.
		/// </summary>
		public void Handle(Req req)
		{
			lock (_s)
			{
				try
				{
					if (req.Path.Length == 2 && req.Path[0] == "images" && req.Method == "GET")
					{
						ServeImage(req, req.Path[1]);
						return;
					}
					if (req.Path.Length < 2 || req.Path[0] != "v2") throw new Fail(404, "Resource not found");
					var p = req.Path.Skip(1).ToArray();
					var oauth = OAuth(req);
					if (p[0] == "oauth")
					{
						HandleOAuth(req, p, oauth);
						return;
					}
					var user = Authenticate(oauth);
					// The scopes stored with the token are never compared with the route. Etsy
					// refuses a call whose permission scope the token was not granted.
					var result = Route(req, p, user, out var status);
					_s.Save();
					req.Json(status, result);
				}
				catch (Fail f)
				{
					req.Reply(f.Status, f.Message);
				}
			}
		}

		// ---- OAuth 1 ----

		private static Dictionary<string, string> OAuth(Req req)
		{
			var values = new Dictionary<string, string>();
			var header = req.Header("Authorization");
			if (header != null && header.StartsWith("OAuth ", StringComparison.OrdinalIgnoreCase))
			{
				foreach (var pair in header.Substring(6).Split(','))
				{
					var eq = pair.IndexOf('=');
					if (eq > 0) values[pair.Substring(0, eq).Trim()] = Uri.UnescapeDataString(pair.Substring(eq + 1).Trim().Trim('"'));
				}
			}
			foreach (var source in new[] { req.Query, req.Form })
			{
				foreach (var key in source.AllKeys.Where(k => k != null && k.StartsWith("oauth_")))
				{
					values[key] = source[key];
				}
			}
			return values;
		}

		private static void CheckSigned(Dictionary<string, string> oauth, params string[] extra)
		{
			var absent = OAuthParams.Concat(extra).Where(k => !oauth.TryGetValue(k, out var v) || string.IsNullOrEmpty(v)).ToList();
			if (absent.Count > 0) throw new Fail(403, "oauth_problem=parameter_absent&oauth_parameters_absent=" + string.Join("%26", absent));
		}

		private JObject Authenticate(Dictionary<string, string> oauth)
		{
			CheckSigned(oauth, "oauth_token");
			var token = _s.Map("tokens")[oauth["oauth_token"]] as JObject;
			var user = token == null ? null : FindUser(token.Value<long>("user_id"));
			if (user == null) throw new Fail(403, "oauth_problem=token_rejected");
			return user;
		}

		private void HandleOAuth(Req req, string[] p, Dictionary<string, string> oauth)
		{
			var what = p.Length == 2 ? p[1] : string.Empty;
			var temp = _s.Map("request_tokens");
			if (what == "request_token")
			{
				CheckSigned(oauth);
				var token = Util.Token();
				var secret = Util.Token();
				temp[token] = new JObject { ["secret"] = secret, ["callback"] = oauth.TryGetValue("oauth_callback", out var given) ? given : "oob", ["scope"] = req["scope"] ?? string.Empty };
				_s.Save();
				var login = _base + "v2/oauth/signin?oauth_token=" + token;
				req.Reply(200, $"login_url={HttpUtility.UrlEncode(login)}&oauth_token={token}&oauth_token_secret={secret}&oauth_callback_confirmed=true", "application/x-www-form-urlencoded");
			}
			else if (what == "signin")
			{
				// the browser step: grants the request token to the user given by user_id, else to the first user
				var entry = temp[req["oauth_token"] ?? string.Empty] as JObject ?? throw new Fail(400, "oauth_problem=token_rejected");
				var user = Util.Long(req["user_id"]) is long id ? FindUser(id) : _s.List("users").FirstOrDefault() as JObject;
				if (user == null) throw new Fail(400, "No such user");
				entry["verifier"] = Util.Token(4);
				entry["user_id"] = user["user_id"];
				_s.Save();
				var callback = entry.Value<string>("callback");
				var target = (callback == "oob" ? _base + "v2/oauth/signin/done" : callback) + (callback.Contains("?") ? "&" : "?")
					+ "oauth_token=" + req["oauth_token"] + "&oauth_verifier=" + entry["verifier"];
				// The redirect happens at once, without a sign-in or approval page. On Etsy the
				// user must log in and allow access before the verifier is issued.
				req.Ctx.Response.Redirect(target);
				req.Reply(302, "Redirecting to " + target);
			}
			else if (what == "access_token")
			{
				CheckSigned(oauth, "oauth_token", "oauth_verifier");
				var entry = temp[oauth["oauth_token"]] as JObject;
				if (entry == null) throw new Fail(401, "oauth_problem=token_rejected");
				if (entry.Value<string>("verifier") != oauth["oauth_verifier"]) throw new Fail(401, "oauth_problem=verifier_invalid");
				var token = Util.Token();
				var secret = Util.Token();
				_s.Map("tokens")[token] = new JObject
				{
					["secret"] = secret, ["user_id"] = entry["user_id"],
					["scopes"] = new JArray(entry.Value<string>("scope").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
				};
				temp.Remove(oauth["oauth_token"]);
				_s.Save();
				req.Reply(200, $"oauth_token={token}&oauth_token_secret={secret}", "application/x-www-form-urlencoded");
			}
			else if (what == "scopes" && req.Method == "GET")
			{
				Authenticate(oauth);
				var scopes = _s.Map("tokens")[oauth["oauth_token"]]["scopes"] as JArray ?? new JArray();
				req.Json(200, List(scopes.ToList(), "String"));
			}
			else if (string.Join("/", p) == "oauth/signin/done") req.Reply(200, "Copy this code into the program: " + req["oauth_verifier"]);
			else throw new Fail(404, "Resource not found");
		}

		// ---- routing ----

		private static bool Is(string[] p, string pattern, out string[] ids)
		{
			var parts = pattern.Split('/');
			ids = new string[parts.Count(x => x == "*")];
			if (parts.Length != p.Length) return false;
			for (int i = 0, n = 0; i < parts.Length; i++)
			{
				if (parts[i] == "*") ids[n++] = p[i];
				else if (parts[i] != p[i]) return false;
			}
			return true;
		}

		private JObject Route(Req r, string[] p, JObject user, out int status)
		{
			status = 200;
			var m = r.Method;
			string[] id;
			if (m == "GET" && Is(p, "users/*", out id)) return List(new[] { id[0] == "__SELF__" ? user : FindUser(Num(id[0])) ?? throw new Fail(404, "User not found") }, "User");
			if (m == "GET" && Is(p, "users/*/shops", out id)) return Paged(r, _s.List("shops").Where(s => s.Value<long>("user_id") == UserId(id[0], user)), "Shop");
			if (m == "GET" && Is(p, "users/*/shipping/templates", out id))
			{
				if (UserId(id[0], user) != user.Value<long>("user_id")) throw new Fail(403, "You do not have permission to view this user's shipping templates");
				return Paged(r, _s.List("shipping_templates").Where(t => t.Value<long>("user_id") == user.Value<long>("user_id")), "ShippingTemplate");
			}
			if (m == "GET" && Is(p, "shops/*", out id)) return List(new[] { Shop(id[0]) }, "Shop");
			if (m == "GET" && Is(p, "shops/*/sections", out id))
			{
				Shop(id[0]);
				return List(_s.List("sections").Where(s => s.Value<long>("shop_id") == Num(id[0])), "ShopSection");
			}
			if (m == "GET" && p.Length == 4 && Is(p, "shops/*/listings/" + p[3], out id) && new[] { "active", "draft", "expired", "inactive" }.Contains(p[3]))
			{
				var shop = Shop(id[0]);
				if (p[3] != "active") OwnShop(shop, user);
				return Paged(r, _s.List("listings").Where(l => l.Value<long>("user_id") == shop.Value<long>("user_id") && l.Value<string>("state") == p[3]), "Listing");
			}
			if (m == "GET" && Is(p, "shops/*/receipts", out id)) return Paged(r, Receipts(r, OwnShop(Shop(id[0]), user)), "Receipt");
			if (m == "GET" && Is(p, "shops/*/receipts/*/payments", out id))
			{
				Receipt(id[1], OwnShop(Shop(id[0]), user));
				return List(_s.List("payments").Where(x => x.Value<long>("receipt_id") == Num(id[1])), "Payment");
			}
			if (m == "POST" && Is(p, "shops/*/receipts/*/tracking", out id)) return List(new[] { Tracking(r, Receipt(id[1], OwnShop(Shop(id[0]), user))) }, "Receipt");
			if (m == "PUT" && Is(p, "receipts/*", out id)) return List(new[] { UpdateReceipt(r, Receipt(id[0], user)) }, "Receipt");
			if (m == "GET" && Is(p, "receipts/*/transactions", out id))
			{
				Receipt(id[0], user);
				return Paged(r, _s.List("transactions").Where(t => t.Value<long>("receipt_id") == Num(id[0])), "Transaction");
			}
			if (m == "GET" && Is(p, "payments/*/adjustments", out id))
			{
				var payment = _s.List("payments").FirstOrDefault(x => x.Value<long>("payment_id") == Num(id[0])) ?? throw new Fail(404, "Payment not found");
				Receipt(payment.Value<string>("receipt_id"), user);
				return Paged(r, _s.List("adjustments").Where(a => a.Value<long>("payment_id") == Num(id[0])), "PaymentAdjustment");
			}
			if (m == "GET" && Is(p, "countries/*", out id))
				return List(new[] { _s.List("countries").FirstOrDefault(c => c.Value<long>("country_id") == Num(id[0])) ?? throw new Fail(404, "Country not found") }, "Country");
			if (m == "GET" && Is(p, "taxonomy/seller/*/properties", out id))
				return List((_s.Map("taxonomy_properties")[id[0]] as JArray ?? throw new Fail(404, "Taxonomy node not found")).ToList(), "TaxonomyNodeProperty");
			if (m == "POST" && Is(p, "listings", out id))
			{
				status = 201;
				return List(new[] { CreateListing(r, user) }, "Listing");
			}
			if (p[0] == "listings" && p.Length >= 2)
			{
				var listing = Listing(p[1], user);
				if (m == "GET" && p.Length == 2) return List(new[] { listing }, "Listing");
				if (m == "PUT" && p.Length == 2) return List(new[] { UpdateListing(r, listing, user) }, "Listing");
				if (m == "DELETE" && p.Length == 2)
				{
					if (listing.Value<string>("state") == "removed") throw new Fail(400, "Cannot delete a listing in state \"removed\".");
					SetState(listing, "removed");
					return List(new JToken[0], "Listing");
				}
				if (m == "GET" && Is(p, "listings/*/images", out id)) return List(Images(listing), "ListingImage");
				if (m == "POST" && Is(p, "listings/*/images", out id))
				{
					status = 201;
					return List(new[] { UploadImage(r, listing, user) }, "ListingImage");
				}
				if (m == "DELETE" && Is(p, "listings/*/images/*", out id))
				{
					var image = Images(listing).FirstOrDefault(i => i.Value<long>("listing_image_id") == Num(id[1])) ?? throw new Fail(404, "Image not found");
					image.Remove();
					return List(new JToken[0], "ListingImage");
				}
				if (m == "GET" && Is(p, "listings/*/inventory", out id)) return Single(listing["inventory"], "ListingInventory");
				if (m == "PUT" && Is(p, "listings/*/inventory", out id)) return Single(UpdateInventory(r, listing), "ListingInventory");
				// Translations can only be created or updated here. A GET of a translation reaches
				// the final 404, whereas Etsy returns the stored translation.
				if ((m == "POST" || m == "PUT") && Is(p, "listings/*/translations/*", out id)) return List(new[] { Translate(r, listing, id[1], m == "POST") }, "ListingTranslation");
				if (m == "GET" && Is(p, "listings/*/attributes", out id)) return List(Attributes(listing).ToList(), "PropertyValue");
				if (m == "PUT" && Is(p, "listings/*/attributes/*", out id)) return List(new[] { SetAttribute(r, listing, Num(id[1])) }, "PropertyValue");
			}
			throw new Fail(404, "Resource not found");
		}

		// ---- envelopes ----

		private static JObject List(IEnumerable<JToken> items, string type, int? count = null)
		{
			var results = new JArray(items.Select(Public));
			// Here params and pagination are always empty objects. Etsy echoes the request's
			// parameters in params and fills pagination with the effective and next offset, limit
			// and page.
			return new JObject { ["count"] = count ?? results.Count, ["results"] = results, ["params"] = new JObject(), ["type"] = type, ["pagination"] = new JObject() };
		}

		private static JObject Single(JToken item, string type) => new JObject { ["count"] = 1, ["results"] = Public(item), ["params"] = new JObject(), ["type"] = type };

		/// <summary>limit (default 25, at most 100), offset, page as Etsy pages them; count is the total.</summary>
		private static JObject Paged(Req r, IEnumerable<JToken> items, string type)
		{
			var all = items.ToList();
			var limit = (int)Math.Min(100, Math.Max(1, Util.Long(r["limit"]) ?? 25));
			var offset = (int)Math.Max(0, Util.Long(r["offset"]) ?? 0);
			var page = (int)Math.Max(1, Util.Long(r["page"]) ?? 1);
			return List(all.Skip(offset + (page - 1) * limit).Take(limit), type, all.Count);
		}

		/// <summary>Drops this stand-in's own bookkeeping fields (names starting with "_").</summary>
		private static JToken Public(JToken item)
		{
			if (!(item is JObject o)) return item?.DeepClone();
			var copy = new JObject();
			// The includes and fields parameters are ignored, so inventory is never embedded and
			// every other stored field is returned. Etsy embeds associations such as Images or
			// Inventory only when includes asks for them, and it trims the result to the requested
			// fields.
			foreach (var prop in o.Properties().Where(x => !x.Name.StartsWith("_") && x.Name != "inventory"))
			{
				copy[prop.Name] = prop.Value.DeepClone();
			}
			return copy;
		}

		// ---- lookups ----

		private static long Num(string id) => Util.Long(id) ?? throw new Fail(400, $"Invalid id '{id}'");

		private JObject FindUser(long id) => _s.List("users").FirstOrDefault(u => u.Value<long>("user_id") == id) as JObject;

		private static long UserId(string id, JObject user) => id == "__SELF__" ? user.Value<long>("user_id") : Num(id);

		private JObject Shop(string id) => _s.List("shops").FirstOrDefault(s => s.Value<long>("shop_id") == Num(id)) as JObject ?? throw new Fail(404, "Shop not found");

		private static JObject OwnShop(JObject shop, JObject user)
			=> shop.Value<long>("user_id") == user.Value<long>("user_id") ? shop : throw new Fail(403, "You do not have permission to access this shop");

		private JObject Receipt(string id, JObject owner)
		{
			var receipt = _s.List("receipts").FirstOrDefault(x => x.Value<long>("receipt_id") == Num(id)) as JObject ?? throw new Fail(404, "Receipt not found");
			if (receipt.Value<long>("seller_user_id") != owner.Value<long>("user_id")) throw new Fail(403, "You do not have permission to access this receipt");
			return receipt;
		}

		private JObject Listing(string id, JObject user)
		{
			var listing = _s.List("listings").FirstOrDefault(l => l.Value<long>("listing_id") == Num(id)) as JObject ?? throw new Fail(404, $"Listing {id} not found");
			if (listing.Value<long>("user_id") != user.Value<long>("user_id")) throw new Fail(403, "You do not have permission to access this listing");
			return listing;
		}

		// ---- receipts ----

		private IEnumerable<JToken> Receipts(Req r, JObject shop)
		{
			var seller = shop.Value<long>("user_id");
			bool Within(JToken x, string field, string min, string max)
			{
				var t = x.Value<double?>(field) ?? 0;
				return (Util.Long(r[min]) is long lo ? t >= lo : true) && (Util.Long(r[max]) is long hi ? t <= hi : true);
			}
			return _s.List("receipts").Where(x => x.Value<long>("seller_user_id") == seller
					&& Within(x, "creation_tsz", "min_created", "max_created") && Within(x, "last_modified_tsz", "min_last_modified", "max_last_modified")
					&& (Util.Bool(r["was_paid"]) is bool paid ? x.Value<bool>("was_paid") == paid : true)
					&& (Util.Bool(r["was_shipped"]) is bool shipped ? x.Value<bool>("was_shipped") == shipped : true))
				.OrderByDescending(x => x.Value<double?>("creation_tsz") ?? 0);
		}

		private static JObject UpdateReceipt(Req r, JObject receipt)
		{
			if (Util.Bool(r["was_paid"]) is bool paid) receipt["was_paid"] = paid;
			if (Util.Bool(r["was_shipped"]) is bool shipped) receipt["was_shipped"] = shipped;
			receipt["last_modified_tsz"] = Util.Now;
			return receipt;
		}

		private JObject Tracking(Req r, JObject receipt)
		{
			if (string.IsNullOrEmpty(r["tracking_code"])) throw new Fail(400, "tracking_code not provided in request");
			if (string.IsNullOrEmpty(r["carrier_name"])) throw new Fail(400, "carrier_name not provided in request");
			var shipments = receipt["shipments"] as JArray ?? (JArray)(receipt["shipments"] = new JArray());
			if (shipments.Any(s => s["notification_date"]?.Type == JTokenType.Integer)) throw new Fail(400, "Shipping notification email has already been sent for this receipt.");
			// No shipping notification email goes to the buyer here, although notification_date is
			// set as if one had been sent. Etsy's tracking submission emails the buyer.
			shipments.Add(new JObject
			{
				["receipt_shipping_id"] = _s.NextId(), ["carrier_name"] = r["carrier_name"], ["tracking_code"] = r["tracking_code"],
				["tracking_url"] = null, ["notification_date"] = Util.Now, ["mailing_date"] = Util.Now
			});
			receipt["was_shipped"] = true;
			receipt["last_modified_tsz"] = Util.Now;
			return receipt;
		}

		// ---- listings ----

		private static readonly Dictionary<string, string> Fields = new Dictionary<string, string>
		{
			["title"] = "s", ["description"] = "s", ["materials"] = "a", ["shipping_template_id"] = "n", ["shop_section_id"] = "n",
			["is_customizable"] = "b", ["non_taxable"] = "b", ["processing_min"] = "n", ["processing_max"] = "n", ["category_id"] = "n",
			["taxonomy_id"] = "n", ["tags"] = "a", ["who_made"] = "s", ["is_supply"] = "b", ["when_made"] = "s", ["recipient"] = "s",
			["occasion"] = "s", ["style"] = "a", ["item_weight"] = "n", ["item_length"] = "n", ["item_width"] = "n",
			["item_weight_unit"] = "s:item_weight_units", ["item_dimensions_unit"] = "s:item_dimension_unit", ["featured_rank"] = "n",
			["wholesale_price"] = "d", ["language"] = "s",
		};

		/// <summary>Copies and checks the listing fields sent; refuses what Etsy refuses.</summary>
		private void Apply(Req r, JObject listing, JObject user)
		{
			foreach (var field in Fields)
			{
				var value = r[field.Key];
				if (value == null) continue;
				var kind = field.Value.Split(':');
				var name = kind.Length > 1 ? kind[1] : field.Key;
				switch (kind[0])
				{
					case "s": listing[name] = value; break;
					case "a": listing[name] = new JArray(Util.Csv(value)); break;
					case "b": listing[name] = Util.Bool(value) ?? throw new Fail(400, $"Expected boolean for param '{field.Key}'"); break;
					case "n": listing[name] = (long)Math.Round(Util.Dec(value) ?? throw new Fail(400, $"Expected number for param '{field.Key}'")); break;
					case "d": listing[name] = Util.Dec(value) ?? throw new Fail(400, $"Expected number for param '{field.Key}'"); break;
				}
			}
			var title = listing.Value<string>("title") ?? string.Empty;
			if (title.Trim().Length == 0 || title.Length > 140) throw new Fail(400, "Title must be between 1 and 140 characters");
			var tags = listing["tags"] as JArray ?? new JArray();
			if (tags.Count > 13) throw new Fail(400, "A listing may have at most 13 tags");
			if (tags.Any(t => ((string)t).Length > 20)) throw new Fail(400, "Tags may be at most 20 characters long");
			if ((listing["materials"] as JArray ?? new JArray()).Count > 13) throw new Fail(400, "A listing may have at most 13 materials");
			if (!WhoMade.Contains(listing.Value<string>("who_made"))) throw new Fail(400, $"Invalid value '{listing["who_made"]}' for param 'who_made'");
			if (string.IsNullOrEmpty(listing.Value<string>("when_made"))) throw new Fail(400, "Missing required param 'when_made'");
			if (!Languages.Contains(listing.Value<string>("language") ?? "de")) throw new Fail(400, "Invalid language");
			var template = listing.Value<long?>("shipping_template_id");
			if (template == null || !_s.List("shipping_templates").Any(t => t.Value<long>("shipping_template_id") == template && t.Value<long>("user_id") == user.Value<long>("user_id")))
				throw new Fail(400, "Invalid shipping_template_id");
			var section = listing.Value<long?>("shop_section_id") ?? 0;
			if (section > 0 && !_s.List("sections").Any(s => s.Value<long>("shop_section_id") == section && s.Value<long>("shop_id") == listing.Value<long>("_shop_id")))
				throw new Fail(400, "Invalid shop_section_id");
		}

		private JObject CreateListing(Req r, JObject user)
		{
			foreach (var required in new[] { "quantity", "title", "description", "price", "who_made", "is_supply", "when_made" })
			{
				if (r[required] == null) throw new Fail(400, $"Missing required param '{required}'");
			}
			var shop = _s.List("shops").FirstOrDefault(s => s.Value<long>("user_id") == user.Value<long>("user_id")) ?? throw new Fail(400, "User does not have a shop");
			var price = Util.Dec(r["price"]) ?? 0;
			if (price < 0.2m || price > 50000) throw new Fail(400, "Price must be between 0.20 and 50000.00");
			var quantity = Util.Long(r["quantity"]) ?? -1;
			if (quantity < 1 || quantity > 999) throw new Fail(400, "Quantity must be between 1 and 999");
			var state = r["state"] ?? "active";
			if (state != "active" && state != "draft") throw new Fail(400, $"Cannot create a listing in state \"{state}\".");
			var id = _s.NextId();
			var now = Util.Now;
			var listing = new JObject
			{
				["listing_id"] = id, ["state"] = state, ["user_id"] = user["user_id"], ["_shop_id"] = shop["shop_id"], ["creation_tsz"] = now,
				["original_creation_tsz"] = now, ["ending_tsz"] = now + 120 * 86400, ["last_modified_tsz"] = now, ["state_tsz"] = now,
				["price"] = price.ToString("F2", System.Globalization.CultureInfo.InvariantCulture), ["currency_code"] = shop["currency_code"] ?? "EUR",
				["quantity"] = quantity, ["sku"] = new JArray(), ["tags"] = new JArray(), ["materials"] = new JArray(), ["style"] = new JArray(),
				["url"] = $"{_base}listing/{id}", ["views"] = 0, ["num_favorers"] = 0, ["is_private"] = false, ["is_digital"] = false,
				["can_write_inventory"] = true, ["has_variations"] = false, ["should_auto_renew"] = false, ["non_taxable"] = false,
				["is_customizable"] = false, ["language"] = "de", ["item_dimension_unit"] = "cm",
			};
			Apply(r, listing, user);
			listing["inventory"] = new JObject
			{
				["products"] = new JArray(Product(string.Empty, new JArray(), price, quantity, true, listing)),
				["price_on_property"] = new JArray(), ["quantity_on_property"] = new JArray(), ["sku_on_property"] = new JArray()
			};
			_s.List("listings").Add(listing);
			return listing;
		}

		private JObject UpdateListing(Req r, JObject listing, JObject user)
		{
			if (listing.Value<string>("state") == "removed") throw new Fail(400, "Cannot update a listing in state \"removed\".");
			var state = r["state"];
			if (state != null && !new[] { "active", "inactive", "draft" }.Contains(state)) throw new Fail(400, $"Cannot set a listing to state \"{state}\".");
			if (state == "draft" && listing.Value<string>("state") != "draft") throw new Fail(400, "Only a draft listing can stay a draft");
			Apply(r, listing, user);
			if (state != null) SetState(listing, state);
			if (Util.Bool(r["renew"]) == true) listing["ending_tsz"] = Util.Now + 120 * 86400;
			listing["last_modified_tsz"] = Util.Now;
			return listing;
		}

		private static void SetState(JObject listing, string state)
		{
			listing["state"] = state;
			listing["state_tsz"] = Util.Now;
			listing["last_modified_tsz"] = Util.Now;
		}

		// ---- inventory ----

		private static JObject Money(decimal amount, string currency) => new JObject
		{
			["amount"] = (long)Math.Round(amount * 100), ["divisor"] = 100, ["currency_code"] = currency,
			["formatted_raw"] = amount.ToString("F2", System.Globalization.CultureInfo.InvariantCulture),
			["formatted_short"] = amount.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " " + currency,
			["formatted_long"] = amount.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " " + currency,
		};

		private JObject Product(string sku, JArray values, decimal price, long quantity, bool enabled, JObject listing) => new JObject
		{
			["product_id"] = _s.NextId(), ["property_values"] = values, ["sku"] = sku ?? string.Empty, ["is_deleted"] = false,
			["offerings"] = new JArray(new JObject
			{
				["offering_id"] = _s.NextId(), ["price"] = Money(price, listing.Value<string>("currency_code")), ["quantity"] = quantity,
				["is_enabled"] = enabled, ["is_deleted"] = false
			})
		};

		private static decimal Price(JToken price)
		{
			if (price is JObject money) return money.Value<decimal>("amount") / Math.Max(1, money.Value<decimal?>("divisor") ?? 1);
			return Util.Dec(price?.ToString()) ?? throw new Fail(400, "Offering price missing or not a number");
		}

		private JObject UpdateInventory(Req r, JObject listing)
		{
			if (r["products"] == null) throw new Fail(400, "Missing required param 'products'");
			JArray sent;
			try
			{
				sent = JArray.Parse(r["products"]);
			}
			catch (Exception e)
			{
				throw new Fail(400, "Invalid JSON in param 'products': " + e.Message);
			}
			if (sent.Count == 0) throw new Fail(400, "At least one product is required");
			var products = new JArray();
			var combinations = new HashSet<string>();
			var used = new HashSet<long>();
			foreach (var product in sent.OfType<JObject>())
			{
				var offerings = product["offerings"] as JArray;
				if (offerings == null || offerings.Count != 1) throw new Fail(400, "Each product must have exactly one offering");
				var offering = offerings[0];
				var price = Price(offering["price"]);
				if (price < 0.2m || price > 50000) throw new Fail(400, "Price must be between 0.20 and 50000.00");
				var quantity = offering.Value<long?>("quantity") ?? 0;
				if (quantity < 0 || quantity > 999) throw new Fail(400, "Quantity must be between 0 and 999");
				var values = new JArray();
				foreach (var value in (product["property_values"] as JArray ?? new JArray()).OfType<JObject>())
				{
					values.Add(PropertyValue(listing, value.Value<long>("property_id"), value["value_ids"]?.ToObject<long[]>(), value["values"]?.ToObject<string[]>(), value.Value<long?>("scale_id"), value.Value<string>("property_name")));
				}
				if (values.Count > 2) throw new Fail(400, "A product may have at most two property values");
				foreach (var value in values) used.Add(value.Value<long>("property_id"));
				var key = string.Join("|", values.Select(v => v["property_id"] + "=" + string.Join(",", v["value_ids"])));
				if (!combinations.Add(key)) throw new Fail(400, "Duplicate products with the same property values");
				products.Add(Product(product.Value<string>("sku"), values, price, quantity, offering.Value<bool?>("is_enabled") ?? true, listing));
			}
			var inventory = new JObject { ["products"] = products };
			foreach (var name in new[] { "price_on_property", "quantity_on_property", "sku_on_property" })
			{
				var ids = Util.Csv(r[name]).Select(Num).ToList();
				if (ids.Any(i => !used.Contains(i))) throw new Fail(400, $"{name} must name properties the products use");
				inventory[name] = new JArray(ids);
			}
			var enabled = products.Select(p => p["offerings"][0]).Where(o => o.Value<bool>("is_enabled")).ToList();
			listing["inventory"] = inventory;
			listing["quantity"] = enabled.Sum(o => o.Value<long>("quantity"));
			listing["price"] = (enabled.Count > 0 ? enabled.Min(o => Price(o["price"])) : Price(products[0]["offerings"][0]["price"])).ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
			listing["sku"] = new JArray(products.Select(p => p.Value<string>("sku")).Where(s => !string.IsNullOrEmpty(s)).Distinct());
			listing["has_variations"] = products.Count > 1;
			listing["last_modified_tsz"] = Util.Now;
			return inventory;
		}

		// ---- attributes (taxonomy property values) ----

		private JObject Property(JObject listing, long propertyId)
		{
			var properties = _s.Map("taxonomy_properties")[listing.Value<string>("taxonomy_id") ?? string.Empty] as JArray;
			if (properties == null) return null;
			return properties.FirstOrDefault(x => x.Value<long>("property_id") == propertyId) as JObject ?? throw new Fail(400, $"Property {propertyId} is not valid for this listing's taxonomy");
		}

		/// <summary>A property value with ids and names completed from the taxonomy (custom values get new ids).</summary>
		private JObject PropertyValue(JObject listing, long propertyId, long[] valueIds, string[] values, long? scaleId, string name)
		{
			if ((valueIds == null || valueIds.Length == 0) && (values == null || values.Length == 0)) throw new Fail(400, "Must specify value_ids or values");
			var property = Property(listing, propertyId);
			var possible = (property?["possible_values"] as JArray ?? new JArray()).ToList();
			var ids = new List<long>();
			var names = new List<string>();
			if (valueIds != null && valueIds.Length > 0)
			{
				foreach (var id in valueIds)
				{
					var known = possible.FirstOrDefault(v => v.Value<long>("value_id") == id);
					if (known == null && possible.Count > 0) throw new Fail(400, $"Invalid value_id {id} for property {propertyId}");
					ids.Add(id);
					names.Add(known?.Value<string>("name") ?? values?.ElementAtOrDefault(names.Count) ?? id.ToString());
				}
			}
			else
			{
				foreach (var value in values)
				{
					var known = possible.FirstOrDefault(v => string.Equals(v.Value<string>("name"), value, StringComparison.OrdinalIgnoreCase));
					ids.Add(known?.Value<long>("value_id") ?? CustomValueId(propertyId, value));
					names.Add(known?.Value<string>("name") ?? value);
				}
			}
			var scale = scaleId == null ? null : (property?["scales"] as JArray)?.FirstOrDefault(s => s.Value<long>("scale_id") == scaleId);
			if (scaleId != null && property != null && scale == null) throw new Fail(400, $"Invalid scale_id {scaleId} for property {propertyId}");
			return new JObject
			{
				["property_id"] = propertyId, ["property_name"] = property?.Value<string>("display_name") ?? property?.Value<string>("name") ?? name,
				["scale_id"] = scaleId, ["scale_name"] = scale?.Value<string>("display_name"), ["value_ids"] = new JArray(ids), ["values"] = new JArray(names)
			};
		}

		private long CustomValueId(long propertyId, string value)
		{
			var custom = _s.Map("custom_values");
			var key = propertyId + ":" + value.ToLowerInvariant();
			if (custom[key] == null) custom[key] = _s.NextId();
			return custom.Value<long>(key);
		}

		private IEnumerable<JToken> Attributes(JObject listing) => _s.List("attributes").Where(a => a.Value<long>("_listing_id") == listing.Value<long>("listing_id"));

		private JObject SetAttribute(Req r, JObject listing, long propertyId)
		{
			var value = PropertyValue(listing, propertyId, Util.Csv(r["value_ids"]).Select(Num).ToArray(), Util.Csv(r["values"]), Util.Long(r["scale_id"]), null);
			Attributes(listing).Where(a => a.Value<long>("property_id") == propertyId).ToList().ForEach(a => a.Remove());
			value["_listing_id"] = listing["listing_id"];
			_s.List("attributes").Add(value);
			return value;
		}

		// ---- translations ----

		private JObject Translate(Req r, JObject listing, string language, bool create)
		{
			if (!Languages.Contains(language)) throw new Fail(400, $"Invalid language '{language}'");
			var translations = listing["_translations"] as JObject ?? (JObject)(listing["_translations"] = new JObject());
			if (create && translations[language] != null) throw new Fail(400, $"A translation for language '{language}' already exists");
			var translation = translations[language] as JObject ?? new JObject { ["listing_id"] = listing["listing_id"], ["language"] = language };
			if (r["title"] != null) translation["title"] = r["title"];
			if (r["description"] != null) translation["description"] = r["description"];
			if (r["tags"] != null) translation["tags"] = new JArray(Util.Csv(r["tags"]));
			if ((translation["tags"] as JArray)?.Count > 13) throw new Fail(400, "A listing may have at most 13 tags");
			translations[language] = translation;
			return translation;
		}

		// ---- images ----

		private IEnumerable<JToken> Images(JObject listing)
			=> _s.List("images").Where(i => i.Value<long>("listing_id") == listing.Value<long>("listing_id")).OrderBy(i => i.Value<int>("rank")).ToList();

		private JObject UploadImage(Req r, JObject listing, JObject user)
		{
			var images = Images(listing).ToList();
			JObject image;
			if (Util.Long(r["listing_image_id"]) is long existing)
			{
				var source = _s.List("images").FirstOrDefault(i => i.Value<long>("listing_image_id") == existing) as JObject ?? throw new Fail(404, "Image not found");
				var owner = _s.List("listings").FirstOrDefault(l => l.Value<long>("listing_id") == source.Value<long>("listing_id"));
				if (owner?.Value<long>("user_id") != user.Value<long>("user_id")) throw new Fail(403, "You do not have permission to use this image");
				if (source.Value<long>("listing_id") == listing.Value<long>("listing_id")) return source;
				image = (JObject)source.DeepClone();
			}
			else
			{
				if (!r.Files.TryGetValue("image", out var data) || data.Length == 0) throw new Fail(400, "Missing required param 'image'");
				image = new JObject { ["_file"] = Util.Token(8) };
				File.WriteAllBytes(Path.Combine(_imageDir, image.Value<string>("_file")), data);
				image["_type"] = data.Length > 3 && data[0] == 0x89 ? "image/png" : data[0] == 'G' ? "image/gif" : data[0] == 'B' ? "image/bmp" : data[0] == 0xFF ? "image/jpeg" : "application/octet-stream";
			}
			if (images.Count >= 10) throw new Fail(400, "A listing may have at most 10 images");
			var id = _s.NextId();
			var rank = (int)(Util.Long(r["rank"]) ?? 0);
			rank = rank < 1 || rank > images.Count + 1 ? images.Count + 1 : rank;
			foreach (var other in images.Where(i => i.Value<int>("rank") >= rank)) other["rank"] = other.Value<int>("rank") + 1;
			image["listing_image_id"] = id;
			image["listing_id"] = listing["listing_id"];
			image["rank"] = rank;
			image["creation_tsz"] = Util.Now;
			// Every size URL points at the same stored upload, unchanged. Etsy serves resized
			// images for the smaller sizes.
			foreach (var size in new[] { "75x75", "170x135", "570xN", "fullxfull" }) image["url_" + size] = $"{_base}images/{id}";
			_s.List("images").Add(image);
			return image;
		}

		private void ServeImage(Req req, string id)
		{
			var image = _s.List("images").FirstOrDefault(i => i.Value<string>("listing_image_id") == id) ?? throw new Fail(404, "Image not found");
			req.Reply(200, File.ReadAllBytes(Path.Combine(_imageDir, image.Value<string>("_file"))), image.Value<string>("_type"));
		}
	}
}
