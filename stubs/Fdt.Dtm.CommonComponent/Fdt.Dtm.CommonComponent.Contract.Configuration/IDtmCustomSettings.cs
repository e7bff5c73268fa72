// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.IDtmCustomSettings: the DTM's own settings handed to it at initialization.
namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public interface IDtmCustomSettings
    {
    }
}
