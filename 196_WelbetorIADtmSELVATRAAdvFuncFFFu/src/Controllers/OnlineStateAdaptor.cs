namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.FF.Functions.Controllers
{
    using System;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    /// <summary>
    /// Gives screens the connection state and a change notification.
    /// </summary>
    public class OnlineStateAdaptor : IOnlineStateAdaptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineStateAdaptor" /> class.
        /// </summary>
        /// <param name="advAdaptor">The adv adaptor.</param>
        public OnlineStateAdaptor(IAdvAdaptor advAdaptor)
        {
            this.advAdaptor = advAdaptor;
        }

        /// <summary>
        /// Gets the online state.
        /// </summary>
        public bool GetOnlineState()
        {
            bool onlinState = default(Boolean);
            // Starts as false, so false is returned if the host leaves the value unset. The stored
            // adaptor is not used for this query.
            CommInterface.IsConnected(out onlinState);
            return onlinState;
        }

        /// <summary>
        /// Raises the online state changed.
        /// </summary>
        public void RaiseOnlineStateChanged()
        {
            // Raised on the calling thread, with no marshaling to the UI thread.
            if (this.OnlineStateChanged != null)
            {
                this.OnlineStateChanged();
            }
        }

        /// <summary>
        /// Occurs when [online state changed].
        /// </summary>
        public event Action OnlineStateChanged;

        /// <summary>The adv adaptor</summary>
        private IAdvAdaptor advAdaptor;
    }
}
