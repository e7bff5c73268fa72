/*
 * Request message with no fields of its own; it carries only what DRSServiceRequestMessage
 * defines.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    [DataContract]
    public class ClearRecoverCountRequestMessage: DRSServiceRequestMessage
    {
    }
}
