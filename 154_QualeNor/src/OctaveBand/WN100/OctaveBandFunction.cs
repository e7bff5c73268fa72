/*
 * Hosts an octave-band window for a host application through the advanced-function interfaces.
 * CreateQualeNorWindow builds the view and its view model, marks the model offline when
 * CommInterface reports no connection, and subscribes the model to two private events.
 * SetFunctionAdaptor registers a watcher on the adaptor's online state, and OnOnlineStateChanged
 * forwards each change to every view model subscribed so far. CloseQualeNor raises the close event
 * in the same way. Each created window adds its own handlers, and none are removed here.
 */
using QualeNor.Common.WN100.Common;
using QualeNor.OctaveBand.WN100.ViewModel;
using QualeNor.OctaveBand.WN100.Views;
using System.Windows;

namespace QualeNor.OctaveBand.WN100
{
    public class OctaveBandFunction : IAdvInterface2, IAdvInterface
    {
        private event CloseAdvancedFunctionEventHandler closeAdvancedFunctionHandler;
        private event OnOnlineStateChangedEventHandler onOnlineStateChangedHandler;

        public bool CloseQualeNor(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (closeAdvancedFunctionHandler != null)
                closeAdvancedFunctionHandler();
            // Returns true whether or not any window was subscribed to the close event.
            return true;
        }

        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            OctaveBandView qualeNorView = new OctaveBandView();
            OctaveBandViewModel vm = new OctaveBandViewModel();
            qualeNorView.DataContext = vm;

            // The connection is read once at creation, and later changes arrive only through the
            // watcher that SetFunctionAdaptor registers.
            if(!GetOnlineState())
            {
                vm.FunctionState = Common.WN100.Models.FunctionState.OFFLINE;
            }

            closeAdvancedFunctionHandler += vm.OnCloseFunction;
            onOnlineStateChangedHandler += vm.OnOnlineStateChanged;
            return qualeNorView;
        }

        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return false;
        }

        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return true;
        }

        public bool SetFunctionAdaptor(IAdvAdaptor adaptor)
        {
            OnlineStateWatcher onlineStateWatcher = new OnlineStateWatcher();
            onlineStateWatcher.OnOnlineStateChanged += OnOnlineStateChanged;
            adaptor.GetOnlineState().AddOnlineStateWatcher(onlineStateWatcher);
            return true;
        }

        private bool OnOnlineStateChanged(bool state)
        {
            if (onOnlineStateChangedHandler != null)
            {
                onOnlineStateChangedHandler(state);
            }
            return true;
        }

        private bool GetOnlineState()
        {
            bool status = false;
            CommInterface.IsConnected(out status);
            return status;
        }
    }
}
