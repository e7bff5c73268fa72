/*
 * Sends the raw contents of a binary file to the service as a byte array.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class OpenBinaryFileRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// DataContractSerializer writes byte arrays as base64, so the payload grows by about a
        /// third.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] Data { get; set; }

        public OpenBinaryFileRequestMessage(byte[] data)
        {
            this.Data = data;
        }
    }
}
