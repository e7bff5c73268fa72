using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Service.BL.Hart;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters.ReadCommands
{
    /// @brief Defines HART Command Execution function to only get response data
    public class JustReadCommand : HartReadCommand
    {
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }

        /// @brief Initializes a new instance of the JustReadCommand class.
        /// @param[in] symbolId Symbol of HART Command.
        /// @param[in] resStart Start of parsing response Byte data
        /// @param[in] resLength Length of parsing response Byte data
        public JustReadCommand(string symbolId, int resStart, byte resLength)
            : base(symbolId)
        {
            // The 2 bytes at the start of the response are skipped, so every resStart counts from
            // after them. For example, with resStart 21 the slice begins at byte 23.
            ByteOffset = resStart + 2;
            ByteSize = resLength;
        }

        /// @brief Gets send data (Any Data)
        /// @return Data to send.
        public override DataValue GetSendData()
        {
            // This command sends no real payload. A single zero byte is sent only because some
            // send data is required.
            byte[] b_data = new byte[1];
            return new BinaryByteArrayValue(b_data);
        }

        /// @brief Parse Response data to string
        /// @param[in] value Response data
        /// @return Data after parsing
        public override DataValue ParseResponseData(DataValue value)
        {
            try
            {
                BinaryByteArrayValue cast_val = value as BinaryByteArrayValue;
                // If the response is shorter than ByteOffset plus ByteSize, the slice comes back
                // short or empty rather than throwing an error.
                return new BinaryByteArrayValue(cast_val.Value.Skip(ByteOffset).Take(ByteSize).ToArray());
            }
            catch(System.Exception ex){ex.GetType();}

            return null;
        }

        /// @brief Get View, Edit, Save Data Size
        /// @return Data to send.
        public override int GetByteSize()
        {
            // This reports the size of the field, not the size of the whole response.
            return ByteSize;
        }
    }
}
