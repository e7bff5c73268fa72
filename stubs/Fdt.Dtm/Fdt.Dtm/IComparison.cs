// Stand-in for the FDT 2 standard library type Fdt.Dtm.IComparison: the comparison of the DTM dataset with the device.
namespace Fdt.Dtm
{
    public interface IComparison
    {
    }
}
