/*
 * Supplies the FDT frame with this DTM's identity, its compatible dataset format and the device
 * types it supports. The device types come from the entries that DtmConfigurationList reads while
 * this object is constructed. The type list is built on the first call to either GetDeviceTypes or
 * GetDeviceType and is then cached in _TypeConfigurations, so later calls return the same objects.
 * Each configuration entry becomes one HART DeviceTypeConfiguration whose ident info carries the
 * parsed vendor, device, classification and manufacturer ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;

using Fdt.Dtm.Hart;
using Fdt.Hart;

namespace DeviceDtm.Dtm.Configuration
{
    [DtmConfiguration(@"Welbetor\DeviceDtm\")]
    [DeadlockDetectionTimeout(20000)]
    public class DtmConfiguration : IDtmConfiguration
    {
        private string DtmId = "{B123230D-540D-4D02-BA52-708EFB06994A}";
        private string DtmName = "FDT2 Welbetor Device Dtm";
        private string DtmVendor = "WELBETOR";
        private List<TypeConfiguration> _TypeConfigurations;
        /// <summary>
        /// Created by the field initializer, so the XML file is read once per DtmConfiguration
        /// instance, before Initialize or any other member runs.
        /// </summary>
        private DtmConfigurationList ConfigurationList = new DtmConfigurationList();

        public void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger)
        {
        }

        public IEnumerable<TypeConfiguration> GetDeviceTypes(ProgressCallback progressCallback)
        {
            if (_TypeConfigurations == null)
            {
                _TypeConfigurations = CreateDeviceTypeList();
            }
            return _TypeConfigurations;
        }

        public TypeConfiguration GetDeviceType(Guid identifier)
        {
            if (_TypeConfigurations == null)
            {
                _TypeConfigurations = CreateDeviceTypeList();
            }
            // First throws InvalidOperationException when no type has this Guid, for example when
            // the XML could not be loaded and the list is empty.
            TypeConfiguration TC = _TypeConfigurations.First(tc => (tc.Identity.Id) == identifier);
            return TC;
        }

        public IdentityInfo DtmIdentity
        {
            // Builds a new IdentityInfo on every read from the three fixed strings above.
            get { return new IdentityInfo(DtmId, DtmName, DtmVendor); }
        }

        public IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats
        {
            get
            {
                return new List<CompatibleDatasetFormat>() { new CompatibleDatasetFormat("WelbetorUDTM.DTM.1") };
            }
        }

        private List<TypeConfiguration> CreateDeviceTypeList()
        {
            int? intVendorId;
            int? intDeviceId;
            int? intClassificationId;
            int? intManufacturerId;

            List<TypeConfiguration> typeConfigurationsList = new List<TypeConfiguration>();

            BusCategory busCategory = HartBasicInfo.CreateBusCategory(BusCategory.CategoryType.WiredTechnology);

            // Every type gets device revision 1, and the remaining revision slots in the HART
            // ident all use 0.
            DeviceIdentValue<int?> deviceRevision = new DeviceIdentValue<int?>(1);
            DeviceIdentValue<int?> defaultRevision = new DeviceIdentValue<int?>(0);

            foreach (DtmConfigurationItem item in ConfigurationList.list)
            {
                // Reset for each entry so that values from the previous entry never carry over;
                // the manufacturer id starts at 5.
                intVendorId = 0;
                intDeviceId = 0;
                intClassificationId = 0;
                intManufacturerId = 5;

                try
                {
                    // The ids are hex strings, so "1A" gives 26 and "1A2B" gives 6699. Text that
                    // is not hex, or that is too long for an int, throws.
                    intVendorId = Convert.ToInt32(item.VendorId, 16);
                    intDeviceId = Convert.ToInt32(item.DeviceId, 16);
                    intClassificationId = (int)item.ClassificationId;

                    // A device id of 0x100 (256) or more switches the manufacturer id to 7. If a
                    // conversion above threw, this line is never reached and the manufacturer id
                    // stays 5.
                    if (intDeviceId > 0xFF)
                    {
                        intManufacturerId = 7;
                    }
                }
                catch (Exception)
                {
                    // On any conversion failure, the entry is still added, with vendor 55, device
                    // 0 and classification 0.
                    intVendorId = 55;
                    intDeviceId = 0;
                    intClassificationId = 0;
                }

                HartDeviceIdentInfo hardwareDevIdentInfo = new HartDeviceIdentInfo(HartBasicInfo.ProtocolId,
                    new DeviceIdentValue<int?>(intVendorId), new DeviceIdentValue<int?>(intDeviceId),
                    deviceRevision, defaultRevision, defaultRevision, defaultRevision, defaultRevision,
                    new DeviceIdentValue<int?>(intClassificationId), new DeviceIdentValue<int?>(intManufacturerId));
                DeviceIdentInfo<HartDeviceIdentInfo> deviceIdentInfo = new DeviceIdentInfo<HartDeviceIdentInfo>(DeviceSupportLevel.VersionAndManufacturerSpecific, hardwareDevIdentInfo);

                // new Guid(item.DatasetFormatId) sits outside the try block, so a dataset id that
                // is not a Guid throws out of the whole list build and no list is cached.
                DeviceTypeConfiguration deviceTypeCfg = new DeviceTypeConfiguration(DeviceTypeCategory.DeviceType,
                    item.GetIdentityInfo(), new DatasetFormatId(new Guid(item.DatasetFormatId)), busCategory,
                    CommunicationCapability.OnlineCommunication,
                    new DeviceClassification(item.ClassificationId));

                deviceTypeCfg.AddDeviceIdentInfo(HartBasicInfo.CreateBusCategory(BusCategory.CategoryType.WiredTechnology), deviceIdentInfo);

                typeConfigurationsList.Add(deviceTypeCfg);
            }

            return typeConfigurationsList;
        }
    }
}
