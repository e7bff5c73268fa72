/*
 * Carries a DateTime as a DataValue tagged Datatype.DateTime. The parameterless constructor leaves
 * it at DateTime.MinValue, the struct's default.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(DateTime))]
    public class DateTimeValue : DataValue<DateTime>
    {
        public DateTimeValue() : base(Datatype.DateTime)
        {
            
        }

        public DateTimeValue(DateTime value) : base(Datatype.DateTime)
        {
            Value = value;
        }
    }
}
