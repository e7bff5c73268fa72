/*
 * Builds a one-byte read command from SendCode and cuts a fixed slice out of the device's reply.
 * The constructor turns the caller's response start into ByteOffset by adding 2. ParseResponseData
 * returns ByteSize bytes from that offset only when the reply's first byte is zero, and null
 * otherwise.
 */
using System;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Service.BL.Hart;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters.ReadCommands
{
    public class SendReadCommand : HartReadCommand
    {

        public byte SendCode { get; set; }
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }

        public override int GetByteSize()
        {
            return ByteSize;
        }

        public SendReadCommand(string symbolId, byte sendCode, int resStart, byte resLength) : base(symbolId)
        {
            this.SendCode = sendCode;
            // Example: resStart 3 and resLength 4 give ByteOffset 5, so ParseResponseData returns
            // reply bytes 5 through 8.
            this.ByteOffset = resStart + 2;
            this.ByteSize = resLength;
        }

        public override DataValue GetSendData()
        {
            return new BinaryByteArrayValue(new byte[] { SendCode });
        }

        /// <summary>
        /// parse TransferData
        /// </summary>
        /// <param name="value">Data to be parsed or else</param>
        public override DataValue ParseResponseData(DataValue value)
        {
            try
            {

                var binaryByteArrayValue = value as BinaryByteArrayValue;
                if (CheckResponseData(binaryByteArrayValue.Value.ToArray()))
                {
                    // Skip and Take stop at the array end, so a short reply yields fewer than
                    // ByteSize bytes instead of an error.
                    return new BinaryByteArrayValue(binaryByteArrayValue.Value.Skip(this.ByteOffset).Take(this.ByteSize).ToArray());
                }
            }
            catch (Exception ex)
            {
                ex.GetType();
            }
            // A value that is not a BinaryByteArrayValue, or an empty reply, raises inside the try
            // and also ends here as null.
            return null;
        }

        private bool CheckResponseData(byte[] responseBytes)
        {
            if (responseBytes[0] != 0)
            {
                return false;
            }
            return true;
        }
    }
}
