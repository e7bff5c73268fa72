// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.TypeConfiguration: base of the type configurations a DTM returns.
namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public abstract class TypeConfiguration : ITypeConfiguration
    {
        protected TypeConfiguration(IdentityInfo identity, DatasetFormatId datasetFormatId)
        {
            Identity = identity;
            DatasetFormatId = datasetFormatId;
        }

        public IdentityInfo Identity { get; set; }

        public DatasetFormatId DatasetFormatId { get; set; }

        public FdtList<BusCategory> BusCategories { get; set; }
    }
}
