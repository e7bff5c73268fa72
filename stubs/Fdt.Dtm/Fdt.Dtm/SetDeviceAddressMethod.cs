// Stand-in for the FDT 2 standard library type Fdt.Dtm.SetDeviceAddressMethod: how a parent DTM sets the addresses of its children.
namespace Fdt.Dtm
{
    public enum SetDeviceAddressMethod
    {
        Online,
        Offline
    }
}
