/*
 * Request and response pair for writing a binary file. The request carries nothing beyond
 * FcwRequestMessage, and the response returns the file contents as a required byte array, so the
 * bytes flow back rather than out.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class WriteBinaryFileRequestMessage2 : FcwRequestMessage
    {
    }

    [DataContract]
    public class WriteBinaryFileResponseMessage2 : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public byte[] Data { get; set; }

        public WriteBinaryFileResponseMessage2(byte[] data)
        {
            Data = data;
        }
    }
}
