/*
 * Reports the DTM as online or offline from the device model's communication-allowed flag and
 * passes state-change events on to subscribers.
 */
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;


namespace DeviceDtm.Dtm
{
    public class YDtmOnlineState : IDtmOnlineState2, IDtmOnlineState
    {
        private YDeviceModel deviceModel;

        public YDtmOnlineState(YDeviceModel _deviceModel)
        {
            this.deviceModel = _deviceModel;
        }

        public event DtmOnlineStateChanged OnDtmOnlineStateChanged;

        /// <summary>
        /// Raises the event with the caller's sender and arguments unchanged; with no subscribers
        /// nothing happens.
        /// </summary>
        public void DtmOnlineStateChanged(object sender, DtmOnlineStateChangedEventArgs e)
        {
            if (OnDtmOnlineStateChanged != null)
            {
                OnDtmOnlineStateChanged(sender, e);
            }
        }

        public DtmOnlineState OnlineState
        {
            get
            {
                // Evaluated on every read, never cached.
                if (!deviceModel.GetIsCommunicationAllowed())
                {
                    return DtmOnlineState.Offline;
                }
                else
                {
                    return DtmOnlineState.Online;
                }
            }
        }
    }
}
