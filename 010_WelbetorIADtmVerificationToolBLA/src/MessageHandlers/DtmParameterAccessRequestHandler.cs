/*
 * Holds the online state of the device type manager for request handlers that access its
 * parameters. The constructor starts with a cached Inactive state and, given an adaptor,
 * subscribes to its change event so the cache stays current. The getter reads the adaptor's live
 * state when available and otherwise returns the cached value.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    /// <summary>
    /// represents the DtmParameterAccessRequestHandler
    /// </summary>
    internal abstract class DtmParameterAccessRequestHandler : VerificationToolRequestHandler
    {
        /// <summary>
        /// maintians functionAdaptor

        /// </summary>
        private IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// maintians dtmOnlineState
        /// </summary>
        private DtmOnlineState dtmOnlineState;

        /// <summary>
        /// Initializes a new instance of the DtmParameterAccessRequestHandler class.
        /// </summary>
        /// <param name="functionComponent">function component</param>
        public DtmParameterAccessRequestHandler(IFunctionAdaptor functionComponent)
        {
            this.functionAdaptor = functionComponent;
            // Starting value, and what the getter keeps returning when no adaptor is passed.
            this.DtmOnlineState = DtmOnlineState.Inactive;
            if (this.functionAdaptor != null)
            {
                // Each change event overwrites the cached state through the private setter.
                this.functionAdaptor.DtmOnlineState.OnDtmOnlineStateChanged += (sender, e) =>
                    {
                        this.DtmOnlineState = e.DtmOnlineState;
                    };
            }
        }

        /// <summary>
        /// Gets or sets DtmOnlineState
        /// </summary>
        public DtmOnlineState DtmOnlineState
        {
            get
            {
                // The live value wins; the cache only matters with a null adaptor or a state
                // object lacking IDtmOnlineState2.
                if (this.functionAdaptor != null && this.functionAdaptor.DtmOnlineState is IDtmOnlineState2)
                {
                    return ((IDtmOnlineState2)this.functionAdaptor.DtmOnlineState).OnlineState;
                }

                return this.dtmOnlineState;
            }

            private set
            {
                this.dtmOnlineState = value;
            }
        }
    }
}
