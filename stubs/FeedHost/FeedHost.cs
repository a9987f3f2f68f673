// Stand-in for the vendor's feed host (what FeedUploadTask in 004 talks to), for tests on this machine.
// Keeps per shop key a CSV feed (header + rows by id) and uploaded files, in memory, and serves them.
//   POST /feed/{key}/{shop}/create  name=    POST .../purge      POST .../setheader  header=
//   POST /feed/{key}/{shop}/add  id= row=    POST .../delete id= POST .../upload  name= content=
//   GET  /feed/{key}/{shop}/{file}   an uploaded file of that name, else the feed (header, then rows)
// Start: mono FeedHost.exe [prefix]   (default http://localhost:8731/)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace Draderel.Stubs.FeedHost
{
	public class Feed
	{
		public string Name;
		public string Header = string.Empty;
		public readonly Dictionary<string, string> Rows = new Dictionary<string, string>();
		public readonly Dictionary<string, string> Files = new Dictionary<string, string>();

		public string Render() => string.Join("\r\n", new[] { Header }.Concat(Rows.Values));
	}

	public static class Program
	{
		private static readonly Dictionary<string, Feed> Feeds = new Dictionary<string, Feed>();

		public static void Main(string[] args)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://localhost:8731/");
			listener.Start();
			Console.WriteLine("FeedHost listening on " + string.Join(", ", listener.Prefixes));
			while (true)
			{
				var context = listener.GetContext();
				try
				{
					Handle(context);
				}
				catch (Exception e)
				{
					Reply(context, 500, e.Message);
				}
			}
		}

		private static void Reply(HttpListenerContext context, int status, string text)
		{
			var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		public static void Handle(HttpListenerContext context)
		{
			var parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
			if (parts.Length != 4 || parts[0] != "feed")
			{
				Reply(context, 404, "unknown path");
				return;
			}
			var key = parts[1] + "/" + parts[2];
			Feed feed;
			lock (Feeds)
			{
				if (!Feeds.TryGetValue(key, out feed)) Feeds[key] = feed = new Feed();
			}
			lock (feed)
			{
				if (context.Request.HttpMethod == "GET")
				{
					if (feed.Files.TryGetValue(parts[3], out var file)) Reply(context, 200, file);
					else if (feed.Name == null || feed.Name == parts[3] || feed.Rows.Count > 0) Reply(context, 200, feed.Render());
					else Reply(context, 404, "no such feed");
					return;
				}
				NameValueCollection form;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					form = HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8);
				}
				switch (parts[3])
				{
					case "create": feed.Name = form["name"]; break;
					case "purge": feed.Rows.Clear(); break;
					case "setheader": feed.Header = form["header"] ?? string.Empty; break;
					case "add":
						if (string.IsNullOrEmpty(form["id"])) { Reply(context, 400, "id missing"); return; }
						feed.Rows[form["id"]] = form["row"] ?? string.Empty;
						break;
					case "delete":
						if (!feed.Rows.Remove(form["id"] ?? string.Empty)) { Reply(context, 404, "no such row"); return; }
						break;
					case "upload":
						if (string.IsNullOrEmpty(form["name"])) { Reply(context, 400, "name missing"); return; }
						feed.Files[form["name"]] = form["content"] ?? string.Empty;
						break;
					default:
						Reply(context, 404, "unknown action");
						return;
				}
				Reply(context, 200, "ok");
			}
		}
	}
}
