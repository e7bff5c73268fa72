// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmChannels: publishes the communication channels a DTM offers to child DTMs.
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract.Topology;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmChannels
    {
        void SetCommunicationChannels(IEnumerable<CommunicationChannelConfiguration> channelConfigurations);
    }
}
