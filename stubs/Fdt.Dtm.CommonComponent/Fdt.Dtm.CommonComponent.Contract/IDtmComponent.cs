// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmComponent: the Common Components side of a DTM instance, as its device model sees it: runtime information, operations, logger, functions, dataset, channels and frame.
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.Topology;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmComponent
    {
        IDtmRuntimeInformation RuntimeInformation { get; }

        IDtmOperationController DtmOperation { get; }

        IDtmLogger Logger { get; }

        IDtmFunctions Functions { get; }

        IDtmDataset Dataset { get; }

        IParentCommunicationChannel ParentCommunicationChannel { get; }

        IDtmChannels Channels { get; }

        IDtmFrameApplication FrameApplication { get; }
    }
}
