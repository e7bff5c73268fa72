// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceIdentValue<T>: one value of a device identity.
namespace Fdt.Dtm
{
    public class DeviceIdentValue<T>
    {
        public DeviceIdentValue(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
