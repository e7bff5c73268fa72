/*
 * Data-contract request with no fields, asking whether the DTM is online.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    public class GetDtmOnlineStateRequestMessage : VerificationToolRequestMessage
    {

    }
}
