// Stand-in for the vendor's collector (what Draderel.Common.Upload talks to), for tests on this machine.
// Keeps posted log and portal-category batches as JSON lines and stores uploaded media, on disk.
//   POST /log/{customer}      body: JSON array of log entries     -> appended to log-{customer}.jsonl
//   POST /portal/{key}        body: JSON array of portal entries  -> appended to portal-{key}.jsonl
//   PUT or POST /media/{path} body: file bytes                    -> stored under media/{path}
//   GET  /media/{path}        the stored file
// Start: mono Collector.exe [prefix] [folder]   (default http://localhost:8732/ and ./collector-data)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Draderel.Stubs.Collector
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var folder = Path.GetFullPath(args.Length > 1 ? args[1] : "collector-data");
			Directory.CreateDirectory(folder);
			var listener = new HttpListener();
			listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://localhost:8732/");
			listener.Start();
			Console.WriteLine("Collector listening on " + string.Join(", ", listener.Prefixes) + ", data in " + folder);
			while (true)
			{
				var context = listener.GetContext();
				try
				{
					Handle(context, folder);
				}
				catch (Exception e)
				{
					Reply(context, 500, e.Message);
				}
			}
		}

		private static void Handle(HttpListenerContext context, string folder)
		{
			var parts = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
			if (parts.Length < 2 || parts.Any(p => p == ".." || p.Length == 0))
			{
				Reply(context, 404, "unknown path");
				return;
			}
			var method = context.Request.HttpMethod;
			byte[] body;
			using (var memory = new MemoryStream())
			{
				context.Request.InputStream.CopyTo(memory);
				body = memory.ToArray();
			}
			if ((parts[0] == "log" || parts[0] == "portal") && method == "POST" && parts.Length == 2)
			{
				var text = Encoding.UTF8.GetString(body).Replace("\r", " ").Replace("\n", " ");
				File.AppendAllText(Path.Combine(folder, parts[0] + "-" + parts[1] + ".jsonl"), text + "\n");
				Reply(context, 200, "ok");
			}
			else if (parts[0] == "media" && (method == "PUT" || method == "POST"))
			{
				var file = Path.Combine(new[] { folder, "media" }.Concat(parts.Skip(1)).ToArray());
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllBytes(file, body);
				Reply(context, 200, "ok");
			}
			else if (parts[0] == "media" && method == "GET")
			{
				var file = Path.Combine(new[] { folder, "media" }.Concat(parts.Skip(1)).ToArray());
				if (!File.Exists(file))
				{
					Reply(context, 404, "not found");
					return;
				}
				var data = File.ReadAllBytes(file);
				context.Response.StatusCode = 200;
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
			}
			else
				Reply(context, 404, "unknown path");
		}

		private static void Reply(HttpListenerContext context, int status, string text)
		{
			var data = Encoding.UTF8.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}
	}
}
