/*
 * Data-contract response that returns a required byte array on top of FcwResponseMessage.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class WriteBinaryFileResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Get/set the binary data.
        /// </summary>
        [DataMember(IsRequired=true )]
        public byte[] Data { get; set; }

        /// <summary>
        /// Keeps the caller's array reference, not a copy, and does not check for null.
        /// </summary>
        public WriteBinaryFileResponseMessage(byte[] data)
        {
            this.Data = data;
        }
        
    }
}
