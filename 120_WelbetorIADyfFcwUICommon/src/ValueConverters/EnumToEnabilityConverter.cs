using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.Datatypes;


namespace Welbetor.IA.Dyf.Fcw.UI.Common.ValueConverters
{
    #region Class header
    /// Class		: Welbetor.IA.Dyf.Fcw.UI.Common.ValueConverters.EnumToEnabilityConverter
    /// File		: UI.Common\ValueConverters\EnumToEnabilityConverter.cs
    ///
    /// Version      	Date      	Changed By     	Description
    /// 2.0.0.0      			  	Initial Creation.
    #endregion
    /// <summary>
    /// This class is used for converter of enum to enable.
    /// </summary>
    public class EnumToEnabilityConverter : IMultiValueConverter
    {
        #region Public Methods
        #region <<IMultiValueConverter Member>>
        /// <summary>
        ///  Convert a data value into a string.
        /// </summary>
        /// <param name="values">Parameters to convert.</param>
        /// <param name="targetType">an object that represents the type to return from the converter.</param>
        /// <param name="parameter">a parameter to control the conversion.</param>
        /// <param name="culture">culture information used during conversion.</param>
        /// <returns>
        /// Return Value.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null array is rejected outright, but a shorter array is not checked; fewer than
            // three values throws when indexing.
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            bool isReadOnly = false;
            // Any null binding value or a missing parameter leaves the setting disabled, so the
            // field stays locked until all three bindings have resolved.
            if (values[0] != null && values[1] != null && values[2] != null && parameter != null)
            {
                // values[0] must unbox as ArithmeticType and values[1] as int; any other boxed
                // type throws InvalidCastException here.
                var arithmeticType = (ArithmeticType)values[0];
                var outputRange = (int)values[1];
                var type = values[2].GetType();
                // The parameter names a property on the runtime type of values[2]; if no such
                // property exists, propertyInfo is null and the next line throws.
                var propertyInfo = type.GetProperty(parameter.ToString());
                // Only attributes of exactly EnableAttribute type are kept, so subclasses of it
                // are ignored.
                var att = propertyInfo.GetCustomAttributes(true).Where(a => a.GetType() == typeof(EnableAttribute)).ToList();
                // The first attribute whose ArithmeticType matches decides the result; later
                // matches are never looked at.
                foreach (EnableAttribute enableAttribute in att)
                {
                    if (enableAttribute.ArithmeticType == arithmeticType)
                    {
                        if (arithmeticType == ArithmeticType.GasFlow)
                        {
                            //If Output Range unit is 1522~1540 standard m3(15C/60F) or 1360~1361 (Kg/m3) then BaseDensity and BaseDensityUnit were read only
                            return IsOutputRangeValid(outputRange, propertyInfo.Name);
                        }
                        // For any matching type other than GasFlow, the property is always
                        // editable regardless of output range.
                        return true;
                    }
                }
            }
            // No matching EnableAttribute means the property is disabled for this calculation
            // type.
            return isReadOnly;
        }

        /// <summary>
        /// If Output Range unit is 1522~1540 standard m3(15C/60F) or 1360~1361 (Kg/m3) then BaseDensity and BaseDensityUnit were read only
        /// </summary>
        /// <param name="outputRangeUnit">Output Range unit value</param>
        /// <param name="propertyName">Is it the name of Base density properties</param>
        /// <returns>If Output Range unit is invalid then return false otherwise true</returns>
        private bool IsOutputRangeValid(int outputRangeUnit, string propertyName)
        {
            // Both bounds are inclusive, e.g. 1522 and 1540 lock, 1541 does not; 1360 and 1361
            // lock, 1362 does not.
            if (((outputRangeUnit >= 1522) && (outputRangeUnit <= 1540)) ||
                ((outputRangeUnit >= 1360) && (outputRangeUnit <= 1361)))
            {
                // Names are compared exactly and case-sensitively; every other property stays
                // enabled even inside the locked ranges.
                if (propertyName == "BaseDensity" || propertyName == "BaseDensityUnit")
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Convert a string into a data value.
        /// </summary>
        /// <param name="value">value to convert.</param>
        /// <param name="targetTypes">an array of objects that represents the types to return from the converter.</param>
        /// <param name="parameter">a parameter to control the conversion.</param>
        /// <param name="culture">culture information used during conversion.</param>
        /// <returns>Return Value.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
        #endregion
    }
}
