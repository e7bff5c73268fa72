/*
 * Response carrying one unsigned symbol id, set once by the constructor behind a private setter.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetSymbolIdResponseMessage : DtmResponseMessage
    {
        public GetSymbolIdResponseMessage(uint symbolId)
        {
            SymbolId = symbolId;
        }

        [DataMember]
        public uint SymbolId
        {
            get;
            private set;
        }
    }
}
