// Stand-in for the vendor's EAN portal (what EanPortalUploader in 001 posts to), for local runs and tests, not the
// real portal. Keeps the posted EAN/marketplace/portal-category entries per licence key, each once, in
// eanportal.json of the data folder:
//   POST eanportal/upload.php licencekey= data=[{ean, marketplace, portalkategorie}, ...]
//   GET  eanportal/upload.php?licencekey=   the entries stored for that key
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

		public string Describe => "EAN portal (EanPortalUrl = .../eanportal/upload.php): POST licencekey, data; GET ?licencekey= lists the entries";

		public void Handle(Req req)
		{
			lock (_s)
			{
				var entries = _s.Map("entries");
				var list = entries[req["licencekey"] ?? string.Empty] as JArray ?? new JArray();
				if (req.Method == "GET")
				{
					req.Json(200, list);
					return;
				}
				JArray posted;
				try
				{
					posted = JArray.Parse(req["data"] ?? string.Empty);
				}
				catch (Newtonsoft.Json.JsonException)
				{
					req.Reply(400, "data is no JSON array");
					return;
				}
				foreach (var entry in posted.Where(e => !list.Any(l => JToken.DeepEquals(l, e))))
					list.Add(entry);
				entries[req["licencekey"] ?? string.Empty] = list;
				_s.Save();
				req.Reply(200, "ok");
			}
		}
	}
}
