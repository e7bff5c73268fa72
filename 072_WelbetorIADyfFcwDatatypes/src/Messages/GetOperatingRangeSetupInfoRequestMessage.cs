/*
 * Parameterless request for the fluid operating-range setup.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetOperatingRangeSetupInfoRequestMessage : FcwRequestMessage
    {
        public GetOperatingRangeSetupInfoRequestMessage()
        {
        }
    }
}
