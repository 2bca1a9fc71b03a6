/*
 * Runs the built pinger as its own process against python's http.server serving a site folder,
 * then judges it by the server's request log and by any mail/ folder it leaves. RunPinger copies
 * the build output to a fresh temp folder, rewrites the site address in its config to the local
 * port, runs it as user nobody under xvfb-run, and requires exit code 0 before stopping the
 * server.
 */
using System.IO;
using Xunit;

namespace Evrifen.Tests
{
    /// <summary>
    /// Runs the built pinger the way the README starts it, against the stand-in site.
    /// </summary>
    public class PingerTests
    {
        private static readonly string Site = Path.Combine(Processes.Root, "stubs", "site");

        /// <summary>
        /// Returns the folder the program ran in and the site's request log.
        /// </summary>
        private static (string, string) RunPinger(string site, int port)
        {
            var dir = Directory.CreateTempSubdirectory("pinger").FullName;
            // Swaps the test project's path segment for the pinger's, e.g.
            // .../tests/Evrifen.Tests/bin/X/ becomes .../003_EvrifenSysanorSitePinger/bin/X/, so
            // both must be built into matching folders.
            var bin = System.AppContext.BaseDirectory.Replace(Path.Combine("tests", "Evrifen.Tests"), "003_EvrifenSysanorSitePinger");
            Processes.Start("cp", $"-r {bin}/. {dir}").WaitForExit();
            var config = Path.Combine(dir, "Evrifen.Sysanor.Site.Pinger.dll.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("https://site.example", $"http://127.0.0.1:{port}"));
            // The pinger runs as nobody, so the copy is opened to all users; its mail/ is written
            // there.
            Processes.Start("chmod", $"-R a+rwX {dir}").WaitForExit();
            using (var server = Processes.Start("python3", $"-m http.server {port} --bind 127.0.0.1 --directory {site}"))
            {
                Processes.WaitForPort(port);
                var pinger = Processes.Start("runuser", "-u nobody -- env HOME=/tmp xvfb-run -a dotnet Evrifen.Sysanor.Site.Pinger.dll", dir);
                pinger.WaitForExit();
                Assert.Equal(0, pinger.ExitCode);
                server.Kill();
                return (dir, server.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void AllPagesUpWritesNoMail()
        {
            var (dir, log) = RunPinger(Site, 8781);

            Assert.Contains("GET /all-activities/ HTTP/1.1\" 200", log);
            Assert.False(Directory.Exists(Path.Combine(dir, "mail")));
        }

        [Fact]
        public void PageThatFailsFiveTimesMailsOneAlertAndTheRoundGoesOn()
        {
            var site = Directory.CreateTempSubdirectory("site").FullName;
            Processes.Start("cp", $"-r {Site}/. {site}").WaitForExit();
            var page = Path.Combine(site, "aucinema", "index.html");
            // Dropping the movie-item marker from this copy's aucinema page is what makes that
            // page fail; the single mail and the 200 for /all-activities/ then show one alert went
            // out and the round went on.
            File.WriteAllText(page, File.ReadAllText(page).Replace("<movie-item>movie</movie-item>", ""));

            var (dir, log) = RunPinger(site, 8782);

            var mail = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(dir, "mail"))));
            Assert.Contains("Subject: Urgent : impossible to load movies - aucinema", mail);
            Assert.Contains("GET /all-activities/ HTTP/1.1\" 200", log);
        }
    }
}
