// Stand-in for the FDT 2 standard library type Fdt.Dtm.AccessControl.IDeviceCustomConfiguration: custom access settings of the device type.
namespace Fdt.Dtm.AccessControl
{
    public interface IDeviceCustomConfiguration
    {
    }
}
