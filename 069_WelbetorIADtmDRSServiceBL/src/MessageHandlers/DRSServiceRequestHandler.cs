/*
 * Base for the DRS request handlers: holds the function adaptor given at construction for
 * subclasses to use, and each subclass turns one request message into a response.
 */
using System;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.DRS.Service.BL.MessageHandlers
{
    public abstract class DRSServiceRequestHandler : IDisposable
    {
        public abstract AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage);

        protected IFunctionAdaptor functionAdaptor;

        public DRSServiceRequestHandler(IFunctionAdaptor functionAdaptor)
        {
            this.functionAdaptor = functionAdaptor;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
