// Stand-in for DHL's public shipment tracking page (GET set_identcodes.do?idc=CODE&lang=de), for local runs and
// tests, not DHL: the shipments and their events live in dhl.json of the data folder
//   {"shipments": {"CODE": ["event text", ...]}}  (oldest first)
// and the page shows the code with its events, newest first, or a notice that the code is unknown.
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Dhl : IService
	{
		private readonly Store _s;

		public Dhl(string data)
		{
			_s = new Store(data, "dhl.json");
		}

		public string Describe => "DHL tracking page (DhlTrackingUrl = this): set_identcodes.do?idc=, events from dhl.json";

		public void Handle(Req req)
		{
			if (req.Method != "GET" || string.Join("/", req.Path) != "set_identcodes.do")
			{
				req.Reply(404, "not found");
				return;
			}
			var code = req["idc"] ?? string.Empty;
			string[] events;
			lock (_s)
				events = (_s.Map("shipments")[code] as JArray)?.Select(e => (string)e).Reverse().ToArray();
			var body = events == null
				? "<p>Zu der Sendungsnummer " + WebUtility.HtmlEncode(code) + " liegen keine Informationen vor.</p>"
				: "<h1>Sendung " + WebUtility.HtmlEncode(code) + "</h1><ul>" + string.Concat(events.Select(e => "<li>" + WebUtility.HtmlEncode(e) + "</li>")) + "</ul>";
			req.Reply(200, "<html><head><title>Sendungsverfolgung</title></head><body>" + body + "</body></html>", "text/html; charset=utf-8");
		}
	}
}
