// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceIdentInfo: base of the protocol-specific device identities a device type supports.
namespace Fdt.Dtm
{
    public abstract class DeviceIdentInfo
    {
        protected DeviceIdentInfo(DeviceSupportLevel supportLevel)
        {
            SupportLevel = supportLevel;
        }

        public DeviceSupportLevel SupportLevel { get; set; }
    }
}
