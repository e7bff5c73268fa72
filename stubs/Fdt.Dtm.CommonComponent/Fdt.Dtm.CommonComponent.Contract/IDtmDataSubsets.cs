// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmDataSubsets: the named byte blocks of a DTM dataset.
namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmDataSubsets
    {
        bool TryGetValue(string key, out IDataSubset dataSubset);

        void Add(string key, byte[] data);

        bool Remove(string key);
    }
}
