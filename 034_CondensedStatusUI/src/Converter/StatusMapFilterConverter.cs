/*
 * Keeps the top-level items whose Status text equals the ConverterParameter. For example, a
 * parameter of "F" keeps items whose Status prints as F and whose isChild is false. The filter is
 * a lazy sequence over the bound collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace CondensedStatus.UI.Converter
{
    public class StatusMapFilterConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string map = parameter.ToString();
            // Any value that is not this collection type gives null, and Where then throws
            // ArgumentNullException.
            ObservableCollection<CondensedStatusComposite> detailPageContent = value as ObservableCollection<CondensedStatusComposite>;
            IEnumerable<CondensedStatusComposite> ret = detailPageContent.Where(item => item.Status.ToString() == map)
                .Where(item => !item.isChild);

            return ret;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
