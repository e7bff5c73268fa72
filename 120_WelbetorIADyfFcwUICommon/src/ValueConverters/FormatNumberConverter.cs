using System;
using System.Globalization;
using System.Windows.Data;


namespace Welbetor.IA.Dyf.Fcw.UI.Common.ValueConverters
{
    #region Class header
    /// Class		: Welbetor.IA.Dyf.Fcw.UI.Common.ValueConverters.FormatNumberConverter
    /// File		: UI.Common\ValueConverters\FormatNumberConverter.cs
    ///
    /// Version      	Date      	Changed By     	Description
    /// 2.0.0.0      			  	Initial Creation.
    #endregion
    /// <summary>
    /// This class is used to format the number
    /// </summary>
    public class FormatNumberConverter : IValueConverter
    {
        #region Public Methods
        #region <<IValueConverter implementation>>
        /// <summary>
        ///  Convert a data value into a string.
        /// </summary>
        /// <param name="value">value to convert.</param>
        /// <param name="targetType">an object that represents the type to return from the converter.</param>
        /// <param name="parameter">a parameter to control the conversion.</param>
        /// <param name="culture">culture information used during conversion.</param>
        /// <returns>If conversion is valid then returns converted value else value will be unchanged.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // A null source shows as the integer 0, not as a formatted string.
                return 0;
            }
            string format = string.Empty;
            // Non-string parameters fall back to the general "g" format, but the check below then
            // overwrites it with parameter.ToString().
            if (parameter == null || parameter.GetType() != typeof(string))
            {
                format = "g";
            }
            decimal dResult = 0;
            string sTempVal = value.ToString();
            // Any non-null parameter wins over the "g" default, so a non-string parameter is
            // formatted with its own ToString text.
            if (parameter != null)
            {
                format = parameter.ToString(); //format will be as the format pattern given in the binding property of the textbox for eg {0:00.0#} so we need to keep only the string format. Hence assigning the parameter to format.
            }
            // Decimal is tried first to keep exact digits; double then float only handle values
            // outside decimal's range, such as 1e300.
            if (decimal.TryParse(sTempVal, NumberStyles.Float, CultureInfo.CurrentCulture, out dResult))
            {
                return dResult.ToString(format, CultureInfo.CurrentCulture);
            }
            double doubleResult = 0;
            if (double.TryParse(sTempVal, NumberStyles.Float, CultureInfo.CurrentCulture, out doubleResult))
            {
                return doubleResult.ToString(format, CultureInfo.CurrentCulture);
            }
            float fResult = 0;
            if (float.TryParse(sTempVal, NumberStyles.Float, CultureInfo.CurrentCulture, out fResult))
            {
                return fResult.ToString(format, CultureInfo.CurrentCulture);
            }
            // Text that parses as no number is replaced by 0 rather than returned unchanged.
            return 0;
        }


        /// <summary>
        /// Convert a string into a data value.
        /// </summary>
        /// <param name="value">value to convert.</param>
        /// <param name="targetType">an object that represents the type to return from the converter.</param>
        /// <param name="parameter">a parameter to control the conversion.</param>
        /// <param name="culture">culture information used during conversion.</param>
        /// <returns>If conversion is valid then returns converted value else value will be unchanged.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }
            // String need to convert double
            if (targetType == typeof(double))
            {
                double result = 0;
                // Text that parses as no number gives no value, so the source keeps its value and
                // the binding shows the conversion error.
                if (!double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    return System.Windows.DependencyProperty.UnsetValue;
                }
                return result;
            }
            // String need to convert Decimal
            if (targetType == typeof(decimal))
            {
                decimal result = 0;
                if (!decimal.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    return System.Windows.DependencyProperty.UnsetValue;
                }
                return result;
            }
            // String need to convert float
            if (targetType == typeof(float))
            {
                float result = 0;
                if (!float.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    return System.Windows.DependencyProperty.UnsetValue;
                }
                return result;
            }
            // Any target type other than double, decimal or float gets a boxed int 0.
            return 0;
        }
        #endregion
        #endregion
    }
}
