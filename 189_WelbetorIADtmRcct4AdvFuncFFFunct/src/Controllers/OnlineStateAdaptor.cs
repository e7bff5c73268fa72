using System;
using Welbetor.IA.AdvFunc.FF.Interfaces;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    /// <summary>
    /// Device Online State Watcher
    /// </summary>
    public class OnlineStateWatcher : IOnlineStateWatcher
    {
        /// <summary>
        /// delegate set online state
        /// </summary>
        public bool SetOnlineStateChanged(bool online)
        {
            // With no subscriber the change counts as accepted; otherwise the subscriber's result
            // is returned.
            return OnOnlineStateChanged == null || OnOnlineStateChanged(online);
        }

        /// <summary>
        /// On Online state Changed
        /// </summary>
        public event Func<bool, bool> OnOnlineStateChanged;
    }

    /// <summary>
    /// Exposes the device online state to advanced-function views and raises their change event
    /// when the controller forwards a host notice.
    /// </summary>
    public class OnlineStateAdaptor : IOnlineStateAdaptor
    {
        /// <summary>
        /// Kept from construction; the online state itself is read from CommInterface.
        /// </summary>
        private IAdvAdaptor advAdaptor = null;
        public OnlineStateAdaptor(IAdvAdaptor advAdaptor)
        {
            this.advAdaptor = advAdaptor;
        }

        /// <summary>
        /// Get current device online state
        /// </summary>
        public bool GetOnlineState()
        {
            bool isConnected = false;
            CommInterface.IsConnected(out isConnected);
            return isConnected;
        }

        /// <summary>
        /// Online state changed
        /// </summary>
        public event Action OnlineStateChanged;

        public void RaiseOnlineStateChanged()
        {
            // Copy the delegate before testing it if this can be raised from more than one thread.
            if(OnlineStateChanged != null)
            {
                OnlineStateChanged();
            }
        }
    }
}
