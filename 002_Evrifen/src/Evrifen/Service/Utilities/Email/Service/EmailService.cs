/*
 * Sends an ASP.NET Identity message through the SendGrid Web API. SendAsync hands the message to a
 * private method. That method copies the destination, subject and body into a SendGridMessage with
 * a fixed sender, then awaits delivery through a Web transport built from network credentials.
 * Delivery errors are not caught here, so they surface in the task the caller awaits.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using SendGrid;

namespace Evrifen.Service.Utilities.Email.Service
{
    public class EmailService : IIdentityMessageService
    {
        public async Task SendAsync(IdentityMessage message)
        {
            await configSendGridasync(message);
        }

        private async Task configSendGridasync(IdentityMessage message)
        {
            var myMessage = new SendGridMessage();
            myMessage.AddTo(message.Destination);
            myMessage.From = new MailAddress(
                "bot.noreply@mailer.example",
                "Evrifen");
            myMessage.Subject = message.Subject;
            myMessage.Text = message.Body;
            // The same body fills both the plain-text and the HTML part, so any HTML markup in it
            // appears literally in the text part.
            myMessage.Html = message.Body;

            var credentials = new NetworkCredential(
                "SENDGRID_USERNAME",
                "SENDGRID_PASSWORD");

            // Create a Web transport for sending email.
            var transportWeb = new Web(credentials);

            // Send the email.
            if (transportWeb != null)
            {
                await transportWeb.DeliverAsync(myMessage);
            }
            else
            {
                Trace.TraceError("Failed to create Web transport.");
                await Task.FromResult(0);
            }
        }
    }
}
