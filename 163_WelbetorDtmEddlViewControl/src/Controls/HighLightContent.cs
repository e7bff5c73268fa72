/*
 * Wraps a bound string in a HighLightContent object for WPF data binding. The converter fills only
 * Content, so KeyWork stays null and Mode keeps its AnyKey default. Conversion runs one way only.
 */
using System;
using System.Windows.Data;

namespace Welbetor.Dtm.EddlViewControl.Controls
{
    /// <summary>
    /// ハイライト内容クラス
    /// </summary>
    public class HighLightContent
    {
        /// <summary>
        /// ハイライト内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// ハイライト判断キー	
        /// </summary>
        public string KeyWork { get; set; }

        /// <summary>
        /// ハイライト判断条件
        /// </summary>
        public HighLightContentMode Mode = HighLightContentMode.AnyKey;
    }

    /// <summary>
    /// キーワードConverter
    /// </summary>
    [ValueConversion(typeof(string ), typeof(HighLightContent))]
    public class HlContentConverter : System.Windows.Data.IValueConverter
    {

        /// <summary>
        /// The value is cast to string, so a null value gives a null Content, and a value of any
        /// other type throws InvalidCastException.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            HighLightContent hContent = new HighLightContent
                                                       {
                                                           Content = (string) value
                                                       };
            return hContent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the string-to-content direction exists, so any binding that uses this converter
            // must be one-way.
            throw new NotSupportedException();
        }
    }
}
