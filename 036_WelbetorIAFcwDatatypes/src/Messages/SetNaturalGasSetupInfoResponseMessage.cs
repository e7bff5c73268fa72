using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message for the response of the SetNaturalGasSetupInfoRequestMessage.
    /// </summary>
    [DataContract]
    public class SetNaturalGasSetupInfoResponseMessage : FcwResponseMessage
    {
    }
}
