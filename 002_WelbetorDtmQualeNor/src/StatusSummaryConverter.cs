/*
 * Multi-binding converter that decides whether a status row is shown, based on the row's status
 * and two show-when-no-problem flags. It expects four values: the status dictionary, the key, the
 * flag for problem-free rows and the flag for warnings. Any null or wrongly typed value returns
 * UnsetValue.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.Dtm.QualeNor
{
    public class StatusSummaryConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = Status.None;

            bool? isShowNoProblemStatus = true;
            bool? isShowNoProblemAlarm = true;

            foreach (var value in values)
            {
                if (value == null)
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            var statusDict = values[0] as Dictionary<string, Status>;
            var statusItemKey = values[1] as string;
            // A cast with as to bool? yields null for a value that is not a bool, and the check
            // below turns that into UnsetValue.
            isShowNoProblemStatus = values[2] as Nullable<bool>;
            isShowNoProblemAlarm = values[3] as Nullable<bool>;

            if ((statusDict == null)
                || (statusItemKey == null)
                || (isShowNoProblemStatus.HasValue == false)
                || (isShowNoProblemAlarm.HasValue == false))
            {
                return DependencyProperty.UnsetValue;
            }

            // The key must exist in the dictionary.
            result = statusDict[statusItemKey];

            // パターン2になります
            if (result == Status.Error)
            {
                return Visibility.Visible;
            }

            // パターン3になります
            if (result == Status.Warn)
            {
                if (isShowNoProblemAlarm == false)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }

            // パターン4になります
            if (result == Status.None)
            {
                if (isShowNoProblemStatus == false)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// One-way only; nothing is converted back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
