// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmDataSubset: one named byte block of a DTM dataset.
namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmDataSubset
    {
        byte[] ReadData();

        void WriteData(byte[] data);
    }
}
