// Stand-in for the signed seller APIs of Kaufland (Hitmeister, headers Shop-Client-Key/-Timestamp/-Signature,
// GET info/storefront) and Metro Markets (headers X-Client-Id/-Timestamp/-Signature, GET storefronts), for local
// runs and tests, not those services; one instance per marketplace. Clients live in <name>.json of the data folder:
//   {"clients": [{"client_key", "secret_key", "storefronts": ["de", ...]}]}
// A request counts when its client key is known and its signature is the hex HMAC-SHA256, under the client's
// secret key, of "METHOD\nURL\nBODY\nTIMESTAMP" (URL as requested); otherwise 401.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class SellerApi : IService
	{
		private readonly Store _s;
		private readonly string _name;
		private readonly string[] _headers;

		/// <param name="headers">client key, timestamp and signature header names</param>
		public SellerApi(string data, string name, params string[] headers)
		{
			_s = new Store(data, name + ".json");
			_name = name;
			_headers = headers;
		}

		public string Describe => $"{_name} seller API (signed with {string.Join("/", _headers)}): GET info/storefront ({{data: [...]}}), GET storefronts ([{{country}}])";

		public void Handle(Req req)
		{
			JObject client;
			lock (_s)
				client = _s.List("clients").OfType<JObject>().FirstOrDefault(c => c.Value<string>("client_key") == req.Header(_headers[0]));
			if (client == null || req.Header(_headers[2]) != Sign(client.Value<string>("secret_key"), $"{req.Method}\n{req.Ctx.Request.Url.AbsoluteUri}\n{req.Text}\n{req.Header(_headers[1])}"))
			{
				req.Json(401, new JObject { ["message"] = "Invalid client key or signature" });
				return;
			}
			var storefronts = client["storefronts"] as JArray ?? new JArray();
			var path = string.Join("/", req.Path.SkipWhile(p => p != "info" && p != "storefronts"));
			if (req.Method == "GET" && path == "info/storefront")
				req.Json(200, new JObject { ["data"] = storefronts });
			else if (req.Method == "GET" && path == "storefronts")
				req.Json(200, new JArray(storefronts.Select(s => new JObject { ["country"] = s })));
			else
				req.Reply(404, "not found");
		}

		private static string Sign(string secret, string text)
		{
			using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret ?? string.Empty)))
				return string.Concat(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
		}
	}
}
