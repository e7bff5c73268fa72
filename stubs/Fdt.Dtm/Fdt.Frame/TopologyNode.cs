// Stand-in for the FDT 2 standard library type Fdt.Frame.TopologyNode: one DTM in the frame topology: its system tag and where it hangs under its parent.
using System;
using System.Runtime.Serialization;

namespace Fdt.Frame
{
    [DataContract]
    public class TopologyNode
    {
        public TopologyNode(Guid dtmSystemTag, TopologyParentInfo parentInfo)
        {
            DtmSystemTag = dtmSystemTag;
            ParentInfo = parentInfo;
        }

        [DataMember]
        public Guid DtmSystemTag { get; set; }

        [DataMember]
        public TopologyParentInfo ParentInfo { get; set; }
    }
}
