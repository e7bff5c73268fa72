using Fdt;
using Fdt.Dtm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using RelayCommand = Welbetor.IA.WPF.Toolkit.MVVM.Commands.RelayCommand;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Common;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    /// <summary>
    /// Shared base for every wizard page: navigation, button lists, and the requests that load,
    /// check and save results through the device software.
    /// </summary>
    public abstract class WizardPageBase : DataErrorInfoObject, IWizardPage, IFunctionProvider
    {
        /// <summary>
        /// Gets the wizard invoking guid.
        /// </summary>
        protected Guid invokeId;

        #region Propertys
        /// <summary>
        /// Gets the name of the wizard page.
        /// </summary>
        /// <returns>Returns the name of the wizard page.</returns>
        public abstract string Name { get;  }

        /// <summary>
        /// Gets the header of the wizard page.
        /// </summary>
        /// <returns>Returns the header of the wizard page.</returns>
        public abstract string Header { get; }

        /// <summary>
        /// Gets or sets the context for this ystep view.
        /// </summary>
        public VerificationFunctionContext FunctionContext { get; protected set; }

        /// <summary>
        /// Initialize the view and it's model.
        /// </summary>        
        /// <param name="context">
        /// The context.
        /// </param>
        public virtual void Initialize(VerificationFunctionContext context)
        {
            FunctionContext = context;
            // The invoke id is copied once here and goes out with every request below, so a page
            // must be initialized before it sends anything.
            invokeId = context.UiFunctionComponent.Function.InvokeId;
        }

        /// <summary>
        /// Gets veriification model
        /// </summary>
        public VFResult VerificationResult
        {
            get
            {
                // Read from the shared context each time, so a reload by one page is seen by all
                // pages.
                return FunctionContext.VFResult;
            }
        }
        #endregion

        /// <summary>
        /// The page ID.
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// Gets the wizard.
        /// </summary>
        protected Wizard Wizard { get; private set; }

        /// <summary>
        /// Standard action list.
        /// </summary>
        protected List<YStandardActionItem> standardActions = new List<YStandardActionItem>();

        /// <summary>
        /// Custom action list.
        /// </summary>
        protected List<YApplicationSpecificActionItem> customActions = new List<YApplicationSpecificActionItem>();

        /// <summary>
        /// Wizard action list.
        /// </summary>
        protected List<WizardActionItem> wizardActions = new List<WizardActionItem>();

        /// <summary>
        /// A constructor of this class.
        /// </summary>
        /// <param name="wizard">Wizard</param>
        /// <param name="id">Page ID</param>
        public WizardPageBase(Wizard wizard, int id)
        {
            this.Wizard = wizard;
            this.ID = id;
        }

        /// <summary>
        /// Cancel this wizard.
        /// </summary>
        public virtual void Cancel()
        {
            // Runs on a thread-pool thread so the modal message box does not block the caller; the
            // save and any finish therefore also start off the caller's thread.
            new Action(
                () =>
                {
                    var result = FunctionContext.FrameUi.ShowMessageBox(
                        Resources.Message_Abort,
                        Resources.Caption_Abort,
                        System.Windows.MessageBoxButton.OKCancel,
                        System.Windows.MessageBoxImage.Exclamation);

                    // Cancelling after confirmation still saves the results before the wizard
                    // closes.
                    if (result == System.Windows.MessageBoxResult.OK)
                    {
                        OnDataSaveAction(); 
                    }
                }
                ).BeginInvoke(null, null);
        }

        /// <summary>
        /// The function that transit data when the data save action is invoked.
        /// </summary>
        public virtual void OnDataSaveAction()
        {
            FunctionContext.StartBusy();
            // The wizard finishes only after a successful save; on failure an error box is shown
            // and the wizard stays open.
            SaveToDataset((r,message) =>
            {
                FunctionContext.EndBusy();
                if (r)
                {
                    Finish();
                }
                else
                {
                    FunctionContext.FrameUi.ShowMessageBox(
                       Resources.VerificationReportGenerationError,
                        Resources.Rotamass,
                       System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Hand);
                }
            });
        }

        /// <summary>
        /// Checks if the wizard can be cancel.
        /// </summary>
        /// <returns>
        /// Returns <c>true</c>
        /// if the wizard can be cancel now; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Finish the current session.
        /// </summary>
        public virtual void Finish()
        {
            Wizard.Finish();
        }

        /// <summary>
        /// Checks if the wizard can be finished.
        /// </summary>
        /// <returns>
        /// Returns <c>true</c> if the wizard can be finished now; otherwise, 
        /// <c>false</c>.
        /// </returns>
        public virtual bool CanFinish()
        {
            return true;
        }

        /// <summary>
        /// Goes to the previous step.
        /// </summary>
        public virtual void GoBack() 
        {
            Wizard.GoBack();
        }

        /// <summary>
        /// Check if the wizard can go to the previous step.
        /// </summary>
        /// <returns>
        /// Returns <c>true</c>
        /// if the wizard can go to the previous step; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool CanGoBack() 
        {
            return true;
        }

        /// <summary>
        /// Goes to the next step.
        /// </summary>
        public virtual void GoNext()
        {
            // Assumes the next step's id is this page's id plus one.
            Wizard.GoNext(ID + 1);
        }

        /// <summary>
        /// Goes to the next step.
        /// </summary>
        /// <param name="id">Page ID</param>
        public virtual void GoNext(int id)
        {
            Wizard.GoNext(id);
        }

        /// <summary>
        /// Checks if this wizard can go to the next page.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the wizard can go to the next page now; otherwise, 
        /// <c>false</c>.
        /// </returns>
        public virtual bool CanGoNext() 
        {
            return true;
        }

        /// <summary>
        /// Want to go to the previous page?
        /// </summary>
        /// <returns>
        /// <c>true</c> if the wizard can going to the previous page now; otherwise, 
        /// <c>false</c>.
        /// </returns>
        public virtual bool GoingBack()
        {
            return true;
        }

        /// <summary>
        /// Want to go the prvious specific page of the wizard?
        /// </summary>
        /// <param name="target">
        /// The target.
        /// </param>
        /// <returns>
        /// <c>true</c> if the wizard can going to a specific page page; 
        /// otherwise, <c>false</c>.
        /// </returns>
        public virtual bool GoingBackTo(IWizardPage target)
        {
            return true;
        }

        /// <summary>
        /// Want to go to the next page?
        /// </summary>
        /// <returns>
        /// <c>true</c> if the wizard can going to the next page; otherwise, 
        /// <c>false</c>.
        /// </returns>
        public virtual bool GoingNext()
        {
            return true;
        }

        /// <summary>
        /// Callback, invoked after the wizard page goes back
        /// </summary>
        /// <param name="from">
        /// Page from that requested to back
        /// </param>
        public virtual void OnBack(IWizardPage from)
        {
            FunctionProvider.FunctionProviderChanged(this);            
        }

        /// <summary>
        /// Callback, invoked after the wizard page move next
        /// </summary>
        /// <param name="from">
        /// Page from that requested to next.
        /// </param>
        public virtual void OnNext(IWizardPage from)
        {
            FunctionProvider.FunctionProviderChanged(this);            
        }

        /// <summary>
        /// Skip from the current page to other page
        /// </summary>
        /// <param name="pageID">Page ID to which to skip</param>
        public virtual void Skip(int pageID) 
        {
            Wizard.GoNext(pageID);
        }

        /// <summary>
        /// Check if the current page can skip
        /// </summary>
        /// <returns>
        /// Return <c>true</c>
        /// If the current page can skip; otherwise, return <c>false</c>.
        /// </returns>
        public virtual bool CanSkip()
        {
            return true;
        }

        /// <summary>
        /// To go back specific page.
        /// </summary>
        /// <param name="pageID">Page ID to which to go back</param>
        public virtual void GoBackTo(int pageID)
        {
            Wizard.GoBackTo(pageID);
        }

        /// <summary>
        /// Check if the current page can go back to specific page
        /// </summary>
        /// <returns>
        /// Return <c>true</c>
        /// If the current page can go back to specific page; otherwise, return <c>false</c>.
        /// </returns>
        public virtual bool CanGoBackTo()
        {
            return true;
        }       

        #region IFunctionProvider

        /// <summary>
        /// To notify the Function UI Frame that the function has changed.
        /// </summary>
        public event FunctionChangedEventHandler OnFunctionChanged;

        /// <summary>
        /// To raise the OnFunctionChanged event.
        /// </summary>
        protected void RaiseFunctionChanged()
        {
            // The check keeps the call from failing when no frame listens; the bindings below are
            // refreshed either way.
            if (OnFunctionChanged != null)
            {
                OnFunctionChanged(
                    this,
                    new FunctionChangedEventArgs(StandardActions, CustomActions));
            }
            // The button lists are built fresh on each read, so these notices make bound views
            // read them again after the actions change.
            RaisePropertyChanged("StandardActionModes");
            RaisePropertyChanged("CustomActionModes");
            RaisePropertyChanged("LeftActionModes");
            RaisePropertyChanged("RightActionModes");
        }

        /// <summary>
        /// To get standard actions.
        /// </summary>
        public virtual IEnumerable<YStandardActionItem> StandardActions
        {
            get { return standardActions; }
        }

        /// <summary>
        /// Used for binding to xaml.
        /// </summary>
        public ObservableCollection<ActionModel> StandardActionModes
        {
            get
            {
                var actions =
                    from x in StandardActions
                    select new ActionModel()
                    {
                        ID = (int)x.ActionId,
                        IsEnabled = x.Enabled,
                        Label = x.Descriptor,
                        Command = new RelayCommand((c) => { InvokeStandardAction(x.ActionId); }),
                    };

                return new ObservableCollection<ActionModel>(actions);
            }
        }

        /// <summary>
        /// To invoke standard actions function.
        /// </summary>
        public virtual void InvokeStandardAction(YStandardActionId actionId)
        {
        }

        /// <summary>
        /// To get custom actions.
        /// </summary>
        public virtual IEnumerable<YApplicationSpecificActionItem> CustomActions 
        {
            get { return customActions; }
        }

        /// <summary>
        /// Used for binding to xaml.
        /// </summary>
        public ObservableCollection<ActionModel> CustomActionModes
        {
            get
            {
                var actions =
                    from x in CustomActions
                    select new ActionModel()
                    {
                        ID = x.ID,
                        Label = x.Label,
                        IsEnabled = x.Enabled,
                        Command = new RelayCommand((c) => { InvokeCustomAction(x.ID); }),
                    };

                return new ObservableCollection<ActionModel>(actions);
            }
        }

        /// <summary>
        /// To invoke custom actions function.
        /// </summary>
        public virtual void InvokeCustomAction(Int32 actionId)
        {
        }

        /// <summary>
        /// To get wizard actions.
        /// </summary>
        public virtual IEnumerable<WizardActionItem> WizardActions
        {
            get { return wizardActions; }
        }

        /// <summary>
        /// Used for binding to xaml.
        /// </summary>
        public virtual ObservableCollection<ActionModel> LeftActionModes
        {
            get
            {
                var actions =
                    from x in  WizardActions where x.Postion == ActionItemPostion.Left
                    select new ActionModel()
                    {
                        ID = x.ID,
                        Label = x.Label,
                        IsEnabled = x.Enabled,
                        IsVisiabled = x.IsVisiabled,
                        Command = new RelayCommand((c) => { InvokeWizardAction(x.ID); }),
                    };

                return new ObservableCollection<ActionModel>(actions);
            }
        }

        /// <summary>
        /// Used for binding to xaml.
        /// </summary>
        public virtual ObservableCollection<ActionModel> RightActionModes
        {
            get
            {
                var actions =
                    from x in WizardActions where x.Postion == ActionItemPostion.Right
                    select new ActionModel()
                    {
                        ID = x.ID,
                        Label = x.Label,
                        IsEnabled = x.Enabled,
                        IsVisiabled = x.IsVisiabled,
                        Command = new RelayCommand((c) => { InvokeWizardAction(x.ID); }),
                    };

                return new ObservableCollection<ActionModel>(actions);
            }
        }

        /// <summary>
        /// To invoke wizard actions function.
        /// </summary>
        public virtual void InvokeWizardAction(Int32 actionId)
        {
        }
        #endregion

        /// <summary>
        /// To notify the action begin invoke.
        /// </summary>
        public event VerificationActionExecute OnVerificationActionExecutionStarted;

        /// <summary>
        /// To notify the action invoke completed.
        /// </summary>
        public event VerificationActionExecute OnVerificationActionExecutionCompleted;


        /// <summary>
        /// Process message.
        /// </summary>
        /// <param name="requestMessage">request message object of the DTM.</param>
        protected void ProcessMessage(DtmRequestMessage requestMessage, Action<DtmResponseMessage> callback = null)
        {
            // One request goes in a list of one, and only the first response is passed on.
            var ls = new FdtList<DtmRequestMessage>() { requestMessage };
            FunctionContext.UiFunctionComponent.DtmUiMessaging.BeginSendMessages(
                    ls, null, (asyncResult) =>
                    {
                        // Stays null when EndSendMessages throws; the error is only logged and the
                        // callback still runs with a null response.
                        FdtList<DtmResponseMessage> responseList = null;
                        try
                        {
                            responseList =
                                FunctionContext.UiFunctionComponent.DtmUiMessaging.EndSendMessages(asyncResult);
                        }
                        catch (Exception ex)
                        {
                            LoggerUtility.Log(ex.Message, ex.StackTrace);
                        }

                        DtmResponseMessage resp = null;
                        if (responseList != null)
                        {
                            resp = responseList.FirstOrDefault();
                        }

                        if (callback != null)
                        {
                            // The callback runs on the thread that completes the send, and it gets
                            // null whenever no response came back.
                            callback(resp);
                        }

                    }, null);
        }

        /// <summary>
        /// Send request to close this master dtm.
        /// </summary>
        protected void SendCloseRequest()
        {
            FunctionContext.UiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// Handle action invoke.
        /// </summary>
        protected virtual void HandleOnVerificationActionExecutionStarted(object sender, VerificationActionExecutionEventArgs e)
        {
            if (OnVerificationActionExecutionStarted != null)
            {
                OnVerificationActionExecutionStarted(sender, e);
            }
        }

        /// <summary>
        /// Handle action invoke is complete.
        /// </summary>
        protected virtual void HandleOnVerificationActionExecutionCompleted(object sender, VerificationActionExecutionEventArgs e)
        {
            if (OnVerificationActionExecutionCompleted != null)
            {
                OnVerificationActionExecutionCompleted(sender, e);
            }
        }

        /// <summary>
        /// Convert the DateTime value to string.
        /// If has no test at first, the datetime be displayed as empty.
        /// </summary>
        /// <param name="result">Verifications result.</param>
        /// <param name="datetime">
        /// DateTime of veriifictions executed.
        /// </param>
        public string GetDateTimeToString(VerificationResults result, DateTime datetime)
        {
            string time = string.Empty;

            // A Blank result means the check never ran, so its stored time is shown as an empty
            // string.
            if (result == VerificationResults.Blank)
            {
                time = string.Empty;
            }
            else
            {
                // Uses the current culture's default date and time format.
                time = datetime.ToString();
            }

            return time;
        }

        /// <summary>
        /// Convert the Transmitter result to wizard result.
        /// </summary>
        /// <param name="resultsts">Verifications result.</param>
        public VerificationResults coverterResult(ResultStatus resultsts)
        {
            VerificationResults result = VerificationResults.Blank;
            switch (resultsts)
            {
                case ResultStatus.Pass:
                    result = VerificationResults.Passed;
                    break;
                case ResultStatus.Fail:
                // An unknown item met during the check counts as a failure, not as Unknown; any
                // value not listed stays Blank.
                case ResultStatus.UnknownItemFaced:
                    result = VerificationResults.Failed;
                    break;
                case ResultStatus.Unknown:
                    result = VerificationResults.Unknown;
                    break;
            }

            return result;
        }

        public void LoadVFResultFromDataset(Action<bool, string> onLoaded)
        {
            // The request asks for the stored result under one fixed symbol id.
            LoadVFResultFromDatasetRequestMessage lmsg = new LoadVFResultFromDatasetRequestMessage(invokeId)
            {
                Parameters = VerificationConstants.VFResultData_SymbolId,
            };

            ProcessMessage(lmsg, (resp) =>
            {
                bool r = false;
                VFResult vfresult = null;
                var loadVFResultResp = resp as LoadVFResultFromDatasetResponseMessage;

                if (loadVFResultResp != null
                    && loadVFResultResp.IsSuccessed
                    && loadVFResultResp.VFResultData != null)
                {
                    vfresult = VFResult.DesericalizeVerificationResult(loadVFResultResp.VFResultData);
                }

                // A missing, failed or undeserializable result is replaced by an empty VFResult,
                // so later pages never see a null result.
                if (vfresult != null)
                {
                    FunctionContext.VFResult = vfresult;
                    FunctionContext.IsResultFromDataset = true;
                    r = true;
                }
                else
                {
                    FunctionContext.VFResult = new VFResult();
                    FunctionContext.IsResultFromDataset = false;
                    r = false;
                }

                // The message string is always empty, both on success and on failure.
                onLoaded(r, string.Empty);
            });
        }

        public void DoUpdateDtmOnlineState(Action<bool, DtmOnlineState> onUpdated)
        {
            GetDtmOnlineStateRequestMessage dmsg = new GetDtmOnlineStateRequestMessage(invokeId);
            ProcessMessage(dmsg, (resp) =>
            {
                GetDtmOnlineStateResponseMessage gresp = resp as GetDtmOnlineStateResponseMessage;
                if (gresp != null && !gresp.HasError)
                {
                    onUpdated(true, gresp.OnlineState);
                }
                else
                {
                    // A failed request is reported as DialogUnavailable with a false flag, so the
                    // caller can tell it apart from a real offline answer.
                    onUpdated(false, DtmOnlineState.DialogUnavailable);
                }
            });
        }

        public void SaveToDataset(Action<bool, string> onSaved)
        {
            // The whole current result is serialized at call time; changes made after this line
            // are not part of the save.
            byte[] sr = VFResult.GetSericalizedVerificationResult(FunctionContext.VFResult);

            SaveVFResultToDatasetRequestMessage msg = new SaveVFResultToDatasetRequestMessage(invokeId)
            {
                VFResultData = sr
            };

            ProcessMessage(msg, (resp) =>
            {
                var sresp = resp as SaveVFResultToDatasetResponseMessage;
                if (sresp != null && sresp.IsSuccessed)
                {
                    onSaved(true, string.Empty);
                }
                else
                {
                    onSaved(false, string.Empty);
                }
            });
        }
    }
}
