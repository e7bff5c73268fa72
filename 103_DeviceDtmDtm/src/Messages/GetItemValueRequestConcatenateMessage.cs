/*
 * A request message that pairs a function id with a single symbol-name string; both are fixed by
 * the constructor and serialized as data members.
 */
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetItemValueRequestConcatenateMessage : DtmRequestMessage
    {
        public GetItemValueRequestConcatenateMessage(int functionId, string _symNames)
        { 
            this.FunctionId = functionId;
            this.SymName = _symNames;
        }

        [DataMember]
        public int FunctionId { get; private set; }
        [DataMember]
        public string SymName { get; private set; }

    }
}
