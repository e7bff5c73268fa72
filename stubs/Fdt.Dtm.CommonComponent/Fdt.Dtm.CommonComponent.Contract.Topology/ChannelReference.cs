// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Topology.ChannelReference: names a communication channel: the DTM that owns it and the channel id.
using System;

namespace Fdt.Dtm.CommonComponent.Contract.Topology
{
    public class ChannelReference
    {
        public ChannelReference(Guid dtmSystemTag, string channelId)
        {
            DtmSystemTag = dtmSystemTag;
            ChannelId = channelId;
        }

        public Guid DtmSystemTag { get; private set; }

        public string ChannelId { get; private set; }
    }
}
