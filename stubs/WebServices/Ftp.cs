// Stand-in FTP server with explicit TLS (AUTH TLS) for local runs and tests, not a marketplace's FTP server: the
// access checks of Breuninger and Wayfair log in with FtpWebRequest (EnableSsl, passive) and list a folder.
// Started with --smtp-pfx FILE (its certificate) and --ftp-port N on 127.0.0.1. Logins live in ftp.json of the
// data folder ({"users": {"login": "password"}}); each login's files are the folder ftp/<login> there.
// Answers USER/PASS (530 for an unknown login), PWD/CWD/TYPE/PBSZ/PROT/OPTS, PASV/EPSV or PORT (active: it connects to
// the client), NLST/LIST, SIZE, STOR and RETR (over TLS once the control connection is; STOR/RETR carry the database backups).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace WebServicesStandIn
{
	public class Ftp
	{
		private const SslProtocols Protocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
		private readonly Store _s;
		private readonly string _root;
		private readonly X509Certificate2 _cert;

		public Ftp(string data, string pfx)
		{
			_s = new Store(data, "ftp.json");
			_root = Path.Combine(data, "ftp");
			_cert = new X509Certificate2(pfx, string.Empty);
		}

		public void Start(int port) => Smtp.Serve(port, "ftp", Session);

		private void Session(TcpClient client)
		{
			using (client)
			{
				Stream stream = client.GetStream();
				var reader = new StreamReader(stream, Encoding.ASCII);
				var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
				bool tls = false;
				string user = null, home = null;
				TcpListener passive = null;
				IPEndPoint active = null;
				// The data connection of the last PASV/EPSV (accepted) or PORT (connected to), used once.
				TcpClient Open()
				{
					if (passive == null)
					{
						var client = new TcpClient();
						client.Connect(active);
						active = null;
						return client;
					}
					var accepted = passive.AcceptTcpClient();
					passive.Stop();
					passive = null;
					return accepted;
				}
				writer.WriteLine("220 FTP stand-in");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					var verb = line.Split(' ')[0].ToUpperInvariant();
					var arg = line.Length > verb.Length ? line.Substring(verb.Length + 1).Trim() : string.Empty;
					if (verb == "AUTH" && !tls)
					{
						writer.WriteLine("234 Proceed with negotiation");
						var ssl = new SslStream(stream);
						ssl.AuthenticateAsServer(_cert, false, Protocols, false);
						stream = ssl;
						reader = new StreamReader(stream, Encoding.ASCII);
						writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
						tls = true;
					}
					else if (verb == "USER")
					{
						user = arg;
						home = null;
						writer.WriteLine("331 Password required");
					}
					else if (verb == "PASS")
					{
						bool known;
						lock (_s) known = user != null && _s.Map("users").Value<string>(user) == arg;
						home = known ? Directory.CreateDirectory(Path.Combine(_root, user)).FullName : null;
						writer.WriteLine(known ? "230 Logged in" : "530 Login incorrect");
					}
					else if (verb == "QUIT")
					{
						writer.WriteLine("221 Bye");
						return;
					}
					else if (home == null) writer.WriteLine("530 Please login with USER and PASS");
					else if (verb == "PWD") writer.WriteLine("257 \"/\" is the current directory");
					else if (verb == "CWD") writer.WriteLine(Directory.Exists(Local(home, arg)) ? "250 OK" : "550 No such directory");
					else if (verb == "TYPE" || verb == "PBSZ" || verb == "PROT" || verb == "OPTS" || verb == "NOOP") writer.WriteLine("200 OK");
					else if (verb == "PASV" || verb == "EPSV")
					{
						passive?.Stop();
						active = null;
						passive = new TcpListener(IPAddress.Loopback, 0);
						passive.Start();
						var port = ((IPEndPoint)passive.LocalEndpoint).Port;
						writer.WriteLine(verb == "EPSV" ? $"229 Entering Extended Passive Mode (|||{port}|)" : $"227 Entering Passive Mode (127,0,0,1,{port / 256},{port % 256})");
					}
					else if (verb == "PORT")
					{
						passive?.Stop();
						passive = null;
						var n = arg.Split(',').Select(int.Parse).ToArray();
						active = new IPEndPoint(IPAddress.Parse(string.Join(".", n.Take(4))), n[4] * 256 + n[5]);
						writer.WriteLine("200 PORT command successful");
					}
					else if (verb == "NLST" || verb == "LIST")
					{
						var dir = Local(home, arg.StartsWith("-") ? string.Empty : arg);
						if (passive == null && active == null || !Directory.Exists(dir))
						{
							writer.WriteLine(passive == null && active == null ? "425 Use PASV or PORT first" : "550 No such directory");
							continue;
						}
						writer.WriteLine("150 Here comes the directory listing");
						using (var data = Open())
						{
							var dataStream = Data(data, tls);
							var names = Directory.GetFileSystemEntries(dir).Select(Path.GetFileName);
							var bytes = Encoding.UTF8.GetBytes(string.Concat(names.Select(n => n + "\r\n")));
							dataStream.Write(bytes, 0, bytes.Length);
							dataStream.Close();
						}
						writer.WriteLine("226 Directory send OK");
					}
					else if ((verb == "RETR" || verb == "SIZE") && !File.Exists(Local(home, arg))) writer.WriteLine("550 No such file");
					else if (verb == "SIZE") writer.WriteLine("213 " + new FileInfo(Local(home, arg)).Length);
					else if ((verb == "STOR" || verb == "RETR") && (passive != null || active != null))
					{
						writer.WriteLine("150 Ok to send data");
						using (var data = Open())
						using (var file = verb == "STOR" ? File.Create(Local(home, arg)) : File.OpenRead(Local(home, arg)))
						using (var dataStream = Data(data, tls))
							(verb == "STOR" ? dataStream : file).CopyTo(verb == "STOR" ? file : dataStream);
						writer.WriteLine("226 Transfer complete");
					}
					else writer.WriteLine("502 Command not implemented");
				}
			}
		}

		private Stream Data(TcpClient data, bool tls)
		{
			if (!tls)
				return data.GetStream();
			var ssl = new SslStream(data.GetStream());
			ssl.AuthenticateAsServer(_cert, false, Protocols, false);
			return ssl;
		}

		/// <summary>The folder of a path below the login's home; paths cannot leave it.</summary>
		private static string Local(string home, string path)
		{
			var full = Path.GetFullPath(Path.Combine(home, (path ?? string.Empty).TrimStart('/')));
			return full.StartsWith(home, StringComparison.Ordinal) ? full : home;
		}
	}
}
