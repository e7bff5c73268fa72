/*
 * Carries an int as a DataValue tagged Datatype.Int, zero unless a value is passed in.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class IntValue : DataValue<int>
    {
        public IntValue() : base(Datatype.Int)
        {
            
        }

        public IntValue(int value) : base(Datatype.Int)
        {
            Value = value;
        }
    }
}
