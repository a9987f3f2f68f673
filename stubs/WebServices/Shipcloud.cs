// Stand-in for the Shipcloud API's carrier list (GET v1/carriers, the API key as basic-auth user), for local runs
// and tests, not Shipcloud. Accounts live in shipcloud.json of the data folder:
//   {"accounts": [{"api_key", "carriers": ["dhl", "ups", ...]}]}
// 200 with the account's carriers [{"name"}] for a known key, 401 for another.
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Shipcloud : IService
	{
		private readonly Store _s;

		public Shipcloud(string data)
		{
			_s = new Store(data, "shipcloud.json");
		}

		public string Describe => "Shipcloud API (ShipcloudBaseUrl = this): GET v1/carriers, API key as basic-auth user";

		public void Handle(Req req)
		{
			if (req.Method != "GET" || string.Join("/", req.Path) != "v1/carriers")
			{
				req.Reply(404, "not found");
				return;
			}
			var auth = req.Header("Authorization") ?? string.Empty;
			var key = auth.StartsWith("Basic ", StringComparison.Ordinal) ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim())).Split(':')[0] : null;
			JObject account;
			lock (_s)
				account = _s.List("accounts").OfType<JObject>().FirstOrDefault(a => !string.IsNullOrEmpty(key) && a.Value<string>("api_key") == key);
			if (account == null)
				req.Json(401, new JObject { ["errors"] = new JArray("unauthorized") });
			else
				req.Json(200, new JArray(((JArray)account["carriers"] ?? new JArray()).Select(c => new JObject { ["name"] = c })));
		}
	}
}
