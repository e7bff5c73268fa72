/*
 * Parameterless request for the primary element setup.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryElementSetupInfoRequestMessage : FcwRequestMessage
    {
        public GetPrimaryElementSetupInfoRequestMessage()
        {
        }
    }
}
