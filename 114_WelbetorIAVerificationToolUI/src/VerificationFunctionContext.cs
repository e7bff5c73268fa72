using Welbetor.IA.Device.AdvFunc.Datatypes;
using System.ComponentModel;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.WriteProtect;
using System;
using System.Reflection;
using System.IO;
using Welbetor.IA.Device.AdvFunc.UI;

namespace Welbetor.IA.VerificationTool.UI
{
    /// <summary>
    /// Shared wizard state. Only HasCommunicationError, IsReading and the StartBusy/EndBusy pair
    /// raise change notices. Setting the other properties does not notify bindings.
    /// </summary>
    public class VerificationFunctionContext : Welbetor.IA.Device.AdvFunc.UI.FunctionContext ,INotifyPropertyChanged
    {
        private ReadWriteUtility readWriteUtility;

        private ParameterRollBackManager parameterRollBackManager;

        /// <summary>
        /// Static, so one value is shared by every context in the process, not per wizard.
        /// </summary>
        public static bool HasVerificationToolOpened = false;
        public static Guid OldDBSaveDataGUID = Guid.Empty;

        /// <summary>
        /// Resets flags for a new run. Setting HasCommunicationError raises its notice, but no
        /// explicit IsBusy notice is raised here, unlike StartBusy and EndBusy.
        /// </summary>
        public void Initialize()
        {
            this.IsBusy = false;
            this.HasCommunicationError = false;
            this.IsVerificationInitialStatus = true;
        }
        /// <summary>
        /// Gets the read write utility.
        /// </summary>
        /// <value>The read write utility.</value>
        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                // Created on first access with this context and reused afterwards. The same
                // applies to RollBackManager and VerficationSequenceProvider.
                if (this.readWriteUtility == null)
                {
                    this.readWriteUtility = new ReadWriteUtility(this);
                }

