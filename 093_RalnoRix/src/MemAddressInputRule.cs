/*
 * Accepts text only if it parses as an unsigned 32-bit hex number: "1A2B" passes, while a "0x"
 * prefix, more than eight significant digits or null input throws inside the try and is reported
 * as invalid.
 */
using System;
using System.Globalization;
using System.Windows.Controls;


namespace RalnoRix
{
    class MemAddressInputRule : ValidationRule
    {
        //Check Memory value input value
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            try
            {
                uint inputVal = uint.Parse(value.ToString(), System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                return new ValidationResult(false, "Value is not a valid hex number.");
            }
            return ValidationResult.ValidResult;
        }
    }
}
