/*
 * Response returning the FcwResultInfo from opening a binary file. KnownType lists FcwResultInfo
 * for the serializer, and the required member must be present in every payload.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [KnownType(typeof(FcwResultInfo))]
    [DataContract]
    public class OpenBinaryFileResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public FcwResultInfo FcwResultInfo { get; set; }

        public OpenBinaryFileResponseMessage(FcwResultInfo result)
        {
            FcwResultInfo = result;
        }
    }
}
