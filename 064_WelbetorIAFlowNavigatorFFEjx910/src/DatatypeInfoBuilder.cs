/*
 * Supplies enumeration metadata for a fixed set of unit and device-type parameters, keyed by
 * parameter ID string. A request enters through GetDatatypeInfo, which picks one of two
 * string-keyed routing switches from the Location argument and, for Location.Default, from a Japan
 * flag set through Initialize. Both switches accept the same ten parameter IDs; the SI tables use
 * the same Index values as their default counterparts but leave the Label of many non-metric units
 * empty, and the device-code table is shared by both. Every table builder allocates a new
 * DatatypeInfo on each call, so no result is shared between callers, and unknown IDs, empty IDs
 * and unhandled locations all yield null.
 */
using System;
using Fdt;
using Fdt.Datatypes;
using Welbetor.IA.FlowNavigator.FF.Interfaces;

namespace Welbetor.IA.FlowNavigator.FF.Ejx910
{
    /// <summary>
    /// Its only mutable state is the Japan flag, so an instance keeps the same Default-location
    /// behaviour until Initialize is called again. The tables are rebuilt on every lookup and
    /// nothing is cached between calls.
    /// </summary>
    public class DatatypeInfoBuilder : IDatatypeInfoBuilder
    {
        /// <summary>
        /// Read only when the caller passes Location.Default; the Japan and Others cases ignore it.
        /// It starts false, so an instance that is never initialized resolves Default lookups to
        /// the fully labelled tables.
        /// </summary>
        private bool isJapan = false;

        /// <summary>
        /// Does no work; the routing mode stays at its false default until Initialize runs.
        /// </summary>
        public DatatypeInfoBuilder()
        {
        }

        /// <summary>
        /// Single-argument overload that always resolves against Location.Default, so its result
        /// depends on the flag last passed to Initialize. For example, after Initialize(true),
        /// GetDatatypeInfo("flow_value_unit") returns the SI flow table with many empty labels; on
        /// a fresh instance the same call returns the table where every flow entry has a label.
        /// </summary>
        public DatatypeInfo GetDatatypeInfo(string parameterID)
        {
            // Both null and "" return null here without reaching the two-argument overload, so
            // callers never get an exception for a missing ID.
            if (string.IsNullOrEmpty(parameterID)) return null;
            // Whatever the two-argument overload returns is passed through unchanged, including
            // null for IDs that neither routing switch lists.
            return GetDatatypeInfo(parameterID, Location.Default);
        }

        /// <summary>
        /// Resolves a parameter ID in two steps: the location chooses between SI and default
        /// routing, then the routing method matches the exact ID string. The string switch is
        /// case-sensitive, so "Flow_Value_Unit" returns null even though "flow_value_unit"
        /// resolves. Any Location value outside the three handled ones also returns null rather
        /// than falling back to a default table.
        /// </summary>
        public DatatypeInfo GetDatatypeInfo(string parameter, Location location)
        {
            // Repeats the overload's guard because callers can reach this method directly; a null
            // or empty ID stops here with null and neither routing method is called.
            if (string.IsNullOrEmpty(parameter)) return null;
            // Japan and Others are fixed choices that ignore the instance flag, while Default
            // defers to the flag set through Initialize.
            switch (location)
            {
                // The only case whose outcome depends on instance state, so two instances given
                // the same arguments can return different tables here.
                case Location.Default:
                    // True sends the request to the SI routing; false, including the
                    // never-initialized state, falls through to the default routing on the next
                    // statement.
                    if(isJapan)
                        return GetSIDataTypeInfo(parameter);
                    // Reached only when the flag is false, so the return above and this one are
                    // mutually exclusive.
                    return GetDefaultDatatypeInfo(parameter);
                // Explicit Japan requests take the SI tables even on an instance initialized with
                // false.
                case Location.Japan:
                    // Lets a caller obtain the SI tables without calling Initialize at all.
                    return GetSIDataTypeInfo(parameter);
                // Explicit Others requests take the fully labelled tables.
                case Location.Others:
                    // Forced default routing regardless of the flag, even after Initialize(true).
                    return GetDefaultDatatypeInfo(parameter);
                // Covers any Location value beyond Default, Japan and Others, such as a value cast
                // from an integer the enum does not name.
                default:
                    // The caller receives null, indistinguishable from the result for an unknown
                    // parameter ID.
                    return null;
            }
        }

        /// <summary>
        /// Maps parameter IDs to the SI variant of each unit table. It lists the same ten IDs as
        /// GetDefaultDatatypeInfo, so both routing modes accept the same set; an ID added to only
        /// one of the two switches would resolve in one mode and return null in the other.
        /// </summary>
        private DatatypeInfo GetSIDataTypeInfo(string parameter)
        {
            // Matching is exact and ordinal; leading or trailing whitespace in the ID makes it
            // fall to the default case.
            switch (parameter)
            {
                // Three temperature-related IDs share one table builder; each call still builds a
                // separate instance, so changing one returned table does not affect another.
                case "cal_ext_temp_unit": return GetSITemperatureUnitCodes();
                // Same SI temperature table as the calibration ID above.
                case "ext_temperature_unit": return GetSITemperatureUnitCodes();
                // Third ID mapped to the SI temperature table.
                case "temp_range_units_index": return GetSITemperatureUnitCodes();
                // The only ID routed to the flow table.
                case "flow_value_unit": return GetSIFlowUnitCodes();
                // Four pressure-related IDs (static, differential, range index and the secondary
                // value unit) share the SI pressure table.
                case "static_pressure_unit": return GetSIPressureUnitCodes();
                // The only ID routed to the density table.
                case "density_unit_code": return GetSIDensityUnitCodes();
                // Shares the SI pressure table with the static pressure ID.
                case "diff_pressure_unit": return GetSIPressureUnitCodes();
                // Also routed to the SI pressure table.
                case "pressure_units_index": return GetSIPressureUnitCodes();
                // The ID is matched literally, including its two leading underscores.
                case "__secondary_value_unit": return GetSIPressureUnitCodes();
                // The device-code table has no SI variant, so both routing methods return
                // identical content for this ID.
                case "primary_device_code":return GetPrimaryDeviceCode();
                // Every ID not listed above ends here.
                default:
                    // Unknown IDs produce null rather than an exception, which GetDatatypeInfo
                    // passes on unchanged.
                    return null;
            }
        }

