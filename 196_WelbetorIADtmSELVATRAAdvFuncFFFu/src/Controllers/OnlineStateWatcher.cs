namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.FF.Functions.Controllers
{
    using System;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    public class OnlineStateWatcher : IOnlineStateWatcher
    {
        /// <summary>
        /// Sets the state of the online state changed.
        /// </summary>
        /// <param name="online">if set to <c>true</c> [online].</param>
        public bool SetOnlineStateChanged(bool online)
        {
            // Reports success when no handler is attached; otherwise only the last handler's
            // result is returned.
            return (this.OnOnlineStateChanged == null) || this.OnOnlineStateChanged(online);
        }

        /// <summary>
        /// Occurs when [on online state changed].
        /// </summary>
        public event Func<bool, bool> OnOnlineStateChanged;
    }
}
