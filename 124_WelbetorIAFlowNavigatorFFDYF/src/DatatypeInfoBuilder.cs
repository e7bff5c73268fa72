/*
 * Builds enum descriptions for four unit-selection parameters, giving each one either a full list
 * of unit choices or a reduced list. A caller passes a parameter name and, optionally, a Location
 * to GetDatatypeInfo, which routes to one of two private builders. Each builder creates a new
 * DatatypeInfo marked as an enum and fills its entries from a matching list method. The only state
 * consulted is the location flag from the constructor, and it is read only when the location is
 * Default. Null or empty names, unknown names and unhandled locations all yield null.
 */
using System.Collections.Generic;

using Fdt;
using Fdt.Datatypes;

using Welbetor.IA.FlowNavigator.FF.Interfaces;

namespace Welbetor.IA.FlowNavigator.FF.DYF
{
    /// <summary>
    /// DYF FF Datatype info builder
    /// </summary>
    public class DatatypeInfoBuilder : IDatatypeInfoBuilder
    {
        /// <summary>
        /// Set once in the constructor. Only the Location.Default branch reads it, where true
        /// selects the reduced lists and false selects the full ones.
        /// </summary>
        private bool isJapan;

        private Dictionary<string, DatatypeInfo> datatypeInfos;

        /// <summary>
        /// The location flag is fixed for the lifetime of the builder, and only the Location.Default
        /// path reads it.
        /// </summary>
        public DatatypeInfoBuilder(bool isJapanLocation)
        {
            isJapan = isJapanLocation;
        }

        /// <summary>
        /// Same as passing Location.Default, so the result depends on the location flag given to the
        /// constructor.
        /// </summary>
        public DatatypeInfo GetDatatypeInfo(string parameter)
        {
            return GetDatatypeInfo(parameter, Location.Default);
        }

        /// <summary>
        /// Both public overloads end here. A null or empty name returns null before the location is
        /// examined. A non-empty name that neither builder recognises also returns null, so a null
        /// result means there is no enum info for that name, not that an error occurred.
        /// </summary>
        public DatatypeInfo GetDatatypeInfo(string parameter, Location location)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                return null;
            }

