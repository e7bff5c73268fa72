using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;

namespace Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers
{
    /// <summary>
    /// verification request handler.
    /// </summary>
    public abstract class VerificationRequestHandler : AdvFuncMessageRequestHandler
    {
    }
}
