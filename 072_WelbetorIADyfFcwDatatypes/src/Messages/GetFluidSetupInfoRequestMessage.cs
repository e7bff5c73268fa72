/*
 * Parameterless request for the current fluid setup; its reply carries the data.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetFluidSetupInfoRequestMessage : FcwRequestMessage
    {
        public GetFluidSetupInfoRequestMessage()
        {
        }
    }
}
