/*
 * Builds the ribbon's custom actions and the shell's standard actions, switches their Enabled
 * flags by the wizard's position (first, middle or last page), and raises OnFunctionChanged so the
 * shell can refresh them. It also runs the action the user picks. InvokeCustomAction sets the view
 * model's IsBusy flag. The Initialize, Import, Export and Report paths clear it again on cancel,
 * on failure or when their replies arrive. The file actions post their work onto the current
 * page's dispatcher, show a file dialog, and send request messages through
 * UiDataAccessProxyAgent.ProcessMessage, handling the replies in callbacks. The imported file name
 * is kept and offered as the default name in later import and export dialogs.
 */
namespace Welbetor.IA.ExpandFcw.UI.Wizard
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Windows.Threading;
    using ExpandFcw.Datatypes.Messages;
    using GetPrimaryDeviceCodeRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetPrimaryDeviceCodeRequestMessage;
    using GetPrimaryDeviceCodeResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetPrimaryDeviceCodeResponseMessage;
    using OpenBinaryFileRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.OpenBinaryFileRequestMessage;
    using OpenBinaryFileResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.OpenBinaryFileResponseMessage;
    using ExpandFcw.UI.Wizard.DebugModeSwitch;
    using Microsoft.Win32;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using ResourceUtil = Welbetor.IA.Fcw.Common.Utility.ResourceUtil;
    using ActionId = Welbetor.IA.Fcw.UI.Wizard.FcwCustomActionId;

    /// <summary>
    /// Class for configuring actions handled by shell
    /// </summary>
    public class FunctionProvider : IFunctionProvider
    {
        #region Fields
        /// <summary>
        /// Holds the wizard view model
        /// </summary>
        private readonly IFcwWizardViewModel fcwWizardViewModel;

        /// <summary>
        /// Holds the custom action list
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// Holds the standard action list
        /// </summary>
        private List<FcwStandardActionItem> standardActions;

        /// <summary>
        /// Bool variable to know if the action is invoked from the sequence
        /// </summary>
        private bool isMidActions;

        /// <summary>
        /// Imported file name
        /// </summary>
        private string importedFileName = string.Empty;

        #endregion Fields

        #region <<Public Properties>>

        /// <summary>
        /// Holds the imported file folder path.
        /// </summary>
        public string ImportedFolderPath { get; private set; } = string.Empty;

        /// <summary>
        /// Gets a value indicating whether indicates if the framework can send
        ///the close request.
        /// </summary>
        public bool IsApplyInProgress { get; private set; }

        /// <summary>
        /// Gets the list of custom actions.
        /// </summary>
        public IEnumerable<FcwApplicationSpecificActionItem> CustomActions
        {
            get
            {
                // The list is created and filled on first read, so LoadCustomActions runs once.
                // Later reads return the same list instance, and the Process*Actions methods
                // change its items' Enabled flags in place.
                if (this.customActions == null)
                {
                    // The field is assigned before loading because LoadCustomActions adds directly
                    // to this.customActions and would otherwise find it null.
                    this.customActions = new List<FcwApplicationSpecificActionItem>();
                    this.LoadCustomActions();
                }

                // The List itself is returned typed as IEnumerable, so callers receive the live
                // items whose Enabled flags this class changes.
                return this.customActions;
            }
        }

        /// <summary>
        /// Gets the list of standard actions.
        /// </summary>
        public IEnumerable<FcwStandardActionItem> StandardActions
        {
            get
            {
                // Same lazy pattern as CustomActions: the first read creates the list and fills it
                // with the standard items.
                if (this.standardActions == null)
                {
                    // The field must be set before LoadStandardActions runs, because that method
                    // adds to this.standardActions.
                    this.standardActions = new List<FcwStandardActionItem>();
                    this.LoadStandardActions();
                }

                // The Process*Actions methods rely on this instance keeping the Download item
                // added at load time.
                return this.standardActions;
            }
        }
        #endregion << Public Properties >>


        #region <<Public Events>>
        /// <summary>
        /// Occurs when the state of the actions changes.
        /// </summary>
        public event EventHandler OnFunctionChanged;
        #endregion << Public Events >>

        #region <<Public Methods>>

        /// <summary>
        /// Constructor for FunctionProvider class
        /// </summary>
        /// <param name="fcwWizard">holds FcwWizardViewModel</param>
        public FunctionProvider(IFcwWizardViewModel fcwWizard)
        {
            // The view model is stored as given. InvokeCustomAction checks it for null, but the
            // other entry points dereference it directly.
            this.fcwWizardViewModel = fcwWizard;
        }

        /// <summary>
        /// Method to invoke the custom actions.
        /// </summary>
        /// <param name="actionId">custom actions</param>
        /// <remarks>Action need to be buttons added in ribbon</remarks>
        public void InvokeCustomAction(int actionId)
        {
            // Without a view model there is no busy flag, dispatcher or proxy to work with, so the
            // call is ignored.
            if (this.fcwWizardViewModel == null)
            {
                return;
            }

            // While an earlier action is still running, a new custom action is dropped rather than
            // queued. This keeps dialogs and requests from overlapping.
            if (this.fcwWizardViewModel.IsBusy)
            {
                return;
            }

            // Busy is set before dispatching, and each file action path is responsible for
            // clearing it. The cases for unknown ids, Next, Back and Exit leave it set here.
            this.fcwWizardViewModel.IsBusy = true;
            switch (actionId)
            {
                // The cases compare against the FcwCustomActionId values cast to int, matching the
                // ids given to the items in LoadCustomActions.
                case (int)ActionId.Initialize:
                    this.Initialize();
                    break;
                case (int)ActionId.Import:
                    this.Import();
                    break;
                case (int)ActionId.Export:
                    this.Export();
                    break;
                case (int)ActionId.Report:
                    this.Report();
                    break;
                case (int)ActionId.Next:
                    // Page navigation is delegated to the view model. Enabling and disabling
                    // buttons for the new page happens when ProcessActions is called.
                    this.fcwWizardViewModel.Next();
                    break;
                case (int)ActionId.Back:
                    this.fcwWizardViewModel.Back();
                    break;
                case (int)ActionId.Exit:
                    // Exit goes through the shell's close request rather than closing the window
                    // here.
                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.SendCloseRequest();
                    break;
                // An id outside the listed cases does nothing, yet IsBusy stays true because it
                // was set above.
                default:
                    break;
            }
        }

        /// <summary>
        /// Method to invoke the Standard Actions
        /// </summary>
        /// <param name="actionId">standard action id</param>
        public void InvokeStandardAction(FcwStandardActionId actionId)
        {
            // Standard actions skip the null check that InvokeCustomAction makes, so a null view
            // model throws here for Download and Exit.
            switch (actionId)
            {
                case FcwStandardActionId.Download:
                    // IsBusy is set here without the IsBusy guard that InvokeCustomAction uses. A
                    // second Download can therefore start while one is still running.
                    this.fcwWizardViewModel.IsBusy = true;
                    // SaveAndDownload clears IsBusy either in its reply callback or in its catch
                    // block.
                    this.SaveAndDownload();
                    break;
                case FcwStandardActionId.Exit:
                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.SendCloseRequest();
                    break;
                case FcwStandardActionId.Manual:
                    // Opening the manual does not touch IsBusy, so it works even while another
                    // action is busy.
                    this.OpenManual();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Process the Actions on Previous, next and Cancel flows of Sequence
        /// </summary>
        public void ProcessActions()
        {
            // IsLast is tested before IsFirst, so on a wizard whose only page is both first and
            // last, the last-page rules apply.
            if (this.fcwWizardViewModel.IsLast)
            {
                // Reaching either end resets the flag, so the next move into a middle page runs
                // ProcessMidActions again.
                this.isMidActions = false;
                this.ProcessLastIndexActions();
            }
            else if (this.fcwWizardViewModel.IsFirst)
            {
                this.isMidActions = false;
                this.ProcessFirstIndexActions();
            }
            else if (!this.fcwWizardViewModel.IsFirst && !this.fcwWizardViewModel.IsLast && !this.isMidActions)
            {
                // The flag stops a second call while moving between middle pages. For example,
                // with pages 1 to 4, moving 1→2 disables the items once, and moving 2→3 changes
                // nothing until page 1 or 4 is reached.
                this.ProcessMidActions();
            }
        }

        /// <summary>
        /// To Process the Standard Item Actions based on Sequence Scenario
        /// </summary>
        private void ProcessMidActions()
        {
            // The flag is set first so that a re-entrant ProcessActions call made from an
            // OnFunctionChanged handler skips this method.
            this.isMidActions = true;
            // Find returns null if Download is missing from the list. LoadStandardActions
            // always adds it, so this assignment relies on that list.
            this.StandardActions.ToList().Find(x => x.ActionId == FcwStandardActionId.Download).Enabled = false;
            // The event is raised separately for the standard list and the custom list. Each call
            // passes the changed list as the sender, so handlers can tell which list changed by
            // its type.
            if (this.OnFunctionChanged != null)
            {
                this.OnFunctionChanged.Invoke(this.StandardActions, new EventArgs());
            }

            // On middle pages, only navigation stays usable. Initialize, Import, Export and Report
            // are disabled.
            var disableIds = new[] { (int)ActionId.Initialize, (int)ActionId.Import, (int)ActionId.Export, (int)ActionId.Report };

            // ToList snapshots the matching items before ForEach sets Enabled. The flags are
            // changed on the shared item objects, not on copies.
            this.CustomActions.Where(x => disableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);

            var enableIds = new[] { (int)ActionId.Back, (int)ActionId.Next };

            // Back and Next are enabled together, because a middle page always has pages on both
            // sides.
            this.CustomActions.Where(x => enableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);

            if (this.OnFunctionChanged != null)
            {
                // The property is passed here, but it returns the same list instance as the field
                // used in the other two methods.
                this.OnFunctionChanged.Invoke(this.CustomActions, new EventArgs());
            }
        }

        /// <summary>
        /// To Process the Custom actions based on Sequence End
        /// </summary>
        private void ProcessLastIndexActions()
        {
            // On the last page, Download becomes available, and it stays so until
            // ProcessFirstIndexActions or ProcessMidActions disables it again.
            this.StandardActions.ToList().Find(x => x.ActionId == FcwStandardActionId.Download).Enabled = true;
            if (this.OnFunctionChanged != null)
            {
                this.OnFunctionChanged.Invoke(this.StandardActions, new EventArgs());
            }

            // The last page allows Export, Report and going Back, but not moving forward.
            var enableIds = new[] { (int)ActionId.Export, (int)ActionId.Report, (int)ActionId.Back };

            this.CustomActions.Where(x => enableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);

            // Initialize, Import and Next are turned off, which is the opposite of the first-page
            // set.
            var disableIds = new[] { (int)ActionId.Initialize, (int)ActionId.Import, (int)ActionId.Next };

            this.CustomActions.Where(x => disableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);
            if (this.OnFunctionChanged != null)
            {
                // The field is non-null here because the CustomActions getter used just above has
                // already created it.
                this.OnFunctionChanged.Invoke(this.customActions, new EventArgs());
            }
        }

        /// <summary>
        /// To Process the Standard Actions in Sequence Start
        /// </summary>
        private void ProcessFirstIndexActions()
        {
            // The first page disables Download, which matches its initial state in
            // LoadStandardActions.
            this.StandardActions.ToList().Find(x => x.ActionId == FcwStandardActionId.Download).Enabled = false;
            if (this.OnFunctionChanged != null)
            {
                // This field was created by the StandardActions getter on the line above, so it is
                // not null here.
                this.OnFunctionChanged.Invoke(this.standardActions, new EventArgs());
            }

            // Export, Report and Back are disabled at the start of the sequence.
            var disableIds = new[] { (int)ActionId.Export, (int)ActionId.Report, (int)ActionId.Back };

            this.CustomActions.Where(x => disableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);

            // Initialize, Import and Next are the only custom actions offered on the first page.
            var enableIds = new[] { (int)ActionId.Initialize, (int)ActionId.Import, (int)ActionId.Next };

            this.CustomActions.Where(x => enableIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);
            if (this.OnFunctionChanged != null)
            {
                // Handlers receive the list itself, so they see the Enabled values that were just
                // set.
                this.OnFunctionChanged.Invoke(this.customActions, new EventArgs());
            }
        }
        #endregion <<Public Methods>>

        #region <<Private Methods>>

        /// <summary>
        /// Loads the custom actions shown in the ribbon.
        /// </summary>
        private void LoadCustomActions()
        {
            // The initial flags match the first-page state set by ProcessFirstIndexActions:
            // Initialize, Import and Next are on, and Export, Report and Back are off. The same
            // resource string is used for both text arguments.
            this.customActions.Add(new FcwApplicationSpecificActionItem(true, (int)ActionId.Initialize, Resources.Initialize, Resources.Initialize, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(true, (int)ActionId.Import, Resources.Import, Resources.Import, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(false, (int)ActionId.Export, Resources.Export, Resources.Export, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(false, (int)ActionId.Report, Resources.Report, Resources.Report, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(false, (int)ActionId.Back, Resources.Back, Resources.Back, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(true, (int)ActionId.Next, Resources.Next, Resources.Next, null));
        }

        /// <summary>
        /// Loads the standard actions.
        /// </summary>
        private void LoadStandardActions()
        {
            // Exit and Manual start enabled and are never toggled in this code. Only Download
            // changes, and it starts disabled to match the first page.
            this.standardActions.Add(new FcwStandardActionItem(true, FcwStandardActionId.Exit, null));
            this.standardActions.Add(new FcwStandardActionItem(false, FcwStandardActionId.Download, null));
            this.standardActions.Add(new FcwStandardActionItem(true, FcwStandardActionId.Manual, null));
        }

        /// <summary>
        /// Method to open the manual.
        /// </summary>
        private void OpenManual()
        {
            // Process.Start is wrapped in a delegate handed to ThreadUtility.DoEvents, and the
            // string in Resources.ImSite is passed to it unchanged.
            ThreadUtility.DoEvents(new Action(delegate
            {
                System.Diagnostics.Process.Start(Resources.ImSite);
            }));
        }

        /// <summary>
        /// Method to Invoke for Initialize
        /// </summary>
        private void Initialize()
        {
            // The confirmation runs at Background priority on the page's dispatcher, so the ribbon
            // click handler returns before the message box appears.
            this.fcwWizardViewModel.CurrentSequence.Content.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // The box defaults to No, so only an explicit Yes sends the initialize request.
                // Any other answer falls to the else branch, which clears IsBusy.
                if (this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Errors), "InitializeErrorMessage165", this.fcwWizardViewModel.FcwContext.CultureID) as string, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.Yes)
                {
                    // One InitializeRequestMessage is sent, and the callback below receives the
                    // reply list.
                    List<FcwRequestMessage> fcwRequestMessages = new List<FcwRequestMessage>()
                {
                     new InitializeRequestMessage()
                };
                    this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(fcwRequestMessages, responses =>
                    {
                        // Any non-empty reply list counts as success. The replies' contents are
                        // not inspected.
                        if (responses != null && responses.Count > 0)
                        {
                            // The sequence is reset at the current page's id, and then ImportStub
                            // switches the page's sequence to Auto mode, the same step a
                            // successful import takes.
                            this.fcwWizardViewModel.SequenceManager.ResetSequence(this.fcwWizardViewModel.CurrentSequence.PageId);
                            this.ImportStub();
                        }
                        else
                        {
                            // A null or empty reply is reported as an initialize error, and the
                            // busy flag is released so other actions work again.
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Errors), "InitializeErrorMessage", this.fcwWizardViewModel.FcwContext.CultureID) as string, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                    });
                }
                else
                {
                    // The user declined, so nothing was sent and the busy flag set by
                    // InvokeCustomAction is released.
                    this.fcwWizardViewModel.IsBusy = false;
                }
            }));
        }

        /// <summary>
        /// Method to Invoke for save and download
        /// </summary>
        private void SaveAndDownload()
        {
            // The save-and-download request carries no data of its own. Only the message type is
            // sent.
            List<FcwRequestMessage> fcwRequestMessages = new List<FcwRequestMessage>()
            {
                new SaveAndDownloadRequestMessage()
            };
            // The event is created unsignalled. It is set by the reply callback or by the catch
            // block, and waited on below with a timeout.
            var waitHandle = new ManualResetEvent(false);
            // IsApplyInProgress stays true until the reply callback or an exception resets it.
            this.IsApplyInProgress = true;
            try
            {
                this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                    fcwRequestMessages, responses =>
                    {
                        // The apply has ended once its answer arrives.
                        this.IsApplyInProgress = false;
                        waitHandle.Set();
                        this.fcwWizardViewModel.IsBusy = false;
                    });
                // The wait lasts at most 500 ms, and its result is ignored, so the method returns
                // either when the reply has arrived or after the timeout. A late reply still
                // resets the flags when it comes.
                WaitHandle.WaitAny(new WaitHandle[] { waitHandle }, 500);
            }
            catch (Exception)
            {
                // If ProcessMessage throws, the same three resets the callback would do are made
                // here, so neither flag stays stuck on.
                this.IsApplyInProgress = false;
                waitHandle.Set();
                this.fcwWizardViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Method to Invoke for Import
        /// </summary>
        private void Import()
        {
            // Import runs on the page's dispatcher at Background priority, so the open dialog
            // appears after the current click is processed.
            this.fcwWizardViewModel.CurrentSequence.Content.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // The result stays None unless the overwrite question is shown. The two error
                // branches therefore fall through to the else that clears IsBusy.
                System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.None;
                // The dialog is pre-filled with the last imported name, which is stored without
                // its extension.
                OpenFileDialog openUiFileDialog = new OpenFileDialog
                {
                    FileName = string.IsNullOrEmpty(this.importedFileName) ? string.Empty : this.importedFileName,
                    Filter = "XMV2 File(*.XMV2) | *.XMV2" + "| XMV File (*.XMV) | *.XMV",
                };

                // ShowDialog returns a nullable bool, so only an explicit true proceeds. Cancel or
                // close falls to the final else.
                if (openUiFileDialog.ShowDialog() == true)
                {
                    // The file is checked again after the dialog, and a missing file only shows an
                    // error.
                    if (!File.Exists(openUiFileDialog.FileName))
                    {
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Errors), "FileOpenErrorMessage150", this.fcwWizardViewModel.FcwContext.CultureID) as string, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                    }
                    else if (!openUiFileDialog.FileName.EndsWith(".XMV", System.StringComparison.OrdinalIgnoreCase) && !openUiFileDialog.FileName.EndsWith(".XMV2", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // The filter still lets the user type another extension, so anything other
                        // than .XMV or .XMV2, in any letter case, is rejected here.
                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Errors), "ImportInvalidFileError", this.fcwWizardViewModel.FcwContext.CultureID) as string, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                    }
                    else
                    {
                        // Importing replaces the current configuration, so the user must confirm.
                        // The default answer is No.
                        result = this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Errors), "ImportOverwriteWarningMessage", this.fcwWizardViewModel.FcwContext.CultureID) as string, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No);
                    }

                    if (result == System.Windows.MessageBoxResult.Yes)
                    {
                        try
                        {
                            // The name and folder are stored before the file is read, so they keep
                            // the new values even if the read below throws.
                            this.importedFileName = System.IO.Path.GetFileNameWithoutExtension(openUiFileDialog.FileName);
                            this.ImportedFolderPath = System.IO.Path.GetDirectoryName(openUiFileDialog.FileName);
                            // The whole file is read into memory and sent inside the request
                            // message.
                            byte[] data = File.ReadAllBytes(openUiFileDialog.FileName);

                            var fcwRequestMessages = new List<FcwRequestMessage>();
                            // GetExtension returns the full last extension, so "plant.xmv2" yields
                            // ".xmv2". That fails this exact comparison and matches the XMV2
                            // branch instead.
                            if (string.Compare(Path.GetExtension(openUiFileDialog.FileName), ".XMV", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                fcwRequestMessages.Add(
                                    new OpenBinaryFileRequestMessage(data));
                            }
                            else if (string.Compare(Path.GetExtension(openUiFileDialog.FileName), ".XMV2", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // XMV2 files use the second request type, and the reply is matched
                                // against the second response type below.
                                fcwRequestMessages.Add(
                                    new OpenBinaryFileRequestMessage2(data));
                            }

                            // The reply is handled in this callback. Only a successful open goes
                            // on to ImportStub, and every failure path clears IsBusy.
                            this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                                fcwRequestMessages, responses =>
                                {
                                    // A null or empty response list ends the import.
                                    if (responses == null || responses.Count == 0)
                                    {
                                        // A missing reply is reported with the same file-open
                                        // error as an unreadable file.
                                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Errors), "FileOpenErrorMessage150", this.fcwWizardViewModel.FcwContext.CultureID) as string, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        this.fcwWizardViewModel.IsBusy = false;
                                        return;
                                    }

                                    // Only the first reply is examined. It is tried as the XMV
                                    // reply first, then as the XMV2 reply.
                                    var response = responses[0] as OpenBinaryFileResponseMessage;
                                    FcwResultInfo resultInfo = null;

                                    if (response == null)
                                    {
                                        var response2 = responses[0] as OpenBinaryFileResponseMessage2;
                                        if (response2 != null)
                                        {
                                            resultInfo = response2.FcwResultInfo;
                                        }
                                    }
                                    else
                                    {
                                        resultInfo = response.FcwResultInfo;
                                    }

                                    // A reply of neither type leaves resultInfo null and is
                                    // treated as a failure, just like an explicit Fail result.
                                    if (resultInfo == null || resultInfo.Result == FcwResult.Fail)
                                    {
                                        var description = ResourceUtil.GetResource(typeof(Errors), "FileOpenErrorMessage150", this.fcwWizardViewModel.FcwContext.CultureID) as string;
                                        // The server's description is preferred, and the generic
                                        // localized message is used only when the description is
                                        // empty or missing.
                                        if (resultInfo != null && !string.IsNullOrEmpty(resultInfo.Description))
                                        {
                                            description = resultInfo.Description;
                                        }

                                        this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(description, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        this.fcwWizardViewModel.IsBusy = false;
                                    }
                                    else
                                    {
                                        // On success, IsBusy is not cleared here. ImportStub only
                                        // switches the page's sequence to Auto mode.
                                        this.ImportStub();
                                    }
                                });
                        }
                        catch (ArgumentNullException)
                        {
                            // ArgumentNullException must be caught before ArgumentException, which
                            // it derives from. Both handlers look up the message through
                            // ResourceUtil with the context culture.
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Errors), "FileOpenErrorMessage150", this.fcwWizardViewModel.FcwContext.CultureID) as string, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                        catch (ArgumentException)
                        {
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Errors), "FileOpenErrorMessage150", this.fcwWizardViewModel.FcwContext.CultureID) as string, ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.fcwWizardViewModel.FcwContext.CultureID) as string, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                        catch (PathTooLongException)
                        {
                            // This handler and the ones below read Errors.FileOpenErrorMessage150
                            // and Resources.FCWizard directly, instead of through ResourceUtil
                            // with the context CultureID.
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.FileOpenErrorMessage150, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                        catch (DirectoryNotFoundException)
                        {
                            // DirectoryNotFoundException and FileNotFoundException derive from
                            // IOException, so they must precede the IOException handler to
                            // compile.
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.FileOpenErrorMessage150, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                        catch (FileNotFoundException)
                        {
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.FileOpenErrorMessage150, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                        catch (IOException)
                        {
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.FileOpenErrorMessage150, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                        catch (UnauthorizedAccessException)
                        {
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.FileOpenErrorMessage150, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                        catch (NotSupportedException)
                        {
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.FileOpenErrorMessage150, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                        catch (SecurityException)
                        {
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.FileOpenErrorMessage150, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                    }
                    else
                    {
                        // Reached when the user answers No to the overwrite question, or after one
                        // of the two error boxes left result as None.
                        this.fcwWizardViewModel.IsBusy = false;
                    }
                }
                else
                {
                    // The dialog was cancelled, so only the busy flag needs releasing.
                    this.fcwWizardViewModel.IsBusy = false;
                }
            }));
        }

        /// <summary>
        /// Method to Invoke Import stub
        /// </summary>
        private void ImportStub()
        {
            // Each link is null-checked. If the page, its content or a DataContext implementing
            // ISequence is missing, the mode change is skipped without error.
            ISequence sequence = this.fcwWizardViewModel?.CurrentSequence?.Content?.DataContext as ISequence;
            sequence?.SetMode(FlowConfigModeType.Auto);
        }

        /// <summary>
        /// Method to Invoke for Export
        /// </summary>
        private void Export()
        {
            // Export first asks for the primary device code, passing the thread's current culture.
            // The reply decides which file types the save dialog offers.
            var requests = new List<FcwRequestMessage>();
            requests.Add(
                new GetPrimaryDeviceCodeRequestMessage(
                    System.Threading.Thread.CurrentThread.CurrentCulture));
            // Everything after the reply happens in this callback, including posting the save
            // dialog and sending the write request.
            this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                requests, responses =>
                {
                    // If no GetPrimaryDeviceCodeResponseMessage comes back, no dialog opens, so
                    // the busy flag is cleared here.
                    if (responses == null || !responses.OfType<GetPrimaryDeviceCodeResponseMessage>().Any())
                    {
                        this.fcwWizardViewModel.IsBusy = false;
                        return;
                    }

                    if (responses != null && responses != null)
                    {
                        // One save dialog is posted for each GetPrimaryDeviceCodeResponseMessage
                        // in the reply list. Replies of other types are skipped.
                        foreach (var response in responses)
                        {
                            if (
                                response
                                is GetPrimaryDeviceCodeResponseMessage)
                            {
                                var primaryDeviceResponseMessage
                                    = (GetPrimaryDeviceCodeResponseMessage)
                                        response;

                                // The dialog is posted to the page's dispatcher, so it runs on
                                // that dispatcher's thread whichever thread invokes the callback.
                                this.fcwWizardViewModel.CurrentSequence.Content.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                {
                                    bool isDebugModeOn = false;
                                    SaveFileDialog saveUiFileDialog
                                        = new SaveFileDialog();

                                    // The last imported name, if any, becomes the suggested file
                                    // name, so exporting after an import proposes the same base
                                    // name.
                                    if (string.IsNullOrEmpty(this.importedFileName))
                                    {
                                        saveUiFileDialog.FileName = string.Empty;
                                    }
                                    else
                                    {
                                        saveUiFileDialog.FileName = this.importedFileName;
                                    }

                                    // Filters are chosen in order. Basic mode allows only XMV. A
                                    // device code above 20, or a user-defined material, allows
                                    // only XMV2. Otherwise both are offered, with XMV2 as the
                                    // default. For example, device code 21 outside Basic mode
                                    // gives XMV2 only, while code 20 offers both.
                                    if (primaryDeviceResponseMessage.SelectedMode == (int)FlowConfigModeType.Basic)
                                    {
                                        saveUiFileDialog.Filter = "XMV File (*.XMV)|*.XMV";
                                        saveUiFileDialog.DefaultExt = ".XMV";
                                    }
                                    else if (primaryDeviceResponseMessage.DeviceCode > 20
                                        || primaryDeviceResponseMessage.IsUserDefinedMaterial)
                                    {
                                        saveUiFileDialog.Filter = "XMV2 File (*.XMV2)|*.XMV2";
                                        saveUiFileDialog.DefaultExt = ".XMV2";
                                    }
                                    else
                                    {
                                        saveUiFileDialog.Filter = "XMV2 File (*.XMV2)|*.XMV2| XMV File (*.XMV)|*.XMV";
                                        saveUiFileDialog.DefaultExt = ".XMV2";
                                    }

                                    // Debug mode is read from an XML file under
                                    // Constants.FlowNaviPath. If the file is absent or has no
                                    // DebugMode entry, debug mode stays off.
                                    var filePath = System.IO.Path.Combine(Constants.FlowNaviPath, "DebugModeConfiguration.xml");
                                    if (File.Exists(filePath))
                                    {
                                        // The file is deserialized on each export, so changes to
                                        // it take effect without restarting.
                                        var modeConfiguration = Welbetor.IA.Fcw.UI.Common.Utility.SerializationHelper.DeserializeDataContractFromFile<DebugModeConfiguration>(filePath);

                                        if (modeConfiguration != null && modeConfiguration.DebugMode != null)
                                        {
                                            isDebugModeOn = modeConfiguration.DebugMode.IsDebugModeOn;
                                        }
                                    }

                                    // With debug mode on, the filters chosen above are replaced by
                                    // lists that also offer UI, XMTR and CALC. The same three-way
                                    // split by mode and device code is kept.
                                    if (isDebugModeOn &&
                                        primaryDeviceResponseMessage.SelectedMode == (int)FlowConfigModeType.Basic)
                                    {
                                        saveUiFileDialog.Filter = "XMV File (*.XMV)|*.XMV| UI File (*.UI) | *.UI| XMTR File (*.XMTR) | *.XMTR| CALC File (*.CALC) | *.CALC";
                                        saveUiFileDialog.DefaultExt = ".XMV";
                                    }
                                    else
                                    {
                                        if (isDebugModeOn && (primaryDeviceResponseMessage.DeviceCode > 20 || primaryDeviceResponseMessage.IsUserDefinedMaterial))
                                        {
                                            saveUiFileDialog.Filter = "XMV2 File (*.XMV2)|*.XMV2| UI File (*.UI) | *.UI| XMTR File (*.XMTR) | *.XMTR| CALC File (*.CALC) | *.CALC";
                                            saveUiFileDialog.DefaultExt = ".XMV2";
                                        }
                                        else if (isDebugModeOn)
                                        {
                                            saveUiFileDialog.Filter = " XMV2 File (*.XMV2)|*.XMV2| XMV File (*.XMV)|*.XMV| UI File (*.UI) | *.UI| XMTR File (*.XMTR) | *.XMTR| CALC File (*.CALC) | *.CALC";
                                            saveUiFileDialog.DefaultExt = ".XMV2";
                                        }
                                    }

                                    // Cancelling the save dialog sends nothing and releases the
                                    // busy flag in the else branch.
                                    if (saveUiFileDialog.ShowDialog() == true)
                                    {
                                        // A new list replaces the device-code request list, so
                                        // only the write or export request is sent next.
                                        requests = new List<FcwRequestMessage>();

                                        // .XMV is the default extension. The XMV case leaves it
                                        // unchanged, and so does the default case, which matters
                                        // for the name check below.
                                        string fileExtension = ".XMV";

                                        // The extension is compared in upper case, so ".xmv"
                                        // matches ".XMV". An unknown extension falls to default,
                                        // which leaves requests empty but still calls ExportStub
                                        // with ".XMV" appended.
                                        switch (Path.GetExtension(saveUiFileDialog.FileName).ToUpperInvariant())
                                        {
                                            case ".XMV":
                                                requests.Add(
                                                    new WriteBinaryFileRequestMessage());
                                                break;
                                            case ".XMV2":
                                                requests.Add(
                                                    new WriteBinaryFileRequestMessage2());
                                                fileExtension = ".XMV2";
                                                break;
                                            case ".UI":
                                                requests.Add(
                                                    new ExportUIRequestMessage());
                                                fileExtension = ".UI";
                                                break;
                                            case ".XMTR":
                                                requests.Add(
                                                    new ExportXmtrRequestMessage());
                                                fileExtension = ".XMTR";
                                                break;
                                            case ".CALC":
                                                requests.Add(
                                                    new ExportCalcRequestMessage());
                                                fileExtension = ".CALC";
                                                break;
                                            default:
                                                this.fcwWizardViewModel.IsBusy = false;
                                                break;
                                        }

                                        // A name like "plant.xmv" gives ".XMV" above and compares
                                        // equal ignoring case, so it is kept. Only names whose
                                        // extension differs from fileExtension get it appended.
                                        string fileName = saveUiFileDialog.FileName;

                                        if (string.Compare(System.IO.Path.GetExtension(fileName), fileExtension, StringComparison.OrdinalIgnoreCase) != 0)
                                        {
                                            fileName = fileName + fileExtension;
                                        }

                                        // ExportStub sends the requests and writes each reply to
                                        // fileName, and its callback clears IsBusy.
                                        this.ExportStub(requests, fileName);
                                    }
                                    else
                                    {
                                        // Cancel path: no request is sent, so the busy flag is
                                        // released here.
                                        this.fcwWizardViewModel.IsBusy = false;
                                    }
                                }));
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Method to Invoke for Export Stub
        /// </summary>
        /// <param name="requests">List of Requests to be passed</param>
        /// <param name="fileName">File name of the file</param>
        private void ExportStub(List<FcwRequestMessage> requests, string fileName)
        {
            // The event lets this method wait up to 500 ms for the reply. Its callback clears
            // IsBusy and sets the event.
            var waitHandle = new ManualResetEvent(false);
            this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                requests, responses =>
                {
                    // Text exports (UI, XMTR, CALC) are written as UTF-8, and binary exports are
                    // written byte for byte.
                    Encoding encoding = Encoding.UTF8;
                    // A null reply list writes nothing and shows no message, but still falls
                    // through to clear the busy flag.
                    if (responses != null)
                    {
                        try
                        {
                        // Every reply is written to the same fileName, so if several data replies
                        // came back, each write replaces the previous file content.
                        foreach (var response in responses)
                        {
                            // Replies whose Data is null are skipped silently, and no file is
                            // created for them.
                            if (response is WriteBinaryFileResponseMessage)
                            {
                                var writeBinaryFileResponseMessage = (WriteBinaryFileResponseMessage)response;
                                if (writeBinaryFileResponseMessage.Data != null)
                                {
                                    // A file that cannot be written is reported below.
                                    System.IO.File.WriteAllBytes(fileName, writeBinaryFileResponseMessage.Data);
                                }
                            }
                            else if (response is WriteBinaryFileResponseMessage2)
                            {
                                var writeBinaryFileResponseMessage2 = (WriteBinaryFileResponseMessage2)response;
                                if (writeBinaryFileResponseMessage2.Data != null)
                                {
                                    System.IO.File.WriteAllBytes(fileName, writeBinaryFileResponseMessage2.Data);
                                }
                            }
                            else if (response is ExportUIResponseMessage)
                            {
                                var exportUIResponseMessage = (ExportUIResponseMessage)response;
                                if (exportUIResponseMessage.Data != null)
                                {
                                    // WriteAllText replaces any existing file at fileName, which
                                    // the save dialog has already let the user choose.
                                    System.IO.File.WriteAllText(fileName, exportUIResponseMessage.Data, encoding);
                                }
                            }
                            else if (response is ExportXmtrResponseMessage)
                            {
                                var exportXmtrResponseMessage = (ExportXmtrResponseMessage)response;
                                if (exportXmtrResponseMessage.Data != null)
                                {
                                    System.IO.File.WriteAllText(fileName, exportXmtrResponseMessage.Data, encoding);
                                }
                            }
                            else if (response is ExportCalcResponseMessage)
                            {
                                var exportCalcResponseMessage = (ExportCalcResponseMessage)response;
                                if (exportCalcResponseMessage.Data != null)
                                {
                                    System.IO.File.WriteAllText(fileName, exportCalcResponseMessage.Data, encoding);
                                }
                            }
                            else if (response is ErrorResponseMessage)
                            {
                                var errorResponseMessage = (ErrorResponseMessage)response;
                                // Error replies show the server's own error text rather than a
                                // generic message.
                                this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(errorResponseMessage.Error, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            }
                            else
                            {
                                // Any reply of a type not listed above is reported with the
                                // generic export error.
                                this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.ExportError, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                            }
                        }
                        }
                        catch (IOException ex)
                        {
                            // The first write failure stops the loop. Its exception message is
                            // shown, and later replies are not processed.
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                        }
                    }

                    // The busy flag is released and the event set after the loop finishes or after
                    // one of the two write errors is caught.
                    this.fcwWizardViewModel.IsBusy = false;
                    waitHandle.Set();
                });
            // The wait result is ignored. The method returns once the callback has signalled or
            // after 500 ms, whichever comes first.
            WaitHandle.WaitAny(new WaitHandle[] { waitHandle }, 500);
        }

        /// <summary>
        /// Method to Invoke for Report
        /// </summary>
        private void Report()
        {
            // The report dialog runs on the page's dispatcher at Background priority, like Import
            // and Export.
            this.fcwWizardViewModel.CurrentSequence.Content.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // AddExtension is off, so the dialog returns the name as typed, and the code below
                // appends the extension itself.
                SaveFileDialog saveReportDialog = new SaveFileDialog
                {
                    FileName = string.Empty,
                    AddExtension = false,
                    Filter = "CSV File (*.CSV) | *.CSV|TSV File (*.TSV) | *.TSV",
                    DefaultExt = ".CSV"
                };
                if (saveReportDialog.ShowDialog() == true)
                {
                    // This name is used both in the request and as the path the reply is written
                    // to.
                    string filename = saveReportDialog.FileName;

                    // The extension test ignores case, so "summary.csv" is left unchanged.
                    if (!IsFileExtCsvTsv(System.IO.Path.GetExtension(saveReportDialog.FileName)))
                    {
                        // FilterIndex is 1-based: 1 is the CSV filter and 2 is the TSV filter. For
                        // example, "summary" saved with the TSV filter becomes "summary.TSV", and
                        // "summary.txt" with the CSV filter becomes "summary.txt.CSV".
                        switch (saveReportDialog.FilterIndex)
                        {
                            case 1:
                                filename = string.Format(CultureInfo.CurrentCulture, "{0}{1}", filename, ".CSV");
                                break;
                            case 2:
                                filename = string.Format(CultureInfo.CurrentCulture, "{0}{1}", filename, ".TSV");
                                break;
                            default:
                                break;
                        }
                    }

                    // The request carries the target file name and the current UI culture.
                    List<FcwRequestMessage> fcwRequestMessages = new List<FcwRequestMessage>()
                        {
                            new SaveReportRequestMessage(filename, System.Threading.Thread.CurrentThread.CurrentUICulture)
                        };

                    // As in ExportStub, the event only bounds the wait at 500 ms. The callback
                    // sets it after writing.
                    var waitHandle = new ManualResetEvent(false);
                    this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                    fcwRequestMessages, responses =>
                    {
                        // An empty or null reply list writes nothing and shows no message. The
                        // busy flag is still cleared below.
                        if (responses != null && responses.Count > 0)
                        {
                            foreach (var response in responses)
                            {
                                if (response is SaveReportResponseMessage)
                                {
                                    var saveReportResponseMessage = (SaveReportResponseMessage)response;
                                    // The report text is written as UTF-8, and null report data is
                                    // skipped without a message.
                                    if (saveReportResponseMessage.Data != null)
                                    {
                                        Encoding encoding = Encoding.UTF8;
                                        try
                                        {
                                            System.IO.File.WriteAllText(
                                           filename,
                                           saveReportResponseMessage.Data,
                                           encoding);
                                        }
                                        catch (ArgumentNullException ex)
                                        {
                                            // Each write failure shows the exception's own
                                            // message. The derived exception types are listed
                                            // before IOException and ArgumentException, as C#
                                            // requires.
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                        catch (ArgumentException ex)
                                        {
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                        catch (PathTooLongException ex)
                                        {
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                        catch (DirectoryNotFoundException ex)
                                        {
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                        catch (FileNotFoundException ex)
                                        {
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                        catch (IOException ex)
                                        {
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                        catch (UnauthorizedAccessException ex)
                                        {
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                        catch (NotSupportedException ex)
                                        {
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                        catch (SecurityException ex)
                                        {
                                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                        }
                                    }
                                }
                                else if (response is ErrorResponseMessage)
                                {
                                    var errorResponseMessage = (ErrorResponseMessage)response;
                                    // Server-side errors show the text carried in the error reply.
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(errorResponseMessage.Error, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                }
                                else
                                {
                                    // A reply of any other type is reported with the generic
                                    // report-generation error.
                                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(Errors.ReportGenerationError, Resources.FCWizard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                                }
                            }
                        }

                        // The busy flag is released once all replies have been handled, whatever
                        // their outcome.
                        this.fcwWizardViewModel.IsBusy = false;
                        waitHandle.Set();
                    });
                    // The wait blocks this dispatcher callback for at most 500 ms, and its result
                    // is ignored.
                    WaitHandle.WaitAny(new WaitHandle[] { waitHandle }, 500);
                }
                else
                {
                    // Cancelling the report dialog sends nothing, and only the busy flag is
                    // released.
                    this.fcwWizardViewModel.IsBusy = false;
                }
            }));
        }
        #endregion << Private Methods >>

        #region << Private >>
        /// <summary>
        /// Checks whether is the file extension CSV or TSV.
        /// </summary>
        /// <param name="extensionName">Holds the selected file name</param>
        /// <returns>True if file name extension is csv or tsv. Otherwise false.</returns>
        private static bool IsFileExtCsvTsv(string extensionName)
        {
            // A name without an extension gives an empty string here, so it counts as neither CSV
            // nor TSV, and Report then appends one.
            if (string.IsNullOrEmpty(extensionName))
            {
                return false;
            }

            // The comparison uses the current culture and ignores case, so ".csv", ".Csv" and
            // ".CSV" all count as CSV.
            return extensionName.Equals(".CSV", StringComparison.CurrentCultureIgnoreCase)
                   || extensionName.Equals(".TSV", StringComparison.CurrentCultureIgnoreCase);
        }
        #endregion << Private >>
    }
}
