using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Data
{
    /// <summary>
    /// The data value type.
    /// </summary>
    public enum DataValueType
    {
        /// <summary>
        /// The viscosity.
        /// </summary>
        Viscosity
    }

    /// <summary>
    /// The data value.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataValueType))]
    public abstract class DataValue
    {
        /// <summary>
        /// Return the datavalue.
        /// </summary>
        /// <returns>The value type.</returns>
        protected abstract object GetValue();

        /// <summary>
        /// Set value type.
        /// </summary>
        /// <param name="value">
        /// The value to set.
        /// </param>
        protected abstract void SetValue(object value);

        /// <summary>
        /// Returns the unit.
        /// </summary>
        /// <returns>The units type.</returns>
        protected abstract object GetUnit();

        /// <summary>
        /// Set value type.
        /// </summary>
        /// <param name="unit">
        /// The value to set.
        /// </param>
        protected abstract void SetUnit(object unit);

        /// <summary>
        /// Actual value for the different measures.
        /// Can be DiffValue, static pressure value or temperature.
        /// </summary>
        [DataMember]
        public object Value { get { return this.GetValue(); } protected internal set { this.SetValue(value); } }

        /// <summary>
        /// Data value type can be Diffvalue, static pressure value or temperature.
        /// </summary>
        [DataMember]
        public DataValueType DataValueType { get; protected internal set; }

        /// <summary>
        /// Unit of measure for the different sensor values.
        /// </summary>
        public object Unit { get { return this.GetUnit(); } protected internal set { this.SetUnit(value); } }

        /// <summary>
        /// Initializes a new instance of the DataValue class.
        /// </summary>
        /// <param name="type">The data value type.</param>
        public DataValue(DataValueType type)
        {
            // DataValueType is fixed at construction; subclasses pass their own kind, for example
            // Viscosity.
            this.DataValueType = type;
        }
    }
    
}
