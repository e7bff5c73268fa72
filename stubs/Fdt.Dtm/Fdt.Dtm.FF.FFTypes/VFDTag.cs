// Stand-in for the FDT 2 standard library type Fdt.Dtm.FF.FFTypes.VFDTag: names a virtual field device of a FOUNDATION fieldbus device.
namespace Fdt.Dtm.FF.FFTypes
{
    public class VFDTag
    {
    }
}
