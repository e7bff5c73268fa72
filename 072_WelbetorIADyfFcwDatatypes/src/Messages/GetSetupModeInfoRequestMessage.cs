/*
 * Parameterless request for the setup-mode information.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetSetupModeInfoRequestMessage : FcwRequestMessage
    {
        public GetSetupModeInfoRequestMessage()
        {
        }
    }
}
