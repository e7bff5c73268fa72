/*
 * Carries a BitArray as a DataValue tagged Datatype.BinaryBitArray. BitArray is registered as a
 * known type so the serializer can handle the generic Value member.
 */
using System.Collections;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [KnownType(typeof(BitArray))]
    [DataContract]
    public class BinaryBitArrayValue : DataValue<BitArray>
    {
        public BinaryBitArrayValue() : base(Datatype.BinaryBitArray)
        {
            
        }

        public BinaryBitArrayValue(BitArray value) : base(Datatype.BinaryBitArray)
        {
            Value = value;
        }
    }
}
