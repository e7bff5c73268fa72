/*
 * Drives the wizard's action buttons. It builds two action lists on first access, routes an
 * invoked action id to an operation, and switches items on or off according to the current page's
 * position. Initialize, Import, Export and Report each send request messages through a proxy agent
 * and handle the answer in a callback, reading or writing local files around that exchange. The
 * view model's IsBusy flag is the shared lock: InvokeCustomAction refuses work while it is set and
 * sets it itself, and the completion, cancel and error paths of those four operations clear it
 * again. Enable-state changes are announced through OnFunctionChanged, with the changed list as
 * sender.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.UI.Wizard.DebugModeSwitch;
using ResourceStrings = Welbetor.IA.Fcw.Resource.Properties.Resources;
using ErrorStrings = Welbetor.IA.Fcw.Resource.Properties.Errors;
using FcwCommons = Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.Fcw.UI.Wizard
{
    /// <summary>
    /// This class will have the list of custom actions that can be handled from outside.
    /// </summary>
    public class FunctionProvider : IFunctionProvider
    {
        /// <summary>
        /// The wizard view model this provider acts on. It supplies the busy flag, the page
        /// position, the current sequence and the context whose proxy agents and message boxes the
        /// operations use. It is set once by the constructor, and InvokeCustomAction returns
        /// without effect when it is null.
        /// </summary>
        private readonly FcwWizardViewModel fcwWizardViewModel = null;

        /// <summary>
        /// Action list.
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// StandardAction list.
        /// </summary>
        private List<FcwStandardActionItem> standardActions;

        /// <summary>
        /// To hold the file name.
        /// </summary>
        private string importedFileName = string.Empty;
        /// <summary>
        /// To hold the Folder.
        /// </summary>
        private string importedFolderPath = string.Empty;

        /// <summary>
        /// To identify whether custom action has been invoked or not.
        /// </summary>
        private bool isMidActions = false;

        /// <summary>
        /// To identify whether apply operation is in progress or not
        /// </summary>
        private bool isApplyInProgress = false;

        /// <summary>
        /// Only stores the view model. The action lists are not built here but on the first read of
        /// CustomActions or StandardActions.
        /// </summary>
        public FunctionProvider(FcwWizardViewModel fcwWizard)
        {
            this.fcwWizardViewModel = fcwWizard;
        }

        /// <summary>
        /// Builds the list on first read. The field is assigned an empty list before
        /// LoadCustomActions fills it, and every later read returns that same instance. Enabled
        /// changes made by the Process methods therefore persist across reads and are seen by
        /// anyone holding the enumerable.
        /// </summary>
        public IEnumerable<FcwApplicationSpecificActionItem> CustomActions
        {
            get
            {
                if (this.customActions == null)
                {
                    this.customActions = new List<FcwApplicationSpecificActionItem>();
                    this.LoadCustomActions();
                }

                return this.customActions;
            }
        }

        /// <summary>
        /// Same lazy pattern as CustomActions. The three items, including Download, exist from the
        /// first read onward, which the Process methods rely on when they look Download up with
        /// Find.
        /// </summary>
        public IEnumerable<FcwStandardActionItem> StandardActions
        {
            get
            {
                if (this.standardActions == null)
                {
                    this.standardActions = new List<FcwStandardActionItem>();
                    this.LoadStandardActions();
                }

                return this.standardActions;
            }
        }

        /// <summary>
        /// Raised after each block of Enabled changes in the Process methods. The sender is the
        /// changed list itself, standard or custom, and the arguments carry no data, so a handler
        /// must inspect the sender to tell which list changed.
        /// </summary>
        public event EventHandler OnFunctionChanged;

        /// <summary>
        /// Runs one custom action at a time. The id arrives as an int and is compared with
        /// FcwCustomActionId values. Exit is accepted here even though LoadCustomActions puts no
        /// Exit item in the list.
        /// </summary>
        public void InvokeCustomAction(int actionId)
        {
            if (this.fcwWizardViewModel == null)
            {
                return;
            }

            // Re-entry guard: a second invocation while an earlier action's dialog or backend
            // request is still pending is dropped here.
            if (this.fcwWizardViewModel.IsBusy)
            {
                return;
            }

            // The flag is set before dispatch and cleared by the chosen operation, not here.
            // Import and Export only queue their work on the dispatcher and return at once, so the
            // flag stays set until their queued code or message callback finishes.
            this.fcwWizardViewModel.IsBusy = true;
            switch (actionId)
            {
                case (int)FcwCustomActionId.Initialize:
                    // Initialize clears the flag itself on every path, either directly or through
                    // ImportStub.
                    this.Initialize();
                    break;
                case (int)FcwCustomActionId.Import:
                    this.Import();
                    break;
                case (int)FcwCustomActionId.Export:
                    this.Export();
                    break;
                case (int)FcwCustomActionId.Report:
                    this.Report();
                    break;
                case (int)FcwCustomActionId.Next:
                    this.fcwWizardViewModel.Next();
                    break;
                case (int)FcwCustomActionId.Back:
                    this.fcwWizardViewModel.Back();
                    break;
                case (int)FcwCustomActionId.Exit:
                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.SendCloseRequest();
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Unlike InvokeCustomAction, this neither checks nor requires IsBusy. Only Download sets
        /// the flag, and SaveAndDownload's callback or catch block clears it. Exit sends the same
        /// close request as the custom Exit action, and unknown ids do nothing.
        /// </summary>
        public void InvokeStandardAction(FcwStandardActionId actionId)
        {
            switch (actionId)
            {
                case FcwStandardActionId.Download:
                    this.fcwWizardViewModel.IsBusy = true;
                    this.SaveAndDownload();
                    break;
                case FcwStandardActionId.Exit:
                    this.fcwWizardViewModel.FcwContext.FcwUiFunction.SendCloseRequest();
                    break;
                case FcwStandardActionId.Manual:
                    this.OpenManual();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Refreshes enable states for the current page position. The last-page check comes first,
        /// so a wizard whose only page is both first and last gets the last-page setup.
        /// </summary>
        public void ProcessActions()
        {
            if (this.fcwWizardViewModel.IsLast)
            {
                // Reaching the first or last page clears isMidActions, so the next entry into a
                // middle page applies the middle-page setup again.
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
                // isMidActions makes the middle-page setup run once per stretch of middle pages.
                // Stepping from one middle page to another finds it already true and changes
                // nothing.
                this.ProcessMidActions();
            }
        }

        /// <summary>
        /// Enable/Disable Action start.
        /// </summary>
        private void ProcessMidActions()
        {
            // Set first so that a later ProcessActions call on another middle page skips this
            // method.
            this.isMidActions = true;
            // Find runs on a copied list. LoadStandardActions adds Download, so the lookup returns
            // that item and no null check is made.
            var downloadAction = this.StandardActions.ToList()
                                         .Find(x => x.ActionId == FcwStandardActionId.Download);
            // Download stays off on every page except the last.
            downloadAction.Enabled = false;
            if (null != this.OnFunctionChanged)
            {
                // The standard list is announced before the custom items change, so handlers
                // receive two separate events per refresh.
                this.OnFunctionChanged(this.StandardActions, new EventArgs());
            }

            // Custom items are matched by their numeric ActionId: ids 1 to 4 are turned off and
            // ids 5 and 6 on. ToList is needed only for ForEach, and the Enabled change applies to
            // the shared items themselves.
            var ids = new int[] { 1, 2, 3, 4 };
            this.CustomActions.Where(x => ids.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);
            var CustomActionIds = new int[] { 5, 6 };
            this.CustomActions.Where(x => CustomActionIds.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);

            if (null != this.OnFunctionChanged)
            {
                this.OnFunctionChanged(this.CustomActions, new EventArgs());
            }
        }

        /// <summary>
        /// Enables/Disables the Actions for the last page.
        /// </summary>
        private void ProcessLastIndexActions()
        {
            // The last page is the only position where ProcessActions turns Download on.
            var downloadAction = this.StandardActions.ToList()
                                        .Find(x => x.ActionId == FcwStandardActionId.Download);
            downloadAction.Enabled = true;
            if (null != this.OnFunctionChanged)
            {
                this.OnFunctionChanged(this.StandardActions, new EventArgs());
            }
            // Ids 3, 4 and 5 are enabled and 1, 2 and 6 disabled, the exact reverse of the
            // first-page setup. Both sets are written explicitly, so the result does not depend on
            // which page came before.
            var ids = new int[] { 3, 4, 5 };
            this.CustomActions.Where(x => ids.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);

            var enableids = new int[] { 1, 2, 6 };
            this.CustomActions.Where(x => enableids.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);
            if (null != this.OnFunctionChanged)
            {
                // The field is passed instead of the property. It is already filled because the
                // CustomActions getter ran just above.
                this.OnFunctionChanged(this.customActions, new EventArgs());
            }
        }

        /// <summary>
        /// Processes the first index actions.
        /// </summary>
        private void ProcessFirstIndexActions()
        {
            var downloadAction = this.StandardActions.ToList()
                                                       .Find(x => x.ActionId == FcwStandardActionId.Download);
            // Download is switched off again when the wizard returns to the first page.
            downloadAction.Enabled = false;
            if (null != this.OnFunctionChanged)
            {
                // The standardActions field is non-null here because the StandardActions getter
                // above filled it.
                this.OnFunctionChanged(this.standardActions, new EventArgs());
            }
            // The first page disables ids 3, 4 and 5 and enables 1, 2 and 6.
            var disableids = new int[] { 3, 4, 5 };
            this.CustomActions.Where(x => disableids.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = false);

            var enableids = new int[] { 1, 2, 6 };
            this.CustomActions.Where(x => enableids.Contains(x.ActionId)).ToList().ForEach(y => y.Enabled = true);
            if (null != this.OnFunctionChanged)
            {
                this.OnFunctionChanged(this.customActions, new EventArgs());
            }
        }

        /// <summary>
        /// Load all the custom actions into readonly property.    
        /// </summary>
        private void LoadCustomActions()
        {
            // Called only from the CustomActions getter, after the field has been set to an empty
            // list. Six items are added in the order Initialize, Import, Export, Report, Back,
            // Next. The leading flag is true for Initialize, Import and Next, and both text
            // arguments use the same resource string.
            this.customActions.Add(new FcwApplicationSpecificActionItem(true, (int)FcwCustomActionId.Initialize, ResourceStrings.Initialize, ResourceStrings.Initialize, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(true, (int)FcwCustomActionId.Import, ResourceStrings.Import, ResourceStrings.Import, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(false, (int)FcwCustomActionId.Export, ResourceStrings.Export, ResourceStrings.Export, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(false, (int)FcwCustomActionId.Report, ResourceStrings.Report, ResourceStrings.Report, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(false, (int)FcwCustomActionId.Back, ResourceStrings.Back, ResourceStrings.Back, null));
            this.customActions.Add(new FcwApplicationSpecificActionItem(true, (int)FcwCustomActionId.Next, ResourceStrings.Next, ResourceStrings.Next, null));
        }

        /// <summary>
        /// Loads the standard actions.
        /// </summary>
        private void LoadStandardActions()
        {
            // Called only from the StandardActions getter. Exit and Manual start with the leading
            // flag true and Download with false; after that, Download's state is changed only by
            // the Process methods.
            this.standardActions.Add(new FcwStandardActionItem(true, FcwStandardActionId.Exit, null));
            this.standardActions.Add(new FcwStandardActionItem(false, FcwStandardActionId.Download, null));
            this.standardActions.Add(new FcwStandardActionItem(true, FcwStandardActionId.Manual, null));
        }

        /// <summary>
        /// Opens the manual.
        /// </summary>
        private void OpenManual()
        {
            // Process.Start is given the ImSite resource string and run through
            // ThreadUtility.DoEvents. No busy flag is involved, so this can run while another
            // action is pending.
            ThreadUtility.DoEvents(new Action(() => Process.Start(ResourceStrings.ImSite)));
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            {
                var result = MessageBoxResult.None;

                // Asks for confirmation with a Yes/No box whose default is No. Any answer other
                // than Yes sends no request and releases the busy flag. Strings are looked up with
                // the context's CultureID, so the texts follow the wizard's culture setting.
                result = this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowFrameMessageBox(
                         FcwCommons.ResourceUtil.GetResource(
                            typeof(ErrorStrings),
                            "InitializeErrorMessage165",
                            this.fcwWizardViewModel.FcwContext.CultureID) as string,
                            FcwCommons.ResourceUtil.GetResource(
                                typeof(ResourceStrings),
                                "FCWizard",
                                this.fcwWizardViewModel.FcwContext.CultureID) as string,
                         MessageBoxButton.YesNo,
                         MessageBoxImage.Question,
                         MessageBoxResult.No);

                if (result == MessageBoxResult.Yes)
                {
                    var request = new List<FcwRequestMessage>();
                    request.Add(new InitializeRequestMessage());
                    // The request goes through UiDataAccessProxyAgent and the result is handled in
                    // the callback; IsBusy stays set until that callback or ImportStub clears it.
                    this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(request, (responses) =>
                    {
                        // Any non-empty reply counts as success; its contents are not examined.
                        // The sequence is reset at the current page id, then ImportStub reads the
                        // mode back and clears IsBusy.
                        if (responses != null && responses.Count > 0)
                        {
                            this.fcwWizardViewModel.SequenceManager.ResetSequence(this.fcwWizardViewModel.CurrentSequence.PageId);
                            this.ImportStub();
                        }
                        else
                        {
                            // A null or empty reply shows an error and frees the busy flag here,
                            // since ImportStub is not called on this path.
                            this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(FcwCommons.ResourceUtil.GetResource(
                                typeof(ErrorStrings),
                                "InitializeErrorMessage",
                                this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                FcwCommons.ResourceUtil.GetResource(
                                typeof(ResourceStrings),
                                "FCWizard",
                                this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand,
                                MessageBoxResult.OK);
                            this.fcwWizardViewModel.IsBusy = false;
                        }
                    });
                }
                else
                {
                    // Confirmation declined: nothing was sent, so only the flag needs clearing.
                    this.fcwWizardViewModel.IsBusy = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Saves the and download.
        /// </summary>
        private void SaveAndDownload()
        {
            // Sends a single SaveAndDownloadRequestMessage and blocks the caller for at most 500
            // ms waiting for the reply.
            var requests = new List<FcwRequestMessage>();
            requests.Add(new SaveAndDownloadRequestMessage());
            // Signalled by the callback; waiting on it bounds how long the caller blocks.
            var waitHandle = new ManualResetEvent(false);

            // Sending message to backend and processing response if any
            try
            {
                this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                 requests,
                 (responses) =>
                 {
                     // Any reply, whatever its content, ends the operation: the apply flag and
                     // IsBusy are cleared and the waiting caller is released. The responses
                     // themselves are not read.
                     this.isApplyInProgress = false;
                     waitHandle.Set();
                     this.fcwWizardViewModel.IsBusy = false;
                 });
                // WaitAny returns when the callback signals or after 500 ms, whichever comes
                // first. Its result is ignored, so a slower reply is still handled by the callback
                // after this method has returned. If the callback already ran during
                // ProcessMessage, the event is set and the wait returns at once.
                WaitHandle.WaitAny(new WaitHandle[] { waitHandle }, 500);
            }
            catch (Exception)
            {
                // A failure while sending clears the busy flag here so the wizard is not left
                // locked.
                waitHandle.Set();
                this.fcwWizardViewModel.IsBusy = false;
            }

        }

        /// <summary>
        /// Imports the file.
        /// </summary>
        private void Import()
        {

            {
                // The dialog work is queued on the current page content's dispatcher at Background
                // priority. Import therefore returns at once, the dialog opens after
                // higher-priority dispatcher work, and IsBusy stays set until a path inside clears
                // it.
                this.fcwWizardViewModel.CurrentSequence.Content.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
                               {
                                   var messageBoxResult = MessageBoxResult.None;

                                   var openImportFileDialog = new Microsoft.Win32.OpenFileDialog();

                                   // The last imported name, stored without its extension,
                                   // pre-fills the dialog; when none is stored the field is left
                                   // empty.
                                   if (string.IsNullOrEmpty(this.importedFileName))
                                   {
                                       openImportFileDialog.FileName = string.Empty;
                                   }
                                   else
                                   {
                                       openImportFileDialog.FileName = this.importedFileName;
                                   }

                                   // Only XMV files are listed, and the chosen name's extension is
                                   // checked again below regardless of this filter.
                                   openImportFileDialog.Filter = "XMV File (*.XMV) | *.XMV";
                                   var dialogResult = openImportFileDialog.ShowDialog();
                                   // GetValueOrDefault is true only for an OK result. Cancelling
                                   // or closing gives false, and the else branch at the end clears
                                   // the busy flag.
                                   if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
                                   {
                                       // A missing file, or a name not ending in .XMV (case
                                       // ignored, so .xmv passes), only shows an error.
                                       // messageBoxResult then stays None, which leads to the else
                                       // branch below and releases IsBusy.
                                       if (!File.Exists(openImportFileDialog.FileName))
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(FcwCommons.ResourceUtil.GetResource(
                                            typeof(ErrorStrings),
                                            "FileOpenErrorMessage150",
                                            this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                            FcwCommons.ResourceUtil.GetResource(
                                                typeof(ResourceStrings),
                                                "FCWizard",
                                                this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Hand,
                                            MessageBoxResult.OK);
                                       }
                                       else if (!openImportFileDialog.FileName.EndsWith(".XMV", StringComparison.OrdinalIgnoreCase))
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(FcwCommons.ResourceUtil.GetResource(
                                           typeof(ErrorStrings),
                                           "ImportInvalidFileError",
                                           this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                            FcwCommons.ResourceUtil.GetResource(
                                                typeof(ResourceStrings),
                                                "FCWizard",
                                                this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                           MessageBoxButton.OK,
                                           MessageBoxImage.Hand,
                                           MessageBoxResult.OK);
                                       }
                                       else
                                       {
                                           // A Yes/No warning defaulting to No; only Yes proceeds
                                           // to read and send the file.
                                           messageBoxResult = this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(FcwCommons.ResourceUtil.GetResource(
                                            typeof(ErrorStrings),
                                            "ImportOverwriteWarningMessage",
                                            this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                            FcwCommons.ResourceUtil.GetResource(
                                                typeof(ResourceStrings),
                                                "FCWizard",
                                                this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                            MessageBoxButton.YesNo,
                                            MessageBoxImage.Question,
                                            MessageBoxResult.No);
                                       }

                                       if (messageBoxResult == MessageBoxResult.Yes)
                                       {

                                           try
                                           {
                                               // The name without extension is kept to pre-fill
                                               // later Import and Export dialogs. It is stored
                                               // before the read, so it changes even if reading
                                               // fails.
                                               this.importedFileName = Path.GetFileNameWithoutExtension(openImportFileDialog.FileName);
                                               this.importedFolderPath = Path.GetDirectoryName(openImportFileDialog.FileName);
                                               // The whole file is read into memory and sent as one
                                               // OpenBinaryFileRequestMessage. Exceptions from
                                               // these Path and File calls are handled by the catch
                                               // blocks below, each of which shows the file-open
                                               // error and clears IsBusy.
                                               byte[] data = File.ReadAllBytes(openImportFileDialog.FileName);
                                               var request = new List<FcwRequestMessage>();
                                               request.Add(new OpenBinaryFileRequestMessage(data));

                                               // Each path in this callback either clears IsBusy
                                               // itself or hands over to ImportStub, which clears
                                               // it.
                                               this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                                               request, (responses) =>
                                               {
                                                   if (responses != null && responses.Count > 0)
                                                   {
                                                       // Only the first response is examined. A response of
                                                       // another type clears the busy flag and returns.
                                                       var response = responses[0] as OpenBinaryFileResponseMessage;
                                                       if (response == null)
                                                       {
                                                           this.fcwWizardViewModel.IsBusy = false;
                                                           return;
                                                       }

                                                       var result = response.FcwResultInfo;
                                                       // On Fail, the backend's Description replaces the
                                                       // generic file-open text when it is non-empty. For
                                                       // example, a Fail result with an empty Description
                                                       // shows FileOpenErrorMessage150.
                                                       if (result.Result == FcwResult.Fail)
                                                       {
                                                           string message = FcwCommons.ResourceUtil.GetResource(
                                                            typeof(ErrorStrings),
                                                            "FileOpenErrorMessage150",
                                                            this.fcwWizardViewModel.FcwContext.CultureID) as string;
                                                           if (!string.IsNullOrEmpty(result.Description))
                                                           {
                                                               message = result.Description;
                                                           }

                                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(message,
                                                           FcwCommons.ResourceUtil.GetResource(
                                                            typeof(ResourceStrings),
                                                            "FCWizard",
                                                            this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                                            MessageBoxButton.OK,
                                                            MessageBoxImage.Hand,
                                                            MessageBoxResult.OK);

                                                           // Unlocking the ui
                                                           this.fcwWizardViewModel.IsBusy = false;
                                                           return;
                                                       }

                                                       // Success hands over to ImportStub, which reads the
                                                       // mode back into the page and clears IsBusy.
                                                       this.ImportStub();
                                                   }
                                                   else
                                                   {
                                                       // A null or empty reply is treated as a failed open.
                                                       this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(FcwCommons.ResourceUtil.GetResource(
                                                        typeof(ErrorStrings),
                                                        "FileOpenErrorMessage150",
                                                        this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                                        FcwCommons.ResourceUtil.GetResource(
                                                            typeof(ResourceStrings),
                                                            "FCWizard",
                                                            this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                                        MessageBoxButton.OK,
                                                        MessageBoxImage.Hand,
                                                        MessageBoxResult.OK);

                                                       // Unlocking the ui
                                                       this.fcwWizardViewModel.IsBusy = false;
                                                   }
                                               });
                                           }
                                           catch (ArgumentNullException)
                                           {
                                               // ArgumentNullException is caught before
                                               // ArgumentException because it derives from it, and
                                               // C# rejects a base-type catch placed ahead of a
                                               // derived one. These first two handlers look up
                                               // strings with the context's CultureID; the later
                                               // ones use the resource properties directly.
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(FcwCommons.ResourceUtil.GetResource(
                                               typeof(ErrorStrings),
                                               "FileOpenErrorMessage150",
                                               this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                           FcwCommons.ResourceUtil.GetResource(
                                               typeof(ResourceStrings),
                                               "FCWizard",
                                               this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                           catch (ArgumentException)
                                           {
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(FcwCommons.ResourceUtil.GetResource(
                                               typeof(ErrorStrings),
                                               "FileOpenErrorMessage150",
                                               this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                           FcwCommons.ResourceUtil.GetResource(
                                               typeof(ResourceStrings),
                                               "FCWizard",
                                               this.fcwWizardViewModel.FcwContext.CultureID) as string,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                           catch (PathTooLongException)
                                           {
                                               // PathTooLongException, DirectoryNotFoundException
                                               // and FileNotFoundException derive from IOException,
                                               // so their handlers must come before its handler.
                                               // All of them show the same message.
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                               ErrorStrings.FileOpenErrorMessage150,
                                               ResourceStrings.FCWizard,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                           catch (DirectoryNotFoundException)
                                           {
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                               ErrorStrings.FileOpenErrorMessage150,
                                               ResourceStrings.FCWizard,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                           catch (FileNotFoundException)
                                           {
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                               ErrorStrings.FileOpenErrorMessage150,
                                               ResourceStrings.FCWizard,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                           catch (IOException)
                                           {
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                               ErrorStrings.FileOpenErrorMessage150,
                                               ResourceStrings.FCWizard,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                           catch (UnauthorizedAccessException)
                                           {
                                               // UnauthorizedAccessException, NotSupportedException
                                               // and SecurityException are not IOExceptions, so
                                               // each needs its own handler; the outcome is the
                                               // same message and a released busy flag.
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                               ErrorStrings.FileOpenErrorMessage150,
                                               ResourceStrings.FCWizard,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                           catch (NotSupportedException)
                                           {
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                               ErrorStrings.FileOpenErrorMessage150,
                                               ResourceStrings.FCWizard,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                           catch (SecurityException)
                                           {
                                               this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                               ErrorStrings.FileOpenErrorMessage150,
                                               ResourceStrings.FCWizard,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Hand,
                                               MessageBoxResult.OK);
                                               this.fcwWizardViewModel.IsBusy = false;
                                           }
                                       }
                                       else
                                       {
                                           // Reached when the overwrite warning is answered No, or
                                           // when an error box above left messageBoxResult at
                                           // None. Either way nothing is read and the busy flag is
                                           // released.
                                           this.fcwWizardViewModel.IsBusy = false;
                                           return;
                                       }
                                   }
                                   else
                                   {
                                       // The file dialog was cancelled.
                                       this.fcwWizardViewModel.IsBusy = false;
                                   }
                               }));
            }
        }

        /// <summary>
        /// Reads the mode selection back after Initialize or a successful Import and pushes it into
        /// the current page. It uses the view model's ProxyAgent rather than the context's
        /// UiDataAccessProxyAgent.
        /// </summary>
        private void ImportStub()
        {
            var requests = new List<FcwRequestMessage>();
            // The request carries the agent's BusID and the calling thread's culture LCID.
            requests.Add(new GetModeSelectionInfoRequestMessage(this.fcwWizardViewModel.ProxyAgent.BusID, System.Threading.Thread.CurrentThread.CurrentCulture.LCID));
            var waitHandle = new ManualResetEvent(false);
            this.fcwWizardViewModel.ProxyAgent.ProcessMessage(
                requests,
                (responses) =>
                {
                    if (responses != null && responses.Count > 0)
                    {
                        // Only the first response is read. A missing or differently typed first
                        // response, or a null ModeSelectionInfo, skips the mode update but still
                        // clears IsBusy.
                        var response = responses.FirstOrDefault() as GetModeSelectionInfoResponseMessage;
                        if (response != null && response.ModeSelectionInfo != null)
                        {
                            // Only an exact match with the Basic value selects Basic; every other
                            // value, including unknown ones, maps to Auto.
                            var mode = response.ModeSelectionInfo.Xmtr_SimpleFlowCalcMode == (int)FlowConfigModeType.Basic ? FlowConfigModeType.Basic : FlowConfigModeType.Auto;
                            if (this.fcwWizardViewModel != null && this.fcwWizardViewModel.CurrentSequence != null && this.fcwWizardViewModel.CurrentSequence.Content != null)
                            {
                                // The mode reaches the page only if its DataContext implements
                                // ISequence; otherwise it is dropped without a message.
                                var sequenceView = this.fcwWizardViewModel.CurrentSequence.Content.DataContext as ISequence;
                                if (sequenceView != null)
                                {
                                    sequenceView.SetMode(mode);
                                }
                            }
                        }
                    }

                    // Cleared on every reply path, so a successful Initialize or Import ends here.
                    this.fcwWizardViewModel.IsBusy = false;
                    waitHandle.Set();
                });

            // Blocks at most 500 ms, and the outcome of the wait is not checked.
            WaitHandle.WaitAny(new WaitHandle[] { waitHandle }, 500);
        }

        /// <summary>
        /// Exports the file.
        /// </summary>
        private void Export()
        {
            {
                // Like Import, the dialog runs later on the page dispatcher at Background
                // priority, and IsBusy stays set until a path inside clears it.
                this.fcwWizardViewModel.CurrentSequence.Content.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
                {
                    bool isDebugModeOn = false;
                    var openExportFileDialog = new Microsoft.Win32.SaveFileDialog();
                    // Pre-filled with the last imported base name, so an export defaults to the
                    // name that was read in.
                    if (string.IsNullOrEmpty(this.importedFileName))
                    {
                        openExportFileDialog.FileName = string.Empty;
                    }
                    else
                    {
                        openExportFileDialog.FileName = this.importedFileName;
                    }

                    openExportFileDialog.Filter = "XMV File (*.XMV)|*.XMV";
                    openExportFileDialog.DefaultExt = ".XMV";
                    // Debug mode is read from DebugModeConfiguration.xml under
                    // Constants.FlowNaviPath on every Export. A missing file, a null object or a
                    // null DebugMode section all leave it off.
                    var fileLocation = Path.Combine(Constants.FlowNaviPath, "DebugModeConfiguration.xml");
                    if (File.Exists(fileLocation))
                    {
                        var debugModeObject = SerializationHelper.DeserializeDataContractFromFile<DebugModeConfiguration>(fileLocation);
                        if (debugModeObject != null && debugModeObject.DebugMode != null)
                        {
                            isDebugModeOn = debugModeObject.DebugMode.IsDebugModeOn;
                        }
                    }

                    if (isDebugModeOn)
                    {
                        // In debug mode four filters are offered. Their order, XMV, UI, XMTR,
                        // CALC, gives the 1-based FilterIndex that the switch below compares with
                        // the DialogFilters values.
                        openExportFileDialog.Filter = "XMV File (*.XMV) | *.XMV| UI File (*.UI) | *.UI| XMTR File (*.XMTR) | *.XMTR| CALC File (*.CALC) | *.CALC";
                    }

                    var dialogResult = openExportFileDialog.ShowDialog();
                    if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
                    {
                        List<FcwRequestMessage> requests = new List<FcwRequestMessage>();
                        string extensionName = ".XMV";
                        // FilterIndex selects both the request message and the expected extension.
                        // An index matching none of the four DialogFilters cases clears IsBusy and
                        // returns without sending anything.
                        switch (openExportFileDialog.FilterIndex)
                        {
                            case (int)DialogFilters.Export:
                                {
                                    requests.Add(new WriteBinaryFileRequestMessage());
                                    break;
                                }

                            case (int)DialogFilters.ExportUI:
                                {
                                    requests.Add(new ExportUIRequestMessage());
                                    extensionName = ".UI";
                                    break;
                                }

                            case (int)DialogFilters.ExportXmtr:
                                {
                                    requests.Add(new ExportXmtrRequestMessage());
                                    extensionName = ".XMTR";
                                    break;
                                }

                            case (int)DialogFilters.ExportCalc:
                                {
                                    requests.Add(new ExportCalcRequestMessage());
                                    extensionName = ".CALC";
                                    break;
                                }

                            default:
                                {
                                    this.fcwWizardViewModel.IsBusy = false;
                                    return;
                                }
                        }
                        string fileName = openExportFileDialog.FileName;
                        // The extension is appended only when it differs from the chosen filter's
                        // extension, ignoring case. For example, plant saved under the UI filter
                        // becomes plant.UI, plant.xmv under the XMV filter stays as it is, and
                        // plant.XMV under the UI filter becomes plant.XMV.UI.
                        if (string.Compare(Path.GetExtension(fileName), extensionName, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            fileName += extensionName; //// append filter as filename extension
                        }

                        // ExportStub sends the request and writes the reply to this name.
                        this.ExportStub(requests, fileName);
                    }
                    else
                    {
                        this.fcwWizardViewModel.IsBusy = false;
                        return;
                    }

                }));
            }
        }

        /// <summary>
        /// Export stub.
        /// </summary>
        /// <param name="requests">Export Requests.</param>
        /// <param name="fileName">File Name.</param>
        private void ExportStub(List<FcwRequestMessage> requests, string fileName)
        {
            // Sends the export requests and writes each matching reply to fileName. Every reply
            // goes to the same path, so a later matching response overwrites an earlier one. The
            // caller blocks for up to 500 ms.
            var waitHandle = new ManualResetEvent(false);
            this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                      requests,
                      (responses) =>
                      {
                          // A null reply shows the export error, while an empty list writes
                          // nothing and shows nothing.
                          if (responses != null)
                          {
                              // The try wraps the whole loop, so one failing write stops the
                              // remaining responses from being handled.
                              try
                              {
                              foreach (var response in responses)
                              {
                                  if (response is WriteBinaryFileResponseMessage)
                                  {
                                      var exportresponse = response as WriteBinaryFileResponseMessage;
                                      if (exportresponse != null && exportresponse.Data != null)
                                      {
                                          // Binary export writes the raw bytes. The text exports
                                          // below use Encoding.UTF8, which writes a byte-order
                                          // mark. A response with null Data is skipped without a
                                          // message.
                                          File.WriteAllBytes(fileName, exportresponse.Data);
                                      }
                                  }
                                  else if (response is ExportUIResponseMessage)
                                  {
                                      var exportresponse = response as ExportUIResponseMessage;
                                      if (exportresponse != null && exportresponse.Data != null)
                                      {
                                          File.WriteAllText(fileName, exportresponse.Data, Encoding.UTF8);
                                      }
                                  }
                                  else if (response is ExportXmtrResponseMessage)
                                  {
                                      var exportresponse = response as ExportXmtrResponseMessage;
                                      if (exportresponse != null && exportresponse.Data != null)
                                      {
                                          File.WriteAllText(fileName, exportresponse.Data, Encoding.UTF8);
                                      }
                                  }
                                  else if (response is ExportCalcResponseMessage)
                                  {
                                      var exportresponse = response as ExportCalcResponseMessage;
                                      if (exportresponse != null && exportresponse.Data != null)
                                      {
                                          File.WriteAllText(fileName, exportresponse.Data, Encoding.UTF8);
                                      }
                                  }
                                  else if (response is ErrorResponseMessage)
                                  {
                                      // Backend errors are shown with their own text, and the loop
                                      // continues with the next response.
                                      var errorResponse = response as ErrorResponseMessage;
                                      this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                 errorResponse.Error,
                                                 ResourceStrings.FCWizard,
                                                 MessageBoxButton.OK,
                                                 MessageBoxImage.Error,
                                                 MessageBoxResult.OK);
                                  }
                              }
                              }
                              catch (IOException ex)
                              {
                                  // Write failures show the exception's own message.
                                  this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                             ex.Message,
                                             ResourceStrings.FCWizard,
                                             MessageBoxButton.OK,
                                             MessageBoxImage.Error,
                                             MessageBoxResult.OK);
                              }
                              catch (UnauthorizedAccessException ex)
                              {
                                  this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                             ex.Message,
                                             ResourceStrings.FCWizard,
                                             MessageBoxButton.OK,
                                             MessageBoxImage.Error,
                                             MessageBoxResult.OK);
                              }
                          }
                          else
                          {
                              this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                     ErrorStrings.ExportError,
                                     ResourceStrings.FCWizard,
                                     MessageBoxButton.OK,
                                     MessageBoxImage.Error,
                                     MessageBoxResult.OK);
                          }

                          // The busy flag is cleared and the caller released on every path,
                          // including the error paths above.
                          this.fcwWizardViewModel.IsBusy = false;
                          waitHandle.Set();
                      });

            // WaitAny caps the block at 500 ms, and its result is ignored.
            WaitHandle.WaitAny(new WaitHandle[] { waitHandle }, 500);
        }

        /// <summary>
        /// Reports this instance.
        /// </summary>
        private void Report()
        {
            // Unlike Import and Export, Report opens its dialog directly on the calling thread
            // without going through the dispatcher. AddExtension is false, so the code below
            // appends the extension instead of the dialog.
            var openFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                FileName = string.Empty,
                AddExtension = false,
                Filter = "CSV File (*.CSV) | *.CSV|TSV File (*.TSV) | *.TSV",
                DefaultExt = ".CSV"
            };
            var openFileDialogResult = openFileDialog.ShowDialog();
            if (openFileDialogResult.GetValueOrDefault() && openFileDialogResult.HasValue)
            {
                string fileName = openFileDialog.FileName;

                // An extension of .CSV or .TSV in any case is kept; otherwise the filter position
                // decides. For example, flows with FilterIndex 2 becomes flows.TSV, flows.txt with
                // index 1 becomes flows.txt.CSV, and flows.csv stays unchanged.
                bool fileExtDetect = IsFileExtCsvTsv(Path.GetExtension(openFileDialog.FileName));
                if (!fileExtDetect)
                {
                    switch (openFileDialog.FilterIndex)
                    {
                        case 1:
                            fileName = string.Format(CultureInfo.CurrentCulture, "{0}{1}", fileName, ".CSV");
                            break;
                        case 2:
                            fileName = string.Format(CultureInfo.CurrentCulture, "{0}{1}", fileName, ".TSV");
                            break;
                        // FilterIndex is 1-based, so only 1 and 2 match the two filters; any other
                        // value leaves the name as entered.
                        default:
                            break;
                    }
                }

                var requests = new List<FcwRequestMessage>();
                // The chosen path and the calling thread's culture are sent to the backend with
                // the request. The report text comes back in the response and is written locally
                // below.
                requests.Add(new SaveReportRequestMessage(
                    fileName,
                    System.Threading.Thread.CurrentThread.CurrentCulture));

                var waitHandle = new ManualResetEvent(false);

                // Sending message to backend and processing response if any
                this.fcwWizardViewModel.FcwContext.UiDataAccessProxyAgent.ProcessMessage(
                   requests,
                   (responses) =>
                   {
                       if (responses != null && responses.Count > 0)
                       {
                           // Every response is examined. Only a SaveReportResponseMessage with
                           // non-null Data writes the file, as UTF-8 text from Data.ToString().
                           foreach (var response in responses)
                           {
                               if (response is SaveReportResponseMessage)
                               {
                                   var saveReportResponse = response as SaveReportResponseMessage;
                                   if (saveReportResponse.Data != null)
                                   {
                                       try
                                       {
                                           // Each write error shows the exception's message, and
                                           // handling continues with the next response because
                                           // this try sits inside the loop, unlike in ExportStub.
                                           File.WriteAllText(fileName, saveReportResponse.Data.ToString(), Encoding.UTF8);
                                       }
                                       catch (ArgumentNullException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                       catch (ArgumentException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                       catch (PathTooLongException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                       catch (DirectoryNotFoundException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                       catch (FileNotFoundException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                       catch (IOException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                       catch (UnauthorizedAccessException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                       catch (NotSupportedException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                       catch (SecurityException ex)
                                       {
                                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                                      ex.Message,
                                                      ResourceStrings.FCWizard,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Hand,
                                                      MessageBoxResult.OK);
                                       }
                                   }
                               }
                               else if (response is ErrorResponseMessage)
                               {
                                   // Backend errors are shown with the text they carry.
                                   var errorResponse = response as ErrorResponseMessage;
                                   this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                              errorResponse.Error,
                                              ResourceStrings.FCWizard,
                                              MessageBoxButton.OK,
                                              MessageBoxImage.Hand,
                                              MessageBoxResult.OK);
                               }
                           }
                       }
                       else
                       {
                           // A null or empty reply shows the report generation error.
                           this.fcwWizardViewModel.FcwContext.FcwUiFunction.ShowMessageBox(
                                          ErrorStrings.ReportGenerationError,
                                          ResourceStrings.FCWizard,
                                          MessageBoxButton.OK,
                                          MessageBoxImage.Hand,
                                          MessageBoxResult.OK);
                       }

                       // The busy flag is cleared and the waiting caller released after any reply.
                       this.fcwWizardViewModel.IsBusy = false;
                       waitHandle.Set();
                   });
                // The caller blocks for up to 500 ms, and the result of the wait is not checked.
                WaitHandle.WaitAny(new WaitHandle[] { waitHandle }, 500);
            }
            else
            {
                // The dialog was cancelled, so nothing was sent and only the flag needs clearing.
                this.fcwWizardViewModel.IsBusy = false;
            }

        }


        /// <summary>
        /// Check if the file has CSV or TSV extension
        /// </summary>
        /// <param name="extensionName">Holds the file entered by user.</param>
        /// <returns>bool</returns>
        private bool IsFileExtCsvTsv(string extensionName)
        {
            // Path.GetExtension gives an empty string for a name without an extension, which ends
            // here as false.
            if (string.IsNullOrEmpty(extensionName))
            {
                return false;
            }

            bool isFileExtCsvTsv = false;
            // Compared ignoring case under the current culture, so .csv and .Tsv both count.
            if (extensionName.Equals(".CSV", StringComparison.CurrentCultureIgnoreCase) ||
                extensionName.Equals(".TSV", StringComparison.CurrentCultureIgnoreCase))
            {
                isFileExtCsvTsv = true;
            }

            return isFileExtCsvTsv;
        }
    }
}
