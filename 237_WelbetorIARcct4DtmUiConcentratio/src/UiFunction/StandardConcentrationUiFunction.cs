using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Fdt;
using ProgressCallback = Fdt.ProgressCallback;
using Fdt.Deployment;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct.Common.Utilities;
using Fdt.Dtm.Ui;
using TDtmEventMessages = Fdt.FdtList<Fdt.Dtm.DtmEventMessage>;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.Views;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.ViewModel;
using Fdt.Dtm.Functions;
using Welbetor.IA.Rcct.Common.DataTypes.Actions;
using Fdt.Dtm.Infrastructure.UserInterface.Messages;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiFunction
{
    /// <summary>
    /// User Interface Function component with specified label.
    /// </summary>
    [DtmUserInterfaceFunction(7000)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = false)]
    public class StandardConcentrationUiFunction : IUserInterfaceFunction
    {
        /// <summary>
        /// Created anew on every CreateControl call; the Loaded handler captures this field, so it
        /// reads whatever instance was created last.
        /// </summary>
        private StandardConcentrationView view;
        private StandardConcentrationViewModel viewModel;
        private IUserInterfaceFunctionComponent uiFunctionComponent;
        /// <summary>
        /// Starts false, so a control created before any UseOfOnlineFunctionAllowedMessage arrives
        /// starts out disconnected.
        /// </summary>
        private bool isOnlineFunctionAllowed = false;
        private FunctionContext context;

        /// <summary>
        /// Created lazily so that BeginInitialize and CreateControl share one instance;
        /// CreateControl fills in the dispatcher and visual later.
        /// </summary>
        public FunctionContext Context
        {
            get
            {
                if (context == null)
                {
                    context = new FunctionContext();
                }
                return context;
            }
        }

        /// <summary>
        /// Begins the close asynchronous.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The asynchronous callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>
        /// IAsyncResult.
        /// </returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            DtmOperation dtmOperation = new DtmOperation(
                "BeginClose",
                context =>
                {
                    return;
                },
                callback,
                asyncState);
            // Unsubscribed before the close operation starts, so no online-state event reaches the
            // view model while the function is closing.
            this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= this.OnDtmSpecificEventOccured;
            // Runs synchronously, so the operation has already completed when it is returned to
            // the caller of EndClose.
            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous);
            return dtmOperation;
        }

        /// <summary>
        /// Begins the initialize asynchronous.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The user interface function component.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The asynchronous callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>
        /// IAsyncResult.
        /// </returns>
        public IAsyncResult BeginInitialize(
            IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ProgressCallback progress,
            AsyncCallback callback,
            object asyncState)
        {
            // Stored before the operation starts, because the operation body and every later
            // handler read this field.
            uiFunctionComponent = userInterfaceFunctionComponent;

            DtmOperation dtmOperation = new DtmOperation(
                "BeginInitialize",
                context =>
                {
                    // The view model must exist before CreateControl and ControlLoaded run, since
                    // both read it without a null check.
                    viewModel = new StandardConcentrationViewModel(uiFunctionComponent) { FunctionContext = this.Context };
                    // Subscribed only after the view model exists, because the event handler
                    // writes to its concentration handler.
                    uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += this.OnDtmSpecificEventOccured;
                    return;
                },
                callback,
                asyncState);
            uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous);
            return dtmOperation;
        }

        /// <summary>
        /// This interface method is called by the Exchange DTM by means of passing function
        /// parameters and it provides the information about whether the control has been loaded
        /// completely.
        /// </summary>
        public void ControlLoaded()
        {
            FdtList<StandardActionItem> standardItems = new FdtList<StandardActionItem>();
            FdtList<ApplicationSpecificActionItem> customActionsList = new FdtList<ApplicationSpecificActionItem>();

            // The provider is null-checked here and again before the subscription below.
            if (viewModel.StandardFunctionProvider != null)
            {
                if (viewModel.StandardFunctionProvider.CustomActions != null)
                {
                    foreach (RcctApplicationSpecificActionItem item in viewModel.StandardFunctionProvider.CustomActions)
                    {
                        customActionsList.Add(new ApplicationSpecificActionItem(
                            item.Enabled,
                            item.ActionId,
                            item.Label,
                            item.Descriptor));
                    }
                    // Called only when the provider has a custom action list; an empty list is
                    // still sent and clears the frame's actions.
                    uiFunctionComponent.Function.SetCustomActions(customActionsList);
                }

                if (viewModel.StandardFunctionProvider.StandardActions != null)
                {
                    foreach (RcctStandardActionItem item in viewModel.StandardFunctionProvider.StandardActions)
                    {
                        standardItems.Add(new StandardActionItem(item.IsEnabled, (StandardActionId)item.ActionId));
                    }
                    uiFunctionComponent.Function.SetStandardActions(standardItems);
                }
            }

            // Later changes to the custom actions arrive through OnFunctionChanged, which passes
            // the list as the sender.
            if (viewModel.StandardFunctionProvider != null)
            {
                viewModel.StandardFunctionProvider.OnFunctionChanged += this.OnFunctionChanged;
            }
        }

	    /// <summary>
	    /// Creates the control.
	    /// </summary>
        /// <returns>
        /// System.Object.
        /// </returns>
        public object CreateControl()
        {
            FrameworkElement standardView = null;
           
            view = new StandardConcentrationView();
            try
            {
                // The calculation view is chosen by device revision name; if the factory throws,
                // standardView stays null.
                standardView = ConcentrationCalculationFactory.CreateStandardCalculationView(viewModel.GetDeviceRevision().Name);

                // If the view's DataContext does not implement IConcentrationHandler, the handler
                // is set to null and the next line throws.
                viewModel.SetConcentrationHandler(standardView.DataContext as IConcentrationHandler);
                // Starts from the last online permission received, not from an actual online
                // state; OnlineStateChanged messages update it afterwards.
                viewModel.ConcentrationHandler.ConnectedToDevice = isOnlineFunctionAllowed;
            }
            catch (Exception exception)
            {
                LoggerUtility.Log(exception.Message, exception.StackTrace);
                // The close request is sent and the view is returned without the calculation
                // view in its layout.
                uiFunctionComponent.Function.SendCloseRequest();
                return view;
            }

            view.LayoutRoot.Children.Add(standardView);
            view.DataContext = viewModel;

            // Set here and again on Loaded, so the context holds the view's dispatcher before the
            // view is first shown.
            Context.Dispatcher = view.Dispatcher;
            Context.DisplayVisual = view as Visual;
            // On Loaded the calculation view's data context receives this FunctionContext; this
            // needs standardView to be non-null and to implement IFunctionContext.
            view.Loaded += (s, e) => {
                Context.Dispatcher = view.Dispatcher;
                Context.DisplayVisual = view as Visual;
                (standardView.DataContext as IFunctionContext).FunctionContext = this.Context;
            };
            return view;
        }

        /// <summary>This label is typically used when DTM shall wrap its UI.</summary>
        /// <value>The DTM system GUI label.</value>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Ends the close asynchronous.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Ends the initialize asynchronous.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public void InvokeCustomAction(int actionId)
        {
            DtmOperation dtmOperation = new DtmOperation(
                "InvokeCustomAction",
                context =>
                {
                    viewModel.StandardFunctionProvider.InvokeCustomAction(actionId);
                    return;
                },null,null);
            // Runs asynchronously on the STT thread with no callback, so the caller cannot see
            // whether the action failed.
            uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.Ui);
        }

        /// <summary>
        /// Invokes the standard action.
        /// </summary>
        /// <param name="action">The action.</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            // Close is the only standard action handled; every other id is ignored.
            if (action == StandardActionId.Close)
            {
                uiFunctionComponent.Function.SendCloseRequest();
            }
        }

        /// <summary>
        /// The current operation mode of the User Interface Function component instance.
        /// </summary>
        /// <value>The operation mode.</value>
        public UiOperationMode OperationMode
        {
            // Always document mode, whatever state the function is in.
            get { return UiOperationMode.Document; }
        }

        /// <summary>
        /// This interface method is automatically called by the DTM if DTM may be in a deadlock
        /// stage. In that case further freedbus messaging attempts from DtmUiMessaging.Send()
        /// might thraw a TimeoutException. This interface method delivers a diagnostic snapshop of
        /// the DTM status run up to now.
        /// </summary>
        /// <param name="diagnosticInformation">The diagnostic information.</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        /// <summary>
        /// Called when [DTM specific event occured].
        /// </summary>
        /// <param name="eventMessages">The event messages.</param>
        private void OnDtmSpecificEventOccured(TDtmEventMessages eventMessages)
        {
            // A null or empty list does nothing.
            if (eventMessages != null && eventMessages.Count > 0)
            {
                eventMessages.ForEach(
                    eventMessage =>
                    {
                        if (eventMessage is OnlineStateChangedEventMessage)
                        {
                            OnlineStateChangedEventMessage onlineStateChangedEventMessage = eventMessage as OnlineStateChangedEventMessage;
                            if (onlineStateChangedEventMessage != null)
                            {
                                // Needs CreateControl to have set the concentration handler; an
                                // event arriving before that is ignored.
                                if (viewModel.ConcentrationHandler != null)
                                {
                                    viewModel.ConcentrationHandler.ConnectedToDevice = onlineStateChangedEventMessage.IsOnline ? true : false;
                                }
                            }
                        }

                        if (eventMessage is UseOfOnlineFunctionAllowedMessage)
                        {
                            UseOfOnlineFunctionAllowedMessage onlineFunctionmessage = eventMessage as UseOfOnlineFunctionAllowedMessage;
                            // Affects only controls created afterwards; a view that is already
                            // open keeps its current connection flag.
                            isOnlineFunctionAllowed = onlineFunctionmessage.IsAllowed;
                        }
                    });
            }
        }

        /// <summary>
        /// Called when [function changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnFunctionChanged(object sender, EventArgs e)
        {
            FdtList<ApplicationSpecificActionItem> customActionsList = new FdtList<ApplicationSpecificActionItem>();
            // Exact type check: a subclass of the list, or any other sender, is ignored.
            if (sender.GetType() == typeof(List<RcctApplicationSpecificActionItem>))
            {
                List<RcctApplicationSpecificActionItem> customActionList = sender as List<RcctApplicationSpecificActionItem>;
                // An empty list leaves the frame's current custom actions in place and does not
                // clear them.
                if (customActionList != null && customActionList.Count > 0)
                {
                    foreach (RcctApplicationSpecificActionItem item in customActionList)
                    {
                        customActionsList.Add(new ApplicationSpecificActionItem(
                                item.Enabled,
                                item.ActionId,
                                item.Label,
                                item.Descriptor));
                    }
                    uiFunctionComponent.Function.SetCustomActions(customActionsList);
                }
            }
        }
    }
}
