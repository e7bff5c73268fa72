/*
 * Base of a chain of responsibility: a handler answers the request types it recognizes and passes
 * the rest to the successor set through SetSuccessor after construction. All handlers built by one
 * manager share the adaptor given to their constructors. Disposing a handler disposes its
 * successor too, so disposing the head walks the whole chain.
 */
using System;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler
{
    public abstract class RequestHandler : IDisposable
    {
        private RequestHandler successor;

        private IOfcFunctionAdaptor ofcFunctionAdaptor;

        private bool isDisposed;

        /// <summary>
        /// Strong reference property
        /// </summary>
        protected IOfcFunctionAdaptor OfcFunctionAdaptor
        {
            get { return this.ofcFunctionAdaptor; }
            private set { this.ofcFunctionAdaptor = value; }
        }

        /// <summary>
        /// Strong reference successor
        /// </summary>
        protected RequestHandler Successor
        {
            get { return this.successor; }
            private set { this.successor = value; }
        }

        protected RequestHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            this.OfcFunctionAdaptor = ofcFunctionAdaptor;
        }

        /// <summary>
        /// This replaces any earlier successor, and a null argument makes this handler the tail.
        /// </summary>
        public void SetSuccessor(RequestHandler requestHandler)
        {
            this.Successor = requestHandler;
        }

        public abstract OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage);

        #region Dispose implementation

        /// <summary>
        /// Public Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(this.isDisposed);

            GC.SuppressFinalize(this);  
        }

        /// <summary>
        /// Each Successor.Dispose call recurses one link further, so the tail finishes before the
        /// handlers in front of it.
        /// </summary>
        protected virtual void Dispose(bool isSuccessorDisposed)
        {
            if (Successor != null)
            {
                Successor.Dispose();
            }
            isSuccessorDisposed = true;
        }
        #endregion
    }
}
