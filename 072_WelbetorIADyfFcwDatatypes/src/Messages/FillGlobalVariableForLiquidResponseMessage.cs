/*
 * Empty reply to FillGlobalVariableForLiquidRequestMessage; only members inherited from
 * FcwResponseMessage travel back.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillGlobalVariableForLiquidResponseMessage : FcwResponseMessage
    {
        public FillGlobalVariableForLiquidResponseMessage()
            :base()
        {
            
        }
    }
}
