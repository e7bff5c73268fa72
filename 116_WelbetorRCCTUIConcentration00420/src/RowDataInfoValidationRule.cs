/*
 * Validates a whole row through a BindingGroup by asking each bound item that implements
 * IDataErrorInfo for its Error text. The non-empty texts are joined with ", " into one failing
 * result, and if no item reports an error the row passes. For DataPairViewModel items, reading
 * Error reruns their row-level checks.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welbetor.RCCT.UI.Concentration_004204
{
    public class RowDataInfoValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            BindingGroup bindingGroup = (BindingGroup)value;

            // Stays null until the first error is found, which is how the end of the method tells
            // pass from fail.
            StringBuilder ErrorMessage = null;

            foreach (var item in bindingGroup.Items)
            {
                IDataErrorInfo error = item as IDataErrorInfo;
                if (error != null && !string.IsNullOrEmpty(error.Error))
                {
                    if (ErrorMessage == null)
                    { ErrorMessage = new StringBuilder(); }
                    ErrorMessage.Append((ErrorMessage.Length != 0 ? ", " : "") + error.Error);
                }
            }

            if (ErrorMessage != null)
            {
                return new ValidationResult(false, ErrorMessage.ToString());
            }

            return ValidationResult.ValidResult;
        }
    }
}
