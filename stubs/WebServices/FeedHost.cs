// Stand-in for the vendor's feed host (what FeedUploadTask in 004 talks to), for local runs and tests, not the
// real host. Per key/shop it keeps a CSV feed (name, header, rows by id, in order) and uploaded files, in
// feeds.json of the data folder, and serves them:
//   POST feed/{key}/{shop}/create name=   .../purge   .../setheader header=   .../add id= row=   .../delete id=
//   POST feed/{key}/{shop}/upload name= content=     GET feed/{key}/{shop}/{file}: that file, or the feed named so
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class FeedHost : IService
	{
		private readonly Store _s;

		public FeedHost(string data)
		{
			_s = new Store(data, "feeds.json");
		}

		public string Describe => "feed host (FeedHostUrl = the root above, without feed/): create, purge, setheader, add, delete, upload; GET serves the feed text";

		public void Handle(Req req)
		{
			if (req.Path.Length != 3)
			{
				req.Reply(404, "unknown path");
				return;
			}
			lock (_s)
			{
				var key = req.Path[0] + "/" + req.Path[1];
				var feed = _s.Map("feeds")[key] as JObject;
				if (req.Method == "GET")
				{
					var file = feed?["files"]?[req.Path[2]];
					if (file != null) req.Reply(200, (string)file, "text/csv; charset=utf-8");
					else if (feed != null && feed.Value<string>("name") == req.Path[2])
						req.Reply(200, string.Join("\r\n", new[] { feed.Value<string>("header") ?? string.Empty }.Concat(((JObject)feed["rows"]).Properties().Select(p => (string)p.Value))), "text/csv; charset=utf-8");
					else req.Reply(404, "no such feed");
					return;
				}
				if (req.Method != "POST")
				{
					req.Reply(405, "POST only");
					return;
				}
				if (feed == null) _s.Map("feeds")[key] = feed = new JObject { ["name"] = null, ["header"] = string.Empty, ["rows"] = new JObject(), ["files"] = new JObject() };
				var rows = (JObject)feed["rows"];
				switch (req.Path[2])
				{
					case "create":
						if (string.IsNullOrEmpty(req["name"])) { req.Reply(400, "name missing"); return; }
						feed["name"] = req["name"];
						break;
					case "purge": rows.RemoveAll(); break;
					case "setheader": feed["header"] = req["header"] ?? string.Empty; break;
					case "add":
						if (string.IsNullOrEmpty(req["id"])) { req.Reply(400, "id missing"); return; }
						rows[req["id"]] = req["row"] ?? string.Empty;
						break;
					case "delete":
						if (!rows.Remove(req["id"] ?? string.Empty)) { req.Reply(404, "no such row"); return; }
						break;
					case "upload":
						if (string.IsNullOrEmpty(req["name"])) { req.Reply(400, "name missing"); return; }
						feed["files"][req["name"]] = req["content"] ?? string.Empty;
						break;
					default:
						req.Reply(404, "unknown action");
						return;
				}
				_s.Save();
				req.Reply(200, "ok");
			}
		}
	}
}
