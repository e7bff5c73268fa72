/*
 * Empty reply to InitializeDensityandViscosityForCustomRequestMessage; only members inherited from
 * FcwResponseMessage travel back.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeDensityandViscosityForCustomResponseMessage : FcwResponseMessage
    {
        public InitializeDensityandViscosityForCustomResponseMessage()
            :base()
        {
            
        }
    }
}
