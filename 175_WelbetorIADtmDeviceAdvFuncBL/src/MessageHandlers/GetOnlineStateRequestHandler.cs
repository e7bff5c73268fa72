/*
 * Reports whether the DTM is online. The constructor starts the state at Offline and, when an
 * adaptor is given, subscribes to its online-state change event to cache each new state. Reading
 * DtmOnlineState prefers the live OnlineState of the adaptor's state object when that object also
 * implements IDtmOnlineState2, and otherwise falls back to the cached value. ProcessDtmMessage
 * turns that reading into the response's IsOnline flag.
 */
namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

    /// <summary>
    /// This class indicates the handler for GetOnlineState messaging.
    /// </summary>
    public class GetOnlineStateRequestHandler : AdvFuncMessageRequestHandler
    {
        #region - Constructor-

        public GetOnlineStateRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;
            // Goes through the private setter, so the cache holds Offline until the first change
            // event arrives.
            this.DtmOnlineState = DtmOnlineState.Offline;

            // Event handling
            if (this.ComponentAdaptor != null)
            {
                // FunctionAdaptor and its DtmOnlineState must already be set when the handler is
                // built, and the lambda keeps this handler referenced by the event source.
                this.ComponentAdaptor.FunctionAdaptor.DtmOnlineState.OnDtmOnlineStateChanged += (sender, e) => this.DtmOnlineState = e.DtmOnlineState;
            }
        }

        #endregion

        #region - properties -
        /// <summary>
        /// Gets or sets FunctionComponentAdaptor instance.
        /// </summary>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }
        #endregion

        #region - Implements AdvFuncMessageRequestHandler -
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var message = requestMessage as GetOnlineStateRequestMessage;
            if (message != null)
            {
                GetOnlineStateResponseMessage response = new GetOnlineStateResponseMessage();
                // Any state other than Online reports false.
                response.IsOnline = (this.DtmOnlineState == DtmOnlineState.Online);
                return response;
            }

            return null;
        }
        #endregion

        #region - private properties -
        /// <summary>
        ///  DTM online state
        /// </summary>
        private DtmOnlineState dtmOnlineState;

        /// <summary>
        /// Gets DTM online state
        /// </summary>
        public DtmOnlineState DtmOnlineState
        {
            private set
            {
                this.dtmOnlineState = value;
            }

            get
            {
                if (this.ComponentAdaptor != null)
                {
                    // This checks whether same instance as the interface provided by Welbetor_DTM.
                    var dtmDeviceOnlineStateEmgt = this.ComponentAdaptor.FunctionAdaptor.DtmOnlineState as IDtmOnlineState2;
                    if (dtmDeviceOnlineStateEmgt != null)
                    {
                        // The live value wins over the cached field, so the event-fed cache only
                        // matters for state objects without IDtmOnlineState2.
                        return dtmDeviceOnlineStateEmgt.OnlineState;
                    }
                }

                return this.dtmOnlineState;
            }
        }
        #endregion
    }
}
