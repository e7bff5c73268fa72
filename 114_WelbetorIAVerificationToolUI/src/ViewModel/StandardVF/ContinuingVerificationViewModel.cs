/*
 * Drives one continuing-verification wizard page. It sets up the page's action buttons, exposes
 * the result lists held by VerificationToolResult.Instance and reports the newest flow and no-flow
 * times for binding. Before built-in verification it reads the device's verification-execution
 * value, may ask the user, writes back, and then moves the wizard forward or back. Each
 * StandardVFSequence completion handler is assigned before the call that starts that step. Every
 * outcome ends the busy state, clears isDone, and re-enables the buttons, calls
 * CheckAndCloseVerificationTool, or both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public class ContinuingVerificationViewModel : WizardPageBase
    {
        /// <summary>
        /// EnableDisableButton compares IDs by equality, so Done (5) is its own ID there even
        /// though its value equals Back | Skip. The aliases below share values with Back, Abort and
        /// Skip, so they address the same buttons.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0x0000,
            Back = 0x0001,
            Next = 0x0002,
            Skip = 0x0004,
            Done = 0x0005,
            Abort = 0x0008,
            GoBack = Back,
            Cancel = Abort,
            SkipToManual = Skip,
            ReVerification = Skip,
        }

        /// <summary>
        /// Every end-of-sequence path in this class sets this back to false.
        /// </summary>
        protected bool isDone = false;

        /// <summary>
        /// Get CircuitVerificationResults from VerificationToolResult singleton
        /// The properties of VerificationResult of each CircuitVerificationResult in 
        /// CircuitVerificationResults are update at ReadVF time
        /// </summary>
        public IList<StandardVerificationResult> CircuitResults { get; private set; }

        /// <summary>
        /// Get DeviceStatusResults from VerificationToolResult singleton
        /// The properties of VerificationResult of each CircuitVerificationResult in 
        /// DeviceStatusResults are update at ReadVF time
        /// </summary>
        public IList<StandardVerificationResult> DeviceStatusResults { get; private set; }

        /// <summary>
        /// Get ConnectionStatusResults from VerificationToolResult singleton
        /// The properties of VerificationResult of each CircuitVerificationResult in 
        /// ConnectionStatusResults are update at ReadVF time
        /// </summary>
        public IList<StandardVerificationResult> ConnectionStatusResults { get; private set; }

        /// <summary>
        /// Get IndicatorStatusResults from VerificationToolResult singleton
        /// </summary>
        public IList<StandardVerificationResult> IndicatorCheckResults { get; private set; }
        
        /// <summary>
        /// GoBackAction writes NextPage here, so this must be assigned before that method runs.
        /// </summary>
        public VerificatingOptions Options { get; internal set; }

        /// <summary>
        /// MinValue means no time has been seen yet; IsShowFlow and IsShowNoFlow test for it.
        /// </summary>
        private DateTime flowlastDatetime = DateTime.MinValue;
        private DateTime noFlowlastDatetime = DateTime.MinValue;

        public ContinuingVerificationViewModel(
           Wizard wizard,
           int id)
            : base(wizard, id)
        {
            // Done is the only item built with false as its fourth argument, and the enable
            // helpers below never touch it.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>() 
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, VerificationTool.Resources.Resources.Label_Back, 
                    VerificationTool.Resources.Resources.Label_Back, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, VerificationTool.Resources.Resources.Label_Next, 
                    VerificationTool.Resources.Resources.Label_Next, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, VerificationTool.Resources.Resources.Label_Skip, 
                    VerificationTool.Resources.Resources.Label_Skip, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, VerificationTool.Resources.Resources.Label_Done, 
                    VerificationTool.Resources.Resources.Label_Done, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, VerificationTool.Resources.Resources.Label_Abort,
                    VerificationTool.Resources.Resources.Label_Abort, true, true)
            };
            new StandardVFSequence();

            //if ReRevirificae ,  I must get the new VerificatoinResult from model, because I need display new data in page.
            CircuitResults = new List<StandardVerificationResult>();
            // The list the singleton's getter returns is used directly and not copied here, so the
            // empty list made on the line before is dropped.
            CircuitResults = VerificationToolResult.Instance.CircuitVerificationResults;
            DeviceStatusResults = new List<StandardVerificationResult>();
            DeviceStatusResults = VerificationToolResult.Instance.DeviceStatusResults;
            ConnectionStatusResults = new List<StandardVerificationResult>();
            // Connection and indicator status are single results. They are wrapped in one-item
            // lists so the same max-time helpers can scan all four sources.
            ConnectionStatusResults.Add(VerificationToolResult.Instance.ConnectStatusResults);
            IndicatorCheckResults = new List<StandardVerificationResult>();
            IndicatorCheckResults.Add(VerificationToolResult.Instance.IndicatorStatusResults);
        }

        protected void EnableAllButtonToTrue()
        {
            // Done is left out. RaiseFunctionChanged is needed after the flags change so the bound
            // buttons pick up the new state.
            EnableDisableButton(CustomActionIds.Back, true);
            EnableDisableButton(CustomActionIds.Next, true);
            EnableDisableButton(CustomActionIds.Skip, true);
            EnableDisableButton(CustomActionIds.Abort, true);
            this.RaiseFunctionChanged();
        }

        protected void EnableAllButtonToFalse()
        {
            // Done is again left out, so its state is unchanged.
            EnableDisableButton(CustomActionIds.Back, false);
            EnableDisableButton(CustomActionIds.Next, false);
            EnableDisableButton(CustomActionIds.Skip, false);
            EnableDisableButton(CustomActionIds.Abort, false);
            this.RaiseFunctionChanged();
        }

        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // An ID with no matching item is ignored.
            YApplicationSpecificActionItemCustom action = specificActions.Find(item => item.ID == (int)actionId);
            if (action != null)
            {
                action.Enabled = enabled;
            }
        }

        /// <summary>
        /// Judge whether Device is LCD
        /// </summary>
        public bool IsDispInstall
        {
            get
            {
                return VerificationToolResult.Instance.IsDisplayIntalled;
            }
        }

        /// <summary>
        /// return skip message
        /// </summary>
        public string SkipMessage
        {
            get
            {
                if (IsDispInstall)
                {
                    return VerificationTool.Resources.Resources.Label_Skip_To_LCD_Test;
                }
                else
                {
                    return VerificationTool.Resources.Resources.Label_Skip_To_Physical_Appearance;
                }
            }
        }

        /// <summary>
        /// according to device whether install LCD.set manual progress index
        /// </summary>
        protected void SkipToManualVerification()
        {
            // Chooses the target that SkipMessage describes: the LCD test page when a display is
            // installed, otherwise the appearance page.
            if (VerificationToolResult.Instance.IsDisplayIntalled)
            {// LCD
                this.Skip((int)ContinuingVerificationWizardPageIndexs.LCDSelfDiagnosisAndTestPageIndex);
            }
            else
            {  // non-display
                this.Skip((int)ContinuingVerificationWizardPageIndexs.LookAndFeelAppearancePageIndex);
            }
        }

        /// <summary>
        /// get the max last time
        /// </summary>
        /// <param name="results"></param>
        /// <param name="lastTime"></param>
        /// <returns></returns>
        protected DateTime GetMaxLasttime(List<VerificationResult> results, DateTime lastTime)
        {
            // Example: lastTime 10:00 with results at 09:00 and 11:00 returns 11:00, and an empty
            // list returns lastTime. Unlike the helpers below, a null list throws on Count.
            DateTime maxTime = lastTime;
            if (results.Count > 0)
            {
                foreach (VerificationResult result in results)
                {
                    if (maxTime < result.LastTime)
                    {
                        maxTime = result.LastTime;
                    }
                }
                if (maxTime < lastTime)
                {
                    maxTime = lastTime;
                }
            }
            return maxTime;
        }

        #region Wizardpage

        /// <summary>
        /// Gets the name of this wizard page.
        /// </summary>
        public override string Name
        {
            get { return VerificationTool.Resources.Resources.Standard_Step_VerificationCompleted; }
        }

        /// <summary>
        /// according to the Options's param go to before wizard page
        /// </summary>
        protected void GoBackAction()
        {
            // Options must not be null here. NextPage is marked GoTo before Finish ends this page.
            Options.NextPage = (int)StandardVFNextPageIndex.GoTo;
            this.Finish();
        }

        #endregion


        #region Binding_Property

        /// <summary>
        /// Gets flow value.
        /// </summary>
        public string FlowLastTime
        {
            get
            {
                // Each list is folded into the running value that is passed in, so the shown time
                // only moves forward. A null or empty list returns the running value.
                flowlastDatetime = GetFlowMaxLasttime(CircuitResults, flowlastDatetime);
                flowlastDatetime = GetFlowMaxLasttime(DeviceStatusResults, flowlastDatetime);
                flowlastDatetime = GetFlowMaxLasttime(ConnectionStatusResults, flowlastDatetime);
                flowlastDatetime = GetFlowMaxLasttime(IndicatorCheckResults, flowlastDatetime);
                // Reading this getter advances flowlastDatetime, so IsShowFlow is raised here for
                // its binding to re-read.
                this.RaisePropertyChanged("IsShowFlow");
                // Shows the time in parentheses. Until a real time is found it shows
                // DateTime.MinValue, while IsShowFlow is false.
                return string.Format("(" + flowlastDatetime + ")");
            }
        }

        /// <summary>
        /// Gets non-flow value.
        /// </summary>
        public string NoFlowLastTime
        {
            get
            {
                // Same folding as FlowLastTime, but over each result's NoFlowLastTime.
                noFlowlastDatetime = GetNoFlowMaxLasttime(CircuitResults, noFlowlastDatetime);
                noFlowlastDatetime = GetNoFlowMaxLasttime(DeviceStatusResults, noFlowlastDatetime);
                noFlowlastDatetime = GetNoFlowMaxLasttime(ConnectionStatusResults, noFlowlastDatetime);
                noFlowlastDatetime = GetNoFlowMaxLasttime(IndicatorCheckResults, noFlowlastDatetime);
                this.RaisePropertyChanged("IsShowNoFlow");
                return string.Format("(" + noFlowlastDatetime + ")");
            }
        }

        /// <summary>
        /// Gets whether show verlat.
        /// </summary>
        public bool IsShowFlow
        {
            get
            {
                // Reading this does not scan the lists; it reflects the value left by the last
                // FlowLastTime read.
                return flowlastDatetime == DateTime.MinValue ? false : true;
            }
        }

        /// <summary>
        /// Gets whether show verlat.
        /// </summary>
        public bool IsShowNoFlow
        {
            get
            {
                return noFlowlastDatetime == DateTime.MinValue ? false : true;
            }
        }

        /// <summary>
        /// A null or empty list returns lastTime. Otherwise it returns the later of the newest
        /// FlowLastTime and lastTime.
        /// </summary>
        private DateTime GetFlowMaxLasttime(IList<StandardVerificationResult> results, DateTime lastTime)
        {
            DateTime maxTime = lastTime;
            if (results != null && results.Count > 0)
            {
                foreach (StandardVerificationResult result in results)
                {
                    // Example: lastTime 10:00 with FlowLastTime values 09:30 and 10:15 gives
                    // 10:15.
                    if (maxTime < result.FlowLastTime)
                    {
                        maxTime = result.FlowLastTime;
                    }
                }
                if (maxTime < lastTime)
                {
                    maxTime = lastTime;
                }
            }
            return maxTime;
        }

        /// <summary>
        /// Same rules as GetFlowMaxLasttime, applied to NoFlowLastTime.
        /// </summary>
        private DateTime GetNoFlowMaxLasttime(IList<StandardVerificationResult> results, DateTime lastTime)
        {
            DateTime maxTime = lastTime;
            if (results != null && results.Count > 0)
            {
                foreach (StandardVerificationResult result in results)
                {
                    if (maxTime < result.NoFlowLastTime)
                    {
                        maxTime = result.NoFlowLastTime;
                    }
                }
                if (maxTime < lastTime)
                {
                    maxTime = lastTime;
                }
            }
            return maxTime;
        }
        #endregion

        /// <summary>
        /// process before builtin verification.
        /// </summary>
        /// <param name="standardVFSequence">standardVFSequence info.</param>
        /// <param name="isReReVerificate">whether re verification</param>
        protected void ProcessBeforeBuiltinVF(StandardVFSequence standardVFSequence, bool isReReVerificate)
        {
            // The handler is assigned before ProcessReadVFExecution starts below, so the read
            // completion is routed to it.
            standardVFSequence.ReadVFExecutionCompleted = (s, e) =>
            {
                if (e.Result)
                {
                    int verificationExecutionValue = -1;
                    verificationExecutionValue = standardVFSequence.GetVerificationExecutionValue();
                    // For Never, the user is asked first. OK writes the not-executed marker, while
                    // Cancel ends busy and hands the buttons back without writing.
                    if (verificationExecutionValue == (int)VerifyButtonStatus.Never)
                    {
                        if (FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Verificating,
                            Resources.Resources.Caption_Verification_Tool, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                        {
                            // The write-completion handler is set before the write call, and it
                            // carries isReReVerificate through to the navigation choice.
                            standardVFSequence.ReadWriteSequenceCompleted = (s1, e1) =>
                            {
                                this.ProcessSequenceComplete(e1.Result, isReReVerificate);
                            };
                            standardVFSequence.WriteVerificationNotExecution();
                        }
                        else
                        {
                            this.FunctionContext.EndBusy();
                            isDone = false;
                            this.EnableAllButtonToTrue();
                        }
                    }
                    else if (verificationExecutionValue == (int)VerifyButtonStatus.ExecutedFromConnectSensorMode)
                    {
                        // The value was already set from connect-sensor mode, so the model is
                        // written directly with no prompt.
                        standardVFSequence.ReadWriteSequenceCompleted = (s1, e1) =>
                        {
                            this.ProcessSequenceComplete(e1.Result, isReReVerificate);
                        };
                        standardVFSequence.WriteVerificationModel();
                    }
                    else
                    {
                        // Any other execution value takes the same closing path as a failed read,
                        // and the buttons are not re-enabled.
                        this.FunctionContext.EndBusy();
                        isDone = false;
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    }
                }
                else
                {
                    // The read itself failed.
                    this.FunctionContext.EndBusy();
                    isDone = false;
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            };
            standardVFSequence.ProcessReadVFExecution();
        }

        private void ProcessSequenceComplete(SequenceResultType result, bool isReReVerificate)
        {
            // Busy ends and the buttons are re-enabled for every result, before any navigation.
            this.FunctionContext.EndBusy();
            isDone = false;
            this.EnableAllButtonToTrue();

            if (result == SequenceResultType.True)
            {
                // A re-verification returns to the previous wizard page; a first run goes to the
                // next one.
                if (isReReVerificate)
                {
                    Wizard.GoBack();
                }
                else
                {
                    this.GoNext();
                }
            }
            else if (result == SequenceResultType.Cancel)
            {
                //OP032-1448: Do not do anything.
            }
            else
            {
                // Any result other than True or Cancel closes through
                // CheckAndCloseVerificationTool.
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }
        }
    }
}
