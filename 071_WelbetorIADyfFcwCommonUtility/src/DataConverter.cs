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
