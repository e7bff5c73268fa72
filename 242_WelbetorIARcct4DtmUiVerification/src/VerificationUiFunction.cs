/*
 * DTM user-interface function (ID 7013, non-modal WPF control) that shows the verification wizard
 * and a frame progress window. BeginInitialize must run first: it stores the component and
 * subscribes to DTM-specific events. CreateControl then builds the view, wizard and shared
 * context, and BeginClose later unsubscribes and closes any progress window. Progress messages
 * from the DTM open, update and close one progress window at a time.
 */
using System;
using System.Threading;
using System.Windows;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;
using Fdt.Frame.Ui;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View;
using Fdt;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3
{
    [DtmUserInterfaceFunction(7013)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    public class VerificationUiFunction : IUserInterfaceFunction, IDisposable
    {
        private bool isActionExecutionInProgress;

        private IUserInterfaceFunctionComponent uiFunctionComponent;

        private AutoResetEvent notifyComplete;

        private bool isClosing;

        /// <summary>
        /// Touching AssemblyResolve runs its static constructor, so dependencies beside this
        /// assembly can be found when later code needs them.
        /// </summary>
        public VerificationUiFunction()
        {
            AssemblyResolve.Resolve();
        }

        /// <remarks>clean-up operation (Disconnect)</remarks>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // If an action is running, sets isClosing and waits up to 50 * 1000 = 50,000 ms for
            // notifyComplete to be signaled, then disposes either way.
            var dtmOperation = new DtmOperation("BeginClose", (context) =>
                {
                    if (isActionExecutionInProgress)
                    {
                        this.isClosing = true;
                        this.notifyComplete = new AutoResetEvent(false);
                        this.notifyComplete.WaitOne(50 * 1000);
                    }

                    Dispose();
                }, callback, asyncState);

            uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Volatile);

            return dtmOperation;
        }

        /// <summary>
        /// Requires uiFunctionComponent, which is set in BeginInitialize. An open progress window
        /// is moved to 100% before it is disposed, and the field is cleared so a second Dispose
        /// skips it.
        /// </summary>
        public void Dispose()
        {
            uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= OnDtmSpecificEventOccured;
            if (this.progress != null)
            {
                this.progress.UpdateProgress(new ProgressInfo(100));
                this.progress.Dispose();
                this.progress = null;
            }
        }

        /// <remarks>initialize operation (Connect)</remarks>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            uiFunctionComponent = userInterfaceFunctionComponent;

            var dtmOperation = new DtmOperation("BeginInitialize", (context) =>
                {
                    // Dispose removes this same handler, so the two must stay paired.
                    uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += OnDtmSpecificEventOccured;

                }, callback, asyncState);

            uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Volatile);
            return dtmOperation;
        }

        private IProgressUi progress = null;

        /// <summary>
        /// Reused for every update instead of a new ProgressInfo per message.
        /// </summary>
        private ProgressInfo progInfo = new ProgressInfo();

        /// <summary>
        /// Handles a batch of messages in order. A TuCHEnableEventMessage with ErrorInformation
        /// takes the first branch and is not treated as progress. For progress messages, the first
        /// one with a non-null Message opens the window, and its percentage is not shown; later
        /// ones update the window until a percentage of exactly 100 closes it. Example: "Reading"
        /// at 0, then 40, then 100 opens the window, shows 40, shows 100 and closes it; the next
        /// progress message opens a fresh window.
        /// </summary>
        private void OnDtmSpecificEventOccured(FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {           
            if ((eventMessages != null) && eventMessages.Count > 0)
            {

                eventMessages.ForEach(eventMessage =>
                {
                    if ((eventMessage is TuCHEnableEventMessage) && ((TuCHEnableEventMessage)eventMessage).ErrorInformation != null)
                    {

                    }
                    else if (eventMessage is ProgressUpdateEventMessage)
                    {

                        if (progress == null)
                        {
                            if (((ProgressUpdateEventMessage)eventMessage).Message != null)
                            {
                                this.progress = uiFunctionComponent.FrameUi.ShowProgress(((ProgressUpdateEventMessage)eventMessage).Message, null);
                            }
                        }
                        else
                        {
                            progInfo.PercentComplete = (((ProgressUpdateEventMessage)eventMessage).Percentage);
                            progInfo.Message = (((ProgressUpdateEventMessage)eventMessage).Message);
                            progress.UpdateProgress(progInfo);
                            if (progInfo.PercentComplete == 100)
                            {
                                progress.Dispose();
                                progress = null;
                            }
                        }
                    }
                });
            }
        }

        /// <remarks>initialization operation (OnDtmLoad)</remarks>
        public void ControlLoaded()
        {
        }

        private VerificationFunctionWizard viewModelNew = null;
        private VerificationFunctionView viewNew = null;

        private VerificationFunctionContext functionContext = null;

        /// <summary>
        /// The context comes from GetFunctionContext, so a repeated call builds a new view and
        /// wizard but refills the same context.
        /// </summary>
        public object CreateControl()
        {

            viewNew = new VerificationFunctionView();
            viewModelNew = new VerificationFunctionWizard(new VerificationWizard());
            VerificationFunctionContext context = GetFunctionContext();
            // Captures the cultures of the thread creating the control, which is also the thread
            // of viewNew.Dispatcher.
            context.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            context.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            context.FrameUi = uiFunctionComponent.FrameUi;
            context.UiFunctionComponent = uiFunctionComponent;
            context.Dispatcher = viewNew.Dispatcher;
            context.DisplayVisual = viewNew;

            bool isInitialized = false;
            // Loaded can fire again when the view is re-added to a visual tree; the flag makes
            // sure the wizard is initialized and started only once per view.
            viewNew.Loaded += (s, e) =>
                {
                    if (!isInitialized)
                    {
                        viewModelNew.Initialize(GetFunctionContext());
                        isInitialized = true;
                    }
                };

            viewNew.DataContext = viewModelNew;
            return viewNew;
        }

        /// <summary>
        /// Lazily creates one context per instance, shared by CreateControl and the Loaded handler.
        /// </summary>
        private VerificationFunctionContext GetFunctionContext()
        {
            if (functionContext == null)
            {
                functionContext = new VerificationFunctionContext();
            }

            return functionContext;
        }
        #region Properties  

        public string DtmSystemGuiLabel { get; set; }
        #endregion

        /// <remarks>clean-up operation (Disconnect)</remarks>
        public void EndClose(IAsyncResult asyncResult)
        {
            // Completes the operation started by BeginClose; pass the IAsyncResult it returned.
            DtmOperation.End(asyncResult);
        }

        /// <remarks>initialize operation (Connect)</remarks>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            // Completes the operation started by BeginInitialize; pass the IAsyncResult it
            // returned.
            DtmOperation.End(asyncResult);
        }

        #region IUserInterfaceFunction implementations for contracts  and (Obsolete)
        /// <remarks>Obsolete</remarks>
        public void InvokeCustomAction(int actionId)
        {
        }
        /// <remarks>Obsolete</remarks>
        public void InvokeStandardAction(StandardActionId action)
        {
        }
        /// <remarks>Obsolete</remarks>
        public UiOperationMode OperationMode
        {
            // Always reports Online, whatever IsOnlineState on the context holds.
            get
            {
                return UiOperationMode.Online;
            }
        }
        /// <remarks>Obsolete</remarks>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }
        #endregion
    }
}
