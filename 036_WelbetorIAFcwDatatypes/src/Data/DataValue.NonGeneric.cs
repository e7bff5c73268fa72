namespace Welbetor.IA.Fcw.Datatypes.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Generic data value, must be inherited into physically concrete data entities
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataValueType))]
    public abstract class  DataValue
    {
        /// <summary>
        /// Physical value, for example temperature value
        /// </summary>
        [DataMember]
        public object Value { get { return this.GetValue(); } protected internal set { this.SetValue(value); } }

        /// <summary>
        /// Data value type contains retrieval information of the inherited physical type
        /// Using entity specific enum
        /// </summary>
        [DataMember]
        public DataValueType DataValueType { get; protected internal set; }

        /// <summary>
        /// Unit belonging with the physical values, for example celcius in temperature value
        /// </summary>
        [DataMember]
        public object Unit { get; protected internal set; }

        /// <summary>
        /// Assign the value and unit based on selective value and unit
        /// </summary>
        protected abstract object GetValue();
        /// <summary>
        /// Each concrete type has to implement all four accessors, whether or not it exposes them.
        /// </summary>
        protected abstract void SetValue(object value);
        protected abstract object GetUnit();
        protected abstract void SetUnit(object unit);

        /// <summary>
        /// This is the only constructor, so every derived type has to name its DataValueType. Unit
        /// stays null until a derived type or this assembly sets it.
        /// </summary>
        public DataValue(DataValueType type)
        {
            DataValueType = type;
        }
    }
}
