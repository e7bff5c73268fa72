/*
 * Converts between a bound integer and that integer plus an offset taken from the converter
 * parameter, subtracting the offset again on the way back.
 */
using System;
using System.Windows.Data;

namespace WPF.MVVM.Componets.Converters
{
    /// <summary>
    /// 用于解决做规格说明书时，要求表格栏目需要对应
    /// </summary>
    [ValueConversion(typeof(Int32), typeof(Int32))]
    public class AdditionConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int vv = 0;
            var p = parameter as string;
            // A missing, non-string or unparsable parameter leaves the offset at 0.
            if (p != null)
            {
                int.TryParse(p as string, out vv);
            }

            // Example: value 3 with parameter "1" gives 4, and ConvertBack of 4 with "1" gives 3.
            return System.Convert.ToInt32(value) + vv;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int vv = 0;
            var p = parameter as string;
            if (p != null)
            {
                int.TryParse(p as string, out vv);
            }

            return System.Convert.ToInt32(value) - vv;
        }
    }
}
