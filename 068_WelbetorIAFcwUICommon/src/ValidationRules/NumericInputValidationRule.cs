using System;
using System.Windows.Controls;
using System.Globalization;
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.UI.Common.ValidationRules
{
    /// <summary>
    /// Use to validate textbox input for numeric value.
    /// </summary>
    public class NumericInputValidationRule : ValidationRule
    {
        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>validation result</returns>
        /// <exception cref="System.ArgumentNullException">if parameter is null</exception>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");                
            }

            try
            {
                // Parses with the current culture, not the binding's cultureInfo argument. Values
                // are checked only for being numbers, not for range.
                double.Parse(value.ToString(), CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, "[{0}] is an invalid numeric value.", value.ToString()));
            }
            catch (OverflowException)
            {
                // On .NET Framework, values beyond the double range throw OverflowException, so
                // they are reported as invalid.
                return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, "[{0}] is an invalid numeric value.", value.ToString()));
            }

            // An empty string, not null, goes with a valid result.
            return new ValidationResult(true, string.Empty);
        }
    }
}
