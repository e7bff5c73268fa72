using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message for the response of the SetSetupModeInfoRequestMessage.
    /// </summary>
    [DataContract]
    public class SetSetupModeInfoResponseMessage : FcwResponseMessage
    {
    }
}
