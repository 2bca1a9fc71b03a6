/*
 * Implements IValidator for e-mail: null or empty input fails, and anything else goes to
 * EmailAddressValidator.
 */
namespace Evrifen.Service.Utilities.Emails
{
    public class EmailValidator : IValidator
    {
        public bool IsValid(string email)
        {
            if (Utility.IsNullOrEmpty(email)) return false;
            var address = new EmailAddressValidator(email);
            return address.IsValidEmail();
        }
    }
}
