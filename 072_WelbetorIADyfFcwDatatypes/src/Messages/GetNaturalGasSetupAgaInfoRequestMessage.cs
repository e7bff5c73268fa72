/*
 * Parameterless request for the natural-gas Aga setup values.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetNaturalGasSetupAgaInfoRequestMessage : FcwRequestMessage
    {
        public GetNaturalGasSetupAgaInfoRequestMessage()
        {
        }
    }
}
