// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDataSubset: one named byte block of a DTM dataset.
namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDataSubset
    {
        byte[] ReadData();

        void WriteData(byte[] data);

        /// <summary>What the block holds, as its writer named it (for data of an FDT 1.2 DTM: the ProgId of its format).</summary>
        string Descriptor { get; }
    }
}
