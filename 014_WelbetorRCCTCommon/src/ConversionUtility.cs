using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.RCCT.Common;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Static helpers that move values between the internal unit and a display unit. Display =
    /// internal * Factor + Offset, and internal = (display - Offset) / Factor. Coefficients scale
    /// by Factor only and ignore Offset.
    /// </summary>
    public static class ConversionUtility
    {
        public static float ConvertToDisplayUnit(float value, EnumUnit unit)
        {
            float temp;
            UnitDetail convDetail = GetConversionDetail(unit);
            temp = ConvertInternalToDisplayUnit(value, convDetail);
            return temp;
        }

        public static float ConvertToInternalUnit(float value, EnumUnit unit)
        {
            float temp;
            UnitDetail convDetail = GetConversionDetail(unit);
            temp = ConvertDisplayToInternalUnit(value, convDetail);
            return temp;
        }

        /// <summary>
        /// The value is taken through the internal unit, so offsets are handled correctly. Example:
        /// with a Factor of 1.8 and an Offset of 32 on the source unit and a Factor of 1 and an
        /// Offset of 0 on the target, 68 becomes 20.
        /// </summary>
        public static float ConvertToAnotherDisplayUnit(float value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            float result;
            float internalUnit;
            UnitDetail topConvDetail = GetConversionDetail(fromUnit);
            UnitDetail bottmConvDetail = GetConversionDetail(toUnit);
            internalUnit = ConvertDisplayToInternalUnit(value, topConvDetail);
            result= ConvertInternalToDisplayUnit(internalUnit, bottmConvDetail);
            return result;
        }

        public static DataPair ConvertToPairDisplayUnit(DataPair value, EnumUnit unitX, EnumUnit unitY)
        {
            DataPair result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            float tempX = ConvertInternalToDisplayUnit(value.XValue, convDetailX);
            float tempY = ConvertInternalToDisplayUnit(value.YValue, convDetailY);
            result = new DataPair(tempX, tempY);
            return result;
        }

        public static DataPair ConvertToPairInternalUnit(DataPair value, EnumUnit unitX, EnumUnit unitY)
        {
            DataPair result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            float tempX = ConvertDisplayToInternalUnit(value.XValue, convDetailX);
            float tempY = ConvertDisplayToInternalUnit(value.YValue, convDetailY);
            result = new DataPair(tempX, tempY);
            return result;

        }

        /// <summary>
        /// X and Y both use fromUnit and toUnit. Use the five-unit collection or list overload when
        /// the axes have different units.
        /// </summary>
        public static DataPair ConvertToAnotherDisplayUnit(DataPair value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            DataPair result;

            UnitDetail topConvDetail;
            UnitDetail bottomConvDetail=null;

            topConvDetail = GetConversionDetail(fromUnit);
            bottomConvDetail = GetConversionDetail(toUnit);

            // Both axes go display -> internal -> display. Going straight from display to display
            // would apply the offsets incorrectly.
            float tempX = ConvertDisplayToInternalUnit(value.XValue, topConvDetail);
            float tempY = ConvertDisplayToInternalUnit(value.YValue, topConvDetail);

            float realX = ConvertInternalToDisplayUnit(tempX, bottomConvDetail);
            float realY = ConvertInternalToDisplayUnit(tempY, bottomConvDetail);
            result = new DataPair(realX, realY);
            return result;

        }

        /// <summary>
        /// The result is always a new collection, and the input is not modified. An empty input
        /// gives an empty result. A null input throws when it is enumerated.
        /// </summary>
        public static ObservableCollection<float> ConvertToCollectionDisplayUnit(ObservableCollection<float> value, EnumUnit unit)
        {
            ObservableCollection<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new ObservableCollection<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertInternalToDisplayUnit(temp, convDetail));
            }
            return result;
        }

        public static ObservableCollection<float> ConvertToCollectionInternalUnit(ObservableCollection<float> value, EnumUnit unit)
        {
            ObservableCollection<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new ObservableCollection<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertDisplayToInternalUnit(temp, convDetail));
            }
            return result;
        }

        public static ObservableCollection<float> ConvertToCollectionAnotherDisplayUnit(ObservableCollection<float> value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            ObservableCollection<float> result;
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            result = new ObservableCollection<float>();

            float temp, tempVal;
            foreach (float t in value)
            {
                temp = t;
                tempVal = ConvertDisplayToInternalUnit(temp, fromConvDetail);
                result.Add(ConvertInternalToDisplayUnit(tempVal, toConvDetail));
            }
            return result;
        }

        /// <summary>
        /// Each pair is rebuilt as a new DataPair, so the items in the input collection are not
        /// mutated.
        /// </summary>
        public static ObservableCollection<DataPair> ConvertToCollectionPairDisplayUnit(ObservableCollection<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            ObservableCollection<DataPair> result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            result = new ObservableCollection<DataPair>();
            float tempX;
            float tempY;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempX = ConvertInternalToDisplayUnit(item.XValue, convDetailX);
                tempY = ConvertInternalToDisplayUnit(item.YValue, convDetailY);
                temp = new DataPair(tempX, tempY);
                result.Add(temp);
            }
            return result;
        }

        public static ObservableCollection<DataPair> ConvertToCollectionPairInternalUnit(ObservableCollection<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            ObservableCollection<DataPair> result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            result = new ObservableCollection<DataPair>();
            float tempX;
            float tempY;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempX = ConvertDisplayToInternalUnit(item.XValue, convDetailX);
                tempY = ConvertDisplayToInternalUnit(item.YValue, convDetailY);
                temp = new DataPair(tempX, tempY);
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// X and Y each have their own source and target unit. Each axis passes through the
        /// internal unit independently.
        /// </summary>
        public static ObservableCollection<DataPair> ConvertToCollectionPairAnotherDisplayUnit(ObservableCollection<DataPair> value, EnumUnit fromUnitX, EnumUnit toUnitX, EnumUnit fromUnitY, EnumUnit toUnitY)
        {
            ObservableCollection<DataPair> result;
            UnitDetail convDetailFromX = GetConversionDetail(fromUnitX);
            UnitDetail convDetailToX = GetConversionDetail(toUnitX);
            UnitDetail convDetailFromY = GetConversionDetail(fromUnitY);
            UnitDetail convDetailToY = GetConversionDetail(toUnitY);
            result = new ObservableCollection<DataPair>();
            float tempXinternal;
            float tempYInternal;
            float tempXData;
            float tempYData;
            DataPair temp;
            foreach (DataPair item in value)
            {
                // Both axes are converted to the internal unit first, then to their target units.
                // Skipping the internal step would mishandle the offsets.
                tempXinternal = ConvertDisplayToInternalUnit(item.XValue, convDetailFromX);
                tempYInternal = ConvertDisplayToInternalUnit(item.YValue, convDetailFromY);
                tempXData = ConvertInternalToDisplayUnit(tempXinternal, convDetailToX);
                tempYData = ConvertInternalToDisplayUnit(tempYInternal, convDetailToY);
                temp = new DataPair(tempXData, tempYData);
                result.Add(temp);

            }
            return result;

        }

        /// <summary>
        /// Only the axis chosen by index is converted (0 = X, 1 = Y), and the other axis is copied
        /// unchanged. With any other index, every item is skipped and the result is empty.
        /// </summary>
        public static ObservableCollection<DataPair> ConvertToCollectionPairAnotherDisplayUnit(ObservableCollection<DataPair> value, EnumUnit fromUnit, EnumUnit toUnit, int index)
        {
            ObservableCollection<DataPair> result;
            UnitDetail convDetailFrom = GetConversionDetail(fromUnit);
            UnitDetail convDetailTo = GetConversionDetail(toUnit);
           
            result = new ObservableCollection<DataPair>();
            float tempInternal;
            DataPair temp;
            foreach (DataPair item in value)
            {
                // The reset to null is what drops the item when index matches neither branch.
                // Without it, the previous item's pair would be added again.
                temp = null;
                if (index == 0)
                {
                   tempInternal = ConvertDisplayToInternalUnit(item.XValue, convDetailFrom);
                   temp = new DataPair(ConvertInternalToDisplayUnit(tempInternal, convDetailTo), item.YValue);

                }
                else if (index == 1)
                {
                    tempInternal = ConvertDisplayToInternalUnit(item.YValue, convDetailFrom);
                    temp = new DataPair(item.XValue, ConvertInternalToDisplayUnit(tempInternal, convDetailTo));
                }
                if (temp != null)
                {
                    result.Add(temp);
                }
            }
            return result;
        }

        /// <summary>
        /// This returns a new list and leaves the input untouched. An empty input returns an empty
        /// list.
        /// </summary>
        public static List<float> ConvertToListDisplayUnit(List<float> value, EnumUnit unit)
        {
            List<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new List<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertInternalToDisplayUnit(temp, convDetail));
            }
            return result;

        }

        public static List<float> ConvertToListInternalUnit(List<float> value, EnumUnit unit)
        {
            List<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new List<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertDisplayToInternalUnit(temp, convDetail));
            }
            return result;
        }

        public static List<float> ConvertToListAnotherDisplayUnit(List<float> value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            List<float> result;
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            result = new List<float>();

            float temp, tempVal;
            foreach (float t in value)
            {
                temp = t;
                tempVal = ConvertDisplayToInternalUnit(temp, fromConvDetail);
                result.Add(ConvertInternalToDisplayUnit(tempVal, toConvDetail));
            }
            return result;
        }

        public static List<DataPair> ConvertToListPairDisplayUnit(List<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            List<DataPair> result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            result = new List<DataPair>();
            float tempX;
            float tempY;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempX = ConvertInternalToDisplayUnit(item.XValue, convDetailX);
                tempY = ConvertInternalToDisplayUnit(item.YValue, convDetailY);
                temp = new DataPair(tempX, tempY);
                result.Add(temp);
            }
            return result;
        }

        public static List<DataPair> ConvertToListPairInternalUnit(List<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            List<DataPair> result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            result = new List<DataPair>();
            float tempX;
            float tempY;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempX = ConvertDisplayToInternalUnit(item.XValue, convDetailX);
                tempY = ConvertDisplayToInternalUnit(item.YValue, convDetailY);
                temp = new DataPair(tempX, tempY);
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Each axis has its own from and to unit. Values are routed through the internal unit so
        /// that offsets are applied once in each direction.
        /// </summary>
        public static List<DataPair> ConvertToListPairAnotherDisplayUnit(List<DataPair> value, EnumUnit fromUnitX, EnumUnit toUnitX, EnumUnit fromUnitY, EnumUnit toUnitY)
        {
            List<DataPair> result;
            UnitDetail convDetailFromX = GetConversionDetail(fromUnitX);
            UnitDetail convDetailToX = GetConversionDetail(toUnitX);
            UnitDetail convDetailFromY = GetConversionDetail(fromUnitY);
            UnitDetail convDetailToY = GetConversionDetail(toUnitY);
            result = new List<DataPair>();
            float tempXinternal;
            float tempYInternal;
            float tempXData;
            float tempYData;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempXinternal = ConvertDisplayToInternalUnit(item.XValue, convDetailFromX);
                tempYInternal = ConvertDisplayToInternalUnit(item.YValue, convDetailFromY);
                tempXData = ConvertInternalToDisplayUnit(tempXinternal, convDetailToX);
                tempYData = ConvertInternalToDisplayUnit(tempYInternal, convDetailToY);
                temp = new DataPair(tempXData, tempYData);
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Only the axis chosen by index is converted (0 = X, 1 = Y). Any other index returns an
        /// empty list.
        /// </summary>
        public static List<DataPair> ConvertToListPairAnotherDisplayUnit(List<DataPair> value, EnumUnit fromUnit, EnumUnit toUnit, int index)
        {
            List<DataPair> result;
            UnitDetail convDetailFrom = GetConversionDetail(fromUnit);
            UnitDetail convDetailTo = GetConversionDetail(toUnit);
            result = new List<DataPair>();
            float tempInternal;
            DataPair temp;
            foreach (DataPair item in value)
            {
                // Clearing temp on each pass makes an unmatched index add nothing rather than
                // repeat the last pair.
                temp = null;
                if (index == 0)
                {
                    tempInternal = ConvertDisplayToInternalUnit(item.XValue, convDetailFrom);
                    temp = new DataPair(ConvertInternalToDisplayUnit(tempInternal, convDetailTo), item.YValue);

                }
                else if (index == 1)
                {
                    tempInternal = ConvertDisplayToInternalUnit(item.YValue, convDetailFrom);
                    temp = new DataPair(item.XValue, ConvertInternalToDisplayUnit(tempInternal, convDetailTo));
                }
                if (temp != null)
                {
                    result.Add(temp);
                }
            }
            return result;
        }

        /// <summary>
        /// Extension method to convert the existing value from Internal unit to chosen Display Unit.
        /// </summary>
        /// <param name="value">Value which is to be converted.</param>
        /// <param name="unit">Unit to which the value is to be converted.</param>
        /// <returns>Returns a converted value.</returns>
        public static float ToDisplayUnit(this float value, EnumUnit unit)
        {
            float temp;
            UnitDetail convDetail = GetConversionDetail(unit);
            temp = ConvertInternalToDisplayUnit(value, convDetail);
            return temp;
        }

        /// <summary>
        /// Extension method to convert a value from Display unit to Internal Unit.
        /// </summary>
        /// <param name="value">Value which is to be converted.</param>
        /// <param name="unit">Unit from which the value is to be converted.</param>
        /// <returns>Returns a converted value.</returns>
        public static float ToInternalUnit(this float value, EnumUnit unit)
        {
            float temp;
            UnitDetail convDetail = GetConversionDetail(unit);
            temp = ConvertDisplayToInternalUnit(value, convDetail);
            return temp;
        }

        /// <summary>
        /// Convert a value from one Display Unit to another Display Unit.
        /// </summary>
        /// <param name="value">Value which is to be converted.</param>
        /// <param name="fromUnit">Unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <returns>Returns a converted value.</returns>
        public static float ToAnotherDisplayUnit(this float value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            float result;
            float internalUnit;
            UnitDetail topConvDetail = GetConversionDetail(fromUnit);
            UnitDetail bottmConvDetail = GetConversionDetail(toUnit);
            internalUnit = ConvertDisplayToInternalUnit(value, topConvDetail);
            result = ConvertInternalToDisplayUnit(internalUnit, bottmConvDetail);
            return result;
        }
        /// <summary>
        /// Converts a X and Y value pair from internal unit to Display Unit.
        /// </summary>
        /// <param name="value">DataPairvalue which is to be converted.</param>
        /// <param name="unitX">Unit to which the X value is to be converted.</param>
        /// <param name="unitY">Unit to which the Y value is to be converted.</param>
        /// <returns>Returns a converted DataPair.</returns>
        public static DataPair ToPairDisplayUnit(this DataPair value, EnumUnit unitX, EnumUnit unitY)
        {
            DataPair result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            float tempX = ConvertInternalToDisplayUnit(value.XValue, convDetailX);
            float tempY = ConvertInternalToDisplayUnit(value.YValue, convDetailY);
            result = new DataPair(tempX, tempY);
            return result;
        }

        /// <summary>
        /// Converts a X and Y value pair from Display Unit to Internal Unit.
        /// </summary>
        /// <param name="value">DataPair value which is to be converted.</param>
        /// <param name="unitX">Unit from which the X value is to be converted.</param>
        /// <param name="unitY">Unit from which the Y value is to be converted.</param>
        /// <returns>Returns a converted DataPair.</returns>
        public static DataPair ToPairInternalUnit(this DataPair value, EnumUnit unitX, EnumUnit unitY)
        {
            DataPair result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            float tempX = ConvertDisplayToInternalUnit(value.XValue, convDetailX);
            float tempY = ConvertDisplayToInternalUnit(value.YValue, convDetailY);
            result = new DataPair(tempX, tempY);
            return result;
        }

        /// <summary>
        /// Convert a value from one Display Unit to another Display Unit.
        /// </summary>
        /// <param name="value">DataPair value which is to be converted.</param>
        /// <param name="fromUnit">Unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <returns>Returns a converted DataPair.</returns>
        public static DataPair ToAnotherDisplayUnit(this DataPair value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            DataPair result;
           
            UnitDetail topConvDetail;
            UnitDetail bottomConvDetail = null;

            topConvDetail = GetConversionDetail(fromUnit);
            bottomConvDetail = GetConversionDetail(toUnit);

            float tempX = ConvertDisplayToInternalUnit(value.XValue, topConvDetail);
            float tempY = ConvertDisplayToInternalUnit(value.YValue, topConvDetail);

            float realX = ConvertInternalToDisplayUnit(tempX, bottomConvDetail);
            float realY = ConvertInternalToDisplayUnit(tempY, bottomConvDetail);
            result = new DataPair(realX, realY);
            return result;
        }

        /// <summary>
        /// Converts values of a list of X from Internal Unit to chosen Display Unit.
        /// </summary>
        /// <param name="value">Collection of values to be converted.</param>
        /// <param name="unit">Unit to which the collection is to be converted.</param>
        /// <returns>Returns a collection of converted values.</returns>
        public static ObservableCollection<float> ToCollectionDisplayUnit(this ObservableCollection<float> value, EnumUnit unit)
        {
            ObservableCollection<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new ObservableCollection<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertInternalToDisplayUnit(temp, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Converts values of a list of X from Display Unit to Internal Unit.
        /// </summary>
        /// <param name="value">Collection of values to be converted.</param>
        /// <param name="unit">Unit from which the collection is to be converted.</param>
        /// <returns>Returns a collection of converted values.</returns>
        public static ObservableCollection<float> ToCollectionInternalUnit(this ObservableCollection<float> value, EnumUnit unit)
        {
            ObservableCollection<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new ObservableCollection<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertDisplayToInternalUnit(temp, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert a values of list of X from one display Unit to another Display Unit.
        /// </summary>
        /// <param name="value">Collection of values which is to be converted.</param>
        /// <param name="fromUnit">unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <returns>Returns a collection of converted values.</returns>
        public static ObservableCollection<float> ToCollectionAnotherDisplayUnit(this ObservableCollection<float> value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            ObservableCollection<float> result;
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            result = new ObservableCollection<float>();

            float temp, tempVal;
            foreach (float t in value)
            {
                temp = t;
                tempVal = ConvertDisplayToInternalUnit(temp, fromConvDetail);
                result.Add(ConvertInternalToDisplayUnit(tempVal, toConvDetail));
            }
            return result;
        }

        /// <summary>
        /// Converts a collection of X and Y value pair from Internal Unit to Display Unit.
        /// </summary>
        /// <param name="value">Collection of DataPair values which is to be converted.</param>
        /// <param name="unitX">Unit to which the X value is to be converted.</param>
        /// <param name="unitY">Unit to which the Y value is to be converted.</param>
        /// <returns>Returns a collection of converted DataPair values.</returns>
        public static ObservableCollection<DataPair> ToCollectionPairDisplayUnit(this ObservableCollection<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            ObservableCollection<DataPair> result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            result = new ObservableCollection<DataPair>();
            float tempX;
            float tempY;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempX = ConvertInternalToDisplayUnit(item.XValue, convDetailX);
                tempY = ConvertInternalToDisplayUnit(item.YValue, convDetailY);
                temp = new DataPair(tempX, tempY);
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Converts a collection of X and Y  value pairs from display Unit to Internal Unit.
        /// </summary>
        /// <param name="value">Collection of DataPair values which is to be converted.</param>
        /// <param name="unitX">Unit from which the X value is to be converted.</param>
        /// <param name="unitY">Unit from which the Y value is to be converted.</param>
        /// <returns>Returns a collection of converted DataPair values.</returns>
        public static ObservableCollection<DataPair> ToCollectionPairInternalUnit(this ObservableCollection<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            ObservableCollection<DataPair> result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            result = new ObservableCollection<DataPair>();
            float tempX;
            float tempY;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempX = ConvertDisplayToInternalUnit(item.XValue, convDetailX);
                tempY = ConvertDisplayToInternalUnit(item.YValue, convDetailY);
                temp = new DataPair(tempX, tempY);
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Convert a collection of value pairs from one Display Unit to another Display Unit using a index.
        /// </summary>
        /// <param name="value">DataPair collection value which is to be converted.</param>
        /// <param name="fromUnit">Unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <param name="index">index of the value to be converted, (0-Xvalue, 1-Yvalue)</param>
        /// <returns>Returns a collection of converted DataPair.</returns>
        public static ObservableCollection<DataPair> ToCollectionPairAnotherDisplayUnit(this ObservableCollection<DataPair> value, EnumUnit fromUnit, EnumUnit toUnit, int index)
        {
            ObservableCollection<DataPair> result;
            UnitDetail convDetailFrom = GetConversionDetail(fromUnit);
            UnitDetail convDetailTo = GetConversionDetail(toUnit);
            result = new ObservableCollection<DataPair>();
            float tempInternal;
            DataPair temp;
            foreach (DataPair item in value)
            {
                // The per-item reset to null ensures that an unmatched index never re-adds the
                // pair from the previous item.
                temp = null;
                if (index == 0)
                {
                    tempInternal = ConvertDisplayToInternalUnit(item.XValue, convDetailFrom);
                    temp = new DataPair(ConvertInternalToDisplayUnit(tempInternal, convDetailTo), item.YValue);
                    
                }
                else if (index == 1)
                {
                    tempInternal = ConvertDisplayToInternalUnit(item.YValue, convDetailFrom);
                    temp = new DataPair(item.XValue, ConvertInternalToDisplayUnit(tempInternal, convDetailTo));
                }
                if (temp != null)
                {
                    result.Add(temp);
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a list of X values from Internal Unit to chosen Display Unit.
        /// </summary>
        /// <param name="value">Collection of values to be converted.</param>
        /// <param name="unit">Unit to which the collection is to be converted.</param>
        /// <returns>Returns a list of converted values.</returns>
        public static List<float> ToListDisplayUnit(this List<float> value, EnumUnit unit)
        {
            List<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new List<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertInternalToDisplayUnit(temp, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Converts a list of X values from Display Unit to Internal Unit.
        /// </summary>
        /// <param name="value">list of values to be converted.</param>
        /// <param name="unit">Unit from which the collection is to be converted.</param>
        /// <returns>Returns a list of converted values.</returns>
        public static List<float> ToListInternalUnit(this List<float> value, EnumUnit unit)
        {
            List<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new List<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertDisplayToInternalUnit(temp, convDetail));
            }
            return result;
        }

        /// <summary>
        /// Convert a list of value of X from one display Unit to another Display Unit.
        /// </summary>
        /// <param name="value">List of values which is to be converted.</param>
        /// <param name="fromUnit">unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <returns>Returns a list of converted values.</returns>
        public static List<float> ToListAnotherDisplayUnit(this List<float> value, EnumUnit fromUnit, EnumUnit toUnit)
        {
            List<float> result;
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            result = new List<float>();

            float temp, tempVal;
            foreach (float t in value)
            {
                temp = t;
                tempVal = ConvertDisplayToInternalUnit(temp, fromConvDetail);
                result.Add(ConvertInternalToDisplayUnit(tempVal, toConvDetail));
            }
            return result;
        }

        /// <summary>
        /// Converts a list of each X and Y value pair from Internal Unit to Display Unit.
        /// </summary>
        /// <param name="value">List of DataPair values which is to be converted.</param>
        /// <param name="unitX">Unit to which the X value is to be converted.</param>
        /// <param name="unitY">Unit to which the Y value is to be converted.</param>
        /// <returns>Returns a list of converted DataPair values.</returns>
        public static List<DataPair> ToListPairDisplayUnit(this List<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            List<DataPair> result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            result = new List<DataPair>();
            float tempX;
            float tempY;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempX = ConvertInternalToDisplayUnit(item.XValue, convDetailX);
                tempY = ConvertInternalToDisplayUnit(item.YValue, convDetailY);
                temp = new DataPair(tempX, tempY);
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Converts a lsit of X and Y  value pairs from display Unit to Internal Unit.
        /// </summary>
        /// <param name="value">List of DataPair values which is to be converted.</param>
        /// <param name="unitX">Unit from which the X value is to be converted.</param>
        /// <param name="unitY">Unit from which the Y value is to be converted.</param>
        /// <returns>Returns a list of converted DataPair values.</returns>
        public static List<DataPair> ToListPairInternalUnit(this List<DataPair> value, EnumUnit unitX, EnumUnit unitY)
        {
            List<DataPair> result;
            UnitDetail convDetailX = GetConversionDetail(unitX);
            UnitDetail convDetailY = GetConversionDetail(unitY);
            result = new List<DataPair>();
            float tempX;
            float tempY;
            DataPair temp;
            foreach (DataPair item in value)
            {
                tempX = ConvertDisplayToInternalUnit(item.XValue, convDetailX);
                tempY = ConvertDisplayToInternalUnit(item.YValue, convDetailY);
                temp = new DataPair(tempX, tempY);
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Converts a list of X and Y  value pairs from display Unit to Internal Unit.
        /// </summary>
        /// <param name="value">List of DataPair values which is to be converted.</param>
        /// <param name="unit">Unit from which the value is to be converted.</param>
        /// <param name="index">index of the value to be converted, (0-Xvalue, 1-Yvalue)</param>
        /// <returns>Returns a list of converted DataPair values.</returns>
        public static List<DataPair> ToListPairInternalUnit(this List<DataPair> value, EnumUnit unit, int index)
        {
            List<DataPair> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new List<DataPair>();
            float temp;
            DataPair dataPair;
            foreach (DataPair item in value)
            {
                dataPair = null;
                if (index == 0)
                {
                    temp = ConvertDisplayToInternalUnit(item.XValue, convDetail);
                    // The converted X goes through a "G9" string and is parsed back. G9 is enough
                    // digits for a float to round-trip, so the value is kept. Parsing uses the
                    // current culture for both formatting and reading.
                    dataPair = new DataPair(Convert.ToSingle(temp.ToString("G9")), item.YValue);
                }
                else if (index == 1)
                {
                    temp = ConvertDisplayToInternalUnit(item.YValue, convDetail);
                    // Same G9 round trip for Y. The current culture is used for both formatting
                    // and parsing, so the separators match.
                    dataPair = new DataPair(item.XValue, Convert.ToSingle(temp.ToString("G9")));
                }
                if (dataPair != null)
                {
                    result.Add(dataPair);
                }
            }
            return result;
        }

        /// <summary>
        /// Convert a list of value pairs from one Display Unit to another Display Unit using a index.
        /// </summary>
        /// <param name="value">List of DataPair which is to be converted.</param>
        /// <param name="fromUnit">Unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <param name="index">index of the value to be converted, (0-Xvalue, 1-Yvalue)</param>
        /// <returns>Returns a list of converted DataPair.</returns>
        public static List<DataPair> ToListPairAnotherDisplayUnit(this List<DataPair> value, EnumUnit fromUnit, EnumUnit toUnit, int index)
        {
            List<DataPair> result;
            UnitDetail convDetailFrom = GetConversionDetail(fromUnit);
            UnitDetail convDetailTo = GetConversionDetail(toUnit);
            result = new List<DataPair>();
            float tempInternal;
            DataPair temp;
            foreach (DataPair item in value)
            {
                // Resetting temp each iteration stops an unmatched index from appending the
                // previous item's pair again.
                temp = null;
                if (index == 0)
                {
                    tempInternal = ConvertDisplayToInternalUnit(item.XValue, convDetailFrom);
                    temp = new DataPair(ConvertInternalToDisplayUnit(tempInternal, convDetailTo), item.YValue);

                }
                else if (index == 1)
                {
                    tempInternal = ConvertDisplayToInternalUnit(item.YValue, convDetailFrom);
                    temp = new DataPair(item.XValue, ConvertInternalToDisplayUnit(tempInternal, convDetailTo));
                }
                if (temp != null)
                {
                    result.Add(temp);
                }
            }
            return result;
        }

        /// <summary>   
        /// Extension method to convert Nullable of float to float. 
        /// </summary>
        /// <param name="value">Nullable value</param>
        /// <returns>Returns a float value.</returns>
        public static float TofloatNullable(this float? value)
        {
            float result;
            // A null value maps to 0, so a missing value cannot be told apart from a real zero.
            if (value == null)
                result = 0;
            else
                result = (float)value;
            return result;
        }

        /// <summary>
        /// Extension method to convert string to float value. 
        /// </summary>
        /// <param name="value">String to be converted.</param>
        /// <returns>Returns a float value.</returns>
        public static float ToFloatFromString(this string value)
        {
            float retVal = 0;
            // On parse failure TryParse sets retVal to 0, so null, empty and bad strings all
            // return 0. Parsing uses the current culture.
            float.TryParse(value, out retVal);
            return retVal;
        }

        /// <summary>
        /// Extension method to convert string to float value. 
        /// </summary>
        /// <param name="value">String to be converted.</param>
        /// <param name="defaultValue">Value returned when the string cannot be parsed.</param>
        /// <returns>Returns a float value.</returns>
        public static float ToFloatFromString(this string value, float defaultValue)
        {
            float retVal;
            // Only unparseable input gets defaultValue. A string that does parse to zero still
            // returns 0.
            if (!float.TryParse(value, out retVal))
            {
                retVal = defaultValue;
            }
            return retVal;

        }
        /// <summary>
        /// Converts float value to string with rounded decimal places. 
        /// </summary>
        /// <param name="value">float value.</param>
        /// <param name="numberOfDP">Number of decimal places.</param>
        /// <returns>Returns a string value.</returns>
        public static string ToStringWithFixedDP(this float value, int numberOfDP)
        {
            string retVal;
            // Convert.ToDecimal throws OverflowException for NaN, infinity, or magnitudes beyond
            // decimal's range. Math.Round on a decimal uses banker's rounding, so 2.5 at 0 places
            // gives 2. Math.Round throws when numberOfDP is outside 0 to 28.
            retVal = (Math.Round(Convert.ToDecimal(value), numberOfDP)).ToString();
            return retVal;
        }

        /// <summary>
        /// Converts coefficient value from internal to chosen display unit.
        /// </summary>
        /// <param name="value">Value to be converted.</param>
        /// <param name="unit">Target unit type.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Converted value.</returns>
        public static float ToCoeffDisplayUnit(this float value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            float temp;
            UnitDetail convDetail = GetConversionDetail(unit);
            temp = ConvertCoeffInternalToDisplayUnit(value, convDetail, coeffLevel);
            return temp;
        }

        /// <summary>
        /// Converts coefficient value from display to internal unit.
        /// </summary>
        /// <param name="value">Value to be converted.</param>
        /// <param name="unit">Source unit type.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Converted value.</returns>
        public static float ToCoeffInternalUnit(this float value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            float temp;
            UnitDetail convDetail = GetConversionDetail(unit);
            temp = ConvertCoeffDisplayToInternalUnit(value, convDetail, coeffLevel);
            return temp;
        }

        /// <summary>
        /// Convert a coefficient value from one Display Unit to another Display Unit.
        /// </summary>
        /// <param name="value">Value which is to be converted.</param>
        /// <param name="fromUnit">Unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Returns a converted value.</returns>
        public static float ToCoeffAnotherDisplayUnit(this float value, EnumUnit fromUnit, EnumUnit toUnit, CoefficientLevel coeffLevel)
        {
            // The conversion passes through the internal unit using the same coefficient level at
            // both steps. Example: Linear, Factor 2 to Factor 4, value 3: internally 6, displayed
            // as 1.5.
            float result;
            float internalUnit;
            UnitDetail topConvDetail = GetConversionDetail(fromUnit);
            UnitDetail bottmConvDetail = GetConversionDetail(toUnit);
            internalUnit = ConvertCoeffDisplayToInternalUnit(value, topConvDetail, coeffLevel);
            result = ConvertCoeffInternalToDisplayUnit(internalUnit, bottmConvDetail, coeffLevel);
            return result;
        }

        /// <summary>
        /// Converts coefficient value for list from internal to chosen display unit.
        /// </summary>
        /// <param name="value">List to be converted.</param>
        /// <param name="unit">Target unit type.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Converted value.</returns>
        public static List<float> ToCoeffListDisplayUnit(this List<float> value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            List<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new List<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertCoeffInternalToDisplayUnit(temp, convDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Converts coefficient value for list from display to internal unit.
        /// </summary>
        /// <param name="value">List to be converted.</param>
        /// <param name="unit">Source unit type.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Converted value.</returns>
        public static List<float> ToCoeffListInternalUnit(this List<float> value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            List<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new List<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertCoeffDisplayToInternalUnit(temp, convDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Convert a list of coefficient values from one display unit to another display unit.
        /// </summary>
        /// <param name="value">List of coefficient values which is to be converted.</param>
        /// <param name="fromUnit">Unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Returns a converted value.</returns>
        public static List<float> ToCoeffListAnotherDisplayUnit(this List<float> value, EnumUnit fromUnit, EnumUnit toUnit, CoefficientLevel coeffLevel)
        {
            // Each element uses the same coefficient level. Mixed Linear and Squared terms need
            // separate calls.
            List<float> result;
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            result = new List<float>();

            float temp, tempVal;
            foreach (float t in value)
            {
                temp = t;
                tempVal = ConvertCoeffDisplayToInternalUnit(temp, fromConvDetail, coeffLevel);
                result.Add(ConvertCoeffInternalToDisplayUnit(tempVal, toConvDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Converts coefficient value for a collection from internal to chosen display unit.
        /// </summary>
        /// <param name="value">collection to be converted.</param>
        /// <param name="unit">Target unit type.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Collection of converted value.</returns>
        public static ObservableCollection<float> ToCoeffListDisplayUnit(this ObservableCollection<float> value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            ObservableCollection<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new ObservableCollection<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertCoeffInternalToDisplayUnit(temp, convDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Converts coefficient value for a collection from the display unit to the internal unit.
        /// </summary>
        /// <param name="value">collection to be converted.</param>
        /// <param name="unit">Source unit type.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Returns a collection of converted values.</returns>
        public static ObservableCollection<float> ToCoeffListInternalUnit(this ObservableCollection<float> value, EnumUnit unit, CoefficientLevel coeffLevel)
        {
            ObservableCollection<float> result;
            UnitDetail convDetail = GetConversionDetail(unit);
            result = new ObservableCollection<float>();
            float temp;
            foreach (float t in value)
            {
                temp = t;
                result.Add(ConvertCoeffDisplayToInternalUnit(temp, convDetail, coeffLevel));
            }
            return result;
        }

        /// <summary>
        /// Convert a collection of coefficient values from one display Unit to another Display Unit.
        /// </summary>
        /// <param name="value">collection of values which is to be converted.</param>
        /// <param name="fromUnit">Unit from which the value is to be converted.</param>
        /// <param name="toUnit">Unit to which the value is to be converted.</param>
        /// <param name="coeffLevel">Coefficient level type used for conversion.</param>
        /// <returns>Returns a collection of converted values.</returns>
        public static ObservableCollection<float> ToCoeffListAnotherDisplayUnit(this ObservableCollection<float> value, EnumUnit fromUnit, EnumUnit toUnit, CoefficientLevel coeffLevel)
        {
            // Elements pass through the internal unit one by one with a single coeffLevel.
            ObservableCollection<float> result;
            UnitDetail fromConvDetail = GetConversionDetail(fromUnit);
            UnitDetail toConvDetail = GetConversionDetail(toUnit);
            result = new ObservableCollection<float>();

            float temp, tempVal;
            foreach (float t in value)
            {
                temp = t;
                tempVal = ConvertCoeffDisplayToInternalUnit(temp, fromConvDetail, coeffLevel);
                result.Add(ConvertCoeffInternalToDisplayUnit(tempVal, toConvDetail, coeffLevel));
            }
            return result;
        }


        /// <summary>
        /// Retrieves the conversion details for the specified unit.
        /// </summary>
        /// <param name="unit">The unit for which conversion details are required.</param>
        /// <returns>Conversion details of the unit specified.</returns>
        private static UnitDetail GetConversionDetail(EnumUnit unit)
        {
            // The instance created here is always replaced by the result of Find on the next line.
            UnitDetail convDetail = new UnitDetail();
            // Find returns null when no UnitDetail has this UnitKey. The converters then throw
            // NullReferenceException when they first read Factor or Offset. Because of this, an
            // empty input list still succeeds with an unknown unit, since nothing is converted.
            convDetail = UnitDetail.GetAllUnits().Find(p => p.UnitKey == unit);
            return convDetail;
        }

        /// <summary>
        /// Converts the value in internal unit to chosen display unit.
        /// </summary>
        /// <param name="value">Value in internal unit.</param>
        /// <param name="convDetail">Details of unit to which the value is being converted.</param>
        /// <returns>Value in target unit type.</returns>
        private static float ConvertInternalToDisplayUnit(float value, UnitDetail convDetail)
        {
            float temp;
            double val = Convert.ToDouble(value);
            // The arithmetic is done in double and narrowed to float once at the end. Example: 20
            // with Factor 1.8 and Offset 32 gives 68.
            temp = Convert.ToSingle(val * convDetail.Factor + convDetail.Offset);
            return temp;
        }

        /// <summary>
        /// Converts the value in display unit to the internal unit.
        /// </summary>
        /// <param name="value">Value in display unit.</param>
        /// <param name="convDetail">Details of unit from which the value is being converted.</param>
        /// <returns>Value in internal unit.</returns>
        private static float ConvertDisplayToInternalUnit(float value, UnitDetail convDetail)
        {
            float temp;
            double val = Convert.ToDouble(value);
            // This is the exact inverse of ConvertInternalToDisplayUnit: 68 with Factor 1.8 and
            // Offset 32 gives back 20. A Factor of zero yields infinity or NaN here rather than an
            // exception, because the division is in double.
            temp = Convert.ToSingle((val - convDetail.Offset) / convDetail.Factor);
            return temp;
        }

        /// <summary>
        /// Converts coefficient value in display unit to the internal unit.
        /// </summary>
        /// <param name="value">Value to be converted.</param>
        /// <param name="convDetail">Unit specific conversion factors.</param>
        /// <param name="coeffLevel">Linear/Squared level of coefficient.</param>
        /// <returns>Value in internal unit.</returns>
        private static float ConvertCoeffDisplayToInternalUnit(float value, UnitDetail convDetail, CoefficientLevel coeffLevel)
        {
            // If coeffLevel is neither Linear nor Squared, the method returns NaN rather than
            // throwing.
            float temp = float.NaN;
            double val = Convert.ToDouble(value);
            if (coeffLevel == CoefficientLevel.Linear)
            {
                // The coefficient direction is the reverse of the value direction: display to
                // internal multiplies by Factor. That way, coefficient * internal value stays
                // equal to display coefficient * display value. Example: with Factor 2, a display
                // coefficient of 3 becomes 6 internally.
                temp = Convert.ToSingle(val * convDetail.Factor);
            }
            else if (coeffLevel == CoefficientLevel.Squared)
            {
                // A Squared coefficient scales by Factor twice. Example: with Factor 2, a display
                // coefficient of 3 becomes 12 internally.
                temp = Convert.ToSingle(val * convDetail.Factor * convDetail.Factor);
            }
            return temp;
        }

        /// <summary>
        /// Converts coefficient value from internal unit to the display unit.
        /// </summary>
        /// <param name="value">Coefficient value in internal unit.</param>
        /// <param name="convDetail">Unit specific conversion factors.</param>
        /// <param name="coeffLevel">Linear/Squared level of coefficient.</param>
        /// <returns>Converted value in display unit.</returns>
        private static float ConvertCoeffInternalToDisplayUnit(float value, UnitDetail convDetail, CoefficientLevel coeffLevel)
        {
            // As in the opposite direction, a coefficient level other than Linear or Squared
            // returns NaN.
            float temp = float.NaN;
            double val = Convert.ToDouble(value);
            if (coeffLevel == CoefficientLevel.Linear)
            {
                // Internal to display divides by Factor. Example: with Factor 2, an internal
                // coefficient of 6 becomes 3.
                temp = Convert.ToSingle(val / convDetail.Factor);
            }
            else if (coeffLevel == CoefficientLevel.Squared)
            {
                // A Squared coefficient divides by Factor squared. Example: with Factor 2, an
                // internal coefficient of 12 becomes 3.
                temp = Convert.ToSingle(val / (convDetail.Factor * convDetail.Factor));
            }
            return temp;
        }

    }
}
