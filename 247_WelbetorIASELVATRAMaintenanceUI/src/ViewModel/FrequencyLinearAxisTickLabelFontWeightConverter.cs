/*
 * Makes a frequency axis tick label bold when it matches one of three reference values. Convert
 * expects exactly four bound values and compares the string forms of the first three with the
 * fourth. Any match gives Bold; no match, or a different number of values, gives Normal.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class FrequencyLinearAxisTickLabelFontWeightConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(values != null && values.Length == 4){
                // Every value must be non-null, since ToString is called on each element.
                string[] stringValues = values.Select(t => t.ToString()).ToArray();
                if (stringValues[0] == stringValues[3])
                {
                    return FontWeights.Bold;
                }
                if (stringValues[1] == stringValues[3])
                {
                    return FontWeights.Bold;
                }
                if (stringValues[2] == stringValues[3])
                {
                    return FontWeights.Bold;
                }
                return FontWeights.Normal;
            }
            return FontWeights.Normal;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
