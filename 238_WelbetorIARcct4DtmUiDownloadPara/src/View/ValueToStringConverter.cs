using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View
{
    /// <summary>
    /// Used in Download and Upload parameters View.
    /// to generate convert RCCT_Configuration parameters to string output .
    /// </summary>
    public class ValueToStringConverter : IValueConverter
    {
        /// <summary>
        /// Null input gives an empty string. Any other value is read as an
        /// RcctConfigParametersInfo. Enumeration parameters show the label of their selected
        /// EnumEntryStub instead of the stored object.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }            
            RcctConfigParametersInfo parametersInfo = value as RcctConfigParametersInfo;
            string value1;
            //Check whether the datatype a Enumeration, if yes then convert it to enum select entry lable.

            if (parametersInfo.ConfigDatatype == Datatype.Enum)
            {
                EnumEntryStub selectionEntry = parametersInfo.Value as EnumEntryStub;
                value1 = selectionEntry.Label;
                value = value1;
            }
            else
            {
                // Non-enumeration values use their own ToString, so formatting follows the value's
                // type and not the culture argument.
                value = parametersInfo.Value.ToString();
            }            
            
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This converter is one-way only, so bindings must never push text back into a
            // parameter.
            throw new NotSupportedException();
        }
    }

}
