using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// This datatype defines the information for natural Gas setup in GetNaturalGasSetupInformation 
    /// and SetNaturalGasSetupInformation.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NaturalGasSetupAgaInformation
    {
        /// <summary>
        /// Gets or sets User input of meth, hep, hex compounds mole fractions. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> Y21 { get; set; }

        /// <summary>
        /// Gets or sets molar composition of methane.
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlMethaneMole { get; set; }

        /// <summary>
        /// Gets or sets molar composition of nitrogen. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlN2Mole { get; set; }

        /// <summary>
        /// Gets or sets molar composition of carbon dioxide. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlCO2Mole { get; set; }

        /// <summary>
        /// Gets or sets molar composition of ethane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlEthaneMole { get; set; }

        /// <summary>
        /// Gets or sets molar composition of propane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlPropaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of water. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlWaterMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of hydrogen sulfide. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlH2SMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of hydrogen. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlH2Mole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of carbon monoxide. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlCOMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of oxygen. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlO2Mole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of i-butane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlIsobutaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of n-butane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlButaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of i-pentane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlIsoPentaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of n-pentane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlPentaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of hexane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlHexaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of heptane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlHeptaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of octane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlOctaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of nonane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlNonaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of decane. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlDecaneMole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of helium. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlHe4Mole { get; set; }
        
        /// <summary>
        /// Gets or sets molar composition of argon. 
        /// When y contains all 14 species their sum must be equal to 1.00000 within an 
        /// accuracy of 1E-8. If the accuracy is not achieved, the function normalizes y. 
        /// If any of the mole fractions are less than zero the function  fails. 
        /// At least one mole fraction must be positive. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlArMole { get; set; }
        
        /// <summary>
        /// Gets or sets total mole fraction.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_DtlTotalMole { get; set; }
        
        /// <summary>
        /// Gets or sets NewAgaSetup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool NewAgaSetup { get; set; }

        /// <summary>
        /// Gets or sets the used physical property name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_PhysicalPropertyName { get; set; }

        /// <summary>
        /// Gets or sets the AGA-8 DETAIL method name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_Aga8DetailMethodName { get; set; }
    }

    /// <summary>
    /// This datatype defines the information for natural Gas setup in  SetNaturalGasSetupInformation.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NaturalGasSetupInformation
    {
        /// <summary>
        /// Gets or sets relative density.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RgRelDens { get; set; }

        /// <summary>
        /// Gets or sets the molar composition of CO2.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_CO2Mole { get; set; }

        /// <summary>
        /// Gets or sets Gross Calorific Value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_VgHv { get; set; }

        /// <summary>
        /// Gets or sets the unit of Gross Calorific Value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_VgHvUnit { get; set; }

        /// <summary>
        /// Gets or sets the molar composition of H2.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_H2Mole { get; set; }

        /// <summary>
        /// Gets or sets the molar composition of CO.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_COMole { get; set; }

        /// <summary>
        /// Gets or sets Gross Calorific Value in standard condition.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_VgHvStandard { get; set; }

        /// <summary>
        /// Gets or sets the molar composition of N2.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_N2Mole { get; set; }

        /// <summary>
        /// Gets or sets the used physical property name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_PhysicalPropertyName { get; set; }
    }

    /// <summary>
    /// This datatype defines the information for operating range name, basic data, unit data and 
    /// other data in GetOperatingRangeInformation and SetOperatingRangeInformation.
    /// </summary>
    [Serializable]
    [DataContract]
    public class OperatingRangeInformation
    {
        /// <summary>
        /// Gets or sets the minimum value of the temperature range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RangeT1 { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the temperature range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RangeT2 { get; set; }

        /// <summary>
        /// Gets or sets the unit of minimum and maximum value of temperature range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public short UI_RangeTUnit { get; set; }

        /// <summary>
        /// Gets or sets the temperature reference value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_TempRef { get; set; }

        /// <summary>
        /// Gets or sets the reference unit corresponding to the temperature reference value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_TempRefUnit { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of the temperature range of converted standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RangeT1Standard { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the temperature range of converted standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RangeT2Standard { get; set; }

        /// <summary>
        /// Gets or sets the value of the reference temperature of converted standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_TempRefStandard { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of the pressure range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RangeP1 { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the pressure range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RangeP2 { get; set; }

        /// <summary>
        /// Gets or sets the unit corresponding to the minimum and maximum value of pressure range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_RangePUnit { get; set; }

        /// <summary>
        /// Gets or sets the pressure reference value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_AtmPress { get; set; }

        /// <summary>
        /// Gets or sets the unit corresponding to the pressure reference value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_AtmPressUnit { get; set; }

        /// <summary>
        /// Gets or sets the reference pressure value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PressRef { get; set; }

        /// <summary>
        /// Gets or sets the unit of the reference pressure value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_PressRefUnit { get; set; }

        /// <summary>
        /// Gets or sets the value of the reference pressure of converted standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PressRefStandard { get; set; }

        /// <summary>
        /// Gets or sets the value of the pressure reference of converted standard reference 
        /// unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_AtmPressStandard { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of the pressure range of converted standard 
        /// reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RangeP1Standard { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the pressure range converted standard 
        /// reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RangeP2Standard { get; set; }

        /// <summary>
        /// Gets or sets significant information that specifies the individual fluid.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_ChemID { get; set; }

        /// <summary>
        /// Gets or sets fluid name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_FluidName { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Gbl_ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the error subcode.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Gbl_ErrorSubCode { get; set; }

        /// <summary>
        /// Gets or sets the details of the job such as reason for the error.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the used physical property.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_PhysicalPropertyName { get; set; }

        /// <summary>
        /// Gets or sets the operating range method.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_OperatingRangeSetupMethod { get; set; }

        /// <summary>
        /// Gets or sets category of the used physical property.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_OperatingRangeSetupCategory { get; set; }

        /// <summary>
        /// Gets or sets the liquid of the operating range setup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_OperatingRangeSetupLiquid { get; set; }

        /// <summary>
        /// Gets or sets provides the liquid category of the fluid.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_OperatingRangeSetupLiquidCategory { get; set; }

        /// <summary>
        /// Gets or sets category of the used fluid.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_FluidCat { get; set; }

        /// <summary>
        /// Gets or sets Dippr information.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dippr DipprInfo { get; set; }

        /// <summary>
        /// Gets or sets the physical property method code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_FluidNameMethodCode { get; set; }
    }
}

