// Stand-in for the vendor's DeepL translation proxy (POST {host}/v1/translate/index.php, form licencekey,
// target_language, source_language, ignore_tags, text), for local runs and tests, not DeepL: no translation engine
// can be had here, so the "translation" is a deterministic marker transformation: "[<target>] " before the text,
// with the text and tags kept as they are (markup inside <ignore>...</ignore> stays untouched anyway).
// deepl.json of the data folder lists the activated licence keys and their character budgets:
//   {"keys": {"LICENCE-KEY": {"budget": 100000, "used": 0}}}
// Answers {"type": "success"|"error", "details": {"text", "code"}}: HTTP 403 for a key that is not activated,
// 402 when the text would exceed the key's budget, 400 for a missing parameter.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class DeepL : IService
	{
		private static readonly string[] Languages = { "de", "en", "fr", "es", "it", "nl", "pl", "pt", "ru", "ja", "zh" };

		private readonly Store _s;

		public DeepL(string data)
		{
			_s = new Store(data, "deepl.json");
		}

		public string Describe => "DeepL proxy (DeepLHost = this without the trailing slash): POST v1/translate/index.php; marker translation, keys and budgets from deepl.json";

		private static void Answer(Req req, int status, string type, string text)
			=> req.Json(status, new JObject { ["type"] = type, ["details"] = new JObject { ["text"] = text, ["code"] = status } });

		public void Handle(Req req)
		{
			if (req.Method != "POST" || string.Join("/", req.Path) != "v1/translate/index.php")
			{
				req.Reply(404, "not found");
				return;
			}
			var text = req["text"];
			var target = req["target_language"]?.ToLowerInvariant();
			var source = (req["source_language"] ?? "de").ToLowerInvariant();
			lock (_s)
			{
				var key = _s.Map("keys")[req["licencekey"] ?? string.Empty] as JObject;
				if (key == null)
				{
					Answer(req, 403, "error", "Licence key is not activated for translations");
					return;
				}
				if (string.IsNullOrEmpty(text) || !Languages.Contains(target) || !Languages.Contains(source))
				{
					Answer(req, 400, "error", "Missing or invalid parameter text, target_language or source_language");
					return;
				}
				var used = key.Value<long?>("used") ?? 0;
				if (used + text.Length > (key.Value<long?>("budget") ?? 0))
				{
					Answer(req, 402, "error", "Translation limit exceeded for this licence key");
					return;
				}
				key["used"] = used + text.Length;
				_s.Save();
			}
			Answer(req, 200, "success", target == source ? text : $"[{target}] {text}");
		}
	}
}
