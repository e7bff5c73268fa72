/*
 * Accepts only decimal whole numbers from 1 to 4: "5" parses but fails the range check, while
 * "300" overflows byte.Parse and gets the not-numeric message instead.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace RalnoRix
{
    class MemLengthInputRule : ValidationRule
    {
        //Memory length input value checking
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            byte inputVal = 0;
            try
            {
                inputVal = byte.Parse(value.ToString());
            }
            catch (Exception)
            {
                return new ValidationResult(false, "Value is not a valid numeric.");
            }

            // Zero parses as a byte and is rejected here.
            if ((inputVal < 1) || (inputVal > 4))
            {
                return new ValidationResult(false, "Please enter a number from 1 to 4.");
            }
            return ValidationResult.ValidResult;
        }
    }
}
