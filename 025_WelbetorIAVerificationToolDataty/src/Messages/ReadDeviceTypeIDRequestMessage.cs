using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Asks for the device type, id and revision; the answer is a ReadDeviceTypeIDResponseMessage.
    /// </summary>
    public partial class ReadDeviceTypeIDRequestMessage:VerificationToolRequestMessage
    {
    }
}
