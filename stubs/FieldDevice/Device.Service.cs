// Stands in for the field device: the device-specific commands of the service modules' transmitters beside its HART
// face (Device.Hart.cs). A block write (BlockWrites) replaces the whole answer of a read command that takes no request
// data with its request, as the EJA's 171 writes the analog output range limits that 170 reads; a clear
// (ClearCommands) sets such an answer to zeros from a given byte on, as the EJA's 186 clears the recover count that
// 185 reads, or the EJX910's 225 the recover count in byte 3 of 205's answer. Both are refused while write
// protected; the answers themselves are loaded with SetHartData.
namespace FieldDevice
{
    using System.Collections.Generic;
    using System.Linq;

    public partial class Device
    {
        /// <summary>
        /// Device-specific write command -> read command (no request data) whose answer it replaces with its request.
        /// </summary>
        public Dictionary<int, int> BlockWrites { get; } = new Dictionary<int, int>();

        /// <summary>
        /// Device-specific command (no data) -> read command (no request data) whose answer it sets to zeros from the
        /// given byte on.
        /// </summary>
        public Dictionary<int, (int Read, int From)> ClearCommands { get; } = new Dictionary<int, (int Read, int From)>();

        /// <summary>
        /// Answers a block write or a clear; false for any other command.
        /// </summary>
        private bool ServiceCommand(int command, byte[] request, List<byte> r, out int code)
        {
            int read;
            byte[] stored;
            code = Success;
            if (BlockWrites.TryGetValue(command, out read))
            {
                hartData.TryGetValue(HartKey(read, null), out stored);
                if (WriteProtected)
                    code = InWriteProtectMode;
                else if (request.Length == 0 || stored != null && request.Length < stored.Length)
                    code = TooFewDataBytes;
                else
                {
                    hartData[HartKey(read, null)] = request.Take(stored == null ? request.Length : stored.Length).ToArray();
                    ConfigChangeCounter++;
                    r.AddRange(hartData[HartKey(read, null)]);
                }
                return true;
            }
            (int Read, int From) clear;
            if (ClearCommands.TryGetValue(command, out clear))
            {
                if (!hartData.TryGetValue(HartKey(clear.Read, null), out stored))
                    code = CommandNotImplemented;
                else if (WriteProtected)
                    code = InWriteProtectMode;
                else
                    hartData[HartKey(clear.Read, null)] = stored.Take(clear.From).Concat(new byte[stored.Length - clear.From]).ToArray();
                return true;
            }
            return false;
        }
    }
}
