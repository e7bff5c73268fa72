/*
 * Defines a HART read command that sends one selector byte and accepts a reply only when it is a
 * byte array longer than two bytes.
 */
using System;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    public class Hart195ReadCommand:HartReadCommand
    {
        /// <summary>
        /// Set once in the constructor and sent as the entire request payload.
        /// </summary>
        public Byte TP2Index { get; private set; }

        public Hart195ReadCommand(string symbolId, Byte tp2Index)
            : base(symbolId)
        {
            this.TP2Index = tp2Index;
        }

        public override DataValue GetSendData()
        {
            return new BinaryByteArrayValue(new Byte[] { TP2Index });
        }

        /// <summary>
        /// Hands back the incoming value object itself when it is a BinaryByteArrayValue holding
        /// three or more bytes. A null input, any other DataValue type, or a reply of zero to two
        /// bytes gives null, so a two-byte reply such as 0x01 0x02 is rejected.
        /// </summary>
        public override DataValue ParseResponseData(DataValue value)
        {
            DataValue result = null;
            result = value;
            if (result != null)
            {
                if (value is BinaryByteArrayValue)
                {
                    var array = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
                    if (array == null)
                    {
                        result = null;
                    }
                    else if (array.Value.Count<Byte>() > 2)
                    {
                    }
                    else
                    {
                        result = null;
                    }
                }
                else
                {
                    result = null;
                }
            }
            return result;
        }
    }
}
