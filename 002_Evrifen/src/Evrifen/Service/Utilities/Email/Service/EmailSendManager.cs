using System;
using System.Diagnostics;
using Microsoft.AspNet.Identity;

namespace Evrifen.Service.Utilities.Email.Service
{
    /// <summary>
    /// A single shared instance holds one EmailService for every send.
    /// </summary>
    public class EmailSendManager
    {
        public static EmailSendManager Instance { get; } = new EmailSendManager();

        private readonly EmailService _emailService;

        private EmailSendManager()
        {
            _emailService = new EmailService();
        }

        /// <summary>
        /// The return type is void, so callers cannot await the send or see its errors: a failed
        /// send is traced, not thrown. The method returns at the first await, before delivery
        /// finishes.
        /// </summary>
        public async void SendEmail(string destination, string subject, string body)
        {
            
            var message = new IdentityMessage
            {
                Destination = destination,
                Subject = subject,
                Body = body

            };

            try
            {
                await _emailService.SendAsync(message);
            }
            catch (Exception e)
            {
                // An exception left to escape an async void method would end the process.
                Trace.TraceError($"Failed to send the e-mail to {destination}: {e.Message}");
            }
        }
        
    }
}
