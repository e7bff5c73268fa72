using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Verification.UI.ExceptionProcess;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.UserRole;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;

namespace Welbetor.IA.SELVATRA.Verification.UI
{
    /// <summary>
    /// Shared state of one SELVATRA verification function: the device variables read and the
    /// dataset variables saved, the verification result, the parameters kept for the write back,
    /// the exception and user role operations, the configuration folder and the state flags of the
    /// wizard (online, result from dataset, in verification...).
    /// </summary>
    public class VerificationFunctionContext : FunctionContext, INotifyPropertyChanged
    {
        private ReadWriteUtility readWriteUtility;

        private bool isUIBusy;

        /// <summary>
        /// Device variables read for the verification.
        /// </summary>
        public VariableManager Variables { get; set; }

        /// <summary>
        /// Variables saved to and loaded from the dataset.
        /// </summary>
        public VFDatasetVariables DatasetSaveVariables { get; set; }

        /// <summary>
        /// Parameters written by the function, with their original values for the write back.
        /// </summary>
        public WriteBackParameters Parameters { get; set; }

        /// <summary>
        /// Handling of a connection error.
        /// </summary>
        public ExceptionOperation ExceptionOperation { get; set; }

        /// <summary>
        /// Releases and restores the device user role.
        /// </summary>
        public UserRoleOperation UserRoleOperations { get; set; }

        /// <summary>
        /// Result of the current (or loaded) verification.
        /// </summary>
        public VFResult VFResult { get; set; }

        /// <summary>
        /// Identity of the device (type, revision, id) read from it.
        /// </summary>
        public DeviceInfo DeviceInfo { get; set; }

        /// <summary>
        /// Configuration folder (relative path and tool license) given by the DTM.
        /// </summary>
        public ConfigFolderInfo Config { get; set; }

        /// <summary>
        /// True when the device is online, false when the wizard works on a dataset only.
        /// </summary>
        public bool IsOnlineState { get; set; }

        /// <summary>
        /// True when the shown result was loaded from the dataset.
        /// </summary>
        public bool IsResultFromDataset { get; set; }

        /// <summary>
        /// True once the device was put in verification (write protection released), so the exit
        /// restores it.
        /// </summary>
        public bool IsInVerification { get; set; }

        /// <summary>
        /// True when the load resistance of the analog output check was changed by the user.
        /// </summary>
        public bool IsAOLoadResistanceChanged { get; set; }

        /// <summary>
        /// True while the connection error dialog is shown, so a second error shows no second one.
        /// </summary>
        public bool IsShowedExceptionDialog { get; set; }

        /// <summary>
        /// Created on first access with this context and reused afterwards.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                if (this.readWriteUtility == null)
                {
                    this.readWriteUtility = new ReadWriteUtility(this);
                }
                return this.readWriteUtility;
            }
        }

        /// <summary>
        /// True between StartUIBusy and EndUIBusy; the view shows its busy state from it.
        /// </summary>
        public bool IsUIBusy
        {
            get { return this.isUIBusy; }
        }

        /// <summary>
        /// Marks the screen busy (a device access the user waits for has started).
        /// </summary>
        public void StartUIBusy()
        {
            this.isUIBusy = true;
            this.AsyncRaisePropertyChanged("IsUIBusy");
        }

        /// <summary>
        /// Marks the end of the device access started with StartUIBusy.
        /// </summary>
        public void EndUIBusy()
        {
            this.isUIBusy = false;
            this.AsyncRaisePropertyChanged("IsUIBusy");
        }

        /// <summary>
        /// Path of a file in the device's configuration folder (Config.RelativePath under the
        /// common application data folder of the tool).
        /// </summary>
        public string GetConfigFilePath(string fileName)
        {
            string relativePath = (this.Config != null && this.Config.RelativePath != null) ? this.Config.RelativePath : string.Empty;
            return FilePathUtility.GetFilePath(relativePath, fileName);
        }

        /// <summary>
        /// Name of the license agreement file.
        /// </summary>
        public string GetLicenseName()
        {
            return Welbetor.IA.SELVATRA.Verification.Resources.Resources.License_Agreement_File_Name;
        }

        /// <summary>
        /// Path of the named license agreement file in the configuration folder.
        /// </summary>
        public string GetLicenseAgreementFilePath(string licenseName)
        {
            return this.GetConfigFilePath(licenseName);
        }

        /// <summary>
        /// Device information parameters read and reported, in display order. The device protocol
        /// part gives the list.
        /// </summary>
        public virtual List<string> GetDeviceInfoParameterNames()
        {
            return new List<string>();
        }

        /// <summary>
        /// Parameters of the verification test items. The device protocol part gives the list.
        /// </summary>
        public virtual List<string> GetVerificationItemsParameterNames()
        {
            return new List<string>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the notice on the dispatcher thread, or at once without a dispatcher.
        /// </summary>
        public void AsyncRaisePropertyChanged(string property)
        {
            if (this.Dispatcher != null)
            {
                this.Dispatcher.BeginInvoke(new Action(() => this.RaisePropertyChanged(property)), null);
            }
            else
            {
                this.RaisePropertyChanged(property);
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
