/*
 * Holds the firmware revision, hardware revision, IO configuration and sensor type strings for the
 * restoration scheme step, and tells bound views of every change through PropertyChanged.
 */
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct.Common.Utilities;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System;
namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    /// <summary>
    /// DownloadUserParametersViewModel creates one instance and fills FirmwareRevision,
    /// HardwareRevision and IOConfiguration from a successful restore response.
    /// </summary>
    public class RestorationSchemeViewModel : DownloadParametersViewModelBase
    {
        private string firmwareRevision = String.Empty;
        private string hardwareRevision = String.Empty;
        private string ioConfiguration = String.Empty;
        private string sensorType = String.Empty;

        /// <summary>
        /// Only passes the function component and invoke id on to the base class.
        /// </summary>
        public RestorationSchemeViewModel(IUserInterfaceFunctionComponent userInterfaceFunction, Guid invokeId) : base(userInterfaceFunction, invokeId)
        {
            
        }
        

        /// <summary>
        /// Each setter stores the value and raises PropertyChanged with the property's own name,
        /// even when the value is unchanged.
        /// </summary>
        public string FirmwareRevision
        {
            get { return firmwareRevision; }
            set
            {
                firmwareRevision = value;
                this.OnPropertyChanged("FirmwareRevision");
            }
        }

        public string HardwareRevision
        {
            get { return hardwareRevision; }
            set
            {
                hardwareRevision = value;
                this.OnPropertyChanged("HardwareRevision");
            }
        }

        public string IOConfiguration
        {
            get { return ioConfiguration; }
            set
            {
                ioConfiguration = value;
                this.OnPropertyChanged("IOConfiguration");
            }
        }

        public string SensorType
        {
            get { return sensorType; }
            set
            {
                sensorType = value;
                this.OnPropertyChanged("SensorType");
            }
        }
        
    }
}
