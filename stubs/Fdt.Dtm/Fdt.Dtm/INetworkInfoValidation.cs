// Stand-in for the FDT 2 standard library type Fdt.Dtm.INetworkInfoValidation: the check of the network settings of a DTM against its parent.
namespace Fdt.Dtm
{
    public interface INetworkInfoValidation
    {
    }
}
