/*
 * Runs a parameter backup for a device in several stages. ExecuteBackup raises the started event
 * and, when sensor parameters are selected, first asks for the sensor serial number in a modal
 * window with a Yes/No confirmation. performBackup then works on a thread-pool thread: it gathers
 * the device configuration and asks the user to confirm, requests the backup data for the chosen
 * scope, and on the UI thread asks for a file path and sends a BackupToFileRequest. The worker
 * blocks on ManualResetEvents that the ProcessMessage callbacks set, and isUiClosed, set by
 * Dispose, stops later dialogs from opening.
 */
using System;
using System.Threading;
using System.Windows;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Frame.Ui;
using Microsoft.Win32;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.View;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;


namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.ViewModel
{
    /// <summary>
    /// Provides binding between the view and the services for the backup scenario
    /// </summary>
    public class BackupParametersViewModel : BackupParametersViewModelBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// flag indicating the state of the sensor params check box
        /// </summary>
        private bool isSensorParamsChecked;

        /// <summary>
        /// flag indicating the state of the user params checkbox
        /// </summary>
        private bool isUserParamsChecked;

        /// <summary>
        /// backup completed event handling
        /// </summary>
        private ManualResetEvent backupCompleted = new ManualResetEvent(false);

        /// <summary>
        /// event to wait for all the backup paramaters retrieval
        /// </summary>
        private ManualResetEvent deviceInfoRetrievalCompleted = new ManualResetEvent(false);

        /// <summary>
        /// stores the sensor 10 digit serial number
        /// </summary>
        private string sensorSerialNumber = string.Empty;

        /// <summary>
        /// flag showing that the ui associated with this has been closed
        /// </summary>
        private bool isUiClosed;

        /// <summary>
        /// Kept so that each serial-number window can build its own SensorSerialNoInputViewModel
        /// from it.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Host frame used for the progress dialog and every message box in this class.
        /// </summary>
        private IFrameUi frameUi;

        private IProgressUi backupProgress;

        /// <summary>
        /// Progress dialog shown while device configuration is fetched; it is set back to null
        /// after disposal, so the null check disposes it at most once.
        /// </summary>
        private IProgressUi deviceConfigProgress;

        /// <summary>
        /// Same id the base class receives; it is stamped on each request and on the serial input
        /// view model.
        /// </summary>
        private Guid invokeID;

        /// <summary>
        /// Backing value for IsUserParamsEnabled; it starts false, while the sensor option starts
        /// enabled.
        /// </summary>
        private bool isUserParamsEnabled;

        /// <summary>
        /// wait variable should be set when the serial validation is completed
        /// </summary>
        private ManualResetEvent waitSerialValidationComplete = new ManualResetEvent(false);

        private bool isSensorParametersEnabled = true;

        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="BackupParametersViewModel" />
        /// </summary>
        /// <param name="uiFunctionComponent"></param>
        /// <param name="invokeId"></param>
        public BackupParametersViewModel(IUserInterfaceFunctionComponent uiFunctionComponent, Guid invokeId) :
            base(uiFunctionComponent, invokeId)
        {
            // The base constructor runs first and throws on a null component or an empty id, so
            // this dereference never sees null.
            this.frameUi = uiFunctionComponent.FrameUi;
            this.invokeID = invokeId;
            this.uiFunctionComponent = uiFunctionComponent;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Excutes the backup
        /// </summary>
        public void ExecuteBackup()
        {
            // Started is raised before any dialog, so listeners see the action begin even if the
            // user cancels; the later branches raise completed on cancel, decline or finish.
            this.HandleOnActionExecutionStarted(this, null);

            // Only the scheduling is guarded here; the dialog and the backup run later on other
            // threads, so their exceptions are not caught by this block.
            try
            {
                //// check for the sensor serial number validation
                if (IsSensorParametersChecked == true)
                {
                    // A serial number is collected only when sensor parameters are in scope;
                    // checkSerial calls performBackup once the user confirms it.
                    this.checkSerial();
                }
                else
                {
                    // Without sensor parameters, sensorSerialNumber keeps its current value (empty
                    // at first) and that value is copied into the backup data.
                    this.performBackup();
                }
            }
            catch (Exception exception)
            {
                LoggerUtility.Log(exception.Message, exception.StackTrace);
            }
        }


        /// <summary>
        /// check for the serial number
        /// </summary>
        private void checkSerial()
        {
            // The window is built on the UI thread through BeginInvoke, so ExecuteBackup returns
            // at once; ShowDialog then blocks inside this callback.
            this.FunctionContext.UIThreadBeginInvoke(new Action(() =>
            {
                SensorSerialNoInputView sensorSerialNumberView = new SensorSerialNoInputView();
                Window inputWindow = new Window();
                // SourceInitialized is the first point where the native handle exists, which
                // RemoveIcon needs.
                inputWindow.SourceInitialized += delegate
                {
                    IconHelper.RemoveIcon(inputWindow);
                };
                SensorSerialNoInputViewModel inputViewModel = new SensorSerialNoInputViewModel(this.uiFunctionComponent, this.invokeID);

                // Closing with an empty serial number ends the action without a backup; a
                // non-empty one goes on to confirmation.
                inputViewModel.CloseInitiatedEvent += delegate
                {
                    inputWindow.Close();

                    if (string.IsNullOrEmpty(inputViewModel.SensorSerialNumber))
                    {
                        this.HandleOnActionExecutionCompleted(this, null);
                    }
                    else
                    {
                        //// Ask the user the serial number user provided is correct or not?
                        MessageBoxResult dialogResponse = MessageBoxResult.No;
                        // dialogResponse starts as No and is captured by the closure, so the
                        // completion callback sees what the user chose.
                        Action confirmSerialMsg = new Action(() =>
                            {
                                dialogResponse = this.frameUi.ShowMessageBox(Resources.MESSAGE_SENSOR_SERIAL_NO_CONFIRM, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.YesNo);
                            });

                        // The delegate runs asynchronously, and the callback runs after the
                        // message box returns; Yes stores the serial and starts the backup,
                        // anything else reopens the input window.
                        confirmSerialMsg.BeginInvoke(delegate
                        {
                            if (dialogResponse == MessageBoxResult.Yes) 
                            {
                                this.sensorSerialNumber = inputViewModel.SensorSerialNumber;
                                this.performBackup();
                            }
                            else 
                            {
                                // A new window and view model are built each time, so the user is
                                // asked again until they confirm, cancel or leave the field empty.
                                this.checkSerial();
                            }
                        }, null);
                    }
                };

                // Cancel ends the action and leaves sensorSerialNumber unchanged.
                inputViewModel.CancelInitiatedEvent += delegate
                {
                    this.HandleOnActionExecutionCompleted(this, null);
                    inputWindow.Close();
                };

                // A fixed-size tool window kept out of the taskbar, sized to the serial input
                // view.
                inputWindow.WindowStyle = WindowStyle.ToolWindow;
                inputWindow.ResizeMode = ResizeMode.NoResize;
                inputWindow.ShowInTaskbar = false;
                inputWindow.SizeToContent = SizeToContent.WidthAndHeight;
                inputWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                inputWindow.Content = sensorSerialNumberView;
                inputWindow.DataContext = inputViewModel;
                // The owner is the application's main window when an Application exists;
                // CenterOwner places the dialog relative to it.
                inputWindow.Owner = Application.Current != null ? Application.Current.MainWindow : null;
                WindowHelper.RemoveCloseButton(inputWindow);
                WindowHelper.RemoveIcon(inputWindow);
                // Modal; this blocks until one of the handlers above calls Close.
                inputWindow.ShowDialog();
            }), null);
        }

        /// <summary>
        /// Pefroms the backup operation
        /// </summary>
        private void performBackup()
        {
            try
            {
                // The work runs on the thread pool because it blocks on wait handles, and the
                // ProcessMessage callbacks that release them are dispatched to the UI thread.
                ThreadPool.QueueUserWorkItem(new WaitCallback(data =>
                {
                    //// send confirmation as the very first request
                    DeviceConfigurationDataRequest configInfoRequest = new DeviceConfigurationDataRequest(this.invokeID);
                    // Blocks until the configuration response arrives; No comes back both when the
                    // user declines and when retrieval failed.
                    MessageBoxResult result = this.ShowConfirmationMessage(configInfoRequest);

                    if (result == MessageBoxResult.No)
                    {
                        this.HandleOnActionExecutionCompleted(this, null);
                    }
                    else
                    {
                        // Example: sensor checked and user unchecked gives SensorParameters; both
                        // checked gives Both; neither checked stays None and ends the action with
                        // no request.
                        BackupScope backupScope = BackupScope.None;

                        if (this.IsSensorParametersChecked == true && this.IsUserParamsChecked == true)
                        {
                            backupScope = BackupScope.Both;
                        }
                        else if (this.IsSensorParametersChecked == true)
                        {
                            backupScope = BackupScope.SensorParameters;
                        }
                        else if (this.IsUserParamsChecked == true)
                        {
                            backupScope = BackupScope.UserParameters;
                        }

                        if (backupScope != BackupScope.None)
                        {
                            // Blocks until the response arrives; null means the request failed and
                            // an error box is already on its way.
                            BackupParametersData backupData = this.SendBackupRequest(backupScope);

                            if (backupData == null)
                            {
                                this.HandleOnActionExecutionCompleted(this, null);
                            }
                            else
                            {
                                // The serial number confirmed in checkSerial travels with the
                                // backup data; it stays empty when sensor parameters were not
                                // selected.
                                backupData.SensorSerialNumber = this.sensorSerialNumber;
                                string filePath = string.Empty;
                                this.FunctionContext.UIThreadBeginInvoke(new Action(() =>
                                {
                                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                                    saveFileDialog.DefaultExt = Resources.DEFAUL_EXT;
                                    saveFileDialog.Filter = Resources.BACKUPFILE_FILTER;
                                    saveFileDialog.AddExtension = true;
                                    saveFileDialog.Title = Resources.BACKUP_FILE_DIALOG_TITLE;
                                    saveFileDialog.ValidateNames = true;
                                    // The default name is the current local time as day, month,
                                    // year, underscore, then hours, minutes and seconds.
                                    saveFileDialog.FileName = DateTime.Now.ToString("ddMMyyy_HHmmss");

                                    // If Dispose ran while the backup data was fetched, no dialog
                                    // is shown and the action just completes.
                                    if (this.isUiClosed == false) // only while the ui is still open
                                    {
                                        bool? dialogStatus = saveFileDialog.ShowDialog(Application.Current != null ? Application.Current.MainWindow : null);

                                        // A null result is handled like OK and uses whatever
                                        // FileName holds, which is at least the timestamp default.
                                        if (dialogStatus == true || dialogStatus == null)//// if the user gave a valid file name or close the file dialog
                                        {
                                            filePath = saveFileDialog.FileName;
                                            BackupToFileRequest backupRequest = new BackupToFileRequest(this.invokeID, filePath, backupData);
                                            // The save runs as a separate request; its callback
                                            // raises completed first and only then checks the
                                            // result.
                                            this.ProcessMessage(backupRequest, (DtmResponseMessage backupResponse) =>
                                            {
                                                this.HandleOnActionExecutionCompleted(this, null);
                                                BackupToFileResponse backupToFileResponse = backupResponse as BackupToFileResponse;

                                                //// show error message if backup operation is unsuccessful
                                                if ((backupToFileResponse == null || backupToFileResponse.IsSucessuful == false) && this.isUiClosed == false)
                                                {
                                                    // The error box is started asynchronously so the
                                                    // response callback can return without waiting for
                                                    // the user.
                                                    Action showMessage = new Action(() =>
                                                    {
                                                        this.frameUi.ShowMessageBox(Resources.MESSAGE_ERROR, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK, MessageBoxImage.Error);
                                                    });

                                                    showMessage.BeginInvoke(null, null);
                                                }
                                            });
                                        }
                                        else
                                        {
                                            this.HandleOnActionExecutionCompleted(this, null);
                                        }
                                    }
                                    else
                                    {
                                        this.HandleOnActionExecutionCompleted(this, null);
                                    }
                                }), null);
                            }
                        }
                        else
                        {
                            this.HandleOnActionExecutionCompleted(this, null);
                        }
                    }
                }));
            }
            catch (Exception exception)
            {
                // Reached only if queueing the work item fails; the action is still completed so
                // listeners are not left waiting.
                LoggerUtility.Log(exception.Message, exception.StackTrace);
                this.HandleOnActionExecutionCompleted(this, null);
            }
        }

        /// <summary>
        /// Displays the confirmation window if the backup operation is confirmed from the user
        /// </summary>
        /// <param name="configInfoRequest"> Device configuration info request</param>
        /// <returns></returns>
        private MessageBoxResult ShowConfirmationMessage(DeviceConfigurationDataRequest configInfoRequest)
        {
            // Defaults to No, so every failure path below tells the caller not to go on.
            MessageBoxResult boxResult = MessageBoxResult.No;
            // The progress dialog stays up for the whole configuration round trip.
            this.deviceConfigProgress = this.frameUi.ShowProgress(Resources.PROGRESS_MESSAGE_GATHERING_INFO, null);
            DeviceConfigurationDataResponse responseData = null;
            try
            {
            // The callback stores the typed response and releases the wait; a non-matching
            // response type leaves responseData null.
            this.ProcessMessage(configInfoRequest, (DtmResponseMessage response)
                => { 
                    responseData = response as DeviceConfigurationDataResponse;
                    this.deviceInfoRetrievalCompleted.Set(); 
                });
            }
            catch (Exception exception)
            {
                LoggerUtility.Log(exception.Message, exception.StackTrace);
                // Setting the event here stops the WaitOne below from blocking when the send
                // itself throws.
                this.deviceInfoRetrievalCompleted.Set();
            }

            //// wait until the device information is retrieved
            this.deviceInfoRetrievalCompleted.WaitOne();
            // Reset so a later backup run waits again instead of passing straight through on the
            // old signal.
            this.deviceInfoRetrievalCompleted.Reset();

            if (this.deviceConfigProgress != null)
            {
                //// dispose the progress dialog.
                this.deviceConfigProgress.UpdateProgress(new ProgressInfo(100));
                this.deviceConfigProgress.Dispose();
                this.deviceConfigProgress = null;
            }

            // The confirmation text is formatted with the device's MS code, tag number and serial
            // number from the response.
            if (responseData != null && responseData.IsSucessuful && this.isUiClosed == false)
            {
                //// show the confirmation message to the user
                boxResult = this.frameUi.ShowMessageBox(
                    string.Format(Resources.MESSAGE_CONFIRM_BACKUP, responseData.MSCode, responseData.TagNumber, responseData.SerialNumber),
                    Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }
            else
            {
                Action showMessage = new Action(() =>
                {
                    this.frameUi.ShowMessageBox(Resources.MESSAGE_ERROR, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK, MessageBoxImage.Error);
                });

                // Shown asynchronously so this method returns No at once and the worker can finish
                // the action.
                showMessage.BeginInvoke(null, null);
            }

            return boxResult;
        }

        /// <summary>
        /// handler for the cancel request of the backup operation
        /// </summary>
        /// <returns></returns>
        private bool handleCancel()
        {
            return true;
        }

        /// <summary>
        /// Sends the back up request
        /// </summary>
        /// <param name="scope">Scope of the parameters to back up</param>
        /// <returns>Backup data</returns>
        private BackupParametersData SendBackupRequest(BackupScope scope)
        {
            CancelEventHandler cancelHandler = new CancelEventHandler((sender, e) => this.handleCancel());
            BackupParametersData backupData = null;

            try
            {
                // Asks the device for the parameters in the given scope.
                BackupParametersRequest backupRequest = new BackupParametersRequest(this.invokeID, scope);

                this.ProcessMessage(
                    backupRequest,
                    (DtmResponseMessage response) =>
                    {
                        BackupParametersResponse parameterResponse = response as BackupParametersResponse;

                        // Backup data is kept only when the response has the expected type and
                        // reports success; otherwise backupData stays null.
                        if (parameterResponse != null && parameterResponse.IsSucessuful)
                        {
                            backupData = parameterResponse.BackupData;
                        }
                        else
                        {
                            Action showMessage = new Action(() =>
                            {
                                this.frameUi.ShowMessageBox(Resources.MESSAGE_ERROR, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK, MessageBoxImage.Error);
                            });

                            showMessage.BeginInvoke(null, null);
                        }

                        // Set after either outcome, so the WaitOne below always returns once a
                        // callback runs.
                        this.backupCompleted.Set();
                    });
            }
            catch
            {
                Action showMessage = new Action(() =>
                {
                    this.frameUi.ShowMessageBox(Resources.MESSAGE_ERROR, Resources.MESSAGE_CAPTION_ROTAMASS, MessageBoxButton.OK, MessageBoxImage.Error);
                });

                showMessage.BeginInvoke(null, null);
                // The event is also released when sending throws, so the worker does not wait on a
                // request that was never sent.
                this.backupCompleted.Set();
            }

            //// wait until the back up operation completes 
            this.backupCompleted.WaitOne();
            // Reset so the next call to this method waits for its own response.
            this.backupCompleted.Reset();

            return backupData;
        }

        #endregion

        #region Properties
        /// <summary>
        /// stores the flag indicating the state of sensor parameters checkbox
        /// </summary>
        public bool IsSensorParametersChecked
        {
            get
            {
                return this.isSensorParamsChecked;
            }

            set
            {
                this.isSensorParamsChecked = value;
                // The name passed here must match the property name for the view's bindings to
                // update.
                this.OnPropertyChanged("IsSensorParametersChecked");
            }
        }

        /// <summary>
        /// stores the flag indiciating the state of the sensor parameters checkbox
        /// </summary>
        public bool IsSensorParametersEnabled
        {
            get
            {
                return this.isSensorParametersEnabled;
            }

            set
            {
                this.isSensorParametersEnabled = value;
                // Raises the change notification so the view can enable or disable the sensor
                // parameters option.
                this.OnPropertyChanged("IsSensorParametersEnabled");
            }
        }

        /// <summary>
        /// 
        /// stores the flag indiciating the state of the user parameters checkbox
        /// </summary>
        public bool IsUserParamsChecked
        {
            get
            {
                return this.isUserParamsChecked;
            }
            set
            {
                this.isUserParamsChecked = value;
                // Raises the change notification for the user parameters check box.
                this.OnPropertyChanged("IsUserParamsChecked");
            }
        }
        /// <summary>
        /// 
        /// stores the flag indiciating the state of the user parameters checkbox
        /// </summary>
        public bool IsUserParamsEnabled
        {
            get
            {
                return this.isUserParamsEnabled;
            }
            set
            {
                this.isUserParamsEnabled = value;
                // Raises the change notification for enabling the user parameters option.
                this.OnPropertyChanged("IsUserParamsEnabled");
            }
        }
        #endregion


        #region IDisposable Interface

        /// <summary>
        /// Disposes the viewmodel
        /// </summary>
        public void Dispose()
        {
            // The flag is checked before the confirmation box, the save dialog and the save error
            // box, so work still running after disposal shows no more dialogs.
            this.isUiClosed = true;
            GC.Collect();
        }

        #endregion
    }
}
