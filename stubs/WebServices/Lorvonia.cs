// Stand-in for the Lorvonia merchant API's order list, for local runs and tests, not Lorvonia. Merchants and their
// orders live in lorvonia.json of the data folder ({"merchants": [{"login", "password", "orders": [order objects
// with the API's field names: id, status, created, total, shipping_cost, billing_address, shipping_address,
// items[{sku, title, quantity, price, vat}]]}]}).
//   GET lorvonia/v1/orders?since=yyyy-MM-dd (basic auth login:password): the merchant's orders created since that day
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Lorvonia : IService
	{
		private readonly Store _s;

		public Lorvonia(string data)
		{
			_s = new Store(data, "lorvonia.json");
		}

		public string Describe => "Lorvonia merchant API (LorvoniaBaseUrl): v1/orders?since=";

		public void Handle(Req req)
		{
			lock (_s)
			{
				var basic = req.Basic();
				var merchant = basic == null ? null : _s.List("merchants").FirstOrDefault(m => m.Value<string>("login") == basic.Item1 && m.Value<string>("password") == basic.Item2);
				if (string.Join("/", req.Path) != "v1/orders" || req.Method != "GET")
					req.Json(404, new JObject { ["error"] = "not found" });
				else if (merchant == null)
					req.Json(401, new JObject { ["error"] = "invalid login or password" });
				else if (!DateTime.TryParseExact(req["since"] ?? string.Empty, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var since))
					req.Json(400, new JObject { ["error"] = "missing or invalid parameter since (yyyy-MM-dd)" });
				else
					req.Json(200, new JArray((merchant["orders"] as JArray ?? new JArray()).Where(o => o.Value<DateTime>("created") >= since)));
			}
		}
	}
}
