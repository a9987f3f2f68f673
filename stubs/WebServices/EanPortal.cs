// Stand-in for the vendor's EAN portal (POST upload.php, form licencekey and data: a JSON list of {ean, marketplace,
// portalkategorie}), for local runs and tests, not the portal: it pools the uploaded EANs with their marketplace
// category per licence key in eanportal.json of the data folder ({"eans": [{ean, marketplace, portalkategorie,
// licencekey}]}); an upload without a licence key answers 403, unreadable data 400. GET ?ean= lists what is pooled
// for an EAN (the categories all customers gave it).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class EanPortal : IService
	{
		private readonly Store _s;

		public EanPortal(string data)
		{
			_s = new Store(data, "eanportal.json");
		}

		public string Describe => "EAN portal (EanPortalUrl = this + upload.php): POST licencekey, data; GET ?ean= lists the pooled categories";

		public void Handle(Req req)
		{
			lock (_s)
			{
				var eans = _s.List("eans");
				if (req.Method == "GET")
				{
					req.Json(200, new JArray(eans.Where(e => e.Value<string>("ean") == req["ean"]).Select(e => new JObject { ["marketplace"] = e["marketplace"], ["portalkategorie"] = e["portalkategorie"] })));
					return;
				}
				var key = req["licencekey"];
				if (string.IsNullOrEmpty(key))
				{
					req.Reply(403, "licence key missing");
					return;
				}
				JArray data;
				try
				{
					data = JArray.Parse(req["data"] ?? string.Empty);
				}
				catch (Newtonsoft.Json.JsonException)
				{
					req.Reply(400, "data is no JSON list");
					return;
				}
				foreach (var entry in data.OfType<JObject>().Where(e => !string.IsNullOrWhiteSpace(e.Value<string>("ean"))))
				{
					var known = eans.FirstOrDefault(e => e.Value<string>("ean") == entry.Value<string>("ean") && e.Value<string>("marketplace") == entry.Value<string>("marketplace") && e.Value<string>("licencekey") == key);
					if (known == null)
						eans.Add(known = new JObject { ["ean"] = entry["ean"], ["marketplace"] = entry["marketplace"], ["licencekey"] = key });
					known["portalkategorie"] = entry["portalkategorie"];
				}
				_s.Save();
				req.Json(200, new JObject { ["stored"] = data.Count });
			}
		}
	}
}
