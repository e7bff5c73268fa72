/*
 * Defines a HART read command addressed by a single index byte, with the reply accepted only as a
 * byte array longer than two bytes.
 */
using System;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    public class ReadByIndexCommand : HartReadCommand
    {
        /// <summary>
        /// The one byte of the request payload, fixed at construction.
        /// </summary>
        public Byte Index { get; private set; }

        public ReadByIndexCommand(string symbolId, byte index)
            : base(symbolId)
        {
            this.Index = index;
        }

        public override DataValue GetSendData()
        {
            return new BinaryByteArrayValue(new Byte[] { Index });
        }

        /// <summary>
        /// Returns value untouched when it is a BinaryByteArrayValue whose length exceeds two. A
        /// null input, a value that is not a byte array, or a short reply (for example one byte)
        /// all map to null.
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