namespace Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter
{
    /// <summary>
    ///   Supported enumerator types.
    /// </summary>
    [DataContract]
    public enum FcwEnumType
    {
        /// <summary>
        ///   Value enumeration
        /// 
        ///   What: Used in cases where
        ///         the values of parameters are derived from integer numbers
        ///  Example: If the user needs to enter the operating input values of a device or fluid in number
        /// </summary>
        [EnumMember]
        NumberEnumerator,

        /// <summary>
        ///   Flag enumeration
        /// 
        ///   What: Used in cases where
        ///         bit-flag values are referenced by parameters.
        ///         The values of these parameters have no specific order or connection and are only meaningful in groups.
        ///  Example: If the user needs to check the status of a sensor 
        ///  or any hardware part of the device or check for any possible reason for an event occurence in the device
        /// </summary>
        [EnumMember]
        BitEnumerator,
        /// <summary>
        ///   Standard enumeration: the entries the device's own enumeration gives.
        /// </summary>
        [EnumMember]
        Standard,
        /// <summary>
        ///   Enumerator whose entries the host fills in from the device.
        /// </summary>
        [EnumMember]
        Enumerator,
    }

    /// <summary>
    ///   Supported techn. types for Parameter data
    /// </summary>
    [DataContract]
    public enum ParameterDataType
    {
        /// <summary>
        ///   Byte array
        /// 
        ///   .Net type:     byte[]
        /// </summary>
        ByteArray,

        /// <summary>
        ///   Datatype description
        /// 
        ///   .Net type:     DatatypeInfo
        /// </summary>
        DatatypeInfo,

        /// <summary>
        ///   Double precision floating point number
        /// 
        ///   .Net type:     double
        /// </summary>
        Double,

        /// <summary>
        ///   Enumerator
        /// 
        ///   .Net type:     uint
        /// </summary>
        Enumerator,

