// Stand-ins for the outside web services the program calls (licence server, Etsy, ManoMano and the feed host,
// Cdiscount, Wish, Icecat, DeepL proxy, EAN portal, DHL tracking, Bol, Lorvonia, the credential checks of
// Breuninger, Hitmeister, Metro Markets, OTTO Market and the International Marketplace Network, Shipcloud's carriers), for local runs
// and tests; none of them is the
// real service.
// One HttpListener on 127.0.0.1, one path prefix per service; each keeps its data in a JSON file of --data.
//   mono WebServicesStandIn.exe [--port N] [--data DIR] [--smtp-pfx FILE [--smtp-port N] [--ftp-port N]]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace WebServicesStandIn
{
	public interface IService
	{
		/// <summary>What the service supports, printed at start after its base address.</summary>
		string Describe { get; }

		void Handle(Req req);
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			var port = 8790;
			var data = "webservices-data";
			string pfx = null;
			var smtpPort = 2525;
			var ftpPort = 0;
			for (var i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--smtp-pfx") pfx = args[i + 1];
				else if (args[i] == "--smtp-port") smtpPort = int.Parse(args[i + 1]);
				else if (args[i] == "--ftp-port") ftpPort = int.Parse(args[i + 1]);
				else
				{
					Console.Error.WriteLine("usage: mono WebServicesStandIn.exe [--port N] [--data DIR] [--smtp-pfx FILE [--smtp-port N] [--ftp-port N]]");
					return 2;
				}
			}
			Directory.CreateDirectory(data);
			var root = $"http://127.0.0.1:{port}/";
			var services = new Dictionary<string, IService>
			{
				["licence"] = new Licence(),
				["etsy"] = new Etsy(data, root + "etsy/"),
				["manomano"] = new ManoMano(data),
				["feed"] = new FeedHost(data),
				["cdiscount"] = new Cdiscount(data),
				["wish"] = new Wish(data),
				["icecat"] = new Icecat(data),
				["deepl"] = new DeepL(data),
				["eanportal"] = new EanPortal(data),
				["dhl"] = new Dhl(data),
				["breuninger"] = new Breuninger(data),
				["hitmeister"] = new SellerApi(data, "hitmeister", "Shop-Client-Key", "Shop-Timestamp", "Shop-Signature"),
				["metromarkets"] = new SellerApi(data, "metromarkets", "X-Client-Id", "X-Timestamp", "X-Signature"),
				["ottomarket"] = new OttoMarket(data),
				["imn"] = new Imn(data),
				["bol"] = new Bol(data),
				["lorvonia"] = new Lorvonia(data),
				["shipcloud"] = new Shipcloud(data),
				["allegro"] = new Allegro(data),
			};
			var listener = new HttpListener();
			listener.Prefixes.Add(root);
			listener.Start();
			foreach (var service in services)
			{
				Console.WriteLine($"{root}{service.Key}/  {service.Value.Describe}");
			}
			if (pfx != null)
			{
				new Smtp(data, pfx).Start(smtpPort);
				Console.WriteLine($"smtp://localhost:{smtpPort}  SMTP sink: STARTTLS, AUTH LOGIN/PLAIN (smtp.json users), mails in mail/");
				if (ftpPort > 0)
				{
					new Ftp(data, pfx).Start(ftpPort);
					Console.WriteLine($"ftp://localhost:{ftpPort}  FTP with AUTH TLS (ftp.json users), files in ftp/<login>/");
				}
			}
			Console.WriteLine("data: " + Path.GetFullPath(data));
			Console.Out.Flush();
			while (listener.IsListening)
			{
				var ctx = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx, services, root));
			}
			return 0;
		}

		private static void Serve(HttpListenerContext ctx, Dictionary<string, IService> services, string root)
		{
			Req req = null;
			try
			{
				var segments = ctx.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
				if (segments.Length == 0 || !services.TryGetValue(segments[0], out var service))
				{
					new Req(ctx, segments, root).Reply(404, "no such service");
					return;
				}
				req = new Req(ctx, segments.Skip(1).ToArray(), root + segments[0] + "/");
				service.Handle(req);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				try
				{
					(req ?? new Req(ctx, new string[0], root)).Reply(500, e.Message);
				}
				catch (Exception)
				{
					// the answer was already sent or the connection is gone
				}
			}
		}
	}
}