        /// <summary>
        /// Mirrors GetSIDataTypeInfo key for key but routes each unit ID to the builder whose
        /// entries all carry a Label. It is reached for Location.Others and for Location.Default
        /// while the Japan flag is false.
        /// </summary>
        private DatatypeInfo GetDefaultDatatypeInfo(string parameter)
        {
            // Same exact, case-sensitive matching as the SI routing switch.
            switch (parameter)
            {
                // The three temperature IDs share the fully labelled temperature table.
                case "cal_ext_temp_unit": return GetTemperatureUnitCodes();
                // Same temperature table as the calibration ID above.
                case "ext_temperature_unit": return GetTemperatureUnitCodes();
                // Third ID mapped to the labelled temperature table.
                case "temp_range_units_index": return GetTemperatureUnitCodes();
                // Routes to the flow table where every entry has a label.
                case "flow_value_unit": return GetFlowUnitCodes();
                // The four pressure IDs in this switch share the fully labelled pressure table.
                case "static_pressure_unit": return GetPressureUnitCodes();
                // Routes to the density table with both labels filled.
                case "density_unit_code": return GetDensityUnitCodes();
                // Shares the labelled pressure table with the static pressure ID.
                case "diff_pressure_unit": return GetPressureUnitCodes();
                // Also routed to the labelled pressure table.
                case "pressure_units_index": return GetPressureUnitCodes();
                // Matched literally, leading underscores included, exactly as in the SI switch.
                case "__secondary_value_unit": return GetPressureUnitCodes();
                // The same builder the SI switch uses, so this result does not depend on the
                // routing mode.
                case "primary_device_code": return GetPrimaryDeviceCode();
                // Unlisted IDs end here in default routing as well.
                default:
                    // Null for an unknown ID, which matches the SI switch so that both modes fail
                    // the same way.
                    return null;
            }
        }

        /// <summary>
        /// Sets the mode used only by Location.Default lookups. It can be called again at any time:
        /// later Default lookups follow the new value, while tables already returned keep their
        /// content because each lookup builds a new object.
        /// </summary>
        public void Initialize(bool isJapanLocation)
        {
            // A plain overwrite with no validation, so the last call wins.
            isJapan = isJapanLocation;
        }

