using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message for the response of the SetModeSelectionInfoRequestMessage.
    /// </summary>
    [DataContract]
    public class SetModeSelectionInfoResponseMessage : FcwResponseMessage
    {
    }
}
