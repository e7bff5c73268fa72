/*
 * Prepares a HART write of a text value in packed ASCII. SetValue pads the string, packs it into
 * bytes and stores them in Value, and GetSendData then sends those bytes. Every reply is accepted
 * as success.
 */
using System.Linq;
using System.Collections.Generic;
using Welbetor.IA.Dtm.VerificationTool.Common.Hart;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Text;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands
{
    public class WritePackedASCIICommand : HartWriteCommand
    {

        public WritePackedASCIICommand(string symbolId)
            : base(symbolId)
        {
        }

        public override bool ParseResponseData(DataValue value)
        {
            return true;
        }

        public DataValue Value { get; set; }

        public override bool SetValue(DataValue value)
        {
            StringValue svalue = value as StringValue;
            if (svalue != null && svalue.Value != null)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(svalue.Value);
                // Padding with spaces to a multiple of four characters yields whole 4-to-3 groups.
                // For example, "ABCDE" becomes 8 characters and packs to 6 bytes.
                while (builder.Length % 4 != 0)
                {
                    builder.Append(" ");
                }
                Value = new BinaryByteArrayValue(PackAsciiString(builder.ToString()));
                return true;
            }
            // A non-string value or null text returns false and leaves Value unchanged.
            return false;
        }

        private byte[] PackAsciiString(string value)
        {
            // The length is a multiple of 4 here, so packedLength is a multiple of 3 as the
            // converter requires. An empty string gives 0, which the converter rejects with
            // ArgumentNullException.
            int packedLength = (3 * value.Length) / 4;
            byte[] packBytes = new byte[packedLength];
            HartDataConverter.PackAsciiString(packedLength, 0, packBytes, value);
            return packBytes;
        }

        public override DataValue GetSendData()
        {
            List<byte> bytes = new List<byte>();

            // Value must already hold packed bytes from a successful SetValue, or this throws.
            bytes.AddRange((Value as BinaryByteArrayValue).Value);

            return new BinaryByteArrayValue(bytes.ToArray());
        }
       
    }
}
