using System;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers
{
    /// <summary>
    /// Base class for handling DTM messages
    /// </summary>
    public abstract class DtmRequestHandler : IDisposable
    {
        #region - Successor

        /// <summary>
        /// This is changed only through SetSuccessor. Null marks the end of the chain.
        /// </summary>
        private DtmRequestHandler successor;

        /// <summary>
        /// Gets or Sets the successor.
        /// </summary>
        /// <value>
        /// The successor of current DTM request message handler.
        /// </value>
        protected DtmRequestHandler Successor
        {
            get { return successor; }
            private set { successor = value; }
        }

        #endregion

        #region - FunctionAdaptor

        private IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// Gets or Sets the functionAdaptor.
        /// </summary>
        /// <value>
        /// The functionAdaptor of DTM function.
        /// </value>
        protected IFunctionAdaptor FunctionAdaptor
        {
            get { return functionAdaptor; }
            private set { functionAdaptor = value; }
        }

        #endregion

        /// <summary>
        /// Process DTM request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>A DTM response message. </returns>
        public abstract FcwDtmResponseMessage ProcessDtmMessage(FcwDtmRequestMessage requestMessage);

        #region - Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmRequestHandler"/> class.
        /// </summary>
        /// <param name="iFunctionAdaptor">Instance of function adaptor [IN]</param>
        /// <exception cref="ArgumentNullException">Passed functionAdaptor is null</exception>
        public DtmRequestHandler(IFunctionAdaptor iFunctionAdaptor)
        {
            // Every handler reads or writes instance data through the adaptor, so it is required
            // when the handler is built.
            if (iFunctionAdaptor == null)
            {
                throw new ArgumentNullException("iFunctionAdaptor");
            }

            FunctionAdaptor = iFunctionAdaptor;
        }

        #endregion

        #region - Method(s)

        /// <summary>
        /// Sets the Successor of current handler.
        /// </summary>
        /// <param name="requestHandler">DTM request handler [IN].</param>
        public void SetSuccessor(DtmRequestHandler requestHandler)
        {
            // This replaces any earlier successor. Passing null ends the chain at this handler.
            Successor = requestHandler;
        }

        #endregion

        #region - Dispose() method

        private bool isDisposed;

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
            // Disposing a handler disposes its successor in turn, so disposing the head walks the
            // whole chain.
            Dispose(isDisposed);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the successor handler.
        /// </summary>
        protected virtual void Dispose(bool isSuccessorDisposed)
        {
            // The recursion follows successor links. A chain that loops back on itself would never
            // end.
            if (Successor != null)
            {
                Successor.Dispose();
            }

            isSuccessorDisposed = true;
        }
        #endregion
    }
}
