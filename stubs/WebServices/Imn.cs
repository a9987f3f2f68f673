// Stand-in for the International Marketplace Network API's merchant lookup (GET merchants/{code}, bearer primary
// token), for local runs and tests, not the network. Merchants live in imn.json of the data folder:
//   {"merchants": [{"code", "primary_token", "name"}]}
// 200 with the merchant when code and token belong together, 401 for a wrong token, 404 for an unknown code.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Imn : IService
	{
		private readonly Store _s;

		public Imn(string data)
		{
			_s = new Store(data, "imn.json");
		}

		public string Describe => "International Marketplace Network API (ImnBaseUrl = this): GET merchants/{code}, bearer token";

		public void Handle(Req req)
		{
			if (req.Method != "GET" || req.Path.Length != 2 || req.Path[0] != "merchants")
			{
				req.Reply(404, "not found");
				return;
			}
			JObject merchant;
			lock (_s)
				merchant = _s.List("merchants").OfType<JObject>().FirstOrDefault(m => m.Value<string>("code") == req.Path[1]);
			var auth = req.Header("Authorization") ?? string.Empty;
			if (merchant == null)
				req.Json(404, new JObject { ["error"] = "unknown merchant" });
			else if (!auth.StartsWith("Bearer ", StringComparison.Ordinal) || auth.Substring(7).Trim() != merchant.Value<string>("primary_token"))
				req.Json(401, new JObject { ["error"] = "invalid token" });
			else
				req.Json(200, new JObject { ["code"] = merchant["code"], ["name"] = merchant["name"] });
		}
	}
}
