/*
 * Builds a fixed chain of request handlers (units, then data read, then save) and links it behind
 * an optional existing handler. The head of the new chain is returned and its tail is kept in
 * LastHandler, so further handlers can be attached after the save handler.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.FlowNavigator.FF.Interfaces;

namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers
{
    public class HandlerCreator : IHandlerCreator
    {
        private RequestHandler lastHandler;

        private IFunctionAdaptor functionAdaptor;

        private IAdvanceFunctionAdaptor ffAdvanceFucntionAdaptor;

        public RequestHandler LastHandler
        {
            get { return this.lastHandler; }
            set { this.lastHandler = value; }
        }

        public HandlerCreator(IFunctionAdaptor adaptor, IAdvanceFunctionAdaptor ffFunctionAdaptor)
        {
            if (null == adaptor)
                throw new ArgumentNullException("adaptor");
            this.functionAdaptor = adaptor;
            this.ffAdvanceFucntionAdaptor = ffFunctionAdaptor;
        }

        /// <summary>
        /// Every call builds new handlers and overwrites LastHandler. Example: a dataset read
        /// request sent to the returned head is forwarded by GetUnitsHandler and handled by
        /// GetDataHandler.
        /// </summary>
        public RequestHandler GetMessageHandler(RequestHandler requestHandler)
        {
            RequestHandler getUnitsHandler = new GetUnitsHandler(functionAdaptor, this.ffAdvanceFucntionAdaptor);
            if (null != requestHandler)
                requestHandler.SetSuccessor(getUnitsHandler);

            RequestHandler getDataHandler = new GetDataHandler(functionAdaptor);
            getUnitsHandler.SetSuccessor(getDataHandler);

            RequestHandler saveDataHandler = new SaveDataHandler(functionAdaptor);
            getDataHandler.SetSuccessor(saveDataHandler);
            this.LastHandler = saveDataHandler;

            return getUnitsHandler;
        }
    }
}
