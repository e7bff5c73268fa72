/*
 * Base of a chain of responsibility: each handler processes the request types it knows and
 * forwards others to its successor. Disposing a handler disposes every handler after it.
 * Subclasses share the function adaptor given at construction for device access.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers
{
    public abstract class RequestHandler : System.IDisposable
    {
      private RequestHandler successor;

        /// <summary>
        /// indicate whether objects has been disposed already
        /// </summary>
        private bool isDisposed = false;

        protected RequestHandler Successor
        {
            get
            {
                return this.successor;
            }
            private set
            {
                this.successor = value;
            }
        }
        /// <summary>
        /// A null adaptor throws at once, so subclasses can use functionAdaptor without a check.
        /// </summary>
        protected RequestHandler(IFunctionAdaptor adaptor)
        {
            if (null == adaptor)
                throw new System.ArgumentNullException("adaptor");
            this.functionAdaptor = adaptor;
        }

        public void SetSuccessor(RequestHandler requestHandler)
        {
            this.Successor = requestHandler;
        }

        public void Dispose()
        {
            this.Dispose(this.isDisposed);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposal recurses down the successor chain, so disposing the head releases the whole
        /// chain.
        /// </summary>
        protected virtual void Dispose(bool isSuccessorDisposed)
        {
            if (null != this.Successor)
            {
                this.Successor.Dispose();
            }
            isSuccessorDisposed = true;
        }

        public abstract FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage);
       
        protected IFunctionAdaptor functionAdaptor;
    }
}
