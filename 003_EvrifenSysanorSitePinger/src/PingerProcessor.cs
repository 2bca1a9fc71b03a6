/*
 * Runs one round of site checks. The constructor resolves the pinger by its Movies name from the
 * shared container. Process then reads the site root and the driver location from app settings and
 * opens one Chrome session. It passes that session to the pinger for five pages in turn, each with
 * an XPath that must become visible and the alert text to send if it doesn't.
 */
using OpenQA.Selenium.Chrome;
using System.Configuration;
using Unity;

namespace Evrifen.Sysanor.Site.Pinger
{
    public class PingerProcessor : IPingerProcessor
    {
        private readonly IPinger _pinger;

        public PingerProcessor()
        {
            _pinger = UnityPingerContainer
                 .GetContainer()
                 .Resolve<IPinger>(PingerType.Movies.ToString());

        }
        public void Process()
        {
            var site = ConfigurationManager.AppSettings["site-url"];
            // The driver is disposed after the last page, so all five checks reuse this one
            // browser.
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"]))
            {
                _pinger.Ping(driver, $"{site}/aucinema","//movie-item", "impossible to load movies - aucinema");
                _pinger.Ping(driver, $"{site}/cette-semaine", "//movie-item", "impossible to load movies - cette-semaine");
                _pinger.Ping(driver, $"{site}/prochainement", "//movie-item", "impossible to load movies - prochainement");

                _pinger.Ping(driver, $"{site}/timeline", "//div[contains(@class,'activities')]//a[@class='list-group-item']", "impossible to load live activities - timeline");
                _pinger.Ping(driver, $"{site}/all-activities", "//div[contains(@class,'user-activities')]//div[@class='user-activity']", "impossible to load all activities - all-activities");
            }



        }
    }
}
