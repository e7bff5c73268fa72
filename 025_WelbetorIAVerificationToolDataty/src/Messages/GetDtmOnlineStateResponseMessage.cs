/*
 * Response that carries one serialized flag, DtmIsOnline, beside the inherited error information.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    public class GetDtmOnlineStateResponseMessage : VerificationToolResponseMessage
    {
        [DataMember]
        public bool DtmIsOnline { get; set; }
    }
}
