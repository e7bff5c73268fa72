/*
 * Chooses one of five 16-pixel status icons by the ConverterParameter string and shows it only
 * when the bound bool is true. The five BitmapImage objects are created once for each converter
 * instance. Every binding that uses that instance receives those same objects.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace CondensedStatus.UI.Converter
{
    public class AlarmIconConverter:IValueConverter
    {
        #region フィールド

        /// <summary>
        /// The URIs are relative paths under an Image folder. The icon set matches the one in
        /// AlarmMapConverter.
        /// </summary>
        BitmapImage F_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_Failure_16.png", UriKind.Relative));
        BitmapImage C_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_Function_check_16.png", UriKind.Relative));
        BitmapImage M_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_Maintenance_required_16.png", UriKind.Relative));
        BitmapImage S_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_Out_of_specification_16.png", UriKind.Relative));
        BitmapImage N_Icon16 = new BitmapImage(new Uri("Image\\Prm_Namur_NoEffect_16.png", UriKind.Relative));

        #endregion
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null ConverterParameter throws a NullReferenceException here.
            string mapType = parameter.ToString();

            switch (mapType)
            {
                case "F":
                    // The bound value is unboxed only after the parameter matches, so a non-bool
                    // value throws InvalidCastException. False returns null, so no image is shown.
                    if ((bool)value == false)
                        return null;
                    else
                        return F_Icon16;
                case "C":
                    if ((bool)value == false)
                        return null;
                    else
                        return C_Icon16;
                case "M":
                    if ((bool)value == false)
                        return null;
                    else
                        return M_Icon16;
                case "S":
                    if ((bool)value == false)
                        return null;
                    else
                        return S_Icon16;
                case "NoEffect":
                    if ((bool)value == false)
                        return null;
                    else
                        return N_Icon16;
                // A parameter other than F, C, M, S or NoEffect returns null without reading the
                // value.
                default:

                    return null;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
