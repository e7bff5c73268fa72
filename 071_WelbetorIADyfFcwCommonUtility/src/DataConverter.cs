using System.Collections.Generic;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Dyf.Fcw.Common.Utility
{
	/// <summary>
	/// DataConverter.
	/// </summary>
	public class DataConverter
	{
        /// <summary>
        /// Convert FDT data value to calc parameter value
        /// </summary>
        /// <returns>Calc parameter value; null for null or a datatype FCW has no value for</returns>
        static public ParameterDataValue ConvertToFcwData(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue data)
        {
            switch (data)
            {
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.BinaryByteArrayValue arrayValue:
                    return new ByteArrayValue(arrayValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DoubleValue doubleValue:
                    return new DoubleValue(doubleValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue floatValue:
                    return new FloatValue(floatValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.IntValue intValue:
                    return new IntValue(intValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.StringValue stringValue:
                    return new StringValue(stringValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.EnumValue enumValue:
                    return ConvertToFcwEnumValue(enumValue);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DatatypeInfoValue datatypeInfoValue:
                    return ConvertToFcwDataTypeInfoValue(datatypeInfoValue.Value);
                default:
                    // Null and FDT types with no calc value (long, uint, bool, date and the like)
                    // give null.
                    return null;
            }
        }

        /// <summary>
        /// Convert calc parameter value to FDT data value
        /// </summary>
        /// <returns>FDT data value; null for null or a type with no case here</returns>
        static public Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue ConvertToFdtData(ParameterDataValue parameterDataValue)
        {
            // A null wrapper and a null payload both give null.
            if (parameterDataValue == null || parameterDataValue.Value == null)
            {
                return null;
            }

            switch (parameterDataValue.ValueType)
            {
                case ParameterDataType.ByteArray:
                    return new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.BinaryByteArrayValue(parameterDataValue.Value as byte[]);
                case ParameterDataType.Double:
                    return new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DoubleValue((double)parameterDataValue.Value);
                case ParameterDataType.Float:
                    return new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue((float)parameterDataValue.Value);
                case ParameterDataType.Integer:
                    return new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.IntValue((int)parameterDataValue.Value);
                case ParameterDataType.String:
                    return new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.StringValue(parameterDataValue.Value.ToString());
                default:
                    // Enumerated, DatatypeInfo and uint8 values have no case here and give null.
                    return null;
            }
        }

        /// <summary>
        /// Convert to EnumValue
        /// </summary>
        /// <returns>Calc parameter</returns>
        static private ParameterDataValue ConvertToFcwEnumValue(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.EnumValue data)
        {
            // A missing value yields null rather than an empty enum entry.
            if (data.Value != null)
            {
                ParameterDataValue fcwData;

                FcwEnumEntry fcwEnum = new FcwEnumEntry(data.Value.Index, data.Value.Label);
                // The descriptor is not a constructor argument, so it is copied separately.
                fcwEnum.Descriptor = data.Value.Descriptor;
                fcwData = new EnumValue(fcwEnum);

                return fcwData;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Convert to FcwDataTypeInfoValue
        /// </summary>
        /// <returns>Calc parameter</returns>
        static private FcwDataTypeInfoValue ConvertToFcwDataTypeInfoValue(Fdt.Datatypes.DatatypeInfo datatypeInfoValue)
        {
            // The result is always typed Enumerated, whatever the source datatype says.
            FcwDataTypeInfoValue fcwData = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataType.Enumerated));

            List<FcwEnumEntry> fcwEnumEntries = new List<FcwEnumEntry>();

            foreach (Fdt.Datatypes.EnumEntry item in datatypeInfoValue.Enumerator.EnumEntries)
            {
                // Only index and label are copied; source order is kept and descriptors are
                // dropped.
                fcwEnumEntries.Add(new FcwEnumEntry(item.Index, item.Label));
            }

            fcwData.Value.Enumerator = new FcwEnumInfo(FcwEnumType.Standard, ParameterDataType.Enumerated, fcwEnumEntries);

            return fcwData;
        }

	}
}
