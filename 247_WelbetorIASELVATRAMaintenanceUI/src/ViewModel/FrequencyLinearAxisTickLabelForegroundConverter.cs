/*
 * Colours a frequency axis tick label by which reference value it matches. With exactly four bound
 * values, the string forms of the first three are compared with the fourth, and the first match
 * decides: red for the first, blue for the second, cornflower blue for the third. No match, or a
 * different number of values, gives black.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class FrequencyLinearAxisTickLabelForegroundConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Length == 4)
            {
                string[] stringValues = values.Select(t => t.ToString()).ToArray();
                // The checks run in order, so when several values match, the earliest one's colour
                // wins.
                if (stringValues[0] == stringValues[3])
                {
                    return Brushes.Red;
                }
                if (stringValues[1] == stringValues[3])
                {
                    return Brushes.Blue;
                }
                if (stringValues[2] == stringValues[3])
                {
                    return Brushes.CornflowerBlue;
                }
                return Brushes.Black;
            }
            return Brushes.Black;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
