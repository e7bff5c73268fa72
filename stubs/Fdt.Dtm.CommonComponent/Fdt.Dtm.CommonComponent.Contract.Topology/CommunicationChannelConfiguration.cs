// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Topology.CommunicationChannelConfiguration: one communication channel a DTM offers: its id, label and the protocols it supports.
using System.Collections.Generic;

namespace Fdt.Dtm.CommonComponent.Contract.Topology
{
    public class CommunicationChannelConfiguration
    {
        public CommunicationChannelConfiguration(string id, string label, IEnumerable<BusCategory> initiallySupportedProtocols)
        {
            Id = id;
            Label = label;
            InitiallySupportedProtocols = new List<BusCategory>(initiallySupportedProtocols);
        }

        public string Id { get; private set; }

        public string Label { get; private set; }

        public List<BusCategory> InitiallySupportedProtocols { get; private set; }
    }
}