        /// <summary>
        /// Builds the list of primary device types: 20 entries whose Index runs without gaps from 1
        /// to 20, one descriptor each. It is returned for primary_device_code in both routing
        /// modes. Unlike the unit tables, it uses the two-argument EnumEntry constructor and sets
        /// the datatype through the DatatypeInfo constructor instead of an object initializer.
        /// </summary>
        private DatatypeInfo GetPrimaryDeviceCode()
        {
            // The datatype is fixed at construction; the enumeration body is attached in the steps
            // that follow.
            DatatypeInfo enuminfo = new DatatypeInfo(Datatype.Enumerator);

            // Creating the EnumInfo first gives the next line an object to hang the entry list on.
            enuminfo.Enumerator = new EnumInfo();
            // A new list on every call, so entries appended below never accumulate across lookups.
            enuminfo.Enumerator.EnumEntries = new FdtList<EnumEntry>();

            // Entries are appended in ascending Index order starting at 1, so the zero-based list
            // position p holds Index p + 1; for example, position 4 holds Index 5, the first
            // flange-taps entry.
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(1U, "Fixed Mode"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(2U, "Orifice Corner Taps [ISO5167-1 1991]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(3U, "Orifice Corner Taps [ISO5167-2 2003]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(4U, "Orifice Corner Taps [ASME MFC-3M 1989]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(5U, "Orifice Flange Taps [ISO5167-1 1991]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(6U, "Orifice Flange Taps [ISO5167-2 2003]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(7U, "Orifice Flange Taps [ASME MFC-3M 1989]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(8U, "Orifice Flange Taps [AGA No.3 1992]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(9U, "Orifice D and D/2 Taps [ISO5167-1 1991]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(10U, "Orifice D and D/2 [ISO5167-2 2003]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(11U, "Orifice D and D/2 [ASME MFC-3M 1989]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(12U, "ISA1932 nozzle [ISO5167-1 1991/ ISO5167-3 2003]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(13U, "Long radius nozzle [ISO5167-1 1991/ ISO5167-3 2003]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(14U, "ASME FLOW NOZZLES [ASME MFC-3M 1989]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(15U, "Venturi nozzle [ISO5167-1 1991/ ISO5167-3 2003]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(16U, "Classical Venturi tube 'as cast' convergent section [ISO5167-1 1991/ ISO5167-4 2003]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(17U, "ASME Venturi Tubes With a rough Cast or Fabricated Convergent [ASME MFC-3M 1989]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(18U, "Classical Venturi tube with a machined convergent section [ISO5167-1 1991/ ISO5167-4 2003]"));
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(19U, "ASME Venturi Tubes With a machined convergent section [ASME MFC-3M 1989]"));
            // Last entry: Index 20 is the highest device code in the table, and no entry is
            // appended after it.
            enuminfo.Enumerator.EnumEntries.Add(new EnumEntry(20U, "Classical Venturi tube with a rough-welded sheet-iron convergent section [ISO5167-1 1991/ ISO5167-4 2003]"));

            // Returns the object built in this call; the caller holds the only reference to it.
            return enuminfo;
        }
        /// <summary>
        /// SI flow units use the same Index values, in the same order, as GetFlowUnitCodes. Only
        /// the gram, kilogram per second, minute and hour, cubic metre per second, minute and hour,
        /// litre, normal and standard cubic metre per hour, and normal litre per hour entries keep
        /// a unit label. Day-based metric rates such as kilogram per day have an empty Label, and
        /// the cubic feet per hour and standard cubic feet per minute entries carry the single
        /// letters H and S.
        /// </summary>
        private DatatypeInfo GetSIFlowUnitCodes()
        {
            // List order follows the source and is not strictly ascending by Index: US gallon per
            // day (1365) sits between litre per hour (1353) and megaliter per day (1355), and the
            // last two entries jump to 65520 and 65521, so list position and code order differ.
            return new DatatypeInfo
            {
                Datatype = Datatype.Enumerator,
                Enumerator = new EnumInfo
                {
                     Datatype = Datatype.Enumerator,
                     
                     EnumEntries = new FdtList<EnumEntry>
                     {
                         new EnumEntry { Descriptor = "gram per second", Index = 1318, Label = "g/s" },
                         new EnumEntry { Descriptor = "gram per minute", Index = 1319, Label = "g/min" },
                         new EnumEntry { Descriptor = "gram per hour", Index = 1320, Label = "g/h" },
                         new EnumEntry { Descriptor = "kilogram per second", Index = 1322, Label = "kg/s" },
                         new EnumEntry { Descriptor = "kilogram per minute", Index = 1323, Label = "kg/min" },
                         new EnumEntry { Descriptor = "kilogram per hour", Index = 1324, Label = "kg/h" },
                         new EnumEntry { Descriptor = "kilogram per day", Index = 1325, Label = "" },
                         new EnumEntry { Descriptor = "metric ton per minute", Index = 1327, Label = "" },
                         new EnumEntry { Descriptor = "metric ton per hour", Index = 1328, Label = "" },
                         new EnumEntry { Descriptor = "metric ton per day", Index = 1329, Label = "" },
                         new EnumEntry { Descriptor = "pound per second", Index = 1330, Label = "" },
                         new EnumEntry { Descriptor = "pound per minute", Index = 1331, Label = "" },
                         new EnumEntry { Descriptor = "pound per hour", Index = 1332, Label = "" },
                         new EnumEntry { Descriptor = "pound per day", Index = 1333, Label = "" },
                         new EnumEntry { Descriptor = "short ton per minute", Index = 1335, Label = "" },
                         new EnumEntry { Descriptor = "short ton per hour", Index = 1336, Label = "" },
                         new EnumEntry { Descriptor = "short ton per day", Index = 1337, Label = "" },
                         new EnumEntry { Descriptor = "long ton per hour", Index = 1340, Label = "" },
                         new EnumEntry { Descriptor = "long ton per day", Index = 1341, Label = "" },
                         new EnumEntry { Descriptor = "cubic meter per second", Index = 1347, Label = "m³/s" },
                         new EnumEntry { Descriptor = "cubic meter per minute", Index = 1348, Label = "m³/min" },
                         new EnumEntry { Descriptor = "cubic meter per hour", Index = 1349, Label = "m³/h" },
                         new EnumEntry { Descriptor = "cubic meter per day", Index = 1350, Label = "" },
                         new EnumEntry { Descriptor = "liter per second", Index = 1351, Label = "L/s" },
                         new EnumEntry { Descriptor = "liter per minute", Index = 1352, Label = "L/min" },
                         new EnumEntry { Descriptor = "liter per hour", Index = 1353, Label = "L/h" },
                         new EnumEntry { Descriptor = "US gallon per day", Index = 1365, Label = "" },
                         new EnumEntry { Descriptor = "megaliter per day", Index = 1355, Label = "" },
                         new EnumEntry { Descriptor = "cubic feet per second", Index = 1356, Label = "" },
                         new EnumEntry { Descriptor = "cubic feet per minute", Index = 1357, Label = "" },
                         new EnumEntry { Descriptor = "cubic feet per hour", Index = 1358, Label = "H" },
                         new EnumEntry { Descriptor = "cubic feet per day", Index = 1359, Label = "" },
                         new EnumEntry { Descriptor = "standard cubic feet per minute", Index = 1360, Label = "S" },
                         new EnumEntry { Descriptor = "standard cubic feet per hour", Index = 1361, Label = "" },
                         new EnumEntry { Descriptor = "US gallon per second", Index = 1362, Label = "" },
                         new EnumEntry { Descriptor = "US gallon per minute", Index = 1363, Label = "" },
                         new EnumEntry { Descriptor = "US gallon per hour", Index = 1364, Label = "" },
                         new EnumEntry { Descriptor = "mega US gallon per day", Index = 1366, Label = "" },
                         new EnumEntry { Descriptor = "Imperial gallon per second", Index = 1367, Label = "" },
                         new EnumEntry { Descriptor = "Imperial gallon per minute", Index = 1368, Label = "" },
                         new EnumEntry { Descriptor = "Imperial gallon per hour", Index = 1369, Label = "" },
                         new EnumEntry { Descriptor = "Imperial gallon per day", Index = 1370, Label = "" },
                         new EnumEntry { Descriptor = "barrel per second", Index = 1371, Label = "" },
                         new EnumEntry { Descriptor = "barrel per minute", Index = 1372, Label = "" },
                         new EnumEntry { Descriptor = "barrel per hour", Index = 1373, Label = "" },
                         new EnumEntry { Descriptor = "barrel per day", Index = 1374, Label = "" },
                         new EnumEntry { Descriptor = "Normal cubic meter per hour (0°C, 1atm)", Index = 1524, Label = "Nm³/h" },
                         new EnumEntry { Descriptor = "Normal cubic meter per day (0°C, 1atm)", Index = 1525, Label = "" },
                         new EnumEntry { Descriptor = "Standard cubic meter per hour (20°C, 1atm)", Index = 1529, Label = "Sm³/h" },
                         new EnumEntry { Descriptor = "Standard cubic meter per day (20°C, 1atm)", Index = 1530, Label = "" },
                         new EnumEntry { Descriptor = "Normal liter per hour(0°C, 1atm)", Index = 1534, Label = "NL/h" },
                         new EnumEntry { Descriptor = "thousand standard cubic feet per day", Index = 1598, Label = "" },
                         new EnumEntry { Descriptor = "million standard cubic feet per day", Index = 1599, Label = "" },
                         new EnumEntry { Descriptor = "standard cubic foot per second", Index = 65520, Label = "" },
                         new EnumEntry { Descriptor = "standard cubic foot per day", Index = 65521, Label = "" }

                     }            
                }
            };
        }

        /// <summary>
        /// Fully labelled flow table used by the default routing; every entry has a non-empty
        /// Label. Its Index values match GetSIFlowUnitCodes entry for entry, so a unit chosen in
        /// one mode keeps its code in the other. For example, Index 1363 is labelled GPM here,
        /// while the SI table leaves it empty.
        /// </summary>
        private DatatypeInfo GetFlowUnitCodes()
        {
            // Sets the datatype on both the outer DatatypeInfo and the inner EnumInfo, as the
            // other object-initializer tables do, and keeps the same non-ascending entry order as
            // the SI variant.
            return new DatatypeInfo
            {
                Datatype = Datatype.Enumerator,
                Enumerator = new EnumInfo
                {
                    Datatype = Datatype.Enumerator,

                    EnumEntries = new FdtList<EnumEntry>
                     {
                         new EnumEntry { Descriptor = "gram per second", Index = 1318, Label = "g/s" },
                         new EnumEntry { Descriptor = "gram per minute", Index = 1319, Label = "g/min" },
                         new EnumEntry { Descriptor = "gram per hour", Index = 1320, Label = "g/h" },
                         new EnumEntry { Descriptor = "kilogram per second", Index = 1322, Label = "kg/s" },
                         new EnumEntry { Descriptor = "kilogram per minute", Index = 1323, Label = "kg/min" },
                         new EnumEntry { Descriptor = "kilogram per hour", Index = 1324, Label = "kg/h" },
                         new EnumEntry { Descriptor = "kilogram per day", Index = 1325, Label = "kg/d" },
                         new EnumEntry { Descriptor = "metric ton per minute", Index = 1327, Label = "t/min" },
                         new EnumEntry { Descriptor = "metric ton per hour", Index = 1328, Label = "t/h" },
                         new EnumEntry { Descriptor = "metric ton per day", Index = 1329, Label = "t/d" },
                         new EnumEntry { Descriptor = "pound per second", Index = 1330, Label = "lb/s" },
                         new EnumEntry { Descriptor = "pound per minute", Index = 1331, Label = "lb/min" },
                         new EnumEntry { Descriptor = "pound per hour", Index = 1332, Label = "lb/h" },
                         new EnumEntry { Descriptor = "pound per day", Index = 1333, Label = "lb/d" },
                         new EnumEntry { Descriptor = "short ton per minute", Index = 1335, Label = "STon/min" },
                         new EnumEntry { Descriptor = "short ton per hour", Index = 1336, Label = "STon/h" },
                         new EnumEntry { Descriptor = "short ton per day", Index = 1337, Label = "STon/d" },
                         new EnumEntry { Descriptor = "long ton per hour", Index = 1340, Label = "LTon/h" },
                         new EnumEntry { Descriptor = "long ton per day", Index = 1341, Label = "LTon/d" },
                         new EnumEntry { Descriptor = "cubic meter per second", Index = 1347, Label = "m³/s" },
                         new EnumEntry { Descriptor = "cubic meter per minute", Index = 1348, Label = "m³/min" },
                         new EnumEntry { Descriptor = "cubic meter per hour", Index = 1349, Label = "m³/h" },
                         new EnumEntry { Descriptor = "cubic meter per day", Index = 1350, Label = "m³/d" },
                         new EnumEntry { Descriptor = "liter per second", Index = 1351, Label = "L/s" },
                         new EnumEntry { Descriptor = "liter per minute", Index = 1352, Label = "L/min" },
                         new EnumEntry { Descriptor = "liter per hour", Index = 1353, Label = "L/h" },
                         new EnumEntry { Descriptor = "US gallon per day", Index = 1365, Label = "gal/d" },
                         new EnumEntry { Descriptor = "megaliter per day", Index = 1355, Label = "ML/d" },
                         new EnumEntry { Descriptor = "cubic feet per second", Index = 1356, Label = "CFS" },
                         new EnumEntry { Descriptor = "cubic feet per minute", Index = 1357, Label = "CFM" },
                         new EnumEntry { Descriptor = "cubic feet per hour", Index = 1358, Label = "CFH" },
                         new EnumEntry { Descriptor = "cubic feet per day", Index = 1359, Label = "ft³/d" },
                         new EnumEntry { Descriptor = "standard cubic feet per minute", Index = 1360, Label = "SCFM" },
                         new EnumEntry { Descriptor = "standard cubic feet per hour", Index = 1361, Label = "SCFH" },
                         new EnumEntry { Descriptor = "US gallon per second", Index = 1362, Label = "gal/s" },
                         new EnumEntry { Descriptor = "US gallon per minute", Index = 1363, Label = "GPM" },
                         new EnumEntry { Descriptor = "US gallon per hour", Index = 1364, Label = "gal/h" },
                         new EnumEntry { Descriptor = "mega US gallon per day", Index = 1366, Label = "Mgal/d" },
                         new EnumEntry { Descriptor = "Imperial gallon per second", Index = 1367, Label = "ImpGal/s" },
                         new EnumEntry { Descriptor = "Imperial gallon per minute", Index = 1368, Label = "ImpGal/min" },
                         new EnumEntry { Descriptor = "Imperial gallon per hour", Index = 1369, Label = "ImpGal/h" },
                         new EnumEntry { Descriptor = "Imperial gallon per day", Index = 1370, Label = "ImpGal/d" },
                         new EnumEntry { Descriptor = "barrel per second", Index = 1371, Label = "bbl/s" },
                         new EnumEntry { Descriptor = "barrel per minute", Index = 1372, Label = "bbl/min" },
                         new EnumEntry { Descriptor = "barrel per hour", Index = 1373, Label = "bbl/h" },
                         new EnumEntry { Descriptor = "barrel per day", Index = 1374, Label = "bbl/d" },
                         new EnumEntry { Descriptor = "Normal cubic meter per hour (0°C, 1atm)", Index = 1524, Label = "Nm³/h" },
                         new EnumEntry { Descriptor = "Normal cubic meter per day (0°C, 1atm)", Index = 1525, Label = "Nm³/d" },
                         new EnumEntry { Descriptor = "Standard cubic meter per hour (20°C, 1atm)", Index = 1529, Label = "Sm³/h" },
                         new EnumEntry { Descriptor = "Standard cubic meter per day (20°C, 1atm)", Index = 1530, Label = "Sm³/d" },
                         new EnumEntry { Descriptor = "Normal liter per hour(0°C, 1atm)", Index = 1534, Label = "NL/h" },
                         new EnumEntry { Descriptor = "thousand standard cubic feet per day", Index = 1598, Label = "MSCFD" },
                         new EnumEntry { Descriptor = "million standard cubic feet per day", Index = 1599, Label = "MMSCFD" },
                         new EnumEntry { Descriptor = "standard cubic foot per second", Index = 65520, Label = "SCFS" },
                         new EnumEntry { Descriptor = "standard cubic foot per day", Index = 65521, Label = "SCFD" }
                     }
                }
            };
        }

        /// <summary>
        /// SI temperature table with three codes: Kelvin 1000 and Celsius 1001 keep their labels,
        /// while Fahrenheit 1002 has an empty Label.
        /// </summary>
        private DatatypeInfo GetSITemperatureUnitCodes()
        {
            // The u suffix makes each Index literal an unsigned integer constant, matching the
            // U-suffixed literals used in the other tables.
            return new DatatypeInfo
            {
                Datatype = Datatype.Enumerator,
                Enumerator = new EnumInfo
                {
                    Datatype = Datatype.Enumerator,
                    EnumEntries = new FdtList<EnumEntry>
                    {
                          new EnumEntry { Descriptor = "Kelvin", Index = 1000u, Label = "K" },
                          new EnumEntry { Descriptor = "degree Celsius", Index = 1001u, Label = "degC" },
                          new EnumEntry { Descriptor = "degree Fahrenheit", Index = 1002u, Label = "" }
                    }
                }
            };
        }

        /// <summary>
        /// Default temperature table with the same three codes as the SI variant; all three carry
        /// labels, Fahrenheit included (degF).
        /// </summary>
        private DatatypeInfo GetTemperatureUnitCodes()
        {
            // Built fresh per call like the others; it is shared by the three temperature IDs only
            // in the sense that they call the same builder.
            return new DatatypeInfo
            {
                Datatype = Datatype.Enumerator,
                Enumerator = new EnumInfo
                {
                    Datatype = Datatype.Enumerator,
                    EnumEntries = new FdtList<EnumEntry>
                    {
                          new EnumEntry { Descriptor = "Kelvin", Index = 1000u, Label = "K" },
                          new EnumEntry { Descriptor = "degree Celsius", Index = 1001u, Label = "degC" },
                          new EnumEntry { Descriptor = "degree Fahrenheit", Index = 1002u, Label = "degF" }
                    }
                }
            };
        }


        /// <summary>
        /// SI pressure table with 76 entries in three contiguous runs: 1130–1158 for plain units,
        /// 1541–1584 for absolute and gauge variants, and then 1590, 1591 and 1597 for bar gauge,
        /// millibar gauge and bar absolute. Labels are kept for the pascal family, g/cm² and
        /// kg/cm², the millimetres of water entries and the absolute and gauge millimetres of
        /// mercury. Bar, torr, atmospheres, psi, inches and feet of water, inches of mercury, plain
        /// millimetres of mercury and the three bar entries at the end have empty labels.
        /// </summary>
        private DatatypeInfo GetSIPressureUnitCodes()
        {
            // The two pressure builders are the only ones that set EnumInfo.Type, to
            // EnumType.VariableAllowed; the temperature, flow, density and device-code tables
            // leave Type unset.
            return new DatatypeInfo
            {
                Datatype = Datatype.Enumerator,
                Enumerator = new EnumInfo
                {
                    Datatype = Datatype.Enumerator,
                    Type = EnumType.VariableAllowed,
                    EnumEntries = new FdtList<EnumEntry>
                        {
                                new EnumEntry { Descriptor = "pascal", Index = 1130U, Label = "Pa" },
                                new EnumEntry { Descriptor = "gigapascal", Index = 1131U, Label = "GPa" },
                                new EnumEntry { Descriptor = "megapascal", Index = 1132U, Label = "MPa" },
                                new EnumEntry { Descriptor = "kilopascal", Index = 1133U, Label = "kPa" },
                                new EnumEntry { Descriptor = "millipascal", Index = 1134U, Label = "mPa" },
                                new EnumEntry { Descriptor = "micropascal", Index = 1135U, Label = "µPa" },
                                new EnumEntry { Descriptor = "hectopascal", Index = 1136U, Label = "hPa" },
                                new EnumEntry { Descriptor = "bar", Index = 1137U, Label = "" },
                                new EnumEntry { Descriptor = "millibar", Index = 1138U, Label = "" },
                                new EnumEntry { Descriptor = "torr", Index = 1139U, Label = "" },
                                new EnumEntry { Descriptor = "atmospheres", Index = 1140U, Label = "" },
                                new EnumEntry { Descriptor = "pounds per square inch", Index = 1141U, Label = "" },
                                new EnumEntry { Descriptor = "pounds per square inch absolute", Index = 1142U, Label = "" },
                                new EnumEntry { Descriptor = "pounds per square inch guage", Index = 1143U, Label = "" },
                                new EnumEntry { Descriptor = "gram per square centimeter", Index = 1144U, Label = "g/cm²" },
                                new EnumEntry { Descriptor = "kilogram per square centimeter", Index = 1145U, Label = "kg/cm²" },
                                new EnumEntry { Descriptor = "inches of water", Index = 1146U, Label = "" },
                                new EnumEntry { Descriptor = "inches of water at 4°C", Index = 1147U, Label = "" },
                                new EnumEntry { Descriptor = "inches of water at 68°F", Index = 1148U, Label = "" },
                                new EnumEntry { Descriptor = "millimeters of water", Index = 1149U, Label = "mmH2O" },
                                new EnumEntry { Descriptor = "millimeters of water at 4°C", Index = 1150U, Label = "mmH2O (4°C)" },
                                new EnumEntry { Descriptor = "millimeters of water at 68°F", Index = 1151U, Label = "mmH2O (68°F)" },
                                new EnumEntry { Descriptor = "feet of water", Index = 1152U, Label = "" },
                                new EnumEntry { Descriptor = "feet of water at 4°C", Index = 1153U, Label = "" },
                                new EnumEntry { Descriptor = "feet of water at 68°F", Index = 1154U, Label = "" },
                                new EnumEntry { Descriptor = "inches of mercury", Index = 1155U, Label = "" },
                                new EnumEntry { Descriptor = "inches of mercury at 0°C", Index = 1156U, Label = "" },
                                new EnumEntry { Descriptor = "millimeters of mercury", Index = 1157U, Label = "" },
                                new EnumEntry { Descriptor = "millimeters of mercury at 0°C", Index = 1158U, Label = "" },
                                new EnumEntry { Descriptor = "pascal absolute", Index = 1541U, Label = "Paa" },
                                new EnumEntry { Descriptor = "pascal gauge", Index = 1542U, Label = "Pag" },
                                new EnumEntry { Descriptor = "gigapascal absolute", Index = 1543U, Label = "GPaa" },
                                new EnumEntry { Descriptor = "gigapascal gauge", Index = 1544U, Label = "GPag" },
                                new EnumEntry { Descriptor = "megapascal absolute", Index = 1545U, Label = "MPaa" },
                                new EnumEntry { Descriptor = "megapascal gauge", Index = 1546U, Label = "MPag" },
                                new EnumEntry { Descriptor = "kilopascal absolute", Index = 1547U, Label = "kPaa" },
                                new EnumEntry { Descriptor = "kilopascal gauge", Index = 1548U, Label = "kPag" },
                                new EnumEntry { Descriptor = "millipascal absolute", Index = 1549U, Label = "mPaa" },
                                new EnumEntry { Descriptor = "millipascal gauge", Index = 1550U, Label = "mPag" },
                                new EnumEntry { Descriptor = "micropascal absolute", Index = 1551U, Label = "µPaa" },
                                new EnumEntry { Descriptor = "micropascal gauge", Index = 1552U, Label = "µPag" },
                                new EnumEntry { Descriptor = "hectopascal absolute", Index = 1553U, Label = "hPaa" },
                                new EnumEntry { Descriptor = "hectopascal gauge", Index = 1554U, Label = "hPag" },
                                new EnumEntry { Descriptor = "gram per square centimeter absolute", Index = 1555U, Label = "g/cm²a" },
                                new EnumEntry { Descriptor = "gram per square centimeter gauge", Index = 1556U, Label = "g/cm²g" },
                                new EnumEntry { Descriptor = "kilogram per square centimeter absolute", Index = 1557U, Label = "kg/cm²a" },
                                new EnumEntry { Descriptor = "kilogram per square centimeter gauge", Index = 1558U, Label = "kg/cm²g" },
                                new EnumEntry { Descriptor = "inches of water absolute", Index = 1559U, Label = "" },
                                new EnumEntry { Descriptor = "inches of water gauge", Index = 1560U, Label = "" },
                                new EnumEntry { Descriptor = "inches of water absolute at 4°C", Index = 1561U, Label = "" },
                                new EnumEntry { Descriptor = "inches of water gauge at 4°C", Index = 1562U, Label = "" },
                                new EnumEntry { Descriptor = "inches of water absolute at 68°F", Index = 1563U, Label = "" },
                                new EnumEntry { Descriptor = "inches of water gauge at 68°F", Index = 1564U, Label = "" },
                                new EnumEntry { Descriptor = "millimeters of water absolute", Index = 1565U, Label = "mmH2Oa" },
                                new EnumEntry { Descriptor = "millimeters of water gauge", Index = 1566U, Label = "mmH2Og" },
                                new EnumEntry { Descriptor = "millimeters of water absolute at 4°C", Index = 1567U, Label = "mmH2Oa(4°C)" },
                                new EnumEntry { Descriptor = "millimeters of water gauge at 4°C", Index = 1568U, Label = "mmH2Og(4°C)" },
                                new EnumEntry { Descriptor = "millimeters of water absolute at 68°F", Index = 1569U, Label = "mmH2Oa(68°F)" },
                                new EnumEntry { Descriptor = "millimeters of water gauge at 68°F", Index = 1570U, Label = "mmH2Og(68°F)" },
                                new EnumEntry { Descriptor = "feet of water absolute", Index = 1571U, Label = "" },
                                new EnumEntry { Descriptor = "feet of water gauge", Index = 1572U, Label = "" },
                                new EnumEntry { Descriptor = "feet of water absolute at 4°C", Index = 1573U, Label = "" },
                                new EnumEntry { Descriptor = "feet of water gauge at 4°C", Index = 1574U, Label = "" },
                                new EnumEntry { Descriptor = "feet of water absolute at 68°F", Index = 1575U, Label = "" },
                                new EnumEntry { Descriptor = "feet of water gauge at 68°F", Index = 1576U, Label = "" },
                                new EnumEntry { Descriptor = "inches of mercury absolute", Index = 1577U, Label = "" },
                                new EnumEntry { Descriptor = "inches of mercury gauge", Index = 1578U, Label = "" },
                                new EnumEntry { Descriptor = "inches of mercury absolute at 0°C", Index = 1579U, Label = "" },
                                new EnumEntry { Descriptor = "inches of mercury gauge at 0°C", Index = 1580U, Label = "" },
                                new EnumEntry { Descriptor = "millimeters of mercury absolute", Index = 1581U, Label = "mmHga" },
                                new EnumEntry { Descriptor = "millimeters of mercury gauge", Index = 1582U, Label = "mmHgg" },
                                new EnumEntry { Descriptor = "millimeters of mercury absolute 0°C", Index = 1583U, Label = "mmHga(0°C)" },
                                new EnumEntry { Descriptor = "millimeters of mercury gauge at 0°C", Index = 1584U, Label = "mmHgg(0°C)" },
                                new EnumEntry { Descriptor = "bar guage", Index = 1590U, Label = "" },
                                new EnumEntry { Descriptor = "millibar guage", Index = 1591U, Label = "" },
                                new EnumEntry { Descriptor = "Bar absolute", Index = 1597U, Label = "" },

                        }
                }
            };
        }

        /// <summary>
        /// Default pressure table with the same 76 codes in the same order as the SI variant, every
        /// entry labelled. For example, Index 1148 has the label inH2O (68°F) here, while the SI
        /// table leaves it empty; Index 1149 is mmH2O in both.
        /// </summary>
        private DatatypeInfo GetPressureUnitCodes()
        {
            // Shared by all four pressure IDs in the default routing; each of those lookups gets
            // its own copy.
            return new DatatypeInfo
            {
                Datatype = Datatype.Enumerator,
                Enumerator = new EnumInfo
                {
                    Datatype = Datatype.Enumerator,
                    Type = EnumType.VariableAllowed,
                    EnumEntries = new FdtList<EnumEntry>
                        {
                                new EnumEntry { Descriptor = "pascal", Index = 1130U, Label = "Pa" },
                                new EnumEntry { Descriptor = "gigapascal", Index = 1131U, Label = "GPa" },
                                new EnumEntry { Descriptor = "megapascal", Index = 1132U, Label = "MPa" },
                                new EnumEntry { Descriptor = "kilopascal", Index = 1133U, Label = "kPa" },
                                new EnumEntry { Descriptor = "millipascal", Index = 1134U, Label = "mPa" },
                                new EnumEntry { Descriptor = "micropascal", Index = 1135U, Label = "µPa" },
                                new EnumEntry { Descriptor = "hectopascal", Index = 1136U, Label = "hPa" },
                                new EnumEntry { Descriptor = "bar", Index = 1137U, Label = "bar" },
                                new EnumEntry { Descriptor = "millibar", Index = 1138U, Label = "mbar" },
                                new EnumEntry { Descriptor = "torr", Index = 1139U, Label = "torr" },
                                new EnumEntry { Descriptor = "atmospheres", Index = 1140U, Label = "atm" },
                                new EnumEntry { Descriptor = "pounds per square inch", Index = 1141U, Label = "psi" },
                                new EnumEntry { Descriptor = "pounds per square inch absolute", Index = 1142U, Label = "psia" },
                                new EnumEntry { Descriptor = "pounds per square inch guage", Index = 1143U, Label = "psig" },
                                new EnumEntry { Descriptor = "gram per square centimeter", Index = 1144U, Label = "g/cm²" },
                                new EnumEntry { Descriptor = "kilogram per square centimeter", Index = 1145U, Label = "kg/cm²" },
                                new EnumEntry { Descriptor = "inches of water", Index = 1146U, Label = "inH2O" },
                                new EnumEntry { Descriptor = "inches of water at 4°C", Index = 1147U, Label = "inH2O (4°C)" },
                                new EnumEntry { Descriptor = "inches of water at 68°F", Index = 1148U, Label = "inH2O (68°F)" },
                                new EnumEntry { Descriptor = "millimeters of water", Index = 1149U, Label = "mmH2O" },
                                new EnumEntry { Descriptor = "millimeters of water at 4°C", Index = 1150U, Label = "mmH2O (4°C)" },
                                new EnumEntry { Descriptor = "millimeters of water at 68°F", Index = 1151U, Label = "mmH2O (68°F)" },
                                new EnumEntry { Descriptor = "feet of water", Index = 1152U, Label = "ftH2O" },
                                new EnumEntry { Descriptor = "feet of water at 4°C", Index = 1153U, Label = "ftH2O (4°C)" },
                                new EnumEntry { Descriptor = "feet of water at 68°F", Index = 1154U, Label = "ftH2O (68°F)" },
                                new EnumEntry { Descriptor = "inches of mercury", Index = 1155U, Label = "inHg" },
                                new EnumEntry { Descriptor = "inches of mercury at 0°C", Index = 1156U, Label = "inHg (0°C)" },
                                new EnumEntry { Descriptor = "millimeters of mercury", Index = 1157U, Label = "mmHg" },
                                new EnumEntry { Descriptor = "millimeters of mercury at 0°C", Index = 1158U, Label = "mmHg (0°C)" },
                                new EnumEntry { Descriptor = "pascal absolute", Index = 1541U, Label = "Paa" },
                                new EnumEntry { Descriptor = "pascal gauge", Index = 1542U, Label = "Pag" },
                                new EnumEntry { Descriptor = "gigapascal absolute", Index = 1543U, Label = "GPaa" },
                                new EnumEntry { Descriptor = "gigapascal gauge", Index = 1544U, Label = "GPag" },
                                new EnumEntry { Descriptor = "megapascal absolute", Index = 1545U, Label = "MPaa" },
                                new EnumEntry { Descriptor = "megapascal gauge", Index = 1546U, Label = "MPag" },
                                new EnumEntry { Descriptor = "kilopascal absolute", Index = 1547U, Label = "kPaa" },
                                new EnumEntry { Descriptor = "kilopascal gauge", Index = 1548U, Label = "kPag" },
                                new EnumEntry { Descriptor = "millipascal absolute", Index = 1549U, Label = "mPaa" },
                                new EnumEntry { Descriptor = "millipascal gauge", Index = 1550U, Label = "mPag" },
                                new EnumEntry { Descriptor = "micropascal absolute", Index = 1551U, Label = "µPaa" },
                                new EnumEntry { Descriptor = "micropascal gauge", Index = 1552U, Label = "µPag" },
                                new EnumEntry { Descriptor = "hectopascal absolute", Index = 1553U, Label = "hPaa" },
                                new EnumEntry { Descriptor = "hectopascal gauge", Index = 1554U, Label = "hPag" },
                                new EnumEntry { Descriptor = "gram per square centimeter absolute", Index = 1555U, Label = "g/cm²a" },
                                new EnumEntry { Descriptor = "gram per square centimeter gauge", Index = 1556U, Label = "g/cm²g" },
                                new EnumEntry { Descriptor = "kilogram per square centimeter absolute", Index = 1557U, Label = "kg/cm²a" },
                                new EnumEntry { Descriptor = "kilogram per square centimeter gauge", Index = 1558U, Label = "kg/cm²g" },
                                new EnumEntry { Descriptor = "inches of water absolute", Index = 1559U, Label = "inH2Oa" },
                                new EnumEntry { Descriptor = "inches of water gauge", Index = 1560U, Label = "inH2Og" },
                                new EnumEntry { Descriptor = "inches of water absolute at 4°C", Index = 1561U, Label = "inH2Oa(4°C)" },
                                new EnumEntry { Descriptor = "inches of water gauge at 4°C", Index = 1562U, Label = "inH2Og(4°C)" },
                                new EnumEntry { Descriptor = "inches of water absolute at 68°F", Index = 1563U, Label = "inH2Oa(68°F)" },
                                new EnumEntry { Descriptor = "inches of water gauge at 68°F", Index = 1564U, Label = "inH2Og(68°F)" },
                                new EnumEntry { Descriptor = "millimeters of water absolute", Index = 1565U, Label = "mmH2Oa" },
                                new EnumEntry { Descriptor = "millimeters of water gauge", Index = 1566U, Label = "mmH2Og" },
                                new EnumEntry { Descriptor = "millimeters of water absolute at 4°C", Index = 1567U, Label = "mmH2Oa(4°C)" },
                                new EnumEntry { Descriptor = "millimeters of water gauge at 4°C", Index = 1568U, Label = "mmH2Og(4°C)" },
                                new EnumEntry { Descriptor = "millimeters of water absolute at 68°F", Index = 1569U, Label = "mmH2Oa(68°F)" },
                                new EnumEntry { Descriptor = "millimeters of water gauge at 68°F", Index = 1570U, Label = "mmH2Og(68°F)" },
                                new EnumEntry { Descriptor = "feet of water absolute", Index = 1571U, Label = "ftH2Oa" },
                                new EnumEntry { Descriptor = "feet of water gauge", Index = 1572U, Label = "ftH2Og" },
                                new EnumEntry { Descriptor = "feet of water absolute at 4°C", Index = 1573U, Label = "ftH2Oa(4°C)" },
                                new EnumEntry { Descriptor = "feet of water gauge at 4°C", Index = 1574U, Label = "ftH2Og(4°C)" },
                                new EnumEntry { Descriptor = "feet of water absolute at 68°F", Index = 1575U, Label = "ftH2Oa(68°F)" },
                                new EnumEntry { Descriptor = "feet of water gauge at 68°F", Index = 1576U, Label = "ftH2Og(68°F)" },
                                new EnumEntry { Descriptor = "inches of mercury absolute", Index = 1577U, Label = "inHga" },
                                new EnumEntry { Descriptor = "inches of mercury gauge", Index = 1578U, Label = "inHgg" },
                                new EnumEntry { Descriptor = "inches of mercury absolute at 0°C", Index = 1579U, Label = "inHga(0°C)" },
                                new EnumEntry { Descriptor = "inches of mercury gauge at 0°C", Index = 1580U, Label = "inHgg(0°C)" },
                                new EnumEntry { Descriptor = "millimeters of mercury absolute", Index = 1581U, Label = "mmHga" },
                                new EnumEntry { Descriptor = "millimeters of mercury gauge", Index = 1582U, Label = "mmHgg" },
                                new EnumEntry { Descriptor = "millimeters of mercury absolute 0°C", Index = 1583U, Label = "mmHga(0°C)" },
                                new EnumEntry { Descriptor = "millimeters of mercury gauge at 0°C", Index = 1584U, Label = "mmHgg(0°C)" },
                                new EnumEntry { Descriptor = "bar guage", Index = 1590U, Label = "Barg" },
                                new EnumEntry { Descriptor = "millibar guage", Index = 1591U, Label = "mBarg" },
                                new EnumEntry { Descriptor = "Bar absolute", Index = 1597U, Label = "Bara" },

                        }
                }
            };
        }

        /// <summary>
        /// SI density table with two codes: 1097 keeps the label kg/m³, and 1107 (pounds per cubic
        /// foot) has an empty Label.
        /// </summary>
        private DatatypeInfo GetSIDensityUnitCodes()
        {
            // Unlike the pressure tables, no EnumInfo.Type is set here.
            return new DatatypeInfo
            {
                Datatype = Datatype.Enumerator,
                Enumerator = new EnumInfo
                {
                    Datatype = Datatype.Enumerator,
                    EnumEntries = new FdtList<EnumEntry>
                        {
                            new EnumEntry { Descriptor = "kilograms per cubic meter", Index = 1097U, Label = "kg/m³" },
                            new EnumEntry { Descriptor = "pounds per cubic foot", Index = 1107U, Label = "" },
                        }
                }
            };
        }

        /// <summary>
        /// Default density table with the same two codes, both labelled. The codes are not
        /// contiguous (1097 and 1107), so the entry position does not follow from the Index.
        /// </summary>
        private DatatypeInfo GetDensityUnitCodes()
        {
            // The density ID is the only caller of this builder in the default routing.
            return new DatatypeInfo
            {
                Datatype = Datatype.Enumerator,
                Enumerator = new EnumInfo
                {
                    Datatype = Datatype.Enumerator,
                    EnumEntries = new FdtList<EnumEntry>
                        {
                             new EnumEntry { Descriptor = "kilograms per cubic meter", Index = 1097U, Label = "kg/m³" },
                            new EnumEntry { Descriptor = "pounds per cubic foot", Index = 1107U, Label = "lb/ft³" },
                        }
                }
            };
        }

    }
}
