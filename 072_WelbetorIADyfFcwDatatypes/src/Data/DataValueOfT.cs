using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// This abstract class implements a typed data value.
    /// </summary>
    /// <typeparam name="T">The type of the unit enumeration.</typeparam>
    [DataContract]
    [KnownType(typeof(DataValueType))]     
    [KnownType(typeof(DataValue))]
    public abstract class DataValue<T> : DataValue
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember]
        public new double Value
        {
            // This double hides the base object Value; code holding a DataValue reference reads
            // it through GetValue.
            get { return this.dataValue; }
            set { this.dataValue = value; }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        [DataMember]
        public new T Unit
        {
            // Hides the base object Unit in the same way; only the typed T value is serialized,
            // as the base Unit has no DataMember.
            get { return this.unit; }
            set { this.unit = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataValue{T}" /> class.        
        /// </summary>
        /// <param name="type">The type.</param>
        public DataValue(DataValueType type) : base(type)
        {
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>System.Double.</returns>
        protected override object GetValue()
        {
            // The double is boxed on return.
            return this.Value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <exception cref="System.InvalidCastException">Setting of property Value failed.</exception>
        protected override void SetValue(object val)
        {
            try
            {
                // The unboxing cast needs a boxed double exactly; a boxed int or float, or a null,
                // raises an exception rather than converting.
                this.Value = (double)val;
            }
            catch (InvalidCastException invalidCast)
            {
                // Wrapping keeps the original cast failure as the inner exception while naming the
                // property that failed.
                throw new InvalidCastException("Setting of property Value failed.", invalidCast);
            }
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <returns>T.</returns>
        protected override object GetUnit()
        {
            // The T unit is boxed on return.
            return this.Unit;
        }

        /// <summary>
        /// Sets the unit.
        /// </summary>
        /// <param name="unitValue">The unit.</param>
        /// <exception cref="System.InvalidCastException">Setting of property Unit failed.</exception>
        protected override void SetUnit(object unitValue)
        {
            try
            {
                // The unboxing cast needs a boxed T, so a raw int that matches an enum member
                // fails here unless T is exactly that type.
                this.Unit = (T)unitValue;
            }
            catch (InvalidCastException invalidCast)
            {
                // The failure is rethrown with the property named and the original kept as the
                // inner exception.
                throw new InvalidCastException("Setting of property Unit failed.", invalidCast);
            }
        }

        /// <summary>
        /// Defines the value.
        /// </summary>
        private double dataValue;

        /// <summary>
        /// Defines the unit.
        /// </summary>
        private T unit;
    }
}
