// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmDataset: the persistent dataset of the DTM instance: its format id and named instance data, changed inside a transaction.
using System;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmDataset
    {
        Guid FormatId { get; set; }

        IDtmDataSubsets InstanceData { get; }

        LockResult StartTransaction();

        void CloseTransaction(bool commit);
    }
}
