/*
 * Abstract link of the handler chain. Each instance holds the shared calculations object, the
 * external message handler and an optional successor. Subclasses implement ProcessDtmMessage and
 * forward requests they do not recognise to Successor, which can only be changed through
 * SetSuccessor. Disposing a handler disposes its successor too, so disposing the head walks the
 * whole chain.
 */
using System;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler
{
    public abstract class RequestHandler : IDisposable
    {
        private IFcwCalculations fcwCalculations;
        private RequestHandler successor;
        private IFcwExternalMessageHandler externalMessageHandler;
        private bool isDisposed;

        public IFcwExternalMessageHandler FcwExternalMessageHandler
        {
            get
            {
                return externalMessageHandler;
            }

            private set
            {
                externalMessageHandler = value;
            }
        }

        /// <summary>
        /// Protected with a private setter, so subclasses can forward to it but only SetSuccessor
        /// replaces it.
        /// </summary>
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

        protected IFcwCalculations FcwCalculations
        {
            get
            {
                return fcwCalculations;
            }

            private set
            {
                fcwCalculations = value;
            }
        }

        public RequestHandler(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            FcwExternalMessageHandler = iFcwExternalMessageHandler;
            FcwCalculations = iFcwCalculations;
        }

        public abstract FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage);

        /// <summary>
        /// Overwrites any existing successor rather than inserting after it, so calling this on an
        /// already linked handler detaches everything that followed.
        /// </summary>
        public void SetSuccessor(RequestHandler requestHandler)
        {
            Successor = requestHandler;
        }

        public void Dispose()
        {
            Dispose(isDisposed);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Recurses down the chain, one nested Dispose call per remaining successor, and ends at
        /// the handler whose Successor is null.
        /// </summary>
        protected virtual void Dispose(bool isSuccessorDisposed)
        {
            if (Successor != null)
            {
                Successor.Dispose();
            }

            isSuccessorDisposed = true;
        }
    }
}
