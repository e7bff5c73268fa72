/*
 * Request carrying a file's raw bytes. The constructor replaces the null initializer, and
 * deserialization fills Data without running either one.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class OpenBinaryFileRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public byte[] Data { get; set; } = null;

        public OpenBinaryFileRequestMessage(byte[] data)
        {
            Data = data;
        }
    }
}
