// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Topology.ChildCommunicationChannel: the channel side a DTM offers its children: communication, sub-topology and scanning, and whether requests are handled one at a time.
namespace Fdt.Dtm.CommonComponent.Contract.Topology
{
    public class ChildCommunicationChannel
    {
        public ChildCommunicationChannel(IChildCommunication communication, IChildSubTopology subTopology, IChildScanning scanning)
        {
            Communication = communication;
            SubTopology = subTopology;
            Scanning = scanning;
        }

        public IChildCommunication Communication { get; private set; }

        public IChildSubTopology SubTopology { get; private set; }

        public IChildScanning Scanning { get; private set; }

        public bool UseSequentialCommunication { get; set; }
    }
}
