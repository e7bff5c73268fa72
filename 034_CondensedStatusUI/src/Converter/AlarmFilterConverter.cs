/*
 * Filters a DiagComponent's alarmed entries by five category flags for a multi-binding. The first
 * bound value must be the component. Values 1 to 5 are the F, M, S, C and NoEffect flags, in that
 * order. The result is a lazy LINQ sequence that is evaluated each time the view enumerates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace CondensedStatus.UI.Converter
{
    public class AlarmFilterConverter : IMultiValueConverter
    {
        

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DiagComponent component;
            // A first value that is not a DiagComponent, such as null, returns null before any
            // flag is read.
            if (!(values[0] is DiagComponent))
            {
                return null;
            }
            else
            {
                component = (DiagComponent)values[0];
            }
            // Each flag is unboxed directly, so a null or non-bool value throws
            // InvalidCastException or NullReferenceException.
            bool showF = (bool)values[1];
            bool showM = (bool)values[2];
            bool showS = (bool)values[3];
            bool showC = (bool)values[4];
            bool showN = (bool)values[5];

            IEnumerable<DiagComponent> ret = ((IEnumerable<DiagComponent>)component).Where(data => data.Alarm == true);

            // Each false flag adds one more Where. For example, with F and C off, alarmed M, S and
            // NoEffect entries remain, and so do entries of any other Map value, such as Reserved.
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
