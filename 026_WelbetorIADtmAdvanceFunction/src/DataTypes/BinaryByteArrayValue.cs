/*
 * Carries a byte array as a DataValue tagged Datatype.BinaryByteArray. Value is null unless an
 * array is passed to the constructor.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class BinaryByteArrayValue : DataValue<byte[]>
    {
        public BinaryByteArrayValue() : base(Datatype.BinaryByteArray)
        {
            
        }

        public BinaryByteArrayValue(byte[] value) : base(Datatype.BinaryByteArray)
        {
            Value = value;
        }
    }
}
