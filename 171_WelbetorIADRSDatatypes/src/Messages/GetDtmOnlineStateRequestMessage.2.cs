using System.Runtime.Serialization;
using Welbetor.IA.DRS.Datatypes.Data;

namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// Request message type to get DTM online state
    /// </summary>
    [DataContract]
    public class GetDtmOnlineStateRequestMessage : DRSRequestMessage
    {
    }
}
