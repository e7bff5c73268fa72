/*
 * Shows a bound value with three decimals when its text parses as a float, passes other text
 * through unchanged, and turns null or empty input into null; ConvertBack always returns null.
 */
using System;
using System.Windows.Data;

namespace Welbetor.Dtm.QualeNor.LoopTest
{
    public class AnalogOutputValueConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || value.Equals(""))
            {
                return null;
            }

            string strVal;
            float floatVal;
            if (float.TryParse(value.ToString(), out floatVal))
            {
                // For example 12.3456 shows as 12.346; parsing and formatting follow the current
                // culture, not the culture argument.
                strVal = string.Format("{0:f3}", floatVal);
            }
            else
            {
                strVal = value.ToString();
            }

            return strVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
