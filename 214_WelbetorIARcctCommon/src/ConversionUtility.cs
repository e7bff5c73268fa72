using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Welbetor.IA.Rcct.BaseMessage;
using System.Globalization;

namespace Welbetor.IA.Rcct.Common
{
    public static class ConversionUtility
    {
        /// <summary>
        /// Convert the value from internal unit into display unit using base offset factor.
        /// </summary>
        /// <param name="value">value that is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to display unit</returns>
        public static decimal ConvertToDisplayUnit(decimal value, EnumUnit unit)
        {
            // The initial zero is overwritten before it is returned.
            decimal result = new decimal(0);
            UnitDetail convDetail = GetConversionDetail(unit);
            result = ConvertInternalToDisplayUnit(value, convDetail);
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into internal unit using base offset factor.
        /// </summary>
        /// <param name="value">value that is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to internal unit</returns>
        public static decimal ConvertToInternalUnit(decimal value, EnumUnit unit)
        {
            // An unknown unit throws when Offset is read, and a zero factor throws
            // DivideByZeroException in the division.
            decimal result = new decimal(0);
            UnitDetail convDetail = GetConversionDetail(unit);
            result = ConvertDisplayToInternalUnit(value, convDetail);
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">value that is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">EnumUnit for display unit to</param>
        /// <returns>Converted value to another display unit</returns>
        public static decimal ConvertToAnotherDisplayUnit(decimal value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            decimal result;
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            // The value is routed through the internal unit because each unit only knows its own
            // factor and offset. For from Factor 1.8/Offset 32 to Factor 1/Offset 0, a value of
            // 212 goes to 100 internally and comes out as 100.
            decimal tempInternalValue = ConvertDisplayToInternalUnit(value, fromConvDetail);
            result = ConvertInternalToDisplayUnit(tempInternalValue, toConvDetail);
            return result;
        }

        /// <summary>
        /// Convert the value from internal unit into another display value using base offset factor.
        /// </summary>
        /// <param name="value">DataPair that is going to convert from internal unit to display unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>Converted value to display unit</returns>
        public static DataPair ConvertToPairDisplayUnit(DataPair value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            // Both X and Y must have values: reading .Value on a missing one throws
            // InvalidOperationException. A null pair returns null instead of throwing.
            decimal x = ConvertInternalToDisplayUnit(value.XValue.Value, xConvDetail);
            decimal y = ConvertInternalToDisplayUnit(value.YValue.Value, yConvDetail);
            return new DataPair(x, y);
        }

        /// <summary>
        /// Convert the value from display unit into internal value using base offset factor.
        /// </summary>
        /// <param name="value">DataPair that is going to convert from display unit to internal unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>Converted value to internal unit</returns>
        public static DataPair ConvertToPairInternalUnit(DataPair value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            decimal x = ConvertDisplayToInternalUnit(value.XValue.Value, xConvDetail);
            decimal y = ConvertDisplayToInternalUnit(value.YValue.Value, yConvDetail);
            return new DataPair(x, y);
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair that is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">Display unit from</param>
        /// <param name="toUnit">Display unit to</param>
        /// <returns>Converted value to another display unit</returns>
        public static DataPair ConvertToAnotherDisplayUnit(DataPair value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            // The same from/to units are applied to both X and Y. Use the collection overloads
            // with separate X and Y units when the axes differ.
            if (value == null) { return null; }
            UnitDetail convDetailFrom = GetConversionDetail(fromUnit);
            UnitDetail convDetailTo = GetConversionDetail(toUnit);
            // Both values go through the internal unit so that offsets are handled. A direct
            // factor ratio would be wrong for units with an offset.
            decimal tempValue1 = ConvertDisplayToInternalUnit(value.XValue.Value, convDetailFrom);
            decimal tempValue2 = ConvertDisplayToInternalUnit(value.YValue.Value, convDetailFrom);
            decimal x = ConvertInternalToDisplayUnit(tempValue1, convDetailTo);
            decimal y = ConvertInternalToDisplayUnit(tempValue2, convDetailTo);
            return new DataPair(x, y);
        }

        /// <summary>
        /// Convert the value from internal unit into ObservableCollection display unit using base offset factor.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>ObservableCollection Converted value to display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ConvertToCollectionDisplayUnit(ObservableCollection<decimal> value, EnumUnit unit)
        {
            // A null input gives null and an empty input gives a new empty collection. The result
            // is always a new instance, so the caller's collection is never modified and no change
            // notifications fire on it.
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            // The unit detail is looked up once before the loop, so every element uses the same
            // factor and offset.
            foreach (decimal item in value)
            {
                result.Add(ConvertInternalToDisplayUnit(item, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into ObservableCollection internal unit using base offset factor.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>ObservableCollection Converted value to internal unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ConvertToCollectionInternalUnit(ObservableCollection<decimal> value, EnumUnit unit)
        {
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertDisplayToInternalUnit(item, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">Enum</param>
        /// <returns>ObservableCollection Converted value to another display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ConvertToCollectionAnotherDisplayUnit(ObservableCollection<decimal> value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            // Values are routed through the internal unit one at a time. An overflow in any
            // element throws and discards the whole result.
            if (value == null) { return null; }
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            foreach (decimal item in value)
            {
                decimal tempInteralValue = ConvertDisplayToInternalUnit(item, fromConvDetail);
                result.Add(ConvertInternalToDisplayUnit(tempInteralValue, toConvDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from internal unit into ObservableCollection DataPair display value using base offset factor.
        /// </summary>
        /// <param name="value">DataPair ObservableCollection is going to convert from internal unit to display unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>ObservableCollection Converted value to display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<DataPair> ConvertToCollectionPairDisplayUnit(ObservableCollection<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            ObservableCollection<DataPair> result = new ObservableCollection<DataPair>();
            // Every pair must have both X and Y set, otherwise .Value throws and no partial result
            // is returned.
            foreach (DataPair item in value)
            {
                decimal tempValue1 = ConvertInternalToDisplayUnit(item.XValue.Value, xConvDetail);
                decimal tempValue2 = ConvertInternalToDisplayUnit(item.YValue.Value, yConvDetail);
                DataPair tempDataPair = new DataPair(tempValue1, tempValue2);
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into ObservableCollection DataPair internal value using base offset factor.
        /// </summary>
        /// <param name="value">DataPair ObservableCollection is going to convert from display unit to internal unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>ObservableCollection Converted value to internal unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<DataPair> ConvertToCollectionPairInternalUnit(ObservableCollection<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            ObservableCollection<DataPair> result = new ObservableCollection<DataPair>();
            foreach (DataPair item in value)
            {
                decimal tempValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, xConvDetail);
                decimal tempValue2 = ConvertDisplayToInternalUnit(item.YValue.Value, yConvDetail);
                DataPair tempDataPair = new DataPair(tempValue1, tempValue2);
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair ObservableCollection is going to convert from display unit to another display unit</param>
        /// <param name="fromUnitX">Display unit from X value</param>
        /// <param name="toUnitX">Display unit to X value</param>
        /// <param name="fromUnitY">Display unit from Y value</param>
        /// <param name="toUnitY">Display unit to Y value</param>
        /// <returns>ObservableCollection Converted value to another display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<DataPair> ConvertToCollectionPairAnotherDisplayUnit(ObservableCollection<DataPair> value, EnumUnit fromUnitX, EnumUnit toUnitX, EnumUnit fromUnitY, EnumUnit toUnitY)
        {
            // All four unit details are looked up before the loop, so an unknown unit fails even
            // for an empty collection only when its detail is read, not during the lookup.
            if (value == null) { return null; }
            UnitDetail fromxConvDetail = GetConversionDetail(fromUnitX);
            UnitDetail toxConvDetail = GetConversionDetail(toUnitX);
            UnitDetail fromyConvDetail = GetConversionDetail(fromUnitY);
            UnitDetail toyConvDetail = GetConversionDetail(toUnitY);
            ObservableCollection<DataPair> result = new ObservableCollection<DataPair>();
            // X and Y each take their own from/to units. Both are routed through the internal unit
            // before conversion to the target.
            foreach (DataPair item in value)
            {
                decimal tempInteralValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, fromxConvDetail);
                decimal tempInteralValue2 = ConvertDisplayToInternalUnit(item.YValue.Value, fromyConvDetail);
                DataPair tempDataPair = new DataPair(ConvertInternalToDisplayUnit(tempInteralValue1, toxConvDetail), ConvertInternalToDisplayUnit(tempInteralValue2, toyConvDetail));
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the specific value (X or Y) from display unit into another display unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">Display unit from value</param>
        /// <param name="toUnit">Display unit to value</param>
        /// <param name="index">converting axis, 0 = X axis, 1 = Y axis</param>
        /// <returns>list Converted value to another display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<DataPair> ConvertToCollectionPairAnotherDisplayUnit(ObservableCollection<DataPair> value, EnumUnit fromUnit, EnumUnit toUnit, int index)
        {
            if (value == null) { return null; }
            UnitDetail fromUnitConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toUnitConvDetail = GetConversionDetail(toUnit);
            ObservableCollection<DataPair> result = new ObservableCollection<DataPair>();
            foreach (DataPair item in value)
            {
                // For an index other than 0 or 1 the pair stays null and is skipped, so the result
                // can be shorter than the input (empty when every pair is skipped).
                DataPair tempDataPair = null;
                if (index == 0)
                {
                    decimal tempInternalValue = ConvertDisplayToInternalUnit(item.XValue.Value, fromUnitConvDetail);
                    // Only X is converted and Y is copied unchanged. Both .Value reads throw
                    // InvalidOperationException if either value is missing.
                    tempDataPair = new DataPair(ConvertInternalToDisplayUnit(tempInternalValue, toUnitConvDetail), item.YValue.Value);
                }
                else if (index == 1)
                {
                    decimal tempInternalValue = ConvertDisplayToInternalUnit(item.YValue.Value, fromUnitConvDetail);
                    tempDataPair = new DataPair(item.XValue.Value, ConvertInternalToDisplayUnit(tempInternalValue, toUnitConvDetail));
                }
                if (tempDataPair != null)
                {
                    result.Add(tempDataPair);
                }
            }
            return result;
        }

        /// <summary>
        /// Convert the value from internal unit into list display unit using base offset factor.
        /// </summary>
        /// <param name="value">decimal list is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to display unit</returns>
        public static System.Collections.Generic.List<decimal> ConvertToListDisplayUnit(List<decimal> value, EnumUnit unit)
        {
            // A null input gives null and an empty input gives a new empty list. The input list is
            // read only, and the order of elements is kept.
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertInternalToDisplayUnit(item, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into internal unit using base offset factor.
        /// </summary>
        /// <param name="value">decimal list is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to internal unit</returns>
        public static List<decimal> ConvertToListInternalUnit(List<decimal> value, EnumUnit unit)
        {
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertDisplayToInternalUnit(item, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">decimal list is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">Enum</param>
        /// <returns>Converted value to another display unit</returns>
        public static List<decimal> ConvertToListAnotherDisplayUnit(List<decimal> value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            // The result list has the same count and order as the input.
            if (value == null) { return null; }
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                decimal tempInteralValue = ConvertDisplayToInternalUnit(item, fromConvDetail);
                result.Add(ConvertInternalToDisplayUnit(tempInteralValue, toConvDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from internal unit into DataPair display list using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from internal unit to display unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>Converted value to display unit</returns>
        public static System.Collections.Generic.List<DataPair> ConvertToListPairDisplayUnit(List<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            List<DataPair> result = new List<DataPair>();
            foreach (DataPair item in value)
            {
                decimal tempValue1 = ConvertInternalToDisplayUnit(item.XValue.Value, xConvDetail);
                decimal tempValue2 = ConvertInternalToDisplayUnit(item.YValue.Value, yConvDetail);
                DataPair tempDataPair = new DataPair(tempValue1, tempValue2);
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into DataPair internal list using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from display unit to internal unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>Converted value to internal unit</returns>
        public static List<DataPair> ConvertToListPairInternalUnit(List<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            List<DataPair> result = new List<DataPair>();
            foreach (DataPair item in value)
            {
                decimal tempValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, xConvDetail);
                decimal tempValue2 = ConvertDisplayToInternalUnit(item.YValue.Value, yConvDetail);
                DataPair tempDataPair = new DataPair(tempValue1, tempValue2);
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from display unit to another display unit</param>
        /// <param name="fromUnitX">Display unit from X value</param>
        /// <param name="toUnitX">Display unit to X value</param>
        /// <param name="fromUnitY">Display unit from Y value</param>
        /// <param name="toUnitY">Display unit to Y value</param>
        /// <returns>Converted value to another display unit</returns>
        public static List<DataPair> ConvertToListPairAnotherDisplayUnit(List<DataPair> value, EnumUnit fromUnitX, EnumUnit toUnitX, EnumUnit fromUnitY, EnumUnit toUnitY)
        {
            if (value == null) { return null; }
            UnitDetail fromxConvDetail = GetConversionDetail(fromUnitX);
            UnitDetail toxConvDetail = GetConversionDetail(toUnitX);
            UnitDetail fromyConvDetail = GetConversionDetail(fromUnitY);
            UnitDetail toyConvDetail = GetConversionDetail(toUnitY);
            List<DataPair> result = new List<DataPair>();
            foreach (DataPair item in value)
            {
                decimal tempInteralValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, fromxConvDetail);
                decimal tempInteralValue2 = ConvertDisplayToInternalUnit(item.YValue.Value, fromyConvDetail);
                DataPair tempDataPair = new DataPair(ConvertInternalToDisplayUnit(tempInteralValue1, toxConvDetail), ConvertInternalToDisplayUnit(tempInteralValue2, toyConvDetail));
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the specific value (X or Y) from display unit into another display unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">Display unit from value</param>
        /// <param name="toUnit">Display unit to value</param>
        /// <param name="index">converting axis, 0 = X axis, 1 = Y axis</param>
        /// <returns>list Converted value to another display unit</returns>
        public static List<DataPair> ConvertToListPairAnotherDisplayUnit(List<DataPair> value, EnumUnit fromUnit, EnumUnit toUnit, int index)
        {
            if (value == null) { return null; }
            UnitDetail fromUnitConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toUnitConvDetail = GetConversionDetail(toUnit);
            List<DataPair> result = new List<DataPair>();
            foreach (DataPair item in value)
            {
                // For an index other than 0 or 1 nothing is added, so the returned list can be
                // shorter than the input.
                DataPair tempDataPair = null;
                if (index == 0)
                {
                    decimal tempInternalValue = ConvertDisplayToInternalUnit(item.XValue.Value, fromUnitConvDetail);
                    tempDataPair = new DataPair(ConvertInternalToDisplayUnit(tempInternalValue, toUnitConvDetail), item.YValue.Value);
                }
                else if (index == 1)
                {
                    decimal tempInternalValue = ConvertDisplayToInternalUnit(item.YValue.Value, fromUnitConvDetail);
                    tempDataPair = new DataPair(item.XValue.Value, ConvertInternalToDisplayUnit(tempInternalValue, toUnitConvDetail));
                }
                if (tempDataPair != null)
                {
                    result.Add(tempDataPair);
                }
            }
            return result;
        }

        #region :---Save Load Convert:---
        /// <summary>
        /// Convert the value from internal unit into display unit using base offset factor.
        /// </summary>
        /// <param name="value">value that is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to display unit</returns>
        public static decimal ToDisplayUnit(this decimal value, EnumUnit unit)
        {
            decimal result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = ConvertInternalToDisplayUnit(value, convDetail);
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into internal unit using base offset factor.
        /// </summary>
        /// <param name="value">value that is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to internal unit</returns>
        public static decimal ToInternalUnit(this decimal value, EnumUnit unit)
        {
            decimal result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = ConvertDisplayToInternalUnit(value, convDetail);
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">value that is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">EnumUnit for display unit to</param>
        /// <returns>Converted value to another display unit</returns>
        public static decimal ToAnotherDisplayUnit(this decimal value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            // Conversion goes display to internal to display, so offsets on both units are
            // honoured.
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            decimal tempInternalValue = ConvertDisplayToInternalUnit(value, fromConvDetail);
            return ConvertInternalToDisplayUnit(tempInternalValue, toConvDetail);
        }

        /// <summary>
        /// Convert the value from internal unit into another display value using base offset factor.
        /// </summary>
        /// <param name="value">DataPair that is going to convert from internal unit to display unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>Converted value to display unit</returns>
        public static DataPair ToPairDisplayUnit(this DataPair value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            decimal x = ConvertInternalToDisplayUnit(value.XValue.Value, xConvDetail);
            decimal y = ConvertInternalToDisplayUnit(value.YValue.Value, yConvDetail);
            return new DataPair(x, y);
        }

        /// <summary>
        /// Convert the value from display unit into internal value using base offset factor.
        /// </summary>
        /// <param name="value">DataPair that is going to convert from display unit to internal unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>Converted value to internal unit</returns>
        public static DataPair ToPairInternalUnit(this DataPair value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            decimal x = ConvertDisplayToInternalUnit(value.XValue.Value, xConvDetail);
            decimal y = ConvertDisplayToInternalUnit(value.YValue.Value, yConvDetail);
            return new DataPair(x, y);
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair that is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">Display unit from</param>
        /// <param name="toUnit">Display unit to</param>
        /// <returns>Converted value to another display unit</returns>
        public static DataPair ToAnotherDisplayUnit(this DataPair value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            // The result starts null, but a null input returns before it is used, so a non-null
            // input always gets a new pair.
            DataPair dataPairResult = null;
            if (value == null) { return null; }
            UnitDetail convDetailFrom = GetConversionDetail(fromUnit);
            UnitDetail convDetailTo = GetConversionDetail(toUnit);
            // The same fromUnit/toUnit pair is applied to both X and Y.
            decimal tempValue1 = ConvertDisplayToInternalUnit(value.XValue.Value, convDetailFrom);
            decimal tempValue2 = ConvertDisplayToInternalUnit(value.YValue.Value, convDetailFrom);
            decimal x = ConvertInternalToDisplayUnit(tempValue1, convDetailTo);
            decimal y = ConvertInternalToDisplayUnit(tempValue2, convDetailTo);
            dataPairResult = new DataPair(x, y);
            return dataPairResult;
        }

        /// <summary>
        /// Convert the value from internal unit into ObservableCollection display unit using base offset factor.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>ObservableCollection Converted value to display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ToCollectionDisplayUnit(this ObservableCollection<decimal> value, EnumUnit unit)
        {
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertInternalToDisplayUnit(item, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into ObservableCollection internal unit using base offset factor.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>ObservableCollection Converted value to internal unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ToCollectionInternalUnit(this ObservableCollection<decimal> value, EnumUnit unit)
        {
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertDisplayToInternalUnit(item, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">Enum</param>
        /// <returns>ObservableCollection Converted value to another display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ToCollectionAnotherDisplayUnit(this ObservableCollection<decimal> value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            if (value == null) { return null; }
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            foreach (decimal item in value)
            {
                decimal tempInteralValue = ConvertDisplayToInternalUnit(item, fromConvDetail);
                result.Add(ConvertInternalToDisplayUnit(tempInteralValue, toConvDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from internal unit into ObservableCollection DataPair display value using base offset factor.
        /// </summary>
        /// <param name="value">DataPair ObservableCollection is going to convert from internal unit to display unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>ObservableCollection Converted value to display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<DataPair> ToCollectionPairDisplayUnit(this ObservableCollection<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            ObservableCollection<DataPair> result = new ObservableCollection<DataPair>();
            foreach (DataPair item in value)
            {
                decimal tempValue1 = ConvertInternalToDisplayUnit(item.XValue.Value, xConvDetail);
                decimal tempValue2 = ConvertInternalToDisplayUnit(item.YValue.Value, yConvDetail);
                DataPair tempDataPair = new DataPair(tempValue1, tempValue2);
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into ObservableCollection DataPair internal value using base offset factor.
        /// </summary>
        /// <param name="value">DataPair ObservableCollection is going to convert from display unit to internal unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>ObservableCollection Converted value to internal unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<DataPair> ToCollectionPairInternalUnit(this ObservableCollection<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            ObservableCollection<DataPair> result = new ObservableCollection<DataPair>();
            foreach (DataPair item in value)
            {
                decimal tempValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, xConvDetail);
                decimal tempValue2 = ConvertDisplayToInternalUnit(item.YValue.Value, yConvDetail);
                DataPair tempDataPair = new DataPair(tempValue1, tempValue2);
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the specific value (X or Y) from display unit into another display unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair ObservableCollection is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">Display unit from value</param>
        /// <param name="toUnit">Display unit to value</param>
        /// <returns>ObservableCollection Converted value to another display unit</returns>
        /// <param name="index">converting axis, 0 = X axis, 1 = Y axis</param>
        public static System.Collections.ObjectModel.ObservableCollection<DataPair> ToCollectionPairAnotherDisplayUnit(this ObservableCollection<DataPair> value, EnumUnit fromUnit, EnumUnit toUnit, int index)
        {
            if (value == null) { return null; }
            UnitDetail fromUnitConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toUnitConvDetail = GetConversionDetail(toUnit);
            ObservableCollection<DataPair> result = new ObservableCollection<DataPair>();
            foreach (DataPair item in value)
            {
                // The pair starts empty and only values that are present are copied in. A missing
                // X or Y therefore stays missing instead of throwing, unlike the overloads that
                // read .Value directly.
                DataPair tempDataPair = new DataPair();
                // For an index other than 0 or 1 the pair is still added, with neither value set
                // by this method. The result then keeps the same count as the input.
                if (index == 0)
                {
                    if (item.XValue.HasValue)
                    {
                        try
                        {
                            decimal tempValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, fromUnitConvDetail);
                            tempDataPair.XValue = ConvertInternalToDisplayUnit(tempValue1, toUnitConvDetail);
                        }
                        catch (OverflowException ex)
                        {
                            // Setting null here means the result holds no X value; the untouched Y
                            // is still copied below.
                            tempDataPair.XValue = null; //this use when overflow exception happen
                        }
                    }
                    if (item.YValue.HasValue)
                    {
                        tempDataPair.YValue = item.YValue.Value;
                    }
                }
                else if (index == 1)
                {
                    if (item.YValue.HasValue)
                    {
                        try
                        {
                            decimal tempValue1 = ConvertDisplayToInternalUnit(item.YValue.Value, fromUnitConvDetail);
                            tempDataPair.YValue = ConvertInternalToDisplayUnit(tempValue1, toUnitConvDetail);
                        }
                        catch (OverflowException ex)
                        {
                            tempDataPair.YValue = null;//this use when overflow exception happen
                        }
                    }
                    if (item.XValue.HasValue)
                    {
                        tempDataPair.XValue = item.XValue.Value;
                    }
                }
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the value from internal unit into list display unit using base offset factor.
        /// </summary>
        /// <param name="value">decimal list is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to display unit</returns>
        public static System.Collections.Generic.List<decimal> ToListDisplayUnit(this List<decimal> value, EnumUnit unit)
        {
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertInternalToDisplayUnit(item, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into internal unit using base offset factor.
        /// </summary>
        /// <param name="value">decimal list is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to internal unit</returns>
        public static List<decimal> ToListInternalUnit(this List<decimal> value, EnumUnit unit)
        {
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertDisplayToInternalUnit(item, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">decimal list is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">Enum</param>
        /// <returns>Converted value to another display unit</returns>
        public static List<decimal> ToListAnotherDisplayUnit(this List<decimal> value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            if (value == null) { return null; }
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                decimal tempInteralValue = ConvertDisplayToInternalUnit(item, fromConvDetail);
                result.Add(ConvertInternalToDisplayUnit(tempInteralValue, toConvDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert the value from internal unit into DataPair display list using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from internal unit to display unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>Converted value to display unit</returns>
        public static System.Collections.Generic.List<DataPair> ToListPairDisplayUnit(this List<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            List<DataPair> result = new List<DataPair>();
            foreach (DataPair item in value)
            {
                decimal tempValue1 = ConvertInternalToDisplayUnit(item.XValue.Value, xConvDetail);
                decimal tempValue2 = ConvertInternalToDisplayUnit(item.YValue.Value, yConvDetail);
                DataPair tempDataPair = new DataPair(tempValue1, tempValue2);
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into DataPair internal list using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from display unit to internal unit</param>
        /// <param name="unitX">Display unit for X value</param>
        /// <param name="unitY">Display unit for Y value</param>
        /// <returns>Converted value to internal unit</returns>
        public static System.Collections.Generic.List<DataPair> ToListPairInternalUnit(this List<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            // A null list gives null, and each pair needs both values present.
            if (value == null)
            {
                return null;
            }
            UnitDetail xConvDetail = GetConversionDetail(unitX);
            UnitDetail yConvDetail = GetConversionDetail(unitY);
            List<DataPair> result = new List<DataPair>();
            foreach (DataPair item in value)
            {
                decimal tempValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, xConvDetail);
                decimal tempValue2 = ConvertDisplayToInternalUnit(item.YValue.Value, yConvDetail);
                DataPair tempDataPair = new DataPair(tempValue1, tempValue2);
                result.Add(tempDataPair);
            }
            return result;
        }

        /// <summary>
        /// Convert the specific value (X or Y) from display unit into internal unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from display unit to internal unit</param>
        /// <param name="index">converting axis, 0 = X axis, 1 = Y axis</param>
        /// <param name="unit">converting display unit</param>
        /// <returns>Converted value to internal unit</returns>
        public static System.Collections.Generic.List<DataPair> ToListPairInternalUnit(this List<DataPair> value, EnumUnit unit, int index)
        {
            if (value == null) { return null; }
            UnitDetail xConvDetail = GetConversionDetail(unit);
            List<DataPair> result = new List<DataPair>();
            foreach (DataPair item in value)
            {
                // Only the axis chosen by index is converted and the other value is copied
                // unchanged. Any other index drops the pair from the result.
                DataPair tempDataPair = null;
                if (index == 0)
                {
                    decimal tempValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, xConvDetail);
                    tempDataPair = new DataPair(tempValue1, item.YValue.Value);
                }
                else if (index == 1)
                {
                    // The unit argument applies to whichever axis index selects, even though the
                    // variable holding its detail is named for X.
                    decimal tempValue2 = ConvertDisplayToInternalUnit(item.YValue.Value, xConvDetail);
                    tempDataPair = new DataPair(item.XValue.Value, tempValue2);
                }
                if (tempDataPair != null)
                {
                    result.Add(tempDataPair);
                }
            }
            return result;
        }

        /// <summary>
        /// Convert the value from display unit into another display unit using base offset factor.
        /// </summary>
        /// <param name="value">DataPair list is going to convert from display unit to another display unit</param>
        /// <param name="index">converting axis, 0 = X axis, 1 = Y axis</param>
        /// <param name="fromUnit">Display unit from value</param>
        /// <param name="toUnit">Display unit to value</param>
        /// <returns>Converted value to another display unit</returns>
        public static System.Collections.Generic.List<DataPair> ToListPairAnotherDisplayUnit(this List<DataPair> value, EnumUnit fromUnit, EnumUnit toUnit, int index)
        {
            if (value == null) { return null; }
            UnitDetail fromUnitConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toUnitConvDetail = GetConversionDetail(toUnit);
            List<DataPair> result = new List<DataPair>();
            foreach (DataPair item in value)
            {
                // Same rules as the ObservableCollection version: absent values stay absent, and
                // any index other than 0 or 1 adds a pair that this method leaves unset.
                DataPair tempDataPair = new DataPair();
                if (index == 0)
                {
                    if (item.XValue.HasValue)
                    {
                        try
                        {
                            decimal tempValue1 = ConvertDisplayToInternalUnit(item.XValue.Value, fromUnitConvDetail);
                            tempDataPair.XValue = ConvertInternalToDisplayUnit(tempValue1, toUnitConvDetail);
                        }
                        catch (OverflowException ex)
                        {
                            tempDataPair.XValue = null;//this use when overflow exception happen
                        }
                    }
                    if (item.YValue.HasValue)
                    {
                        tempDataPair.YValue = item.YValue.Value;
                    }
                }
                else if (index == 1)
                {
                    if (item.YValue.HasValue)
                    {
                        try
                        {
                            decimal tempValue1 = ConvertDisplayToInternalUnit(item.YValue.Value, fromUnitConvDetail);
                            tempDataPair.YValue = ConvertInternalToDisplayUnit(tempValue1, toUnitConvDetail);
                        }
                        catch (Exception ex)
                        {
                            tempDataPair.YValue = null;//this use when overflow exception happen
                        }
                    }
                    if (item.XValue.HasValue)
                    {
                        tempDataPair.XValue = item.XValue.Value;
                    }
                }
                result.Add(tempDataPair);
            }
            return result;
        }

        //Convert from float? to float
        public static float TofloatNullable(this float? value)
        {
            // A missing value becomes 0, so a caller cannot tell a missing value from a real 0
            // afterwards.
            float returnValue;
            if (!value.HasValue)
            {
                returnValue = 0;
            }
            else
            {
                returnValue = (float)value;
            }
            return returnValue;
        }

        //This function used to convert specfic string to float.
        public static float ToFloatFromString(this string value)
        {
            float returnValue = 0;
            // Parsing uses the current culture, so "1,5" reads as 1.5 where the comma is the
            // decimal separator and fails or reads differently elsewhere. A null or unparsable
            // string gives 0.
            if (!(float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out returnValue)))
            {
                returnValue = 0;
            }
            return returnValue;
        }

        //This function used to convert specfic string to float using default target value to be failure.
        public static float ToFloatFromString(this string value, float defaultValue)
        {
            float returnValue;
            // On a null or unparsable string the caller's defaultValue is returned instead of 0.
            if (!(float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out returnValue)))
            {
                returnValue = defaultValue;
            }
            return returnValue;
        }

        /// <summary>
        /// Function to convert to String with the number of fixed DP.
        /// </summary>
        /// <param name="value">float value</param>
        /// <param name="numberOfDP">number of DP</param>
        /// <returns>After convert and rounding value is returned.</returns>
        public static string ToStringWithFixedDP(this float value, int numberOfDP)
        {
            string toStringValue;

            // Builds a custom format of "0." followed by numberOfDP zeros; for 2 this is "0.00". A
            // negative numberOfDP throws ArgumentOutOfRangeException from PadRight.
            StringBuilder formattingStr = new StringBuilder();
            formattingStr.Append("0");
            formattingStr.Append(".");
            formattingStr.Append("".PadRight(numberOfDP, '0'));

            // The float is widened to double and rounded before formatting. Math.Round uses
            // banker's rounding by default, so 0.125 at 2 places gives "0.12", not "0.13". The
            // output uses the current culture's decimal separator. With numberOfDP 0, 2.5 rounds
            // to 2 and is formatted as "2".
            toStringValue = (Math.Round(Convert.ToDouble(value), numberOfDP).ToString(formattingStr.ToString(), CultureInfo.CurrentCulture));
            return toStringValue;
        }

        /// <summary>
        /// Convert decimal value into string to specified 28 fraction digits
        /// This function is Don't change the default format of the decimal.ToString() function to keep data precision.
        /// </summary>
        /// <param name="value">decimal value</param>
        /// <returns>string</returns>
        public static String ToDecimalString(this decimal value)
        {
            // The '#' placeholders print only the digits that are present, so 1.50m gives "1.5"
            // and 0m gives "0". Trailing zeros are dropped, so the decimal's stored scale is not
            // kept in the text. No culture is given, so the current culture's separator is used.
            return value.ToString("0.#############################");
        }
        #endregion
        #region :---Coefficient Utility---
        /// <summary>
        /// Convert the coefficient value from internal unit into display unit using base offset factor.
        /// </summary>
        /// <param name="value">value that is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to display unit</returns>
        public static decimal ToCoeffDisplayUnit(this decimal value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            // For coefficients only the factor is used and the unit's offset is ignored.
            // coeffLevel chooses between a single factor and the factor squared.
            UnitDetail convDetail = GetConversionDetail(unit);
            return ConvertCoeffInternalToDisplayUnit(value, convDetail, coeffLevel);
        }

        /// <summary>
        /// Convert the coefficient value from display unit into internal unit using base offset factor.
        /// </summary>
        /// <param name="value">value that is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to internal unit</returns>
        public static decimal ToCoeffInternalUnit(this decimal value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            // Display to internal multiplies by the factor, so it never divides by zero here. An
            // unknown unit still throws NullReferenceException.
            UnitDetail convDetail = GetConversionDetail(unit);
            return ConvertCoeffDisplayToInternalUnit(value, convDetail, coeffLevel);
        }

        /// <summary>
        /// Convert the coefficient value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">value that is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">EnumUnit for display unit to</param>
        /// <returns>Converted value to another display unit</returns>
        public static decimal ToCoeffAnotherDisplayUnit(this decimal value, EnumUnit fromUnit, EnumUnit toUnit, CoefficientLevel coeffLevel)
        {
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            // The coefficient goes through the internal unit using the same level on both legs.
            // With from Factor 2 and to Factor 4 at Linear, 2.5 becomes 5 internally and then
            // 1.25.
            decimal tempInternalValue = ConvertCoeffDisplayToInternalUnit(value, fromConvDetail, coeffLevel);
            return ConvertCoeffInternalToDisplayUnit(tempInternalValue, toConvDetail, coeffLevel);
        }

        /// <summary>
        /// Convert the coefficient value from internal unit into list display unit using base offset factor.
        /// </summary>
        /// <param name="value">decimal list is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to display unit</returns>
        public static List<decimal> ToCoeffListDisplayUnit(this List<decimal> value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            // A null list gives null and an empty list gives an empty list. Every element uses the
            // same unit and coeffLevel.
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertCoeffInternalToDisplayUnit(item, convDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Convert the coefficient value from display unit into internal unit using base offset factor.
        /// </summary>
        /// <param name="value">decimal list is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>Converted value to internal unit</returns>
        public static List<decimal> ToCoeffListInternalUnit(this List<decimal> value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertCoeffDisplayToInternalUnit(item, convDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Convert the coefficient value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">decimal list is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">Enum</param>
        /// <returns>Converted value to another display unit</returns>
        public static List<decimal> ToCoeffListAnotherDisplayUnit(this List<decimal> value, EnumUnit fromUnit, EnumUnit toUnit, CoefficientLevel coeffLevel)
        {
            if (value == null) { return null; }
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            List<decimal> result = new List<decimal>();
            foreach (decimal item in value)
            {
                // Each element is converted display to internal to display, in the same order as
                // the input.
                decimal tempInteralValue = ConvertCoeffDisplayToInternalUnit(item, fromConvDetail, coeffLevel);
                result.Add(ConvertCoeffInternalToDisplayUnit(tempInteralValue, toConvDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Convert the coefficient value from internal unit into ObservableCollection display unit using base offset factor.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from internal unit to display unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>ObservableCollection Converted value to display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ToCoeffListDisplayUnit(this ObservableCollection<decimal> value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            // This overload takes an ObservableCollection, and the result is a new
            // ObservableCollection; the input is left unchanged.
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertCoeffInternalToDisplayUnit(item, convDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Convert the coefficient value from display unit into ObservableCollection internal unit using base offset factor.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from display unit to internal unit</param>
        /// <param name="unit">EnumUnit for display unit</param>
        /// <returns>ObservableCollection Converted value to internal unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ToCoeffListInternalUnit(this ObservableCollection<decimal> value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            if (value == null) { return null; }
            UnitDetail convDetail = GetConversionDetail(unit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            foreach (decimal item in value)
            {
                result.Add(ConvertCoeffDisplayToInternalUnit(item, convDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Convert the coefficient value from display unit into another display unit using external data retaining original precision.
        /// </summary>
        /// <param name="value">ObservableCollection is going to convert from display unit to another display unit</param>
        /// <param name="fromUnit">EnumUnit for display unit from</param>
        /// <param name="toUnit">Enum</param>
        /// <returns>ObservableCollection Converted value to another display unit</returns>
        public static System.Collections.ObjectModel.ObservableCollection<decimal> ToCoeffListAnotherDisplayUnit(this ObservableCollection<decimal> value, EnumUnit fromUnit, EnumUnit toUnit, CoefficientLevel coeffLevel)
        {
            // A null input gives null. The from and to details are looked up once and reused for
            // every element.
            if (value == null) { return null; }
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            ObservableCollection<decimal> result = new ObservableCollection<decimal>();
            foreach (decimal item in value)
            {
                decimal tempInteralValue = ConvertCoeffDisplayToInternalUnit(item, fromConvDetail, coeffLevel);
                result.Add(ConvertCoeffInternalToDisplayUnit(tempInteralValue, toConvDetail, coeffLevel));
            }
            return result;
        }
        #endregion
        #region :---Private Methods---
        /// <summary>
        /// Looks up the factor and offset for a unit in the full unit list. Find returns null when
        /// no entry has this key, and every caller then throws NullReferenceException when it reads
        /// Factor or Offset.
        /// </summary>
        private static UnitDetail GetConversionDetail(EnumUnit unit)
        {
            UnitDetail result = new UnitDetail();
            //Find only conversion unit key is unit in all UnitDetail
            result = UnitDetail.GetAllUnits().Find(p => { return p.UnitKey == unit; });
            return result;
        }

        /// <summary>
        /// Internal to display is value * Factor + Offset. With Factor 1.8 and Offset 32, an
        /// internal 100 becomes 212. Decimal arithmetic throws OverflowException when the result is
        /// outside the decimal range.
        /// </summary>
        private static decimal ConvertInternalToDisplayUnit(decimal value, UnitDetail convDetail)
        {
            return (value * convDetail.Factor) + convDetail.Offset;
        }

        /// <summary>
        /// This is the exact inverse of ConvertInternalToDisplayUnit: subtract the offset first,
        /// then divide. With Factor 1.8 and Offset 32, a display 212 becomes (212 - 32) / 1.8 =
        /// 100. If the steps are swapped, any unit with a non-zero offset gives wrong values. A
        /// Factor of zero throws DivideByZeroException.
        /// </summary>
        private static decimal ConvertDisplayToInternalUnit(decimal value, UnitDetail convDetail)
        {
            decimal result = new decimal(0);
            result = (value - convDetail.Offset) / convDetail.Factor;
            return result;
        }
        /// <summary>
        /// Coefficients are scaled by the factor only and never by the offset. The direction is the
        /// reverse of plain values: display to internal multiplies by the factor. With Factor 2, a
        /// Linear coefficient 2.5 becomes 5, and a Squared coefficient 1.25 becomes 1.25 * 2 * 2 =
        /// 5.
        /// </summary>
        private static decimal ConvertCoeffDisplayToInternalUnit(decimal value, UnitDetail convDetail, CoefficientLevel coeffLevel)
        {
            decimal result = new decimal(0);

            switch (coeffLevel)
            {
                case CoefficientLevel.Linear:
                    result = value * convDetail.Factor;
                    break;
                case CoefficientLevel.Squared:
                    result = value * convDetail.Factor * convDetail.Factor;
                    break;
                // Any CoefficientLevel other than Linear or Squared gives 0, not the input value.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Internal to display divides by the factor, or by the factor squared for Squared. With
        /// Factor 2, a Linear coefficient 5 becomes 2.5 and a Squared coefficient 5 becomes 1.25. A
        /// zero factor throws DivideByZeroException.
        /// </summary>
        private static decimal ConvertCoeffInternalToDisplayUnit(decimal value, UnitDetail convDetail, CoefficientLevel coeffLevel)
        {
            decimal result = new decimal(0);

            switch (coeffLevel)
            {
                case CoefficientLevel.Linear:
                    result = value / convDetail.Factor;
                    break;
                case CoefficientLevel.Squared:
                    // The factor is multiplied by itself before the division, so a very large
                    // factor can overflow the decimal range here even when the final quotient
                    // would fit.
                    result = value / (convDetail.Factor * convDetail.Factor);
                    break;
                // Any CoefficientLevel other than Linear or Squared gives 0.
                default:
                    break;
            }
            return result;
        }

        #endregion     
    }
}
