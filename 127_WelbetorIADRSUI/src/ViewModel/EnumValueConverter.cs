/*
 * Turns enumeration values bound in XAML into Visibility. Each converter reads its
 * ConverterParameter as a comma-separated list of enum names and shows the element only when a
 * bound value is one of them. The single-value converters test one value, while the multi-value
 * ones show the element if any bound value matches. SideShapes values arrive wrapped in
 * SideShapeOptionItem and are unwrapped through Value, whereas ParameterModes values are used
 * directly; every ConvertBack throws, so all bindings are one-way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.ViewModel.Tanks;

namespace Welbetor.IA.DRS.UI.ViewModel
{
    /// <summary>
    /// With a parameter such as "A,B", a side shape whose Value is A or B gives Visible and any
    /// other gives Collapsed.
    /// </summary>
    internal class SideShapeVisibilityConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var prameters = new List<SideShapes>();
            string field = parameter.ToString();
            // Names that EnumTryParser cannot parse are skipped, so a misspelt entry simply never
            // matches instead of throwing.
            foreach (var p in field.Split(','))
            {
                var enumValue = new SideShapes();
                if (EnumTryParser.TryParse(p, out enumValue))
                {
                    prameters.Add(enumValue);
                }
            }

            // The bound value must be a SideShapeOptionItem; any other type makes the cast throw.
            var sideShape = ((SideShapeOptionItem)value).Value;
            return prameters.Contains(sideShape) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Visibility cannot be mapped back to a shape, so these bindings must be one-way.
            throw new NotSupportedException();
        }
        
    }

    /// <summary>
    /// Collapsed only when none of the bound values matches; with no values at all the result is
    /// Collapsed.
    /// </summary>
    class MultiSideShapeVisibilityConverter: IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var prameters = new List<SideShapes>();
            string field = parameter.ToString();
            foreach(var p in field.Split(','))
            {
                var enumValue = new SideShapes();
                if(EnumTryParser.TryParse(p, out enumValue))
                {
                    prameters.Add(enumValue);
                }
            }

            foreach (var v in values)
            {
                // DependencyProperty.UnsetValue arrives for bindings that have no value yet;
                // skipping it avoids casting it to SideShapeOptionItem.
                if (v != DependencyProperty.UnsetValue)
                {
                    var sideShape = ((SideShapeOptionItem)v).Value;
                    if (prameters.Contains(sideShape))
                    {
                        // Returns at the first match, so later values are not examined.
                        return (Visibility.Visible);
                    }
                }
            }
            return Visibility.Collapsed;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
        System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Same parameter format as SideShapeVisibilityConverter, but the bound value itself is a
    /// ParameterModes.
    /// </summary>
    internal class ParameterModeVisibilityConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var prameters = new List<ParameterModes>();
            string field = parameter.ToString();
            foreach (var p in field.Split(','))
            {
                var enumValue = new ParameterModes();
                if (EnumTryParser.TryParse(p, out enumValue))
                {
                    prameters.Add(enumValue);
                }
            }
            // Unboxing requires the value to be a boxed ParameterModes; a null value throws here.
            var mode = ((ParameterModes)value);
            return prameters.Contains(mode) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    internal class MultiParameterModeVisibilityConverter: IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var prameters = new List<ParameterModes>();
            string field = parameter.ToString();
            foreach (var p in field.Split(','))
            {
                var enumValue = new ParameterModes();
                if (EnumTryParser.TryParse(p, out enumValue))
                {
                    prameters.Add(enumValue);
                }
            }

            foreach (var v in values)
            {
                // Unset bindings are ignored, so the element is shown as soon as any bound mode
                // that has a value is in the list.
                if (v != DependencyProperty.UnsetValue)
                {
                    var mode = ((ParameterModes)v);
                    if (prameters.Contains(mode))
                    {
                        return (Visibility.Visible);
                    }
                }
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
