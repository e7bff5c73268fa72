/*
 * Serializable DTM request carrying one function identifier, fixed at construction and exposed
 * read-only as a data member.
 */
namespace DeviceDtm.Dtm.Messages
{
    using Fdt.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class CreateDeviceRequestMessage : DtmRequestMessage
    {
        public CreateDeviceRequestMessage(int functionId)
        {
            this.FunctionId = functionId;
        }

        [DataMember]
        public int FunctionId { get; private set; }
    }
}
