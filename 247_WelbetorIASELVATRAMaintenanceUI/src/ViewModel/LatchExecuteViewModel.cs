using System;
using System.Windows.Input;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    /// Latch execute fragment: its command asks the owning screen to latch fresh data (the screen
    /// runs the write sequence), and WritetLatchExe sends the latch execute to the device.
    /// </summary>
    public class LatchExecuteViewModel : ComponentViewModelBase
    {
        /// <summary>
        /// Raised when the user executes the latch.
        /// </summary>
        public event EventHandler ExecuteEventHandler;

        /// <summary>
        /// Nothing is read for this fragment.
        /// </summary>
        public override IDataUpdater DataUpdater
        {
            get { return null; }
        }

        private RelayCommand executeCommand;

        public ICommand ExecuteCommand
        {
            get
            {
                if (this.executeCommand == null)
                {
                    this.executeCommand = new RelayCommand(new Action<object>(this.OnExecute), new Func<object, bool>(this.OnCanExecute));
                }
                return this.executeCommand;
            }
        }

        public bool OnCanExecute(object parameter)
        {
            return !this.IsBusy;
        }

        public void OnExecute(object parameter)
        {
            if (this.ExecuteEventHandler != null)
            {
                this.ExecuteEventHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Writes the latch execute to the device; the callback gets the device result.
        /// </summary>
        public void WritetLatchExe(ExecuteActionCallback onWritten)
        {
            this.Context.ProcessMessage<Datatypes.WriteLatchExecuteRequestMessage, Datatypes.WriteLatchExecuteResponseMessage>(
                new Datatypes.WriteLatchExecuteRequestMessage(),
                resp =>
                {
                    resp.ExecuteResponseCallBack(onWritten);
                });
        }

        public override void Dispose()
        {
        }
    }
}
