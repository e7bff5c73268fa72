namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.ViewModel
{
    using System;
    using System.Windows.Input;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Welbetor.IA.Rcct.Common;

    /// <summary>
    /// Delegates the Close dialog event.
    /// </summary>
    public delegate void CloseDialog();

    /// <summary>
    /// Delegates the view model Cancle dialog event.
    /// </summary>
    public delegate void CancelDialog();

    /// <summary>
    /// Class for SensorSerialNoInputViewModel
    /// </summary>
    public class SensorSerialNoInputViewModel : BackupParametersViewModelBase
    {
        /// <summary>
        /// CloseDialog
        /// </summary>
        private CloseDialog closeDialog;

        /// <summary>
        /// CancelDialog
        /// </summary>
        private CancelDialog cancelDialog;

        /// <summary>
        /// OKCommand is used to Register OKClicked Method
        /// </summary>
        private RelayCommand okCommand;

        /// <summary>
        /// CancelCommand is used to Invoking the eventhandler when cancelled
        /// </summary>
        private RelayCommand cancelCommand;

        /// <summary>
        /// The invoke Id is used to identify the function ID
        /// </summary>
        private Guid invokeID;

        /// <summary>
        /// Sensor serial number entered by the user
        /// </summary>
        private string sensorSerialNumber = string.Empty;

        /// <summary>
        /// Indicates whether the backup can proceed.
        /// </summary>
        private bool canProceedBackup = false;

        /// <summary>
        /// The UI function component
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorSerialNoInputViewModel" /> class.
        /// </summary>
        /// <param name="uiFunctionComponent"> To initialize the user interface fumction component</param>
        /// <param name="invokeId"> value carries the invoke ID from UI</param>
        public SensorSerialNoInputViewModel(IUserInterfaceFunctionComponent uiFunctionComponent, Guid invokeId)
            : base(uiFunctionComponent, invokeId)
        {
            this.invokeID = invokeId;
            this.uiFunctionComponent = uiFunctionComponent;
        }

        /// <summary>
        /// Event to close the dialog
        /// </summary>
        public event CloseDialog CloseInitiatedEvent
        {
            add
            {
                // The add and remove accessors use a lock-free compare-and-swap loop. If another
                // thread changes the delegate between the read and the swap, CompareExchange
                // returns the new value and the loop retries against it.
                CloseDialog dialogEvent = this.closeDialog;

                CloseDialog closeDialogPrev;

                do
                {
                    closeDialogPrev = dialogEvent;
                    CloseDialog closeEvent = (CloseDialog)Delegate.Combine(closeDialogPrev, value);

                    dialogEvent = System.Threading.Interlocked.CompareExchange<CloseDialog>(ref this.closeDialog, closeEvent, closeDialogPrev);
                }
                while (dialogEvent != closeDialogPrev);
            }

            remove
            {
                CloseDialog dialogEvent = this.closeDialog;

                CloseDialog closedialogPrev;

                do
                {
                    closedialogPrev = dialogEvent;
                    // Delegate.Remove returns null when the last handler goes away, which leaves
                    // the field null again.
                    CloseDialog closeEvent = (CloseDialog)Delegate.Remove(closedialogPrev, value);

                    dialogEvent = System.Threading.Interlocked.CompareExchange<CloseDialog>(ref this.closeDialog, closeEvent, closedialogPrev);
                }
                while (dialogEvent != closedialogPrev);
            }
        }

        /// <summary>
        /// Event to cancel the dialog
        /// </summary>
        public event CancelDialog CancelInitiatedEvent
        {
            add
            {
                CancelDialog dialogEvent = this.cancelDialog;
                CancelDialog cancelDialogPrev;

                do
                {
                    cancelDialogPrev = dialogEvent;
                    CancelDialog closeEvent = (CancelDialog)Delegate.Combine(cancelDialogPrev, value);

                    dialogEvent = System.Threading.Interlocked.CompareExchange<CancelDialog>(ref this.cancelDialog, closeEvent, cancelDialogPrev);
                }
                while (dialogEvent != cancelDialogPrev);
            }

            remove
            {
                CancelDialog dialogEvent = this.cancelDialog;
                CancelDialog cancelDialogPrev;

                do
                {
                    cancelDialogPrev = dialogEvent;
                    CancelDialog closeEvent = (CancelDialog)Delegate.Remove(cancelDialogPrev, value);

                    dialogEvent = System.Threading.Interlocked.CompareExchange<CancelDialog>(ref this.cancelDialog, closeEvent, cancelDialogPrev);
                }
                while (dialogEvent != cancelDialogPrev);
            }
        }

        /// <summary>
        /// Registers methods with command.
        /// Gets parameter back up view model commmand.
        /// </summary>
        /// <value>
        /// Parameter Back up view model command.
        /// </value>
        public ICommand OKCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    // OK is enabled only while CanClickOK passes. The command is created once and
                    // then reused.
                    this.okCommand = new RelayCommand(param => this.OKClicked(), param => this.CanClickOK(param));
                }

                return this.okCommand;
            }
        }

        /// <summary>
        /// Registers methods with command.
        /// Gets parameter back up view model commmand.
        /// </summary>
        /// <value>
        /// Parameter Back up view model command.
        /// </value>
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(param => this.CancelClicked());
                }

                return this.cancelCommand;
            }
        }

        /// <summary>
        /// Gets or sets for sensor serial number.
        /// </summary>
        /// <value>
        /// Sensor serial number.
        /// </value>
        public string SensorSerialNumber
        {
            get
            {
                return this.sensorSerialNumber;
            }

            set
            {
                this.sensorSerialNumber = value;
                this.OnPropertyChanged("SensorSerialNumber");
            }
        }

        /// <summary>
        /// Gets a value indicating whether to write back.
        /// This is used by ViewModel's function execution.
        /// </summary>
        public bool CanProceedBackup
        {
            get
            {
                // The field starts false and is set true when OK is clicked.
                return this.canProceedBackup;
            }
        }

        /// <summary>
        /// Invokes the close dialog event.
        /// </summary>
        private void OKClicked()
        {
            this.canProceedBackup = true;

            // This throws NullReferenceException when no CloseInitiatedEvent handler is attached.
            this.closeDialog();
        }

        /// <summary>
        /// Determines whether this instance can click ok.
        /// </summary>
        /// <param name="data">Data passed as type object.</param>
        /// <returns>Bool</returns>
        private bool CanClickOK(object data)
        {
            bool isEnabled = true;

            // Null and empty input both disable OK. Whitespace-only input is still accepted.
            if (string.IsNullOrEmpty(this.SensorSerialNumber))
            {
                return false;
            }

            return isEnabled;
        }

        /// <summary>
        /// Invokes the cancel dialog event.
        /// </summary>
        private void CancelClicked()
        {
            // This throws NullReferenceException when no CancelInitiatedEvent handler is attached.
            this.cancelDialog();
        }
    }
}
