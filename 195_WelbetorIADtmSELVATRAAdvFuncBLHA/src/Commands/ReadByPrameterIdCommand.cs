/*
 * Defines a HART read command keyed by a 16-bit parameter ID sent as two bytes, with the same
 * more-than-two-bytes check on the reply.
 */
using System;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    public class ReadByPrameterIdCommand : HartReadCommand
    {
        public UInt16 ParameterId { get; private set; }

        public ReadByPrameterIdCommand(string symbolId, UInt16 parameterId)
            : base(symbolId)
        {
            this.ParameterId = parameterId;
        }

        /// <summary>
        /// BitConverter emits bytes in host byte order and Reverse flips them. On a little-endian
        /// host, ID 258 (0x0102) therefore goes out as 0x01 0x02, most significant byte first.
        /// </summary>
        public override DataValue GetSendData()
        {
            return new BinaryByteArrayValue(BitConverter.GetBytes(ParameterId).Reverse().ToArray());
        }

        /// <summary>
        /// Returns the input itself for a byte array of three or more bytes and null for anything
        /// else, including a null input.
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
