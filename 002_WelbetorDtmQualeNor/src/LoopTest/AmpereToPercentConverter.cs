/*
 * Converts a 4–20 mA loop current to a 0–100 percent value and back, on a straight line; a value
 * that cannot be read as a number shows a message box and yields the 0 percent point.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.Dtm.QualeNor.LoopTest
{
    public class AmpereToPercentConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double percent;
            try
            {
                percent = System.Convert.ToDouble(value);
            }
            catch
            {
                MessageBox.Show("Input value is invalid.");
                percent = 0;
                return percent;
            }
            // Example: 12 mA gives 100/16*(12-4) = 50. Values are not clamped, so 2 mA gives
            // -12.5.
            percent = 100 / (20d - 4d) * (percent - 4d); //100/(20-4)*(percent-4);
            return percent;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double ampere;
            try
            {
                ampere = System.Convert.ToDouble(value);
            }
            catch
            {
                MessageBox.Show("Input value is invalid.");
                ampere = 4;
                return ampere;
            }
            // Example: 50 percent gives 16/100*50 + 4 = 12 mA; the failure value above, 4, is the
            // 0 percent current.
            ampere = (20d - 4d) / 100 * ampere + 4d;
            return ampere;
        }
    }
}