        /// <summary>
        ///   Single precision floating point number
        /// 
        ///   .Net type:     float
        /// </summary>
        Float,

        /// <summary>
        ///   Integer
        /// 
        ///   .Net type:     int
        /// </summary>
        Integer,

        /// <summary>
        ///   Character string
        /// 
        ///   .Net type:     string
        /// </summary>
        String,
        /// <summary>
        ///   Enumerated value of the device
        /// 
        ///   .Net type:     uint
        /// </summary>
        Enumerated,
        /// <summary>
        ///   Unsigned 8 bit integer of the device
        /// 
        ///   .Net type:     uint
        /// </summary>
        uint8,
    }

    /// <summary>
    ///   Base class for the data value of a parameter.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterDataType))]
    [KnownType(typeof(ParameterDataValue))]
    [KnownType(typeof(ByteArrayValue))]
    [KnownType(typeof(DoubleValue))]
    [KnownType(typeof(IntValue))]
    [KnownType(typeof(FcwDataTypeInfoValue))]
    [KnownType(typeof(StringValue))]
    [KnownType(typeof(FloatValue))]
    [KnownType(typeof(EnumValue))]
    public abstract class ParameterDataValue
    {
        /// <summary>
        ///   Gets/Sets the untyped value
        /// </summary>
        protected abstract object GetValue();
        /// <summary>
        /// SetValue is the only write path behind the untyped Value property. Each derived class
        /// decides how an incoming object is turned into its own stored type.
        /// </summary>
        protected abstract void SetValue(object value);

        /// <summary>
        ///   Gets/Sets the value
        /// </summary>
        [DataMember]
        public object Value
        {
            // The untyped view has no storage of its own. It always reads through GetValue, so it
            // shows whatever the typed property in the derived class holds right now.
            get
            {
                return GetValue();
            }

            set
            {
                // Writes go through SetValue. In ParameterDataValue<T> an object of the wrong
                // runtime type makes this throw InvalidCastException rather than being stored.
                SetValue(value);
            }
        }

        /// <summary>
        ///   Gets/Sets the type of the value
        /// </summary>
        [DataMember]
        public ParameterDataType ValueType { get; set; }

        /// <summary>
        ///   Public constructor
        /// </summary>
        public ParameterDataValue(ParameterDataType type)
        {
            // ValueType is set once here and is not checked against the stored value. Its setter
            // is public, so it can later disagree with the actual type.
            ValueType = type;
        }
    }

    /// <summary>
    ///   Template class for the data value of a parameter
    /// </summary>
    [DataContract]
    public abstract class ParameterDataValue<T> : ParameterDataValue
    {
        /// <summary>
        ///   Gets/Sets the parameter value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public T Value { get; set; }

        /// <summary>
        ///   Public constructor
        /// </summary>
        public ParameterDataValue(ParameterDataType type)
            : base(type)
        {
        }

        /// <summary>
        ///   Public constructor
        /// </summary>
        public ParameterDataValue(T value, ParameterDataType type)
            : base(type)
        {
            // The value is stored through the typed property, which is what GetValue returns to
            // the untyped base view.
            Value = value;
        }

        /// <summary>
        /// For a value-type T the result is boxed on each call. For a reference-type T that was
        /// never assigned, it returns null.
        /// </summary>
        protected override object GetValue()
        {
            return Value;
        }

        /// <summary>
        /// This is an unboxing cast, so for a value-type T the boxed object must be exactly T. For
        /// example, a boxed int 5 set on a DoubleValue throws, while 5.0 is accepted.
        /// </summary>
        protected override void SetValue(object value)
        {
            // Only InvalidCastException is wrapped. Setting null when T is a value type raises
            // NullReferenceException from the cast, and that passes through unwrapped.
            try
            {
                // For a reference-type T, null passes the cast and is stored as is.
                Value = (T)value;
            }
            catch (System.InvalidCastException ice)
            {
                // rethrow the exception withText in outer class
                throw new System.InvalidCastException("Setting of property Value failed.", ice);
            }
        }
    }

