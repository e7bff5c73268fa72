/*
 * Coordinates the verification wizard. It holds the current VerificationState and lazily creates
 * the activation and report sub-view-models, wiring their events to itself. ActivateViewModel
 * changes CurrentState through OnMoveToNextState, and both children's started and completed
 * notifications are raised again with this object as sender. Reading ReportVM applies the enhanced
 * report setting that matches CurrentState, so the state should be set before ReportVM is read.
 * Dispose detaches the child events first and then disposes the children.
 */
using System;
using System.Diagnostics;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Util;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification.Properties;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Frame.Ui;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Common.DataTypes.Actions;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel
{
    public class VerificationViewModel : ViewModelBase, IDisposable
    {
        #region Private Member : VerificationState state
        private VerificationState state;
        #endregion
        #region Public Member: Gui components
        /// <summary>
        /// Gets General Report View Model
        /// </summary>
        public ReportViewModel ReportVM
        {
            get
            {
                // On first read the report view model is created, subscribed, given its enhanced
                // setting and asked for its content.
                if (reportViewModel == null)
                {
                    reportViewModel = new ReportViewModel(functionComponent);

                    reportViewModel.OnVerificationActionExecutionCompleted += OnHandleVerificationActionExecutionCompleted;
                    reportViewModel.OnVerificationActionExecutionStarted += OnHandleVerificationActionExecutionStarted;
                    setEnhancedReportSetting();
                    this.reportViewModel.GetReportContent();
                }

                // Applied again on every read because CurrentState may have changed since the
                // instance was created.
                setEnhancedReportSetting();
                return reportViewModel;
            }
            set
            {
                reportViewModel = value;
                OnPropertyChanged("ReportVM");
            }
        }

        /// <summary>
        /// Setting for Enhanced template
        /// </summary>
        private void setEnhancedReportSetting()
        {
            // Only the two report states change the setting: ReportViewerStandard sets 0 and
            // ReportViewer sets 1. Any other state keeps the earlier value; for example, reading
            // ReportVM in Activate after ReportViewer keeps 1.
            if (CurrentState == VerificationState.ReportViewerStandard)
            {
                reportViewModel.IsEnhancedReportEnabled = 0;
            }
            else if (CurrentState == VerificationState.ReportViewer)
            {
                reportViewModel.IsEnhancedReportEnabled = 1;
            }
        }
        /// <summary>
        /// Gets Activate View Model
        /// </summary>
        public ActivateViewModel ActivateVM
        {
            get
            {
                // The activation child's state requests go to OnMoveToNextState, which sets
                // CurrentState; the report view model created in ReportVM is not subscribed to
                // that event.
                if (activateViewModel == null)
                {
                    activateViewModel = new ActivateViewModel(functionComponent);

                    activateViewModel.OnMoveToNextState += OnMoveToNextState;
                    activateViewModel.OnVerificationActionExecutionCompleted += OnHandleVerificationActionExecutionCompleted;
                    activateViewModel.OnVerificationActionExecutionStarted += OnHandleVerificationActionExecutionStarted;
                }

                return activateViewModel;
            }
            set
            {
                // Stores the instance as given; event subscriptions are made only in the getter,
                // when the field is null.
                activateViewModel = value;
                OnPropertyChanged("ActivateVM");
            }
        }
        #endregion

        #region Public Member
        /// <summary>
        /// Gets current state
        /// </summary>
        public VerificationState CurrentState
        {
            get
            {
                return state;
            }
            set
            {
                // Raises the change notification on every assignment, including assigning the
                // current value.
                state = value;
                OnPropertyChanged("CurrentState");
            }
        }
        #endregion

        #region Private Member
        private Guid invokeId;
        /// <summary>
        /// Passed to every child view model the getters create.
        /// </summary>
        private IUserInterfaceFunctionComponent functionComponent;
        private ActivateViewModel activateViewModel;
        private ReportViewModel reportViewModel;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when verification actions started within VerificationUI
        /// </summary>
        public event VerificationActionExecute OnVerificationActionExecutionStarted;
        /// <summary>
        /// Occurs when verification actions completed within VerificationUI
        /// </summary>
        public event VerificationActionExecute OnVerificationActionExecutionCompleted;

        #endregion
        public VerificationViewModel(Guid invokeId, IUserInterfaceFunctionComponent functionComponent)
        {
            this.invokeId = invokeId;
            this.functionComponent = functionComponent;
        }

        /// <summary>
        /// Handler for the activation child's OnMoveToNextState; it copies the requested state into
        /// CurrentState.
        /// </summary>
        private void OnMoveToNextState(VerificationState state)
        {
            CurrentState = state;
        }

        /// <summary>
        /// Handles Dispose
        /// </summary>
        public void Dispose()
        {
            // Detaches from the children before disposing them. ActivateViewModel.Dispose closes
            // its progress window asynchronously, so the window can still be open when this method
            // returns.
            Dispose(true);

            if (activateViewModel != null)
            {
                activateViewModel.Dispose();
            }

            if (reportViewModel != null)
            {
                reportViewModel.Dispose();
            }            

            // Forces a full garbage collection after the children are released.
            GC.Collect();
        }
        
        /// <summary>
        /// Dispose to clear all resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the child event subscriptions are released here; an exception while detaching
            // is logged rather than thrown.
            if (disposing)
            {
                try
                {
                    if (activateViewModel != null)
                    {
                        activateViewModel.OnMoveToNextState -= OnMoveToNextState;
                        activateViewModel.OnVerificationActionExecutionStarted -= OnHandleVerificationActionExecutionStarted;
                        activateViewModel.OnVerificationActionExecutionCompleted -= OnHandleVerificationActionExecutionCompleted;
                    }

                    if (reportViewModel != null)
                    {
                        reportViewModel.OnVerificationActionExecutionStarted -= OnHandleVerificationActionExecutionStarted;
                        reportViewModel.OnVerificationActionExecutionCompleted -= OnHandleVerificationActionExecutionCompleted;
                    }
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                }
            }
        }
        private void OnHandleVerificationActionExecutionStarted(object sender, VerificationActionExecutionEventArgs e)
        {
            if (OnVerificationActionExecutionStarted != null)
            {
                // Raised again with this view model as sender, so listeners can tell which step it
                // belongs to only from the VerificationState in the event args.
                OnVerificationActionExecutionStarted(this, e);
            }
        }

        private void OnHandleVerificationActionExecutionCompleted(object sender, VerificationActionExecutionEventArgs e)
        {
            if (OnVerificationActionExecutionCompleted != null)
            {
                OnVerificationActionExecutionCompleted(this, e);
            }
        }
    }

    /// <summary>
    /// Wizard states held by CurrentState. ReportViewer and ReportViewerStandard also select the
    /// enhanced report setting in setEnhancedReportSetting.
    /// </summary>
    public enum VerificationState
    {
        /// <summary>
        /// When there's no state
        /// </summary>
        None,
        /// <summary>
        /// Show Input license key Form
        /// </summary>
        Activate,
        /// <summary>
        /// Show GenerateReport
        /// </summary>
        GenerateReport,
        /// <summary>
        /// Show ReportViewer
        /// </summary>
        ReportViewer,
        /// <summary>
        /// Show standard ReportViewer
        /// </summary>
        ReportViewerStandard
    }

    public enum ReportType
    {
        Standard,
        Enhanced
    }

    public delegate void UpdateModel(ReportViewModel viewModel);

    /// <summary>
    /// Signature of the OnMoveToNextState events; the argument is the state to switch to.
    /// </summary>
    public delegate void MoveToNext(VerificationState state);
}

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification
{
    /// <summary>
    /// Signature of the started and completed notifications, whose event args carry the
    /// VerificationState the action belongs to.
    /// </summary>
    public delegate void VerificationActionExecute(object sender, VerificationActionExecutionEventArgs e);
}
