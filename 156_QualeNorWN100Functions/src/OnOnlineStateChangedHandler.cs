using QualeNor.WN100.Interface;

namespace QualeNor.WN100.Functions
{
    /// <summary>
    /// The bool result is ignored by the watcher that raises it.
    /// </summary>
    public delegate bool OnOnlineStateChangedEventHandler(bool state);

    /// <summary>
    /// Relays the host's online-state notifications to one subscriber registered by
    /// QualeNorFunctionBase.
    /// </summary>
    public class OnlineStateWatcher : IOnlineStateWatcher
    {
        public event OnOnlineStateChangedEventHandler OnOnlineStateChanged;

        /// <summary>
        /// オンライン状態が変更された時に呼び出されるメソッド
        /// </summary>
        /// <param name="online"></param>
        /// <returns></returns>
        public bool SetOnlineStateChanged(bool online)
        {
            // With no subscriber the change is dropped, and true is returned regardless.
            if (OnOnlineStateChanged != null)
            {
                OnOnlineStateChanged(online);
            }
            return true;
        }
    }
}
