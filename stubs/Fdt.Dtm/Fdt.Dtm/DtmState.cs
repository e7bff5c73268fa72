// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmState: the life-cycle state of a DTM (no value is named by the callers yet).
namespace Fdt.Dtm
{
    public enum DtmState
    {
    }
}
