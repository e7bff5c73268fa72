/*
 * Supplies typed storage for DataValue. The base class's untyped Value accessor goes through
 * GetValue and SetValue to reach the strongly typed Value here.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public abstract class DataValue<T> : DataValue
    {
        [DataMember]
        public T Value { get; set; }

        protected DataValue(Datatype datatype) : base(datatype)
        {
        }

        protected override object GetValue()
        {
            return Value;
        }

        protected override void SetValue(object value)
        {
            try
            {
                // A wrong runtime type is rethrown as InvalidCastException with the original as
                // the inner exception. Null for a value-type T fails the unbox with
                // NullReferenceException, which is not wrapped.
                Value = (T)value;
            }
            catch (InvalidCastException e)
            {
                throw new InvalidCastException("Setting of property Value failed.", e);
            }
        }
    }
}
