using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.ReynoldsCompensation;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    /// <summary>
    /// Create Handler for Reynolds Compensation.
    /// </summary>
    public sealed class ReynoldsCompensationHandlerCreator : DtmHandlerCreator
    {
        private const string RCCT_PRODUCT_CODE = "41";                                 // Product code for device.
        
        #region Constructor
        /// <summary>
        /// Constructor for Reynolds Compensation Handler Creater.
        /// </summary>
        /// <param name="functionAdaptor">Function Adaptor</param>
        /// <param name="parameters">RcctParameterConfiguration</param>
        public ReynoldsCompensationHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        {

        }
        #endregion
        #region Public/Internal Methods
        /// <summary>
        /// Gets the send requests message handlers for Reynolds Compensation.
        /// </summary>
        /// <param name="lastHandler">last handler</param>
        /// <returns>Messages Handler </returns>
        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            // A non-null lastHandler is passed back unchanged, so no write handler is created or
            // attached to an existing chain.
            DtmRequestHandler h = lastHandler;
            if (h == null)
            {
                // The chain here is a single write handler with no successor set, so it alone
                // receives every request sent through this creator.
                h = CreateHandler(typeof(ReynoldsCompensationWriteRequestHandler));
            }

            return h;
        }
        #endregion
    }
}
