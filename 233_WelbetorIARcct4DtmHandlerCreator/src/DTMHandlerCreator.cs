/*
 * Base class for the handler-chain creators. It keeps the function adaptor and parameter
 * configuration given at construction and hands both to every handler made through CreateHandler,
 * while subclasses decide the chain in GetMessageHandler(DtmRequestHandler).
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;
namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    public abstract class DtmHandlerCreator
    {
        private IFunctionAdaptor functionAdaptor;
        private RcctParameterConfiguration parameters;

        protected DtmRequestHandler LastHandler { get; set; }

        public DtmHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
        {
            this.functionAdaptor = functionAdaptor;
            this.parameters = parameters;
        }

        public abstract DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler);

        /// <summary>
        /// Builds a new chain and returns its head.
        /// </summary>
        public DtmRequestHandler GetMessageHandler()
        {
            return this.GetMessageHandler(null);
        }

        /// <summary>
        /// handlerType needs a public parameterless constructor and must derive from
        /// DtmRequestHandler; each call returns a new instance that is already Init-ed with the
        /// stored adaptor and parameters.
        /// </summary>
        protected DtmRequestHandler CreateHandler(Type handlerType)
        {
            var currentHandler = Activator.CreateInstance(handlerType) as DtmRequestHandler;
            currentHandler.Init(this.functionAdaptor, this.parameters);
            return currentHandler;
        }
    }
}
