/*
 * A request message and a response message for clearing a stored list; neither type declares any
 * data members.
 */
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ClearStoredListRequestMessage : DtmRequestMessage
    {
        public ClearStoredListRequestMessage(int functionId) { }
    }

    [DataContract]
    public class ClearStoredListResponseMessage : DtmResponseMessage
    {
        public ClearStoredListResponseMessage() { }
    }
}
