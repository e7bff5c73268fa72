// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceIdentInfo<T>: a device identity of one protocol (T) with its support level.
namespace Fdt.Dtm
{
    public class DeviceIdentInfo<T> : DeviceIdentInfo
    {
        public DeviceIdentInfo(DeviceSupportLevel supportLevel, T identInfo) : base(supportLevel)
        {
            IdentInfo = identInfo;
        }

        public T IdentInfo { get; set; }
    }
}
