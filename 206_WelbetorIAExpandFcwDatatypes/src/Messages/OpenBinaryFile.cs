/*
 * Request and response pair for opening a binary file. The request carries the file's raw bytes,
 * and the response carries an FcwResultInfo. The contract names default to these class names, so
 * the serializer keeps them apart from OpenBinaryFileRequestMessage and
 * OpenBinaryFileResponseMessage even though the members match.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class OpenBinaryFileRequestMessage2 : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public byte[] Data { get; set; } = null;

        public OpenBinaryFileRequestMessage2(byte[] data)
        {
            Data = data;
        }
    }

    [KnownType(typeof(FcwResultInfo))]
    [DataContract]
    public class OpenBinaryFileResponseMessage2 : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public FcwResultInfo FcwResultInfo { get; set; }

        public OpenBinaryFileResponseMessage2(FcwResultInfo result)
        {
            FcwResultInfo = result;
        }
    }
}
