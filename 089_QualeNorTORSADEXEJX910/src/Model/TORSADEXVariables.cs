/*
 * Builds, for each instance, a fixed catalogue of 65 parameter definitions on the STB block and a
 * set of sensitivity threshold tables for the diagnostic limits. The constructor fills Variables
 * first. Each entry pairs a typed Variable, whose ParameterInfo names the block, parameter,
 * sub-parameter, value type and byte size, with a display type and a set of access flags. It then
 * turns a float matrix into ThresholdTables, keyed by the SensitivitySymbols names.
 * PossibleWriteFailedVariables is derived lazily from Variables by matching names, so it relies on
 * CreateVariables having run, which the constructor guarantees. Everything is built once and
 * exposed through getters that return the live lists.
 */
using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.TORSADEX.EJX910.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QualeNor.TORSADEX.EJX910.Model
{
    /// <summary>
    /// Nothing here is static, so every new instance builds its own Variable objects, lists and
    /// dictionaries. Two instances never share an entry, and changing a Variable held by one
    /// instance does not affect the other.
    /// </summary>
    public class TORSADEXVariables
    {
        /// <summary>
        /// Cache behind PossibleWriteFailedVariables. It stays null until that getter first runs
        /// with Variables set. After that it holds a fixed selection, even if entries are later
        /// added to or removed from Variables.
        /// </summary>
        private List<Variable> possibleWriteFailedVariables;

        /// <summary>
        /// Filled only by CreateVariables. Entries keep their insertion order, so an entry's index
        /// in this list depends on its position among the variables.Add calls below.
        /// </summary>
        private List<TORSADEXVariable> variables;
        /// <summary>
        /// Returns the live list rather than a copy. A caller that adds or removes entries changes
        /// what this instance holds, including what PossibleWriteFailedVariables finds if it has
        /// not been built yet.
        /// </summary>
        public List<TORSADEXVariable> Variables
        {
            get { return variables; }
        }

        /// <summary>
        /// Each string is compared by exact equality with Variable.Name inside
        /// PossibleWriteFailedVariables. The spelling "unacnowledged" here matches the name
        /// arguments of the three Unacknowledged entries in CreateVariables. Changing either side
        /// alone makes the lookup skip that entry without any error. The order of this list sets
        /// the order of the result list.
        /// </summary>
        private List<string> possibleWriteFailedVariablesNames = new List<string>() {
           "diag_h_alm_unacnowledged",
           "diag_l_alm_unacnowledged",
           "flg_temp_alm_unacnowledged"
        };

        /// <summary>
        /// Runs the two builders in sequence. CreateThresholdTable reads only its own matrix and
        /// SensitivitySymbols, which creates itself on first access, so neither step depends on the
        /// other. Both Variables and ThresholdTables are non-null once the constructor returns.
        /// </summary>
        public TORSADEXVariables()
        {
            // Must run before anything reads Variables or PossibleWriteFailedVariables. Before
            // this call, the backing field is null and the lazy getter would return null.
            CreateVariables();
            // Populates thresholdTables. Until this runs, ThresholdTables returns null.
            CreateThresholdTable();
        }

        /// <summary>
        /// Replaces Variables with a new list of 65 entries in a fixed order. Every entry uses
        /// block tag "STB", bytesReverse false, ParameterAttr.Static and READ | WRITE accessibility
        /// at the ParameterInfo level. The per-entry Access flags are therefore what actually
        /// separates read-only entries from writable ones. Byte sizes follow the value type: 8 for
        /// time values, 4 for singles, 2 for UInt16 and bit strings, 1 for bytes, and 16 for the
        /// visible string.
        /// </summary>
        private void CreateVariables()
        {
            // A fresh list is created here. If this ran again, earlier entries would be dropped,
            // and any Variable objects already cached by PossibleWriteFailedVariables would no
            // longer be members of Variables.
            variables = new List<TORSADEXVariable>();

            // First of the value_* group. It reads the whole VALUE_TIME parameter as an 8-byte
            // time value, with an empty sub-parameter because there is no record field to select.
            // Access is Readable only, while reference_time further down is its writable
            // counterpart.
            variables.Add(new TORSADEXVariable {
                Variable = new VariableTimeValue
                {
                    ParameterInfo = new ParameterInfo(
                        name: "value_time",
                        blockTag: "STB",
                        paramName: "VALUE_TIME",
                        subParam: "",
                        valueType: TValueType.VALTYPE_TIMEVALUE,
                        valueBytesSize: 8,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Reads the VALUE field of the VALUE_BLKF record as a 4-byte single. Its DisplayFormat
            // ":F2" differs from the ":E3" used by the next four value_* floats, so this number is
            // formatted as fixed-point with two decimals rather than in exponent form.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "value_blkf_value",
                        blockTag: "STB",
                        paramName: "VALUE_BLKF",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Same shape as value_blkf_value but reads VALUE_FDP and uses ":E3". Only
            // DisplayFormat, parameter name and Variable name change across the value_fdp,
            // value_fsph, value_fspl and value_dpavg entries.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "value_fdp_value",
                        blockTag: "STB",
                        paramName: "VALUE_FDP",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":E3"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Reads the VALUE field of VALUE_FSPH. It is read-only for the user through Access
            // even though its ParameterInfo allows READ | WRITE.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "value_fsph_value",
                        blockTag: "STB",
                        paramName: "VALUE_FSPH",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":E3"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Reads the VALUE field of VALUE_FSPL, formatted with ":E3" like the other
            // exponent-style value_* readings.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "value_fspl_value",
                        blockTag: "STB",
                        paramName: "VALUE_FSPL",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":E3"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Last of the value_* floats. It reads VALUE_DPAVG.VALUE and has a
            // reference_dpavg_value twin further down that carries the writable flags.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "value_dpavg_value",
                        blockTag: "STB",
                        paramName: "VALUE_DPAVG",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":E3"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Reads the EU_100 field of the PRIMARY_VALUE_RANGE record. The entry right after it
            // reads UNITS_INDEX from the same record, so the two entries address different
            // sub-parameters of one device parameter.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "primary_value_range_eu_100",
                        blockTag: "STB",
                        paramName: "PRIMARY_VALUE_RANGE",
                        subParam: "EU_100",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ""
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // The ParameterInfo sits on the inner VariableUInt16 assigned to ValueVariable, not on
            // the VariableEnum itself. No EnumList is given, and NeedReadEnumItems is set to true
            // instead; comp_flag below supplies its enum items inline and does not set this flag.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum
                {
                    ValueVariable =
                        new VariableUInt16
                        {
                            ParameterInfo =
                                new ParameterInfo(
                                    name: "primary_value_range_units_index",
                                    blockTag: "STB",
                                    paramName: "PRIMARY_VALUE_RANGE",
                                    subParam: "UNITS_INDEX",
                                    valueType: TValueType.VALTYPE_UINT16,
                                    valueBytesSize: 2,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                                {
                                    ParameterAttr = ParameterAttr.Static
                                },
                        },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Writable counterpart of value_time. Access adds Writable and WritableOnStopDiagMode
            // to Readable, the same flag set used by the other reference_* entries and by the Diag
            // Limit entries.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableTimeValue
                {
                    ParameterInfo = new ParameterInfo(
                        name: "reference_time",
                        blockTag: "STB",
                        paramName: "REFERENCE_TIME",
                        subParam: "",
                        valueType: TValueType.VALTYPE_TIMEVALUE,
                        valueBytesSize: 8,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });


            // Reference twin of value_blkf_value. It keeps the ":F2" format but, unlike the value_
            // entry, carries Writable and WritableOnStopDiagMode.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "reference_blkf_value",
                        blockTag: "STB",
                        paramName: "REFERENCE_BLKF",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // Reference twin of value_fdp_value. It targets REFERENCE_FDP.VALUE with the same
            // ":E3" format and adds the two writable flags.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "reference_fdp_value",
                        blockTag: "STB",
                        paramName: "REFERENCE_FDP",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":E3"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // Reference twin of value_fsph_value, reading and writing REFERENCE_FSPH.VALUE as a
            // 4-byte single.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "reference_fsph_value",
                        blockTag: "STB",
                        paramName: "REFERENCE_FSPH",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":E3"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // Reference twin of value_fspl_value. It has the same flags and format as the other
            // reference floats; only the parameter and Variable name differ.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "reference_fspl_value",
                        blockTag: "STB",
                        paramName: "REFERENCE_FSPL",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":E3"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // Last reference float, on REFERENCE_DPAVG.VALUE. With this entry, every value_*
            // reading has a writable reference_* partner.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "reference_dpavg_value",
                        blockTag: "STB",
                        paramName: "REFERENCE_DPAVG",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":E3"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // Start of the ratio group. CRATIO_FDP.VALUE is read as a 4-byte single, shown with
            // ":F2", and is Readable only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "cratio_fdp_value",
                        blockTag: "STB",
                        paramName: "CRATIO_FDP",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Same layout as cratio_fdp_value but targets NRATIO_FDP. It is read-only through
            // Access.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "nratio_fdp_value",
                        blockTag: "STB",
                        paramName: "NRATIO_FDP",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Reads RATIO_FDP.VALUE. The three ratio_* entries share the ":F2" format and
            // Readable-only access.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "ratio_fdp_value",
                        blockTag: "STB",
                        paramName: "RATIO_FDP",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Reads RATIO_FSPH.VALUE, formatted like the other ratio entries.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "ratio_fsph_value",
                        blockTag: "STB",
                        paramName: "RATIO_FSPH",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Reads RATIO_FSPL.VALUE and closes the ratio group.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "ratio_fspl_value",
                        blockTag: "STB",
                        paramName: "RATIO_FSPL",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // First of three units-index enums, here for CAP_TEMP_RANGE. Like the primary range
            // units, a UInt16 ValueVariable is wrapped in a VariableEnum, and NeedReadEnumItems is
            // set to true.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum
                {
                    ValueVariable =
                        new VariableUInt16
                        {
                            ParameterInfo =
                                new ParameterInfo(
                                    name: "cap_temp_range_units_index",
                                    blockTag: "STB",
                                    paramName: "CAP_TEMP_RANGE",
                                    subParam: "UNITS_INDEX",
                                    valueType: TValueType.VALTYPE_UINT16,
                                    valueBytesSize: 2,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                                {
                                    ParameterAttr = ParameterAttr.Static
                                },
                        },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Units index of AMP_TEMP_RANGE. It has the same wrapper and flags as the
            // CAP_TEMP_RANGE entry above.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum
                {
                    ValueVariable =
                        new VariableUInt16
                        {
                            ParameterInfo =
                                new ParameterInfo(
                                    name: "amp_temp_range_units_index",
                                    blockTag: "STB",
                                    paramName: "AMP_TEMP_RANGE",
                                    subParam: "UNITS_INDEX",
                                    valueType: TValueType.VALTYPE_UINT16,
                                    valueBytesSize: 2,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                                {
                                    ParameterAttr = ParameterAttr.Static
                                },
                        },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Units index of FLG_TEMP_RANGE, completing the three temperature-range units entries.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum
                {
                    ValueVariable =
                        new VariableUInt16
                        {
                            ParameterInfo =
                                new ParameterInfo(
                                    name: "flg_temp_range_units_index",
                                    blockTag: "STB",
                                    paramName: "FLG_TEMP_RANGE",
                                    subParam: "UNITS_INDEX",
                                    valueType: TValueType.VALTYPE_UINT16,
                                    valueBytesSize: 2,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                                {
                                    ParameterAttr = ParameterAttr.Static
                                },
                        },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // CAP_TEMP_VAL.VALUE as a single, shown with ":F1", one decimal fewer than the ratios.
            // It is Readable only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "cap_temp_val_value",
                        blockTag: "STB",
                        paramName: "CAP_TEMP_VAL",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F1"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // AMP_TEMP_VAL.VALUE, with the same format and access as cap_temp_val_value.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "amp_temp_val_value",
                        blockTag: "STB",
                        paramName: "AMP_TEMP_VAL",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F1"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // FLG_TEMP_VAL.VALUE. The flange temperature limits and coefficient further down are
            // the writable settings related to this reading.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "flg_temp_val_value",
                        blockTag: "STB",
                        paramName: "FLG_TEMP_VAL",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F1"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // A plain VariableByte whose ParameterInfo carries an inline EnumList mapping Stop to
            // 0, Calculation to 1 and Reference to 2. DisplayType is Enum. Access is Readable |
            // Writable without WritableOnStopDiagMode, unlike most diagnostic settings.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Mode",
                Variable = new VariableByte()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_mode",
                        blockTag: "STB",
                        paramName: "DIAG_MODE",
                        subParam: "",
                        valueType: TValueType.VALTYPE_BYTE,
                        valueBytesSize: 1,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        EnumList = new List<EnumInfo>() { new EnumInfo("Stop", (byte)0),
                            new EnumInfo("Calculation", (byte)1), new EnumInfo("Reference", (byte)2)}
                    }
                },
                DisplayType = TORSADEXDisplayType.Enum,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable,
            });

            // Addresses the same DIAG_MODE parameter and enum list as diag_mode, but under its own
            // name "stop_diag_mode" and with no Label. A write through either entry targets the
            // same device parameter, and the distinct name lets code find this entry apart from
            // diag_mode.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableByte()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "stop_diag_mode",
                        blockTag: "STB",
                        paramName: "DIAG_MODE",
                        subParam: "",
                        valueType: TValueType.VALTYPE_BYTE,
                        valueBytesSize: 1,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        EnumList = new List<EnumInfo>() { new EnumInfo("Stop", (byte)0),
                            new EnumInfo("Calculation", (byte)1), new EnumInfo("Reference", (byte)2)}
                    }
                },
                DisplayType = TORSADEXDisplayType.Enum,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable
            });

            // DIAG_PERIOD is a 2-byte UInt16 with FixedUnit "sec" and ":D" formatting. Besides
            // ParameterInfo, the VariableUInt16 carries a Ranges list.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Period",
                Variable = new VariableUInt16
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_period",
                        blockTag: "STB",
                        paramName: "DIAG_PERIOD",
                        subParam: "",
                        valueType: TValueType.VALTYPE_UINT16,
                        valueBytesSize: 2,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":D",
                        FixedUnit = "sec"
                    },
                    Ranges = new List<ValueRange<ushort>>
                    {
                        new ValueRange<ushort>
                        {
                            // Both ends are closed, so 20 and 65535 are inside. Since 65535 is the
                            // largest ushort, the only values outside this range are 0 through 19;
                            // for example, 19 fails and 20 passes.
                            Min = 20, Max = 65535, Type = IntervalType.LEFT_CLOSED | IntervalType.RIGHT_CLOSED,
                        }
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // VariableEnum over a VariableByte whose EnumList is given inline: "ON" is 0 and "OFF"
            // is 1, so a raw 0 displays as ON. NeedReadEnumItems is not set here, unlike the other
            // VariableEnum entries.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Dpcomp",
                Variable = new VariableEnum()
                {
                    ValueVariable =
                        new VariableByte()
                        {
                            ParameterInfo =
                                new ParameterInfo(
                                    name: "comp_flag",
                                    blockTag: "STB",
                                    paramName: "COMP_FLAG",
                                    subParam: "",
                                    valueType: TValueType.VALTYPE_BYTE,
                                    valueBytesSize: 1,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                                {
                                    ParameterAttr = ParameterAttr.Static,
                                    DisplayFormat = "",
                                    EnumList = new List<EnumInfo>() { new EnumInfo("ON", (byte)0),
                            new EnumInfo("OFF", (byte)1)}
                                },
                        },
                },
                DisplayType = TORSADEXDisplayType.Enum,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_ERR is read as a 2-byte bit string with no label. It is Readable only, even
            // though the entries around it are writable settings.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableBitString
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_err",
                        blockTag: "STB",
                        paramName: "DIAG_ERR",
                        subParam: "",
                        valueType: TValueType.VALTYPE_BITSTRING,
                        valueBytesSize: 2,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // DIAG_PRI is stored as a single byte and shown with ":D". Its Ranges list holds two
            // separate intervals instead of one.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Priority",
                Variable = new VariableByte()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_priority",
                        blockTag: "STB",
                        paramName: "DIAG_PRI",
                        subParam: "",
                        valueType: TValueType.VALTYPE_BYTE,
                        valueBytesSize: 1,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":D",
                    },
                    Ranges = new List<ValueRange<byte>>()
                    {
                        new ValueRange<byte>
                        {
                            // The two closed intervals are [0, 1] and [3, 15]. For example, 1 lies
                            // in the first and 3 in the second, but 2 lies in neither, and neither
                            // does any value from 16 to 255.
                            Min = 0, Max = 1, Type = IntervalType.LEFT_CLOSED | IntervalType.RIGHT_CLOSED,
                        },
                        new ValueRange<byte>
                        {
                            Min = 3, Max = 15, Type = IntervalType.LEFT_CLOSED | IntervalType.RIGHT_CLOSED,
                        }
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // Reads the DISABLED field of the ALARM_SUM record as a 2-byte bit string. Access is
            // Readable | Writable without WritableOnStopDiagMode.
            variables.Add(new TORSADEXVariable
            {
                Label = "alarm summary.disabled",
                Variable = new VariableBitString
                {
                    ParameterInfo = new ParameterInfo(
                        name: "alarm_sum_disabled",
                        blockTag: "STB",
                        paramName: "ALARM_SUM",
                        subParam: "DISABLED",
                        valueType: TValueType.VALTYPE_BITSTRING,
                        valueBytesSize: 2,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = "",
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable
            });

            // DIAG_OPTION as a 2-byte bit string. It carries the full writable flag set, like the
            // other diagnostic configuration entries.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Option",
                Variable = new VariableBitString
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_option",
                        blockTag: "STB",
                        paramName: "DIAG_OPTION",
                        subParam: "",
                        valueType: TValueType.VALTYPE_BITSTRING,
                        valueBytesSize: 2,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // FLG_TEMP_PRI is one byte with the same two-interval Ranges list as Diag Priority.
            variables.Add(new TORSADEXVariable
            {
                Label = "Flg Temp Diag Priority",
                Variable = new VariableByte()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "flg_temp_pri",
                        blockTag: "STB",
                        paramName: "FLG_TEMP_PRI",
                        subParam: "",
                        valueType: TValueType.VALTYPE_BYTE,
                        valueBytesSize: 1,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":D",
                    },
                    Ranges = new List<ValueRange<byte>>()
                    {
                        new ValueRange<byte>
                        {
                            // Same intervals as diag_priority: 0 and 1 are inside, 2 is outside, 3
                            // through 15 are inside, and 16 and above are outside.
                            Min = 0, Max = 1, Type = IntervalType.LEFT_CLOSED | IntervalType.RIGHT_CLOSED,
                        },
                        new ValueRange<byte>
                        {
                            Min = 3, Max = 15, Type = IntervalType.LEFT_CLOSED | IntervalType.RIGHT_CLOSED,
                        }
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_COUNT is a single byte, shown with ":D" and labelled "Diag Suppress Count".
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Suppress Count",
                Variable = new VariableByte()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_count",
                        blockTag: "STB",
                        paramName: "DIAG_COUNT",
                        subParam: "",
                        valueType: TValueType.VALTYPE_BYTE,
                        valueBytesSize: 1,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":D",
                    },
                    Ranges = new List<ValueRange<byte>>
                    {
                        new ValueRange<byte>
                        {
                            // Because a byte cannot exceed 255, this closed interval [1, 255]
                            // leaves 0 as the only value outside it.
                            Min = 1, Max = 255, Type = IntervalType.LEFT_CLOSED | IntervalType.RIGHT_CLOSED,
                        }
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // First of ten DIAG_LIM entries. Each one selects an element of the same DIAG_LIM
            // parameter through a numeric sub-parameter string, "1" through "10". The Variable
            // name "diag_lim_fdpmax" is also one of the SensitivitySymbols keys, so
            // ThresholdTables rows use this same string.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(1:fdpmax)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_fdpmax",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "1",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "2". Its name "diag_lim_fdpmin" is the second SensitivitySymbols
            // entry, so it receives the second column of each threshold row.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(2:fdpmin)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_fdpmin",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "2",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "3", named diag_lim_fsplmax. In SensitivitySymbols this name is
            // eighth, not third, so its threshold comes from the last matrix column.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(3:fsplmax)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_fsplmax",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "3",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "4", named diag_lim_fsplmin. It is the sixth SensitivitySymbols
            // entry, so in the first High row it gets 0.5.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(4:fsplmin)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_fsplmin",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "4",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "5", named diag_lim_fsphmax. It maps to the seventh symbol, which
            // is 5 in the rows of the first table and 10000 in the rows of the other two.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(5:fsphmax)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_fsphmax",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "5",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "6", named diag_lim_fsphmin. It is fourth in SensitivitySymbols, so
            // the first High row gives it 0.5 and the first Median row gives it 0.3.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(6:fsphmin)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_fsphmin",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "6",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "7", named diag_lim_blkfmax. It is third in SensitivitySymbols; for
            // example, the first Low row assigns it 0.8.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(7:blkfmax)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_blkfmax",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "7",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "8", named diag_lim_blkfmin. It is fifth in SensitivitySymbols and
            // takes the negative column: -0.6 or -0.8 in the first table, and -10 in the others.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(8:blkfmin)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_blkfmin",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "8",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "9". Unlike elements 1 through 8, it has a Ranges list, and its
            // name is absent from SensitivitySymbols, so ThresholdTables never contains a value
            // for it.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(9:dpavgmax)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_dpavgmax",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "9",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                    Ranges = new List<ValueRange<float>>
                    {
                        new ValueRange<float>
                        {
                            // Closed on both ends, so -1.0 and 1.0 are inside while, for example,
                            // 1.01 or -1.5 fall outside.
                            Min = -1.0f, Max = 1.0f, Type = IntervalType.LEFT_CLOSED | IntervalType.RIGHT_CLOSED,
                        }
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // DIAG_LIM element "10", the last one. Like element 9, it is limited by Ranges and has
            // no threshold column.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag Limit(10:dpavgmin)",
                Variable = new VariableFloat
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_lim_dpavgmin",
                        blockTag: "STB",
                        paramName: "DIAG_LIM",
                        subParam: "10",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2",
                    },
                    Ranges = new List<ValueRange<float>>
                    {
                        new ValueRange<float>
                        {
                            // The same closed interval [-1.0, 1.0] as dpavgmax, so the two limits
                            // share one allowed span.
                            Min = -1.0f, Max = 1.0f, Type = IntervalType.LEFT_CLOSED | IntervalType.RIGHT_CLOSED,
                        }
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable | TORSADEXAccessType.WritableOnStopDiagMode
            });

            // FLG_TEMP_H_LIM as a single with ":F1", the same precision as the temperature
            // readings. Access is Readable | Writable without WritableOnStopDiagMode.
            variables.Add(new TORSADEXVariable
            {
                Label = "Flg Temp High Limit",
                Variable = new VariableFloat()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "flg_temp_h_lim",
                        blockTag: "STB",
                        paramName: "FLG_TEMP_H_LIM",
                        subParam: "",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F1",
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable
            });

            // Low-side counterpart of the flange temperature high limit, with the same format and
            // access flags.
            variables.Add(new TORSADEXVariable
            {
                Label = "Flg Temp Low Limit",
                Variable = new VariableFloat()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "flg_temp_l_lim",
                        blockTag: "STB",
                        paramName: "FLG_TEMP_L_LIM",
                        subParam: "",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F1",
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable
            });

            // FLG_TEMP_COEFF uses ":F2" rather than the ":F1" of the two limits above it. It is
            // also Readable | Writable only.
            variables.Add(new TORSADEXVariable
            {
                Label = "Flg Temp Coefficient",
                Variable = new VariableFloat()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "flg_temp_coef",
                        blockTag: "STB",
                        paramName: "FLG_TEMP_COEFF",
                        subParam: "",
                        valueType: TValueType.VALTYPE_SINGLE,
                        valueBytesSize: 4,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":F2"
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable
            });

            // Reads the VALUE field of the FLG_TEMP_ALM record as a single byte. It is Readable
            // only and sets no DisplayFormat.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableByte()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "flg_temp_alm_value",
                        blockTag: "STB",
                        paramName: "FLG_TEMP_ALM",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_BYTE,
                        valueBytesSize: 1,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static

                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // DIAG_APPLICABLE as a 2-byte bit string. It is Readable only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableBitString
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_applicable",
                        blockTag: "STB",
                        paramName: "DIAG_APPLICABLE",
                        subParam: "",
                        valueType: TValueType.VALTYPE_BITSTRING,
                        valueBytesSize: 2,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = "",
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // The ParameterInfo name "diag_h_alm_unacnowledged" is one of the strings in
            // possibleWriteFailedVariablesNames, which is how PossibleWriteFailedVariables picks
            // this entry out. DisplayType is Enum, the enum items come through NeedReadEnumItems,
            // and Access is Readable | Writable.
            variables.Add(new TORSADEXVariable
            {
                Label = "Diag High Side Alarm.Unacknowledged",
                Variable = new VariableEnum
                {
                    ValueVariable =
                        new VariableByte
                        {
                            ParameterInfo =
                                new ParameterInfo(
                                    name: "diag_h_alm_unacnowledged",
                                    blockTag: "STB",
                                    paramName: "DIAG_H_ALM",
                                    subParam: "UNACKNOWLEDGED",
                                    valueType: TValueType.VALTYPE_BYTE,
                                    valueBytesSize: 1,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                                {
                                    ParameterAttr = ParameterAttr.Static,
                                    DisplayFormat = "",
                                },
                        },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Enum,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable,

            });

            // ALARM_STATE field of DIAG_H_ALM. The byte is wrapped in a VariableEnum with
            // NeedReadEnumItems set, yet DisplayType is Value rather than Enum, and Access is
            // Readable only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum()
                {
                    ValueVariable = new VariableByte()
                    {
                        ParameterInfo =
                                new ParameterInfo(
                                    name: "diag_h_alm_alarm_state",
                                    blockTag: "STB",
                                    paramName: "DIAG_H_ALM",
                                    subParam: "ALARM_STATE",
                                    valueType: TValueType.VALTYPE_BYTE,
                                    valueBytesSize: 1,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                        {
                            ParameterAttr = ParameterAttr.Static
                        },
                    },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // TIME_STAMP field of DIAG_H_ALM, read as an 8-byte time value. It is read-only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableTimeValue
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_h_alm_time_stamp",
                        blockTag: "STB",
                        paramName: "DIAG_H_ALM",
                        subParam: "TIME_STAMP",
                        valueType: TValueType.VALTYPE_TIMEVALUE,
                        valueBytesSize: 8,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // SUB_CODE field of DIAG_H_ALM. It is 2 bytes wide, so the wrapped variable is a
            // UInt16, while the other alarm fields in this group are bytes.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum()
                {
                    ValueVariable = new VariableUInt16()
                    {
                        ParameterInfo =
                                new ParameterInfo(
                                    name: "diag_h_alm_subcode",
                                    blockTag: "STB",
                                    paramName: "DIAG_H_ALM",
                                    subParam: "SUB_CODE",
                                    valueType: TValueType.VALTYPE_UINT16,
                                    valueBytesSize: 2,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                        {
                            ParameterAttr = ParameterAttr.Static
                        },
                    },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Access includes Writable here even though ParameterInfo uses
            // ParameterAccessibility.READ | ParameterAccessibility.WRITE. The low-side counterparts below are Readable only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableByte()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_h_alm_value",
                        blockTag: "STB",
                        paramName: "DIAG_H_ALM",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_BYTE,
                        valueBytesSize: 1,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable
            });

            // Low-side twin of the high alarm Unacknowledged entry, on DIAG_L_ALM. Its name is
            // also listed in possibleWriteFailedVariablesNames, and it shares the Enum display and
            // Readable | Writable access.
            variables.Add(new TORSADEXVariable {
                Label = "Diag Low Side Alarm.Unacknowledged",
                Variable = new VariableEnum
                {
                    ValueVariable =
                        new VariableByte
                        {
                            ParameterInfo =
                                new ParameterInfo(
                                    name: "diag_l_alm_unacnowledged",
                                    blockTag: "STB",
                                    paramName: "DIAG_L_ALM",
                                    subParam: "UNACKNOWLEDGED",
                                    valueType: TValueType.VALTYPE_BYTE,
                                    valueBytesSize: 1,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                                {
                                    ParameterAttr = ParameterAttr.Static,
                                },
                        },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Enum,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable,

            });

            // ALARM_STATE field of DIAG_L_ALM, set up the same way as the high-side alarm state.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum()
                {
                    ValueVariable = new VariableByte()
                    {
                        ParameterInfo =
                                new ParameterInfo(
                                    name: "diag_l_alm_alarm_state",
                                    blockTag: "STB",
                                    paramName: "DIAG_L_ALM",
                                    subParam: "ALARM_STATE",
                                    valueType: TValueType.VALTYPE_BYTE,
                                    valueBytesSize: 1,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                        {
                            ParameterAttr = ParameterAttr.Static,
                        },
                    },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // TIME_STAMP field of DIAG_L_ALM as an 8-byte time value. It is read-only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableTimeValue
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_l_alm_time_stamp",
                        blockTag: "STB",
                        paramName: "DIAG_L_ALM",
                        subParam: "TIME_STAMP",
                        valueType: TValueType.VALTYPE_TIMEVALUE,
                        valueBytesSize: 8,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // SUB_CODE field of DIAG_L_ALM, again a UInt16 wrapped in a VariableEnum.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum()
                {
                    ValueVariable = new VariableUInt16()
                    {
                        ParameterInfo =
                                new ParameterInfo(
                                    name: "diag_l_alm_subcode",
                                    blockTag: "STB",
                                    paramName: "DIAG_L_ALM",
                                    subParam: "SUB_CODE",
                                    valueType: TValueType.VALTYPE_UINT16,
                                    valueBytesSize: 2,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                        {
                            ParameterAttr = ParameterAttr.Static
                        },
                    },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // VALUE field of DIAG_L_ALM. Unlike diag_h_alm_value, Access here is Readable only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableByte()
                {
                    ParameterInfo = new ParameterInfo(
                        name: "diag_l_alm_value",
                        blockTag: "STB",
                        paramName: "DIAG_L_ALM",
                        subParam: "VALUE",
                        valueType: TValueType.VALTYPE_BYTE,
                        valueBytesSize: 1,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // UNACKNOWLEDGED field of FLG_TEMP_ALM. Its name "flg_temp_alm_unacnowledged" is the
            // third string in possibleWriteFailedVariablesNames. The Label spelling does not take
            // part in that lookup.
            variables.Add(new TORSADEXVariable
            {
                Label = "Flg Temp Alarm.Unacknowledeged",
                Variable = new VariableEnum
                {
                    ValueVariable =
                        new VariableByte
                        {
                            ParameterInfo =
                                new ParameterInfo(
                                    name: "flg_temp_alm_unacnowledged",
                                    blockTag: "STB",
                                    paramName: "FLG_TEMP_ALM",
                                    subParam: "UNACKNOWLEDGED",
                                    valueType: TValueType.VALTYPE_BYTE,
                                    valueBytesSize: 1,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                                {
                                    ParameterAttr = ParameterAttr.Static,
                                },
                        },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Enum,
                Access = TORSADEXAccessType.Readable | TORSADEXAccessType.Writable,
            });

            // ALARM_STATE field of FLG_TEMP_ALM. Like the other alarm states, it is shown as a
            // Value despite its VariableEnum wrapper.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum()
                {
                    ValueVariable = new VariableByte()
                    {
                        ParameterInfo =
                                new ParameterInfo(
                                    name: "flg_temp_alm_alarm_state",
                                    blockTag: "STB",
                                    paramName: "FLG_TEMP_ALM",
                                    subParam: "ALARM_STATE",
                                    valueType: TValueType.VALTYPE_BYTE,
                                    valueBytesSize: 1,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                        {
                            ParameterAttr = ParameterAttr.Static
                        },
                    },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // TIME_STAMP field of FLG_TEMP_ALM. It is read-only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableTimeValue
                {
                    ParameterInfo = new ParameterInfo(
                        name: "flg_temp_alm_time_stamp",
                        blockTag: "STB",
                        paramName: "FLG_TEMP_ALM",
                        subParam: "TIME_STAMP",
                        valueType: TValueType.VALTYPE_TIMEVALUE,
                        valueBytesSize: 8,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static
                    }
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });
            // SUB_CODE field of FLG_TEMP_ALM as a UInt16 enum. It is the last alarm-record entry.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableEnum()
                {
                    ValueVariable = new VariableUInt16()
                    {
                        ParameterInfo =
                                new ParameterInfo(
                                    name: "flg_temp_alm_subcode",
                                    blockTag: "STB",
                                    paramName: "FLG_TEMP_ALM",
                                    subParam: "SUB_CODE",
                                    valueType: TValueType.VALTYPE_UINT16,
                                    valueBytesSize: 2,
                                    bytesReverse: false,
                                    access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                        {
                            ParameterAttr = ParameterAttr.Static
                        },
                    },
                    NeedReadEnumItems = true
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });

            // Final entry: MODEL read as a 16-byte VALTYPE_STRING into a VariableVisibleString,
            // with DisplayFormat ":s". Access is Readable only.
            variables.Add(new TORSADEXVariable
            {
                Variable = new VariableVisibleString
                {
                    ParameterInfo = new ParameterInfo(
                        name: "device_model",
                        blockTag: "STB",
                        paramName: "MODEL",
                        subParam: "",
                        valueType: TValueType.VALTYPE_STRING,
                        valueBytesSize: 16,
                        bytesReverse: false,
                        access: ParameterAccessibility.READ | ParameterAccessibility.WRITE)
                    {
                        ParameterAttr = ParameterAttr.Static,
                        DisplayFormat = ":s"
                    },
                },
                DisplayType = TORSADEXDisplayType.Value,
                Access = TORSADEXAccessType.Readable
            });
        }
        /// <summary>
        /// Turns the flat 9×8 matrix into three tables. Table k takes matrix rows 3k, 3k+1 and 3k+2
        /// as its High, Median and Low rows. Within a row, column j is stored under
        /// SensitivitySymbols[j]. The result is that ThresholdTables[k][sensitivity][symbol]
        /// returns one float.
        /// </summary>
        private void CreateThresholdTable()
        {
            // Position in this array decides which sensitivity key a row gets. Inside every group
            // of three matrix rows, the order must therefore be High, then Median, then Low.
            SensitivityTypes[] sensitivityTypes = { SensitivityTypes.High, SensitivityTypes.Median, SensitivityTypes.Low };


            // Nine rows by eight columns. Row 0 is table 0's High row, so with the
            // SensitivitySymbols order it gives fdpmax 1.5, fdpmin 0.4, blkfmax 0.6, fsphmin 0.5,
            // blkfmin -0.6, fsplmin 0.5, fsphmax 5 and fsplmax 5. Row 8 is table 2's Low row:
            // fdpmax 3, fdpmin 0.2, blkfmax 10, and so on.
            var thresholdConfigurations = new float[,] {
                {1.5f, 0.4f, 0.6f, 0.5f, -0.6f, 0.5f, 5f, 5f},
                {3f, 0.3f, 0.6f, 0.3f, -0.6f, 0.3f, 5f, 5f},
                {3f, 0.2f, 0.8f, 0.3f, -0.8f, 0.3f, 5f, 5f},
                {10000f, 0.4f, 10f, 0f, -10f, 0f, 10000f, 10000f},
                {10000f, 0.3f, 10f, 0f, -10f, 0f, 10000f, 10000f},
                {10000f, 0.2f, 10f, 0f, -10f, 0f, 10000f, 10000f},
                {1.5f, 0.4f, 10f, 0f, -10f, 0f, 10000f, 10000f},
                {3f, 0.3f, 10f, 0f, -10f, 0f, 10000f, 10000f},
                {3f, 0.2f, 10f, 0f, -10f, 0f, 10000f, 10000f}
            };

            // Assigns the backing field declared further down. The list starts empty and receives
            // one dictionary per table in the loop below.
            thresholdTables = new List<Dictionary<SensitivityTypes, Dictionary<string, float>>>();

            // Integer division of the row count by three, so 9 rows give 3 tables. If a row count
            // were not a multiple of three, the leftover rows would be skipped rather than raise
            // an error.
            int tablesCount = thresholdConfigurations.GetLength(0) / 3;
            // k selects the table. Its rows begin at matrix row k * 3, so k = 1 covers rows 3, 4
            // and 5.
            for (int k = 0; k < tablesCount; k++)
            {
                // A new dictionary per table, so the three tables share no row objects.
                var table = new Dictionary<SensitivityTypes, Dictionary<string, float>>();
                // i runs over the three sensitivity levels and also offsets the matrix row. For
                // example, k = 2 and i = 1 read row 7, which becomes table 2's Median row.
                for (int i = 0; i < 3; i++)
                {
                    // One dictionary per sensitivity row, mapping each limit name to its
                    // threshold.
                    var row = new Dictionary<string, float>();
                    // The loop bound comes from the matrix width, currently 8, and
                    // SensitivitySymbols has exactly 8 names. A wider matrix would index past the
                    // name list and throw, and a repeated name would make Dictionary.Add throw on
                    // the duplicate key.
                    for (int j = 0; j < thresholdConfigurations.GetLength(1); j++)
                        row.Add(SensitivitySymbols[j], thresholdConfigurations[k * 3 + i, j]);

                    // Dictionary.Add would throw if a sensitivity type were repeated. The three
                    // values in sensitivityTypes are distinct, so each table gets exactly one row
                    // per level.
                    table.Add(sensitivityTypes[i], row);
                }
                // Tables are appended in k order, so ThresholdTables[0] comes from rows 0 to 2,
                // [1] from rows 3 to 5, and [2] from rows 6 to 8.
                thresholdTables.Add(table);
            }
        }

        /// <summary>
        /// Selects the Variable objects named in possibleWriteFailedVariablesNames. The result
        /// holds the underlying Variable, not the TORSADEXVariable wrapper.
        /// </summary>
        public List<Variable> PossibleWriteFailedVariables
        {
            // Builds the list on first use and returns the same list instance on every later call.
            get
            {
                // Both conditions are required. The cache is built once, and only when Variables
                // exists; if variables were null, the getter would return null. After
                // construction, variables is always set.
                if (possibleWriteFailedVariables == null && variables != null)
                {
                    // From here on the cache is non-null, so later calls skip the lookup even if
                    // some names found no match.
                    possibleWriteFailedVariables = new List<Variable>();
                    // Walks the names in their declared order, so with all three present the
                    // result order is high alarm, low alarm, then flange alarm.
                    foreach (var name in possibleWriteFailedVariablesNames)
                    {
                        // List.Find returns the first entry whose Variable has this Name. The
                        // null-conditional operator lets an entry without a Variable compare as
                        // null instead of throwing. If two entries shared a name, only the earlier
                        // one would be picked.
                        TORSADEXVariable var = variables.Find(e => e.Variable?.Name == name);
                        // A name with no matching entry is skipped, so the result can hold fewer
                        // Variables than the name list has strings.
                        if (var != null)
                        {
                            // Adds the Variable object itself, so the cached list and Variables
                            // refer to the same objects.
                            possibleWriteFailedVariables.Add(var.Variable);
                        }
                    }
                }
                // Returns the cached list itself. A caller that edits it changes what every later
                // call returns.
                return possibleWriteFailedVariables;
            }
        }

        /// <summary>
        /// Set only by CreateThresholdTable. Each list element is one table indexed first by
        /// sensitivity level and then by limit name.
        /// </summary>
        private List<Dictionary<SensitivityTypes, Dictionary<string, float>>> thresholdTables;
        /// <summary>
        /// Returns the live list of three tables, not a copy.
        /// </summary>
        public List<Dictionary<SensitivityTypes, Dictionary<string, float>>> ThresholdTables {
            get { return thresholdTables; }
        }

        /// <summary>
        /// Backing field for SensitivitySymbols. It stays null until the getter first runs, which
        /// happens during CreateThresholdTable in the constructor.
        /// </summary>
        private List<string> sensitivitySymbols;
        /// <summary>
        /// Names of the threshold columns, in the order used by the matrix in CreateThresholdTable.
        /// </summary>
        public List<string> SensitivitySymbols {
            get
            {
                // Lazily creates the list once. Later calls return the same instance.
                if (sensitivitySymbols == null)
                {
                    // The order follows the matrix columns, not the DIAG_LIM sub-parameter
                    // numbers. The third name, blkfmax, is element "7", and the fourth, fsphmin,
                    // is element "6". The dpavgmax and dpavgmin names are absent, so the tables
                    // cover eight of the ten limits.
                    sensitivitySymbols = new List<string>() {
                        "diag_lim_fdpmax",
                        "diag_lim_fdpmin",
                        "diag_lim_blkfmax",
                        "diag_lim_fsphmin",
                        "diag_lim_blkfmin",
                        "diag_lim_fsplmin",
                        "diag_lim_fsphmax",
                        "diag_lim_fsplmax"
                    };
                }

                // Returns the shared list. Editing it changes which names later lookups find, but
                // it does not rename keys already stored in ThresholdTables.
                return sensitivitySymbols;
            }
        }
    }
}
