// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.CompatibleDatasetFormat: a dataset format (by the ProgId of the DTM that wrote it) this DTM can load.
namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public class CompatibleDatasetFormat
    {
        public CompatibleDatasetFormat(string progId)
        {
            ProgId = progId;
        }

        public string ProgId { get; set; }
    }
}
