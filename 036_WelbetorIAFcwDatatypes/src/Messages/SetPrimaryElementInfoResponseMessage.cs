using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message for the response of the SetPrimaryElementInfoRequestMessage.
    /// </summary>
    [DataContract]
    public class SetPrimaryElementInfoResponseMessage : FcwResponseMessage
    {
    }
}
