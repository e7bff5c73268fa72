// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.IInstanceData: the data stored in the DTM instance (offline dataset), read and written by id.
namespace Fdt.Dtm.DataAccess
{
    public interface IInstanceData : IData
    {
    }
}
