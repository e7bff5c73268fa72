using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.EventManagement;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    /// <summary>
    /// Builds the event management chain: the management handler, then the parameters write
    /// handler, then the status handler.
    /// </summary>
    public sealed class EventManagementHandlerCreator : DtmHandlerCreator
    {
        /// <summary>
        /// These fields are set only by the RcctEventParametersConfiguration constructor.
        /// </summary>
        private IFunctionAdaptor functionAdaptor;
        private RcctEventParametersConfiguration parameters;

        /// <summary>
        /// Leaves the private fields null; GetMessageHandler then keeps the values set by CreateHandler.
        /// </summary>
        public EventManagementHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        { 
        }

        /// <summary>
        /// The base class gets null parameters, so CreateHandler first runs Init with null. The
        /// explicit Init calls below then pass the event parameters.
        /// </summary>
        public EventManagementHandlerCreator(IFunctionAdaptor functionAdaptor,
            RcctEventParametersConfiguration parameters)
            : base(functionAdaptor, null)
        {
            this.parameters = parameters;
            this.functionAdaptor = functionAdaptor;
        }

        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            DtmRequestHandler eventManagementHandler = lastHandler;
            if (eventManagementHandler == null)
            {
                // Init is run first by CreateHandler with the base values, then here with this
                // class's fields when they are set. The second call decides the final state as far
                // as Init overwrites it.
                eventManagementHandler = CreateHandler(typeof(EventManagementRequestHandler));
                if (this.parameters != null)
                    eventManagementHandler.Init(this.functionAdaptor, this.parameters);

                //Create event parameters write request handler.
                DtmRequestHandler currentHandler = CreateHandler(typeof(EventParametersWriteRequestHandler));
                // Re-initialised with the event parameters before it is linked as the successor.
                if (this.parameters != null)
                    currentHandler.Init(this.functionAdaptor, this.parameters);
                eventManagementHandler.SetSuccessor(currentHandler);

                //Create event management status request handler.
                DtmRequestHandler previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(EventManagementStatusRequestHandler));
                // The status handler is the tail and has no successor set.
                if (this.parameters != null)
                    currentHandler.Init(this.functionAdaptor, this.parameters);
                previousHandler.SetSuccessor(currentHandler);
            }

            return eventManagementHandler;
        }
    }
}
