// Stand-in for Allegro's OAuth device flow (the sign-in AllegroConnector's access check runs), for local runs and
// tests, not Allegro. Clients live in allegro.json of the data folder ({"clients": [{"client_id", "client_secret"}]}),
// device codes and tokens in memory.
//   POST allegro/auth/oauth/device (basic auth client id:secret, client_id)     device code, user code, verification URI
//   GET  allegro/auth/oauth/verify?user_code=   the browser step: the seller confirms the device
//   POST allegro/auth/oauth/token (basic auth, grant_type device code, device_code)   the token once confirmed
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Allegro : IService
	{
		private const string DeviceGrant = "urn:ietf:params:oauth:grant-type:device_code";

		private class Device
		{
			public string ClientId, UserCode;
			public DateTime Expires;
			public bool Confirmed;
		}

		private readonly Store _s;
		private readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();

		public Allegro(string data)
		{
			_s = new Store(data, "allegro.json");
		}

		public string Describe => "Allegro: auth/oauth/ (AllegroAuthUrl) device, verify (browser confirmation), token";

		public void Handle(Req req)
		{
			lock (_s)
			{
				var path = string.Join("/", req.Path);
				var basic = req.Basic();
				var client = basic == null ? null : _s.List("clients").FirstOrDefault(c => c.Value<string>("client_id") == basic.Item1 && c.Value<string>("client_secret") == basic.Item2);
				if (path == "auth/oauth/verify" && req.Method == "GET") Verify(req);
				else if (req.Method != "POST" || (path != "auth/oauth/device" && path != "auth/oauth/token")) req.Reply(404, "not found");
				else if (client == null) req.Json(401, new JObject { ["error"] = "invalid_client", ["error_description"] = "Bad client credentials" });
				else if (path == "auth/oauth/device") NewDevice(req, basic.Item1);
				else Token(req, basic.Item1);
			}
		}

		private void NewDevice(Req req, string clientId)
		{
			if (req["client_id"] != clientId)
			{
				req.Json(400, new JObject { ["error"] = "invalid_request", ["error_description"] = "client_id does not match the credentials" });
				return;
			}
			var code = Util.Token(16);
			var device = new Device { ClientId = clientId, UserCode = Util.Token(4).ToUpperInvariant(), Expires = DateTime.UtcNow.AddSeconds(300) };
			_devices[code] = device;
			var verify = req.Base + "auth/oauth/verify";
			req.Json(200, new JObject
			{
				["device_code"] = code, ["user_code"] = device.UserCode, ["verification_uri"] = verify,
				["verification_uri_complete"] = verify + "?user_code=" + device.UserCode, ["expires_in"] = 300, ["interval"] = 1
			});
		}

		private void Verify(Req req)
		{
			var device = _devices.Values.FirstOrDefault(d => d.UserCode == req["user_code"] && d.Expires > DateTime.UtcNow);
			if (device == null)
			{
				req.Reply(400, "Unknown or expired code");
				return;
			}
			device.Confirmed = true;
			req.Reply(200, "The device is connected with your account.");
		}

		private void Token(Req req, string clientId)
		{
			if (req["grant_type"] != DeviceGrant)
				req.Json(400, new JObject { ["error"] = "unsupported_grant_type" });
			else if (!_devices.TryGetValue(req["device_code"] ?? string.Empty, out var device) || device.ClientId != clientId)
				req.Json(400, new JObject { ["error"] = "invalid_grant" });
			else if (device.Expires < DateTime.UtcNow)
				req.Json(400, new JObject { ["error"] = "expired_token" });
			else if (!device.Confirmed)
				req.Json(400, new JObject { ["error"] = "authorization_pending" });
			else
			{
				_devices.Remove(req["device_code"]);
				req.Json(200, new JObject { ["access_token"] = Util.Token(24), ["token_type"] = "bearer", ["refresh_token"] = Util.Token(24), ["expires_in"] = 43199 });
			}
		}
	}
}
