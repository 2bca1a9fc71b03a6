/*
 * Exercises the mail and FTP helpers for real. Mail is judged by the .eml files left in mail/
 * under the working directory. FTP is judged by a local pyftpdlib server on port 21 serving a temp
 * folder, checked through that folder and the server's log.
 */
using System.IO;
using Evrifen.Service.Utilities;
using Evrifen.Service.Utilities.Email.Service;
using Xunit;

namespace Evrifen.Tests
{
    public class MailAndFtpTests
    {
        [Fact]
        public void SendEmailLeavesOneEmlInMail()
        {
            // Emptying mail/ first lets Assert.Single, and the checks after it, see only this
            // test's files.
            if (Directory.Exists("mail")) Directory.Delete("mail", true);

            EmailSendManager.Instance.SendEmail("viewer@example.org", "Show cancelled", "The show is cancelled");

            var mail = File.ReadAllText(Assert.Single(Directory.GetFiles("mail", "*.eml")));
            Assert.Contains("To: viewer@example.org", mail);
            Assert.Contains("From: \"Evrifen\" <bot.noreply@mailer.example>", mail);
            Assert.Contains("Subject: Show cancelled", mail);
            Assert.Contains("The show is cancelled", mail);
        }

        [Fact]
        public void SendEmailToABadAddressThrowsNothing()
        {
            if (Directory.Exists("mail")) Directory.Delete("mail", true);

            EmailSendManager.Instance.SendEmail("viewer", "Show cancelled", "The show is cancelled");

            // Passes whether mail/ was never made or is left empty.
            Assert.False(Directory.Exists("mail") && Directory.GetFiles("mail").Length > 0);
        }

        [Fact]
        public void MakeFtpDirCreatesEveryLevel()
        {
            var root = Directory.CreateTempSubdirectory("ftp").FullName;
            string log;
            using (var server = Processes.Start("/usr/bin/python3", $"-m pyftpdlib -D -i 127.0.0.1 -p 21 -w -d {root} -u evrifen -P secret"))
            {
                Processes.WaitForPort(21);
                FtpTools.MakeFtpDir("ftp://127.0.0.1/a/b/c/", "evrifen", "secret");
                server.Kill();
                // The server is killed before ReadToEnd, which would otherwise wait for its stderr
                // to close; with -D that stderr carries the command log checked below.
                log = server.StandardError.ReadToEnd();
            }

            Assert.True(Directory.Exists(Path.Combine(root, "a", "b", "c")));
            Assert.Contains("<- MKD a/b/c", log);
        }
    }
}
