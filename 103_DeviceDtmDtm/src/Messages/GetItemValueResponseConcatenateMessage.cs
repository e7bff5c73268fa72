/*
 * A response that carries one uploaded symbol name together with its raw bytes, and wraps a
 * communication-error flag in CommunicationErrorData.
 */
using Fdt.Dtm;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// The KnownType attribute lets ItemValueDataSet instances be serialized and deserialized under
    /// this contract.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ItemValueDataSet))]
    public class GetItemValueResponseConcatenateMessage : DtmResponseMessage
    {
        public GetItemValueResponseConcatenateMessage(string uploadSymName, byte[] uploadData, bool isCommunicationError = false)
        {
            this.UploadSymName = uploadSymName;
            this.UploadData = uploadData;
            this.CommunicationError = new Fdt.Dtm.Infrastructure.DtmMessages.CommunicationErrorData(isCommunicationError);
        }
        [DataMember]
        public string UploadSymName { get; private set; }
        [DataMember]
        public byte[] UploadData { get; private set; }
        [DataMember]
        public Fdt.Dtm.Infrastructure.DtmMessages.CommunicationErrorData CommunicationError { get; set; }
    }
}