    /// <summary>
    ///   Byte array values. 
    /// </summary>
    [DataContract]
    public class ByteArrayValue : ParameterDataValue<byte[]>
    {
        /// <summary>
        ///   Public constructor
        /// </summary>
        public ByteArrayValue(byte[] value)
            : base(value, ParameterDataType.ByteArray)
        {
        }
    }

    /// <summary>
    ///   Datatype info values.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterDataType))]
    [KnownType(typeof(FcwEnumInfo))]
    public class DatatypeInfo
    {
        /// <summary>
        ///   Gets/Sets the type of the Parameter's value.
        /// </summary>
        [DataMember]
        public ParameterDataType Datatype { get; set; }

        /// <summary>
        ///   Gets/Sets the definitions for enumerators.
        /// </summary>
        [DataMember]
        public FcwEnumInfo Enumerator { get; set; }

        /// <summary>
        ///   Public constructor
        /// </summary>
        public DatatypeInfo(ParameterDataType datatype)
        {
            // Only Datatype is set here. Enumerator stays null until it is assigned, for example
            // for non-enumerator datatypes.
            Datatype = datatype;
        }
    }

    /// <summary>
    ///   Double precision floating point number values.
    /// </summary>
    [DataContract]
    public class DoubleValue : ParameterDataValue<double>
    {
        /// <summary>
        ///   Public constructor
        /// </summary>
        public DoubleValue(double value)
            : base(value, ParameterDataType.Double)
        {
        }
    }

    /// <summary>
    ///   Enumerator values.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FcwEnumEntry))]
    public class EnumValue : ParameterDataValue<FcwEnumEntry>
    {
        /// <summary>
        ///   Public constructor
        /// </summary>
        public EnumValue(FcwEnumEntry value)
            : base(value, ParameterDataType.Enumerator)
        {
        }
    }

    /// <summary>
    ///   Datatype info values. 
    /// </summary>
    [DataContract]
    [KnownType(typeof(DatatypeInfo))]
    public class FcwDataTypeInfoValue : ParameterDataValue<DatatypeInfo>
    {
        /// <summary>
        ///   Public constructor
        /// </summary>
        public FcwDataTypeInfoValue()
            : base(ParameterDataType.DatatypeInfo)
        {
        }

        /// <summary>
        ///   Public constructor
        /// </summary>
        public FcwDataTypeInfoValue(DatatypeInfo value)
            : base(value, ParameterDataType.DatatypeInfo)
        {
            Value = value;
        }
    }

    /// <summary>
    /// This represents an enumeration entry for a parameter. 
    /// </summary>
    [DataContract]
    public class FcwEnumEntry
    {
        /// <summary>
        /// Gets the unique value of the enumerator entry, that is always equivalent to the flag value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public uint Index { get; private set; }

        /// <summary>
        /// Gets a listing of the possible states.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Label { get; private set; }

        /// <summary>
        /// Gets/Sets the descriptor text of the enumerator entry, that is always equivalent to the flag value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Descriptor { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="index">The unique value of the enumerator entry, that is always equivalent to the flag value</param>
        /// <param name="label">A listing of the possible states</param>
        public FcwEnumEntry(uint index, string label)
        {
            // Index and Label have private setters, so they are fixed once constructed. Descriptor
            // is not set here and stays null until assigned.
            Index = index;
            Label = label;
        }

        /// <summary>
        /// Returning Label lets lists and text displays show the entry's label instead of the type
        /// name.
        /// </summary>
        public override string ToString()
        {
            // A null label makes this return null.
            return Label;
        }
    }

    /// <summary>
    /// This class holds the definition information that is needed for evaluation of enumerated
    /// values.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FcwEnumType))]
    [KnownType(typeof(ParameterDataType))]
    [KnownType(typeof(FcwEnumEntry))]
    public class FcwEnumInfo
    {
        /// <summary>
        /// Gets/Sets the type of the enumeration.
        /// </summary>
        [DataMember]
        public FcwEnumType Type { get; set; }

        /// <summary>
        /// Gets/Sets the type of the enumeration instance.
        /// </summary>
        [DataMember]
        public ParameterDataType Datatype { get; set; }

