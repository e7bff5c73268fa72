// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartStatus: the two status bytes of a HART response: the command status (response code; none when the device did not answer) and the field device status.
using System.Runtime.Serialization;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartStatus
    {
        public HartStatus(byte? commandStatus, byte deviceStatus)
        {
            CommandStatus = commandStatus;
            DeviceStatus = deviceStatus;
        }

        [DataMember]
        public byte? CommandStatus { get; set; }

        [DataMember]
        public byte DeviceStatus { get; set; }
    }
}