                return this.readWriteUtility;
            }
        }

 
        /// <summary>
        /// Gets the roll back manager.
        /// </summary>
        /// <value>The roll back manager.</value>
        public ParameterRollBackManager RollBackManager
        {
            get
            {
                if (this.parameterRollBackManager == null)
                {
                    this.parameterRollBackManager = ParameterRollBackManager.Instance;
                }

                return parameterRollBackManager;
            }
        }

        /// <summary>
        /// Gets the device variables.
        /// </summary>
        /// <value>The device variables.</value>
        public IDeviceVariableManager DeviceVariables { get; set; }

        /// <summary>
        /// Gets the flag which show device status is Not initial status or not(like: ST device with 00-10-00)
        /// this flag use on device is changing mode
        /// </summary>
        public bool IsVerificationInitialStatus { get { return isVerificationInitialStatus; } set { isVerificationInitialStatus = value; } }

        /// <summary>
        /// Defaults to true so a context reports initial status even before Initialize runs.
        /// </summary>
        private bool isVerificationInitialStatus =true;

        /// <summary>
        /// Gets the datasets variables.
        /// </summary>
        /// <value>The datasets variables.</value>
        public DatasetVariableManager DatasetVariables { get; set; }

        /// <summary>
        /// Gets the write protect.
        /// </summary>
        /// <value>The write protect.</value>
        public WriteProtectOperation WriteProtect { get; set; }

        /// <summary>
        /// Gets the Last verification result
        /// </summary>
        public VerificationToolResult VerificationResult { get; set; }

        /// <summary>
        /// get Last verification status if true indicate have result
        /// </summary>
        public bool HasLastResult
        {
            get { return hasLastResult; }
            set { hasLastResult = value; }
        }

        private bool hasLastResult;

        /// <summary>
        /// Gets Is Device Online.
        /// </summary>
        /// <value>True if device online.</value>
        public bool IsDeviceOnline
        {
            get { return isDeviceOnline; }
            set { isDeviceOnline = value; }
        }
        private bool isDeviceOnline;



        /// <summary>
        /// Is there any communication error,if there is ,disable all communication.
        /// </summary>
        public bool HasCommunicationError
        {
            get { return hasCommunicationError; }
            set { hasCommunicationError = value; this.RaisePropertyChanged("HasCommunicationError"); }
        }

        private bool hasCommunicationError;

        /// <summary>
        /// Check Reading all device variable,prevent reentrance
        /// </summary>
        public bool IsReading
        {
            get { return isReading; }
            set { isReading = value; this.RaisePropertyChanged("IsReading"); }
        }

        private bool isReading;

        /// <summary>
        /// Async raise notifypropertychange event.
        /// </summary>
        /// <param name="property">The property.</param>
        public void AsyncRaisePropertyChanged(string property)
        {
            // BeginInvoke queues the notice on the dispatcher thread and returns at once, so
            // handlers run later on that thread. Without a dispatcher they run now, on the
            // caller's thread.
            if (this.Dispatcher != null)
                this.Dispatcher.BeginInvoke(new Action(() => this.RaisePropertyChanged(property)), null);
            else
                this.RaisePropertyChanged(property);

        }

        /// <summary>
        /// Gets or sets the device information.
        /// </summary>
        /// <value>The device information.</value>
        public DeviceInfo DeviceInfo
        {
            get
            {
                return this.deviceInfo;
            }
            set
            {
                this.deviceInfo = value;
            }
        }

 



        public IDeviceTypeInfoParser UIDeviceInfo { get; set; }

        /// <summary>
        /// inform Host to Disable the cancel Operation
        /// </summary>
        public void StartBusy()
        {
            // Pair with EndBusy on every exit path, including failures, or the host keeps cancel
            // disabled.
            this.IsBusy = true;
            this.RaisePropertyChanged("IsBusy");
        }

        /// <summary>
        /// inform Host to Enable the cancel Operation
        /// </summary>
        public void EndBusy()
        {
            this.IsBusy = false;
            this.RaisePropertyChanged("IsBusy");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run synchronously on the calling thread. AsyncRaisePropertyChanged is the route
        /// that marshals to the dispatcher.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Starts with an empty TypeInfo so DeviceInfo.TypeInfo can be read before any device is
        /// assigned. The setter accepts null.
        /// </summary>
        private DeviceInfo deviceInfo = new DeviceInfo()
        {
            TypeInfo = new DeviceTypeInfo() { }
        };
        public String DeviceID { get; set; }

        public String DeviceRev { get; set; }

        public IProvideResourceImage TargetResourceImage { get; set; }


        /// <summary>
        ///  Gets the license agreement file path.
        ///  Config\\HART\\VerificationTool beside the executing assembly
        /// </summary>
        /// <returns></returns>
        public string GetLicenseAgreementFilePath()
        {
            try
            {
                string mylicensesName = @"Config\HART\VerificationTool";

                // An assembly at bin\Tool.dll gives bin\Config\HART\VerificationTool, which is a
                // folder. Join it with GetLicenseName to reach the file. Any exception yields
                // String.Empty, which callers must check.
                string sourceCodebase = Assembly.GetExecutingAssembly().Location;
                return Path.Combine(Path.GetDirectoryName(sourceCodebase), mylicensesName);
            }
            catch
            {
            }
            return String.Empty;
        }

        /// <summary>
        /// Gets the name of the license.
        /// </summary>
        /// <returns></returns>
        public String GetLicenseName()
        {
            try
            {
                return "Verification_Tool_LICENSE.rtf";
            }
            catch
            {
            }
            return String.Empty;
        }

        private VerficationSequenceProvider verficationSequenceProvider;
        public VerficationSequenceProvider VerficationSequenceProvider
        {
            get
            {
                if (verficationSequenceProvider == null)
                {
                    verficationSequenceProvider = new VerficationSequenceProvider(this);
                }
                return verficationSequenceProvider;
            }

            // Assigning null makes the next read build a fresh provider for this context.
            set
            {
                verficationSequenceProvider = value;
            }
        }
    }
}
