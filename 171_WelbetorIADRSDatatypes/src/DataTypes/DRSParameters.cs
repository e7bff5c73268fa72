/*
 * Builds name/value parameter lists that carry a tank's calculated points and its raw UI data. The
 * two result builders produce the same layout: memo, point count, then x1/y1 through x30/y30, with
 * every point past numOfPoints filled with zero. The device builder wraps values as typed string,
 * unsigned and float values, while the dataset builder wraps the same values as raw byte arrays.
 * The UI builder wraps one byte array under its own name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// This is the DRSParameters class.
    /// </summary>
    public class DRSParameters
    {
        /// <summary>
        /// The maximum number of points
        /// </summary>
        public static readonly int MaxNumOfPoints = 30;

        /// <summary>
        /// The DRS tankui data
        /// </summary>
        public static readonly string drs_tankui_data = "drs_tankui_data";
        /// <summary>
        /// The tank memo
        /// </summary>
        public static readonly string tank_memo = "tank_memo";
        /// <summary>
        /// The number of points
        /// </summary>
        public static readonly string num_of_points = "num_of_points";

        /// <summary>
        /// The x symbols
        /// </summary>
        public static readonly string[] x = { "x1", "x2", "x3", "x4", "x5", "x6", "x7", "x8", "x9", "x10", "x11", "x12", "x13", "x14", "x15", "x16", "x17", "x18", "x19", "x20", "x21", "x22", "x23", "x24", "x25",
                                              "x26", "x27", "x28", "x29", "x30" };
        /// <summary>
        /// The y symbols
        /// </summary>
        public static readonly string[] y = { "y1", "y2", "y3", "y4", "y5", "y6", "y7", "y8", "y9", "y10", "y11", "y12", "y13", "y14", "y15", "y16", "y17", "y18", "y19", "y20", "y21", "y22", "y23", "y24", "y25",
                                              "y26", "y27", "y28", "y29", "y30" };

        /// <summary>
        /// Creates the tank results device parameter datas.
        /// </summary>
        /// <param name="tankMemo">The tank memo.</param>
        /// <param name="numOfPoints">The number of points.</param>
        /// <param name="results">The results.</param>
        /// <returns></returns>
        public static IEnumerable<ParameterData> CreateTankResultsDeviceParameterDatas(string tankMemo, int numOfPoints, IList<Data.TankCalculationResult> results)
        {
            // Entries are appended in a fixed order: memo, count, then x/y pairs by index.
            List<ParameterData> parameterDatas = new List<ParameterData>();

            parameterDatas.Add(new ParameterData()
            {
                Parameter = new Parameter(tank_memo, ""),
                Value = new StringValue(tankMemo)
            });
            // A negative numOfPoints would wrap in this unchecked cast. The loops below also need
            // numOfPoints between 0 and MaxNumOfPoints, because x and y hold only 30 names and
            // x[30] or x[-1] throws IndexOutOfRangeException.
            parameterDatas.Add(new ParameterData()
            {
                Parameter = new Parameter(num_of_points, ""),
                Value = new UIntValue((uint)numOfPoints)
            });
            // Each used point i takes x[i] from results[i].Pressure and y[i] from
            // results[i].Volume, narrowed from double to float. A non-null results list must hold
            // at least numOfPoints items, and a null list gives zeros.
            for (int i = 0; i < numOfPoints; ++i)
            {
                parameterDatas.Add(new ParameterData()
                {
                    Parameter = new Parameter(x[i], ""),
                    Value = new FloatValue(results != null ? (float)results[i].Pressure : 0.0f)
                });
                parameterDatas.Add(new ParameterData()
                {
                    Parameter = new Parameter(y[i], ""),
                    Value = new FloatValue(results != null ? (float)results[i].Volume : 0.0f)
                });
            }
            // Padding keeps all 30 pairs present. With numOfPoints = 3, indexes 3 to 29 (x4/y4
            // through x30/y30) get 0.0f, so the list ends with 2 + 60 = 62 entries.
            for (int i = numOfPoints; i < MaxNumOfPoints; ++i)
            {
                parameterDatas.Add(new ParameterData()
                {
                    Parameter = new Parameter(x[i], ""),
                    Value = new FloatValue(0.0f)
                });
                parameterDatas.Add(new ParameterData()
                {
                    Parameter = new Parameter(y[i], ""),
                    Value = new FloatValue(0.0f)
                });
            }
            // The list is filled eagerly rather than through yield, so any index error is thrown
            // during this call, not later during enumeration.
            return parameterDatas;
        }

        /// <summary>
        /// Creates the tank results dataset parameter datas.
        /// </summary>
        /// <param name="tankMemo">The tank memo.</param>
        /// <param name="numOfPoints">The number of points.</param>
        /// <param name="results">The results.</param>
        /// <returns></returns>
        public static IEnumerable<ParameterData> CreateTankResultsDatasetParameterDatas(string tankMemo, int numOfPoints, IList<Data.TankCalculationResult> results)
        {
            // Same order and padding as the device builder, but every value is a byte array.
            List<ParameterData> parameterDatas = new List<ParameterData>();

            // Encoding.ASCII replaces each non-ASCII character with '?', and a null tankMemo makes
            // GetBytes throw ArgumentNullException.
            parameterDatas.Add(new ParameterData()
            {
                Parameter = new Parameter(tank_memo, ""),
                Value = new BinaryByteArrayValue(System.Text.Encoding.ASCII.GetBytes(tankMemo))
            });
            // BitConverter.GetBytes(int) yields 4 bytes in the machine's byte order, so
            // numOfPoints = 3 on a little-endian host gives 03 00 00 00.
            parameterDatas.Add(new ParameterData()
            {
                Parameter = new Parameter(num_of_points, ""),
                Value = new BinaryByteArrayValue(BitConverter.GetBytes(numOfPoints))
            });
            for (int i = 0; i < numOfPoints; ++i)
            {
                // Each point is narrowed to float and stored as its 4-byte IEEE 754 form, again in
                // machine byte order.
                parameterDatas.Add(new ParameterData()
                {
                    Parameter = new Parameter(x[i], ""),
                    Value = new BinaryByteArrayValue(BitConverter.GetBytes(results != null ? (float)results[i].Pressure : 0.0f))
                });
                parameterDatas.Add(new ParameterData()
                {
                    Parameter = new Parameter(y[i], ""),
                    Value = new BinaryByteArrayValue(BitConverter.GetBytes(results != null ? (float)results[i].Volume : 0.0f))
                });
            }
            for (int i = numOfPoints; i < MaxNumOfPoints; ++i)
            {
                // Padding points are the 4 bytes of 0.0f, all zero.
                parameterDatas.Add(new ParameterData()
                {
                    Parameter = new Parameter(x[i], ""),
                    Value = new BinaryByteArrayValue(BitConverter.GetBytes(0.0f))
                });
                parameterDatas.Add(new ParameterData()
                {
                    Parameter = new Parameter(y[i], ""),
                    Value = new BinaryByteArrayValue(BitConverter.GetBytes(0.0f))
                });
            }
            return parameterDatas;
        }

        /// <summary>
        /// Creates the tank UI parameters dataset parameter datas.
        /// </summary>
        /// <param name="uiDatas">The UI datas.</param>
        /// <returns></returns>
        public static IEnumerable<ParameterData> CreateTankUIParametersDatasetParameterDatas(byte[] uiDatas)
        {
            // Returns a single entry named drs_tankui_data, with no count or padding.
            return new List<ParameterData>()
            {
                new ParameterData()
                {
                    // A null uiDatas still yields the entry, with a null Value rather than an
                    // empty byte array.
                    Parameter = new Parameter(drs_tankui_data, ""),
                    Value = uiDatas != null ? new BinaryByteArrayValue(uiDatas) : null                
                }
            };
        }


    }
}
