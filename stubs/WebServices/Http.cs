// Stand-in helpers for local runs and tests, not a real service: the request a stand-in reads (query, form
// or multipart body, headers) and the JSON files in the data folder where each stand-in keeps what it stores.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	public class Req
	{
		private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

		public HttpListenerContext Ctx;
		public string Method;
		/// <summary>Path segments after the service prefix, unescaped.</summary>
		public string[] Path;
		public NameValueCollection Query;
		public NameValueCollection Form = new NameValueCollection();
		public Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
		public byte[] Body = new byte[0];
		/// <summary>Base address of this service, e.g. http://127.0.0.1:8790/etsy/</summary>
		public string Base;

		public Req(HttpListenerContext ctx, string[] path, string baseUrl)
		{
			Ctx = ctx;
			Method = ctx.Request.HttpMethod.ToUpperInvariant();
			Path = path;
			Base = baseUrl;
			Query = HttpUtility.ParseQueryString(ctx.Request.Url.Query, Encoding.UTF8);
			using (var ms = new MemoryStream())
			{
				ctx.Request.InputStream.CopyTo(ms);
				Body = ms.ToArray();
			}
			var type = ctx.Request.ContentType ?? string.Empty;
			if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
				ReadMultipart(type);
			else if (type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase) || (type.Length == 0 && Body.Length > 0 && Method != "GET"))
				Form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Body), Encoding.UTF8);
		}

		public string this[string key] => Form[key] ?? Query[key];

		public string Text => Encoding.UTF8.GetString(Body);

		public string Header(string name) => Ctx.Request.Headers[name];

		private void ReadMultipart(string type)
		{
			var boundary = type.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))?.Substring(9).Trim('"');
			if (boundary == null) return;
			var text = Latin1.GetString(Body);
			foreach (var part in text.Split(new[] { "--" + boundary }, StringSplitOptions.None))
			{
				var split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (split < 0) continue;
				var head = part.Substring(0, split);
				var content = part.Substring(split + 4);
				if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
				var disposition = head.Split('\n').FirstOrDefault(l => l.TrimStart().StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase)) ?? string.Empty;
				var name = Attribute(disposition, "name");
				if (name == null) continue;
				if (Attribute(disposition, "filename") != null) Files[name] = Latin1.GetBytes(content);
				else Form[name] = Encoding.UTF8.GetString(Latin1.GetBytes(content));
			}
		}

		private static string Attribute(string disposition, string name)
		{
			foreach (var piece in disposition.Split(';').Select(p => p.Trim()))
			{
				if (piece.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase)) return piece.Substring(name.Length + 1).Trim('"');
			}
			return null;
		}

		public void Reply(int status, string text, string contentType = "text/plain; charset=utf-8")
			=> Reply(status, Encoding.UTF8.GetBytes(text ?? string.Empty), contentType);

		public void Reply(int status, byte[] data, string contentType)
		{
			var response = Ctx.Response;
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = data.Length;
			response.OutputStream.Write(data, 0, data.Length);
			response.Close();
		}

		public void Json(int status, JToken json) => Reply(status, json.ToString(Formatting.None), "application/json; charset=utf-8");

		public void Xml(int status, string xml) => Reply(status, xml, "text/xml; charset=utf-8");

		/// <summary>The user and password of an HTTP basic Authorization header, or null.</summary>
		public Tuple<string, string> Basic()
		{
			var header = Header("Authorization");
			if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
			try
			{
				var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
				var colon = pair.IndexOf(':');
				return colon < 0 ? null : Tuple.Create(pair.Substring(0, colon), pair.Substring(colon + 1));
			}
			catch (FormatException)
			{
				return null;
			}
		}
	}

	/// <summary>
	/// One JSON file of the data folder: read at start (missing means empty), written back after each change.
	/// Callers lock on the store while they read or change Root.
	/// </summary>
	public class Store
	{
		private readonly string _path;
		public readonly JObject Root;

		public Store(string dataDir, string fileName)
		{
			_path = System.IO.Path.Combine(dataDir, fileName);
			Root = File.Exists(_path) ? JObject.Parse(File.ReadAllText(_path)) : new JObject();
		}

		public JArray List(string name) => Root[name] as JArray ?? (JArray)(Root[name] = new JArray());

		public JObject Map(string name) => Root[name] as JObject ?? (JObject)(Root[name] = new JObject());

		/// <summary>Next number of the store's id counter (starting at 1000001 unless the file sets next_id).</summary>
		public long NextId()
		{
			var id = Root.Value<long?>("next_id") ?? 1000001;
			Root["next_id"] = id + 1;
			return id;
		}

		public void Save() => File.WriteAllText(_path, Root.ToString(Formatting.Indented));
	}

	public static class Util
	{
		public static bool? Bool(string value)
		{
			if (value == null) return null;
			switch (value.Trim().ToLowerInvariant())
			{
				case "true": case "1": case "yes": return true;
				case "false": case "0": case "no": return false;
				default: return null;
			}
		}

		public static decimal? Dec(string value)
			=> decimal.TryParse(value?.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : (decimal?)null;

		public static long? Long(string value) => long.TryParse(value?.Trim(), out var l) ? l : (long?)null;

		public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		public static string[] Csv(string value) => (value ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).Where(v => v.Length > 0).ToArray();

		public static string Token(int bytes = 12)
		{
			var data = new byte[bytes];
			using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create()) rng.GetBytes(data);
			return string.Concat(data.Select(b => b.ToString("x2")));
		}
	}
}
