/*
 * Builds a HART read command that sends a 16-bit parameter id and filters the reply. GetSendData
 * serialises the id with its byte order reversed from BitConverter's. ParseResponseData passes a
 * reply on only when it holds more than two bytes.
 */
using System;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.Common.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands
{
    public class ReadByPrameterIdCommand : HartReadCommand
    {
        public ushort ParameterId { get; private set; }
        public ReadByPrameterIdCommand(string symbolId, ushort parameterId)
            : base(symbolId)
        {
            this.ParameterId = parameterId;
        }

        public override DataValue GetSendData()
        {
            // BitConverter follows machine byte order; on a little-endian machine 0x1234 gives
            // [0x34, 0x12], reversed to [0x12, 0x34].
            byte[] prameterId = BitConverter.GetBytes(ParameterId);
            return new BinaryByteArrayValue(prameterId.Reverse().ToArray());
        }

        public override DataValue ParseResponseData(DataValue value)
        {
            DataValue dealValue = null;
            dealValue = value;
            // A null reply returns null unchanged.
            if (dealValue != null)
            {
                BinaryByteArrayValue binaryValue = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
                if (binaryValue == null)
                {
                    dealValue = null;
                    return dealValue;
                }
                else
                {
                    // Replies of two bytes or fewer become null; a three-byte reply passes
                    // through.
                    if (binaryValue.Value.Count() <= 2)
                    {
                        dealValue = null;
                        return dealValue;
                    }
                }
            }

            // The original value object is returned, not the copy made above.
            return dealValue;
        }
    }
}
