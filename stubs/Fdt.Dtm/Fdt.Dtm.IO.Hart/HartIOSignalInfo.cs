// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.Hart.HartIOSignalInfo: the HART part of an IO signal: which device variable it carries.
using System.Runtime.Serialization;

namespace Fdt.Dtm.IO.Hart
{
    [DataContract]
    public class HartIOSignalInfo : ProtocolIOSignalInfo
    {
        public enum VariableAssignment
        {
            PV,
            SV,
            TV,
            QV,
            DeviceVariable
        }

        public HartIOSignalInfo(VariableAssignment deviceVariableAssignment, int deviceVariableCode)
        {
            DeviceVariableAssignment = deviceVariableAssignment;
            DeviceVariableCode = deviceVariableCode;
        }

        [DataMember]
        public VariableAssignment DeviceVariableAssignment { get; set; }

        [DataMember]
        public int DeviceVariableCode { get; set; }
    }
}
