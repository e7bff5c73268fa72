/*
 * Report generation step of the verification wizard. It sends a start-diagnosis request and, once
 * a StartDiagnosisDtmResponseMessage arrives, asks the owner to switch to the ReportViewer state.
 * The target device and user information sub-view-models are created lazily on first read, and
 * replacing either one raises a property change so bound views pick up the new instance.
 */
using System.Collections.Generic;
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
    public class GenerateReportViewModel : VerificationViewModelBase
    {
        #region Private Member
        private List<RcctApplicationSpecificActionItem> actions;
        private UserInformationViewModel userInfoVM;
        private TargetDeviceViewModel targetDeviceVM;
       
        #endregion

        #region Public Property

        public TargetDeviceViewModel TargetDeviceVM
        {
            get
            {
                // Assigning null and then reading creates a fresh default instance, so the getter
                // never returns null.
                if (targetDeviceVM == null)
                {
                    targetDeviceVM = new TargetDeviceViewModel();
                    
                }
                return targetDeviceVM;
            }
            set
            {
                targetDeviceVM = value;
                OnPropertyChanged("TargetDeviceVM");
            }
        }
        
        public UserInformationViewModel UserInfoVM
        {
            get
            {
                // Same lazy pattern as TargetDeviceVM: the first read, or a read after null was
                // assigned, creates a default instance.
                if (userInfoVM == null)
                {
                    userInfoVM = new UserInformationViewModel();
                }
                return userInfoVM;
            }
            set
            {
                userInfoVM = value;
                OnPropertyChanged("UserInfoVM");
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised with ReportViewer after the diagnosis reply; the subscriber decides what the
        /// wizard shows next.
        /// </summary>
        public override event MoveToNext OnMoveToNextState;

        #endregion

        public GenerateReportViewModel(IUserInterfaceFunctionComponent functionComponent) : base(functionComponent)
        {
        }


        #region Start Diagnosis
        public void OnGenerate()
        {
            // Uses the invokeId from the base class; OnDiagnosisCompleted handles the reply.
            ProcessMessage(new StartDiagnosisDtmRequestMessage(invokeId), OnDiagnosisCompleted);
        }

        /// <summary>
        /// Handles the completion of the alarm status check
        /// </summary>
        /// <param name="response"></param>
        private void OnCheckAlarmCompleted(DtmResponseMessage response)
        {
            // A new diagnosis request is sent only for a CheckAlarmStatusResponseMessage without
            // HasError; any other reply is ignored and raises no notification.
            if (response != null && response is CheckAlarmStatusResponseMessage)
            {
                CheckAlarmStatusResponseMessage apiCheckAlarmStatusResult = response as CheckAlarmStatusResponseMessage;
                if (!apiCheckAlarmStatusResult.HasError)
                {
                    ProcessMessage(new StartDiagnosisDtmRequestMessage(invokeId), OnDiagnosisCompleted);
                }
            }
        }


        private void OnDiagnosisCompleted(DtmResponseMessage response)
        {
            // Only the reply type is checked, not its content; null or another type leaves the
            // state unchanged.
            if (response != null && response is StartDiagnosisDtmResponseMessage)
            {
                if (OnMoveToNextState != null)
                {
                    OnMoveToNextState(VerificationState.ReportViewer);
                }
            }
        }
        #endregion
    }

}
