/*
 * Removes Reserved and NotDefined items from a status collection for display. If the query cannot
 * be built, the binding gets the unchanged input.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace CondensedStatus.UI.Converter
{
    /// <summary>
    /// Lists the items of the source collection whose Status is neither Reserved nor NotDefined.
    /// </summary>
    public class StatusTreeListConverter:IValueConverter
    {


        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not this collection type becomes null. The Where below then throws,
            // and the catch returns the original value.
            ObservableCollection<CondensedStatusComposite> source = value as ObservableCollection<CondensedStatusComposite>;
            ObservableCollection<CondensedStatusComposite> FailureCollection = new ObservableCollection<CondensedStatusComposite>();
            ObservableCollection<CondensedStatusComposite> ret = new ObservableCollection<CondensedStatusComposite>();

            try
            {
                // The query is lazy, so the catch sees only the null-source check. Errors raised
                // later, while the view enumerates the result, are not caught here.
                return source.Where(item => item.Status != StatusMap.Reserved && item.Status != StatusMap.NotDefined);
            }
            catch (Exception e)
            {
                return value;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