        /// <summary>
        /// Gets/Sets the definitions of the instance states.
        /// </summary>
        [DataMember]
        public List<FcwEnumEntry> EnumEntries { get; set; }

        /// <summary>
        /// Public constructor
        /// </summary>
        public FcwEnumInfo(FcwEnumType type, ParameterDataType datatype, List<FcwEnumEntry> enumEntries)
        {
            // The arguments are stored without validation.
            Type = type;
            Datatype = datatype;
            // The list is kept by reference, so later changes the caller makes to it show up in
            // this instance. A null list is accepted.
            EnumEntries = enumEntries;
        }
    }
    
    /// <summary>
    ///   Float values.
    /// </summary>
    [DataContract]
    public class FloatValue : ParameterDataValue<float>
    {
        /// <summary>
        ///   Public constructor
        /// </summary>
        public FloatValue(float value)
            : base(value, ParameterDataType.Float)
        {
        }
    }

    /// <summary>
    ///   Integer values.
    /// </summary>
    [DataContract]
    public class IntValue : ParameterDataValue<int>
    {
        /// <summary>
        ///   Public constructor
        /// </summary>
        public IntValue(int value)
            : base(value, ParameterDataType.Integer)
        {
        }
    }

    /// <summary>
    /// This class is a container for a parameter value. It consists of the parameter's
    /// name and it's value as a <see cref="ParameterDataValue">ParameterDataValue</see>.
    /// This way we can allow possible data types for any kind of parameter value.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterDataValue))]
    public class Parameter
    {
        /// <summary>
        ///   Gets the parameter's variable name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string VarName { get; private set; }

        /// <summary>
        ///   Gets the parameter value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ParameterDataValue Value { get; private set; }

        /// <summary>
        ///   Constructor
        /// </summary>
        /// <param name="varName">The fully qualified parameter name </param>
        /// <param name="value">Data (value) of the parameter </param>
        public Parameter(string varName, ParameterDataValue value)
        {
            // The name and value are taken as given, and null is not rejected. Both have private
            // setters, so a Parameter cannot be re-pointed after construction.
            VarName = varName;
            // The reference to the value object is shared, not copied. Changing its Value later
            // changes what this parameter carries.
            Value = value;
        }
    }

    /// <summary>
    ///   String values.
    /// </summary>
    [DataContract]
    public class StringValue : ParameterDataValue<string>
    {
        /// <summary>
        ///   Public constructor
        /// </summary>
        public StringValue(string value)
            : base(value, ParameterDataType.String)
        {
        }
    }
}

