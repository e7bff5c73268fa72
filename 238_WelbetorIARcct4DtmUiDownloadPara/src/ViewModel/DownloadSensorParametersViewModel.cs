/*
 * Drives the restore of sensor parameters from a backup file in two phases. Initialize lets the
 * user pick a file on the UI thread, then, from a pool thread, shows progress and sends a restore
 * request whose reply lands in restoreParametersResponse. That handler checks the sensor type,
 * shows the file's serial number and asks the user to type the sensor serial, looping through
 * HandleSerialMismatch on retry and ending in ShowDownloadConfirmation, which sets
 * ContinueDownload. DownloadParameters then sends the confirmed download for the file chosen
 * earlier and blocks until confirmedDownloadResponse signals notifyComplete.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame.Ui;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore;
using Welbetor.IA.Rcct.ResourceLibrary;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using System.Threading;
using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View;


namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    /// <summary>
    /// View Model of Download Sensor paramters.
    /// </summary>
    public class DownloadSensorParametersViewModel : DownloadParametersViewModelBase, IDisposable
    {
        #region Fields

        private IFrameUi frameUi = null;
        /// <summary>
        /// Identifies this invocation; it is passed into every request this class builds and into
        /// the serial-number input view model.
        /// </summary>
        private Guid invokeID = Guid.Empty;        
        /// <summary>
        /// Backing field for ContinueDownload; it stays false until the user confirms the download.
        /// </summary>
        private bool continueDownload = false;
        /// <summary>
        /// Set when the user chooses to retry after typing a wrong serial; while true, the file's
        /// serial number message is not shown again. It is cleared on cancel or on a matching
        /// serial.
        /// </summary>
        private bool isRetrySSNInput = false;
        private IUserInterfaceFunctionComponent userInterfaceFunction = null;
        /// <summary>
        /// Path chosen in Initialize and reused by DownloadParameters, so Initialize must have
        /// picked a file before a download is sent; otherwise it stays empty.
        /// </summary>
        private string selectedFile = string.Empty;
        private ManualResetEvent sensorTypeRequestCompleteEvent = new ManualResetEvent(false);
        /// <summary>
        /// Progress window opened before the restore request; CloseProgress disposes it and nulls
        /// this field.
        /// </summary>
        private IProgressUi progressUi = null;
        /// <summary>
        /// Manual-reset handshake: DownloadParameters waits on it and confirmedDownloadResponse
        /// sets it, and DownloadParameters resets it after waking so the next call blocks again.
        /// </summary>
        private ManualResetEvent notifyComplete = new ManualResetEvent(false);
        #endregion

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="userInterfaceFunction"></param>
        /// <param name="invokeId"></param>
        public DownloadSensorParametersViewModel(IUserInterfaceFunctionComponent userInterfaceFunction, 
            Guid invokeId) :
            base(userInterfaceFunction, invokeId)
        {
            // Keeps the frame UI used for progress and message boxes, and the function component
            // that is handed on to the serial input view model.
            this.frameUi = userInterfaceFunction.FrameUi;
            this.userInterfaceFunction = userInterfaceFunction;
            this.invokeID = invokeId;
        }
        #endregion

        #region Methods

        /// <summary>
        /// used to initialize the data from module file.
        /// </summary>
        public void Initialize()
        {
            // Marks the action as running before the dialog opens; each exit path below, or one of
            // the response handlers, reports completion.
            this.Handle_OnActionExecutionStarted(this, null);

            // The file dialog is shown on the UI thread through the function context, so this
            // method returns before the user has chosen a file.
            this.FunctionContext.UIThreadBeginInvoke(new Action(() =>
            {
                Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
                ofd.DefaultExt = Resources.DEFAUL_EXT;
                ofd.Filter = Resources.BACKUPFILE_FILTER;
                ofd.AddExtension = true;
                ofd.Title = Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.BACKUP_FILE_DIALOG_TITLE;
                ofd.ValidateNames = true;
                ofd.CheckFileExists = true;
                bool? result = ofd.ShowDialog(System.Windows.Application.Current != null ? System.Windows.Application.Current.MainWindow : null);
                // Only an explicit cancel (false) clears ContinueDownload; a null result falls to
                // the else branch, where an empty file name ends the action.
                if ((result == false) && (result != null))
                {
                    this.ContinueDownload = false;
                    this.Handle_OnActionExecutionCompleted(this, null);
                    return;
                }
                else
                {
                    string fileName = ofd.FileName;
                    if (string.IsNullOrEmpty(fileName))
                    {
                        this.Handle_OnActionExecutionCompleted(this, null);
                        return;
                    }
                 
                    selectedFile = ofd.FileName;
                    // The restore request runs on a pool thread so the UI thread stays free while
                    // progress is shown; the reply arrives in restoreParametersResponse.
                    System.Threading.ThreadPool.QueueUserWorkItem(obj =>
                    {                      
                            // The progress window is opened from this pool thread and stays up
                            // until a response handler calls CloseProgress.
                            this.progressUi = this.frameUi.ShowProgress(Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.PROGRESS_MESSAGE_GATHERING_INFO, null);
                            Thread.Sleep(500);
                            // Limits the restore to the sensor parameters of the selected file.
                            RestoreParametersRequest restoreRequest = new RestoreParametersRequest(invokeID, ofd.FileName, BackupScope.SensorParameters);
                            ProcessMessage(restoreRequest, restoreParametersResponse);                       
                    });
                }                
            
            }), null);            
        }

        /// <summary>
        /// send download sensor parameter message.
        /// </summary>
        public void DownloadParameters()
        {
            // Blocks the calling thread until the confirmed-download reply has been handled, then
            // reports completion; selectedFile must already hold the file chosen in Initialize.
            this.Handle_OnActionExecutionStarted(this, null);
            ConfirmedDownloadRequest request = new ConfirmedDownloadRequest(this.invokeID);
            request.BackupFileLocation = this.selectedFile;
            this.ProcessMessage(request, confirmedDownloadResponse);
            // confirmedDownloadResponse sets this event from the UI thread after scheduling its
            // message box, so the wait can end before that box is dismissed.
            notifyComplete.WaitOne();
            notifyComplete.Reset();
            this.Handle_OnActionExecutionCompleted(this, null);
        }

        /// <summary>
        /// Restore parameters response handler.
        /// </summary>
        /// <param name="response">response as a dtm command</param>
        private void restoreParametersResponse(DtmResponseMessage response)
        {           
            // A reply of another type, or one not marked successful, goes to the error branch at
            // the end.
            RestoreParametersResponse responseMessage = response as RestoreParametersResponse;
            if ((responseMessage != null) && (responseMessage.IsSucessuful))
            {
                // A sensor type mismatch closes progress, shows an error, then marks the action
                // completed with ContinueDownload false; no serial number is asked for.
                if (responseMessage.IsSensorTypeMismatch)
                {
                    this.FunctionContext.UIThreadBeginInvoke(new Action(() =>
                    {
                        MessageBoxResult msgResult = MessageBoxResult.No;
                        Action newAction = new Action(() =>
                        {
                            this.CloseProgress();
                            msgResult = this.frameUi.ShowMessageBox(Resources.MESSAGE_SENSOR_TYPE_MISMATCH, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK, MessageBoxImage.Error);
                            
                        });

                        // Delegate BeginInvoke runs the message box on a pool thread, and the
                        // callback runs only after the box is dismissed.
                        newAction.BeginInvoke(result =>
                        {
                            this.Handle_OnActionExecutionCompleted(this, null);
                            this.ContinueDownload = false;
                        }, null);
                    }), null);
                }
                else
                {
                    this.FunctionContext.UIThreadBeginInvoke(new Action(() =>
                    {
                        Action resultAction = new Action(() =>
                        {
                            this.CloseProgress();
                            // On a retry the file's serial number message is skipped and the input
                            // window opens straight away.
                            if (!isRetrySSNInput)
                            {
                                this.frameUi.ShowMessageBox(string.Format(Resources.MESSAGE_SENSOR_SERIAL_FROM_FILE, string.Format("'{0}'", responseMessage.SerialNumber)), Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK);
                            }
                        });
                        // The callback switches back to the UI thread to build the modal
                        // serial-number window once the message box has closed.
                        resultAction.BeginInvoke(new AsyncCallback(result =>
                        {
                            FunctionContext.UIThreadBeginInvoke(new Action(() =>
                            {
                                SensorSerialNumberInputView sensorSerialNumberInputView = new SensorSerialNumberInputView();
                                Window inputWindow = new Window();
                                SensorSerialNumberInputViewModel inputViewModel = new SensorSerialNumberInputViewModel
                                    (this.userInterfaceFunction, this.invokeID);

                                // Cancel closes the window and ends the flow without a download.
                                inputViewModel.CancelInitiatedEvent += () =>
                                {
                                    inputWindow.Close();
                                    this.ContinueDownload = false;
                                    this.isRetrySSNInput = false;
                                };

                                inputViewModel.CloseInitiatedEvent += () =>
                                {
                                    inputWindow.Close();
                                    // An empty serial just closes the window and leaves
                                    // ContinueDownload unchanged.
                                    if (!string.IsNullOrEmpty(inputViewModel.SensorSerialNumber))
                                    {
                                        // The comparison is ordinal and case-sensitive: typing
                                        // ab12 against a file serial of AB12 counts as a mismatch
                                        // and leads to HandleSerialMismatch.
                                        if (string.Equals(inputViewModel.SensorSerialNumber, responseMessage.SerialNumber))
                                        {                                            
                                            this.ShowDownloadConfirmation();
                                            isRetrySSNInput = false;
                                            return;
                                        }
                                        else
                                        {
                                            this.HandleSerialMismatch(response);
                                        }

                                    }
                                };

                                inputWindow.WindowStyle = WindowStyle.ToolWindow;
                                inputWindow.ResizeMode = ResizeMode.NoResize;
                                inputWindow.ShowInTaskbar = false;
                                inputWindow.SizeToContent = SizeToContent.WidthAndHeight;
                                inputWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                inputWindow.Content = sensorSerialNumberInputView;
                                inputWindow.DataContext = inputViewModel;
                                inputWindow.Owner = System.Windows.Application.Current != null ? System.Windows.Application.Current.MainWindow : null;
                                WindowHelper.RemoveCloseButton(inputWindow);
                                WindowHelper.RemoveIcon(inputWindow);
                                // ShowDialog blocks until one of the handlers above closes the
                                // window. Completion is then reported even though the confirmation
                                // or retry prompt started by that handler may still be open on a
                                // pool thread.
                                inputWindow.ShowDialog();
                                this.Handle_OnActionExecutionCompleted(this, null);

                            }), null);
                        }), null);
                    }), null);
                }
            }
            else
            {
                // Failure path: the whole sequence, including the completion report, runs on a
                // pool thread.
                Action action = new Action(() =>
                {
                    this.CloseProgress();
                    this.frameUi.ShowMessageBox(Resources.MESSAGE_ERROR, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK, MessageBoxImage.Error);
                    this.Handle_OnActionExecutionCompleted(this, null);
                    this.ContinueDownload = false;
                });

                action.BeginInvoke(null, null);
            }
        }

        /// <summary>
        /// Close Prgress 
        /// </summary>
        private void CloseProgress()
        {
            // The null check and reset make repeat calls harmless; progress is pushed to 100
            // before the window is disposed.
            if (progressUi != null)
            {
                progressUi.UpdateProgress(new Fdt.ProgressInfo(100));
                progressUi.Dispose();
                progressUi = null;
            }
        }

        

        /// <summary>
        /// Shows the confirmation message.
        /// </summary>
        private void ShowDownloadConfirmation()
        {
            // Defaults to Yes, so only an explicit No from the box stops the download; any other
            // result sets ContinueDownload to true.
            MessageBoxResult confirmResult = MessageBoxResult.Yes;

            Action confirmAction = new Action(() =>
            {
                confirmResult = this.frameUi.ShowMessageBox(Resources.MESSAGE_SENSOR_DOWNLOAD_CONFIRM,
                Resources.MESSAGE_CAPTION_CONFIRM_DOWNLOAD, MessageBoxButton.YesNo);
            });

            // The callback runs after the box closes, so confirmResult has already been assigned
            // when it is read.
            confirmAction.BeginInvoke(new AsyncCallback(confirmAsyncResult =>
            {
                if (confirmResult == MessageBoxResult.No)
                {
                    this.ContinueDownload = false;
                    return;
                }

                this.ContinueDownload = true;
            }), null);
        }

        /// <summary>
        /// Handles the serial number mismatch.
        /// </summary>
        /// <param name="response">The response.</param>
        private void HandleSerialMismatch(DtmResponseMessage response)
        {            
            // Defaults to No, so only an explicit Yes starts a retry.
            MessageBoxResult retryConfirmResult = MessageBoxResult.No;

            Action confirmAction = new Action(() =>
            {
                retryConfirmResult = this.frameUi.ShowMessageBox(Resources.MESSAGE_SERIAL_MISMATCH,
                Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.YesNo);
            });

            confirmAction.BeginInvoke(new AsyncCallback(confirmAsyncResult =>
            {
                if (retryConfirmResult == MessageBoxResult.Yes)
                {
                    // The retry replays the same restore reply with the flag set, which reopens
                    // the serial input without repeating the file serial message.
                    isRetrySSNInput = true;
                    restoreParametersResponse(response);
                    return;
                }

                // Declining the retry ends the flow with ContinueDownload false.
                this.ContinueDownload = false;

            }), null);            
        }

        /// <summary>
        /// Confirmed Download response will recieved in this method.
        /// </summary>
        /// <param name="response">response message as DtmResponseMessage</param>
        private void confirmedDownloadResponse(DtmResponseMessage response)
        {
            // All handling is queued to the UI thread; the message box itself is then shown from a
            // pool thread.
            this.FunctionContext.UIThreadBeginInvoke(new Action(() =>
            {              
                // A response of another type is treated as a failed download.
                if (!((response is ConfirmedDownloadResponse) && (response as ConfirmedDownloadResponse).IsSucessuful))
                {
                    Action action1 = new Action(() =>
                    {
                        this.frameUi.ShowMessageBox(Resources.MESSAGE_ERROR, Resources.MESSAGE_CAPTION_ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
                        this.Handle_OnActionExecutionCompleted(this, null);
                    });
                    action1.BeginInvoke(null, null);
                }

                else
                {
                    Action action = new Action(() =>
                    {
                        this.frameUi.ShowMessageBox(Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_DOWNLOAD_COMPLETE, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK, MessageBoxImage.Information);                                                                      
                        this.Handle_OnActionExecutionCompleted(this, null);
                    });
                    action.BeginInvoke(null, null);
                }
                // Releases DownloadParameters on both the success path and the failure path.
                notifyComplete.Set();
            }), null);            
        }

        #endregion

        #region "Properites"

        /// <summary>
        /// Gets or sets whether to continue restore or not.
        /// </summary>
        public bool ContinueDownload
        {
            get { return continueDownload; }
            // Raises change notification on every set, including sets from the pool-thread
            // callbacks above.
            set { continueDownload = value; OnPropertyChanged("ContinueDownload"); }
        }

        #endregion

        #region IDisposable implimentation
        /// <summary>
        /// dispose method to handle dispose process.
        /// </summary>
        public void Dispose()
        {
            GC.Collect();         
        }

#endregion


}

}
