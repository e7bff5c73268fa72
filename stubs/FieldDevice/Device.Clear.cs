// Stands in for the field device: its device-specific clearing commands (HART face). A clearing command resets the value
// that a read command answers (the recover count that command 225 reads on this maker's devices is cleared by command
// 226): every data byte of that read's stored answer goes to 0. Refused while write protected.
using System.Collections.Generic;
using System.Linq;

namespace FieldDevice
{
    public partial class Device
    {
        /// <summary>Clearing command -> the read command (with an empty request) whose answer it resets.</summary>
        public Dictionary<int, int> ClearCommands { get; } = new Dictionary<int, int>();

        private bool Clear(int command, out int code)
        {
            int read;
            code = Success;
            if (!ClearCommands.TryGetValue(command, out read))
                return false;
            byte[] stored;
            if (WriteProtected)
                code = InWriteProtectMode;
            else if (hartData.TryGetValue(HartKey(read, new byte[0]), out stored))
                hartData[HartKey(read, new byte[0])] = stored.Select(b => (byte)0).ToArray();
            return true;
        }
    }
}
