/*
 * Loads a page and waits for an element matching the XPath to become visible. It retries on
 * timeout and sends an email alert when every attempt fails. A timeout is reported by email rather
 * than thrown, so the caller moves on to its next check.
 */
using System;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Evrifen.Service.Utilities.Email.Service;
using Evrifen.Service.Utilities;

namespace Evrifen.Sysanor.Site.Pinger
{
    public class TorretorMoviesPinger : IPinger
    {
        public void Ping(IWebDriver driver, string link, string xpathPattern,string message)
        {
            if (Utility.IsNullOrEmpty(link))
                throw new ArgumentNullException("link");

            // There are five attempts of up to 30 seconds each, so a page that never shows the
            // element costs about 150 seconds before the alert.
            var retry = 5;

            while (retry > 0)
            {
                try
                {
                    driver.Url = link;
                    
                    var wait = new WebDriverWait(driver,TimeSpan.FromSeconds(30));
                    wait.Until(ExpectedConditions.ElementIsVisible(By.XPath(xpathPattern)));
                    break;
                }
                catch (WebDriverTimeoutException)
                {
                    retry--;

                    // Only the fifth timeout sends mail; the loop then ends because retry is zero.
                    if (retry == 0)
                    {
                        var emailSender = EmailSendManager.Instance;
                        emailSender.SendEmail
                        (
                            "alerts@site.example",
                            $"Urgent : {message}",
                            $"- check if IIS is work "
                        );
                    }
                }
            }
        }
    }
}
