using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    /// <summary>
    /// Parameter Access Request Handler
    /// </summary>
    abstract class DtmParameterAccessRequestHandler : DRSRequestHandler
    {
        #region Member

        /// <summary>
        /// DTM Online State
        /// </summary>
        private Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DtmOnlineState dtmOnlineState;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts as Offline and keeps the last value pushed by the adaptor's change event, so the
        /// cached state is only as fresh as the most recent event.
        /// </summary>
        public DtmParameterAccessRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
            DtmOnlineState = DtmOnlineState.Offline;
            if (functionAdaptor != null)
            {
                // The lambda captures this handler, so the adaptor's online-state object keeps the
                // handler reachable for as long as the subscription exists.
                functionAdaptor.DtmOnlineState.OnDtmOnlineStateChanged += (sender, e) =>
                    {
                        DtmOnlineState = e.DtmOnlineState;
                    };
            }
        }
        #endregion Constructor

        #region Method
        #region Public Method

        /// <summary>
        /// DTM Online State
        /// </summary>
        public DtmOnlineState DtmOnlineState
        {
            get 
            {
                // When the adaptor's online-state object also implements IDtmOnlineState2, its
                // live value wins and the cached field is ignored.
                if (functionAdaptor != null)
                {
                    var liveOnlineState = functionAdaptor.DtmOnlineState as IDtmOnlineState2;
                    if (liveOnlineState != null)
                    {
                        return liveOnlineState.OnlineState;
                    }
                }

                return dtmOnlineState;
            }
            private set { dtmOnlineState = value; }
        }
        #endregion Public Method
        #endregion Method
    }
}
