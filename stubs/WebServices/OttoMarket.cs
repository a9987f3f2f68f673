// Stand-in for the OTTO Market partner API's token service (POST v1/token, form: username, password,
// grant_type=password, client_id=token-otto-api), for local runs and tests, not OTTO. Partner logins live in
// ottomarket.json of the data folder: {"partners": [{"username", "password"}]}. A known login gets a new bearer
// token (kept in the file); anything else gets 400/401 with an OAuth error.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class OttoMarket : IService
	{
		private readonly Store _s;

		public OttoMarket(string data)
		{
			_s = new Store(data, "ottomarket.json");
		}

		public string Describe => "OTTO Market partner API (OttoMarketBaseUrl = this): POST v1/token (password grant)";

		public void Handle(Req req)
		{
			if (req.Method != "POST" || string.Join("/", req.Path) != "v1/token")
			{
				req.Reply(404, "not found");
				return;
			}
			if (req["grant_type"] != "password" || req["client_id"] != "token-otto-api")
			{
				req.Json(400, new JObject { ["error"] = "unsupported_grant_type" });
				return;
			}
			lock (_s)
			{
				var partner = _s.List("partners").OfType<JObject>().FirstOrDefault(p => p.Value<string>("username") == req["username"] && p.Value<string>("password") == req["password"]);
				if (partner == null)
				{
					req.Json(401, new JObject { ["error"] = "invalid_grant", ["error_description"] = "Invalid user credentials" });
					return;
				}
				var token = Util.Token(24);
				_s.Map("tokens")[token] = new JObject { ["username"] = req["username"], ["expires"] = Util.Now + 1800 };
				_s.Save();
				req.Json(200, new JObject { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 1800 });
			}
		}
	}
}
