using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BelneDor;

namespace LorreLor
{
    public class mainEJXReader : baseDeviceReader
    {
        /// <summary>
        /// Combined delegate behind commStateChange; it stays null until the first handler is
        /// added.
        /// </summary>
        OnCommStateChange commStateChangeHandlers;

        public event OnCommStateChange commStateChange
        {
            // Synchronized locks the instance, so add and remove from different threads cannot
            // overwrite each other's delegate combination.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                commStateChangeHandlers = (OnCommStateChange)Delegate.Combine(commStateChangeHandlers, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                commStateChangeHandlers = (OnCommStateChange)Delegate.Remove(commStateChangeHandlers, value);
            }
        }

        public mainEJXReader()
        {
        }

        protected void commStateChangeEvent(object sender, AsyncStatusEventArgs msg)
        {
            // Skips the call when no handler is subscribed.
            if (commStateChangeHandlers != null)
                commStateChangeHandlers(sender, msg);
        }

        protected override void OnReadMemFinished(int errorType)
        {
            // The base completion logic runs before the state returns to idle and subscribers are
            // told.
            base.OnReadMemFinished(errorType);
            _state = EnumService2State.SVCSTATE_IDLE;
            commStateChangeEvent(this, new AsyncStatusEventArgs((TAsyncStatusEventArg)2, _state));
        }

        public virtual void UploadAllParameters()
        {
        }

        public virtual void RequestReadInternalData()
        {
        }

        public virtual void RequestReadFlowData()
        {
            // A request arriving while any operation is in progress is silently dropped; only
            // OnReadMemFinished puts the state back to idle so another read can start.
            if (_state != EnumService2State.SVCSTATE_IDLE)
                return;
            m_readPointer = 0;
            _state = EnumService2State.SVCSTATE_READ_FLOW;
            // Subscribers see the new read-flow state before the device read begins.
            commStateChangeEvent(this, new AsyncStatusEventArgs((TAsyncStatusEventArg)2, _state));
            base.ReadParamFromDevice();
        }

        public virtual void OnClick_Clear(int dummy)
        {
        }

        public virtual void OnClick_Read()
        {
        }

        protected int offset;
        protected int count;
        protected ParInfo pInfoAddr;
        protected ParInfo pInfoLen;
        protected ParInfo pInfoData;
        protected int m_readPointer;

        /// <summary>
        /// Gates RequestReadFlowData: only idle accepts a new request.
        /// </summary>
        protected EnumService2State _state;
    }
}
