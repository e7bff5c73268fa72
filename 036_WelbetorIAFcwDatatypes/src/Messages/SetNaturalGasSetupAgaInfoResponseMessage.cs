using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message for the response of the SetNaturalGasSetupAgaInfoRequestMessage.
    /// </summary>
    [DataContract]
    public class SetNaturalGasSetupAgaInfoResponseMessage : FcwResponseMessage
    {
    }
}
