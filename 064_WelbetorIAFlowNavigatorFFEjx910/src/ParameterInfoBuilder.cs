/*
 * Supplies a lookup table that maps string keys to FFParameterInfo descriptors, built on demand.
 * Each descriptor ties one parameter to a block and gives its parameter, symbol, item and element
 * names, its datatype, its value category and its byte length. The constructor creates two Block
 * objects once, and most entries attach those same instances, so every descriptor that points at
 * ftb or stb shares them. GetParameterInfo fills the table on its first call through
 * InitializeParameterInfoMap and returns that same dictionary afterwards. GetDatatypeInfoBuilder
 * likewise creates and initializes one DatatypeInfoBuilder on first use, passing the constructor's
 * isJapan flag. Each getter builds only its own state, so they can be called in either order.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.FlowNavigator.FF.Datatypes;
using Welbetor.IA.FlowNavigator.FF.Interfaces;
using System.Collections.Generic;

namespace Welbetor.IA.FlowNavigator.FF.Ejx910
{
    /// <summary>
    /// Implements IParameterInfoBuilder with two results that are created only when first
    /// requested: the parameter table and the datatype builder. Neither is built in the
    /// constructor, which sets up only the two blocks and the flag, so constructing an instance
    /// does little work until a getter is called.
    /// </summary>
    public class ParameterInfoBuilder : IParameterInfoBuilder
    {
        /// <summary>
        /// Block descriptor with Index 2300 and Name "FTB". It is created once and referenced by
        /// every entry below that sets Block = ftb. Because those entries hold this same reference,
        /// changing a property of this object after the table is built changes what all of them
        /// report.
        /// </summary>
        private readonly Block ftb;

        /// <summary>
        /// Block descriptor with Index 2000 and Name "STB". It is shared the same way as ftb by
        /// every entry that sets Block = stb, such as the SIMULATE_* values, CAL_EXT_TEMP_UNIT and
        /// the two range unit entries.
        /// </summary>
        private readonly Block stb;

        /// <summary>
        /// Its only use is to be forwarded to DatatypeInfoBuilder.Initialize. The parameter table
        /// built below is identical whichever value the constructor receives.
        /// </summary>
        private bool isJapan;

        /// <summary>
        /// Null until GetDatatypeInfoBuilder is first called. From then on it holds the one builder
        /// that every call returns.
        /// </summary>
        private DatatypeInfoBuilder datatypeInfobuilder;

        /// <summary>
        /// Null until GetParameterInfo first runs InitializeParameterInfoMap. The null check in
        /// GetParameterInfo is the only record of whether the table was built, so clearing or
        /// replacing this field elsewhere would repeat the build or skip it.
        /// </summary>
        private Dictionary<string, FFParameterInfo> parameters;

        /// <summary>
        /// ftb and stb are readonly, so they can only be assigned here. Creating them in the
        /// constructor means both are non-null before InitializeParameterInfoMap attaches them to
        /// entries.
        /// </summary>
        public ParameterInfoBuilder(bool isJapan)
        {
            this.isJapan = isJapan;
            // Only Index and Name are set, and every other Block member keeps its default. The
            // Index values for the two blocks differ: 2300 here and 2000 for stb.
            this.ftb = new Block
                        {
                            Index = 2300, 
                            Name = "FTB", 
                        };

            this.stb = new Block
                        {
                            Index = 2000, 
                            Name = "STB", 
                        };
        }

        /// <summary>
        /// Returns the parameter table and builds it on the first call. Later calls return the same
        /// dictionary object, not a copy, so any entries a caller adds or removes through the
        /// returned IDictionary stay visible to every later caller. For example, the first call
        /// finds parameters null, fills it and returns it; a second call skips the branch and
        /// returns the existing map.
        /// </summary>
        public IDictionary<string, FFParameterInfo> GetParameterInfo()
        {
            // Lazy build: the table is created only when first asked for, not when the builder is
            // constructed.
            if (this.parameters == null)
            {
                this.InitializeParameterInfoMap();
            }

            // This is never null here, because the branch above assigns the field whenever it was
            // null.
            return this.parameters;
        }

        /// <summary>
        /// Returns the datatype builder and creates it on first use. The new builder is stored in
        /// the field before Initialize runs. If Initialize throws, the field already holds that
        /// builder, so later calls return it without calling Initialize again.
        /// </summary>
        public IDatatypeInfoBuilder GetDatatypeInfoBuilder()
        {
            if (this.datatypeInfobuilder == null)
            {
                this.datatypeInfobuilder = new DatatypeInfoBuilder();
                // Initialize runs once per instance, with the flag captured by the constructor.
                this.datatypeInfobuilder.Initialize(this.isJapan);
            }

            return this.datatypeInfobuilder;
        }

        /// <summary>
        /// Fills parameters with every descriptor this builder knows. Dictionary.Add throws
        /// ArgumentException on a repeated key, so each key below must be distinct. The default
        /// string comparer is ordinal and case-sensitive, so "STATIC_PRESSURE_UNIT" and
        /// "FLOW_TRANSDUCER_BLOCK.0.STATIC_PRESSURE_UNIT" are separate entries even though both
        /// describe the same parameter on ftb.
        /// </summary>
        private void InitializeParameterInfoMap()
        {
            // The field is assigned before any Add. If an Add throws partway through, parameters
            // is already non-null, and later GetParameterInfo calls return the partly filled table
            // instead of retrying. The first entry, DDC__FDTUserLevel, has no Block and empty
            // names, and is a two-byte Unsigned16.
            this.parameters = new Dictionary<string, FFParameterInfo>();

            ////DD仕様書に定義されているレポート用コマンドのパラメータ
            this.parameters.Add(
                "DDC__FDTUserLevel",
                new FFParameterInfo
                {
                    ID = "DDC__FDTUserLevel",
                    ParameterName = string.Empty,
                    SymbolName = string.Empty,
                    ElementName = string.Empty,
                    DataValueType = Datatype.Unsigned16,
                    DataLength = 2,
                    Type = ParameterValueType.PrimitiveValue
                });

            // fcwdata is an OctetString with no DataLength set, so its length is whatever
            // FFParameterInfo defaults to. It is not a fixed width like the other entries. Like
            // the entry above, it sets no Block.
            this.parameters.Add(
                "fcwdata",
                new FFParameterInfo
                {
                    ID = "fcwdata",
                    ParameterName = string.Empty,
                    SymbolName = string.Empty,
                    ElementName = string.Empty,
                    DataValueType = Datatype.OctetString,
                    Type = ParameterValueType.PrimitiveValue
                });

            // FLOW_TRANSDUCER_BLOCK.0
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.CONFIG_STATUS",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.CONFIG_STATUS",
                    ParameterName = "CONFIG_STATUS",
                    SymbolName = "config_status",
                    ElementName = string.Empty,
                    DataValueType = Datatype.BitEnumerated,
                    DataLength = 2,
                    Type = ParameterValueType.BitEnum
                });

            // Like CONFIG_STATUS above, this entry leaves ItemName unset, whereas most later
            // entries set it to string.Empty explicitly. Whether unset and empty differ depends on
            // FFParameterInfo's default. It is an Enum whose DataValueType is Unsigned16, stored
            // in 2 bytes.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CALCULATION_MODE",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.FLOW_CALCULATION_MODE",
                    ParameterName = "FLOW_CALCULATION_MODE",
                    SymbolName = "flow_calculation_mode",
                    ElementName = string.Empty,
                    DataValueType = Datatype.Unsigned16,
                    DataLength = 2,
                    Type = ParameterValueType.Enum
                });

            // Same shape as FLOW_CALCULATION_MODE, an Unsigned16 Enum of 2 bytes, except that
            // ItemName is set to empty explicitly.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLUID_TYPE_CODE",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.FLUID_TYPE_CODE",
                    ParameterName = "FLUID_TYPE_CODE",
                    SymbolName = "fluid_type_code",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Unsigned16,
                    DataLength = 2,
                    Type = ParameterValueType.Enum
                });

            // String entries pair DataValueType VisibleString with Type PackedAsciiString, and
            // DataLength gives the byte width. It is 16 for CONFIG_SOFT_REV, CONFIG_DATE and the
            // two CONFIG_VSTRING16 elements, and 32 for CONFIG_WHO, CONFIG_VSTRING32,
            // CONFIG_OSTRING32 and PD_TAG.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.CONFIG_SOFT_REV",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.CONFIG_SOFT_REV",
                    ParameterName = "CONFIG_SOFT_REV",
                    SymbolName = "config_soft_rev",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.VisibleString,
                    Type = ParameterValueType.PackedAsciiString,
                    DataLength = 16
                });

            // Declared exactly like CONFIG_SOFT_REV as a 16-byte VisibleString. Nothing in this
            // table marks its value as a date, so a consumer gets it as text.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.CONFIG_DATE",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.CONFIG_DATE",
                    ParameterName = "CONFIG_DATE",
                    SymbolName = "config_date",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.VisibleString,
                    Type = ParameterValueType.PackedAsciiString,
                    DataLength = 16
                });

            // Twice the width of the two entries above: DataLength 32.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO",
                    ParameterName = "CONFIG_WHO",
                    SymbolName = "config_who",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.VisibleString,
                    Type = ParameterValueType.PackedAsciiString,
                    DataLength = 32
                });

            // Same 32-byte VisibleString and PackedAsciiString shape as CONFIG_WHO.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.CONFIG_VSTRING32",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.CONFIG_VSTRING32",
                    ParameterName = "CONFIG_VSTRING32",
                    SymbolName = "config_vstring32",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.VisibleString,
                    Type = ParameterValueType.PackedAsciiString,
                    DataLength = 32
                });

            // First of two CONFIG_VSTRING16 array elements. For array elements, the dictionary key
            // keeps the "FLOW_TRANSDUCER_BLOCK.0." prefix but ID drops it, giving
            // "CONFIG_VSTRING16.ENTRY1". ItemName names the array, SymbolName names the element
            // symbol, and ElementName holds the index as text, starting at "1". Because key and ID
            // differ, looking up the dictionary by ID will not find this entry.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.CONFIG_VSTRING16.ENTRY1",
                new FFParameterInfo()
                {
                    Block = ftb,
                    ID = "CONFIG_VSTRING16.ENTRY1",
                    ParameterName = "CONFIG_VSTRING16",
                    SymbolName = "config_vstring16_element",
                    ElementName = "1",
                    ItemName = "config_vstring16",
                    DataValueType = Datatype.VisibleString,
                    Type = ParameterValueType.PackedAsciiString,
                    DataLength = 16
                });

            // Element 2 differs from element 1 only in key, ID and ElementName. Both share
            // SymbolName config_vstring16_element, so the symbol alone cannot tell them apart;
            // ElementName is what does.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.CONFIG_VSTRING16.ENTRY2",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "CONFIG_VSTRING16.ENTRY2",
                    ParameterName = "CONFIG_VSTRING16",
                    SymbolName = "config_vstring16_element",
                    ElementName = "2",
                    ItemName = "config_vstring16",
                    DataValueType = Datatype.VisibleString,
                    Type = ParameterValueType.PackedAsciiString,
                    DataLength = 16
                });

            // Uses the same VisibleString and PackedAsciiString pairing and the same 32-byte
            // length as CONFIG_VSTRING32.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.CONFIG_OSTRING32",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.CONFIG_OSTRING32",
                    ParameterName = "CONFIG_OSTRING32",
                    SymbolName = "config_ostring32",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.VisibleString,
                    Type = ParameterValueType.PackedAsciiString,
                    DataLength = 32
                });

            // A unit code: DataValueType Enumerated, Type Enum, 2 bytes. The same parameter is
            // registered again later under the short key "STATIC_PRESSURE_UNIT" with the same
            // block, symbol, type and length, so it can be looked up either way. The two are
            // separate objects, so editing one does not change the other.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.STATIC_PRESSURE_UNIT",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.STATIC_PRESSURE_UNIT",
                    ParameterName = "STATIC_PRESSURE_UNIT",
                    SymbolName = "static_pressure_unit",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // Also registered later under the short key "EXT_TEMPERATURE_UNIT" with the same ftb
            // block, symbol and 2-byte Enumerated type. As with the static pressure unit, the two
            // entries are independent objects.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.EXT_TEMPERATURE_UNIT",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.EXT_TEMPERATURE_UNIT",
                    ParameterName = "EXT_TEMPERATURE_UNIT",
                    SymbolName = "ext_temperature_unit",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // Float entries use DataValueType Float, Type Float and DataLength 4. Every Float
            // entry in this table follows that pattern, so a 4-byte length can be relied on for
            // them.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FIXED_FLOW_VALUE",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.FIXED_FLOW_VALUE",
                    ParameterName = "FIXED_FLOW_VALUE",
                    SymbolName = "fixed_flow_value",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // A plain ftb float with no element or item names. REF_EXT_TEMPERATURE below has the
            // same shape.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.REF_STATIC_PRESSURE",
                new FFParameterInfo
                {
                    Block = ftb,                  
                    ID = "FLOW_TRANSDUCER_BLOCK.0.REF_STATIC_PRESSURE",
                    ParameterName = "REF_STATIC_PRESSURE",
                    SymbolName = "ref_static_pressure",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Same shape as REF_STATIC_PRESSURE: a scalar float with key equal to ID.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.REF_EXT_TEMPERATURE",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.REF_EXT_TEMPERATURE",
                    ParameterName = "REF_EXT_TEMPERATURE",
                    SymbolName = "ref_ext_temperature",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Another scalar ftb float. Its key, ID and lowercase SymbolName all follow the same
            // naming pattern as the entries around it.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.TEMP_K1_FOR_LIQUID",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.TEMP_K1_FOR_LIQUID",
                    ParameterName = "TEMP_K1_FOR_LIQUID",
                    SymbolName = "temp_k1_for_liquid",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Also registered later under the short key "DENSITY_UNIT_CODE" with identical field
            // values. The two dictionary entries are separate FFParameterInfo objects.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.DENSITY_UNIT_CODE",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.DENSITY_UNIT_CODE",
                    ParameterName = "DENSITY_UNIT_CODE",
                    SymbolName = "density_unit_code",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // Unlike the density unit, this 2-byte Enumerated unit code is registered only under
            // its long key.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.LENGTH_UNIT_CODE",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.LENGTH_UNIT_CODE",
                    ParameterName = "LENGTH_UNIT_CODE",
                    SymbolName = "length_unit_code",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // An Enum whose DataValueType is Unsigned16, like FLOW_CALCULATION_MODE and
            // FLUID_TYPE_CODE, rather than Enumerated as the unit codes use. Both kinds are 2
            // bytes, so only consumers that branch on DataValueType see a difference.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.PRIMARY_DEVICE_CODE",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.PRIMARY_DEVICE_CODE",
                    ParameterName = "PRIMARY_DEVICE_CODE",
                    SymbolName = "primary_device_code",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Unsigned16,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // PRIMARY_DEVICE_DIAMETER, PRIMARY_DEVICE_EXPANSION_COEF and
            // PRIMARY_DEVICE_REF_TEMPERATURE form a set of three 4-byte floats on ftb.
            // PIPE_DIAMETER, PIPE_EXPANSION_COEF and PIPE_REF_TEMPERATURE below repeat the same
            // set of fields for the pipe.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.PRIMARY_DEVICE_DIAMETER",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.PRIMARY_DEVICE_DIAMETER",
                    ParameterName = "PRIMARY_DEVICE_DIAMETER",
                    SymbolName = "primary_device_diameter",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Second of the primary-device floats. Only key, ID, ParameterName and SymbolName
            // change from the diameter entry.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.PRIMARY_DEVICE_EXPANSION_COEF",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.PRIMARY_DEVICE_EXPANSION_COEF",
                    ParameterName = "PRIMARY_DEVICE_EXPANSION_COEF",
                    SymbolName = "primary_device_expansion_coef",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Third of the primary-device floats, with the same 4-byte Float layout.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.PRIMARY_DEVICE_REF_TEMPERATURE",
                new FFParameterInfo()
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.PRIMARY_DEVICE_REF_TEMPERATURE",
                    ParameterName = "PRIMARY_DEVICE_REF_TEMPERATURE",
                    SymbolName = "primary_device_ref_temperature",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // First of the three pipe floats that mirror the primary-device set above.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.PIPE_DIAMETER",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.PIPE_DIAMETER",
                    ParameterName = "PIPE_DIAMETER",
                    SymbolName = "pipe_diameter",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Pipe counterpart of PRIMARY_DEVICE_EXPANSION_COEF.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.PIPE_EXPANSION_COEF",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.PIPE_EXPANSION_COEF",
                    ParameterName = "PIPE_EXPANSION_COEF",
                    SymbolName = "pipe_expansion_coef",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Pipe counterpart of PRIMARY_DEVICE_REF_TEMPERATURE, and the last of the six
            // dimension floats.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.PIPE_REF_TEMPERATURE",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_TRANSDUCER_BLOCK.0.PIPE_REF_TEMPERATURE",
                    ParameterName = "PIPE_REF_TEMPERATURE",
                    SymbolName = "pipe_ref_temperature",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // A scalar 4-byte float on ftb. It is the last non-array entry before the FLOW_CONFIG
            // element groups.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.BASE_DENSITY_FOR_VOLUME_FLOW",
                new FFParameterInfo
                {
                    Block = ftb,                   
                    ID = "FLOW_TRANSDUCER_BLOCK.0.BASE_DENSITY_FOR_VOLUME_FLOW",
                    ParameterName = "BASE_DENSITY_FOR_VOLUME_FLOW",
                    SymbolName = "base_density_for_volume_flow",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // First of five FLOW_CONFIG1 elements, ENTRY1 to ENTRY5. Every FLOW_CONFIGn element
            // shares SymbolName config_element, so ItemName (flow_config1 to flow_config4) and
            // ElementName together pick out one element. For example, ENTRY3 of FLOW_CONFIG1 is
            // ItemName flow_config1 with ElementName "3". The key keeps the block prefix while ID
            // drops it.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG1.ENTRY1",
                new FFParameterInfo
                {
                    Block = ftb,                   
                    ID = "FLOW_CONFIG1.ENTRY1",
                    ParameterName = "FLOW_CONFIG1",
                    SymbolName = "config_element",
                    ElementName = "1",
                    ItemName = "flow_config1",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 2 of FLOW_CONFIG1. Only key, ID and ElementName change from one element to
            // the next.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG1.ENTRY2",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG1.ENTRY2",
                    ParameterName = "FLOW_CONFIG1",
                    SymbolName = "config_element",
                    ElementName = "2",
                    ItemName = "flow_config1",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 3 of FLOW_CONFIG1, a 4-byte float like the other elements in the group.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG1.ENTRY3",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG1.ENTRY3",
                    ParameterName = "FLOW_CONFIG1",
                    SymbolName = "config_element",
                    ElementName = "3",
                    ItemName = "flow_config1",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 4 of FLOW_CONFIG1, with the same fields as its neighbours apart from the
            // index.
            this.parameters.Add(
           "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG1.ENTRY4",
           new FFParameterInfo
           {
               Block = ftb,               
               ID = "FLOW_CONFIG1.ENTRY4",
               ParameterName = "FLOW_CONFIG1",
               SymbolName = "config_element",
               ElementName = "4",
               ItemName = "flow_config1",
               DataValueType = Datatype.Float,
               Type = ParameterValueType.Float,
               DataLength = 4
           });

            // Element 5 and last of FLOW_CONFIG1. No ENTRY6 key exists for this array.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG1.ENTRY5",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG1.ENTRY5",
                    ParameterName = "FLOW_CONFIG1",
                    SymbolName = "config_element",
                    ElementName = "5",
                    ItemName = "flow_config1",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // FLOW_CONFIG2 has three elements, ENTRY1 to ENTRY3, all 4-byte floats under ItemName
            // flow_config2 with SymbolName config_element.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG2.ENTRY1",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG2.ENTRY",
                    ParameterName = "FLOW_CONFIG2",
                    SymbolName = "config_element",
                    ElementName = "1",
                    ItemName = "flow_config2",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 2 of FLOW_CONFIG2. ElementName "2" together with ItemName flow_config2
            // identifies it.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG2.ENTRY2",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG2.ENTRY2",
                    ParameterName = "FLOW_CONFIG2",
                    SymbolName = "config_element",
                    ElementName = "2",
                    ItemName = "flow_config2",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 3 and last of FLOW_CONFIG2.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG2.ENTRY3",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG2.ENTRY3",
                    ParameterName = "FLOW_CONFIG2",
                    SymbolName = "config_element",
                    ElementName = "3",
                    ItemName = "flow_config2",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // FLOW_CONFIG3 is the largest group, with sixteen elements from ENTRY1 to ENTRY16.
            // Each is a 4-byte float under ItemName flow_config3, and ElementName runs from "1" to
            // "16".
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY1",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY1",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "1",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 2 of FLOW_CONFIG3. Its key and ID follow the same ENTRYn pattern, with the
            // index matching ElementName.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY2",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY2",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "2",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 3 of FLOW_CONFIG3.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY3",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY3",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "3",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 4 of FLOW_CONFIG3. Only the index text differs from its neighbours.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY4",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY4",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "4",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 5 of FLOW_CONFIG3, the same index at which FLOW_CONFIG1 ends; this array
            // continues further.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY5",
                new FFParameterInfo
                {
                    Block = ftb,                   
                    ID = "FLOW_CONFIG3.ENTRY5",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "5",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 6 of FLOW_CONFIG3.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY6",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY6",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "6",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 7 of FLOW_CONFIG3.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY7",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY7",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "7",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 8 of FLOW_CONFIG3, halfway through the sixteen.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY8",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY8",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "8",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 9 of FLOW_CONFIG3. From here on ElementName is compared as text, so "10" and
            // "1" are distinct strings and do not collide.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY9",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY9",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "9",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 10 of FLOW_CONFIG3. This is the first two-digit index; key, ID and
            // ElementName all use "10".
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY10",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY10",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "10",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 11 of FLOW_CONFIG3.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY11",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY11",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "11",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 12 of FLOW_CONFIG3.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY12",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY12",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "12",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 13 of FLOW_CONFIG3.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY13",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY13",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "13",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 14 of FLOW_CONFIG3.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY14",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY14",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "14",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 15 of FLOW_CONFIG3.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY15",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY15",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "15",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 16 and last of FLOW_CONFIG3. No ENTRY17 key is registered.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG3.ENTRY16",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG3.ENTRY16",
                    ParameterName = "FLOW_CONFIG3",
                    SymbolName = "config_element",
                    ElementName = "16",
                    ItemName = "flow_config3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // FLOW_CONFIG4 has four elements, ENTRY1 to ENTRY4, under ItemName flow_config4. It
            // follows the same element layout as the three groups above.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG4.ENTRY1",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG4.ENTRY1",
                    ParameterName = "FLOW_CONFIG4",
                    SymbolName = "config_element",
                    ElementName = "1",
                    ItemName = "flow_config4",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 2 of FLOW_CONFIG4.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG4.ENTRY2",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG4.ENTRY2",
                    ParameterName = "FLOW_CONFIG4",
                    SymbolName = "config_element",
                    ElementName = "2",
                    ItemName = "flow_config4",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 3 of FLOW_CONFIG4.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG4.ENTRY3",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG4.ENTRY3",
                    ParameterName = "FLOW_CONFIG4",
                    SymbolName = "config_element",
                    ElementName = "3",
                    ItemName = "flow_config4",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Element 4 and last of FLOW_CONFIG4, which closes the FLOW_CONFIG arrays.
            this.parameters.Add(
                "FLOW_TRANSDUCER_BLOCK.0.FLOW_CONFIG4.ENTRY4",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FLOW_CONFIG4.ENTRY4",
                    ParameterName = "FLOW_CONFIG4",
                    SymbolName = "config_element",
                    ElementName = "4",
                    ItemName = "flow_config4",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Record member entry. ParameterName MODE_BLK with ParameterElementName TARGET selects
            // one member of the record, ItemName __mode_blk names the record and SymbolName
            // __target_mode names the member. It is the only key with the "FTB." prefix, and it is
            // a 1-byte Unsigned8 Enum.
            this.parameters.Add(
                "FTB.MODE_BLK.TARGET",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "FTB.MODE_BLK.TARGET",
                    ParameterName = "MODE_BLK",
                    ParameterElementName = "TARGET",
                    SymbolName = "__target_mode",
                    ElementName = string.Empty,
                    ItemName = "__mode_blk",
                    DataValueType = Datatype.Unsigned8,
                    Type = ParameterValueType.Enum,
                    DataLength = 1
                });

            // The only key with the "STB." prefix. The same parameter is registered again under
            // the bare key SIMULATE_MODE further down, with the same block, symbol, 1-byte
            // Unsigned8 type and Enum category, so both spellings resolve. This entry alone also
            // sets ParameterElementName to empty.
            this.parameters.Add(
                "STB.SIMULATE_MODE",
                new FFParameterInfo
                {
                    Block = stb,                    
                    ID = "STB.SIMULATE_MODE",
                    SymbolName = "simulate_mode",
                    ParameterName = "SIMULATE_MODE",
                    ParameterElementName = string.Empty,
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Unsigned8,
                    Type = ParameterValueType.Enum,
                    DataLength = 1
                });

            //// MIB
            this.parameters.Add(
                "PD_TAG",
                new FFParameterInfo
                {
                    Block = new Block
                    {
                        Name = "MIB",
                    },
                    ID = "PD_TAG",
                    ParameterName = "PD_TAG",
                    SymbolName = "PD_TAG",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.VisibleString,
                    Type = ParameterValueType.PackedAsciiString,
                    DataLength = 32
                });

            // PD_TAG, above, gets its own Block created inline with only Name "MIB". It shares no
            // Block instance with other entries, and its Index keeps Block's default. From here
            // on, keys carry no block prefix and each key is the same string as its ID.
            var stbpressureunitId = "STATIC_PRESSURE_UNIT";
            // Attached to ftb, like the long-key FLOW_TRANSDUCER_BLOCK.0.STATIC_PRESSURE_UNIT
            // entry, with identical symbol, type and 2-byte length.
            this.parameters.Add(
                stbpressureunitId,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = stbpressureunitId,
                    ParameterName = "STATIC_PRESSURE_UNIT",
                    SymbolName = "static_pressure_unit",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // This local supplies both the key and the ID, which keeps the two identical.
            var otheExtTemperaturedUnitId = "CAL_EXT_TEMP_UNIT";
            // A 2-byte Enumerated unit on stb. It is registered only under this short key.
            this.parameters.Add(
                otheExtTemperaturedUnitId,
                new FFParameterInfo
                {
                    Block = stb,                    
                    ID = otheExtTemperaturedUnitId,
                    SymbolName = "cal_ext_temp_unit",
                    ParameterName = "CAL_EXT_TEMP_UNIT",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // The same string is used for both the key and the ID.
            var otherValueUnitId = "FLOW_VALUE_UNIT";
            // Flow value unit on ftb, a 2-byte Enumerated code registered only under this short
            // key.
            this.parameters.Add(
              otherValueUnitId,
              new FFParameterInfo
              {
                  Block = ftb,                  
                  ID = otherValueUnitId,
                  SymbolName = "flow_value_unit",
                  ParameterName = "FLOW_VALUE_UNIT",
                  ElementName = string.Empty,
                  ItemName = string.Empty,
                  DataValueType = Datatype.Enumerated,
                  Type = ParameterValueType.Enum,
                  DataLength = 2
              });

            // Same string as the tail of the long key FLOW_TRANSDUCER_BLOCK.0.DENSITY_UNIT_CODE,
            // but the whole key differs, so Add does not throw.
            var otherValueDensityUnitId = "DENSITY_UNIT_CODE";
            // Field values match the long-key density entry exactly, but this is a separate
            // object.
            this.parameters.Add(
                otherValueDensityUnitId,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = otherValueDensityUnitId,
                    SymbolName = "density_unit_code",
                    ParameterName = "DENSITY_UNIT_CODE",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // The key contains a dot, but it is still one flat dictionary key, not a path that is
            // split anywhere in this code.
            var primaryValueRangeUnit = "PRIMARY_VALUE_RANGE.UNITS_INDEX";
            // Record member on stb. ParameterName PRIMARY_VALUE_RANGE with ParameterElementName
            // UNITS_INDEX selects the member, ItemName __primary_value_range names the record and
            // SymbolName pressure_units_index the member. It is a 2-byte Enumerated Enum.
            this.parameters.Add(
                primaryValueRangeUnit,
                new FFParameterInfo
                {
                    Block = stb,
                    ID = primaryValueRangeUnit,
                    ParameterName = "PRIMARY_VALUE_RANGE",
                    ParameterElementName = "UNITS_INDEX",
                    SymbolName = "pressure_units_index",
                    ElementName = string.Empty,
                    ItemName = "__primary_value_range",                    
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // Key and ID for an stb unit parameter. Unlike the two range entries, it addresses a
            // whole parameter, not a record member.
            var secondaryValueRangeUnit = "SECONDARY_VALUE_UNIT";
            // No ParameterElementName is set, and SymbolName __secondary_value_unit carries the
            // leading underscores, while ItemName stays empty.
            this.parameters.Add(
                secondaryValueRangeUnit,
                new FFParameterInfo
                {
                    Block = stb,
                    ID = secondaryValueRangeUnit,
                    SymbolName = "__secondary_value_unit",
                    ParameterName = "SECONDARY_VALUE_UNIT",
                    ElementName = string.Empty,
                    ItemName = string.Empty,                                       
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // Dotted flat key of the same form as PRIMARY_VALUE_RANGE.UNITS_INDEX.
            var extTempRangeUnit = "EXT_TEMP_RANGE.UNITS_INDEX";
            // Same record-member layout as the primary range unit: ParameterElementName
            // UNITS_INDEX on stb. Here ItemName is ext_temp_range without leading underscores, and
            // SymbolName is temp_range_units_index.
            this.parameters.Add(
                extTempRangeUnit,
                new FFParameterInfo
                {
                    Block = stb,                    
                    ID = extTempRangeUnit,
                    ParameterName = "EXT_TEMP_RANGE",
                    ParameterElementName = "UNITS_INDEX",
                    SymbolName = "temp_range_units_index",
                    ElementName = string.Empty,
                    ItemName = "ext_temp_range",
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // Bare-key twin of STB.SIMULATE_MODE with the same block, symbol and 1-byte Unsigned8
            // Enum. It leaves ParameterElementName unset rather than empty.
            this.parameters.Add(
                "SIMULATE_MODE",
                new FFParameterInfo
                {
                    Block = stb,
                    ID = "SIMULATE_MODE",
                    ParameterName = "SIMULATE_MODE",
                    SymbolName = "simulate_mode",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Unsigned8,
                    Type = ParameterValueType.Enum,
                    DataLength = 1
                });

            // Key and ID for the differential pressure unit.
            var decPressDiffUnit = "DIFF_PRESSURE_UNIT";
            // A 2-byte Enumerated unit on ftb, registered only under this short key.
            this.parameters.Add(
                decPressDiffUnit,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = decPressDiffUnit,
                    SymbolName = "diff_pressure_unit",
                    ParameterName = "DIFF_PRESSURE_UNIT",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // Key and ID for a simulated value on stb.
            var simulateDPressParamID = "SIMULATE_DPRESS";
            // The three SIMULATE_* float entries on stb (DPRESS, SPRESS and ETEMP) each address
            // the VALUE member of a record and share SymbolName __float_contained_nd. Only
            // ParameterName and ItemName tell them apart. The measured values on ftb further down
            // follow the same pattern with __float_contained_r.
            this.parameters.Add(
                simulateDPressParamID,
                new FFParameterInfo
                {
                    Block = stb,                    
                    ID = simulateDPressParamID,
                    ParameterName = "SIMULATE_DPRESS",
                    ParameterElementName = "VALUE",
                    SymbolName = "__float_contained_nd",
                    ElementName = string.Empty,
                    ItemName = "simulate_dpress",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Key and ID for the second simulated value.
            var simulateSPressParamID = "SIMULATE_SPRESS";
            // Same layout as SIMULATE_DPRESS. ItemName simulate_spress is what distinguishes it.
            this.parameters.Add(
                simulateSPressParamID,
                new FFParameterInfo
                {
                    Block = stb,                    
                    ID = simulateSPressParamID,
                    ParameterName = "SIMULATE_SPRESS",
                    ParameterElementName = "VALUE",
                    SymbolName = "__float_contained_nd",
                    ElementName = string.Empty,
                    ItemName = "simulate_spress",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The bare key EXT_TEMPERATURE_UNIT differs from the earlier long key, so this second
            // registration does not collide.
            var firtExtTemperatureUnit = "EXT_TEMPERATURE_UNIT";
            // Identical in every field to the long-key EXT_TEMPERATURE_UNIT entry on ftb, but held
            // as a separate object.
            this.parameters.Add(
                firtExtTemperatureUnit,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = firtExtTemperatureUnit,
                    ParameterName = "EXT_TEMPERATURE_UNIT",
                    SymbolName = "ext_temperature_unit",
                    ElementName = string.Empty,
                    ItemName = string.Empty,
                    DataValueType = Datatype.Enumerated,
                    Type = ParameterValueType.Enum,
                    DataLength = 2
                });

            // Key and ID for the third simulated value.
            var internalExtTempParamID = "SIMULATE_ETEMP";
            // Third stb simulated float, with ItemName simulate_etemp and the same VALUE member
            // and __float_contained_nd symbol as the other two.
            this.parameters.Add(
                internalExtTempParamID,
                new FFParameterInfo
                {
                    Block = stb,                   
                    ID = internalExtTempParamID,
                    ParameterName = "SIMULATE_ETEMP",
                    ParameterElementName = "VALUE",
                    SymbolName = "__float_contained_nd",
                    ElementName = string.Empty,
                    ItemName = "simulate_etemp",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Key and ID for the measured differential pressure.
            var differentPressureParamID = "DIFF_PRESSURE";
            // First of four measured floats on ftb that address the VALUE member of a record
            // through SymbolName __float_contained_r. ItemName diff_pressure names the record.
            this.parameters.Add(
                differentPressureParamID,
                new FFParameterInfo
                {
                    Block = ftb,                   
                    ID = differentPressureParamID,
                    ParameterName = "DIFF_PRESSURE",
                    ParameterElementName = "VALUE",
                    SymbolName = "__float_contained_r",
                    ElementName = string.Empty,
                    ItemName = "diff_pressure",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The key is written as a literal instead of through a local, which gives the same
            // result. It is the second measured float and has ItemName static_pressure.
            this.parameters.Add(
                "STATIC_PRESSURE",
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = "STATIC_PRESSURE",
                    ParameterName = "STATIC_PRESSURE",
                    ParameterElementName = "VALUE",
                    SymbolName = "__float_contained_r",
                    ElementName = string.Empty,
                    ItemName = "static_pressure",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Key and ID for the measured external temperature.
            var measuredExtTemperatureID = "EXT_TEMPERATURE";
            // Third measured float. ItemName ext_temperature names the record, and the shared
            // __float_contained_r symbol plus ParameterElementName VALUE select its value member.
            this.parameters.Add(
                measuredExtTemperatureID,
                new FFParameterInfo
                {
                    Block = ftb,
                    ID = measuredExtTemperatureID,
                    SymbolName = "__float_contained_r",
                    ParameterName = "EXT_TEMPERATURE",
                    ParameterElementName = "VALUE",
                    ElementName = string.Empty,
                    ItemName = "ext_temperature",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // Key and ID for the measured flow value.
            var flowvalueParamID = "FLOW_VALUE";
            // Fourth and last measured float on ftb, with ItemName flow_value.
            this.parameters.Add(
                flowvalueParamID,
                new FFParameterInfo
                {
                    Block = ftb,                   
                    ID = flowvalueParamID,
                    ParameterName = "FLOW_VALUE",
                    ParameterElementName = "VALUE",
                    SymbolName = "__float_contained_r",
                    ElementName = string.Empty,
                    ItemName = "flow_value",                   
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // One local holds the key for all eight CORRECTION_VALUE elements and is reassigned
            // before each Add. Each call reads the string at that moment, and strings are
            // immutable, so reassigning the local later does not change keys or IDs already
            // stored. These keys use an underscore and a number, such as CORRECTION_VALUE_1, not
            // the ".ENTRYn" form.
            var correctionValueId = "CORRECTION_VALUE_1";
            // Element 1 of CORRECTION_VALUE. ItemName correction_value names the array, SymbolName
            // correction_value_element names the shared element symbol, and ElementName "1" holds
            // the index.
            this.parameters.Add(
                correctionValueId,
                new FFParameterInfo
                {
                    Block = ftb,                   
                    ID = correctionValueId,
                    ParameterName = "CORRECTION_VALUE",
                    SymbolName = "correction_value_element",
                    ItemName = "correction_value",
                    ElementName = "1",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The reassignment must come before the Add; otherwise this Add would reuse
            // CORRECTION_VALUE_1 and throw on the duplicate key.
            correctionValueId = "CORRECTION_VALUE_2";
            // Element 2 of CORRECTION_VALUE. Only key, ID and ElementName differ from element 1.
            this.parameters.Add(
                correctionValueId,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = correctionValueId,
                    ParameterName = "CORRECTION_VALUE",
                    SymbolName = "correction_value_element",
                    ItemName = "correction_value",
                    ElementName = "2",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The next index in the sequence of eight keys.
            correctionValueId = "CORRECTION_VALUE_3";
            // Element 3 of CORRECTION_VALUE, a 4-byte float.
            this.parameters.Add(
                correctionValueId,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = correctionValueId,
                    ParameterName = "CORRECTION_VALUE",
                    SymbolName = "correction_value_element",
                    ItemName = "correction_value",
                    ElementName = "3",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The next index in the sequence.
            correctionValueId = "CORRECTION_VALUE_4";
            // Element 4 of CORRECTION_VALUE.
            this.parameters.Add(
                correctionValueId,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = correctionValueId,
                    ParameterName = "CORRECTION_VALUE",
                    SymbolName = "correction_value_element",
                    ItemName = "correction_value",
                    ElementName = "4",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The next index in the sequence.
            correctionValueId = "CORRECTION_VALUE_5";
            // Element 5 of CORRECTION_VALUE.
            this.parameters.Add(
                correctionValueId,
                new FFParameterInfo
                {
                    Block = ftb,                   
                    ID = correctionValueId,
                    ParameterName = "CORRECTION_VALUE",
                    SymbolName = "correction_value_element",
                    ItemName = "correction_value",
                    ElementName = "5",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The next index in the sequence.
            correctionValueId = "CORRECTION_VALUE_6";
            // Element 6 of CORRECTION_VALUE.
            this.parameters.Add(
                correctionValueId,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = correctionValueId,
                    ParameterName = "CORRECTION_VALUE",
                    SymbolName = "correction_value_element",
                    ItemName = "correction_value",
                    ElementName = "6",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The next index in the sequence.
            correctionValueId = "CORRECTION_VALUE_7";
            // Element 7 of CORRECTION_VALUE.
            this.parameters.Add(
                correctionValueId,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = correctionValueId,
                    ParameterName = "CORRECTION_VALUE",
                    SymbolName = "correction_value_element",
                    ItemName = "correction_value",
                    ElementName = "7",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });

            // The final key, CORRECTION_VALUE_8.
            correctionValueId = "CORRECTION_VALUE_8";
            // Element 8 and last of CORRECTION_VALUE, and the last entry added. After this Add the
            // table is complete, and GetParameterInfo returns it on this and every later call.
            this.parameters.Add(
                correctionValueId,
                new FFParameterInfo
                {
                    Block = ftb,                    
                    ID = correctionValueId,
                    ParameterName = "CORRECTION_VALUE",
                    SymbolName = "correction_value_element",
                    ItemName = "correction_value",
                    ElementName = "8",
                    DataValueType = Datatype.Float,
                    Type = ParameterValueType.Float,
                    DataLength = 4
                });
        }
    }
}
