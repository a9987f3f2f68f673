// Stand-in for the ManoMano seller web service (GET {base}?login=&password=&method=...), for local runs and tests,
// not ManoMano. Accounts and their orders live in manomano.json of the data folder ({"accounts": [{"login",
// "password", "orders": [order objects with the XML field names: order_ref, status, order_time, total_price,
// billing_address{...}, products[{sku, quantity, price, ...}], ...]}]}); a test seeds orders there.
// Answers <content><code/><message/><datas/></content>: code 0 ok, 1 wrong login or password, 2 order not found
// or not in a state that allows the call, 3 missing parameter or unknown method.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class ManoMano : IService
	{
		private const int Pending = 1, Rejected = 2, Preparation = 3, Shipped = 4, Refunding = 6;

		private readonly Store _s;

		public ManoMano(string data)
		{
			_s = new Store(data, "manomano.json");
		}

		public string Describe => "ManoMano web service (ManoManoBaseUrl): get_orders, get_last_orders, accept_order, refuse_order, create_shipping, add_invoice, create_refund";

		public void Handle(Req req)
		{
			lock (_s)
			{
				var account = _s.List("accounts").FirstOrDefault(a => a.Value<string>("login") == req["login"] && a.Value<string>("password") == req["password"]
					&& !string.IsNullOrEmpty(req["login"]));
				if (account == null)
				{
					Answer(req, 1, "Invalid login or password");
					return;
				}
				var orders = account["orders"] as JArray ?? (JArray)(account["orders"] = new JArray());
				var method = req["method"];
				if (method == "get_orders")
				{
					Answer(req, 0, "OK", orders.Where(o => o.Value<int>("status") == Pending));
					return;
				}
				if (method == "get_last_orders")
				{
					if (!DateTime.TryParseExact(req["date_order_from"] ?? string.Empty, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var from))
					{
						Answer(req, 3, "Missing or invalid parameter date_order_from (yyyy-MM-dd)");
						return;
					}
					Answer(req, 0, "OK", orders.Where(o => DateTime.TryParse(o.Value<string>("order_time"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var t) && t >= from));
					return;
				}
				if (!new[] { "accept_order", "refuse_order", "create_shipping", "add_invoice", "create_refund" }.Contains(method))
				{
					Answer(req, 3, $"Unknown method '{method}'");
					return;
				}
				var order = orders.FirstOrDefault(o => o.Value<string>("order_ref") == req["order_ref"]) as JObject;
				if (string.IsNullOrEmpty(req["order_ref"]))
				{
					Answer(req, 3, "Missing parameter order_ref");
					return;
				}
				if (order == null)
				{
					Answer(req, 2, $"Order {req["order_ref"]} not found");
					return;
				}
				var status = order.Value<int>("status");
				string error = null;
				switch (method)
				{
					case "accept_order":
					case "refuse_order":
						if (status != Pending) error = $"Order {req["order_ref"]} is not pending (status {status})";
						else order["status"] = method == "accept_order" ? Preparation : Rejected;
						break;
					case "create_shipping":
						error = Ship(req, order, status);
						break;
					case "add_invoice":
						if (string.IsNullOrEmpty(req["invoice"])) error = "Missing parameter invoice";
						else order["invoice"] = req["invoice"];
						break;
					case "create_refund":
						error = Refund(req, order, status);
						break;
				}
				if (error == null)
				{
					order["update_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
					_s.Save();
				}
				Answer(req, error == null ? 0 : error.StartsWith("Missing") ? 3 : 2, error ?? "OK");
			}
		}

		private static string Ship(Req req, JObject order, int status)
		{
			var number = req["tracking_number"];
			if (string.IsNullOrEmpty(number)) return "Missing parameter tracking_number";
			var trackings = order["trackings"] as JArray ?? (JArray)(order["trackings"] = new JArray());
			if (trackings.Any(t => t.Value<string>("tracking_number") == number)) return $"Tracking number {number} already in package";
			if (status != Preparation && status != Shipped) return $"Order {order["order_ref"]} cannot be shipped in status {status}";
			var skus = (order["products"] as JArray ?? new JArray()).Select(p => p.Value<string>("sku")).ToList();
			var items = new JArray();
			for (var i = 1; req[$"products[{i}][sku]"] != null; i++)
			{
				if (!skus.Contains(req[$"products[{i}][sku]"])) return $"Product {req[$"products[{i}][sku]"]} is not part of order {order["order_ref"]}";
				items.Add(new JObject { ["sku"] = req[$"products[{i}][sku]"], ["quantity"] = req[$"products[{i}][quantity]"], ["shipping_date"] = req[$"products[{i}][shipping_date]"] });
			}
			trackings.Add(new JObject { ["tracking_number"] = number, ["tracking_url"] = req["tracking_url"], ["carrier"] = req["carrier"], ["products"] = items });
			order["status"] = Shipped;
			return null;
		}

		private static string Refund(Req req, JObject order, int status)
		{
			if (string.IsNullOrEmpty(req["sku"]) || string.IsNullOrEmpty(req["quantity"])) return "Missing parameter sku or quantity";
			if (status == Pending || status == Rejected) return $"Order {order["order_ref"]} cannot be refunded in status {status}";
			var product = (order["products"] as JArray ?? new JArray()).FirstOrDefault(p => p.Value<string>("sku") == req["sku"]);
			if (product == null) return $"Product {req["sku"]} is not part of order {order["order_ref"]}";
			var refunds = order["refunds"] as JArray ?? (JArray)(order["refunds"] = new JArray());
			var already = refunds.Where(r => r.Value<string>("sku") == req["sku"]).Sum(r => r.Value<int>("quantity"));
			if (!int.TryParse(req["quantity"], out var quantity) || quantity < 1 || already + quantity > (int)(Util.Dec(product.Value<string>("quantity")) ?? 0))
				return $"Quantity {req["quantity"]} exceeds the refundable quantity of {req["sku"]}";
			refunds.Add(new JObject { ["sku"] = req["sku"], ["quantity"] = quantity, ["shipping_price"] = req["shipping_price"] });
			order["status"] = Refunding;
			return null;
		}

		private static void Answer(Req req, int code, string message, System.Collections.Generic.IEnumerable<JToken> orders = null)
		{
			var content = new XElement("content", new XElement("code", code), new XElement("message", message),
				new XElement("datas", (orders ?? new JToken[0]).Select(o => ToXml("order", o))));
			req.Xml(200, new XDeclaration("1.0", "utf-8", null) + Environment.NewLine + content);
		}

		/// <summary>JSON to the service's XML: objects become child elements, arrays repeat the singular name.</summary>
		private static XElement ToXml(string name, JToken token)
		{
			switch (token)
			{
				case JObject o:
					return new XElement(name, o.Properties().Where(p => p.Name != "trackings" && p.Name != "refunds" && p.Name != "invoice").Select(p => ToXml(p.Name, p.Value)));
				case JArray a:
					return new XElement(name, a.Select(i => ToXml(name.EndsWith("s") ? name.Substring(0, name.Length - 1) : name, i)));
				default:
					return new XElement(name, token.Type == JTokenType.Null ? string.Empty : token.ToString());
			}
		}
	}
}
