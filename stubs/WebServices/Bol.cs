// Stand-in for the Bol login service (client-credentials token) and the Bol retailer API's order calls, for local
// runs and tests, not Bol. Clients and their orders live in bol.json of the data folder ({"clients": [{"client_id",
// "client_secret", "orders": [order objects as the order details call answers them: orderId, orderPlacedDateTime,
// billingDetails, shipmentDetails, orderItems[{orderItemId, fulfilment{method}, offer, product, quantity,
// quantityShipped, quantityCancelled, unitPrice}]]}]}).
//   POST bol/login/token?grant_type=client_credentials (basic auth client id:secret)
//   GET bol/retailer/orders?fulfilment-method=FBR|FBB|ALL&status=OPEN|SHIPPED|ALL&page=N (50 a page)
//   GET bol/retailer/orders/{orderId}
// Retailer calls need "Authorization: Bearer <token>" and an Accept of application/vnd.retailer.v<N>+json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Bol : IService
	{
		private const int PageSize = 50;

		private readonly Store _s;
		private readonly Dictionary<string, Tuple<string, DateTime>> _tokens = new Dictionary<string, Tuple<string, DateTime>>();

		public Bol(string data)
		{
			_s = new Store(data, "bol.json");
		}

		public string Describe => "Bol: login/token (BolLoginUrl), retailer/orders list and details (BolBaseUrl)";

		public void Handle(Req req)
		{
			lock (_s)
			{
				var path = string.Join("/", req.Path);
				if (path == "login/token") Token(req);
				else if (req.Path.Length <= 3 && path.StartsWith("retailer/orders") && req.Path[1] == "orders" && req.Method == "GET") Orders(req);
				else Problem(req, 404, "Not Found", "No resource " + path);
			}
		}

		private void Token(Req req)
		{
			var basic = req.Basic();
			var client = basic == null ? null : _s.List("clients").FirstOrDefault(c => c.Value<string>("client_id") == basic.Item1 && c.Value<string>("client_secret") == basic.Item2);
			if (req.Method != "POST" || req["grant_type"] != "client_credentials")
				req.Json(400, new JObject { ["error"] = "unsupported_grant_type" });
			else if (client == null)
				req.Json(401, new JObject { ["error"] = "invalid_client", ["error_description"] = "Bad client credentials" });
			else
			{
				var token = Util.Token(24);
				_tokens[token] = Tuple.Create(basic.Item1, DateTime.UtcNow.AddSeconds(299));
				req.Json(200, new JObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = 299, ["scope"] = "RETAILER" });
			}
		}

		private void Orders(Req req)
		{
			var header = req.Header("Authorization") ?? string.Empty;
			var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : string.Empty;
			if (!_tokens.TryGetValue(token, out var entry) || entry.Item2 < DateTime.UtcNow)
			{
				Problem(req, 401, "Unauthorized", "No valid access token");
				return;
			}
			var accept = Regex.Match(req.Header("Accept") ?? string.Empty, @"application/vnd\.retailer\.v\d+\+json");
			if (!accept.Success)
			{
				Problem(req, 406, "Not Acceptable", "Accept an application/vnd.retailer.v<N>+json media type");
				return;
			}
			var orders = (_s.List("clients").First(c => c.Value<string>("client_id") == entry.Item1)["orders"] as JArray ?? new JArray()).Cast<JObject>();
			if (req.Path.Length == 3)
			{
				var order = orders.FirstOrDefault(o => o.Value<string>("orderId") == req.Path[2]);
				if (order == null) Problem(req, 404, "Not Found", $"Order {req.Path[2]} not found");
				else Reply(req, 200, order);
				return;
			}
			var method = req["fulfilment-method"] ?? "FBR";
			var status = req["status"] ?? "OPEN";
			var page = Util.Long(req["page"] ?? "1") ?? 0;
			if (!new[] { "FBR", "FBB", "ALL" }.Contains(method) || !new[] { "OPEN", "SHIPPED", "ALL" }.Contains(status) || page < 1)
			{
				Problem(req, 400, "Bad Request", "Invalid fulfilment-method, status or page");
				return;
			}
			var list = orders.Where(o => o["orderItems"].Any(i => (method == "ALL" || i["fulfilment"]?.Value<string>("method") == method)
				&& (status == "ALL" || (i.Value<int>("quantityShipped") + i.Value<int>("quantityCancelled") < i.Value<int>("quantity")) == (status == "OPEN"))))
				.Skip((int)(page - 1) * PageSize).Take(PageSize)
				.Select(o => new JObject { ["orderId"] = o["orderId"], ["orderPlacedDateTime"] = o["orderPlacedDateTime"],
					["orderItems"] = new JArray(o["orderItems"].Select(i => new JObject { ["orderItemId"] = i["orderItemId"], ["quantity"] = i["quantity"] })) }).ToList();
			Reply(req, 200, list.Count == 0 ? new JObject() : new JObject { ["orders"] = new JArray(list) });
		}

		/// <summary>
		/// The Content-Type is always labelled v9, whatever version the Accept header asked for;
		/// Bol answers in the version that was requested.
		/// </summary>
		private static void Reply(Req req, int status, JObject body) => req.Reply(status, body.ToString(Newtonsoft.Json.Formatting.None), "application/vnd.retailer.v9+json");

		private static void Problem(Req req, int status, string title, string detail)
			=> req.Reply(status, new JObject { ["type"] = "https://api.bol.com/problems", ["title"] = title, ["status"] = status, ["detail"] = detail }.ToString(Newtonsoft.Json.Formatting.None), "application/problem+json");
	}
}
