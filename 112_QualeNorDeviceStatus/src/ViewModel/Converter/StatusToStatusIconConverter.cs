/*
 * Maps a Status to one of three icons loaded once when the converter is created, using the
 * status's integer value as the array index; null gives DependencyProperty.UnsetValue so the
 * binding uses its fallback.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace QualeNor.DeviceStatus.ViewModel.Converter
{
    public class StatusToStatusIconConverter : IValueConverter
    {
        ImageSource[] statusIcons;
        public StatusToStatusIconConverter()
        {
            // Assumes None, Warn and Error have integer values 0 to 2; a larger one makes this
            // constructor throw IndexOutOfRangeException, and a slot no status fills stays null.
            statusIcons = new ImageSource[3];
            statusIcons[(int)Status.None] = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Image/normal3.png", UriKind.Relative));
            statusIcons[(int)Status.Warn] = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Image/warning3.png", UriKind.Relative));
            statusIcons[(int)Status.Error] = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Image/error3.png", UriKind.Relative));
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }
            // Unknown, or any value outside 0 to 2, has no icon and also yields UnsetValue.
            int index = (int)value;
            if (index < 0 || index >= statusIcons.Length)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }
            return statusIcons[index];
        }

        /// <summary>
        /// One-way only; nothing converts an icon back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
