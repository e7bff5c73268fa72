// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.Hart.HartDeviceScanInfo: what a HART scan found about one device: its address, identification and physical layer.
using System;
using System.Runtime.Serialization;
using Fdt.Hart;

namespace Fdt.Dtm.Network.Hart
{
    [DataContract]
    public class HartDeviceScanInfo
    {
        public HartDeviceScanInfo(Guid protocolId, HartDeviceAddress deviceAddress, int manufacturerId, int deviceType, int deviceRevision, int softwareRevision, int hardwareRevision, int universalRevision, int deviceId, int distributorId, int profile, PhysicalLayer physicalLayer, int deviceFlags)
        {
            ProtocolId = protocolId;
            DeviceAddress = deviceAddress;
            ManufacturerId = manufacturerId;
            DeviceType = deviceType;
            DeviceRevision = deviceRevision;
            SoftwareRevision = softwareRevision;
            HardwareRevision = hardwareRevision;
            UniversalRevision = universalRevision;
            DeviceId = deviceId;
            DistributorId = distributorId;
            Profile = profile;
            PhysicalLayer = physicalLayer;
            DeviceFlags = deviceFlags;
        }

        [DataMember] public Guid ProtocolId { get; set; }
        [DataMember] public HartDeviceAddress DeviceAddress { get; set; }
        [DataMember] public int ManufacturerId { get; set; }
        [DataMember] public int DeviceType { get; set; }
        [DataMember] public int DeviceRevision { get; set; }
        [DataMember] public int SoftwareRevision { get; set; }
        [DataMember] public int HardwareRevision { get; set; }
        [DataMember] public int UniversalRevision { get; set; }
        [DataMember] public int DeviceId { get; set; }
        [DataMember] public int DistributorId { get; set; }
        [DataMember] public int Profile { get; set; }
        [DataMember] public PhysicalLayer PhysicalLayer { get; set; }
        [DataMember] public int DeviceFlags { get; set; }
    }
}
