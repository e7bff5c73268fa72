// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceTypeCheckResult: the outcome of checking that the connected device matches the DTM.
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public enum DeviceTypeCheckResult
    {
        [EnumMember] CheckNotPerformYet,
        [EnumMember] DeviceTypeNotChecked,
        [EnumMember] DeviceDetected,
        [EnumMember] Failure,
        [EnumMember] Match,
        [EnumMember] Mismatch,
        [EnumMember] DifferentDeviceType,
        [EnumMember] ObviouslyInappropriate,
        [EnumMember] Unsupported,
        [EnumMember] Unverified,
        [EnumMember] Available,
        [EnumMember] TargetDevice,
        [EnumMember] BackupDeviceByDD
    }
}
