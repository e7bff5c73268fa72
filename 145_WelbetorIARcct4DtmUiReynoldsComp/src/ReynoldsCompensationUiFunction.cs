using System;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Ui;
using Fdt.Dtm.Functions;
using Fdt.Frame.Ui;
using Fdt.Deployment;

using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.View;
using Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation
{
    /// <summary>
    /// The user interface functions are responsible for configuring the function of the device and diagnosing a malfunction
    /// To support the configuration, function groups are used to provide different methods ("pages"), which can be opened at the same time. ‌
    /// FDT 2.0 supports different kinds of implementation of user interface functions:
    ///   o   As custom UIs e.g. based on Microsoft .NET
    ///   o   As object-based interface (DTM UI AddIn) supporting the Microsoft .NET model
    /// The device-specific setup dialogs and the commissioning interface both present special functions depending on the connected field device.
    /// This entity enables the definition of such special functions including a means of describing them in such a way that a host application can categorise them correctly and present them to the user.
    /// The DTM has full control of this function’s particularly with regard to ensuring the consistency of the configured parameters within the realms of the field device
    /// </summary>
    /// <remarks>
    /// UI Functions may create one ore more windows or controls or methods when being asked to do so. 
    /// The UI Function does not create controls autonomously (not even message boxes). 
    /// Creation of controls and windows and calls to standard methods are under the control of a frame application (Host App that is DTM enabled, dependent on the GUI technology being used)
    /// </remarks>
    [DtmUserInterfaceFunctionAttribute(7012)]
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.Wpf, IsModal = false)]
    public class ReynoldsCompensationUiFunction : IUserInterfaceFunction, IDisposable
    {
        #region Fields
        private ReynoldsCompensationView view = null;
        private ReynoldsCompensationViewModel viewModel = null;
        private IProgressUi progress = null;
        private ProgressInfo progInfo = new ProgressInfo();
        bool isActionExecutionInProgress = false;
        IUserInterfaceFunctionComponent uiFunctionComponent;
        System.Threading.AutoResetEvent notifyComplete;
        bool isClosing = false;
        #endregion
        #region Properties
        /// <summary>
        /// The DtmSystemGuiLabel is used in the frame menu for the UI function
        /// </summary>
        public string DtmSystemGuiLabel
        {
            get;
            set;
        }

        /// <summary>
        /// This function is always hosted as a window, whatever the frame offers.
        /// </summary>
        public UiOperationMode OperationMode
        {
            get
            {
                return UiOperationMode.Window;
            }
        }
        #endregion
        #region Public Interface
        /// <summary>
        /// (Asynchronously) Decommissions the user interface
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="callback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Closing runs as a DTM operation, and Dispose runs inside it rather than on the
            // caller's thread. If an action is marked as running, closing waits on a fresh event
            // first.
            Action<DtmOperationContext> closeDtmAction = new Action<DtmOperationContext>((context) =>
            {
                if (isActionExecutionInProgress)
                {
                    isClosing = true;
                    notifyComplete = new System.Threading.AutoResetEvent(false);
                    // The wait is capped at 50000 ms (50 s). After that, WaitOne returns false and
                    // Dispose runs anyway.
                    notifyComplete.WaitOne(50000);
                }
                Dispose();
            });
            DtmOperation dtmOperation = new DtmOperation("BeginClose", closeDtmAction, callback, asyncState);
            uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.AppDomain);

            return dtmOperation;
        }

        /// <summary>
        /// (Asynchronously) Initializes the user interface using position information
        /// </summary>
        /// <param name="userInterfaceFunctionComponent"></param>
        /// <param name="progress"></param>
        /// <param name="callback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Stored before the operation starts because Start on the next lines, the lambda and
            // Dispose all read this field.
            this.uiFunctionComponent = userInterfaceFunctionComponent;
            Action<DtmOperationContext> initializeDtmAction = new Action<DtmOperationContext>((context) =>
            {
                // CreateControl binds this view model as DataContext, so initialization must
                // finish before the view is created; otherwise the view gets a null DataContext.
                viewModel = new ReynoldsCompensationViewModel(uiFunctionComponent.Function.InvokeId, uiFunctionComponent);
                // Paired with the unsubscribe in Dispose; change both together.
                uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += OnDtmSpecificEventOccured;
            });
            DtmOperation dtmOperation = new DtmOperation("BeginInitialize", initializeDtmAction, callback, asyncState);
            uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.AppDomain);

            return dtmOperation;
        }

        /// <summary>
        ///  To notify the Ui Function that its user interface is displayed to the user.(Not used in WPF?)
        /// </summary>
        public void ControlLoaded()
        {
        }

        /// <summary>
        /// Create a Control and return (when Control Type is Windows Forms) or Create a Window and return (when WPF)
        /// </summary>
        /// <returns></returns>
        public object CreateControl()
        {
            // Each call builds a new view, and every view shares the one view model.
            view = new ReynoldsCompensationView();
            //WPF Interop
            view.DataContext = viewModel;
            return view;
        }

        /// <summary>
        /// Cleanup of DTM
        /// </summary>
        public void Dispose()
        {
            // Precondition: BeginInitialize has run, because viewModel and uiFunctionComponent are
            // used here without a null check.
            viewModel.Dispose();
            uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= OnDtmSpecificEventOccured;

            // Progress is reported as complete (100) before release. Clearing the field makes a
            // second Dispose skip this block.
            if (progress != null)
            {
                progress.UpdateProgress(new Fdt.ProgressInfo(100));
                progress.Dispose();
                progress = null;
            }
        }

        /// <summary>
        /// (Asynchronously) Ends a pending asynchronous operation for closing the User Interface
        /// </summary>
        /// <param name="asyncResult"></param>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// (Asynchronously) Ends a pending asynchronous operation for initializing the User Interface
        /// </summary>
        /// <param name="asyncResult"></param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Invokes a custom action. 
        /// </summary>
        public void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Invokes a standard action.Performed when user press Close button in toolbar, this is actually just code for execute the action you want to proceed when exit.
        /// </summary>
        /// <param name="action">Action that should be executed.</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            switch (action)
            {
                // Only asks the frame to close; nothing is torn down here, because teardown lives
                // in BeginClose and Dispose.
                case StandardActionId.Close:
                    CloseReynoldsCompensationFunction();
                    break;
                
                default:
                    break;
            }
        }

        private void CloseReynoldsCompensationFunction()
        {
            uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// Method which allows FDTFrame infastructure to notify DeviceType that there is a possible deadlock situation
        /// </summary>
        /// <param name="diagnosticInformation"></param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        #endregion
        #region Private Functions
        private void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            if (eventMessages != null && eventMessages.Count > 0)
            {
                eventMessages.ForEach(eventMessage =>
                {
                });
            }
        }
        #endregion
    }
}
