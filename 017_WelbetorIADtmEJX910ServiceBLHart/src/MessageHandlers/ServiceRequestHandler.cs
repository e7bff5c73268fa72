namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers
{
    using System;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;

    /// <summary>
    /// The abstract type of the message handler for service requests.
    /// </summary>
    public abstract class ServiceRequestHandler : IDisposable
    {
        /// <summary>
        /// Processes a DTM service request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>The response message.</returns>
        public abstract AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage);

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ServiceRequestHandler"/> and optionally releases the managed resources.
        /// </summary>
        public void Dispose()
        {
            // No finalizer or disposable field is declared here, so this only keeps a derived
            // type's finalizer from running after Dispose; derived types get no virtual
            // Dispose(bool) hook.
            System.GC.SuppressFinalize(this);
        }
    }
}
