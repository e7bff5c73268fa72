// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartTransactionResponse: the device's answer to one HART command: the command number, the two status bytes and the response data bytes.
using System.Runtime.Serialization;
using Fdt.Communication;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartTransactionResponse : TransactionResponse
    {
        public HartTransactionResponse(byte commandNumber, HartStatus status, byte[] communicationData)
        {
            CommandNumber = commandNumber;
            Status = status;
            CommunicationData = communicationData;
        }

        [DataMember]
        public byte CommandNumber { get; set; }

        [DataMember]
        public HartStatus Status { get; set; }

        [DataMember]
        public byte[] CommunicationData { get; set; }
    }
}