namespace Welbetor.IA.Dyf.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// This datatype defines the information for physical property setup.This datatype defines 
    /// the information for physical property setup.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PhysicalPropertySetupInformation
    {
        /// <summary>
        /// Gets or sets fluid type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_FluidType { get; set; }

        /// <summary>
        /// Gets or sets category of the used physical property.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_FluidCat { get; set; }

        /// <summary>
        /// Gets or sets gas density and pressure division.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Mgt_GasDensPressDiv { get; set; }

        /// <summary>
        /// Gets or sets gas density and temperature division.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Mgt_GasDensTempDiv { get; set; }

        /// <summary>
        /// Gets or sets Liquid Density and Temperature division.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Mgt_LqdDensTempDiv { get; set; }

        /// <summary>
        /// Gets or sets the unit used for   density.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_DensUnit { get; set; }

        /// <summary>
        /// Gets or sets the unit used for viscosity.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_ViscUnit { get; set; }

        /// <summary>
        /// Gets or sets the unit of minimum and maximum value of temperature range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public short UI_RangeTUnit { get; set; }

        /// <summary>
        /// Gets or sets the unit of reference density.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_RefDensUnit { get; set; }

        /// <summary>
        /// Gets or sets the value of isentropic exponent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_IsenExpValue { get; set; }

        /// <summary>
        /// Gets or sets gas viscosity and temperature division.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Mgt_GasVisTempDiv { get; set; }

        /// <summary>
        /// Gets or sets the fluid name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_FluidName { get; set; }

        /// <summary>
        /// Gets or sets the group of temperatures at which dynamic viscosity was measured.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_ViscTemp { get; set; }

        /// <summary>
        /// Gets or sets the group of temperatures at which dynamic viscosity was measured 
        /// converted to the standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_ViscTempStandard { get; set; }

        /// <summary>
        /// Gets or sets the group of dynamic viscosity measured converted to 
        /// the standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_ViscStandard { get; set; }

        /// <summary>
        /// Gets or sets Liquid Viscosity and Temperature division.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Mgt_LqdVisTempDiv { get; set; }

        /// <summary>
        /// Gets or sets the group of pressures at which density was measured in operating pressure unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_DensAbsPress { get; set; }

        /// <summary>
        /// Gets or sets the group of temperatures at which density was  measured in operating temperature
        /// unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_DensTemp { get; set; }

        /// <summary>
        /// Gets or sets values of density at the operating pressure  and temperature range .
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_Dens { get; set; }

        /// <summary>
        /// Gets or sets values of density at operating pressure and temperature  range  converted to the 
        /// standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_DensStandard { get; set; }

        /// <summary>
        /// Gets or sets the unit corresponding to the minimum and maximum value of pressure range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_RangePUnit { get; set; }

        /// <summary>
        /// Gets or sets  pressures at which density was measured converted to the standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_DensAbsPressStandard { get; set; }

        /// <summary>
        /// Gets or sets the value of the pressure reference converted standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_AtmPressStandard { get; set; }

        /// <summary>
        /// Gets or sets the group of temperatures at which density  was measured in the standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_DensTempStandard { get; set; }

        /// <summary>
        /// Gets or sets value of reference density converted standard to the  reference density. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RefDensValueStandard { get; set; }

        /// <summary>
        /// Gets or sets value of Molecular Weight.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_MolWeight { get; set; }

        /// <summary>
        /// Gets or sets value of viscosity at the operating pressure 
        /// and temperature range .
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> UI_Visc { get; set; }

        /// <summary>
        /// Gets or sets reference density on the basis of the unit of reference density.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_RefDensValue { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Gbl_ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the error subcode.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Gbl_ErrorSubCode { get; set; }
        
        /// <summary>
        /// Gets or sets the used physical property.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_PhysicalPropertyName { get; set; }

        /// <summary>
        /// Gets or sets category of the used physical property.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_PhysicalPropertyCategory { get; set; }

        /// <summary>
        /// Gets or sets the physical property method code.
        /// </summary>
        [DataMember]
        public int UI_FluidNameMethodCode { get; set; }
    }

    /// <summary>
    /// This datatype defines the information for Primary element setup.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PrimaryElementSetupInformation
    {
        /// <summary>
        /// Gets or sets primary element type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_PEType { get; set; }

        /// <summary>
        /// Gets or sets primary device code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_PEPrimaryDeviceCode { get; set; }

        /// <summary>
        /// Gets or sets the operating fluid type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_PESubcode { get; set; }
        
        /// <summary>
        /// Gets or sets primary element discharge coefficient.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PEDisCoeff { get; set; }
        
        /// <summary>
        /// Gets or sets primary element gas expansion factor.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PEGasExpFac { get; set; }
        
        /// <summary>
        /// Gets or sets primary element diameter (in operating unit).
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PEDiameter { get; set; }
        
        /// <summary>
        /// Gets or sets primary element diameter unit (operating).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_PEDiameterUnit { get; set; }
        
        /// <summary>
        /// Gets or sets primary element operating temperature.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PETemp { get; set; }
        
        /// <summary>
        /// Gets or sets  primary element operating temperature unit..
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_PETempUnit { get; set; }
        
        /// <summary>
        /// Gets or sets primary element material.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_PEMaterial { get; set; }
        
        /// <summary>
        /// Gets or sets upstream pipe diameter.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PEPipeDiameter { get; set; }
        
        /// <summary>
        /// Gets or sets upstream pipe diameter unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_PEPipeDiameterUnit { get; set; }
        
        /// <summary>
        /// Gets or sets upstream pipe temperature.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PipeTemperature { get; set; }
        
        /// <summary>
        /// Gets or sets upstream pipe temperature unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_PipeTemperatureUnit { get; set; }
        
        /// <summary>
        /// Gets or sets upstream pipe material.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_PipeMaterial { get; set; }
        
        /// <summary>
        /// Gets or sets primary element diameter converted standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PEDiameterStandard { get; set; }
        
        /// <summary>
        /// Gets or sets primary element operating temperature converted standard reference unit. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PETempStandard { get; set; }
        
        /// <summary>
        /// Gets or sets upstream pipe diameter in standard reference unit. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PEPipeDiameterStandard { get; set; }
        
        /// <summary>
        /// Gets or sets upstream pipe temperature in standard reference unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_PEPipeTempStandard { get; set; }

        /// <summary>
        /// Gets or sets  name of the subcode.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_PESubCodeName { get; set; }

        /// <summary>
        /// Gets or sets primary element type name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_PEName { get; set; }
    }

    /// <summary>
    /// This datatype encapsulates the respond of the socket.
    /// </summary>
    public class ResultInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether the return value is success or fail.
        /// </summary>
        public int ReturnValue { get; set; }

        /// <summary>
        /// Gets or sets a value containing the Phrase id. Mainly used to get the error message.
        /// </summary>
        public string ErrorInfo { get; set; }
    }

    /// <summary>
    /// This datatype defines the Setup Mode Information.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SetupModeInformation
    {
        /// <summary>
        /// Gets or sets the selected or default fluid for simple setup or the 
        /// fluid type code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Xmtr_SimpleFluidTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the fluid type code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Xmtr_FluidTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the temperature K1 for liquid conpensation.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double Xmtr_SimpleTempK1ForLqdVar { get; set; }

        /// <summary>
        /// Gets or sets the density for simple setup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double Xmtr_SimpleDensityBase { get; set; }

        /// <summary>
        /// Gets or sets the temperature standard data.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double Xmtr_SimpleRefTemp { get; set; }

        /// <summary>
        /// Gets or sets the temperature unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Xmtr_SimpleTempUnit { get; set; }

        /// <summary>
        /// Gets or sets the static pressure standard for Gases in simple setup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double Xmtr_SimpleRefStaticPress { get; set; }

        /// <summary>
        /// Gets or sets the unit for static pressure standard.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Xmtr_SimpleStaticPressUnit { get; set; }

        /// <summary>
        /// Gets or sets the unit used for reference temperature displayed in 
        /// any of the configuration windows.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int XmtrFF_FtbTempUnitCode { get; set; }

        /// <summary>
        /// Gets or sets the unit code for static pressure standard.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int XmtrFF_FtbStaticPressUnit { get; set; }

        /// <summary>
        /// Gets or sets the field device software revision. This is a software updates 
        /// document previous configurations.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Xmtr_CONFIG_SOFT_REV { get; set; }

        /// <summary>
        /// Gets or sets the configuration date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Xmtr_CONFIG_DATE { get; set; }

        /// <summary>
        /// Gets or sets the fields representing users last to edit configurations.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Xmtr_CONFIG_WHO { get; set; }

        /// <summary>
        /// Gets or sets the flow calculation fixed coefficients in simple setup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double Xmtr_SimpleFlowCalcFixedVar { get; set; }

        /// <summary>
        /// Gets or sets the list of Reference pressure unitIndexes.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<short> RefStaticPressureUnitIndexes { get; set; }

        /// <summary>
        /// Gets or sets the list of Reference pressure units.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<string> RefStaticPressureUnits { get; set; }

        /// <summary>
        /// Gets or sets the list of temperature unitIndexes.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<short> TemperatureUnitIndexes { get; set; }

        /// <summary>
        /// Gets or sets the list of temperature units.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<string> TemperatureUnits { get; set; }

        /// <summary>
        /// Gets or sets the field device software revision. This is a software updates
        /// document previous configurations.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Mgt_CfgSoftRev { get; set; }

        /// <summary>
        /// Gets or sets the date of last configuration of the field device.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Mgt_ConfDate { get; set; }

        /// <summary>
        /// Gets or sets the fields representing users last to edit configurations.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Mgt_UserName { get; set; }

        /// <summary>
        /// Gets or sets user and BusIDs.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BusID { get; set; }
    }
}
