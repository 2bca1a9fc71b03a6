/*
 * Declares validator kinds and a one-method string validation contract.
 */
namespace Evrifen.Service.Utilities
{
    public enum ValidatorType
    {
        Email,
        PhoneNumber
    }
    public interface IValidator
    {
        bool IsValid(string term);
    }
}
