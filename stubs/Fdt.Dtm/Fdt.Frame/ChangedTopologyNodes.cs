// Stand-in for the FDT 2 standard library type Fdt.Frame.ChangedTopologyNodes: a change of the child topology that the frame passes to a DTM when it is loaded (the node before and after the change).
using System.Runtime.Serialization;

namespace Fdt.Frame
{
    [DataContract]
    public class ChangedTopologyNodes
    {
        public ChangedTopologyNodes(TopologyNode oldTopologyNode, TopologyNode newTopologyNode)
        {
            OldTopologyNode = oldTopologyNode;
            NewTopologyNode = newTopologyNode;
        }

        [DataMember]
        public TopologyNode OldTopologyNode { get; set; }

        [DataMember]
        public TopologyNode NewTopologyNode { get; set; }
    }
}
