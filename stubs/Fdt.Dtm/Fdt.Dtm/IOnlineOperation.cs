// Stand-in for the FDT 2 standard library type Fdt.Dtm.IOnlineOperation: the online operations (upload, download) a DTM offers.
namespace Fdt.Dtm
{
    public interface IOnlineOperation
    {
    }
}
