// Stand-in for the Breuninger merchant API's login check (GET merchants/{merchant}/channels/{channel}, HTTP basic
// auth), for local runs and tests, not Breuninger. Accounts live in breuninger.json of the data folder:
//   {"merchants": [{"merchant", "user", "password", "channels": ["de", ...]}]}
// 200 with the channel for a known merchant, its channel and its login; 401 for a wrong login, 404 otherwise.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Breuninger : IService
	{
		private readonly Store _s;

		public Breuninger(string data)
		{
			_s = new Store(data, "breuninger.json");
		}

		public string Describe => "Breuninger merchant API (BreuningerBaseUrl = this): GET merchants/{no}/channels/{channel}, basic auth";

		public void Handle(Req req)
		{
			if (req.Method != "GET" || req.Path.Length != 4 || req.Path[0] != "merchants" || req.Path[2] != "channels")
			{
				req.Reply(404, "not found");
				return;
			}
			JObject merchant;
			lock (_s)
				merchant = _s.List("merchants").OfType<JObject>().FirstOrDefault(m => m.Value<string>("merchant") == req.Path[1]);
			var login = req.Basic();
			if (merchant == null || login == null || login.Item1 != merchant.Value<string>("user") || login.Item2 != merchant.Value<string>("password"))
				req.Json(401, new JObject { ["error"] = "unauthorized" });
			else if (!(merchant["channels"] as JArray ?? new JArray()).Any(c => (string)c == req.Path[3]))
				req.Json(404, new JObject { ["error"] = "unknown channel " + req.Path[3] });
			else
				req.Json(200, new JObject { ["merchant"] = req.Path[1], ["channel"] = req.Path[3] });
		}
	}
}
