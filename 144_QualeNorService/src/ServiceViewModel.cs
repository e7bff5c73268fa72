/*
 * Base view model for a device screen. It offers copy, save-to-CSV and read/write commands that
 * are disabled while IsBusy is true. Subclasses supply the text through GetPrintTextData and the
 * device work through OnReadWriteCommand and the parameterless UploadAllVariables. A one-shot
 * System.Threading.Timer delays uploads: UploadAllVariables(int) arms it, its callback disarms it
 * and runs the upload on a timer thread, and CancelOperations or CloseService disarm it.
 * ShowCommError follows device errors through OnDeviceCommErrorChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using QualeNor.Model;
using QualeNor.Service.Resource;
using WPF.MVVM.Componets;
using WPF.MVVM.Componets.Commands;

namespace QualeNor.Service
{
    public class ServiceViewModel : ObservableObject
    {
        private RelayCommand copyToColipboardCommand;
        private RelayCommand saveToCSVCommand;
        private bool isBusy;
        private RelayCommand readWriteCommand;
        /// <summary>
        /// Created by the first UploadAllVariables(int) call and reused after that; it is never
        /// periodic.
        /// </summary>
        private System.Threading.Timer observeTimer;
        private bool showCommError = false;

        public ICommand CopyToColipboardCommand
        {
            get
            {
                if (copyToColipboardCommand == null)
                {
                    this.copyToColipboardCommand = new RelayCommand((e) =>
                    {
                        OnCopyToClipboard(e);
                    }, (e) => OnCanCopyToClipboard(e));
                }
                return copyToColipboardCommand;
            }
        }

        /// <summary>
        /// Each of the three commands is enabled only while IsBusy is false.
        /// </summary>
        private bool OnCanCopyToClipboard(object e)
        {
            return !IsBusy;
        }

        protected virtual void OnCopyToClipboard(object e)
        {
            // Exceptions while filling the data object or the clipboard are caught and dropped, so
            // they do not leave IsBusy set; GetPrintTextData runs outside that try.
            IsBusy = true;
            IDataObject obj = new DataObject();
            string strText = string.Empty;
            strText = GetPrintTextData();
            
            try
            {
                obj.SetData(DataFormats.Text, strText, true);
                // The true argument asks for the data to stay on the clipboard after the
                // application exits.
                Clipboard.SetDataObject(obj, true);
            }
            catch (Exception ex)
            {
            }
            IsBusy = false;
        }

        public ICommand SaveToCSVCommand
        {
            get
            {
                if (saveToCSVCommand == null)
                {
                    this.saveToCSVCommand = new RelayCommand((e) =>
                    {
                        OnSaveToCSV(e);
                    }, (e) => OnCanSaveToCSV(e));
                }
                return saveToCSVCommand;
            }
        }

        private bool OnCanSaveToCSV(object e)
        {
            return !IsBusy;
        }

        protected virtual void OnSaveToCSV(object e)
        {
            // FileWriter shows its own dialog and error message; this only marks the busy span and
            // supplies the text.
            IsBusy = true;
            FileWriter fileWriter = new FileWriter();
            fileWriter.SaveToCSVFile(GetPrintTextData());
            IsBusy = false;
        }

        public Dispatcher ViewDispatcher { get; set; }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                // The field changes at once, but the property notification and the request to
                // re-query CanExecute go through ActionUtility.TryBeginInvoke with ViewDispatcher,
                // which is what makes the commands enable or disable again.
                ActionUtility.TryBeginInvoke(ViewDispatcher,
              () =>
             {
                 this.RaisePropertyChanged("IsBusy");
                 CommandManager.InvalidateRequerySuggested();
             });
            }
        }

        public ICommand ReadWriteCommand
        {
            get
            {
                if (readWriteCommand == null)
                {
                    this.readWriteCommand = new RelayCommand((e) =>
                    {
                        OnReadWriteCommand(e);
                    }, (e) => OnCanreadWriteCommand(e));
                }
                return readWriteCommand;
            }
        }

        protected virtual bool OnCanreadWriteCommand(object e)
        {
            return !IsBusy;
        }

        /// <summary>
        /// Empty by default; subclasses put the read/write action here.
        /// </summary>
        protected virtual void OnReadWriteCommand(object e)
        {
        }

        /// <summary>
        /// Returns an empty string by default, so copy and save produce empty text unless a
        /// subclass overrides it.
        /// </summary>
        public virtual string GetPrintTextData()
        {
            return string.Empty;
        }

        public virtual bool InitializeService()
        {
            Trace.WriteLine("InitializeService()");
            return true;
        }

        public virtual void CloseService()
        {
            CancelOperations();
            Trace.WriteLine("CloseService()");
        }

        /// <summary>
        /// delayTime is in milliseconds, and a period of -1 makes the timer fire once. A second
        /// call before it fires restarts the countdown: calls at 0 ms and 300 ms with 500 give one
        /// upload at about 800 ms. Exceptions from Change are dropped.
        /// </summary>
        public virtual void UploadAllVariables(int delayTime)
        {
            Trace.WriteLine("UploadAllVariables()");
            if (observeTimer == null)
            {
                observeTimer = new System.Threading.Timer(OnObserveTimer);
            }
            try
            {
                observeTimer.Change(delayTime, -1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; the timer is disarmed before the upload so it cannot fire
        /// again unless it is re-armed.
        /// </summary>
        private void OnObserveTimer(object state)
        {
            try
            {
                if (observeTimer != null)
                {
                    observeTimer.Change(-1, -1);
                }
            }
            catch
            {
            }
            UploadAllVariables();
        }

        /// <summary>
        /// Only disarms the timer; an upload that is already running is not stopped.
        /// </summary>
        public virtual void CancelOperations()
        {
            Trace.WriteLine("CancelOperations()");
            try
            {
                if (observeTimer != null)
                {
                    observeTimer.Change(-1, -1);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Override point for the upload that the timer triggers; the default does nothing.
        /// </summary>
        public virtual void UploadAllVariables()
        {
        }

        public bool ShowCommError
        {
            get
            {
                return showCommError;
            }
            set
            {
                showCommError = value;
                RaisePropertyChanged("ShowCommError");
            }
        }

        /// <summary>
        /// Has the CommErrorChangedDelegate signature, so it can be attached to
        /// DeviceService.CommErrorChanged; ShowCommError then raises its notification on the
        /// caller's thread.
        /// </summary>
        protected virtual void OnDeviceCommErrorChanged(bool hasError)
        {
            ShowCommError = hasError;
        }
    }
}
