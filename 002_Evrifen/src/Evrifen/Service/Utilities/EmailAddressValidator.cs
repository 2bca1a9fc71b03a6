/*
 * Decides whether one e-mail address is well formed. IsValidEmail first rewrites the domain to its
 * ASCII form through the DomainMapper callback, which can only report failure through a field. It
 * then tests the result against one pattern. Empty input, a domain the mapping rejects, or either
 * regex exceeding its time limit yields false.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Evrifen.Service.Utilities
{
    public class EmailAddressValidator
    {
        /// <summary>
        /// Set by DomainMapper during Regex.Replace and read right after it, because a match
        /// evaluator can only return the replacement text.
        /// </summary>
        private bool _invalid;

        private string _email;

        public EmailAddressValidator(string email)
        {
            _email = email;
        }

        public bool IsValidEmail()
        {
            _invalid = false;

            if (string.IsNullOrEmpty(_email))
            {
                return false;
            }
            try
            {
                _email = Regex.Replace(_email, @"(@)(.+)$", DomainMapper, RegexOptions.None,
                    TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
            if (_invalid)
            {
                return false;
            }
            try
            {
                // Accepts a quoted or dot-separated local part, then either a bracketed IPv4
                // literal or dotted labels whose last label has 2 to 24 characters.
                return Regex.IsMatch(_email,
                    @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase,
                    TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        private string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            var idn = new IdnMapping();

            var domainName = match.Groups[2].Value;
            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                _invalid = true;
            }
            return match.Groups[1].Value + domainName;
        }
    }
}
