using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Data
{
    /// <summary>
    /// The data value T.
    /// </summary>
    /// <typeparam name="T">
    /// The unit type.
    /// </typeparam>
    [DataContract]
    [KnownType(typeof(DataValueType))]
    [KnownType(typeof(DataValue))]
    public abstract class DataValue<T> : DataValue
    {
        private double dataValue;
        private T unit;

        /// <summary>
        /// Value for the different measurements.
        /// </summary>
        [DataMember]
        public double Value
        {
            get { return this.dataValue; }
            set { this.dataValue = value; }
        }

        /// <summary>
        /// Unit of measure for the different sensor values.
        /// </summary>
        [DataMember]
        public T Unit
        {
            get { return this.unit; }
            set { this.unit = value; }
        }

        /// <summary>
        /// Initializes a new instance of the DataValue class.
        /// </summary>
        /// <param name="type">The dataValueType.</param>
        public DataValue(DataValueType type)
            : base(type)
        {
        }

        /// <summary>
        /// Returns the datavalue.
        /// </summary>
        /// <returns>The value.</returns>
        protected override object GetValue()
        {
            return this.Value;
        }

        /// <summary>
        /// Sets the datavalue.
        /// </summary>
        /// <param name="val">
        /// The value to set.
        /// </param>
        protected override void SetValue(object val)
        {
            try
            {
                // Unboxing needs an exact boxed double; a boxed int or float such as 5 or 5f
                // throws here instead of converting.
                this.Value = (double)val;
            }
            catch (InvalidCastException x)
            {
                // Rethrown with the original as inner exception so the failing property is named.
                throw new InvalidCastException("Setting of property Value failed.", x);
            }
        }

        /// <summary>
        /// Returns the datavalue.
        /// </summary>
        /// <returns>The value.</returns>
        protected override object GetUnit()
        {
            return this.Unit;
        }

        /// <summary>
        /// Sets the datavalue.
        /// </summary>
        /// <param name="unitValue">
        /// The value to set.
        /// </param>
        protected override void SetUnit(object unitValue)
        {
            try
            {
                // Same exact-type rule as SetValue: the boxed object must be a T, and a null only
                // passes when T allows null.
                this.Unit = (T)unitValue;
            }
            catch (InvalidCastException x)
            {
                throw new InvalidCastException("Setting of property Unit failed.", x);
            }
        }
    }
}
