/*
 * Drives the wizard's command buttons. It builds two lazily created action lists: six
 * application-specific actions with ids 1 to 6, and the standard Close, Apply and Help actions. As
 * the wizard moves between first, middle and last pages it toggles their Enabled flags and raises
 * OnFunctionChanged with the changed list so listeners can refresh. Button presses arrive through
 * InvokeCustomAction and InvokeStandardAction, which route to navigation on the wizard view model
 * or to the file operations here. Initialize, Import, Export, Report and Apply each send one
 * request message through the context's UiDataAccessProxyAgent with BeginProcessMessage and handle
 * the reply in a callback that calls EndProcessMessage. Initialize and a successful Import both
 * end in ImportStub, which pushes the reloaded mode data onto the current page through the
 * dispatcher.
 */
namespace Welbetor.IA.Dyf.Fcw.UI.Wizard
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
    using Welbetor.IA.Dyf.Fcw.Datatypes;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
    using Welbetor.IA.Dyf.Fcw.Interfaces;
    using Welbetor.IA.Dyf.Fcw.Resource.Properties;
    using Welbetor.IA.Dyf.Fcw.UI.Common;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
    using Welbetor.IA.Dyf.Fcw.UI.Wizard.DebugModeSwitch;
    
    /// <summary>
    /// Function Provider
    /// </summary>
    public class FunctionProvider : IFunctionProvider
    {
        /// <summary>
        /// FCW wizard view model
        /// </summary>
        private readonly FcwWizardViewModel fcwWizardViewModel;

        /// <summary>
        /// Custom Actions list
        /// </summary>
        private List<Datatypes.Actions.FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// Standard Actions list
        /// </summary>
        private List<Datatypes.Actions.FcwStandardActionItem> standardActions;

        /// <summary>
        /// Flag for mid actions
        /// </summary>
        private bool isMidActions;

        /// <summary>
        /// false, Apply is not in progress.
        /// true, Apply is in progress.
        /// </summary>
        private bool isApplyInProgress = false;

        /// <summary>
        /// Holds the name of the file that was previously imported
        /// </summary>
        private string importedFileName = string.Empty;

        /// <summary>
        /// Holds the folder path of the last imported file
        /// </summary>
        private string importedFolderPath = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionProvider"/> class.
        /// </summary>
        /// <param name="fcwWizard">FCW wizard view model</param>
        public FunctionProvider(FcwWizardViewModel fcwWizard)
        {
            // Every member reaches its collaborators through this view model: navigation state
            // (IsFirst, IsLast, CurrentSequence, SequenceManager), the message proxy, and the UI
            // services in FcwContext. A null argument is not checked here and fails on first use.
            this.fcwWizardViewModel = fcwWizard;
        }

        /// <summary>
        /// Gets application-specific actions
        /// </summary>
        public IEnumerable<Datatypes.Actions.FcwApplicationSpecificActionItem> CustomActions
        {
            get
            {
                // Built on first read. The empty list is assigned before LoadCustomActions runs
                // because that method adds to this.customActions directly; swapping the two steps
                // would add to a null list.
                if (this.customActions == null)
                {
                    this.customActions = new List<Datatypes.Actions.FcwApplicationSpecificActionItem>();
                    this.LoadCustomActions();
                }

                return this.customActions;
            }
        }

        /// <summary>
        /// Gets Predefined actions
        /// </summary>
        public IEnumerable<Datatypes.Actions.FcwStandardActionItem> StandardActions
        {
            get
            {
                // Same lazy pattern as CustomActions. LoadStandardActions always adds an Apply
                // entry, and the Process*Actions methods rely on that when they look it up with
                // Find.
                if (this.standardActions == null)
                {
                    this.standardActions = new List<Datatypes.Actions.FcwStandardActionItem>();
                    this.LoadStandardActions();
                }

                return this.standardActions;
            }
        }

        /// <summary>
        /// OnFunctionChanged Event Handler.
        /// </summary>
        public event EventHandler OnFunctionChanged;

        /// <summary>
        /// Invoke custom actions.
        /// </summary>
        /// <param name="actionId">Action Id</param>
        public void InvokeCustomAction(int actionId)
        {
            // Ids match those given in LoadCustomActions: 1 Initialize, 2 Import, 3 Export, 4
            // Report, 5 Back, 6 Next. Id 7 requests closing, the same call the standard Close
            // action makes, although no item with that id is loaded here. Any other id is ignored.
            switch (actionId)
            {
                case 1:
                    this.Initialize();
                    break;

                case 2:
                    this.Import();
                    break;
                case 3:
                    this.Export();
                    break;
                case 4:
                    this.Report();
                    break;
                case 6:
                    // Next and Back only move the view model and change no Enabled flags here;
                    // button states in this class change only when ProcessActions runs.
                    this.fcwWizardViewModel.Next();
                    break;
                case 5:
                    this.fcwWizardViewModel.Back();
                    break;
                case 7:
                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.SendCloseRequest();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Invoke standard actions
        /// </summary>
        /// <param name="actionId">Validate or Save&Download</param>
        public void InvokeStandardAction(Datatypes.Actions.FcwStandardActionId actionId)
        {
            // Apply starts the save-and-download request, Close asks the host to close through the
            // same call as custom id 7, and Help opens the manual. Any other standard id does
            // nothing.
            switch (actionId)
            {
                case Datatypes.Actions.FcwStandardActionId.Apply:
                    this.SaveAndDownload();
                    break;
                case Datatypes.Actions.FcwStandardActionId.Close:
                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.SendCloseRequest();
                    break;
                case Datatypes.Actions.FcwStandardActionId.Help:
                    this.OpenManual();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Process Actions based on the sequence index value.
        /// </summary>      
        public void ProcessActions()
        {
            // Last is tested before first, so a page that is both first and last gets the
            // last-page state, with Apply enabled. The first-page and last-page branches clear
            // isMidActions, so entering a middle page afterwards applies the middle state again.
            if (this.fcwWizardViewModel.IsLast)
            {
                this.isMidActions = false;
                this.ProcessLastIndexActions();
            }
            else if (this.fcwWizardViewModel.IsFirst)
            {
                this.isMidActions = false;
                this.ProcessFirstIndexActions();
            }
            else if (!this.fcwWizardViewModel.IsFirst
                && !this.fcwWizardViewModel.IsLast
                && !this.isMidActions)
            {
                // The isMidActions guard means only the first middle page reached after a first or
                // last page changes the flags and raises events. Every middle page uses the same
                // flags, so later middle pages need no update.
                this.ProcessMidActions();
            }
        }

        /// <summary>
        /// Process mid actions
        /// </summary>
        private void ProcessMidActions()
        {
            // Set before the updates, so further calls from middle pages skip this method until a
            // first or last page clears the flag.
            this.isMidActions = true;

            //// Save & Download  should be disabled
            var standardActionsList = this.StandardActions.ToList();
            // Find cannot return null here because LoadStandardActions always adds an Apply item.
            // The ToList call only gives access to List.Find.
            standardActionsList.Find(x => x.ActionId == Datatypes.Actions.FcwStandardActionId.Apply).Enabled = false;

            // The event is null when no handler is attached. The sender is the list itself, so a
            // handler can tell which list changed from its element type.
            if (this.OnFunctionChanged != null)
            {
                this.OnFunctionChanged(this.StandardActions, new EventArgs());
            }

            // Middle pages turn Initialize, Import, Export and Report off. Example: on page 2 of
            // 3, only ids 5 (Back) and 6 (Next) stay enabled among the custom actions.
            int[] DisableIds = new int[] { 1, 2, 3, 4 };
            this.CustomActions.Where(x => DisableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);

            int[] EnableIds = new int[] { 5, 6 };
            this.CustomActions.Where(x => EnableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);

            if (this.OnFunctionChanged != null)
            {
                // A second event is raised for the custom list, so handlers receive two
                // notifications per state change, the standard list first.
                this.OnFunctionChanged(this.CustomActions, new EventArgs());
            }
        }

        /// <summary>
        /// To Process Last Index Custom Side
        /// </summary>
        private void ProcessLastIndexActions()
        {
            //// Save & Download  should be enabled
            var standardActionsList = this.StandardActions.ToList();
            // Apply is enabled only on the last page; the first-page and middle-page states both
            // disable it.
            standardActionsList.Find(x => x.ActionId == Datatypes.Actions.FcwStandardActionId.Apply).Enabled = true;
            if (this.OnFunctionChanged != null)
            {
                this.OnFunctionChanged(this.StandardActions, new EventArgs());
            }

            //// Next, Imort, Initialize should be disabled
            //// In last view only Back, Export & Report
            int[] EnableIds = new int[] { 3, 4, 5 };
            // On the last page Export, Report and Back are turned on, and Initialize, Import and
            // Next are turned off. Within this class, export, report and apply are therefore
            // available only while the last page is shown.
            this.CustomActions.Where(x => EnableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);

            //// Next, Imort, Initialize
            int[] DisableIds = new int[] { 1, 2, 6 };
            this.CustomActions.Where(x => DisableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);

            if (this.OnFunctionChanged != null)
            {
                // Passes the backing field rather than the property. It is already non-null
                // because CustomActions was read just above.
                this.OnFunctionChanged(this.customActions, new EventArgs());
            }
        }

        /// <summary>
        /// To Process First Index Custom Side
        /// </summary>
        private void ProcessFirstIndexActions()
        {
            //// Save & Download  should be disabled
            var standardActionsList = this.StandardActions.ToList();
            // The first page restores the initial flags from the two Load methods: Apply off;
            // Initialize, Import and Next on; Export, Report and Back off.
            standardActionsList.Find(x => x.ActionId == Datatypes.Actions.FcwStandardActionId.Apply).Enabled = false;
            if (this.OnFunctionChanged != null)
            {
                // standardActions is non-null here because StandardActions was read on the line
                // above.
                this.OnFunctionChanged(this.standardActions, new EventArgs());
            }

            //// Back, Export, Report should be disabled
            int[] DisableIds = new int[] { 3, 4, 5 };
            this.CustomActions.Where(x => DisableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);

            //// Next, Imort, Initialize
            int[] EnableIds = new int[] { 1, 2, 6 };
            // Both id arrays together cover ids 1 to 6, so every loaded custom action gets an
            // explicit state on the first page.
            this.CustomActions.Where(x => EnableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);

            if (this.OnFunctionChanged != null)
            {
                this.OnFunctionChanged(this.customActions, new EventArgs());
            }
        }

        /// <summary>
        /// Load Custom Actions
        /// </summary>
        private void LoadCustomActions()
        {
            // Order and ids define the buttons. The leading flags give the initial state and match
            // what ProcessFirstIndexActions later sets: true for 1, 2 and 6, false for 3, 4 and 5.
            // Each item passes its Resources string twice, and the last argument is null for every
            // item.
            this.customActions.Add(new Datatypes.Actions.FcwApplicationSpecificActionItem(true, 1, Resources.Initialize, Resources.Initialize, null));
            this.customActions.Add(new Datatypes.Actions.FcwApplicationSpecificActionItem(true, 2, Resources.Import, Resources.Import, null));
            this.customActions.Add(new Datatypes.Actions.FcwApplicationSpecificActionItem(false, 3, Resources.Export, Resources.Export, null));
            this.customActions.Add(new Datatypes.Actions.FcwApplicationSpecificActionItem(false, 4, Resources.Report, Resources.Report, null));
            this.customActions.Add(new Datatypes.Actions.FcwApplicationSpecificActionItem(false, 5, Resources.Back, Resources.Back, null));
            this.customActions.Add(new Datatypes.Actions.FcwApplicationSpecificActionItem(true, 6, Resources.Next, Resources.Next, null));
        }

        /// <summary>
        /// Load Action Items
        /// </summary>
        private void LoadStandardActions()
        {
            // Close and Help start enabled and are never toggled in this class. Apply starts
            // disabled and is switched only by the Process*Actions methods.
            this.standardActions.Add(new Datatypes.Actions.FcwStandardActionItem(true, Datatypes.Actions.FcwStandardActionId.Close, null));
            this.standardActions.Add(new Datatypes.Actions.FcwStandardActionItem(false, Datatypes.Actions.FcwStandardActionId.Apply, null));
            this.standardActions.Add(new Datatypes.Actions.FcwStandardActionItem(true, Datatypes.Actions.FcwStandardActionId.Help, null));
        }

        /// <summary>
        /// Open Metricx manual
        /// </summary>
        private void OpenManual()
        {
            // Process.Start receives the string in Resources.IMSite and hands it to the shell's
            // default handler. The call is wrapped in ThreadUtility.DoEvents.
            ThreadUtility.DoEvents(new Action(() =>
            {
                System.Diagnostics.Process.Start(Resources.IMSite);
            }));
        }

        /// <summary>
        /// Initialize the fcw
        /// </summary>
        private void Initialize()
        {
            MessageBoxResult buttonResult = MessageBoxResult.None;
            // Only an explicit Yes continues. Any other result, including the No passed as the
            // default, ends the method without sending anything.
            buttonResult = this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                Errors.InitializeErrorMessage165,
            Resources.FCWizard,
            MessageBoxType.YesNoError,
            MessageBoxResult.No);

            if (buttonResult == MessageBoxResult.Yes)
            {
                List<FcwRequestMessage> fcwRequestMessages = new List<FcwRequestMessage>();
                fcwRequestMessages.Add(new InitializeRequestMessage());
                // The reply is handled in the callback passed here, not on return from this call.
                this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.BeginProcessMessage(
                 fcwRequestMessages,
                asyncResult =>
                {
                    IEnumerable<FcwResponseMessage> fcwResponseMessages = null;
                    // Any exception from EndProcessMessage is swallowed and leaves the responses
                    // null, which leads to the error message below.
                    try
                    {
                        fcwResponseMessages = this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                    }
                    catch (Exception)
                    {
                    }

                    // Only the presence of at least one response is checked, not its type or
                    // content. On success the sequence is reset for the current page id, and
                    // ImportStub then reloads the mode data into that page.
                    if (fcwResponseMessages != null && fcwResponseMessages.Count() > 0)
                    {
                        //// Reset view state
                        this.fcwWizardViewModel.SequenceManager.ResetSequence(this.fcwWizardViewModel.CurrentSequence.PageId);
                        this.ImportStub();
                    }
                    else
                    {
                        // Reached both for an empty or null reply and for an exception in
                        // EndProcessMessage.
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.InitializeErrorMessage,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                },
                null);
            }
        }

        /// <summary>
        /// Save and Download FCW Configuration
        /// </summary>     
        private void SaveAndDownload()
        {
            // Blocks a second Apply while one is running. The flag is cleared only in the
            // callback's finally block, so it stays set until EndProcessMessage returns or throws.
            if (!isApplyInProgress)
            {
                isApplyInProgress = true;
                List<FcwRequestMessage> fcwRequestMessages = new List<FcwRequestMessage>();
                fcwRequestMessages.Add(new SaveAndDownloadRequestMessage());

                // Signalled by the callback, so this method can wait briefly for a fast reply
                // before returning.
                var waitHandle = new ManualResetEvent(false);
                try
                {
                    this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.BeginProcessMessage(
                    fcwRequestMessages,
                    asyncResult =>
                    {
                        try
                        {
                            this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                        }
                        finally
                        {
                            // The finally block clears the flag and signals even when
                            // EndProcessMessage throws, so a failed apply does not block the next
                            // one. The exception itself still propagates out of the callback.
                            isApplyInProgress = false;
                            waitHandle.Set();
                        }
                    },
                    null);

                    // Blocks the caller for at most 500 ms. Example: a reply after 200 ms ends the
                    // wait at 200 ms. A reply after 2 s ends the wait at 500 ms, and this method
                    // returns with the flag still set, so Apply presses during the remaining 1.5 s
                    // are ignored.
                    WaitHandle.WaitAny(new WaitHandle[] { waitHandle }, 500);
                }
                catch (Exception)
                {
                    // Handles exceptions thrown while starting the request by signalling the
                    // handle; nothing is shown to the user.
                    waitHandle.Set();
                }
            }
        }

        /// <summary>
        /// Import FCW parameters and load via Step3 from Step1.
        /// </summary>
        private void Import()
        {
            MessageBoxResult buttonResult = MessageBoxResult.None;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // importedFileName holds the last imported name without extension, so the dialog
            // starts from it. An empty value leaves the name field blank.
            if (string.IsNullOrEmpty(importedFileName))
            {
                openFileDialog.FileName = string.Empty;
            }
            else
            {
                openFileDialog.FileName = importedFileName;
            }

            // The filter lists only .VMV files, but a typed name can still pick another file,
            // hence the existence and extension checks below.
            openFileDialog.Filter = "VMV File (*.VMV) | *.VMV";
            bool? result = openFileDialog.ShowDialog();
            // GetValueOrDefault is true only for a true result, so Cancel or closing the dialog
            // ends Import.
            if (result.GetValueOrDefault() && result.HasValue)
            {
                // Each failure branch leaves buttonResult at None, so the Yes block below is
                // skipped. Only the overwrite prompt can produce Yes.
                if (!File.Exists(openFileDialog.FileName))
                {
                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                      Errors.FileOpenErrorMessage150,
                      Resources.FCWizard,
                      MessageBoxType.OKError,
                      MessageBoxResult.OK);
                }
                else if (!openFileDialog.FileName.EndsWith(".VMV", StringComparison.OrdinalIgnoreCase))
                {
                    // Reached for an existing file without a .VMV extension. The match ignores
                    // case, so a name ending in .vmv passes.
                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                      Errors.ImportInvalidFileError,
                      Resources.FCWizard,
                      MessageBoxType.OKError,
                      MessageBoxResult.OK);
                }
                else
                {
                    // Importing replaces the current settings, so the user must confirm; No is
                    // passed as the default.
                    buttonResult = this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                      Errors.ImportOverwriteWarningMessage,
                      Resources.FCWizard,
                      MessageBoxType.YesNoError,
                      MessageBoxResult.No);
                }

                if (buttonResult == MessageBoxResult.Yes)
                {
                    // The name and folder are stored before the file is read, so they change even
                    // when the read below fails.
                    try
                    {
                        //// Get VMV file name
                        this.importedFileName = Path.GetFileNameWithoutExtension(openFileDialog.FileName);

                        //// Get VMV folder path
                        this.importedFolderPath = Path.GetDirectoryName(openFileDialog.FileName);

                        //// Open VMV file as binary
                        byte[] fileData = File.ReadAllBytes(openFileDialog.FileName);

                        List<FcwRequestMessage> fcwRequestMessages = new List<FcwRequestMessage>();
                        // The whole file is read into memory and sent in one
                        // OpenBinaryFileRequestMessage. The FcwResultInfo in the reply decides
                        // success.
                        fcwRequestMessages.Add(new OpenBinaryFileRequestMessage(fileData));
                        this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.BeginProcessMessage(
                         fcwRequestMessages,
                        asyncResult =>
                        {
                            IEnumerable<FcwResponseMessage> fcwResponseMessages = null;
                            // Unlike Initialize, there is no try around this call, so an exception
                            // from EndProcessMessage leaves the callback and no message is shown.
                            fcwResponseMessages = this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);

                            // A null or empty reply and a reply of the wrong type both show the
                            // generic file-open error.
                            if (fcwResponseMessages == null || fcwResponseMessages.Count() < 1)
                            {
                                //// Invalid response
                                this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                  Errors.FileOpenErrorMessage150,
                                  Resources.FCWizard,
                                  MessageBoxType.OKError,
                                  MessageBoxResult.OK);
                                return;
                            }

                            // Only the first response is examined; any further responses are
                            // ignored.
                            var openBinaryFileResponseMessage = fcwResponseMessages.FirstOrDefault() as OpenBinaryFileResponseMessage;
                            if (openBinaryFileResponseMessage == null)
                            {
                                this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                  Errors.FileOpenErrorMessage150,
                                  Resources.FCWizard,
                                  MessageBoxType.OKError,
                                  MessageBoxResult.OK);
                                return;
                            }

                            var fcwResultInfo = openBinaryFileResponseMessage.FcwResultInfo;

                            //// Error 
                            if (fcwResultInfo.Result == FcwResult.Failure)
                            {
                                // On failure the description returned in the reply is shown; if it
                                // is null or empty, the generic file-open message is shown
                                // instead.
                                string errorMessage = Errors.FileOpenErrorMessage150;
                                if (!string.IsNullOrEmpty(fcwResultInfo.Description))
                                {
                                    errorMessage = fcwResultInfo.Description;
                                }

                                this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                 errorMessage,
                                 Resources.FCWizard,
                                 MessageBoxType.OKError,
                                 MessageBoxResult.OK);
                                return;
                            }

                            //// Successful load
                            this.ImportStub();
                        },
                        null);
                    }
                    //// Exceptions while reading the file
                    catch (ArgumentNullException)
                    {
                        // These handlers cover exceptions from the Path calls, File.ReadAllBytes
                        // and starting the request, and each shows the same generic message.
                        // ArgumentNullException derives from ArgumentException, and
                        // PathTooLongException, DirectoryNotFoundException and
                        // FileNotFoundException derive from IOException, so their handlers must
                        // stay ahead of their base types to compile.
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                    catch (ArgumentException)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                    catch (PathTooLongException)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                    catch (DirectoryNotFoundException)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                    catch (FileNotFoundException)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                    catch (IOException)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                    catch (NotSupportedException)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                    catch (SecurityException)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                         Errors.FileOpenErrorMessage150,
                         Resources.FCWizard,
                         MessageBoxType.OKError,
                         MessageBoxResult.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Import stub
        /// </summary>
        private void ImportStub()
        {
            var fcwRequestMessages = new List<FcwRequestMessage>();
            // The request carries the proxy's BusID and the LCID of the current thread's culture.
            // When ImportStub runs from the Initialize or Import callbacks, that is the culture of
            // the thread running the callback.
            fcwRequestMessages.Add(new GetModeSelectionInfoRequestMessage(this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.BusID, System.Threading.Thread.CurrentThread.CurrentCulture.LCID));
            this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.BeginProcessMessage(
             fcwRequestMessages,
            asyncResult =>
            {
                IEnumerable<FcwResponseMessage> fcwResponseMessages = null;
                fcwResponseMessages = this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                // A null, empty or unexpected reply is dropped silently: no message box appears
                // and the page is left unchanged.
                if (fcwResponseMessages != null && fcwResponseMessages.Count() > 0)
                {
                    var getModeSelectionInfoResponseMessage = fcwResponseMessages.FirstOrDefault() as GetModeSelectionInfoResponseMessage;
                    if (getModeSelectionInfoResponseMessage != null && getModeSelectionInfoResponseMessage.ModeSelectionInfo != null)
                    {
                        // The raw ArithmeticType is cast only if Enum.IsDefined finds it among the
                        // enum's members; otherwise CalculationTypeOfVc is used. This way, a value
                        // that matches no member keeps the default instead of becoming an
                        // undefined enum value.
                        ArithmeticType arithmeticType = ArithmeticType.CalculationTypeOfVc;
                        if (Enum.IsDefined(typeof(Datatypes.ArithmeticType), getModeSelectionInfoResponseMessage.ModeSelectionInfo.ArithmeticType))
                        {
                            arithmeticType = (Datatypes.ArithmeticType)getModeSelectionInfoResponseMessage.ModeSelectionInfo.ArithmeticType;
                        }

                        // The earlier null check covers ModeSelectionInfo but not VolumetricFlow
                        // or OutputRange, so these reads need both of them in the reply.
                        FcwEnumEntry volumetricFlowUnit =
                                    getModeSelectionInfoResponseMessage.ModeSelectionInfo.VolumetricFlow.SelectedUnit;

                        FcwEnumEntry outputRangeUnit =
                            getModeSelectionInfoResponseMessage.ModeSelectionInfo.OutputRange.SelectedUnit;

                        // Dispatcher.Invoke runs SetMode on the dispatcher's thread and waits for
                        // it to finish, so the page's view model is changed on the thread that
                        // owns it whatever thread runs this callback. The current page's
                        // DataContext must implement ISequence.
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.Dispatcher.Invoke(new Action(() =>
                        {
                            ((this.fcwWizardViewModel.CurrentSequence.Content.DataContext) as ISequence).SetMode(
                        arithmeticType, volumetricFlowUnit, outputRangeUnit);
                        }));
                    }
                }
            },
            null);
        }

        /// <summary>
        /// Export FCW configuration from Step3
        /// </summary>  
        private void Export()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            string defaultFileExtName = ".VMV";
            // Like Import, the dialog starts with the last imported name, so exporting right after
            // an import suggests the same file name.
            if (string.IsNullOrEmpty(importedFileName))
            {
                dlg.FileName = string.Empty;
            }
            else
            {
                dlg.FileName = importedFileName;
            }

            dlg.Filter = "VMV File (*.VMV) | *.VMV";
            dlg.DefaultExt = defaultFileExtName;
            bool? returnResult = dlg.ShowDialog();
            if (returnResult.GetValueOrDefault() && returnResult.HasValue)
            {
                bool isExportFlowParamCalc = false;
                bool isExportFlowParamUI = false;
                bool isExportFlowParamXmtr = false;
                // Three debug CSV outputs stay off unless DebugModeSwitchConfiguration.xml exists
                // in Constants.FlowNaviPath and enables them. If the file is missing, all three
                // flags stay false.
                string configurationFileName = System.IO.Path.Combine(Constants.FlowNaviPath, "DebugModeSwitchConfiguration.xml");
                if (System.IO.File.Exists(configurationFileName))
                {
                    var debugModeSwitchConfiiguration = SerializationHelper.DeserializeDataContractFromFile<DebugModeSwitchConfiguration>(configurationFileName);
                    isExportFlowParamCalc = debugModeSwitchConfiiguration.DebugModeSwitch.IsExportFlowParamCalc;
                    isExportFlowParamUI = debugModeSwitchConfiiguration.DebugModeSwitch.IsExportFlowParamUI;
                    isExportFlowParamXmtr = debugModeSwitchConfiiguration.DebugModeSwitch.IsExportFlowParamXmtr;
                }

                var requestMessages = new List<FcwRequestMessage>();
                // The flags travel in the request, and the reply may carry the matching CSV text
                // alongside the binary data.
                requestMessages.Add(new WriteBinaryFileRequestMessage(isExportFlowParamCalc, isExportFlowParamUI, isExportFlowParamXmtr));

                // The saved name must end in .VMV, compared without regard to case. Example:
                // "plant" becomes "plant.VMV", "plant.vmv" is kept, and "plant.txt" becomes
                // "plant.txt.VMV".
                if (string.Compare(Path.GetExtension(dlg.FileName), defaultFileExtName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    dlg.FileName = string.Format(CultureInfo.CurrentCulture, "{0}{1}", dlg.FileName, defaultFileExtName);
                }

                this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.BeginProcessMessage(
                 requestMessages,
                asyncResult =>
                {
                    IEnumerable<FcwResponseMessage> fcwResponseMessages = null;
                    fcwResponseMessages = this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                    // A null or empty reply shows the export error. Otherwise every response is
                    // processed, not just the first.
                    if (fcwResponseMessages == null || fcwResponseMessages.Count() < 1)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                             Errors.ExportError,
                             Resources.FCWizard,
                             MessageBoxType.OKError,
                             MessageBoxResult.OK);
                        return;
                    }
                    foreach (FcwResponseMessage fcwResponseMessage in fcwResponseMessages)
                    {
                        var writeBinaryFileResponseMessage = fcwResponseMessage as WriteBinaryFileResponseMessage;
                        if (writeBinaryFileResponseMessage == null)
                        {
                            // Responses that are neither a write result nor an error response are
                            // skipped without a message.
                            var errorResponseMessage = fcwResponseMessage as ErrorResponseMessage;
                            if (errorResponseMessage != null)
                            {
                                this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                 errorResponseMessage.Error,
                                 Resources.FCWizard,
                                 MessageBoxType.OKError,
                                 MessageBoxResult.OK);
                            }
                        }
                        else
                        {
                            // The binary is written to the name fixed above, overwriting any
                            // existing file. I/O and access errors show the exception text instead
                            // of ending the callback. A null Data writes nothing but the CSV
                            // outputs below still run.
                            if (writeBinaryFileResponseMessage.Data != null)
                            {
                                try
                                {
                                    File.WriteAllBytes(dlg.FileName, writeBinaryFileResponseMessage.Data);
                                }
                                catch (IOException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                     exception.Message,
                                     Resources.FCWizard,
                                     MessageBoxType.OKError,
                                     MessageBoxResult.OK);
                                }
                                catch (UnauthorizedAccessException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                     exception.Message,
                                     Resources.FCWizard,
                                     MessageBoxType.OKError,
                                     MessageBoxResult.OK);
                                }
                            }
                            
                            // Each enabled debug CSV goes to a fixed name under
                            // Constants.FlowNaviPath in UTF-8, replacing any earlier copy. These
                            // writes have no catch of their own.
                            if (isExportFlowParamCalc && writeBinaryFileResponseMessage.FlowParamCalcData != null)
                            {
                                var path = Path.Combine(Constants.FlowNaviPath, "FlowParamCalc.CSV");
                                File.WriteAllText(path, writeBinaryFileResponseMessage.FlowParamCalcData, Encoding.UTF8);
                            }

                            if (isExportFlowParamUI && writeBinaryFileResponseMessage.FlowParamUIData != null)
                            {
                                var path = Path.Combine(Constants.FlowNaviPath, "FlowParamUI.CSV");
                                File.WriteAllText(path, writeBinaryFileResponseMessage.FlowParamUIData, Encoding.UTF8);
                            }

                            if (isExportFlowParamXmtr && writeBinaryFileResponseMessage.FlowParamXmtrData != null)
                            {
                                var path = Path.Combine(Constants.FlowNaviPath, "FlowParamXmtr.CSV");
                                File.WriteAllText(path, writeBinaryFileResponseMessage.FlowParamXmtrData, Encoding.UTF8);
                            }
                        }
                    }
                },
                null);
            }
        }

        /// <summary>
        /// Report CSV/TSV Format.
        /// </summary>
        private void Report()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            // AddExtension is off, so the dialog does not append an extension; the code below
            // chooses one from the selected filter.
            dlg.FileName = string.Empty; // Default file name
            dlg.AddExtension = false;
            dlg.Filter = "CSV File (*.CSV) | *.CSV|TSV File (*.TSV) | *.TSV";
            dlg.DefaultExt = ".CSV"; // Default file extension
            bool? returnResult = dlg.ShowDialog();
            if (returnResult.GetValueOrDefault() && returnResult.HasValue)
            {
                string fileName = dlg.FileName;
                // A name already ending in .CSV or .TSV, in any case, is kept. Otherwise
                // FilterIndex, which starts at 1, picks the extension. Example: "result" with the
                // TSV filter (index 2) becomes "result.TSV", while "result.tsv" is kept even with
                // the CSV filter selected.
                if (!this.IsFileExtCsvTsv(Path.GetExtension(dlg.FileName)))
                {
                    switch (dlg.FilterIndex)
                    {
                        case 1:
                            fileName = string.Format(CultureInfo.CurrentCulture, "{0}{1}", fileName, ".CSV");
                            break;

                        case 2:
                            fileName = string.Format(CultureInfo.CurrentCulture, "{0}{1}", fileName, ".TSV");
                            break;

                        default:
                            break;
                    }
                }

                List<FcwRequestMessage> fcwRequestMessages = new List<FcwRequestMessage>();
                // The final file name and the current culture travel in the request. The same name
                // is used below when the returned text is written.
                fcwRequestMessages.Add(new SaveReportRequestMessage(fileName, System.Threading.Thread.CurrentThread.CurrentCulture));

                this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.BeginProcessMessage(
                 fcwRequestMessages,
                asyncResult =>
                {
                    IEnumerable<FcwResponseMessage> fcwResponseMessages = null;
                    fcwResponseMessages = this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                    // A null or empty reply shows the report error. Otherwise every response is
                    // handled, as in Export.
                    if (fcwResponseMessages == null || fcwResponseMessages.Count() < 1)
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                             Errors.ReportGenerationError,
                             Resources.FCWizard,
                             MessageBoxType.OKError,
                             MessageBoxResult.OK);
                        return;
                    }

                    foreach (FcwResponseMessage fcwResponseMessage in fcwResponseMessages)
                    {
                        var saveReportResponseMessage = fcwResponseMessage as SaveReportResponseMessage;
                        if (saveReportResponseMessage == null)
                        {
                            // Responses that are neither a report result nor an error response are
                            // skipped without a message.
                            var errorResponseMessage = fcwResponseMessage as ErrorResponseMessage;
                            if (errorResponseMessage != null)
                            {
                                this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                 errorResponseMessage.Error,
                                 Resources.FCWizard,
                                 MessageBoxType.OKError,
                                 MessageBoxResult.OK);
                            }
                        }
                        else
                        {
                            if (saveReportResponseMessage.Data != null)
                            {
                                try
                                {
                                    // Data is written through ToString in UTF-8, replacing any
                                    // existing file. Each listed file-system exception shows its
                                    // own message text, so these failures do not end the loop over
                                    // responses.
                                    File.WriteAllText(fileName, saveReportResponseMessage.Data.ToString(), Encoding.UTF8);
                                }
                                catch (ArgumentNullException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                     exception.Message,
                                     Resources.FCWizard,
                                     MessageBoxType.OKError,
                                     MessageBoxResult.OK);
                                }
                                catch (ArgumentException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                exception.Message,
                                Resources.FCWizard,
                                MessageBoxType.OKError,
                                MessageBoxResult.OK);
                                }
                                catch (PathTooLongException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                exception.Message,
                                Resources.FCWizard,
                                MessageBoxType.OKError,
                                MessageBoxResult.OK);
                                }
                                catch (DirectoryNotFoundException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                exception.Message,
                                Resources.FCWizard,
                                MessageBoxType.OKError,
                                MessageBoxResult.OK);
                                }
                                catch (FileNotFoundException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                exception.Message,
                                Resources.FCWizard,
                                MessageBoxType.OKError,
                                MessageBoxResult.OK);
                                }
                                catch (IOException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                exception.Message,
                                Resources.FCWizard,
                                MessageBoxType.OKError,
                                MessageBoxResult.OK);
                                }
                                catch (UnauthorizedAccessException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                exception.Message,
                                Resources.FCWizard,
                                MessageBoxType.OKError,
                                MessageBoxResult.OK);
                                }
                                catch (NotSupportedException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                exception.Message,
                                Resources.FCWizard,
                                MessageBoxType.OKError,
                                MessageBoxResult.OK);
                                }
                                catch (SecurityException exception)
                                {
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                  exception.Message,
                                  Resources.FCWizard,
                                  MessageBoxType.OKError,
                                  MessageBoxResult.OK);
                                }
                            }
                        }
                    }
                },
                null);
            }
        }

        /// <summary>
        /// Check whether the file extension name is of format .CSV or .TSV
        /// </summary>
        /// <param name="extensionName">File extension name</param>
        /// <returns>Return true if file name extension is of format .CSV or .TSV else false</returns>
        private bool IsFileExtCsvTsv(string extensionName)
        {
            bool isSuccess = false;
            // The comparison ignores case under current-culture rules, so ".csv" and ".Tsv" both
            // pass. Path.GetExtension returns an empty string for a name without an extension;
            // that returns false and lets Report append one.
            if (extensionName.Equals(".CSV", StringComparison.CurrentCultureIgnoreCase) ||
                extensionName.Equals(".TSV", StringComparison.CurrentCultureIgnoreCase))
            {
                isSuccess = true;
            }

            return isSuccess;
        }
    }
}
