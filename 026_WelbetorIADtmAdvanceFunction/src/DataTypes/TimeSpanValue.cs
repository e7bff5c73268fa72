using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(TimeSpan))]
    public class TimeSpanValue : DataValue<TimeSpan>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSpanValue"/> class.
        /// </summary>
        public TimeSpanValue() :
            base(Datatype.TimeSpan)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSpanValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public TimeSpanValue(TimeSpan value) :
            base(Datatype.TimeSpan)
        {
            // The parameterless constructor leaves Value at TimeSpan.Zero; KnownType lets the
            // serializer resolve TimeSpan inside the generic base.
            this.Value = value;
        }
    }
}
