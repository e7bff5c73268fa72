// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.DeviceTypeConfiguration: a device type with its bus, capability, classification and the device identities it matches.
using System.Collections.Generic;

namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public class DeviceTypeConfiguration : TypeConfiguration
    {
        public DeviceTypeConfiguration(DeviceTypeCategory category, IdentityInfo identity, DatasetFormatId datasetFormatId,
            BusCategory busCategory, CommunicationCapability communicationCapability, DeviceClassification deviceClassification)
            : base(identity, datasetFormatId)
        {
            Category = category;
            BusCategory = busCategory;
            BusCategories = new FdtList<BusCategory> { busCategory };
            CommunicationCapability = communicationCapability;
            DeviceClassification = deviceClassification;
            DeviceIdentInfos = new List<KeyValuePair<BusCategory, DeviceIdentInfo>>();
        }

        public DeviceTypeCategory Category { get; set; }

        public BusCategory BusCategory { get; set; }

        public CommunicationCapability CommunicationCapability { get; set; }

        public DeviceClassification DeviceClassification { get; set; }

        public List<KeyValuePair<BusCategory, DeviceIdentInfo>> DeviceIdentInfos { get; private set; }

        public void AddDeviceIdentInfo(BusCategory busCategory, DeviceIdentInfo deviceIdentInfo)
        {
            DeviceIdentInfos.Add(new KeyValuePair<BusCategory, DeviceIdentInfo>(busCategory, deviceIdentInfo));
        }
    }
}
