#region Using Directives
using System.Collections.Generic;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Fdt.Datatypes;
#endregion Using Directives


namespace Welbetor.IA.Fcw.Common.Utility
{
    /// <summary>
    /// Data Converter.
    /// </summary>
    public static partial class DataConverter
    {
        /// <summary>
        /// Converts an FDT Standard Datatype DataValue to the FCW parameterDataValue.
        /// </summary>
        /// <param name="data"> FDT Standard Datatypes DataValue. </param>
        /// <returns> FCW parameter DataValue; null for null or a datatype FCW has no value for. </returns>
        public static ParameterDataValue ConvertToFcwData(DataValue data)
        {
            switch (data)
            {
                case BinaryByteArrayValue arrayValue:
                    return new ByteArrayValue(arrayValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DoubleValue doubleValue:
                    return new Calculations.Datatypes.Parameter.DoubleValue(doubleValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue floatValue:
                    return new Calculations.Datatypes.Parameter.FloatValue(floatValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.IntValue intValue:
                    return new Calculations.Datatypes.Parameter.IntValue(intValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.LongValue longValue:
                    return new Calculations.Datatypes.Parameter.LongValue(longValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.UIntValue uintValue:
                    return new Calculations.Datatypes.Parameter.UIntValue(uintValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.StringValue stringValue:
                    return new Calculations.Datatypes.Parameter.StringValue(stringValue.Value);
                case Welbetor.IA.Dtm.AdvanceFunction.DataTypes.EnumValue enumValue:
                    return ConvertToFcwEnumValue(enumValue);
                case DatatypeInfoValue datatypeInfoValue:
                    return ConvertToFcwDataTypeInfoValue(datatypeInfoValue.Value);
                default:
                    // Null and FDT types with no FCW value (bool, date, bit array and the like)
                    // give null.
                    return null;
            }
        }

        /// <summary>
        /// Convert FDT EnumValue to FCW EnumValue.
        /// </summary>
        /// <param name="data">Instance of DataValue.</param>
        /// <returns> Instance of ParameterDataValue. </returns>
        private static ParameterDataValue ConvertToFcwEnumValue(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.EnumValue data)
        {
            // An FDT enum value with no selected entry becomes null, not an empty FCW enum.
            if (data.Value != null)
            {
                FcwEnumEntry fcwEnumEntry = new FcwEnumEntry(data.Value.Index, data.Value.Label);
                // The descriptor is not a constructor argument, so it is set after construction.
                fcwEnumEntry.Descriptor = data.Value.Descriptor;
                return new Calculations.Datatypes.Parameter.EnumValue(fcwEnumEntry);
            }

            return null;
        }

        /// <summary>
        /// Convert FDT DatatypeInfoValue to FCW DataTypeInfoValue.
        /// </summary>
        /// <param name="datatypeInfoValue">Instance of DataValue.</param>
        /// <returns> Instance of FcwDataTypeInfoValue. </returns>
        private static FcwDataTypeInfoValue ConvertToFcwDataTypeInfoValue(Fdt.Datatypes.DatatypeInfo datatypeInfoValue)
        {
            // The result is always typed UInt, whatever type the FDT side declares.
            FcwDataTypeInfoValue fcwDataTypeInfo = new FcwDataTypeInfoValue(new Calculations.Datatypes.Parameter.DatatypeInfo(Calculations.Datatypes.Parameter.ParameterDataValueType.UInt));
            List<FcwEnumEntry> entries = new List<FcwEnumEntry>();

            // With no enumerator or entry list, the result still carries the UInt type info but no
            // enumerator, never null.
            if (datatypeInfoValue == null || datatypeInfoValue.Enumerator == null || datatypeInfoValue.Enumerator.EnumEntries == null)
            {
                return fcwDataTypeInfo;
            }

            foreach (Fdt.Datatypes.EnumEntry entry in datatypeInfoValue.Enumerator.EnumEntries)
            {
                // Entries with null, empty or whitespace-only labels are dropped. Their index
                // numbers are still skipped, so the indexes that remain can have gaps.
                if (entry != null && !string.IsNullOrEmpty(entry.Label) && entry.Label.Trim().Length >= 1)
                {
                    entries.Add(new FcwEnumEntry(entry.Index, entry.Label));
                }
            }

            // Entries are treated as position-indexed UInt values, in the order FDT listed them.
            fcwDataTypeInfo.Value.Enumerator = new FcwEnumInfo(FcwEnumType.NumberEnumerator, Calculations.Datatypes.Parameter.ParameterDataValueType.UInt, entries);
            return fcwDataTypeInfo;
        }
    }
}
