using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    /// <summary>
    /// inherits for request handler
    /// </summary>
    public abstract class VerificationToolRequestHandler : System.IDisposable
    {
        /// <summary>
        /// process the module GUID.
        /// </summary>
        /// <param name="requestMessage">the request message.</param>
        /// <returns>FdtList of DtmResponseMessage</returns>
        public abstract AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage);

        /// <summary>
        /// Perform dispose
        /// </summary>
        public void Dispose()
        {
            // Only finalization is suppressed here; the handler holds nothing that this method
            // releases, so derived classes that own resources must free them elsewhere.
            System.GC.SuppressFinalize(this);
        }
    }
}
