using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;

namespace Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands.ResponseParser
{
    /// <summary>
    /// Cuts the bytes of one parameter out of a command response, reversed when Reverse is set.
    /// </summary>
    public class ReadResponseParser : IReadResponseParser
    {
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }
        public bool Reverse { get; set; }

        public ReadResponseParser(int resStart, byte resLength, bool reverse = true)
        {
            ByteOffset = resStart + 2; //resStart is the response offset without command and status,+ 2 will shift to value start without command and status
            ByteSize = resLength;
            Reverse = reverse;
        }

        /// <summary>
        /// A value that is not a byte array gives null.
        /// </summary>
        public virtual DataValue Parse(DataValue value)
        {
            var byteArrayValue = value as BinaryByteArrayValue;
            if (byteArrayValue == null || byteArrayValue.Value == null)
            {
                return null;
            }
            var bytes = byteArrayValue.Value.Skip(ByteOffset).Take(ByteSize);
            return new BinaryByteArrayValue((Reverse ? bytes.Reverse() : bytes).ToArray());
        }
    }
}
