/*
 * Carries a double as a DataValue tagged Datatype.Double, zero unless a value is passed in.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class DoubleValue : DataValue<double>
    {
        public DoubleValue() : base(Datatype.Double)
        {
            
        }

        public DoubleValue(double value) : base(Datatype.Double)
        {
            Value = value;
        }
    }
}
