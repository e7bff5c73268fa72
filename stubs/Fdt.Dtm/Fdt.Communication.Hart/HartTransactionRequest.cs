// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartTransactionRequest: one HART command sent to the device: the command number and its request data bytes.
using System.Runtime.Serialization;
using Fdt.Communication;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartTransactionRequest : TransactionRequest
    {
        public HartTransactionRequest(byte commandNumber)
        {
            CommandNumber = commandNumber;
            CommunicationData = new byte[0];
        }

        [DataMember]
        public byte CommandNumber { get; set; }

        [DataMember]
        public byte[] CommunicationData { get; set; }
    }
}
