/*
 * Raises OnOnlineStateChanged with the given state when any handler is attached, ignores the
 * handlers' results, and always returns true.
 */
namespace QualeNor.Common.WN100.Common
{
    public class OnlineStateWatcher : IOnlineStateWatcher
    {
        public event OnOnlineStateChangedEventHandler OnOnlineStateChanged;
        public bool SetOnlineStateChanged(bool online)
        {
            if (OnOnlineStateChanged != null)
            {
                OnOnlineStateChanged(online);
            }
            return true;
        }
    }
}
