using System;
using System.Collections.Generic;
using System.Linq;
using QualeNor.TORSADEX.EJX910.Model;
using System.Windows.Data;
using System.Globalization;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// Display Variable Factory
    /// </summary>
    public static class DisplayVariableFactory
    {
        /// <summary>
        /// Create display variable instance from smart display variable.
        /// </summary>
        /// <param name="variable">Smart Display Variable</param>
        /// <returns>Display Variable instance</returns>
        public static DisplayVariable Create(TORSADEXVariable variable)
        {
            // Enum-typed variables get a drop-down; every other display type falls back to a text
            // box.
            if (variable.DisplayType == TORSADEXDisplayType.Enum)
            {
                return new VariableComboxViewModel { Item = variable };
            }

            return new VariableTextBoxViewModel { Item = variable };
        }
    }

    /// <summary>
    /// Find variable child converter for WPF.
    /// </summary>
    public class FindVariableConverter : IValueConverter
    {
        /// <summary>
        /// Converter UI parameter to Display Variable instance.
        /// </summary>
        /// <param name="value">
        /// `value` produced by the binding source.
        /// </param>
        /// <param name="targetType">
        /// The type of the binding target property.
        /// </param>
        /// <param name="parameter">
        /// The converter parameter to use.
        /// </param>
        /// <param name="culture">
        /// The culture to use in the converter.
        /// </param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding value must be a List of TORSADEXVariable and the parameter a non-empty
            // string holding the variable name.
            var list = value as List<TORSADEXVariable>;
            var key = parameter as string;
            if (list != null && !string.IsNullOrEmpty(key))
            {
                // The first match wins when names repeat; variables with no Variable attached have
                // an empty name and never match.
                var item = list.FirstOrDefault(iv => iv.Name == key);
                if (item != null)
                {
                    // A new display wrapper is created on each conversion, so state kept on it
                    // does not survive re-evaluation.
                    return DisplayVariableFactory.Create(item);
                }
            }

            // Null when the list, key or match is missing, leaving the bound element without
            // content.
            return null;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="value">
        /// Not implemented.
        /// </param>
        /// <param name="targetType">
        /// Not implemented.
        /// </param>
        /// <param name="parameter">
        /// Not implemented.
        /// </param>
        /// <param name="culture">
        /// Not implemented.
        /// </param>
        /// <returns>
        /// Not implemented.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way use only; a TwoWay binding would throw here.
            throw new NotImplementedException();
        }
    }
}
