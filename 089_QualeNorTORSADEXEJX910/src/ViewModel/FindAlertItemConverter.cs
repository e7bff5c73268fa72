/*
 * Binding converter that picks one AlertItem out of a bound List<AlertItem> by its Mask, with the
 * mask given as the converter parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Globalization;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// Find Alert Check Box Item Converter
    /// </summary>
    public class FindAlertItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = value as List<AlertItem>;
            ulong mask;
            // The parameter is read as hexadecimal without a "0x" prefix, so "10" selects mask 16;
            // an unparsable parameter or a value that is not a List<AlertItem> returns null.
            if (list != null && ulong.TryParse(parameter.ToString(), NumberStyles.HexNumber, null, out mask))
            {
                // Returns the first item with that mask, or null when none matches.
                return list.FirstOrDefault(b => b.Mask == mask);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
