/*
 * Guides a user-parameter download from a backup file to the device through three calls:
 * Initialize, then ProcessBackupFile, then DownloadParameters, since the last one sends the file
 * and output types the second one set. Initialize reads the device configuration on a pool thread
 * and publishes it through bound properties. ProcessBackupFile lets the user pick a file and sends
 * a restore request; the response either shows a mismatch or error message, or fills the child
 * view models and sets IsProceedNextStep. Two ManualResetEvents make waiting threads block until
 * ProcessMessage callbacks finish, and progressUi is shared by the worker, the callbacks and
 * Dispose.
 */
using Fdt.Frame.Ui;
using Microsoft.Win32;
using System;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System.Threading;
using System.Windows;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    public class DownloadUserParametersViewModel : DownloadParametersViewModelBase, IDisposable
    {
        DownloadUserParametersSteps currentStep;
        private RestoreViewModel restoreVM;
        private RestorationSchemeViewModel restorationSchemeVM;
        private IOConfigurationViewModel ioConfigVM;
        private Guid invokeID;
        private bool isProceedNextStep;
        private string msCode = string.Empty;
        private string tagNumber = string.Empty;
        private string serialNumber = string.Empty;
        private string firmwareRevision = string.Empty;
        private string hardwareRevision = string.Empty;
        private string ioConfiguration = string.Empty;
        private string sensorType = string.Empty;
        private string selectedFile = string.Empty;
        private IFrameUi frameUI = null;
        /// <summary>
        /// Signalled by the configuration-response callback and awaited by the Initialize worker;
        /// it is Reset after each wait so the next read blocks again.
        /// </summary>
        private ManualResetEvent deviceConfigRequestComplete = new ManualResetEvent(false);
        /// <summary>
        /// Signalled once the download result message has been handled; DownloadParameters waits on
        /// it and Resets it afterwards.
        /// </summary>
        private ManualResetEvent notifyComplete = new ManualResetEvent(false);
        /// <summary>
        /// True only after a successful configuration read; a failed read leaves it false so a
        /// later Initialize call tries again.
        /// </summary>
        private bool isInitialized = false;
        private IProgressUi progressUi = null;
        /// <summary>
        /// Set by Dispose; once it is true, download result message boxes are skipped, though
        /// completion is still signalled.
        /// </summary>
        private bool isClosingUi = false;

        /// <summary>
        /// Marks a configuration read in progress; it is set and cleared under lockObject.
        /// </summary>
        bool initializing = false;
        object lockObject = new object();

        /// <summary>
        /// Sets CurrentStep to Step1 through its setter and builds the child view models with the
        /// same component and invoke id that this instance uses for its own requests.
        /// </summary>
        public DownloadUserParametersViewModel(IUserInterfaceFunctionComponent uiFunctionComponent, Guid invokeId) : base(uiFunctionComponent, invokeId)
        {
            invokeID = invokeId;
            this.CurrentStep = DownloadUserParametersSteps.Step1;
            this.frameUI = uiFunctionComponent.FrameUi;
            this.restoreVM = new RestoreViewModel(uiFunctionComponent, invokeId);
            this.restorationSchemeVM = new RestorationSchemeViewModel(uiFunctionComponent, invokeId);
            this.ioConfigVM = new IOConfigurationViewModel(uiFunctionComponent, invokeId);
        }

        /// <summary>
        /// Returns at once if a read has succeeded or is marked in progress. Otherwise it queues a
        /// read on the thread pool and returns before the read ends, and the results arrive through
        /// property change notifications.
        /// </summary>
        public void Initialize()
        {
            if (isInitialized)
            {
                return;
            }

            if (initializing)
            {
                return;
            }

            lock (lockObject)
            {
                if (!initializing)
                {
                    initializing = true;
                }
            }

            // Marks the action as started; the matching completed call is made on the worker after
            // the read, whether or not the read succeeded.
            Handle_OnActionExecutionStarted(this, null);
            System.Threading.ThreadPool.QueueUserWorkItem(obj => {
                // The progress window is created on the pool thread and closed by CloseProgress
                // once the read ends.
                this.progressUi = frameUI.ShowProgress(Resources.MESSAGE_INITIALIZING_FUNCTION, null);
                DeviceConfigurationDataRequest configurationRequest = new DeviceConfigurationDataRequest(invokeID);
                bool readSucceeded = false;
                // On success the seven device fields are copied, and each setter raises
                // PropertyChanged; a null cast, meaning a response of another type, counts as
                // failure.
                ProcessMessage(configurationRequest, (response) =>
                {
                    DeviceConfigurationDataResponse configurationResponse = response as DeviceConfigurationDataResponse;

                    if (configurationResponse != null && configurationResponse.IsSucessuful)
                    {
                        readSucceeded = true;
                        MSCode = configurationResponse.MSCode;
                        TagNumber = configurationResponse.TagNumber;
                        SerialNumber = configurationResponse.SerialNumber;
                        FirmwareRevision = configurationResponse.FirmwareRevision;
                        HardwareRevision = configurationResponse.HardwareRevision;
                        IOConfiguration = configurationResponse.IOConfiguration;
                        SensorType = configurationResponse.SensorType;
                    }
                    else
                    {
                        // A failed response fills every field with an error text and clears
                        // isInitialized, which stays false once the wait returns.
                        SetUnableToGetValues();
                    }

                    // Signalled on both branches, because the worker waits below with no timeout
                    // and stays blocked until this callback runs.
                    this.deviceConfigRequestComplete.Set();
                });

                this.deviceConfigRequestComplete.WaitOne();
                // Reset so a later Initialize blocks until its own response arrives instead of
                // passing on a stale signal.
                this.deviceConfigRequestComplete.Reset();
                isInitialized = readSucceeded;

                this.CloseProgress();

                Handle_OnActionExecutionCompleted(this, null);

                lock (lockObject)
                {
                    // Cleared last, after progress is closed and completion is reported, so calls
                    // made in the meantime still return early.
                    initializing = false;
                }
            });
        }

        /// <summary>
        /// Returns false when the dialog reports cancel. The restore outcome is not part of the
        /// result; it arrives later through restoreParametersResponse, which sets
        /// IsProceedNextStep.
        /// </summary>
        public bool ProcessBackupFile()
        {
            bool result = true;

            Handle_OnActionExecutionStarted(this, null);

            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.DefaultExt = Resources.DEFAUL_EXT;
            ofd.Filter = Resources.BACKUPFILE_FILTER;
            ofd.AddExtension = true;
            ofd.Title = Resources.BACKUP_FILE_DIALOG_TITLE;
            ofd.ValidateNames = true;
            ofd.CheckFileExists = true;

            // When an application object exists, its main window owns the dialog; otherwise the
            // dialog opens without an owner.
            bool? isSel = ofd.ShowDialog(Application.Current != null ? Application.Current.MainWindow : null);
            if (isSel == false)
            {
                result = false;
                // On cancel the started action is completed here; after a file is chosen, each
                // branch of restoreParametersResponse completes it instead.
                Handle_OnActionExecutionCompleted(this, null);
            }

            if (!string.IsNullOrEmpty(ofd.FileName))
            {
                if (result)
                {
                    // Kept for DownloadParameters, which sends this path in the confirmed download
                    // request.
                    selectedFile = ofd.FileName;

                    System.Threading.ThreadPool.QueueUserWorkItem(obj =>
                    {
                        this.progressUi = frameUI.ShowProgress(Resources.PROGRESS_MESSAGE_GATHERING_INFO, null);
                        Thread.Sleep(500);

                        // Asks for a restore limited to user parameters from the chosen file;
                        // restoreParametersResponse handles the reply.
                        var restoreRequest = new RestoreParametersRequest(invokeID, ofd.FileName, BackupScope.UserParameters);

                        ProcessMessage(restoreRequest, restoreParametersResponse);
                    });
                }
            }

            return result;
        }


        /// <summary>
        /// Sends the chosen backup path and the two analog output types. It then blocks the caller
        /// with no timeout until confirmedDownloadResponse has handled its result message and set
        /// notifyComplete.
        /// </summary>
        public void DownloadParameters()
        {

            Handle_OnActionExecutionStarted(this, null);

            ConfirmedDownloadRequest message = new ConfirmedDownloadRequest(invokeID);

            message.BackupFileLocation = selectedFile;
            message.SelectedOutput1 = ioConfigVM.SelectedAnalogOutput1Type;
            message.SelectedOutput2 = ioConfigVM.SelectedAnalogOutput2Type;
            ProcessMessage(message, confirmedDownloadResponse);
            notifyComplete.WaitOne();
            // Reset so the next download waits for its own response.
            notifyComplete.Reset();
        }

        /// <summary>
        /// Reports 100 percent before disposing and then clears the field, so a second call from
        /// another callback or from Dispose does nothing.
        /// </summary>
        private void CloseProgress()
        {
            if (this.progressUi != null)
            {
                this.progressUi.UpdateProgress(new Fdt.ProgressInfo(100));
                this.progressUi.Dispose();
                this.progressUi = null;
            }
        }

        private void SetUnableToGetValues()
        {
            string msg = "ERROR: No data found";

            MSCode = msg;
            TagNumber = msg;
            SerialNumber = msg;
            FirmwareRevision = msg;
            HardwareRevision = msg;
            IOConfiguration = msg;
            SensorType = msg;
            this.isInitialized = false;
        }

        /// <summary>
        /// Checks the response in a fixed order: failure, IO type mismatch, unit incompatibility,
        /// sensor type mismatch, then success. Only the first matching case is handled, so a
        /// response with both an IO type mismatch and a sensor type mismatch shows only the IO
        /// message. Message boxes run through delegate BeginInvoke on a pool thread, so this
        /// callback returns without waiting for the user. Each message path completes the action
        /// after its box closes.
        /// </summary>
        private void restoreParametersResponse(Fdt.Dtm.DtmResponseMessage response)
        {
            RestoreParametersResponse responseMessage = response as RestoreParametersResponse;
            if (responseMessage != null && responseMessage.IsSucessuful)
            {

                if (responseMessage.IsIOTypeMismatch)
                {
                    System.Action showIOTypeMismatchMsg = () =>
                            {
                                CloseProgress();
                                frameUI.ShowMessageBox(Resources.MESSAGE_IO_TYPE_MISMATCH, Resources.MESSAGE_CAPTION_IO_TYPE_MISMATCH, MessageBoxButton.OK, MessageBoxImage.Hand);
                                Handle_OnActionExecutionCompleted(this, null);
                            };

                    showIOTypeMismatchMsg.BeginInvoke(null, null);

                    // Set at once, before the user has closed the message box.
                    this.IsProceedNextStep = false;
                }
                else if (!responseMessage.IsUnitsCompatible)
                {
                    System.Action showUnitMismatchMsg = () =>
                    {
                        CloseProgress();
                        frameUI.ShowMessageBox(Resources.MESSAGE_SI_UNIT_SUPPORT, Resources.MESSAGE_CAPTION_UNIT_MISMATCH, MessageBoxButton.OK, MessageBoxImage.Hand);
                        Handle_OnActionExecutionCompleted(this, null);
                    };

                    showUnitMismatchMsg.BeginInvoke(null, null);
                    this.IsProceedNextStep = false;
                }
                else if (responseMessage.IsSensorTypeMismatch)
                {
                    // Unlike the other mismatch paths, this one is posted to the UI thread first,
                    // and IsProceedNextStep is cleared only in the completion callback, after the
                    // box closes.
                    FunctionContext uiThreadHelper = this.FunctionContext;
                    uiThreadHelper.UIThreadBeginInvoke(new System.Action(() =>
                                {
                                    MessageBoxResult msgResult = MessageBoxResult.No;

                                    System.Action showMsg = () =>
                                    {
                                        CloseProgress();
                                        msgResult = frameUI.ShowMessageBox(Resources.MESSAGE_SENSOR_TYPE_MISMATCH, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    };

                                    showMsg.BeginInvoke((result) =>
                                                            {
                                                                Handle_OnActionExecutionCompleted(this, null);
                                                                this.IsProceedNextStep = false;
                                                            }, null);

                                }), null);



                }
                else
                {
                    // Completes the action before the child view models are filled;
                    // ProceedToNextStep closes the progress window asynchronously.
                    Handle_OnActionExecutionCompleted(this, null);
                    ProceedToNextStep(responseMessage);
                }

            }
            else
            {
                System.Action showErrorMsg = () => {
                    CloseProgress();
                    frameUI.ShowMessageBox(Resources.MESSAGE_ERROR, Resources.MESSAGE_CAPTION_ERROR, MessageBoxButton.OK, MessageBoxImage.Hand);
                    Handle_OnActionExecutionCompleted(this, null);
                };

                showErrorMsg.BeginInvoke(null, null);
                this.IsProceedNextStep = false;
            }
        }

        /// <summary>
        /// Copies the revisions from a successful restore response into the restoration scheme view
        /// model and looks up each IO property in IO_InformationList by its ItemId.
        /// </summary>
        private void ProceedToNextStep(RestoreParametersResponse responseMessage)
        {
            System.Action closeProgress = () => { this.CloseProgress(); };
            // Closes the progress window on a pool thread so this callback does not wait for it.
            closeProgress.BeginInvoke(null, null);

            this.RestorationSchemeVM.FirmwareRevision = responseMessage.FirmwareRevision;
            this.RestorationSchemeVM.HardwareRevision = responseMessage.HardwareRevision;
            this.RestorationSchemeVM.IOConfiguration = responseMessage.IOConfiguration;

            ioConfigVM.AO1_Select = responseMessage.IO_InformationList.Find(a => a.ItemId == RcctConstantValues.BLOCK1OUTPUT);
            ioConfigVM.AO2_Select = responseMessage.IO_InformationList.Find(a => a.ItemId == RcctConstantValues.BLOCK2OUTPUT);
            ioConfigVM.Pulse_Output_1 = responseMessage.IO_InformationList.Find(a => a.ItemId == 534);
            ioConfigVM.Freq_Output_1 = responseMessage.IO_InformationList.Find(a => a.ItemId == 542);
            ioConfigVM.Double_Pulse = responseMessage.IO_InformationList.Find(a => a.ItemId == 542);
            ioConfigVM.Status_Output_1 = responseMessage.IO_InformationList.Find(a => a.ItemId == 544);
            ioConfigVM.Pulse_Output_2 = responseMessage.IO_InformationList.Find(a => a.ItemId == 551);
            ioConfigVM.Freq_Output_2 = responseMessage.IO_InformationList.Find(a => a.ItemId == 559);
            ioConfigVM.Status_Output_2 = responseMessage.IO_InformationList.Find(a => a.ItemId == 561);
            ioConfigVM.Status_Output_3 = responseMessage.IO_InformationList.Find(a => a.ItemId == 566);
            ioConfigVM.Analog_Input = responseMessage.IO_InformationList.Find(a => a.ItemId == 519);
            ioConfigVM.Status_Input = responseMessage.IO_InformationList.Find(a => a.ItemId == 577);

            // Set last, so anything reacting to the change finds the child view models already
            // filled.
            this.IsProceedNextStep = true;
        }

        /// <summary>
        /// Posts to the UI thread, picks the success or the error message, and shows it on a pool
        /// thread. The completion callback always reports the action completed and sets
        /// notifyComplete, so DownloadParameters is released even when isClosingUi suppresses the
        /// box.
        /// </summary>
        private void confirmedDownloadResponse(Fdt.Dtm.DtmResponseMessage response)
        {
        
            FunctionContext.UIThreadBeginInvoke(new Action(delegate()
            {
                // The default message assumes success; it is replaced below for a failed response.
                System.Action actionMsg = () =>
                {
                    if (isClosingUi == false)
                    {
                        frameUI.ShowMessageBox(Resources.MESSAGE_USER_PARAM_DOWNLOAD_COMPLETE, "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                };

                ConfirmedDownloadResponse res = response as ConfirmedDownloadResponse;

                // A response of another type is treated as a failed download.
                if (res == null || !res.IsSucessuful)
                {
                    actionMsg = () =>
                            {
                                if (isClosingUi == false)
                                {
                                    frameUI.ShowMessageBox(Resources.MESSAGE_ERROR, Resources.MESSAGE_CAPTION_ERROR, MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                            };

                }

                // The callback runs after the message action returns, or at once when the box is
                // skipped.
                actionMsg.BeginInvoke((asyncResult) =>
                    {
                        Handle_OnActionExecutionCompleted(this, null);
                        notifyComplete.Set();
                    }, null);


            }), new object[0]);
            
        
        }

        public RestoreViewModel RestoreVM
        {
            get { return restoreVM; }
            set
            {
                restoreVM = value;
                OnPropertyChanged("RestoreVM");
            }
        }

        public RestorationSchemeViewModel RestorationSchemeVM
        {
            get { return restorationSchemeVM; }
            set
            {
                restorationSchemeVM = value;
                OnPropertyChanged("RestorationSchemeVM");
            }
        }

        public IOConfigurationViewModel IOConfigVM
        {
            get { return ioConfigVM; }
            set
            {
                ioConfigVM = value;
                OnPropertyChanged("IOConfigVM");
            }
        }

        /// <summary>
        /// Set false by every error and mismatch path of restoreParametersResponse, and set true
        /// only by ProceedToNextStep.
        /// </summary>
        public bool IsProceedNextStep
        {
            get { return isProceedNextStep; }
            set
            {
                isProceedNextStep = value;
                OnPropertyChanged("IsProceedNextStep");
            }
        }

        /// <summary>
        /// MSCode through SensorType are written by the Initialize callback or by
        /// SetUnableToGetValues; each setter raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public string MSCode
        {
            get { return msCode; }
            set
            {
                msCode = value;
                OnPropertyChanged("MSCode");
            }
        }

        public string TagNumber
        {
            get { return tagNumber; }
            set
            {
                tagNumber = value;
                this.OnPropertyChanged("TagNumber");
            }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set
            {
                serialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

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

        /// <summary>
        /// The constructor sets Step1 through this setter, so a change notification is raised
        /// during construction.
        /// </summary>
        public DownloadUserParametersSteps CurrentStep
        {
            get { return currentStep; }
            set
            {
                currentStep = value;
                OnPropertyChanged("CurrentStep");
            }
        }

        /// <summary>
        /// Closes any open progress window the same way CloseProgress does. It then sets
        /// isClosingUi, so a download response that arrives later skips its message box but still
        /// signals completion.
        /// </summary>
        public void Dispose()
        {
            if (this.progressUi != null)
            {
                this.progressUi.UpdateProgress(new Fdt.ProgressInfo(100));
                this.progressUi.Dispose();
                this.progressUi = null;
            }

            this.isClosingUi = true;

             GC.Collect();
        }
    }
}