            // Location.Default defers to the flag given at construction, while Japan and Others force
            // the SI or the full set whatever that flag says. Any other Location value returns
            // null.
            switch (location)
            {
                case Location.Default:
                    // Example: a builder constructed with true and asked for
                    // __ARITHMETIC.0.AR_TEMP_UNIT with Default gets two entries, K and degC. One
                    // constructed with false gets three, adding degF.
                    if (isJapan)
                    {
                        return GetSIDataTypeInfo(parameter);
                    }
                    else
                    {
                        return GetDefaultDatatypeInfo(parameter);
                    }

                case Location.Japan:
                    return GetSIDataTypeInfo(parameter);
                case Location.Others:
                    return GetDefaultDatatypeInfo(parameter);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the full-list variant. The DatatypeInfo and its EnumInfo are set up before the
        /// switch, so an unknown name discards them and returns null rather than an enum with no
        /// entries. Both the outer Datatype and the enumerator's Datatype are set to Enum.
        /// </summary>
        private DatatypeInfo GetDefaultDatatypeInfo(string parameter)
        {
            // Every successful call builds a new object graph and new entry lists, so a caller
            // that changes the returned entries does not affect later results.
            DatatypeInfo datatype = new DatatypeInfo();
            datatype.Datatype = Datatype.Enum;
            datatype.Enumerator = new EnumInfo();
            datatype.Enumerator.Type = EnumType.Default;
            datatype.Enumerator.Datatype = Datatype.Enum;

            switch (parameter)
            {
                // Two parameter names share one case and so receive the same pressure entries.
                // Another name that should offer these choices goes in as an extra case label,
                // both here and in GetSIDataTypeInfo.
                case "__ARITHMETIC.0.AR_PRESSURE_UNIT":
                case "__ARITHMETIC.0.OUT_RANGE.UNITS_INDEX":
                    datatype.Enumerator.EnumEntries = GetPressureUnits();
                    break;

                case "__ARITHMETIC.0.AR_TEMP_UNIT":
                    datatype.Enumerator.EnumEntries = GetTemperatureUnits();
                    break;

                case "__ARITHMETIC.0.AR_DENSITY_UNIT":
                    datatype.Enumerator.EnumEntries = GetDensityUnits();
                    break;

                case "__ARITHMETIC.0.AR_VOLUME_FLOW_UNIT":
                    datatype.Enumerator.EnumEntries = GetFlowUnits();
                    break;

                // C# string switches compare exactly and case-sensitively, so a name that differs
                // only in case or has surrounding whitespace ends up here and gets null.
                default:
                    return null;
            }

            return datatype;
        }

        /// <summary>
        /// Follows GetDefaultDatatypeInfo with the same four names and the same case grouping, but
        /// each name maps to the reduced list. The two switches must be kept in step: a name added
        /// to only one of them resolves under one location and returns null under the other.
        /// </summary>
        private DatatypeInfo GetSIDataTypeInfo(string parameter)
        {
            DatatypeInfo datatype = new DatatypeInfo();
            datatype.Datatype = Datatype.Enum;
            datatype.Enumerator = new EnumInfo();
            datatype.Enumerator.Type = EnumType.Default;
            datatype.Enumerator.Datatype = Datatype.Enum;

            switch (parameter)
            {
                case "__ARITHMETIC.0.AR_PRESSURE_UNIT":
                case "__ARITHMETIC.0.OUT_RANGE.UNITS_INDEX":
                    datatype.Enumerator.EnumEntries = GetSIPressureUnits();
                    break;

                case "__ARITHMETIC.0.AR_TEMP_UNIT":
                    datatype.Enumerator.EnumEntries = GetSITemperatureUnits();
                    break;

                case "__ARITHMETIC.0.AR_DENSITY_UNIT":
                    datatype.Enumerator.EnumEntries = GetSIDensityUnits();
                    break;

                case "__ARITHMETIC.0.AR_VOLUME_FLOW_UNIT":
                    datatype.Enumerator.EnumEntries = GetSIFlowUnits();
                    break;

                default:
                    return null;
            }

            return datatype;
        }

        /// <summary>
        /// Six entries, all of which appear with the same code and label in GetFlowUnits. The
        /// reverse does not hold: for example, 1350 "m³/d" exists only in the full list.
        /// </summary>
        private FdtList<EnumEntry> GetSIFlowUnits()
        {
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            entries.Add(new EnumEntry(1347, "m³/s"));
            entries.Add(new EnumEntry(1348, "m³/min"));
            entries.Add(new EnumEntry(1349, "m³/h"));
            entries.Add(new EnumEntry(1351, "L/s"));
            entries.Add(new EnumEntry(1352, "L/min"));
            entries.Add(new EnumEntry(1353, "L/h"));
            return entries;
        }

        /// <summary>
        /// Twenty-four entries with codes ascending from 1347 to 1374, with gaps. 1355 and 1366 are
        /// absent, and 1360 and 1361 appear only in the pressure lists, as SCFM and SCFH.
        /// </summary>
        private FdtList<EnumEntry> GetFlowUnits()
        {
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            entries.Add(new EnumEntry(1347, "m³/s"));
            entries.Add(new EnumEntry(1348, "m³/min"));
            entries.Add(new EnumEntry(1349, "m³/h"));
            entries.Add(new EnumEntry(1350, "m³/d"));
            entries.Add(new EnumEntry(1351, "L/s"));
            entries.Add(new EnumEntry(1352, "L/min"));
            entries.Add(new EnumEntry(1353, "L/h"));
            entries.Add(new EnumEntry(1354, "L/d"));
            entries.Add(new EnumEntry(1356, "CFS"));
            entries.Add(new EnumEntry(1357, "CFM"));
            entries.Add(new EnumEntry(1358, "CFH"));
            entries.Add(new EnumEntry(1359, "ft³/d"));
            entries.Add(new EnumEntry(1362, "gal/s"));
            entries.Add(new EnumEntry(1363, "GPM"));
            entries.Add(new EnumEntry(1364, "gal/h"));
            entries.Add(new EnumEntry(1365, "gal/d"));
            entries.Add(new EnumEntry(1367, "ImpGal/s"));
            entries.Add(new EnumEntry(1368, "ImpGal/min"));
            entries.Add(new EnumEntry(1369, "ImpGal/h"));
            entries.Add(new EnumEntry(1370, "ImpGal/d"));
            entries.Add(new EnumEntry(1371, "bbl/s"));
            entries.Add(new EnumEntry(1372, "bbl/min"));
            entries.Add(new EnumEntry(1373, "bbl/h"));
            entries.Add(new EnumEntry(1374, "bbl/d"));
            return entries;
        }

        /// <summary>
        /// Four entries. The reduced variant keeps only the first, 1097 "kg/m³", under the same
        /// code.
        /// </summary>
        private FdtList<EnumEntry> GetDensityUnits()
        {
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            entries.Add(new EnumEntry(1097, "kg/m³"));
            entries.Add(new EnumEntry(1107, "lb/ft³"));
            entries.Add(new EnumEntry(1108, "lb/gal"));
            entries.Add(new EnumEntry(1430, "lb/ImpGal"));
            return entries;
        }

        /// <summary>
        /// A single entry, so under the reduced lists the density parameter offers exactly one
        /// choice.
        /// </summary>
        private FdtList<EnumEntry> GetSIDensityUnits()
        {
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            entries.Add(new EnumEntry(1097, "kg/m³"));
            return entries;
        }

        /// <summary>
        /// Three entries. GetSITemperatureUnits keeps the first two with identical codes and drops
        /// 1002 "degF".
        /// </summary>
        private FdtList<EnumEntry> GetTemperatureUnits()
        {
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            entries.Add(new EnumEntry(1000, "K"));
            entries.Add(new EnumEntry(1001, "degC"));
            entries.Add(new EnumEntry(1002, "degF"));
            return entries;
        }

        /// <summary>
        /// The same codes and labels as the first two entries of GetTemperatureUnits, so a code
        /// chosen here is also present in the full list.
        /// </summary>
        private FdtList<EnumEntry> GetSITemperatureUnits()
        {
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            entries.Add(new EnumEntry(1000, "K"));
            entries.Add(new EnumEntry(1001, "degC"));
            return entries;
        }

        /// <summary>
        /// Twenty-two entries, each with the same code and label as in GetPressureUnits. Besides
        /// pressure labels it carries flow-rate labels such as kg/s, t/h, Nm³/h and NL/h. Per-day,
        /// torr, psi, water and mercury column entries, and the S-prefixed labels, are left out.
        /// </summary>
        private FdtList<EnumEntry> GetSIPressureUnits()
        {
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            entries.Add(new EnumEntry(1130, "Pa"));
            entries.Add(new EnumEntry(1131, "GPa"));
            entries.Add(new EnumEntry(1132, "MPa"));
            entries.Add(new EnumEntry(1133, "kPa"));
            entries.Add(new EnumEntry(1134, "mPa"));
            entries.Add(new EnumEntry(1135, "µPa"));
            entries.Add(new EnumEntry(1136, "hPa"));
            entries.Add(new EnumEntry(1137, "bar"));
            entries.Add(new EnumEntry(1138, "mbar"));
            entries.Add(new EnumEntry(1140, "atm"));
            entries.Add(new EnumEntry(1322, "kg/s"));
            entries.Add(new EnumEntry(1323, "kg/min"));
            entries.Add(new EnumEntry(1324, "kg/h"));
            entries.Add(new EnumEntry(1326, "t/s"));
            entries.Add(new EnumEntry(1327, "t/min"));
            entries.Add(new EnumEntry(1328, "t/h"));
            entries.Add(new EnumEntry(1522, "Nm³/s"));
            entries.Add(new EnumEntry(1523, "Nm³/m"));
            entries.Add(new EnumEntry(1524, "Nm³/h"));
            entries.Add(new EnumEntry(1532, "NL/s"));
            entries.Add(new EnumEntry(1533, "NL/min"));
            entries.Add(new EnumEntry(1534, "NL/h"));
            return entries;
        }

        /// <summary>
        /// Eighty-one entries. This list serves both __ARITHMETIC.0.AR_PRESSURE_UNIT and
        /// __ARITHMETIC.0.OUT_RANGE.UNITS_INDEX. Codes ascend from 1130 up to 1540 and then restart
        /// at 1347, so the list is not sorted by code as a whole.
        /// </summary>
        private FdtList<EnumEntry> GetPressureUnits()
        {
            FdtList<EnumEntry> entries = new FdtList<EnumEntry>();
            entries.Add(new EnumEntry(1130, "Pa"));
            entries.Add(new EnumEntry(1131, "GPa"));
            entries.Add(new EnumEntry(1132, "MPa"));
            entries.Add(new EnumEntry(1133, "kPa"));
            entries.Add(new EnumEntry(1134, "mPa"));
            entries.Add(new EnumEntry(1135, "µPa"));
            entries.Add(new EnumEntry(1136, "hPa"));
            entries.Add(new EnumEntry(1137, "bar"));
            entries.Add(new EnumEntry(1138, "mbar"));
            entries.Add(new EnumEntry(1139, "torr"));
            entries.Add(new EnumEntry(1140, "atm"));
            entries.Add(new EnumEntry(1141, "psi"));
            entries.Add(new EnumEntry(1144, "g/cm²"));
            entries.Add(new EnumEntry(1145, "kg/cm²"));
            entries.Add(new EnumEntry(1146, "inH2O"));
            entries.Add(new EnumEntry(1147, "inH2O (4°C)"));
            entries.Add(new EnumEntry(1148, "inH2O (68°F)"));
            entries.Add(new EnumEntry(1149, "mmH2O"));
            entries.Add(new EnumEntry(1150, "mmH2O (4°C)"));
            entries.Add(new EnumEntry(1151, "mmH2O (68°F)"));
            entries.Add(new EnumEntry(1152, "ftH2O"));
            entries.Add(new EnumEntry(1153, "ftH2O (4°C)"));
            entries.Add(new EnumEntry(1154, "ftH2O (68°F)"));
            entries.Add(new EnumEntry(1155, "inHg"));
            entries.Add(new EnumEntry(1156, "inHg (0°C)"));
            entries.Add(new EnumEntry(1157, "mmHg"));
            entries.Add(new EnumEntry(1158, "mmHg (0°C)"));
            // Mass-rate labels follow the pressure labels, running from 1322 to 1333 without a
            // gap. The reduced list keeps only the per-second, per-minute and per-hour kg and t
            // entries.
            entries.Add(new EnumEntry(1322, "kg/s"));
            entries.Add(new EnumEntry(1323, "kg/min"));
            entries.Add(new EnumEntry(1324, "kg/h"));
            entries.Add(new EnumEntry(1325, "kg/d"));
            entries.Add(new EnumEntry(1326, "t/s"));
            entries.Add(new EnumEntry(1327, "t/min"));
            entries.Add(new EnumEntry(1328, "t/h"));
            entries.Add(new EnumEntry(1329, "t/d"));
            entries.Add(new EnumEntry(1330, "lb/s"));
            entries.Add(new EnumEntry(1331, "lb/min"));
            entries.Add(new EnumEntry(1332, "lb/h"));
            entries.Add(new EnumEntry(1333, "lb/d"));
            // 1360 and 1361 are placed here, between the lb and Nm³ blocks, and do not appear
            // among the volume-flow entries at the end, even though those codes fall inside the
            // 1347 to 1374 range.
            entries.Add(new EnumEntry(1360, "SCFM"));
            entries.Add(new EnumEntry(1361, "SCFH"));
            entries.Add(new EnumEntry(1522, "Nm³/s"));
            entries.Add(new EnumEntry(1523, "Nm³/m"));
            entries.Add(new EnumEntry(1524, "Nm³/h"));
            entries.Add(new EnumEntry(1525, "Nm³/d"));
            entries.Add(new EnumEntry(1527, "Sm³/s"));
            entries.Add(new EnumEntry(1528, "Sm³/m"));
            entries.Add(new EnumEntry(1529, "Sm³/h"));
            entries.Add(new EnumEntry(1530, "Sm³/d"));
            entries.Add(new EnumEntry(1532, "NL/s"));
            entries.Add(new EnumEntry(1533, "NL/min"));
            entries.Add(new EnumEntry(1534, "NL/h"));
            entries.Add(new EnumEntry(1535, "NL/d"));
            entries.Add(new EnumEntry(1537, "SL/s"));
            entries.Add(new EnumEntry(1538, "SL/min"));
            entries.Add(new EnumEntry(1539, "SL/h"));
            entries.Add(new EnumEntry(1540, "SL/d"));
            // From here to the end the entries match GetFlowUnits entry for entry, written out
            // again rather than taken from that method. An edit to the flow list therefore has to
            // be repeated here to keep the pressure parameters offering the same flow choices.
            entries.Add(new EnumEntry(1347, "m³/s"));
            entries.Add(new EnumEntry(1348, "m³/min"));
            entries.Add(new EnumEntry(1349, "m³/h"));
            entries.Add(new EnumEntry(1350, "m³/d"));
            entries.Add(new EnumEntry(1351, "L/s"));
            entries.Add(new EnumEntry(1352, "L/min"));
            entries.Add(new EnumEntry(1353, "L/h"));
            entries.Add(new EnumEntry(1354, "L/d"));
            entries.Add(new EnumEntry(1356, "CFS"));
            entries.Add(new EnumEntry(1357, "CFM"));
            entries.Add(new EnumEntry(1358, "CFH"));
            entries.Add(new EnumEntry(1359, "ft³/d"));
            entries.Add(new EnumEntry(1362, "gal/s"));
            entries.Add(new EnumEntry(1363, "GPM"));
            entries.Add(new EnumEntry(1364, "gal/h"));
            entries.Add(new EnumEntry(1365, "gal/d"));
            entries.Add(new EnumEntry(1367, "ImpGal/s"));
            entries.Add(new EnumEntry(1368, "ImpGal/min"));
            entries.Add(new EnumEntry(1369, "ImpGal/h"));
            entries.Add(new EnumEntry(1370, "ImpGal/d"));
            entries.Add(new EnumEntry(1371, "bbl/s"));
            entries.Add(new EnumEntry(1372, "bbl/min"));
            entries.Add(new EnumEntry(1373, "bbl/h"));
            entries.Add(new EnumEntry(1374, "bbl/d"));
            return entries;
        }
    }
}
