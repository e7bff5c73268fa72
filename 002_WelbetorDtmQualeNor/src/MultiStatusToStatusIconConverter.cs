/*
 * WPF multi-binding converter that picks a status icon for one entry of a status dictionary. The
 * three icons are loaded once per converter instance. Convert looks up the key in the dictionary
 * and uses the Status's numeric value as the index into the icons.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor
{
    public class MultiStatusToStatusIconConverter : IMultiValueConverter
    {
        private ImageSource[] statusIcons;

        /// <summary>
        /// MultiStatusToStatusIconConverter コンストラクタ
        /// </summary>
        public MultiStatusToStatusIconConverter()
        {
            // The order is normal, warning, error, so a Status whose integer value is outside 0 to
            // 2 has no icon.
            this.statusIcons = new ImageSource[3];

            this.statusIcons[0] = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"../Image/normal3.png", UriKind.Relative));
            this.statusIcons[1] = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"../Image/warning3.png", UriKind.Relative));
            this.statusIcons[2] = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"../Image/error3.png", UriKind.Relative));
        }

        /// <summary>
        /// ステータスをアイコンに変換する
        /// </summary>
        /// <param name="values">
        /// 0:モジュールステータス
        /// 1:パラメータコード
        /// </param>
        /// <param name="targetType">宛先の型</param>
        /// <param name="parameter">追加情報</param>
        /// <param name="culture">カルチャー情報</param>
        /// <returns>変換後の値(ImageSource)</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null input, or an input of the wrong type below, gives UnsetValue, so the binding
            // falls back instead of showing an icon.
            foreach (var value in values)
            {
                if (value == null)
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            var statusDict = values[0] as Dictionary<string, Status>;
            var statusItemKey = values[1] as string;

            if ((statusDict == null) || (statusItemKey == null))
            {
                return DependencyProperty.UnsetValue;
            }

            // The key must exist in the dictionary, because the indexer has no default value.
            Status status = statusDict[statusItemKey];
            return this.statusIcons[(int)status];
        }

        /// <summary>
        /// Only one-way binding is supported; nothing is converted back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
