// Stand-in for SendGrid 6 (only SendGrid 9 is served, and its server is out of reach): Web delivers
// each message on this machine, as one .eml file in mail/ under the working directory.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace SendGrid
{
    public class SendGridMessage
    {
        public List<string> To { get; } = new List<string>();

        public MailAddress From { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }

        public string Html { get; set; }

        public void AddTo(string address)
        {
            To.Add(address);
        }
    }

    public class Web
    {
        private readonly NetworkCredential _credentials;

        public Web(NetworkCredential credentials)
        {
            _credentials = credentials;
        }

        /// <summary>
        /// Writes the file before the returned task completes.
        /// </summary>
        public Task DeliverAsync(SendGridMessage message)
        {
            var mail = new MailMessage { From = message.From, Subject = message.Subject, Body = message.Text };
            message.To.ForEach(mail.To.Add);
            mail.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(message.Html, null, "text/html"));
            using (var client = new SmtpClient
            {
                DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory,
                PickupDirectoryLocation = Directory.CreateDirectory("mail").FullName,
                Credentials = _credentials
            })
            {
                client.Send(mail);
            }
            return Task.CompletedTask;
        }
    }
}
