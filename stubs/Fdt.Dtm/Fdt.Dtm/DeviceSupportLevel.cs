// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceSupportLevel: how closely a DTM supports a device identity.
namespace Fdt.Dtm
{
    public enum DeviceSupportLevel
    {
        VersionAndManufacturerSpecific
    }
}
