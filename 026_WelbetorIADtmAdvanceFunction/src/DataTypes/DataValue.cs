using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// Every concrete value type must be listed here, or DataContract serialization rejects it when
    /// sent through a DataValue reference.
    /// </summary>
    [KnownType(typeof(SignedByteValue))]
    [KnownType(typeof(DatatypeInfoValue))]
    [KnownType(typeof(EnumValue))]
    [KnownType(typeof(ULongValue))]
    [KnownType(typeof(FloatValue))]
    [KnownType(typeof(DoubleValue))]
    [KnownType(typeof(IntValue))]
    [KnownType(typeof(LongValue))]
    [KnownType(typeof(UIntValue))]
    [KnownType(typeof(StringValue))]
    [KnownType(typeof(DateTimeValue))]
    [KnownType(typeof(TimeSpanValue))]
    [KnownType(typeof(BinaryByteArrayValue))]
    [KnownType(typeof(BinaryBitArrayValue))]
    [KnownType(typeof(BooleanValue))]
    [DataContract]
    public abstract class DataValue
    {
        /// <summary>
        /// This function returns the value of this instance
        /// </summary>
        protected abstract object GetValue();

        /// <summary>
        /// This function sets the instance with a new value
        /// </summary>
        /// <param name="value"></param>
        protected abstract void SetValue(object value);

        /// <summary>
        /// Returns the value of the data.
        /// </summary>
        /// <remarks>
        /// If the value is a singular value (string, float etc.) it is returned. If the value is an array, the value of the first array item is returned. If value is a structure the first member is returned.
        /// </remarks>
        [DataMember]
        public object Value
        {
            // Delegates to the typed subclass, so serializing this member reads the same data as
            // the generic Value.
            get { return GetValue(); }
            // A value of the wrong runtime type throws InvalidCastException from the subclass.
            set { SetValue(value); }
        }

        /// <summary>
        /// Returns the datatype of this data.
        /// </summary>
        [DataMember]
        public Datatype Datatype
        {
            // Fixed by each subclass constructor; the protected setter also lets deserialization
            // restore it.
            get; protected set;
        }

        protected DataValue(Datatype datatype)
        {
            Datatype = datatype;
        }

    }
}
