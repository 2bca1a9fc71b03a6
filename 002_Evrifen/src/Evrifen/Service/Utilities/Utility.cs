using System.Text.RegularExpressions;

namespace Evrifen.Service.Utilities
{
    public static class Utility
    {
        public static bool IsNullOrEmpty(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// Every run of white space, line breaks included, becomes one space; the ends are trimmed.
        /// </summary>
        public static string RemoveBlankSpace(string text)
        {
            return Regex.Replace(text, @"\s+", " ").Trim();
        }
    }
}
