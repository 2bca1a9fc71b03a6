/*
 * Contract for checking that a page shows an expected element.
 */
using OpenQA.Selenium;

namespace Evrifen.Sysanor.Site.Pinger
{
    public interface IPinger
    {
        void Ping(IWebDriver driver, string link, string pattern, string message);
    }
}
