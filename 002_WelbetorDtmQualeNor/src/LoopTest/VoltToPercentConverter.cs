using System;
using System.Windows.Data;
using System.Windows;

namespace Welbetor.Dtm.QualeNor.LoopTest
{
    public class VoltToPercentConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double doubleValue;
            try
            {
                doubleValue = System.Convert.ToDouble(value);
            }
            catch
            {
                MessageBox.Show("Input value is invalid.");
                return doubleValue = 0.0;
            }
            // For example 1 gives 0, 3 gives 50 and 5 gives 100.
            var valueConverted = 25.0 * (doubleValue-1);
            return valueConverted;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double doubleValue;
            try
            {
                doubleValue = System.Convert.ToDouble(value);
            }
            catch
            {
                MessageBox.Show("Input value is invalid.");
                return doubleValue = 1.0;
            }
            // Inverse of Convert: 0 gives 1, 50 gives 3, 100 gives 5.
            var valueConverted = (doubleValue + 25) / 25;
            return valueConverted;
        }
    }
}
