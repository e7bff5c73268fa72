using Welbetor.IA.AdvFunc.FF.Interfaces;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// Maps the adaptor's boolean online flag to DtmOnlineState and re-raises its change signal.
    /// </summary>
    public class FFDtmOnlineState : IDtmOnlineState2
    {
        private IOnlineStateAdaptor onlineState;
        
        /// <summary>
        /// The adaptor is kept, not copied. Every read of OnlineState asks it again.
        /// </summary>
        public FFDtmOnlineState(IOnlineStateAdaptor onlineState)
        { 
            this.onlineState = onlineState;
        }

        /// <summary>
        /// Gets the state of the online.
        /// </summary>
        /// <value>
        /// The state of the online.
        /// </value>
        public DtmOnlineState OnlineState
        {
            // true maps to Online and false to Offline. No other state is produced.
            get { return this.onlineState.GetOnlineState() ? DtmOnlineState.Online : DtmOnlineState.Offline; }
        }

        /// <summary>
        /// Occurs when [on DTM online state changed].
        /// </summary>
        public event DtmOnlineStateChanged OnDtmOnlineStateChanged;

        /// <summary>
        /// Called from FunctionAdaptor's OnlineStateChanged handler. The new state is read at the
        /// moment the event is raised.
        /// </summary>
        public void DTMOnlineStateChanged()
        { 
            if(this.OnDtmOnlineStateChanged != null)
            {
                this.OnDtmOnlineStateChanged(this, new DtmOnlineStateChangedEventArgs(this.OnlineState));
            }
        }
    }
}
