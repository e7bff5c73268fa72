/*
 * Base for the request handlers linked into a chain. Each handler holds the shared function
 * adaptor and an optional successor, and it passes any message it does not take on to that
 * successor.
 */
namespace Welbetor.IA.Dtm.Fcw3.Functions.DtmMessageHandlers
{
    using Fdt;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
    using System;

    /// <summary>
    /// Implements Chain of responsibility for processing DTM Request messages.
    /// </summary>
    public abstract class DtmRequestHandler : IDisposable
    {
        /// <summary>
        /// Null marks the end of the chain; the last handler then answers null for any message it
        /// does not take.
        /// </summary>
        protected DtmRequestHandler Successor { get; private set; }
        protected IFunctionAdaptor FunctionAdaptor { get; private set; }
        private readonly bool isDisposed;

        public DtmRequestHandler(IFunctionAdaptor iFunctionAdaptor)
        {
            if (iFunctionAdaptor == null)
                throw new ArgumentNullException("iFunctionAdaptor");

            this.FunctionAdaptor = iFunctionAdaptor;
        }

        public void SetSuccessor(DtmRequestHandler requestHandler)
        {
            this.Successor = requestHandler;
        }

        /// <summary>
        /// Handler method for processing DtmRequestmessage.
        /// </summary>
        /// <param name="requestMessage">DtmRequestmessage to be processed.</param>
        /// <returns>DtmResponseMessage.</returns>
        public abstract Fcw3DtmResponseMessage ProcessDtmMessage(Fcw3DtmRequestMessage requestMessage);

        /// <summary>
        /// Disposing a handler disposes its successor in turn, so disposing the head releases the
        /// whole chain.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(this.isDisposed);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isSuccessorDisposed)
        {
            if (this.Successor != null)
            {
                this.Successor.Dispose();
            }

            isSuccessorDisposed = true;
        }
    }
}
