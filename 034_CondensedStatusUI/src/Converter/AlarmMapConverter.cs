/*
 * Picks a status icon for a multi-binding from two bound values: an alarm flag followed by a
 * StatusMap. Unlike AlarmIconConverter, the category comes from the bound data rather than from
 * the ConverterParameter. Each instance builds its own five icons once and reuses them. Any
 * failure while reading the inputs yields no icon.
 */
using System;
using System.Windows.Data;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using System.Windows.Media.Imaging;

namespace CondensedStatus.UI.Converter
{
    public class AlarmMapConverter : IMultiValueConverter
    {
        BitmapImage F_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_Failure_16.png", UriKind.Relative));
        BitmapImage C_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_Function_check_16.png", UriKind.Relative));
        BitmapImage M_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_Maintenance_required_16.png", UriKind.Relative));
        BitmapImage S_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_Out_of_specification_16.png", UriKind.Relative));
        BitmapImage N_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_NoEffect_16.png", UriKind.Relative));


        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            bool isAlarm;
            StatusMap map;
            // Bad inputs are caught and give null. Examples are DependencyProperty.UnsetValue
            // while the bindings resolve, or fewer than two values, which throws
            // IndexOutOfRangeException.
            try
            {
                isAlarm = (bool)values[0];
                map = (StatusMap)values[1];

                // The flag is tested first, so a non-alarmed entry gets no icon whatever its map
                // is.
                if (isAlarm == false)
                    return null;
                switch (map)
                {
                    case StatusMap.F:
                        return F_Icon16;
                    case StatusMap.C:
                        return C_Icon16;
                    case StatusMap.M:
                        return M_Icon16;
                    case StatusMap.S:
                        return S_Icon16;
                    case StatusMap.NoEffect:
                        return N_Icon16;
                    // Maps outside the five listed categories, such as Reserved, show no icon.
                    default:
                        return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
