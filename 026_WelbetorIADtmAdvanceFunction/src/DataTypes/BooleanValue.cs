/*
 * Carries a bool as a DataValue tagged Datatype.Boolean. The parameterless constructor leaves it
 * false.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class BooleanValue : DataValue<bool>
    {
        public BooleanValue() : base(Datatype.Boolean)
        {
            
        }

        public BooleanValue(bool value) : base(Datatype.Boolean)
        {
            Value = value;
        }
    }
}
