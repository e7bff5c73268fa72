// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.ITypeConfiguration: one type (device type) a DTM supports.
namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public interface ITypeConfiguration
    {
        IdentityInfo Identity { get; }

        DatasetFormatId DatasetFormatId { get; }

        /// <summary>The protocols the device type communicates with.</summary>
        FdtList<BusCategory> BusCategories { get; }
    }
}
