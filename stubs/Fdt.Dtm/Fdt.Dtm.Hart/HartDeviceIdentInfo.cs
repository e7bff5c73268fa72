// Stand-in for the FDT 2 standard library type Fdt.Dtm.Hart.HartDeviceIdentInfo: the identity of a HART device type.
using System;

namespace Fdt.Dtm.Hart
{
    public class HartDeviceIdentInfo
    {
        public HartDeviceIdentInfo(Guid protocolId, DeviceIdentValue<int?> manufacturerId, DeviceIdentValue<int?> deviceType,
            DeviceIdentValue<int?> deviceRevision, DeviceIdentValue<int?> softwareRevision, DeviceIdentValue<int?> hardwareRevision,
            DeviceIdentValue<int?> physicalSignalingCode, DeviceIdentValue<int?> deviceFlags, DeviceIdentValue<int?> deviceProfile,
            DeviceIdentValue<int?> protocolRevision)
        {
            ProtocolId = protocolId;
            ManufacturerId = manufacturerId;
            DeviceType = deviceType;
            DeviceRevision = deviceRevision;
            SoftwareRevision = softwareRevision;
            HardwareRevision = hardwareRevision;
            PhysicalSignalingCode = physicalSignalingCode;
            DeviceFlags = deviceFlags;
            DeviceProfile = deviceProfile;
            ProtocolRevision = protocolRevision;
        }

        public Guid ProtocolId { get; set; }

        public DeviceIdentValue<int?> ManufacturerId { get; set; }

        public DeviceIdentValue<int?> DeviceType { get; set; }

        public DeviceIdentValue<int?> DeviceRevision { get; set; }

        public DeviceIdentValue<int?> SoftwareRevision { get; set; }

        public DeviceIdentValue<int?> HardwareRevision { get; set; }

        public DeviceIdentValue<int?> PhysicalSignalingCode { get; set; }

        public DeviceIdentValue<int?> DeviceFlags { get; set; }

        public DeviceIdentValue<int?> DeviceProfile { get; set; }

        public DeviceIdentValue<int?> ProtocolRevision { get; set; }
    }
}
