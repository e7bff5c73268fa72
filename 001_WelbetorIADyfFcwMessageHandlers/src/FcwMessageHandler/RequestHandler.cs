using System;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler
{
    /// <summary>
    /// Request Handler
    /// </summary>
    public abstract class RequestHandler : IDisposable
    {
        private IFcwCalculations fcwCalculations;

        private IFcwExternalMessageHandler externalMessageHandler;

        /// <summary>
        /// Null marks the end of the chain. A handler with no successor returns null for requests
        /// it cannot handle.
        /// </summary>
        private RequestHandler successor = null;

        private bool isDisposed = false;

        /// <summary>
        /// Calculation Instance
        /// </summary>
        protected IFcwCalculations FcwCalculations { get { return this.fcwCalculations; } private set { this.fcwCalculations = value;} }

        public IFcwExternalMessageHandler FcwExternalMessageHandler { get { return this.externalMessageHandler; } private set { this.externalMessageHandler = value;} }

        /// <summary>
        /// Successor
        /// </summary>
        protected RequestHandler Successor { get { return this.successor; } private set { this.successor = value; } }

        /// <summary>
        /// Abstract Process Message
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns>returns Response message</returns>
        public abstract FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iFcwCalculations">Calculation Instance</param>
        public RequestHandler(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            this.FcwCalculations = iFcwCalculations;
            this.FcwExternalMessageHandler = iFcwExternalMessageHandler;
        }

        /// <summary>
        /// Set Successor
        /// </summary>
        /// <param name="requestHandler">Request Handler to set the successor </param>
        public void SetSuccessor(RequestHandler requestHandler)
        {
            this.Successor = requestHandler;
        }

        /// <summary>
        /// Method to Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(this.isDisposed);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Method to dispose.
        /// </summary>
        /// <param name="isSuccessorDisposed">Flag to check successor is disposed or not.</param>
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
