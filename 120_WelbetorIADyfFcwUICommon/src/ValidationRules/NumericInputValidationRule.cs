namespace Welbetor.IA.Dyf.Fcw.UI.Common.ValidationRules
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;

    /// <summary>
    /// validation of input is numeric.
    /// </summary>
    public class NumericInputValidationRule : ValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the NumericInputValidationRule class.
        /// </summary>
        public NumericInputValidationRule()
        {
        }

        /// <summary>
        /// Performs validation checks on a value.
        /// </summary>
        /// <param name="value">The value from the binding target to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        /// <returns>A ValidationResult object.</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null value from the binding throws instead of returning an invalid result.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            try
            {
                // The current culture is used, not the cultureInfo argument, so the decimal
                // separator follows the user's locale.
                double.Parse(value.ToString(), CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                // Unparsable text, including an empty string, gives an invalid result that quotes
                // the input.
                return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, "[{0}] is an invalid numeric value.", value.ToString()));
            }
            catch (OverflowException)
            {
                // This branch is reached only by frameworks whose double.Parse throws on overflow;
                // where the value instead becomes infinity, the input passes as valid.
                return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, "[{0}] is an invalid numeric value.", value.ToString()));
            }

            return new ValidationResult(true, string.Empty);
        }
    }
}
