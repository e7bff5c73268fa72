/*
 * Filters a DiagComponent's alarmed entries by five category flags, with the same logic as
 * AlarmFilterConverter. Value 0 is the component. Values 1 to 5 are the F, M, S, C and NoEffect
 * flags. The lazy sequence that is returned is re-evaluated each time it is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace CondensedStatus.UI.Converter
{
    public class BooleanAlarmFilterConverter : IMultiValueConverter
    {


        public object Convert(object[] values, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            DiagComponent component;
            // Any first value that is not a DiagComponent, including null, returns null and leaves
            // the flags unread.
            if (!(values[0] is DiagComponent))
            {
                return null;
            }
            else
            {
                component = (DiagComponent)values[0];
            }
            bool showF = (bool)values[1];
            bool showM = (bool)values[2];
            bool showS = (bool)values[3];
            bool showC = (bool)values[4];
            bool showN = (bool)values[5];

            // The component is enumerated as a sequence of DiagComponent, and entries whose Alarm
            // is not true are dropped.
            IEnumerable<DiagComponent> ret = ((IEnumerable<DiagComponent>)component).Where(data => data.Alarm == true);

            // Only the five named categories can be hidden, so entries with any other Map value
            // always pass.
            if (!showF)
                ret = ret.Where(data => data.Map != StatusMap.F);
            if (!showM)
                ret = ret.Where(data => data.Map != StatusMap.M);
            if (!showS)
                ret = ret.Where(data => data.Map != StatusMap.S);
            if (!showC)
                ret = ret.Where(data => data.Map != StatusMap.C);
            if (!showN)
                ret = ret.Where(data => data.Map != StatusMap.NoEffect);

            return ret;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
