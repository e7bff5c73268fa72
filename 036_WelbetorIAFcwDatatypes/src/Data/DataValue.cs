/*
 * Defines numeric physical quantities that each carry a double value and a unit. The generic
 * abstract class stores the value and a unit of type T and fills in the base class's object-typed
 * GetValue, SetValue, GetUnit and SetUnit hooks, casting back to double or T on writes. Each
 * concrete class fixes T to one unit type, passes its own DataValueType tag to the base
 * constructor and picks a default unit, so a parameterless instance starts at 0 in that unit.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Units;
using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;


namespace Welbetor.IA.Fcw.Datatypes.Data
{
    /// <summary>
    /// The KnownType list lets a DataContractSerializer accept these unit and data-value types when
    /// they arrive in place of a declared type, for example a TemperatureDataValue sent where a
    /// DataValue is expected, or a unit carried as object.
    /// </summary>
    [KnownType(typeof(FluidStaticPressureUnits))]
    [DataContract]
    [KnownType(typeof(SI.ViscosityUnits))]
    [KnownType(typeof(ViscosityDataValue))]
    [KnownType(typeof(DataValue))]
    [KnownType(typeof(DataValueType))]
    [KnownType(typeof(DensityUnits))]
    [KnownType(typeof(SI.DensityUnits))]
    [KnownType(typeof(AtmosphericPressureUnits))]
    [KnownType(typeof(SI.AtmosphericPressureUnits))]
    [KnownType(typeof(StaticPressureUnits))]
    [KnownType(typeof(SI.StaticPressureUnits))]
    [KnownType(typeof(TemperatureUnits))]
    [KnownType(typeof(SI.TemperatureUnits))]
    [KnownType(typeof(DensityUnits))]
    [KnownType(typeof(SI.DensityUnits))]
    [KnownType(typeof(SI.FluidStaticPressureUnits))]
    [KnownType(typeof(VolumetricGrossHeatingValueUnits))]
    [KnownType(typeof(SI.VolumetricGrossHeatingValueUnits))]
    [KnownType(typeof(ViscosityUnits))]
    [KnownType(typeof(TemperatureDataValue))]
    [KnownType(typeof(StaticPressureDataValue))]
    [KnownType(typeof(AtmosphericPressureDataValue))]
    [KnownType(typeof(DiameterDataValue))]
    [KnownType(typeof(VolumetricGrossHeatingDataValue))]
    [KnownType(typeof(FluidStaticPressureDataValue))]
    [KnownType(typeof(DensityDataValue))]
    public abstract class DataValue<T> : DataValue
    {
        /// <summary>
        /// Constructor that initialize the data type property
        /// </summary>
        /// <param name="type">Type of this data value</param>
        public DataValue(DataValueType type)
            : base(type)
        {

        }

        /// <summary>
        /// Storage of numeric value 
        /// </summary>
        private double dataValue;

        /// <summary>
        /// Numeric value 
        /// </summary>
        [DataMember]
        public double Value
        {
            get { return this.dataValue; }
            set { this.dataValue = value; }
        }

        /// <summary>
        /// Storage of unit
        /// </summary>
        private T unit;

        /// <summary>
        /// The unit of the Value
        /// </summary>
        [DataMember]
        public T Unit
        {
            get { return this.unit; }
            set { this.unit = value; }
        }


        /// <summary>
        /// Gets the value
        /// </summary>
        /// <returns>The value</returns>
        protected override object GetValue()
        {
            // Boxes the double, so callers of the base accessor receive a double inside an object.
            return this.Value;
        }

        /// <summary>
        /// Sets the value
        /// </summary>
        /// <param name="val">The value</param>
        protected override void SetValue(object val)
        {
            try
            {
                // Unboxing accepts only a boxed double: SetValue(5) passes a boxed int and throws,
                // while SetValue(5.0) succeeds. A null argument fails with NullReferenceException,
                // which this catch does not handle.
                this.Value = (double)val;
            }
            catch (InvalidCastException ex)
            {
                // Rethrows with a message naming the property, keeping the original cast failure
                // as the inner exception.
                throw new InvalidCastException("Setting of property Value failed.", ex);
            }
        }

        /// <summary>
        /// Gets the unit
        /// </summary>
        /// <returns>The unit</returns>
        protected override object GetUnit()
        {
            return this.Unit;
        }

        /// <summary>
        /// Sets the unit
        /// </summary>
        /// <param name="unitValue">The unit</param>
        protected override void SetUnit(object unitValue)
        {
            try
            {
                // An argument that cannot be cast to T fails here and is rethrown below with the
                // Unit property named and the original exception inside.
                this.Unit = (T)unitValue;
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException("Setting of property Unit failed.", ex);
            }
        }

    }
    /// <summary>
    /// Density quantity; the two-argument constructor sets value and unit directly, while the
    /// parameterless one leaves Value at 0 and defaults the unit to kilograms per cubic meter.
    /// </summary>
    [KnownType(typeof(DensityUnits))]
    [DataContract]
    public class DensityDataValue : DataValue<DensityUnits>
    {
        public DensityDataValue(double value, DensityUnits unit) : base(DataValueType.Density)
        {
            Value = value;
            Unit = unit;
        }

        public DensityDataValue() : base(DataValueType.Density)
        {
            Unit = DensityUnits.KilogramsPerCubicMeter;
        }

    }
    /// <summary>
    /// Has only a parameterless constructor, so value and unit must be set afterwards through the
    /// properties; the unit starts as millimeters and the value as 0.
    /// </summary>
    public class DiameterDataValue : DataValue<DiameterUnits>
    {
       

        public DiameterDataValue() : base(DataValueType.Diameter)
        {
            Unit = DiameterUnits.Millimeter;
        }

    }
    [DataContract]
    [KnownType(typeof(FluidStaticPressureUnits))]
    public class FluidStaticPressureDataValue : DataValue<FluidStaticPressureUnits>
    {
        /// <summary>
        /// Starts in KPaAbsolute with Value 0; the overload below takes both from its arguments.
        /// </summary>
        public FluidStaticPressureDataValue() : base(DataValueType.FluidStasticPressure)
        {
            Unit = FluidStaticPressureUnits.KPaAbsolute;
        }

        public FluidStaticPressureDataValue(double value, FluidStaticPressureUnits unit) : base(DataValueType.FluidStasticPressure)
        {
            Value = value;
            Unit = unit;
        }

    }
    
    /// <summary>
    /// Only a parameterless constructor; the unit starts as Pascal and the value as 0.
    /// </summary>
    public class StaticPressureDataValue : DataValue<StaticPressureUnits>
    {
        /// <summary>
        /// Construcutor to initialize pressure units
        /// </summary>
        public StaticPressureDataValue() : base(DataValueType.StaticPressure)
        {
            Unit = StaticPressureUnits.Pascal;
        }

    }
    [DataContract]
    [KnownType(typeof(TemperatureUnits))]
    public class TemperatureDataValue : DataValue<TemperatureUnits>
    {
        /// <summary>
        /// Defaults to Kelvin; the overload below sets both fields from its arguments.
        /// </summary>
        public TemperatureDataValue() : base(DataValueType.Temperature)
        {
            Unit = TemperatureUnits.Kelvin;
        }

        public TemperatureDataValue(double value, TemperatureUnits unit) : base(DataValueType.Temperature)
        {
            Value = value;
            Unit = unit;
        }

    }
    [DataContract]
    [KnownType(typeof(ViscosityUnits))]
    public class ViscosityDataValue : DataValue<ViscosityUnits>
    {
        public ViscosityDataValue(double value, ViscosityUnits unit) : base(DataValueType.Viscosity)
        {
            Value = value;
            Unit = unit;
        }

        /// <summary>
        /// Defaults to PascalSecond with Value 0 when no arguments are given.
        /// </summary>
        public ViscosityDataValue() : base(DataValueType.Viscosity)
        {
            Unit = ViscosityUnits.PascalSecond;
        }

    }
    /// <summary>
    /// Only parameterless; starts at 0 in MegaJoulesPerCubicMeter.
    /// </summary>
    public class VolumetricGrossHeatingDataValue : DataValue<VolumetricGrossHeatingValueUnits>
    {
        public VolumetricGrossHeatingDataValue() : base(DataValueType.VolumetricGrossHeatingValue)
        {
            Unit = VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter;
        }

    }

}
