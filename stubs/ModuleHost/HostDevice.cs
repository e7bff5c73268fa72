// Stands in for the old frame's module host: the field device on its HART line, the field device stand-in set up as
// a pressure transmitter (PV 12.5 kPa over a range of 0 to 100 kPa, loop current 6 mA).
namespace ModuleHost
{
    using FieldDevice;

    public static class HostDevice
    {
        public static Device Create()
        {
            var device = new Device
            {
                ManufacturerId = 0x37,
                DeviceType = 0x3751,
                DeviceRevision = 1,
                DeviceId = 0x123456,
                Tag = "PT-101",
                RangeUnit = 12,
                LowerRange = 0,
                UpperRange = 100,
            };
            device.PV.Unit = 12;
            device.PV.Value = 12.5f;
            return device;
        }
    }
}
