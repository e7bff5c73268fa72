// Stand-in for the FDT 2 standard library type Fdt.Dtm.Ui.DataSource: where the values a DTM user interface shows come from.
namespace Fdt.Dtm.Ui
{
    public enum DataSource
    {
        Dataset,
        Device
    }
}
