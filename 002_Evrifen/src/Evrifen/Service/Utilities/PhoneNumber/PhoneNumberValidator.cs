/*
 * Validates a phone number with libphonenumber after trimming it and turning a leading 00 into +.
 * Any parse error is logged as a warning and returns false.
 */
using System;
using Evrifen.Teamcity.Loggers;
using NLog;
using PhoneNumbers;

using PN = PhoneNumbers.PhoneNumber;

namespace Evrifen.Service.Utilities.PhoneNumber
{
    public class PhoneNumberValidator : IValidator
    {
        /// <summary>
        /// A single static logger is shared by every instance of the validator.
        /// </summary>
        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        public bool IsValid(string aNumber)
        {
            if (Utility.IsNullOrEmpty(aNumber))
            {
                return false;
            }

            aNumber = aNumber.Trim();
            // Example: "0049 30 123456" becomes "+49 30 123456", the international form the parser
            // needs.
            if(aNumber.StartsWith("00")) aNumber = "+" + aNumber.Remove(0,2);

            bool retVal;
            try
            {
                var util = PhoneNumberUtil.GetInstance();
                // With an empty region, only numbers that carry a country code after + can parse;
                // a national number throws and yields false.
                PN num = util.Parse(aNumber, ""); // Region : ""  country code part of international format.
                retVal = util.IsValidNumber(num);
            }
            catch (Exception e)
            {
                Logger.Warning($"for phone number :{aNumber} - error : {e}");
                return false;
            }
            return retVal;
        }
    }
}
