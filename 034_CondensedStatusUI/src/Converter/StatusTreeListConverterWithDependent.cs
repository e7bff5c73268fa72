using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace CondensedStatus.UI.Converter
{
    /// <summary>
    /// Flattens each source item with GetAllItems and keeps every descendant whose Status is
    /// neither Reserved nor NotDefined.
    /// </summary>
    public class StatusTreeListConverterWithDependent : IValueConverter
    {


        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ObservableCollection<CondensedStatusComposite> source = value as ObservableCollection<CondensedStatusComposite>;
            ObservableCollection<CondensedStatusComposite> FailureCollection = new ObservableCollection<CondensedStatusComposite>();
            ObservableCollection<CondensedStatusComposite> ret = new ObservableCollection<CondensedStatusComposite>();

            try
            {
                foreach (CondensedStatusComposite item in source)
                {
                    // Children are filtered by their own Status, so a Reserved parent can still
                    // contribute a failing child.
                    IEnumerable<CondensedStatusComposite> children = item.GetAllItems().Where(child => child.Status != StatusMap.Reserved && child.Status != StatusMap.NotDefined);
                    // The collection is rebuilt on every pass, keeping source order; for example,
                    // two items with 3 and 2 matches give 5 entries.
                    ret = new ObservableCollection<CondensedStatusComposite>(ret.Concat(children));
                }
                // Returns a materialised copy, so later changes to the source are not reflected.
                return ret;
            }
            catch (Exception e)
            {
                // Any failure, including a null source, returns the original value.
                return value;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
