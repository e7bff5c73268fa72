/*
 * A request message whose only serialized member is a set of raw byte-array requests. The set
 * compares arrays by reference, so two arrays with equal contents are both kept.
 */
using Fdt.Dtm;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetItemValueRequestCommandConcatenateMessage : DtmRequestMessage
    {
        public GetItemValueRequestCommandConcatenateMessage(Guid invokeId, HashSet<byte[]> requests)
        {
            this.Requests = requests;
        }

        [DataMember]
        public HashSet<byte[]> Requests { get; private set; }

    }
}
