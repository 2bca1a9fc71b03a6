using NLog;

namespace Evrifen.Teamcity.Loggers
{
    /// <summary>
    /// Writes each message through the wrapped NLog logger as a TeamCity service message.
    /// </summary>
    public class TeamcityLogger : IProviderLogger
    {
        private readonly Logger _logger;

        public TeamcityLogger(Logger logger)
        {
            _logger = logger;
        }

        public void Info(string message)
        {
            _logger.Info(Format(message, "NORMAL"));
        }

        public void Warning(string message)
        {
            _logger.Warn(Format(message, "WARNING"));
        }

        public void Error(string message)
        {
            _logger.Error(Format(message, "ERROR"));
        }

        private static string Format(string message, string status)
        {
            // TeamCity's escaping: "|" first, so the bars added below are not doubled.
            var text = (message ?? string.Empty).Replace("|", "||").Replace("'", "|'").Replace("[", "|[")
                .Replace("]", "|]").Replace("\n", "|n").Replace("\r", "|r").Replace("\u0085", "|x")
                .Replace("\u2028", "|l").Replace("\u2029", "|p");
            return $"##teamcity[message text='{text}' status='{status}']";
        }
    }
}
