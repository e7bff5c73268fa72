// Stand-in for the FDT 2 standard library type Fdt.Frame.TopologyParentInfo: the parent DTM of a topology node and the channel of the parent it is connected to.
using System;
using System.Runtime.Serialization;

namespace Fdt.Frame
{
    [DataContract]
    public class TopologyParentInfo
    {
        public TopologyParentInfo(Guid parentDtmSystemTag, string channelId)
        {
            ParentDtmSystemTag = parentDtmSystemTag;
            ChannelId = channelId;
        }

        [DataMember]
        public Guid ParentDtmSystemTag { get; set; }

        [DataMember]
        public string ChannelId { get; set; }
    }
}
