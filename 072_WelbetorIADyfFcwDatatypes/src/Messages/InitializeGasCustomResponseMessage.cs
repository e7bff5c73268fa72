/*
 * Empty reply to InitializeGasCustomRequestMessage; only members inherited from FcwResponseMessage
 * travel back.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeGasCustomResponseMessage : FcwResponseMessage
    {
        public InitializeGasCustomResponseMessage()
            :base()
        {
            
        }
    }
}
