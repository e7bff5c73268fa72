using System;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Fcw.Datatypes.Messages;


namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.Handlers
{
    /// <summary>
    /// The chain of responsibility design pattern is implemented to dynamically accomodate expanding FCW DTM Request Processing.
    /// The chain comprises of class BaseRequestHandler and its execute method process(),which controls behaviour for different chain compositions and lengths.
    /// The method implementations of derived classes control the method behaviour i.e. whether the control is passed on to next link of chain or a response is returned .
    /// This class is used for RequestHandlers for the Advanced calculator messages in FF Protocol in the above chain ordering. 
    /// </summary>
    public abstract class RequestHandler : IDisposable
    {
        #region Members
        /// <summary>
        /// Next link in the chain. A null value means this handler is the last link, and unhandled
        /// requests end here.
        /// </summary>
        private RequestHandler successor;
        private bool isDisposed;
        protected IFunctionAdaptor functionAdaptor;
        #endregion

        #region Properties
        protected RequestHandler Successor
        {
            get
            {
                return successor;
            }
            private set
            {
                successor = value;
            }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Every handler needs a function adaptor to reach the device, so a null adaptor is
        /// rejected at construction rather than failing later on first use.
        /// </summary>
        protected RequestHandler(IFunctionAdaptor adaptor)
        {
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }

            functionAdaptor = adaptor;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces any earlier successor. Passing null makes this handler the end of the chain.
        /// </summary>
        public void SetSuccessor(RequestHandler requestHandler)
        {
            Successor = requestHandler;
        }

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        public abstract FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage);

        /// <summary>
        /// Disposing the first handler disposes the whole chain, because each link disposes its
        /// successor in turn.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(this.isDisposed);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Recurses down the chain. A handler used as its own successor, directly or through a
        /// cycle, would recurse without end.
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
