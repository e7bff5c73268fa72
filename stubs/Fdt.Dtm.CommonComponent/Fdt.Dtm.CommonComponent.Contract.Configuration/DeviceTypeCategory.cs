// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.DeviceTypeCategory: what kind of type a type configuration describes.
namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public enum DeviceTypeCategory
    {
        DeviceType
    }
}
