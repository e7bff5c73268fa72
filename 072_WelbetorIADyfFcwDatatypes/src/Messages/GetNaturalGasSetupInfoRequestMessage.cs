/*
 * Parameterless request for the full natural-gas setup.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetNaturalGasSetupInfoRequestMessage : FcwRequestMessage
    {
        public GetNaturalGasSetupInfoRequestMessage()
        {
        }
    }
}
