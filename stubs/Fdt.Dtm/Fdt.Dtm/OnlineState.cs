// Stand-in for the FDT 2 standard library type Fdt.Dtm.OnlineState: the online state of a DTM (no value is named by the callers yet).
namespace Fdt.Dtm
{
    public enum OnlineState
    {
    }
}
