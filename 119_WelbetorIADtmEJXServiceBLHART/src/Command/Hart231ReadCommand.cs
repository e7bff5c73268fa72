/*
 * Builds a read command whose request payload is a single record-index byte, and filters the
 * device reply. The index is fixed at construction, and the symbol id goes to the base class. Only
 * a byte-array response is passed on; anything else becomes null.
 */
using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART.Command
{
    public class Hart231ReadCommand : HartReadCommand
    {
        public byte RecordIndex { get; private set; }

        public Hart231ReadCommand(string symbolId, byte recordIndex)
            : base(symbolId)
        {
            this.RecordIndex = recordIndex;
        }

        public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData()
        {
            // The request is exactly one byte, so any record index from 0 to 255 is sent as is.
            var bytes = new byte[1] { RecordIndex };
            return new BinaryByteArrayValue(bytes);
        }

        //
        // Summary:
        //     Parses the response data of the command into a datatype.
        //
        // Parameters:
        //   value:
        //     The value to parse.
        //
        // Returns:
        //     The parsed value.
        public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue ParseResponseData(DataValue value)
        {
            DataValue result = null;
            result = value;
            if (result != null)
            {
                // A response of another type, or a byte array of zero, one or two bytes, yields
                // null; a three-byte reply, for example, is kept.
                var binaryByteArrayValue = value as BinaryByteArrayValue;
                if (binaryByteArrayValue != null)
                {
                    var bytes = new BinaryByteArrayValue(binaryByteArrayValue.Value);
                    if (bytes == null)
                    {
                        result = null;
                    }
                    else if (bytes.Value.Count() <= 2)
                    {
                        result = null;
                    }
                }
                else
                {
                    result = null;
                }
            }
            // Returns the value passed in, not the wrapper built from it.
            return result;
        }
    }
}
