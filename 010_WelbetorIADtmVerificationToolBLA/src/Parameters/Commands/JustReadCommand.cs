using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.Common.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands
{
    /// <summary>
    /// Reads a HART command that takes no request data: the command is sent with an empty data field.
    /// </summary>
    public class JustReadCommand : HartReadCommand
    {
        public JustReadCommand(string symbolId)
            : base(symbolId)
        {
        }

        /// <summary>
        /// The request carries no payload bytes.
        /// </summary>
        public override DataValue GetSendData()
        {
            return new BinaryByteArrayValue(new byte[] { });
        }

        /// <summary>
        /// Only a byte-array response longer than two bytes carries a value; anything else gives null.
        /// </summary>
        public override DataValue ParseResponseData(DataValue value)
        {
            BinaryByteArrayValue binaryValue = value as BinaryByteArrayValue;
            if (binaryValue == null || binaryValue.Value == null || binaryValue.Value.Count() <= 2)
            {
                return null;
            }

            return value;
        }
    }
}
