/*
 * Converts an FCW parameter value back to an FDT DataValue, the reverse of ConvertToFcwData in the
 * other part of this class. The declared ValueType picks the case, and the boxed Value is cast to
 * match it, so the two must agree.
 */
#region Using Directives
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using DoubleValue = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DoubleValue;
using FloatValue = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue;
using IntValue = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.IntValue;
using StringValue = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.StringValue;
#endregion Using Directives

namespace Welbetor.IA.Fcw.Common.Utility
{
    /// <summary>
    /// Data Converter.
    /// </summary>
    public static partial class DataConverter
    {
        /// <summary>
        /// Converts each FCW parameterDataValues to FDT Standard Datatype DataValue.
        /// </summary>
        /// <param name="parameterDataValue"> FCW parameter DataValue. </param>
        /// <returns> FDT Standard Datatypes DataValue. </returns>
        public static DataValue ConvertToFdtData(ParameterDataValue parameterDataValue)
        {
            // A null holder or a null payload gives null before ValueType is read.
            if (parameterDataValue == null || parameterDataValue.Value == null)
            {
                return null;
            }

            switch (parameterDataValue.ValueType)
            {
                case ParameterDataValueType.ByteArray:
                    var arrayValue = parameterDataValue.Value as byte[];
                    return new BinaryByteArrayValue(arrayValue);
                case ParameterDataValueType.Double:
                    // An unboxing cast needs the exact boxed type, so a boxed float or int under
                    // Double throws InvalidCastException.
                    double doubleValue = (double)parameterDataValue.Value;
                    return new DoubleValue(doubleValue);
                case ParameterDataValueType.Float:
                    float floatValue = (float)parameterDataValue.Value;
                    return new FloatValue(floatValue);
                case ParameterDataValueType.Integer:
                    int intValue = (int)parameterDataValue.Value;
                    return new IntValue(intValue);
                case ParameterDataValueType.String:
                    // ToString is used, so any non-null payload yields text.
                    string stringValue = parameterDataValue.Value.ToString();
                    return new StringValue(stringValue);
                // Other types give null, including long, uint, enum and datatype info, which
                // ConvertToFcwData can produce.
                default:
                    return null;
            }
        }
    }
}
