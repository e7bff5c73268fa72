using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    /// <summary>
    /// ViewModel for Sensor Serial Number Input
    /// </summary>
    public class SensorSerialNumberInputViewModel : DownloadParametersViewModelBase
    {
        #region - CloseDialog and CancelDialog events.
        /// <summary>
        /// Both events are raised without a null check, so the opener subscribes to both before
        /// showing the dialog. Raising an event that has no subscriber throws a
        /// NullReferenceException.
        /// </summary>
        public event CloseDialog CloseInitiatedEvent;
        public event CancelDialog CancelInitiatedEvent;
        #endregion
       

        #region Fields
        private RelayCommand okCommand = null;
        private RelayCommand cancelCommand = null;
        private Guid invokeID;
        private bool canProceedBackup = false;
        private IUserInterfaceFunctionComponent uiFunctionComponent = null;
        
        #endregion

        #region constructors 
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="uiFunctionComponent">UI Framework</param>
        /// <param name="invokeId">invokeID</param>
        public SensorSerialNumberInputViewModel(IUserInterfaceFunctionComponent uiFunctionComponent, Guid invokeId) : 
            base(uiFunctionComponent, invokeId)
        {
            this.invokeID = invokeId;
            this.uiFunctionComponent = uiFunctionComponent;           
        }
        #endregion

        #region commands
        /// <summary>
        /// Raises the close event
        /// </summary>
        private void OKClicked()
        {
            CloseInitiatedEvent();
        }

        /// <summary>
        /// Executes the Ok command
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                // The command is created once and cached, so the binding always gets the same
                // instance. Its can-execute check re-reads SensorSerialNumber on every query.
                return okCommand ?? (okCommand = new RelayCommand(param => this.OKClicked(), param =>this.CanClickOK(param)));
            }
        }

        /// <summary>
        /// Determines whether the Ok Command can be executed
        /// </summary>
        /// <param name="data">object data</param>
        /// <returns>returns true if Ok Command can be executed otherwise false</returns>
        private bool CanClickOK(object data)
        {
            // OK is enabled for any non-empty text. The comparison with the serial number from the
            // backup file happens in the opener after this dialog closes.
            bool retVal = true;
            if (string.IsNullOrEmpty(this.SensorSerialNumber))
            {
                return false;
            }

            return retVal;
        }

        /// <summary>
        /// Raises the cancel event
        /// </summary>
        private void CancelClicked()
        {
            CancelInitiatedEvent();            
        }

        /// <summary>
        /// Executes the cancel command
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new RelayCommand(param => this.CancelClicked()));
            }
        }
        #endregion

        #region "Properites"
        private string sensorSerialNumber = string.Empty;

        /// <summary>
        /// Gets or sets the sensor serial number
        /// </summary>
        public string SensorSerialNumber
        {
            get { return sensorSerialNumber; }

            set 
            { 
                sensorSerialNumber = value;
                // This notifies bound controls of the new text, so the OK state can be re-queried
                // against it.
                OnPropertyChanged("SensorSerialNumber");
            }
        }

        /// <summary>
        /// This property is read-only and is only ever false, because nothing in this class assigns
        /// canProceedBackup.
        /// </summary>
        public bool CanProceedBackup
        {
            get { return canProceedBackup; }
        }
        #endregion
    }

}
