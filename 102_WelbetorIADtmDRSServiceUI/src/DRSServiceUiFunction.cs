/*
 * Connects a DTM user interface function hosted by the FDT frame to an advance-function control
 * agent, and loads dependent assemblies from this assembly's folder when the runtime cannot find
 * them. The derived class supplies the agent in the constructor. The frame then calls
 * BeginInitialize, which stores the component and subscribes to DTM events, and CreateControl or
 * ControlLoaded, which fetch the function provider and mirror its actions to the frame. Requests
 * from the control leave through ProcessMessage as DTM messages, while message boxes and progress
 * go through the frame UI. BeginClose notifies the agent, unsubscribes and clears the component.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt;
using System.Windows;
using Fdt.Dtm.Ui;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Fdt.Datatypes;
using Welbetor.IA.DRS.Service.UI.AFP;
using Welbetor.IA.Dtm.DRS.Service.Datatypes.Messages;
using System.IO;
using System.Reflection;
using Welbetor.IA.Dtm.DRS.Service.Datatypes;

namespace Welbetor.IA.Dtm.DRS.Service.UI
{
    public class AssemblyResolve
    {
        /// <summary>
        /// Has no body; calling it guarantees that the static constructor below has run, so the
        /// handler is registered before it returns.
        /// </summary>
        public static void Resolve()
        {
        }

        /// <summary>
        /// A static constructor runs once per AppDomain, so the handler is attached at most once no
        /// matter how many function instances call Resolve.
        /// </summary>
        static AssemblyResolve()
        {
            if (AppDomain.CurrentDomain != null)
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(DependentResolveEventHandler);
            }
        }

        // アセンブリ[依存アセンブリ]が見つからないとき該当のアセンブリを解決する
        public static Assembly DependentResolveEventHandler(Object sender, ResolveEventArgs args)
        {
            try
            {
                // （呼び出し側足す）ファイルパス取得
                string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                // 解決するため読み込み対象（アセンブリ[依存アセンブリ]）の名前を取得する
                AssemblyName name = new AssemblyName(args.Name); //= でのentireファイル名が取得できるとき[args.Name = Welbetor.IA.DRS.Configurator.Control.CommonBase, Version=0.1.2.2, Culture=neutral, PublicKeyToken=null]

                //読み込みたいアセンブリをDLLで解決するとき必要なremote側の呼び出したいdllファイルのファイルパスの取得するのにファイル名の取得が足りなかったので作成
                string assemblyFullname = name.Name + ".dll";
                //取得したファイルパスと要素を組み合わせて必要なファイルパスの取得を調整
                string  absolutepath = System.IO.Path.Combine(path, assemblyFullname);

                // LoadFrom throws when the file is missing or cannot be loaded; the catch turns
                // that into a null return, which tells the runtime this handler could not resolve
                // the name.
                return Assembly.LoadFrom(absolutepath);
            }
            catch (Exception e)
            {
                e.GetType();
            }
            return null;
        }
    }

    /// <summary>
    /// Implements the frame-facing UI function and the agent-facing data access and function
    /// interfaces in one object, so a derived class can hand itself to its agent.
    /// </summary>
    public abstract class DRSServiceUiFunction : IUserInterfaceFunction, Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IUIDataAccessAgent, IUIFunction  
    {
        /// <summary>
        /// Created in the constructor and never replaced; CreateControl and BeginClose use it
        /// without a null check.
        /// </summary>
        protected UserControlAgent userControlAgent;
        /// <summary>
        /// Null until CreateControl or ControlLoaded runs, so InvokeCustomAction and
        /// InvokeStandardAction need one of them first.
        /// </summary>
        protected Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IFunctionProvider functionProvider;
        /// <summary>
        /// Set by BeginInitialize and cleared by BeginClose; the null state makes
        /// functionProvider_OnFunctionChanged ignore changes after close.
        /// </summary>
        protected IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Called from the base constructor before any derived constructor body runs, so an
        /// override must not depend on derived instance state.
        /// </summary>
        protected abstract Welbetor.IA.DRS.Service.UI.AFP.UserControlAgent CreateUserControlAgent();

        public DRSServiceUiFunction()
        {
            userControlAgent = CreateUserControlAgent();
            // Triggers the AssemblyResolve static constructor, which registers the
            // dependent-assembly handler for later loads.
            AssemblyResolve.Resolve();
        }

        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Removing the provider subscription is deferred into the operation, so it happens
            // only when that operation is started and runs.
            DtmOperation operation = new DtmOperation("BeginClose", (DtmOperationContext context) =>
            {
                if (functionProvider != null)
                {
                    functionProvider.OnFunctionChanged -= functionProvider_OnFunctionChanged;
                }
            }, callback, asyncState);
            // Lets the agent react to the close and waits for its pending progress; any exception
            // is swallowed so the close continues.
            try
            {
                userControlAgent.FunctionContext.RaiseFunctionClose();
                userControlAgent.FunctionContext.WaitProgressCompleted();
            }
            catch
            {
            }
            // If there is no component or no DtmOperation, the returned operation is not started;
            // the component is cleared afterwards either way.
            if (uiFunctionComponent != null)
            {
                if (uiFunctionComponent.DtmUiMessaging != null)
                {
                    uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= OnDtmSpecificEventOccured;
                }
                if (this.uiFunctionComponent.DtmOperation != null)
                {
                    uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
                }
                uiFunctionComponent = null;
            }
            return operation;
        }

        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Stored at once, before the operation runs, so the lambda and later members see it;
            // the DTM event subscription happens only when the operation executes.
            uiFunctionComponent = userInterfaceFunctionComponent;
            DtmOperation operation = new DtmOperation("BeginInitialize", (DtmOperationContext context) =>
            {
                uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(OnDtmSpecificEventOccured);
            }
            , callback, asyncState);
            uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
            return operation;
        }

        /// <summary>
        /// Re-fetches the provider and subscribes before invalidating the agent's providers, so any
        /// OnFunctionChanged raised by that call reaches the handler that mirrors actions to the
        /// frame.
        /// </summary>
        public void ControlLoaded()
        {
            if (userControlAgent != null)
            {
                functionProvider = userControlAgent.GetFunctionProvider();
                if (functionProvider != null)
                {
                    functionProvider.OnFunctionChanged += functionProvider_OnFunctionChanged;
                    userControlAgent.InvalidateFunctionProviders();
                }
            }
        }

        /// <summary>
        /// Returns a shell view whose DataContext is the view model; the agent's own control is
        /// built only when the view model's View property is first read.
        /// </summary>
        public object CreateControl()
        {
            functionProvider = userControlAgent.GetFunctionProvider();
            functionProvider.OnFunctionChanged += functionProvider_OnFunctionChanged;
            DRSServiceFunctionViewModel viewModel = new DRSServiceFunctionViewModel(userControlAgent);
            DRSServiceFunctionView view = new DRSServiceFunctionView() { DataContext = viewModel };

            return view;
        }

        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// EndClose and EndInitialize both pass to the static DtmOperation.End, which ends the
        /// operation returned by the matching Begin call.
        /// </summary>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        public void InvokeCustomAction(Int32 actionId)
        {
            functionProvider.InvokeCustomAction(actionId);
        }

        /// <summary>
        /// Converts between the two action enums by underlying number, so both must number their
        /// actions alike; functionProvider_OnFunctionChanged casts back the same way.
        /// </summary>
        public void InvokeStandardAction(StandardActionId action)
        {
            functionProvider.InvokeStandardAction((Welbetor.IA.AdvanceFunction.UI.DataTypes.YStandardActionId)action);
        }

        public UiOperationMode OperationMode
        {
            get
            {
                return UiOperationMode.Local;
            }
        }

        /// <summary>
        /// Has no body; the diagnostic information is not acted on.
        /// </summary>
        public void PossibleDeadlockDetected(Fdt.Dtm.CommonComponent.Contract.DtmDiagnosticInformation diagnosticInformation)
        {
        }

        public void ProcessMessage(List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage> requests, Action<List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>> callback)
        {
            // With no requests the callback gets null at once; if the callback is also null,
            // execution falls through and the second check skips sending.
            if (requests == null || requests.Count == 0)
            {
                if (callback != null)
                {
                    callback(null);
                    return;
                }
            }
            if (requests != null && requests.Count > 0)
            {
                // Example: two requests become two DRSServiceDtmRequestMessage entries, each
                // tagged with the InvokeId of the current function, sent together in one batch.
                FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>();
                requests.ForEach((r) => {
                    requestMessages.Add(new DRSServiceDtmRequestMessage(this.uiFunctionComponent.Function.InvokeId , r));
                });
                this.uiFunctionComponent.DtmUiMessaging.BeginSendMessages(requestMessages, null,
                (result) =>
                {
                    FdtList<DtmResponseMessage> responseMessages = null;
                    try
                    {
                        // Any exception from EndSendMessages gives the callback null and ends the
                        // handler.
                        responseMessages = uiFunctionComponent.DtmUiMessaging.EndSendMessages(result);
                    }
                    catch (Exception ex)
                    {
                        if (callback != null)
                        {
                            callback(null);
                        }

                        return;
                    }

                    // The caller's callback travels as the async state. It gets null if sending
                    // fails and is not invoked at all if no responses come back, so callers must
                    // not wait on it indefinitely.
                    if (responseMessages != null && responseMessages.Count > 0)
                    {
                        // Responses keep the order of responseMessages; each one is unwrapped
                        // through DRSServiceDtmResponseMessage.ResponseMessage.
                        List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage> responses = new List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>();
                        foreach (var resp in responseMessages)
                        {
                            responses.Add((resp as DRSServiceDtmResponseMessage).ResponseMessage);
                        }
                        // AsyncState holds the callback argument passed as the last parameter of
                        // BeginSendMessages.
                        var responseCallback = result.AsyncState as Action<List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>>;
                        if (responseCallback != null)
                        {
                            responseCallback.Invoke(responses);
                        }
                    }
                }, callback);
            }
        }

        public void SendCloseRequest()
        {
            uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// All five overloads forward to the frame's ShowMessageBox, so they need a component that
        /// has been initialized and not yet closed.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText);
        }

        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            // Adapts the frame's (sender, e) cancel event to the parameterless cancelCallback,
            // then wraps the frame's progress in DRSServiceSProgressUI for the caller.
            Fdt.Frame.Ui.IProgressUi progress = uiFunctionComponent.FrameUi.ShowProgress(message, (sender, e) =>
            {
                cancelCallback(); 
            });
            return new DRSServiceSProgressUI() { FdtProgress = progress };
        }

        /// <summary>
        /// Rebuilds both action lists from the provider and pushes them to the frame, sending an
        /// empty list as null. Example: three standard actions and no custom ones give
        /// SetStandardActions with three items and SetCustomActions(null).
        /// </summary>
        protected void functionProvider_OnFunctionChanged(Object sender, EventArgs e)
        {
            if (uiFunctionComponent != null)
            {
                FdtList<StandardActionItem> standardactions = new FdtList<StandardActionItem>();
                foreach (var item in functionProvider.StandardActions)
                {
                    standardactions.Add(new Fdt.Dtm.Functions.StandardActionItem(item.Enabled, (StandardActionId)item.ActionId));
                }
                uiFunctionComponent.Function.SetStandardActions(standardactions.Count == 0 ? null : standardactions);

                FdtList<ApplicationSpecificActionItem> customactions = new FdtList<ApplicationSpecificActionItem>();
                foreach (var item in functionProvider.CustomActions)
                {
                    customactions.Add(new ApplicationSpecificActionItem(item.Enabled, item.ID, item.Label, item.Descriptor));
                }
                uiFunctionComponent.Function.SetCustomActions(customactions.Count == 0 ? null : customactions);
            }
        }

        /// <summary>
        /// Subscribed in BeginInitialize and removed in BeginClose; the DTM-specific events are
        /// received but nothing is done with them.
        /// </summary>
        protected void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
        }
    }
}
