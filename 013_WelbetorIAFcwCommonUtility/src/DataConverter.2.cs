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

            var enumerator = datatypeInfoValue;

            // With no enumerator or entry list, the result still carries the UInt type info but no
            // enumerator, never null.
            if (enumerator == null || enumerator.Enumerator == null || enumerator.Enumerator.EnumEntries == null)
            {
                return fcwDataTypeInfo;
            }

            foreach (Fdt.Datatypes.EnumEntry entry in enumerator.Enumerator.EnumEntries)
            {
                // Entries with null, empty or whitespace-only labels are dropped. Their index
                // numbers are still skipped, so the indexes that remain can have gaps.
                if (entry != null && !string.IsNullOrEmpty(entry.Label) && entry.Label.Trim().Length >= 1)
                {
                    entries.Add(new FcwEnumEntry(entry.Index, entry.Label));
                }
            }

            // Entries are treated as position-indexed UInt values, in the order FDT listed them.
            fcwDataTypeInfo.Value.Enumerator = new FcwEnumInfo(FcwEnumType.PositionIndexed, Calculations.Datatypes.Parameter.ParameterDataValueType.UInt, entries);
            return fcwDataTypeInfo;
        }
    }
}
