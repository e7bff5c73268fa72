/*
 * WPF value converters for bindings: one maps a Status to a horizontal gradient brush, the other
 * four map a bool to Visibility, either directly or reversed and either collapsing or hiding the
 * element. All are one-way, with ConvertBack returning null. Each Convert casts its input
 * directly, so a null or wrongly typed value throws rather than falling back to a default.
 */
using QualeNor.DeviceStatus;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
namespace QualeNor.DeviceStatus.ViewModel.Converter
{
    public class StatusToLinearGradientBrushConverter : IValueConverter
    {
        /// <summary>
        /// Every status uses the same pattern from left to right: its color at 0, white at 0.3, its
        /// color again from 0.5 on, giving a white shine band about a third of the way across. A
        /// new brush is built on each call.
        /// </summary>
        private Brush ConvertStatusToBrushColor(Status status)
        {
            switch (status)
            {
                // Unknown shows gray; the following cases use green for None, yellow for Warn and
                // red for Error.
                case Status.Unknown:
                    // Points (0,0.5) and (1,0.5) run the gradient horizontally across the middle
                    // of the element.
                    return new System.Windows.Media.LinearGradientBrush(
                        new GradientStopCollection()
                        {
                            new GradientStop(Colors.LightGray,0.0),
                            new GradientStop(Colors.White,0.3),
                            new GradientStop(Colors.LightGray,0.5),
                            new GradientStop(Colors.LightGray,0.8)
                        },new System.Windows.Point(0,0.5), new System.Windows.Point(1,0.5));
                case Status.None:
                    return new System.Windows.Media.LinearGradientBrush(
                         new GradientStopCollection()
                        {
                            new GradientStop(Colors.LightGreen,0.0),
                            new GradientStop(Colors.White,0.3),
                            new GradientStop(Colors.LightGreen,0.5),
                            new GradientStop(Colors.LightGreen,0.8)
                        }, new System.Windows.Point(0, 0.5), new System.Windows.Point(1, 0.5));
                case Status.Warn:
                    return new System.Windows.Media.LinearGradientBrush(
                         new GradientStopCollection()
                        {
                            new GradientStop(Colors.Yellow,0.0),
                            new GradientStop(Colors.White,0.3),
                            new GradientStop(Colors.Yellow,0.5),
                            new GradientStop(Colors.Yellow,0.8)
                        }, new System.Windows.Point(0, 0.5), new System.Windows.Point(1, 0.5));
                case Status.Error:
                    return new System.Windows.Media.LinearGradientBrush(
                        new GradientStopCollection()
                        {
                            new GradientStop(Colors.Red,0.0),
                            new GradientStop(Colors.White,0.3),
                            new GradientStop(Colors.Red,0.5),
                            new GradientStop(Colors.Red,0.8)
                        }, new System.Windows.Point(0, 0.5), new System.Windows.Point(1, 0.5));
                // Any other Status value gets plain white.
                default:
                    return Brushes.White;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ConvertStatusToBrushColor((Status)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Collapsed removes the element from layout, so neighbors move into its space.
    /// </summary>
    public class BoolToCollapsedVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;  
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Hidden keeps the element's layout space while not drawing it.
    /// </summary>
    public class BoolToHiddenVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? Visibility.Visible : Visibility.Hidden;  
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Inverse of BoolToCollapsedVisibilityConverter: true collapses, false shows.
    /// </summary>
    public class ReversedBoolToCollapsedVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? Visibility.Collapsed:Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
   

    /// <summary>
    /// Inverse of BoolToHiddenVisibilityConverter: true hides but keeps the space, false shows.
    /// </summary>
    public class ReversedBoolToHiddenVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
   
}
