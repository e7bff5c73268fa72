/*
 * Builds and caches a lookup table of parameter descriptors for an arithmetic function block,
 * keyed by a dotted path string, and hands out a datatype builder set up with a regional flag. The
 * table is built lazily: the first call to GetParameterInfo or Initialize fills it through
 * InitializeParameterInfoMap, and later calls reuse that same dictionary. Each descriptor pairs a
 * Datatype with a byte length and a value kind, which together tell callers how to decode the raw
 * value. Scalar parameters have an empty ElementName, while array members also carry ItemName and
 * an ordinal ElementName. The isJapan flag given at construction reaches only the datatype
 * builder, never the parameter table.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.FlowNavigator.FF.Datatypes;
using Welbetor.IA.FlowNavigator.FF.Interfaces;

namespace Welbetor.IA.FlowNavigator.FF.DYF
{
    /// <summary>
    /// Holds two lazy caches that do not depend on each other, the parameter map and the datatype
    /// builder; the constructor creates neither, so a new instance allocates nothing until a getter
    /// or Initialize runs.
    /// </summary>
    public class ParameterInfoBuilder : IParameterInfoBuilder
    {
        /// <summary>
        /// Null until first built, and never replaced once filled, so every caller gets the same
        /// dictionary; any entry a caller adds or removes through the returned interface stays in
        /// place for later callers.
        /// </summary>
        private Dictionary<string, FFParameterInfo> parameters;
        /// <summary>
        /// Created on the first GetDatatypeInfoBuilder call and reused after that, so it keeps the
        /// isJapan value it received when it was created.
        /// </summary>
        private DatatypeInfoBuilder datatypeInfoBuilder;
        /// <summary>
        /// Set once at construction and read only when the datatype builder is first created.
        /// </summary>
        private bool isJapan;

        /// <summary>
        /// Stores only the flag; building the parameter map and the datatype builder both wait
        /// until first use.
        /// </summary>
        public ParameterInfoBuilder(bool isJapan)
		{
			this.isJapan = isJapan;
		}

        /// <summary>
        /// Builds the map if it is still null, then returns the field itself rather than a copy, so
        /// repeated calls yield the same object and the 43 descriptors are built at most once on
        /// this path.
        /// </summary>
        public IDictionary<string, FFParameterInfo> GetParameterInfo()
        {
            // Initialize uses the same null test, so whichever of the two runs first builds the
            // map and the other finds it already present.
            if (parameters == null)
            {
                InitializeParameterInfoMap();
            }
            return parameters;
        }

        /// <summary>
        /// Same lazy pattern as the parameter map but separate from it: calling this does not build
        /// the parameter table, and building the table does not create this builder.
        /// </summary>
        public IDatatypeInfoBuilder GetDatatypeInfoBuilder()
        {
            if (datatypeInfoBuilder == null)
            {
                // The only place the stored regional flag is used; the parameter descriptors below
                // do not depend on it.
                datatypeInfoBuilder = new DatatypeInfoBuilder(isJapan);
            }
            return datatypeInfoBuilder;
        }

        /// <summary>
        /// Lets a caller build the map ahead of time without receiving it; calling it after
        /// GetParameterInfo, or calling it twice, does nothing more.
        /// </summary>
        public void Initialize()
        {
            if (parameters == null)
            {
                InitializeParameterInfoMap();
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this value is already set before
        /// any map build. It is assigned as the Block of every AR entry below; the fcwdata entry is
        /// the only one built without it.
        /// </summary>
        private Block arBlock = new Block() { Index = 17500, Name = "AR" };

        /// <summary>
        /// Adds each descriptor in a fixed order. Dictionary.Add throws ArgumentException on a
        /// repeated key, so an entry pasted in with an unchanged key makes the whole build fail
        /// instead of overwriting the earlier entry.
        /// </summary>
        private void InitializeParameterInfoMap()
        {
            // The field is assigned before any Add runs, so an exception partway through leaves a
            // non-null partial map; the null checks in GetParameterInfo and Initialize will then
            // not rebuild it.
            parameters = new Dictionary<string, FFParameterInfo>();

            // Scalar entries share one pattern: key and ID are the same block-qualified path,
            // ParameterName is the last path segment, and an empty ElementName marks a value that
            // is not an array member. DataLength matches the datatype size, here 2 bytes for an
            // unsigned 16-bit value.
            parameters.Add("__ARITHMETIC.0.AR_CONFIG_STATUS", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_CONFIG_STATUS",
                ParameterName = "AR_CONFIG_STATUS",
                SymbolName = "ar_config_status",
                ElementName = "",
                DataLength = 2,
                DataValueType = Datatype.Unsigned16,
                Type = ParameterValueType.PrimitiveValue
            });
            
            // Unlike the AR entries, this one sets only ID, datatype and value kind. It assigns no
            // Block, names or DataLength, so those keep whatever FFParameterInfo defaults to, and
            // its key has no block path prefix.
            parameters.Add("fcwdata", new FFParameterInfo
            {
                ID = "fcwdata",
                DataValueType = Datatype.OctetString,
                Type = ParameterValueType.Byte
            });

            // Float parameters use a 4-byte length, the size of a single-precision value; BIAS
            // through GAIN_IN_2 all have this shape and differ only in names.
            parameters.Add("__ARITHMETIC.0.BIAS", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.BIAS",
                ParameterName = "BIAS",
                SymbolName = "__bias",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });

            parameters.Add("__ARITHMETIC.0.GAIN", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.GAIN",
                ParameterName = "GAIN",
                SymbolName = "__gain",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });

            // The _IN_1 and _IN_2 pairs repeat the BIAS and GAIN descriptors for each input and
            // differ only in key, ID, ParameterName and SymbolName, so a new input needs all four
            // set consistently.
            parameters.Add("__ARITHMETIC.0.BIAS_IN_1", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.BIAS_IN_1",
                ParameterName = "BIAS_IN_1",
                SymbolName = "__bias_in_1",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });

            parameters.Add("__ARITHMETIC.0.GAIN_IN_1", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.GAIN_IN_1",
                ParameterName = "GAIN_IN_1",
                SymbolName = "__gain_in_1",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });

            parameters.Add("__ARITHMETIC.0.BIAS_IN_2", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.BIAS_IN_2",
                ParameterName = "BIAS_IN_2",
                SymbolName = "__bias_in_2",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });

            parameters.Add("__ARITHMETIC.0.GAIN_IN_2", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.GAIN_IN_2",
                ParameterName = "GAIN_IN_2",
                SymbolName = "__gain_in_2",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });

            // String entries pair a VisibleString datatype with the packed ASCII value kind;
            // DataLength is the fixed field width in bytes, 16 here and for the date, and 32 for
            // the WHO and VSTRING32 entries.
            parameters.Add("__ARITHMETIC.0.AR_CONFIG_SOFT_REV", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_CONFIG_SOFT_REV",
                ParameterName = "AR_CONFIG_SOFT_REV",
                SymbolName = "ar_config_soft_rev",
                ElementName = "",
                DataLength = 16,
                DataValueType = Datatype.VisibleString,
                Type = ParameterValueType.PackedAsciiString
            });
            
            parameters.Add("__ARITHMETIC.0.AR_CONFIG_DATE", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_CONFIG_DATE",
                ParameterName = "AR_CONFIG_DATE",
                SymbolName = "ar_config_date",
                ElementName = "",
                DataLength = 16,
                DataValueType = Datatype.VisibleString,
                Type = ParameterValueType.PackedAsciiString
            });

            parameters.Add("__ARITHMETIC.0.AR_CONFIG_WHO", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_CONFIG_WHO",
                ParameterName = "AR_CONFIG_WHO",
                SymbolName = "ar_config_who",
                ElementName = "",
                DataLength = 32,
                DataValueType = Datatype.VisibleString,
                Type = ParameterValueType.PackedAsciiString
            });
            
            // Same shape as AR_CONFIG_WHO: a 32-byte visible string decoded as packed ASCII,
            // stored as a scalar with an empty ElementName.
            parameters.Add("__ARITHMETIC.0.AR_CONFIG_VSTRING32", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_CONFIG_VSTRING32",
                ParameterName = "AR_CONFIG_VSTRING32",
                SymbolName = "ar_config_vstring32",
                ElementName = "",
                DataLength = 32,
                DataValueType = Datatype.VisibleString,
                Type = ParameterValueType.PackedAsciiString
            });
            
            // Array members differ from scalars: the key keeps the block path prefix but the ID
            // starts at the parameter name, so a lookup by key needs the prefixed form. ItemName
            // names the containing array and ElementName holds the member's ordinal as text.
            // SymbolName is the same for every member, so only key, ID and ElementName tell
            // members apart.
            parameters.Add("__ARITHMETIC.0.AR_CONFIG_VSTRING16.ELEMENT1", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_CONFIG_VSTRING16.ELEMENT1",
                ParameterName = "AR_CONFIG_VSTRING16",
                SymbolName = "ar_config_vstring16_element",
                ItemName = "ar_config_vstring16",
                ElementName = "1",
                DataLength = 16,
                DataValueType = Datatype.VisibleString,
                Type = ParameterValueType.PackedAsciiString
            });
            
            // Second member of the same two-member string array; each member has its own 16-byte
            // length, so together the pair spans 16 + 16 = 32 bytes.
            parameters.Add("__ARITHMETIC.0.AR_CONFIG_VSTRING16.ELEMENT2", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_CONFIG_VSTRING16.ELEMENT2",
                ParameterName = "AR_CONFIG_VSTRING16",
                SymbolName = "ar_config_vstring16_element",
                ItemName = "ar_config_vstring16",
                ElementName = "2",
                DataLength = 16,
                DataValueType = Datatype.VisibleString,
                Type = ParameterValueType.PackedAsciiString
            });
            
            // Uses the same VisibleString datatype and packed ASCII value kind as the other
            // 32-byte strings, so callers that switch on these fields decode it the same way.
            parameters.Add("__ARITHMETIC.0.AR_CONFIG_OSTRING32", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_CONFIG_OSTRING32",
                ParameterName = "AR_CONFIG_OSTRING32",
                SymbolName = "ar_config_ostring32",
                ElementName = "",
                DataLength = 32,
                DataValueType = Datatype.VisibleString,
                Type = ParameterValueType.PackedAsciiString
            });
            
            // The only entry that sets ParameterElementName, naming a field inside the OUT_RANGE
            // parameter, with ItemName giving the containing item. Its ElementName is a long
            // numeric string rather than empty text or a small ordinal, so code that parses
            // ElementName as an array position must not assume that form here.
            parameters.Add("__ARITHMETIC.0.OUT_RANGE.UNITS_INDEX", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.OUT_RANGE.UNITS_INDEX",
                ParameterName = "OUT_RANGE",
                ParameterElementName = "UNITS_INDEX",
                SymbolName = "__units_index",
                ElementName = "3221291037",
                ItemName = "__out_range",
                DataLength = 2,
                DataValueType = Datatype.Unsigned16,
                Type = ParameterValueType.Enum
            });

            // Read as a signed 16-bit enum, unlike the unit selectors below, which use Unsigned16.
            // Both are 2 bytes, so only the signedness differs when the raw value is decoded.
            parameters.Add("__ARITHMETIC.0.ARITH_TYPE", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.ARITH_TYPE",
                ParameterName = "ARITH_TYPE",
                SymbolName = "__arith_type",
                ElementName = "",
                DataLength = 2,
                DataValueType = Datatype.INT16,
                Type = ParameterValueType.Enum
            });
            
            // Unit selectors are 2-byte unsigned enums; the four unit entries from here to
            // AR_PRESSURE_UNIT share this shape and differ only in names.
            parameters.Add("__ARITHMETIC.0.AR_VOLUME_FLOW_UNIT", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_VOLUME_FLOW_UNIT",
                ParameterName = "AR_VOLUME_FLOW_UNIT",
                SymbolName = "ar_volume_flow_unit",
                ElementName = "",
                DataLength = 2,
                DataValueType = Datatype.Unsigned16,
                Type = ParameterValueType.Enum
            });

            // Temperature unit selector with the same layout as the volume flow unit; the float
            // temperature values further down are separate scalar entries.
            parameters.Add("__ARITHMETIC.0.AR_TEMP_UNIT", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_TEMP_UNIT",
                ParameterName = "AR_TEMP_UNIT",
                SymbolName = "ar_temp_unit",
                ElementName = "",
                DataLength = 2,
                DataValueType = Datatype.Unsigned16,
                Type = ParameterValueType.Enum
            });
            
            parameters.Add("__ARITHMETIC.0.AR_DENSITY_UNIT", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_DENSITY_UNIT",
                ParameterName = "AR_DENSITY_UNIT",
                SymbolName = "ar_density_unit",
                ElementName = "",
                DataLength = 2,
                DataValueType = Datatype.Unsigned16,
                Type = ParameterValueType.Enum
            });
            
            parameters.Add("__ARITHMETIC.0.AR_PRESSURE_UNIT", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_PRESSURE_UNIT",
                ParameterName = "AR_PRESSURE_UNIT",
                SymbolName = "ar_pressure_unit",
                ElementName = "",
                DataLength = 2,
                DataValueType = Datatype.Unsigned16,
                Type = ParameterValueType.Enum
            });
            
            // Base and correction values from here to AR_BASE_DENSITY are plain 4-byte floats in
            // the same scalar form as BIAS.
            parameters.Add("__ARITHMETIC.0.AR_BASE_TEMP", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_BASE_TEMP",
                ParameterName = "AR_BASE_TEMP",
                SymbolName = "ar_base_temp",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_BASE_PRESSURE_ABS", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_BASE_PRESSURE_ABS",
                ParameterName = "AR_BASE_PRESSURE_ABS",
                SymbolName = "ar_base_pressure_abs",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });

            // Same 4-byte float layout as the base values around it; DataValueType and Type are
            // both Float, so no enum or string conversion applies.
            parameters.Add("__ARITHMETIC.0.AR_DEVIATION", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_DEVIATION",
                ParameterName = "AR_DEVIATION",
                SymbolName = "ar_deviation",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FIRST_TEMP_COEF", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_FIRST_TEMP_COEF",
                ParameterName = "AR_FIRST_TEMP_COEF",
                SymbolName = "ar_first_temp_coef",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_SECOND_TEMP_COEF", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_SECOND_TEMP_COEF",
                ParameterName = "AR_SECOND_TEMP_COEF",
                SymbolName = "ar_second_temp_coef",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            // Last scalar entry of the block; every entry after it is an array member keyed with
            // an ELEMENT suffix.
            parameters.Add("__ARITHMETIC.0.AR_BASE_DENSITY", new FFParameterInfo
            {
                Block = arBlock,
                ID = "__ARITHMETIC.0.AR_BASE_DENSITY",
                ParameterName = "AR_BASE_DENSITY",
                SymbolName = "ar_base_density",
                ElementName = "",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            // Sixteen float members of one array share ItemName ar_flow_config and SymbolName
            // ar_config_element; at 4 bytes each the whole array spans 16 × 4 = 64 bytes. As with
            // the string array, the key carries the block prefix and the ID does not.
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT1", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT1",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "1",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            // Only the ELEMENT suffix in key and ID and the ElementName ordinal change from member
            // to member; all other fields are repeated unchanged.
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT2", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT2",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "2",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT3", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT3",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "3",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT4", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT4",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "4",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT5", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT5",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "5",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT6", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT6",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "6",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT7", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT7",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "7",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            // Lists ItemName before SymbolName, unlike most of its neighbours, but it sets the
            // same fields to the same kind of values.
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT8", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT8",
                ParameterName = "AR_FLOW_CONFIG",
                ItemName = "ar_flow_config",
                SymbolName = "ar_config_element",
                ElementName = "8",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT9", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT9",
                ParameterName = "AR_FLOW_CONFIG",
                ItemName = "ar_flow_config",
                SymbolName = "ar_config_element",
                ElementName = "9",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            // From here the ordinal has two digits, so in plain string order "10" comes before
            // "2"; any code that orders members by ElementName has to compare the values as
            // numbers.
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT10", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT10",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "10",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT11", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT11",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "11",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT12", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT12",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "12",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT13", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT13",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "13",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT14", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT14",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "14",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT15", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT15",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "15",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
            
            // ELEMENT16 is the highest ordinal defined, so a lookup for any higher element key of
            // this array finds no entry.
            parameters.Add("__ARITHMETIC.0.AR_FLOW_CONFIG.ELEMENT16", new FFParameterInfo
            {
                Block = arBlock,
                ID = "AR_FLOW_CONFIG.ELEMENT16",
                ParameterName = "AR_FLOW_CONFIG",
                SymbolName = "ar_config_element",
                ItemName = "ar_flow_config",
                ElementName = "16",
                DataLength = 4,
                DataValueType = Datatype.Float,
                Type = ParameterValueType.Float
            });
        }
    }
}
