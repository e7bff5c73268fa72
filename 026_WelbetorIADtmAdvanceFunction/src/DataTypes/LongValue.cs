/*
 * Carries a long as a DataValue tagged Datatype.Long, zero unless a value is passed in.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class LongValue : DataValue<long>
    {
        public LongValue() : base(Datatype.Long)
        {
            
        }

        public LongValue(long value) : base(Datatype.Long)
        {
            Value = value;
        }
    }
}
