/*
 * Request carrying a function id and a symbol name. The constructor sets both, and code outside
 * the class cannot change them afterwards.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetSymbolIdRequestMessage : DtmRequestMessage
    {
        public GetSymbolIdRequestMessage(int functionId, string symbolName)
        {
            FunctionId = functionId;
            SymbolName = symbolName;
        }

        [DataMember]
        public int FunctionId
        {
            get;
            private set;
        }

        [DataMember]
        public string SymbolName
        {
            get;
            private set;
        }
    }
}
