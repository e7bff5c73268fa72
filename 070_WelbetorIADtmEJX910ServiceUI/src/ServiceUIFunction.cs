/*
 * Shared base for the service UI functions: it connects a host user-interface function component
 * to a UserControlAgent that each subclass supplies. The host initializes it with a component,
 * asks it for a control (a ServiceFunctionView whose view model builds the agent's own control on
 * demand), forwards standard and custom action invocations to the agent's function provider, and
 * finally closes it. Whenever the provider reports a change, its action lists are copied to the
 * host function. Batches of advanced-function requests are wrapped, sent through the component's
 * messaging and unwrapped on reply. The component is stored in BeginInitialize and cleared in
 * BeginClose, and most members read it in between.
 */
namespace Welbetor.IA.Dtm.EJX910.Service.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Fdt;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.Configuration;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.Functions;
    using Fdt.Dtm.Ui;
    using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
    using Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages;
    using Welbetor.IA.EJX910.Service.UI;
    using ApplicationSpecificActionItem = Fdt.Dtm.Functions.ApplicationSpecificActionItem;
    using ApplicationSpecificActionItemList = Fdt.FdtList<Fdt.Dtm.Functions.ApplicationSpecificActionItem>;
    using StandardActionItemList = Fdt.FdtList<Fdt.Dtm.Functions.StandardActionItem>;
    using YApplicationSpecificActionItem = Welbetor.IA.AdvanceFunction.UI.DataTypes.YApplicationSpecificActionItem;
    using YStandardActionItem = Welbetor.IA.AdvanceFunction.UI.DataTypes.YStandardActionItem;
    using YStandardActionId = Welbetor.IA.AdvanceFunction.UI.DataTypes.YStandardActionId;

    public abstract class ServiceUIFunction : IUserInterfaceFunction, IUIDataAccessAgent, IUIFunction
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor by the subclass and used for the whole lifetime of this
        /// object.
        /// </summary>
        private UserControlAgent userControlAgent;
        /// <summary>
        /// Taken from the agent in CreateControl and again in ControlLoaded; its action lists feed
        /// OnFunctionChanged and it receives the invoked actions.
        /// </summary>
        private IFunctionProvider functionProvider;
        /// <summary>
        /// Host component set by BeginInitialize and set to null by BeginClose; messaging, message
        /// boxes and action lists all go through it.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;
        #endregion

        #region Constructors
        public ServiceUIFunction()
        {
            // A virtual call from the constructor: the subclass override runs before its own
            // constructor body, so it must build the agent without relying on subclass fields.
            this.userControlAgent = CreateUserControlAgent();
            // Touching AssemblyResolve runs its static constructor, which installs the
            // dependent-assembly lookup.
            AssemblyResolve.Resolve();
        }
        #endregion

        #region Properties

        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Fixed at online; nothing changes it.
        /// </summary>
        public UiOperationMode OperationMode
        {
            get
            {
                return UiOperationMode.Online;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Closes in two stages: the agent's function context is told to close and awaited, then
        /// the host component is detached and released.
        /// </summary>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Runs inside the host operation and only drops the provider's change subscription.
            Action<DtmOperationContext> closeOperation = (context) =>
            {
                if (this.functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged -= this.OnFunctionChanged;
                }
            };

            DtmOperation operation = new DtmOperation(
                        "BeginClose", closeOperation, callback, asyncState);

            // Any exception from the close notification or the wait is dropped so the release
            // below still takes place.
            try
            {
                this.userControlAgent.FunctionContext.RaiseFunctionClose();
                this.userControlAgent.FunctionContext.WaitProgressCompleted();
            }
            catch
            {
            }

            // 顕示部解放
            if (this.uiFunctionComponent != null)
            {
                if (this.uiFunctionComponent.DtmUiMessaging != null)
                {
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= this.OnDtmSpecificEventOccured;
                }

                // The operation, and with it the provider unsubscription, is started only when the
                // component exposes an operation service; the IAsyncResult is returned either way.
                if (this.uiFunctionComponent.DtmOperation != null)
                {
                    this.uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.NonThreaded);
                }

                // From here OnFunctionChanged does nothing, since it checks this field first.
                this.uiFunctionComponent = null;
            }

            return operation;
        }

        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The component must be stored before starting, because the operation's lambda reads
            // it from this field to subscribe to DTM-specific events.
            this.uiFunctionComponent = userInterfaceFunctionComponent;

            Action<DtmOperationContext> initializeOperation = (context) =>
            {
                this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += this.OnDtmSpecificEventOccured;
            };

            DtmOperation operation = new DtmOperation(
                        "BeginInitialize", initializeOperation, callback, asyncState);
            this.uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.NonThreaded);
            return operation;
        }

        /// <summary>
        /// Re-fetches the provider once the control is loaded, subscribes to its changes and asks
        /// the agent to invalidate its providers; without an agent or a provider nothing happens.
        /// </summary>
        public void ControlLoaded()
        {
            if (this.userControlAgent != null)
            {
                this.functionProvider = this.userControlAgent.GetFunctionProvider();
                if (this.functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged += new FunctionChangedEventHandler(this.OnFunctionChanged);
                    this.userControlAgent.InvalidateFunctionProviders();
                }
            }
        }

        /// <summary>
        /// Subscribes to the provider's changes before building the view; the agent's own control
        /// is created later, when the view model's View is first read.
        /// </summary>
        public object CreateControl()
        {
            this.functionProvider = this.userControlAgent.GetFunctionProvider();
            this.functionProvider.OnFunctionChanged += new FunctionChangedEventHandler(this.OnFunctionChanged);

            ////instantiate user control with your logic
            ////the control can be bound to a view model, which in turn can use the functionProvider and userControlAgent

            ServiceFunctionViewModel vm = new ServiceFunctionViewModel(this.userControlAgent);
            ServiceFunctionView view = new ServiceFunctionView();
            view.DataContext = vm;

            return view;
        }

        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        public void InvokeCustomAction(int actionId)
        {
            this.functionProvider.InvokeCustomAction(actionId);
        }

        /// <summary>
        /// Host and toolkit action ids are converted by plain casts, here and in OnFunctionChanged.
        /// </summary>
        public void InvokeStandardAction(StandardActionId action)
        {
            this.functionProvider.InvokeStandardAction((YStandardActionId)action);
        }

        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        /// <summary>
        /// Replies go to callback as a list of response payloads; null or empty requests get
        /// callback(null) at once.
        /// </summary>
        public virtual void ProcessMessage(List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage> requests, Action<List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>> callback)
        {
            if (requests == null || requests.Count == 0)
            {
                if (callback != null)
                {
                    callback(null);
                }

                return;
            }

            if (requests != null && requests.Count > 0)
            {
                FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>();
                // Each request is wrapped together with the invoke id of the host function it
                // belongs to.
                requests.ForEach(r =>
                    requestMessages.Add(new AdvancedFunctionDtmRequestMessage(this.uiFunctionComponent.Function.InvokeId, r)));
                // The caller's callback travels as the async state and is read back from
                // result.AsyncState when the send completes.
                this.uiFunctionComponent.DtmUiMessaging.BeginSendMessages(requestMessages, null, (result) =>
                    {
                        FdtList<DtmResponseMessage> dtmResponse = null;
                        // A failed EndSendMessages answers the callback with null; with an empty
                        // reply the callback is never called.
                        try
                        {
                            dtmResponse = this.uiFunctionComponent.DtmUiMessaging.EndSendMessages(result);
                        }
                        catch (Exception)
                        {
                            if (callback != null)
                            {
                                callback(null);
                            }

                            return;
                        }

                        if (dtmResponse != null && dtmResponse.Count > 0)
                        {
                            List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage> memesages = new List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>();
                            foreach (var msg in dtmResponse)
                            {
                                var m = msg as AdvancedFunctionDtmResponseMessage;
                                if (m != null)
                                {
                                    memesages.Add(m.Message);
                                }
                                else
                                {
                                    // Responses of another type add null, so the list keeps one
                                    // entry per response in order: replies A, other, B give
                                    // [A.Message, null, B.Message].
                                    memesages.Add(null);
                                }
                            }

                            (result.AsyncState as Action<List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>>)(memesages);
                        }
                    }, callback);
            }
        }

        /// <summary>
        /// Asks the host to close this function.
        /// </summary>
        public virtual void SendCloseRequest()
        {
            this.uiFunctionComponent.Function.SendCloseRequest();
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
        }

        /// <summary>
        /// Passes MessageBoxResult.None as the default result; the variable is then overwritten
        /// with the user's answer.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            MessageBoxResult defautResult = MessageBoxResult.None;
            defautResult = this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon, defautResult);
            return defautResult;
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText);
        }

        /// <summary>
        /// No progress display is offered; callers receive null.
        /// </summary>
        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            return null;
        }

        protected abstract UserControlAgent CreateUserControlAgent();

        /// <summary>
        /// Subscribed in BeginInitialize and removed in BeginClose; the events themselves are
        /// ignored.
        /// </summary>
        protected void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
        }

        /// <summary>
        /// Copies the provider's standard and custom actions to the host function each time the
        /// provider reports a change; once BeginClose has cleared the component it does nothing.
        /// </summary>
        private void OnFunctionChanged(object sender, EventArgs e)
        {
            if (this.uiFunctionComponent != null)
            {
                StandardActionItemList standardActions = new StandardActionItemList();
                foreach (YStandardActionItem item in this.functionProvider.StandardActions)
                {
                    standardActions.Add(new StandardActionItem(item.Enabled, (StandardActionId)item.ActionId));
                }

                // An empty list is sent as null rather than as an empty list, for standard and
                // custom actions alike.
                this.uiFunctionComponent.Function.SetStandardActions(standardActions.Count == 0 ? null : standardActions);

                ApplicationSpecificActionItemList customActions = new ApplicationSpecificActionItemList();

                foreach (YApplicationSpecificActionItem item in this.functionProvider.CustomActions)
                {
                    // Custom actions keep their enabled state, id, label and descriptor unchanged.
                    customActions.Add(new ApplicationSpecificActionItem(item.Enabled, item.ID, item.Label, item.Descriptor));
                }

                this.uiFunctionComponent.Function.SetCustomActions(customActions.Count == 0 ? null : customActions);
            }
        }
        #endregion
    }
}
