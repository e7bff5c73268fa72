/*
 * Hosts a non-modal WPF UI function that shows an advanced concentration calculation view inside a
 * DTM frame. BeginInitialize stores the frame component and then, in an asynchronous operation,
 * builds the view model and subscribes to DTM-specific events. CreateControl builds the outer
 * view, picks a revision-specific calculation view and links its handler to the view model.
 * ControlLoaded then publishes the provider's custom and standard actions to the frame. Online
 * state and the online-allowed flag arrive as events and reach the concentration handler, and
 * BeginClose removes that subscription. The constructor also hooks assembly resolution so that
 * dependent DLLs can be loaded from this assembly's folder.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiFunction
{
    #region using directives...

    using System;
    using System.Windows;

    using Fdt;
    using ProgressCallback = Fdt.ProgressCallback;
    using Fdt.Deployment;
    using Fdt.Dtm.CommonComponent.Contract.Configuration;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.Functions;
    using Fdt.Dtm.Ui;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Common.Utilities;
    using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
    using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.ViewModel;
    using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.Views;
    using System.Collections.Generic;
    using Welbetor.IA.Rcct.Common.DataTypes.Actions;
    using Welbetor.IA.Rcct.Common.Interfaces;
    using System.Reflection;
    using System.IO;
    #endregion using directives...

    /// <summary>
    /// AdvancedConcentrationUiFunction class
    /// </summary>
    [DtmUserInterfaceFunction(7001)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf,IsModal = false)]
    public class AdvancedConcentrationUiFunction : IUserInterfaceFunction
    {
        private AdvancedConcentrationView view;
        private AdvancedConcentrationViewModel viewModel;
        /// <summary>
        /// Set by BeginInitialize; most other members dereference it without a check, so
        /// BeginInitialize must run first.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent = null;
        /// <summary>
        /// Holds the last UseOfOnlineFunctionAllowedMessage value and stays false until such a
        /// message arrives.
        /// </summary>
        private bool isOnlineFunctionAllowed = false;
        /// <summary>
        /// Created on first access through Context, so the view model, the outer view and the inner
        /// calculation view all share one instance.
        /// </summary>
        private FunctionContext context;

        /// <summary>
        /// Gets the Function context.
        /// </summary>
        public FunctionContext Context
        {
            get
            {
                // Creating the context lazily lets BeginInitialize and CreateControl reach the
                // same object whichever of them runs first.
                if (context == null)
                {
                    context = new FunctionContext();
                }
                return context;
            }
        }
        
        /// <summary>
        /// AdvancedConcentrationUiFunction method.
        /// </summary>
        public AdvancedConcentrationUiFunction()
        {
            // The resolver is added to the process-wide AppDomain event, so each constructed
            // instance adds its own subscription, and nothing in this class removes it.
            AppDomain.CurrentDomain.AssemblyResolve += HandCheckConcentrationDLLLoad;
        }

        /// <summary>
        /// HandCheckConcentrationDLLLoad
        /// </summary>
        private Assembly HandCheckConcentrationDLLLoad(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;
            try
            {
                string fileName = args.Name.Substring(0, args.Name.IndexOf(','));
                if (args.Name.StartsWith(fileName, StringComparison.OrdinalIgnoreCase))
                {
                    string dllFile = String.Format("{0}.dll", fileName);
                    // The search covers only the folder that holds this executing assembly, so
                    // "Foo.Bar" becomes that folder plus "Foo.Bar.dll".
                    string pathOfExecutingAssembly = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    string nameOfAssem = Path.Combine(pathOfExecutingAssembly, dllFile);
                    if (File.Exists(nameOfAssem))
                    {
                        assembly = Assembly.LoadFrom(nameOfAssem);
                    }
                }
            }
            catch (Exception ee)
            {
            }
            // Null when the name had no comma, the file was missing or loading threw. The empty
            // catch discards the exception, so this handler never throws into the runtime's load.
            return assembly;
        }
        /// <summary>
        /// Close the function
        /// </summary>
        public IAsyncResult BeginClose
        (
            ProgressCallback progress,
            AsyncCallback callback,
            object asyncState
        )
        {
            // The operation body is empty. It exists so that the callback and asyncState complete
            // through the DTM operation, which EndClose then ends.
            DtmOperation operation = new DtmOperation("BeginClose", (context) =>
            {
            }, callback, asyncState);

            // Unsubscribing before the operation starts stops further online events from reaching
            // the view model once closing begins. This throws if BeginInitialize never set
            // uiFunctionComponent.
            this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= this.OnDtmSpecificEventOccured;
            this.uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
            return operation;
        }

        /// <summary>
        /// Initialise the function
        /// </summary>
        public IAsyncResult BeginInitialize
        (
            IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ProgressCallback progress,
            AsyncCallback callback,
            object asyncState
        )
        {
            // Stored synchronously, before the operation starts, because the lambda below and
            // every later call read this field.
            this.uiFunctionComponent = userInterfaceFunctionComponent;
            var operation = new DtmOperation("BeginInitialize", (context) =>
            {
                // Because the view model is built inside the asynchronous operation, viewModel
                // stays null until that operation has run. CreateControl and ControlLoaded use it
                // without a null check.
                this.viewModel = new AdvancedConcentrationViewModel(uiFunctionComponent)
                {
                    FunctionContext = Context
                };
                // Subscribing only after the view model exists matters because the event handler
                // reads viewModel.ConcentrationHandler.
                this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += this.OnDtmSpecificEventOccured;
            },
            callback, asyncState);

            this.uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
            return operation;

        }

        /// <summary>
        /// ControlLoaded method
        /// </summary>
        public void ControlLoaded()
        {
            FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
            FdtList<ApplicationSpecificActionItem> customActions = new FdtList<ApplicationSpecificActionItem>();

            // With no provider, the frame receives no actions and OnFunctionChanged is never
            // attached.
            if (null != viewModel.AdvancedFunctionProvider)
            {
                if (viewModel.AdvancedFunctionProvider.CustomActions != null)
                {
                    foreach (RcctApplicationSpecificActionItem item in viewModel.AdvancedFunctionProvider.CustomActions)
                    {
                        // Copies each item field by field into the FDT action type that the frame
                        // accepts.
                        customActions.Add(new ApplicationSpecificActionItem(item.Enabled, item.ActionId, item.Label, item.Descriptor));
                    }

                    this.uiFunctionComponent.Function.SetCustomActions(customActions);
                }

                if (viewModel.AdvancedFunctionProvider.StandardActions != null)
                {
                    foreach (RcctStandardActionItem item in viewModel.AdvancedFunctionProvider.StandardActions)
                    {
                        // The numeric ActionId is cast directly, so its value is taken as the
                        // StandardActionId with the same number.
                        standardActions.Add(new StandardActionItem(item.IsEnabled, (StandardActionId)item.ActionId));
                    }
                    this.uiFunctionComponent.Function.SetStandardActions(standardActions);
                }

                // Subscribes again on every call. OnFunctionChanged later republishes custom
                // actions only, never standard ones.
                viewModel.AdvancedFunctionProvider.OnFunctionChanged += OnFunctionChanged;
            }
            
        }
        
        /// <summary>
        /// CreateControl method
        /// </summary>
        public object CreateControl()
        {
            FrameworkElement advancedView = null;
            // The outer view is created before the risky part so that it can still be returned
            // when building the inner view fails.
            this.view = new AdvancedConcentrationView();
            
            try
            {
                // The factory picks the calculation view from the device revision name, and that
                // view's DataContext is taken as the IConcentrationHandler.
                advancedView = ConcentrationCalculationFactory.CreateAdvanceCalculationView(viewModel.GetDeviceRevision().Name);
                this.viewModel.SetConcentrationHandler(advancedView.DataContext as IConcentrationHandler);
                // The handler starts from the last online-allowed value received, or false if none
                // has arrived.
                this.viewModel.ConcentrationHandler.ConnectedToDevice = this.isOnlineFunctionAllowed;
            }
            catch (Exception ex)
            {
                // On any failure the error is logged, the frame is asked to close, and the empty
                // outer view is returned so the frame still gets a control.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.uiFunctionComponent.Function.SendCloseRequest();
                return this.view;
            }

            this.view.LayoutRoot.Children.Add(advancedView);
            this.view.DataContext = this.viewModel;
            this.Context.Dispatcher = view.Dispatcher;
            this.Context.DisplayVisual = view;
            // Context is refreshed on Loaded, and only then is it handed to the inner view model,
            // which therefore gets the dispatcher and visual of the loaded view.
            view.Loaded += (s, e) =>
            {
                this.Context.Dispatcher = view.Dispatcher;
                this.Context.DisplayVisual = view;
                (advancedView.DataContext as IFunctionContext).FunctionContext = this.Context;
            };
            return this.view;
        }

        /// <summary>
        /// DtmSystemGuiLabel
        /// </summary>
        public string DtmSystemGuiLabel
        {
            get;
            set;
        }
        
        /// <summary>
        /// EndClose
        /// </summary>
        public void EndClose(IAsyncResult asyncResult)
        {
            // Ends the operation that BeginClose returned, through DtmOperation's static End.
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// EndInitialize
        /// </summary>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            // Ends the operation that BeginInitialize returned, after which the view model and
            // event subscription exist.
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// InvokeCustomAction
        /// </summary>
        public void InvokeCustomAction(Int32 actionId)
        {
            var operation = new DtmOperation("InvokeCustomAction", (context) =>
            {
                this.viewModel.AdvancedFunctionProvider.InvokeCustomAction(actionId);
            }, null, null);

            // Runs the provider's action on a background thread with no callback or state, so the
            // caller doesn't wait and no completion is reported.
            this.uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.Background);
        }

        /// <summary>
        /// InvokeStandardAction
        /// </summary>
        public void InvokeStandardAction(StandardActionId action)
        {
            // Only Close is handled, by asking the frame to close; every other standard action is
            // ignored.
            if (action == StandardActionId.Close)
            {
                this.uiFunctionComponent.Function.SendCloseRequest();
                return;
            }
        }

        /// <summary>
        /// OperationMode
        /// </summary>
        public UiOperationMode OperationMode
        {
            get { return UiOperationMode.Block; }
        }

        /// <summary>
        /// PossibleDeadlockDetected
        /// </summary>
        public void PossibleDeadlockDetected(Fdt.Dtm.CommonComponent.Contract.DtmDiagnosticInformation diagnosticInformation)
        {

        }


        /// <summary>
        /// OnDtmSpecificEventOccured
        /// </summary>
        private void OnDtmSpecificEventOccured(FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {
            // A null or empty batch is ignored. Each message in a batch is tested against both
            // message types independently.
            if (eventMessages != null && eventMessages.Count > 0)
            {
                eventMessages.ForEach(delegate(Fdt.Dtm.DtmEventMessage eventMessage)
                {
                    if (eventMessage is OnlineStateChangedEventMessage)
                    {
                        var message = eventMessage as OnlineStateChangedEventMessage;
                        if (message != null)
                        {
                            // An online change is applied to the handler immediately, while the
                            // allowed flag is only stored for the next CreateControl. A change that
                            // arrives before CreateControl has set the handler is ignored.
                            if (this.viewModel.ConcentrationHandler != null)
                            {
                                this.viewModel.ConcentrationHandler.ConnectedToDevice = message.IsOnline;
                            }
                        }
                    }

                    if (eventMessage is Fdt.Dtm.Infrastructure.UserInterface.Messages.UseOfOnlineFunctionAllowedMessage)
                    {
                        // The preceding is check guarantees that this cast succeeds, so message is
                        // not null here.
                        var message = eventMessage as Fdt.Dtm.Infrastructure.UserInterface.Messages.UseOfOnlineFunctionAllowedMessage;
                        this.isOnlineFunctionAllowed = message.IsAllowed;
                    }
                });
            }
        }

        /// <summary>
        /// OnFunctionChanged
        /// </summary>
        private void OnFunctionChanged(object sender, EventArgs e)
        {
            FdtList<ApplicationSpecificActionItem> customActions = new FdtList<ApplicationSpecificActionItem>();
            // Only an exact List<RcctApplicationSpecificActionItem> sender passes, because a
            // subclass fails the GetType comparison and a null sender throws
            // NullReferenceException.
            if (sender.GetType() == typeof(List<RcctApplicationSpecificActionItem>))
            {
                List<RcctApplicationSpecificActionItem> applicationSpecificActions = sender as List<RcctApplicationSpecificActionItem>;
                // An empty list publishes nothing, so SetCustomActions is called only when at
                // least one item exists.
                if (applicationSpecificActions != null && applicationSpecificActions.Count > 0)
                {
                    foreach (RcctApplicationSpecificActionItem item in applicationSpecificActions)
                    {
                        customActions.Add(new ApplicationSpecificActionItem(item.Enabled, item.ActionId, item.Label, item.Descriptor));
                    }
                    this.uiFunctionComponent.Function.SetCustomActions(customActions);
                }
            }
        }
    }
}
