using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// This abstract class typed data value.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataValueType))]        
    public abstract class DataValue
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember]
        public object Value { get { return this.GetValue(); } protected internal set { this.SetValue(value); } }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        [DataMember]
        public DataValueType DataValueType { get; protected internal set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public object Unit { get { return this.GetUnit(); } protected internal set { this.SetUnit(value); } }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>System.Object.</returns>
        protected abstract object GetValue();

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">The value.</param>
        protected abstract void SetValue(object value);

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <returns>System.Object.</returns>
        protected abstract object GetUnit();

        /// <summary>
        /// Sets the unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        protected abstract void SetUnit(object unit);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DataValue" /> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public DataValue(DataValueType type)
        {
            // The type tag is fixed by each subclass constructor and only protected-internal code
            // can change it, so it identifies which dimension the value carries when sent across a
            // data contract.
            this.DataValueType = type;
        }
    }
}
