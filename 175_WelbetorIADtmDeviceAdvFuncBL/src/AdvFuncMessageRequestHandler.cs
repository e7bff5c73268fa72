/*
 * Base for per-message handlers, where each subclass turns one request into a response; Dispose
 * only suppresses finalization.
 */
namespace Welbetor.IA.Dtm.Device.AdvFunc.BL
{
    using System;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;

    public abstract class AdvFuncMessageRequestHandler : IDisposable
    {
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public abstract AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage);
    }
}
