using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

namespace Draderel.Common.Utils
{
	/// <summary>
	/// A notice mail sent over SMTP (plain text, optionally with an HTML part).
	/// </summary>
	public class Mailer
	{
		public string from;
		public List<string> to;
		public string subject;
		public string textPlain;
		public string textHtml;
		public string server;
		public int port;
		public string login;
		public string pass;

		public void GenerateHtmlFromTemplate(string greeting, string html)
		{
			textHtml = "<html><body><p>" + WebUtility.HtmlEncode(greeting) + "</p><p>" + html + "</p></body></html>";
		}

		/// <summary>
		/// Sends over the SMTP server the appSettings SmtpHost, SmtpPort, SmtpLogin and SmtpPassword name, where set,
		/// else over the caller's.
		/// </summary>
		public void Send()
		{
			var settings = ConfigurationManager.AppSettings;
			using (var message = new MailMessage { From = new MailAddress(from), Subject = subject, Body = textPlain ?? string.Empty })
			using (var client = new SmtpClient(settings["SmtpHost"] ?? server, int.TryParse(settings["SmtpPort"], out var smtpPort) ? smtpPort : port)
				{ EnableSsl = true, Credentials = new NetworkCredential(settings["SmtpLogin"] ?? login, settings["SmtpPassword"] ?? pass) })
			{
				foreach (var address in to ?? new List<string>())
					message.To.Add(address);
				if (!string.IsNullOrEmpty(textHtml))
					message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(textHtml, null, MediaTypeNames.Text.Html));
				client.Send(message);
			}
		}
	}
}
