// Stand-in for the FDT 2 standard library type Fdt.Dtm.DatasetState: whether the DTM instance starts with a new, opened or updated dataset.
namespace Fdt.Dtm
{
    public enum DatasetState
    {
        New,
        Open,
        Updated,
        ForceUpdated,
        CreatedByUser,
        NotModified,
        Modified,
        PartiallyModified,
        DatasetCreate,
        DatasetLoad,
        DatasetRestore,
        NoDataset
    }
}
