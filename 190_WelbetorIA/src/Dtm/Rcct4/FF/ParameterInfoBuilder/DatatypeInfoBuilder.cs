using Fdt;
using Fdt.Datatypes;
using Welbetor.IA.AdvFunc.FF.Interfaces;

namespace Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder
{
    /// <summary>
    /// Datatype lookups of the builder: the unit enumerations of the MTB (FF unit codes).
    /// Japan gets the SI units only.
    /// </summary>
    public partial class DatatypeInfoBuilder
    {
        /// <summary>
        /// Gets the datatype information of parameter for the location given at initialization.
        /// </summary>
        public DatatypeInfo GetDatatypeInfo(string parameter)
        {
            return GetDatatypeInfo(parameter, isJapan ? Location.Japan : Location.Others);
        }

        /// <summary>
        /// Gets the datatype information of parameter; null for a parameter that is no unit enumeration.
        /// </summary>
        public DatatypeInfo GetDatatypeInfo(string parameter, Location location)
        {
            bool siOnly = location == Location.Japan || (location == Location.Default && isJapan);
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            switch (parameter)
            {
                case "TEMPERATURE_VALUE_UNITS":
                    entries.Add(new EnumEntry(1000, "K"));
                    entries.Add(new EnumEntry(1001, "degC"));
                    if (!siOnly)
                    {
                        entries.Add(new EnumEntry(1002, "degF"));
                        entries.Add(new EnumEntry(1003, "degR"));
                    }
                    break;
                case "DENSITY_VALUE_UNITS":
                    entries.Add(new EnumEntry(1097, "kg/m³"));
                    entries.Add(new EnumEntry(1100, "g/cm³"));
                    entries.Add(new EnumEntry(1103, "kg/L"));
                    entries.Add(new EnumEntry(1104, "g/ml"));
                    entries.Add(new EnumEntry(1105, "g/L"));
                    if (!siOnly)
                    {
                        entries.Add(new EnumEntry(1107, "lb/ft³"));
                        entries.Add(new EnumEntry(1108, "lb/gal"));
                    }
                    break;
                default:
                    return null;
            }

            DatatypeInfo datatype = new DatatypeInfo();
            datatype.Datatype = Datatype.Enum;
            datatype.Enumerator = new EnumInfo();
            datatype.Enumerator.Type = EnumType.Default;
            datatype.Enumerator.Datatype = Datatype.Enum;
            datatype.Enumerator.EnumEntries = entries;
            return datatype;
        }
    }
}
