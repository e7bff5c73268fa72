/*
 * Common base for the verification message handlers; it adds nothing to
 * AdvFuncMessageRequestHandler, so they all share one type.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class VerificationRequestHandler : AdvFuncMessageRequestHandler
    {
    }
}
