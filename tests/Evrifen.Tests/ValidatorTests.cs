/*
 * xUnit theories pass sample strings to the email and phone number validators and compare each
 * IsValid result with the expected flag.
 */
using Evrifen.Service.Utilities.Emails;
using Evrifen.Service.Utilities.PhoneNumber;
using Xunit;

namespace Evrifen.Tests
{
    public class ValidatorTests
    {
        /// <summary>
        /// The non-ASCII domain case must pass, so domains are not limited to ASCII.
        /// </summary>
        [Theory]
        [InlineData("jean.dupont@example.fr", true)]
        [InlineData("jose@exämple.de", true)]
        [InlineData("jean.dupont@", false)]
        [InlineData("", false)]
        public void EmailValidatorChecksTheAddress(string address, bool valid)
        {
            Assert.Equal(valid, new EmailValidator().IsValid(address));
        }

        /// <summary>
        /// A + or 00 prefix passes, even with spaces; the national 0 form fails.
        /// </summary>
        [Theory]
        [InlineData("+33 6 12 34 56 78", true)]
        [InlineData("0033612345678", true)]
        [InlineData("0612345678", false)]
        [InlineData("", false)]
        public void PhoneNumberValidatorAcceptsOnlyInternationalNumbers(string number, bool valid)
        {
            Assert.Equal(valid, new PhoneNumberValidator().IsValid(number));
        }
    }
}
