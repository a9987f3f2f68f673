using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Sends one e-mail over SMTP (STARTTLS on the submission ports 587 and 465), as plain text with
    /// an HTML alternative when given.
    /// </summary>
    public class Mailer
    {
        public string from;
        public List<string> to = new List<string>();
        public string subject;
        public string textPlain;
        public string textHtml;
        public string server;
        public int port = 25;
        public string login;
        public string pass;

        /// <summary>
        /// The HTML text: the salutation, then the template's body.
        /// </summary>
        public void GenerateHtmlFromTemplate(string salutation, string htmlBody)
        {
            textHtml = "<html><body><p>" + WebUtility.HtmlEncode(salutation) + "</p>" + htmlBody + "</body></html>";
        }

        public void Send()
        {
            using (var message = new MailMessage { From = new MailAddress(from), Subject = subject, Body = textPlain ?? string.Empty })
            using (var client = new SmtpClient(server, port) { EnableSsl = port == 587 || port == 465 })
            {
                foreach (var address in to)
                    message.To.Add(address);
                if (!string.IsNullOrEmpty(textHtml))
                    message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(textHtml, null, "text/html"));
                if (!string.IsNullOrEmpty(login))
                    client.Credentials = new NetworkCredential(login, pass);
                client.Send(message);
            }
        }
    }
}
