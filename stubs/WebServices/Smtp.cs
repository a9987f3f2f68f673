// Stand-in SMTP server (a mail sink) for local runs and tests, not a mail server: the Mailer in 006 sends with
// EnableSsl (STARTTLS) and a login, which the Debian/npm SMTP sinks tried here could not serve together under Mono.
// Started with --smtp-pfx FILE (certificate with key, no password) on 127.0.0.1:--smtp-port (default 2525).
// Offers STARTTLS and AUTH LOGIN/PLAIN against smtp.json of the data folder ({"users": {"login": "password"}}),
// refuses mail before a login once users are listed, and stores each accepted message as mail/<n>.eml there.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace WebServicesStandIn
{
	public class Smtp
	{
		private readonly Store _s;
		private readonly string _mailDir;
		private readonly X509Certificate2 _cert;

		public Smtp(string data, string pfx)
		{
			_s = new Store(data, "smtp.json");
			_mailDir = Path.Combine(data, "mail");
			Directory.CreateDirectory(_mailDir);
			_cert = new X509Certificate2(pfx, string.Empty);
		}

		public void Start(int port) => Serve(port, "smtp", Session);

		/// <summary>Accepts connections on the loopback port, each session on a thread of its own (also the FTP server's loop).</summary>
		public static void Serve(int port, string name, Action<TcpClient> session)
		{
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(() =>
			{
				while (true)
				{
					var client = listener.AcceptTcpClient();
					new Thread(() =>
					{
						try
						{
							session(client);
						}
						catch (Exception e)
						{
							Console.Error.WriteLine(name + ": " + e.Message);
						}
					}) { IsBackground = true }.Start();
				}
			}) { IsBackground = true }.Start();
		}

		private void Session(TcpClient client)
		{
			using (client)
			{
				Stream stream = client.GetStream();
				var reader = new StreamReader(stream, Encoding.ASCII);
				var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
				bool tls = false, authed = _s.Map("users").Count == 0;
				string from = null;
				var to = new StringBuilder();
				writer.WriteLine("220 localhost SMTP stand-in");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					var verb = line.Split(' ')[0].ToUpperInvariant();
					var arg = line.Length > verb.Length ? line.Substring(verb.Length + 1) : string.Empty;
					if (verb == "EHLO" || verb == "HELO")
					{
						writer.WriteLine("250-localhost");
						if (!tls) writer.WriteLine("250-STARTTLS");
						writer.WriteLine("250 AUTH LOGIN PLAIN");
					}
					else if (verb == "STARTTLS" && !tls)
					{
						writer.WriteLine("220 Ready to start TLS");
						var ssl = new SslStream(stream);
						ssl.AuthenticateAsServer(_cert, false, System.Security.Authentication.SslProtocols.Tls | System.Security.Authentication.SslProtocols.Tls11 | System.Security.Authentication.SslProtocols.Tls12, false);
						stream = ssl;
						reader = new StreamReader(stream, Encoding.ASCII);
						writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
						tls = true;
					}
					else if (verb == "AUTH")
					{
						var parts = arg.Split(' ');
						string user, password;
						if (parts[0].ToUpperInvariant() == "PLAIN")
						{
							if (parts.Length < 2) writer.WriteLine("334 ");
							var plain = Decode(parts.Length > 1 ? parts[1] : reader.ReadLine()).Split('\0');
							user = plain.Length > 1 ? plain[1] : null;
							password = plain.Length > 2 ? plain[2] : null;
						}
						else
						{
							writer.WriteLine("334 VXNlcm5hbWU6");
							user = Decode(reader.ReadLine());
							writer.WriteLine("334 UGFzc3dvcmQ6");
							password = Decode(reader.ReadLine());
						}
						lock (_s) authed = user != null && _s.Map("users").Value<string>(user) == password;
						writer.WriteLine(authed ? "235 Authentication successful" : "535 Authentication credentials invalid");
					}
					else if (verb == "MAIL")
					{
						from = authed ? arg : null;
						writer.WriteLine(authed ? "250 OK" : "530 Authentication required");
					}
					else if (verb == "RCPT")
					{
						to.Append(arg).Append(' ');
						writer.WriteLine(from == null ? "503 MAIL first" : "250 OK");
					}
					else if (verb == "DATA")
					{
						if (from == null || to.Length == 0)
						{
							writer.WriteLine("503 MAIL and RCPT first");
							continue;
						}
						writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
						var message = new StringBuilder($"X-Envelope-From: {from}\r\nX-Envelope-To: {to}\r\n");
						while ((line = reader.ReadLine()) != null && line != ".") message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
						lock (_s)
						{
							File.WriteAllText(Path.Combine(_mailDir, _s.NextId() + ".eml"), message.ToString());
							_s.Save();
						}
						from = null;
						to.Clear();
						writer.WriteLine("250 OK queued");
					}
					else if (verb == "RSET" || verb == "NOOP") writer.WriteLine("250 OK");
					else if (verb == "QUIT")
					{
						writer.WriteLine("221 Bye");
						return;
					}
					else writer.WriteLine("502 Command not implemented");
				}
			}
		}

		private static string Decode(string base64)
		{
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? string.Empty));
			}
			catch (FormatException)
			{
				return null;
			}
		}
	}
}
