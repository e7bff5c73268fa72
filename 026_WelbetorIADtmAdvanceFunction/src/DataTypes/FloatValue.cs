/*
 * Carries a float as a DataValue tagged Datatype.Float, zero unless a value is passed in.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class FloatValue : DataValue<float>
    {
        public FloatValue() : base(Datatype.Float)
        {
            
        }

        public FloatValue(float value) : base(Datatype.Float)
        {
            Value = value;
        }

    }
}
