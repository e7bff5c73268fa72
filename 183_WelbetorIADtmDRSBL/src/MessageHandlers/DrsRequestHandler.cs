namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using System;

    /// <summary>
    /// DRS Request Handler
    /// </summary>
    public abstract class DRSRequestHandler : IDisposable
    {
        #region Member

        /// <summary>
        /// Function Adaptor
        /// </summary>
        protected IFunctionAdaptor functionAdaptor;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="functionAdaptor">Function Adaptor</param>
        public DRSRequestHandler(IFunctionAdaptor functionAdaptor)
        {
            // The adaptor may be null; every shown derived handler checks for that and returns
            // null from ProcessDtmMessage instead of throwing.
            this.functionAdaptor = functionAdaptor;
        }

        #endregion Constructor

        #region Abstract Methods

        /// <summary>
        /// Processes the request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>The response message.</returns>
        public abstract AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage);

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            // Only finalization is suppressed here; no resource or event subscription is released
            // by this method.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
