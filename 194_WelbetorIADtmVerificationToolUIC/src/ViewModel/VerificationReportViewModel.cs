/*
 * Builds the final report page of the verification wizard. On entry it fills a CAReportViewModel
 * from the shared VerificationResult and works out a verdict for each section, plus an overall
 * verdict with an accuracy text. It also runs a text export through
 * VerificationToolResultOutputTxt. ConvertReportModel drives the fill: FillDeviceInformation
 * copies device identity fields, FillVerificationResult turns stored results into report rows and
 * feeds an OverallResult, and CalculateOverallStatus writes the verdicts as localized strings.
 * Back copies the drawer and comments into VerificationResult, disables both buttons, saves
 * through VerificationResultsAccess, and re-enables the buttons and navigates back only in the
 * save callback. Refresh repeats the conversion on the context dispatcher, and the nested
 * OverallResult holds the verdict ladder with a generator of input combinations for checking it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.Report.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;
using Welbetor.IA.VerificationTool.Datatypes;
using ReportViewModel = Welbetor.IA.VerificationTool.UI.Report.ViewModel.ReportViewModel;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model;
using Welbetor.IA.VerificationTool.UI;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// Indicates the VerificationReportViewModel.
    /// </summary>
    public class VerificationReportViewModel : Welbetor.IA.VerificationTool.UI.ViewModel.WizardPageBase
    {
        /// <summary>
        /// Ids of the custom actions on this page.
        /// </summary>
        [FlagsAttribute]
        public enum CustomActionIds
        {
            //Make it not EnumUndefined 0
            Unknown = 0,

            /// <summary>
            /// These values are the action IDs given to the buttons built in the constructor and
            /// matched in InvokeCustomAction. Export has no case there, so an Export request falls
            /// through to the base class, as Unknown (0) does.
            /// </summary>
            Refresh = 1,
            Back = 2,
            Export = 3
        }

        /// <summary>
        /// Private field
        /// </summary>
        private CAReportViewModel reportViewModel;

        /// <summary>
        /// Gets or sets the report view model.
        /// </summary>
        public CAReportViewModel ReportViewModel
        {
            // The report view model is created lazily on the first read, and later reads return
            // the same instance.
            get
            {
                // Creation needs VerificationContext and its Dispatcher to be non-null at the
                // first read. The culture is taken from the dispatcher's thread rather than from
                // the thread that happens to read the property.
                if (this.reportViewModel == null)
                {
                    reportViewModel = new CAReportViewModel();
                    reportViewModel.UICultureInfo = this.VerificationContext.Dispatcher.Thread.CurrentUICulture;
                }
                return this.reportViewModel;
            }

            // ConvertReportModel returns the same instance that this getter made, so
            // UpdateReportData usually assigns the reference the field already holds. The setter
            // still raises PropertyChanged every time, and that is what pushes the rebuilt values
            // to bindings.
            set
            {
                this.reportViewModel = value;
                this.RaisePropertyChanged("ReportViewModel");
            }
        }

        /// <summary>
        /// the report results access.
        /// </summary>
        private VerificationResultsAccess resultAccess;

        /// <summary>
        /// read device information sequence.
        /// </summary>
        private ReadDeviceInfoSequence readDeviceInfoSequence;

        /// <summary>
        /// Caback method when read device information.
        /// </summary>
        private Action<bool> ononReadedOneDeviceInfo;

        /// <summary>
        /// the name of the VerificationReportViewModel.
        /// </summary>
        public override string Name
        {
            get
            { 
                return "";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationReportViewModel" /> class.
        /// </summary>
        /// <param name="wizard">the wizard of the verification tool</param>
        /// <param name="id">page id</param>
        public VerificationReportViewModel(Welbetor.IA.WPF.Toolkit.Navigation.Wizard wizard, int id)
            : base(wizard, id)
        {
            // Add the buttons on the action area on the right/bottom of the screen.
            this.specificActions = new List<Welbetor.IA.VerificationTool.UI.ViewModel.YApplicationSpecificActionItemCustom>()
            {
                new Welbetor.IA.VerificationTool.UI.ViewModel.YApplicationSpecificActionItemCustom(0,String.Empty,String.Empty,false,false),
                new Welbetor.IA.VerificationTool.UI.ViewModel.YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Back,
                    Welbetor.IA.VerificationTool.Resources.Resources.Label_Back,
                    Welbetor.IA.VerificationTool.Resources.Resources.Label_Back,
                    true,
                    true
                ),
                new Welbetor.IA.VerificationTool.UI.ViewModel.YApplicationSpecificActionItemCustom(0,String.Empty,String.Empty,false,false),
                new Welbetor.IA.VerificationTool.UI.ViewModel.YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Refresh,
                    Welbetor.IA.VerificationTool.Resources.Resources.Label_Refresh,
                    Welbetor.IA.VerificationTool.Resources.Resources.Label_Refresh,
                    true,
                    true
                ),
            };
        }

        /// <summary>
        /// method called whenever enter into this page.
        /// </summary>
        /// <param name="from">the from page.</param>
        public override void OnNext(Welbetor.IA.WPF.Toolkit.Navigation.IWizardPage from)
        {
            // The base class handles entry first; the steps below assume its work on
            // VerificationResult and VerificationContext is in place.
            base.OnNext(from);
            // Drawer and Comments are restored from VerificationResult before UpdateReportData
            // runs. ConvertReportModel fills the same instance and never touches these two values,
            // so whatever OnBackButton stored earlier shows again on re-entry.
            this.ReportViewModel.Drawer = this.VerificationResult.ReportDrawer;
            this.ReportViewModel.Comments = this.VerificationResult.ReportComments;
            this.UpdateReportData();
			
            // isEDf stays false when DeviceInfoModel is not a CADeviceBasicInformationModel,
            // because the as-cast in GetDeviceBasicInfo then yields null.
            var isEDf = false;
            if (this.GetDeviceBasicInfo() != null)
            {
                isEDf = this.GetDeviceBasicInfo().IsEDf;
            }
            
			// A new text view model is built on every entry into the page. The text export is
			// skipped entirely when it exposes no ReportTxtViewModel.
			var verificationTxtViewModel = new VerificationTxtViewModel(this.VerificationContext);
            if (verificationTxtViewModel.ReportTxtViewModel != null)
            {
                var reportOutputTxt = new VerificationToolResultOutputTxt(this.VerificationContext, verificationTxtViewModel.ReportTxtViewModel, isEDf);
                // StartBusy and EndBusy bracket the export, which runs synchronously inside OnNext
                // on the calling thread.
                this.VerificationContext.StartBusy();
                // The text report gets the same drawer and comments as the on-screen report, so
                // both outputs carry identical values.
                verificationTxtViewModel.ReportTxtViewModel.Drawer = this.VerificationResult.ReportDrawer;
                verificationTxtViewModel.ReportTxtViewModel.Comments = this.VerificationResult.ReportComments;
                reportOutputTxt.ExportReportModel();
                this.VerificationContext.EndBusy();
            }
        }     

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public override void InvokeCustomAction(int actionId)
        {
            // The raw int is cast to the enum without a range check. Refresh (1) and Back (2) are
            // handled here; 0, 3 and any other value go to the base implementation.
            switch ((CustomActionIds)actionId)
            {
                case CustomActionIds.Refresh:
                    RefreshReport();
                    break;
                case CustomActionIds.Back:
                    OnBackButton();
                    break;                    
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Called after data has been saved.
        /// </summary>
        protected void OnDataSaveAction(bool result, string error)
        {
            // SaveToDataset calls this when the save ends. EndBusy runs first, whatever the
            // outcome.
            this.VerificationContext.EndBusy();
            if (!result)
            {
                // On a failed save the connection error utility is consulted. The buttons are
                // still re-enabled and the wizard still goes back afterwards.
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(this.VerificationContext);
            }
            // This undoes the disabling done in OnBackButton. The Back and Refresh buttons stay
            // greyed out from the click until this callback arrives.
            this.EnableDisableButton(CustomActionIds.Back, true);
            this.EnableDisableButton(CustomActionIds.Refresh, true);
            this.RaiseFunctionChanged();
            // Navigation happens only here, after the save has reported back, and not directly in
            // OnBackButton.
            this.Wizard.GoBack();
        }

        /// <summary>
        /// method called when back button.
        /// </summary>
        private void OnBackButton()
        {
            // The report's drawer and comments are copied into the shared result before saving.
            // The saved dataset then includes them, and the next OnNext can restore them.
            this.VerificationResult.ReportDrawer = this.ReportViewModel.Drawer;
            this.VerificationResult.ReportComments = this.ReportViewModel.Comments;
            // Both buttons are disabled while the save is pending, so a second Back or a Refresh
            // cannot start during it. RaiseFunctionChanged follows each group of Enabled changes,
            // here and in the callback.
            this.EnableDisableButton(CustomActionIds.Back, false);
            this.EnableDisableButton(CustomActionIds.Refresh, false);
            this.RaiseFunctionChanged();
            // A fresh VerificationResultsAccess is created on each Back press. The field keeps a
            // reference to it while the asynchronous save runs.
            this.resultAccess = new VerificationResultsAccess(this.VerificationContext);
            this.resultAccess.SaveToDataset(OnDataSaveAction);
        }

        /// <summary>
        /// method called when user want to enable or disable button.
        /// </summary>
        /// <param name="actionId">actionId</param>
        /// <param name="enabled">enabled</param>
        protected void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // Find returns the first action item whose ID equals the enum value; for example, Back
            // gives 2 and matches the second list entry. The two placeholder items have ID 0, so
            // they only match Unknown.
            var disableButton = this.specificActions.Find((item) =>
            {
                return item.ID == (int)actionId;
            });

            // An ID with no matching item leaves every button unchanged, without an error.
            if (disableButton != null)
            {
                disableButton.Enabled = enabled;
            }
        }

        /// <summary>
        /// update report data into view.
        /// </summary>
        private void UpdateReportData()
        {
            // The whole report is rebuilt from VerificationResult. Any earlier content of the
            // sections is cleared and refilled by ConvertReportModel.
            this.ReportViewModel = ConvertReportModel();
        }

        /// <summary>
        /// refresh report content.
        /// </summary>
        public void RefreshReport()
        {
            // BeginInvoke queues the work on the context dispatcher and RefreshReport returns at
            // once. The rebuild and then OnRefresh run later on that dispatcher's thread, in that
            // order.
            this.VerificationContext.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.UpdateReportData();
                this.ReportViewModel.OnRefresh();
            }));
        }

        /// <summary>
        /// Overlide the Initialize.
        /// </summary>
        /// <param name="verifiContext">The verification context.</param>
        public override void Initialize(Welbetor.IA.VerificationTool.UI.VerificationFunctionContext verifiContext)
        {
            // Base initialization comes first because the sequence below is constructed with
            // this.VerificationContext.
            base.Initialize(verifiContext);
            // StartReadDeviceInformation relies on this instance, so Initialize must have run
            // before it is called.
            readDeviceInfoSequence = new ReadDeviceInfoSequence(this.VerificationContext);
        }

        /// <summary>
        /// start read device information.
        /// </summary>
        /// <param name="onReaded">when read device information completed.</param>
        private void StartReadDeviceInformation(Action onReaded)
        {
            // The sequence is started before the first item is requested.
            readDeviceInfoSequence.StartRead();
            // The per-item callback is stored in a field, and it reads that field again when it
            // requests the next item. The field therefore has to be assigned before the first
            // ReadNextOne call at the end of this method.
            ononReadedOneDeviceInfo = (result) =>
            {
                // The completion callback is fired only when the current read succeeded and the
                // sequence reports that it has finished.
                if (result && readDeviceInfoSequence.IsCompleted)
                {
                    if (onReaded != null)
                    {
                        // Delegate BeginInvoke starts onReaded asynchronously, so the read chain
                        // does not wait for it to finish.
                        onReaded.BeginInvoke(null, null);
                    }
                }
                // The next item is requested after every read, whether it succeeded or failed,
                // passing the same stored callback again.
                readDeviceInfoSequence.ReadNextOne(ononReadedOneDeviceInfo);
            };
            // This call starts the chain. Each later read is started from inside the callback
            // stored above.
            readDeviceInfoSequence.ReadNextOne(ononReadedOneDeviceInfo);
        }

        /// <summary>
        /// Gets the device basic info.
        /// </summary>
        /// <returns></returns>
        private CADeviceBasicInformationModel GetDeviceBasicInfo()
        {
            // The as-cast returns null for any other model type. OnNext and FillVerificationResult
            // check for null, while FillDeviceInformation dereferences the result directly.
            return this.VerificationResult.DeviceInfoModel as CADeviceBasicInformationModel;
        }

        /// <summary>
        /// Gets the verification tool result.
        /// </summary>
        /// <returns></returns>
        private VerificationToolResult GetVerificationToolResult()
        {
            // The shared result object is returned as it is, not a copy.
            return this.VerificationResult;
        }

        /// <summary>
        /// OverallResult collects the section verdicts that FillVerificationResult gathers and
        /// turns them into one overall verdict. CalculateOverStatus gives the verdict with an
        /// accuracy text, and CalculateOverStatusStr gives it with a localized message. The two
        /// methods follow the same ladder and must be changed together.
        /// </summary>
        class OverallResult
        {
            /// <summary>
            /// Condition holds the flow condition from GetFlowCondition: 0 none, 1 flow, 2 no-flow,
            /// 3 both. Only 2 and 3 can give the ±2.0% accuracy.
            /// </summary>
            public int Condition;

            #region Functional
            /// <summary>
            /// Analog output Result
            /// </summary>
            public VerificationResults OverallAnalogOutputAO1 { get; set; }
            /// <summary>
            /// The single AO1 and AO2 verdicts are only shown in the report. The combined
            /// OverallAnalogOutputAO is the value that takes part in the overall verdict.
            /// </summary>
            public VerificationResults OverallAnalogOutputAO2 { get; set; }
            public VerificationResults OverallAnalogOutputAO { get; set; }

            /// <summary>
            /// Pusle output
            /// </summary>
            public VerificationResults OverallPulseOutputPO1 { get; set; }
            /// <summary>
            /// The pulse outputs work like the analog outputs: PO1 and PO2 are shown, and the
            /// combined PO is used for the verdict.
            /// </summary>
            public VerificationResults OverallPulseOutputPO2 { get; set; }
            public VerificationResults OverallPulseOutputPO { get; set; }

            /// <summary>
            /// Analog input
            /// </summary>
            public VerificationResults OverallAnalogInput { get; set; }

            /// <summary>
            /// Tranmitter AO 
            /// </summary>
            public VerificationResults OverallTransmitterAO1 { get; set; }
            /// <summary>
            /// There is one transmitter channel, so FillVerificationResult copies AO1 into this
            /// combined value.
            /// </summary>
            public VerificationResults OverallTransmitterAO { get; set; }

            /// <summary>
            /// Insulation resistance
            /// </summary>
            public VerificationResults OverallInsulationResistanceEX1C { get; set; }
            //Signal Circuit(AC-BC)
            public VerificationResults OverallInsulationResistanceAC { get; set; }
            /// <summary>
            /// The EX1C, AC and BC values are shown on their own. OverallInsulationResistance
            /// combines all three and takes part in the verdict.
            /// </summary>
            public VerificationResults OverallInsulationResistanceBC { get; set; }
            //Coil to Signal Circuit
            public VerificationResults OverallInsulationResistance { get; set; }
            #endregion

            #region Standers
            /// <summary>
            /// Circuit
            /// </summary>
            public VerificationResults OverallCircuit { get; set; }

            /// <summary>
            /// Circuit
            /// </summary>
            public VerificationResults OverallDeviceStatus { get; set; }

            /// <summary>
            /// Connection
            /// </summary>
            public VerificationResults OverallConnectionStatus { get; set; }

            /// <summary>
            /// Indicator Check
            /// </summary>
            public VerificationResults OverallIndicatorBCheck { get; set; }

            /// <summary>
            /// Circuit
            /// </summary>
            public VerificationResults OverallPhysicalAppearance { get; set; }
            #endregion

            #region Enhanced result for prcession
            /// <summary>
            /// Gets the enhanced result.
            /// </summary>
            /// <value>
            /// The enhanced result.
            /// </value>
            private List<VerificationResults> EnhancedResult
            {
                // A new list of the five combined enhanced verdicts is built on every read, in the
                // order AO, PO, analog input, transmitter, insulation. Only Pass entries in it are
                // counted.
                get
                {
                    // The single AO1, AO2, PO1, PO2 and the three insulation parts are not in this
                    // list. Only their combined values are.
                    return new List<VerificationResults>
                    {
                        this.OverallAnalogOutputAO,
                        this.OverallPulseOutputPO,
                        this.OverallAnalogInput,
                        this.OverallTransmitterAO,
                        this.OverallInsulationResistance
                    };
                }
            }

            /// <summary>
            /// These three device flags come from the device information and stay false without it.
            /// Once no Blank or Failed decides the verdict, any one of them forces a Pass with
            /// ±4.0%, whatever the flow condition.
            /// </summary>
            public bool IsDcCutOn { get; set; }
            public bool IsCapacitySensorType { get; set; }
            public bool IsNominalSizeOver400 { get; set; }
            #endregion

            /// <summary>
            /// Calculates the over status.
            /// </summary>
            public void CalculateOverStatus(out VerificationResults result, out string precesion)
            {
                // The ladder is tested in this order: Blank in a standard item, Failed in any of
                // ten items, a device flag, flow condition 2 or 3, and finally the default Pass at
                // ±4.0%. The first rule that matches returns.
                result = VerificationResults.Blank;
                precesion = String.Empty;
                // The Pass count is worked out before the early returns, but only the condition 2
                // or 3 branch uses it. For example, AO Pass, PO NA, AI Pass, transmitter Pass and
                // insulation Unknown give a count of 3.
                var CurrentEnhancedResultPassedCount = 0;
                foreach (VerificationResults itemResult in this.EnhancedResult)
                {
                    if (itemResult == VerificationResults.Pass)
                    {
                        CurrentEnhancedResultPassedCount++;
                    }
                }

                // Blank is tested before Failed, so a Blank in circuit, device status, connection
                // status, indicator or appearance yields Blank even when another item has Failed.
                // The enhanced items are not in this test.
                if (this.OverallCircuit == VerificationResults.Blank
                    || this.OverallDeviceStatus == VerificationResults.Blank
                    || this.OverallConnectionStatus == VerificationResults.Blank
                    || this.OverallIndicatorBCheck == VerificationResults.Blank
                    || this.OverallPhysicalAppearance == VerificationResults.Blank)
                {
                    result = VerificationResults.Blank;
                    precesion = String.Empty;
                    return;
                }
                // The Failed test covers the five standard items and the five combined enhanced
                // items. Values such as NA, Unknown or Untested never fail the device; for
                // example, all standard items Pass and analog input Failed gives Failed with an
                // empty accuracy.
                if (this.OverallCircuit == VerificationResults.Failed
                    || this.OverallDeviceStatus == VerificationResults.Failed
                    || this.OverallConnectionStatus == VerificationResults.Failed
                    || this.OverallIndicatorBCheck == VerificationResults.Failed
                    || this.OverallPhysicalAppearance == VerificationResults.Failed
                    || this.OverallAnalogOutputAO == VerificationResults.Failed
                    || this.OverallPulseOutputPO == VerificationResults.Failed
                    || this.OverallAnalogInput == VerificationResults.Failed
                    || this.OverallTransmitterAO == VerificationResults.Failed
                    || this.OverallInsulationResistance == VerificationResults.Failed)
                {
                    result = VerificationResults.Failed;
                    precesion = String.Empty;
                    return;
                }
                // Reaching this point means nothing is Blank in the standard items and nothing is
                // Failed, so every verdict from here on is Pass.
                if (this.IsDcCutOn || this.IsCapacitySensorType || this.IsNominalSizeOver400)
                {
                    result = VerificationResults.Pass;
                    precesion = "±4.0%";
                    return;
                }
                // Conditions 0 and 1 skip this branch and reach the default ±4.0%. Condition 0
                // never gets this far from FillVerificationResult, because it sets OverallCircuit
                // to Blank and the first test returns.
                if (this.Condition == 3 || this.Condition == 2)
                {
                    result = VerificationResults.Pass;
                    precesion = this.GetPrecession(CurrentEnhancedResultPassedCount);
                    return;
                }
                // The default covers flow condition 1 and any value outside 2 and 3.
                result = VerificationResults.Pass;
                precesion = "±4.0%";
            }

            /// <summary>
            /// Gets the precession.
            /// </summary>
            /// <param name="enhancedResultPassCount">The enhanced result pass count.</param>
            /// <returns></returns>
            private String GetPrecession(int enhancedResultPassCount)
            {
                //If all is N/A ==> ±4.0%
                //If one of the N/A ==> ±4.0%
                //If one of the { Function verification } is not pass AND TransmitterA = pass ==> ±2.0%
                //If one of the { Function verification } is not pass AND TransmitterA = not pass ==> ±4.0%
                //Other ==> ±4.0%
                var result = String.Empty;
                // A count of 0 gives ±4.0%. The transmitter is one of the counted items, so when
                // it is Pass the count is at least 1 and ±2.0% follows. In effect the result is
                // ±2.0% exactly when OverallTransmitterAO is Pass; for example, AO Pass with
                // transmitter NA gives ±4.0%.
                if (enhancedResultPassCount == 0)
                {
                    result = "±4.0%";
                }
                else if (enhancedResultPassCount > 0 && this.OverallTransmitterAO == VerificationResults.Pass)
                {
                    result = "±2.0%";
                }
                else
                {
                    result = "±4.0%";
                }
                return result;
            }

            /// <summary>
            /// Calculates the overall status message string.
            /// </summary>
            /// <param name="result">The result.</param>
            /// <param name="overallStatusMessege">The overall status messege.</param>
            public void CalculateOverStatusStr(out VerificationResults result, out String overallStatusMessege)
            {
                // This mirrors CalculateOverStatus step by step, but returns resource messages
                // instead of accuracy text. Passed4 stands where the other method gives ±4.0%, and
                // Passed2 where it gives ±2.0%.
                result = VerificationResults.Blank;
                overallStatusMessege = String.Empty;
                var CurrentEnhancedResultPassedCount = 0;
                foreach (VerificationResults itemResult in this.EnhancedResult)
                {
                    if (itemResult == VerificationResults.Pass)
                    {
                        CurrentEnhancedResultPassedCount++;
                    }
                }

                // As in CalculateOverStatus, Blank in any standard item wins over every Failed,
                // and the enhanced items are not tested for Blank.
                if (this.OverallCircuit == VerificationResults.Blank
                    || this.OverallDeviceStatus == VerificationResults.Blank
                    || this.OverallConnectionStatus == VerificationResults.Blank
                    || this.OverallIndicatorBCheck == VerificationResults.Blank
                    || this.OverallPhysicalAppearance == VerificationResults.Blank)
                {
                    result = VerificationResults.Blank;
                    overallStatusMessege = String.Empty;
                    return;
                }
                // Any Failed among the ten items gives Failed with an empty message.
                // FromatOverallStatusMessege later puts in the fixed failed text.
                if (this.OverallCircuit == VerificationResults.Failed
                    || this.OverallDeviceStatus == VerificationResults.Failed
                    || this.OverallConnectionStatus == VerificationResults.Failed
                    || this.OverallIndicatorBCheck == VerificationResults.Failed
                    || this.OverallPhysicalAppearance == VerificationResults.Failed
                    || this.OverallAnalogOutputAO == VerificationResults.Failed
                    || this.OverallPulseOutputPO == VerificationResults.Failed
                    || this.OverallAnalogInput == VerificationResults.Failed
                    || this.OverallTransmitterAO == VerificationResults.Failed
                    || this.OverallInsulationResistance == VerificationResults.Failed)
                {
                    result = VerificationResults.Failed;
                    overallStatusMessege = String.Empty;
                    return;
                }
                // Any device flag gives the Passed4 message under every flow condition.
                if (this.IsDcCutOn || this.IsCapacitySensorType || this.IsNominalSizeOver400)
                {
                    result = VerificationResults.Pass;
                    overallStatusMessege = Welbetor.IA.VerificationTool.Resources.Resources.Message_OverallStatus_Passed4;
                    return;
                }
                // Only flow conditions 2 and 3 can reach the Passed2 message, through
                // GetPrecessionStr.
                if (this.Condition == 3 || this.Condition == 2)
                {
                    result = VerificationResults.Pass;
                    overallStatusMessege = this.GetPrecessionStr(CurrentEnhancedResultPassedCount);
                    return;
                }
                result = VerificationResults.Pass;
                overallStatusMessege = Welbetor.IA.VerificationTool.Resources.Resources.Message_OverallStatus_Passed4;
            }

            /// <summary>
            /// Gets the precession.
            /// </summary>
            /// <param name="enhancedResultPassCount">The enhanced result pass count.</param>
            /// <returns></returns>
            private String GetPrecessionStr(int enhancedResultPassCount)
            {
                //If all is N/A ==> ±4.0%
                //If one of the N/A ==> ±4.0%
                //If one of the { Function verification } is not pass AND TransmitterA = pass ==> ±2.0%
                //If one of the { Function verification } is not pass AND TransmitterA = not pass ==> ±4.0%
                //Other ==> ±4.0%
                var result = String.Empty;
                // The branches match GetPrecession. A Pass transmitter gives Passed2 and
                // everything else gives Passed4, because a Pass transmitter already makes the
                // count at least 1.
                if (enhancedResultPassCount == 0)
                {
                    result = Welbetor.IA.VerificationTool.Resources.Resources.Message_OverallStatus_Passed4;
                }
                else if (enhancedResultPassCount > 0 && this.OverallTransmitterAO == VerificationResults.Pass)
                {
                    result = Welbetor.IA.VerificationTool.Resources.Resources.Message_OverallStatus_Passed2;
                }
                else
                {
                    result = Welbetor.IA.VerificationTool.Resources.Resources.Message_OverallStatus_Passed4;
                }
                return result;
            }

            #region Test
            #region Test[Predefine]
            /// <summary>
            /// </summary>
            private class TestOverallStatusModel
            {
                #region Functional
                /// <summary>
                /// Circuit
                /// </summary>
                public VerificationResults OverallCircuit { get; set; }

                /// <summary>
                /// Circuit
                /// </summary>
                public VerificationResults OverallDeviceStatus { get; set; }

                /// <summary>
                /// Connection
                /// </summary>
                public VerificationResults OverallConnectionStatus { get; set; }

                /// <summary>
                /// Indicator Check
                /// </summary>
                public VerificationResults OverallIndicatorBCheck { get; set; }

                /// <summary>
                /// Circuit
                /// </summary>
                public VerificationResults OverallPhysicalAppearance { get; set; }

                /// <summary>
                /// Standers
                /// </summary>
                /// <value>
                /// The standers.
                /// </value>
                public VerificationResults OverallAnalogOutputAO { get; set; }
                public VerificationResults OverallPulseOutputPO { get; set; }
                public VerificationResults OverallAnalogInput { get; set; }
                public VerificationResults OverallTransmitterAO { get; set; }
                public VerificationResults OverallInsulationResistance { get; set; }

                public bool IsDcCutOn { get; set; }
                public bool IsCapacitySensorType { get; set; }
                public bool IsNominalSizeOver400 { get; set; }
                public int FlowCondition { get; set; }

                /// <summary>
                /// Only the inputs are compared: the ten verdicts, the three flags and the flow
                /// condition. The expected Result and Prcession are left out.
                /// </summary>
                public bool IsSameInput(TestOverallStatusModel target)
                {
                    var isSame = this.OverallCircuit == target.OverallCircuit
                         && this.OverallDeviceStatus == target.OverallDeviceStatus
                         && this.OverallConnectionStatus == target.OverallConnectionStatus
                         && this.OverallIndicatorBCheck == target.OverallIndicatorBCheck
                         && this.OverallPhysicalAppearance == target.OverallPhysicalAppearance
                         && this.OverallAnalogOutputAO == target.OverallAnalogOutputAO
                         && this.OverallPulseOutputPO == target.OverallPulseOutputPO
                         && this.OverallAnalogInput == target.OverallAnalogInput
                         && this.OverallTransmitterAO == target.OverallTransmitterAO
                         && this.OverallInsulationResistance == target.OverallInsulationResistance
                         && this.IsDcCutOn == target.IsDcCutOn
                         && this.IsCapacitySensorType == target.IsCapacitySensorType
                         && this.IsNominalSizeOver400 == target.IsNominalSizeOver400
                         && this.FlowCondition == target.FlowCondition;
                    return isSame;
                }

                public VerificationResults Result { get; set; }
                public String Prcession { get; set; }
                /// <summary>
                /// Message formats the Passed resource with the expected accuracy for Pass, gives
                /// the fixed failed text for Failed, and gives an empty string for any other
                /// expected result.
                /// </summary>
                public string Message
                {
                    get
                    {
                        if (this.Result == VerificationResults.Pass)
                        {
                            return String.Format(Welbetor.IA.VerificationTool.Resources.Resources.Message_OverallStatus_Passed, Prcession);
                        }
                        else if (this.Result == VerificationResults.Failed)
                        {
                            return Welbetor.IA.VerificationTool.Resources.Resources.Message_OverallStatus_Failed;
                        }
                        return String.Empty;
                    }
                }
                #endregion
            }

            /// <summary>
            /// The generator builds lists of ten verdicts. Positions 0 to 4 are circuit, device
            /// status, connection, indicator and appearance; positions 5 to 9 are AO, PO, analog
            /// input, transmitter and insulation. Each list is wrapped in a model with its expected
            /// outcome.
            /// </summary>
            private class TestCaseCreater
            {
                public Action<TestOverallStatusModel> Checker { get; private set; }

                /// <summary>
                /// The checker delegate receives each generated model. TestCalculateStatus passes
                /// Judge here.
                /// </summary>
                public TestCaseCreater(Action<TestOverallStatusModel> checker)
                {
                    this.Checker = checker;
                }
                #region All Blank Condition
                public void CheckAllBlankResult()
                {
                    // Flow conditions 0, 1 and 2 are each tried with exactly one of the three
                    // device flags set; condition 3 is not among them. That makes nine runs of the
                    // four-argument overload.
                    for (int i = 0; i < 3; i++)
                    {
                        //Condition 3: first on
                        CheckAllBlankResult(i, true, false, false);
                        //Condition 2: second on
                        CheckAllBlankResult(i, false, true, false);
                        //Condition 1 or 2: third on
                        CheckAllBlankResult(i, false, false, true);
                    }
                }
                /// <summary>
                /// Checks all blank result.
                /// </summary>
                public void CheckAllBlankResult(int flowCondition, bool on1, bool on2, bool on3)
                {
                    // Passes 0 to 4 pick where the first Blank appears among the standard items.
                    // Earlier positions draw from NA, Pass, Unknown and Failed, and later
                    // positions also allow Blank. A pass at i yields 4^i × 5^(9−i) lists:
                    // 1,953,125 for i=0 down to 800,000 for i=4, and 6,565,625 in total per call.
                    var results = new List<List<VerificationResults>>();
                    for (int i = 0; i < 5; i++)
                    {
                        this.CreateBlankCases(i, 0, new List<VerificationResults>(), results);
                    }
                    foreach (var itemTest in results)
                    {
                        // Every list is expected to give Blank with empty accuracy. Failed values
                        // may appear anywhere in it, which checks that the Blank test comes before
                        // the Failed test.
                        var testModel = new TestOverallStatusModel
                        {
                            Result = VerificationResults.Blank,
                            Prcession = String.Empty,
                            FlowCondition = flowCondition,
                            IsDcCutOn = on1,
                            IsCapacitySensorType = on2,
                            IsNominalSizeOver400 = on3
                        };
                        //Standers
                        testModel.OverallCircuit = itemTest[0];
                        testModel.OverallDeviceStatus = itemTest[1];
                        testModel.OverallConnectionStatus = itemTest[2];
                        testModel.OverallIndicatorBCheck = itemTest[3];
                        testModel.OverallPhysicalAppearance = itemTest[4];
                        testModel.OverallAnalogOutputAO = itemTest[5];
                        testModel.OverallPulseOutputPO = itemTest[6];
                        testModel.OverallAnalogInput = itemTest[7];
                        testModel.OverallTransmitterAO = itemTest[8];
                        testModel.OverallInsulationResistance = itemTest[9];

                        // The model is handed to the checker right away. The lists stay in memory
                        // until the loop ends.
                        this.Checker.Invoke(testModel);
                    }
                }
                /// <summary>
                /// Creates the blank cases with current results.
                /// </summary>
                /// <param name="resultable">The resultable.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateBlankCasesWithCurrentResults(List<VerificationResults> resultable, int index1, int index2, List<VerificationResults> preResult
                    , List<List<VerificationResults>> results)
                {
                    // Each candidate value is appended to a fresh copy of the prefix, so sibling
                    // branches of the recursion never share a list.
                    foreach (var item in resultable)
                    {
                        var copyItem = new List<VerificationResults>();
                        copyItem.AddRange(preResult);
                        copyItem.Add(item);
                        // Positions 0 to 8 recurse to the next position, and position 9 completes
                        // a list of ten, which is stored as one more copy.
                        if (index2 < 9)
                        {
                            this.CreateBlankCases(index1, index2 + 1, copyItem, results);
                        }
                        else
                        {
                            results.Add(new List<VerificationResults>(copyItem));
                        }
                    }
                }
                /// <summary>
                /// Creates the list of results for all defined globally.
                /// </summary>
                /// <param name="index1">
                /// Balnk Result index...0~4
                /// </param>
                /// <param name="index2"></param>
                /// <param name="preResult">The results stored</param>
                /// <param name="results">The result</param>
                public void CreateBlankCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // index1 is the position forced to Blank and index2 is the position being
                    // filled. Comparing the two decides which value set is allowed at index2.
                    if (index2 == index1)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.Blank
                        };
                        this.CreateBlankCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 < index1)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.NA,
                            VerificationResults.Pass,
                            VerificationResults.Unknown,
                            VerificationResults.Failed
                        };
                        this.CreateBlankCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 > index1 && index2 <= 9)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.NA,
                            VerificationResults.Pass,
                            VerificationResults.Unknown,
                            VerificationResults.Blank,
                            VerificationResults.Failed
                        };
                        this.CreateBlankCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                }
                #endregion
                #region All Failed Condition
                /// <summary>
                /// Checks all failed result.
                /// </summary>
                public void CheckAllFailedResult()
                {
                    // The same nine flow-condition and flag runs as the Blank check are made, this
                    // time expecting Failed.
                    for (int i = 0; i < 3; i++)
                    {
                        //Condition 3: first on
                        CheckAllFailedResult(i, true, false, false);
                        //Condition 2: second on
                        CheckAllFailedResult(i, false, true, false);
                        //Condition 1 or 2: third on
                        CheckAllFailedResult(i, false, false, true);
                    }
                }

                /// <summary>
                /// Checks all failed result.
                /// </summary>
                public void CheckAllFailedResult(int flowCondition, bool on1, bool on2, bool on3)
                {
                    var results = new List<List<VerificationResults>>();
                    // Passes 0 to 9 pick where the first Failed appears among all ten items. The
                    // expected verdict is Failed in every case, because no standard position is
                    // ever given Blank.
                    for (int i = 0; i < 10; i++)
                    {
                        this.CreateFailedCases(i, 0, new List<VerificationResults>(), results);
                    }
                    foreach (var itemTest in results)
                    {
                        var testModel = new TestOverallStatusModel
                        {
                            Result = VerificationResults.Failed,
                            Prcession = String.Empty,
                            FlowCondition = flowCondition,
                            IsDcCutOn = on1,
                            IsCapacitySensorType = on2,
                            IsNominalSizeOver400 = on3
                        };
                        //Standers
                        testModel.OverallCircuit = itemTest[0];
                        testModel.OverallDeviceStatus = itemTest[1];
                        testModel.OverallConnectionStatus = itemTest[2];
                        testModel.OverallIndicatorBCheck = itemTest[3];
                        testModel.OverallPhysicalAppearance = itemTest[4];
                        testModel.OverallAnalogOutputAO = itemTest[5];
                        testModel.OverallPulseOutputPO = itemTest[6];
                        testModel.OverallAnalogInput = itemTest[7];
                        testModel.OverallTransmitterAO = itemTest[8];
                        testModel.OverallInsulationResistance = itemTest[9];

                        // Each generated model is checked against an expected Failed with empty
                        // accuracy.
                        this.Checker.Invoke(testModel);
                    }
                }

                /// <summary>
                /// Checks all failed result.
                /// </summary>
                private void CheckAllFailedResult(int flowCondition, bool on1, bool on2)
                {
                    // This overload runs the four-argument check twice, once with the third flag
                    // on and once with it off.
                    this.CheckAllFailedResult(flowCondition, on1, on2, true);
                    this.CheckAllFailedResult(flowCondition, on1, on2, false);
                }

                /// <summary>
                /// Creates the failed results with current results.
                /// </summary>
                /// <param name="resultable">The resultable.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateFailedCasesWithCurrentResults(List<VerificationResults> resultable, int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // This works like the Blank generator's copy-and-recurse step, but continues
                    // into CreateFailedCases.
                    foreach (var item in resultable)
                    {
                        var copyItem = new List<VerificationResults>();
                        copyItem.AddRange(preResult);
                        copyItem.Add(item);
                        if (index2 < 9)
                        {
                            this.CreateFailedCases(index1, index2 + 1, copyItem, results);
                        }
                        else
                        {
                            results.Add(new List<VerificationResults>(copyItem));
                        }
                    }
                }
                /// <summary>
                /// Creates the failed cases.
                /// </summary>
                /// <param name="index1">Failed index 0-10</param>
                /// <param name="index2">0-10</param>
                /// <param name="preResult"></param>
                /// <param name="results"></param>
                public void CreateFailedCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // Position index1 is forced to Failed. Positions 0 to 4 never receive Blank
                    // anywhere in this generator, so the Blank rule cannot fire before the Failed
                    // rule.
                    if (index2 == index1)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.Failed
                        };
                        this.CreateFailedCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 < index1)
                    {
                        var resultable = new List<VerificationResults>();
                        // Before the forced Failed, a standard position draws from NA, Pass and
                        // Unknown, and an enhanced position also allows Blank. This keeps index1
                        // as the first Failed.
                        if (index2 < 5)
                        {
                            resultable = new List<VerificationResults>()
                            {
                                VerificationResults.NA,
                                VerificationResults.Pass,
                                VerificationResults.Unknown
                            };
                        }
                        else
                        {
                            resultable = new List<VerificationResults>()
                            {
                                VerificationResults.NA,
                                VerificationResults.Pass,
                                VerificationResults.Unknown,
                                VerificationResults.Blank
                            };
                        }
                        this.CreateFailedCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 > index1 && index2 <= 9)
                    {
                        var resultable = new List<VerificationResults>();
                        // After the forced Failed, Failed may appear again. Blank is still allowed
                        // only in the enhanced positions 5 to 9.
                        if (index2 < 5)
                        {
                            resultable = new List<VerificationResults>()
                            {
                                VerificationResults.NA,
                                VerificationResults.Pass,
                                VerificationResults.Failed,
                                VerificationResults.Unknown
                            };
                        }
                        else
                        {
                            resultable = new List<VerificationResults>()
                            {
                                VerificationResults.NA,
                                VerificationResults.Pass,
                                VerificationResults.Failed,
                                VerificationResults.Unknown,
                                VerificationResults.Blank
                            };
                        }
                        this.CreateFailedCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                }
                #endregion
                #region All DCNoiseCutON
                /// <summary>
                /// Checks all DC noise cut on result.
                /// </summary>
                public void CheckAllDCNoiseCutONResult()
                {
                    // Flow conditions 0 to 2 are each expanded through the overloads below into
                    // four combinations of the other two flags, with the DC cut flag always on.
                    for (int i = 0; i < 3; i++)
                    {
                        this.CheckAllDCNoiseCutONResult(i);
                    }
                }
                /// <summary>
                /// Checks all sensor type result.
                /// </summary>
                public void CheckAllSensorTypeResult()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        this.CheckAllSensorTypeResult(i);
                    }
                }
                /// <summary>
                /// Checks all sensor type result.
                /// </summary>
                public void CheckAllNominalSizeResult()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        this.CheckAllNominalSizeResult(i);
                    }
                }
                /// <summary>
                /// Checks all DC noise cut on result.
                /// </summary>
                private void CheckAllDCNoiseCutONResult(int flowCondition, bool on2, bool on3)
                {
                    var results = new List<List<VerificationResults>>();
                    // The lists come from CreateDCNoisCutONCases. They contain no Failed and no
                    // Blank in the standard positions, so the flag rule applies.
                    this.CreateDCNoisCutONCases(0, new List<VerificationResults>(), results);
                    foreach (var itemTest in results)
                    {
                        var testModel = new TestOverallStatusModel();
                        // The expected outcome is a Pass at ±4.0%, the result CalculateOverStatus
                        // gives when any flag is set.
                        testModel.Result = VerificationResults.Pass;
                        testModel.Prcession = "±4.0%";
                        testModel.IsDcCutOn = true;
                        testModel.FlowCondition = flowCondition;
                        testModel.IsCapacitySensorType = on2;
                        testModel.IsNominalSizeOver400 = on3;
                        testModel.OverallCircuit = itemTest[0];
                        testModel.OverallDeviceStatus = itemTest[1];
                        testModel.OverallConnectionStatus = itemTest[2];
                        testModel.OverallIndicatorBCheck = itemTest[3];
                        testModel.OverallPhysicalAppearance = itemTest[4];
                        testModel.OverallAnalogOutputAO = itemTest[5];
                        testModel.OverallPulseOutputPO = itemTest[6];
                        testModel.OverallAnalogInput = itemTest[7];
                        testModel.OverallTransmitterAO = itemTest[8];
                        testModel.OverallInsulationResistance = itemTest[9];
                    }
                }
                /// <summary>
                /// Checks all DC noise cut on result.
                /// </summary>
                /// <param name="flowCondition">The flow condition.</param>
                private void CheckAllDCNoiseCutONResult(int flowCondition)
                {
                    // The second flag is expanded here, on and off, and the third is expanded in
                    // the next overload.
                    this.CheckAllDCNoiseCutONResult(flowCondition, true);
                    this.CheckAllDCNoiseCutONResult(flowCondition, false);
                }
                /// <summary>
                /// Checks all DC noise cut on result.
                /// </summary>
                /// <param name="flowCondition">The flow condition.</param>
                /// <param name="on2">if set to <c>true</c> [on2].</param>
                private void CheckAllDCNoiseCutONResult(int flowCondition, bool on2)
                {
                    this.CheckAllDCNoiseCutONResult(flowCondition, on2, true);
                    this.CheckAllDCNoiseCutONResult(flowCondition, on2, false);
                }
                /// <summary>
                /// Checks all sensor type result.
                /// </summary>
                /// <param name="flowCondition">The flow condition.</param>
                /// <param name="on1">if set to <c>true</c> [on1].</param>
                /// <param name="on3">if set to <c>true</c> [on3].</param>
                private void CheckAllSensorTypeResult(int flowCondition, bool on1, bool on3)
                {
                    // The same 4,096 lists are reused here, with the capacity sensor flag forced
                    // on.
                    var results = new List<List<VerificationResults>>();
                    this.CreateDCNoisCutONCases(0, new List<VerificationResults>(), results);
                    foreach (var itemTest in results)
                    {
                        var testModel = new TestOverallStatusModel();
                        // The expected result is Pass at ±4.0%, because a set flag overrides the
                        // flow condition.
                        testModel.Result = VerificationResults.Pass;
                        testModel.Prcession = "±4.0%";
                        testModel.FlowCondition = flowCondition;
                        testModel.IsDcCutOn = on1;
                        testModel.IsCapacitySensorType = true;
                        testModel.IsNominalSizeOver400 = on3;
                        testModel.OverallCircuit = itemTest[0];
                        testModel.OverallDeviceStatus = itemTest[1];
                        testModel.OverallConnectionStatus = itemTest[2];
                        testModel.OverallIndicatorBCheck = itemTest[3];
                        testModel.OverallPhysicalAppearance = itemTest[4];
                        testModel.OverallAnalogOutputAO = itemTest[5];
                        testModel.OverallPulseOutputPO = itemTest[6];
                        testModel.OverallAnalogInput = itemTest[7];
                        testModel.OverallTransmitterAO = itemTest[8];
                        testModel.OverallInsulationResistance = itemTest[9];
                        // Each model is passed to the checker directly.
                        this.Checker(testModel);
                    }
                }
                /// <summary>
                /// Checks all sensor type result.
                /// </summary>
                /// <param name="flowCondition">The flow condition.</param>
                private void CheckAllSensorTypeResult(int flowCondition)
                {
                    // Only the true value of the first flag is tried, so the DC cut flag is on in
                    // every model from this path.
                    this.CheckAllSensorTypeResult(flowCondition, true);
                }
                /// <summary>
                /// Checks all sensor type result.
                /// </summary>
                /// <param name="flowCondition">The flow condition.</param>
                /// <param name="on1">if set to <c>true</c> [on1].</param>
                private void CheckAllSensorTypeResult(int flowCondition, bool on1)
                {
                    this.CheckAllSensorTypeResult(flowCondition, on1, true);
                    this.CheckAllSensorTypeResult(flowCondition, on1, false);
                }
                /// <summary>
                /// Checks all sensor type result.
                /// </summary>
                /// <param name="flowCondition">The flow condition.</param>
                private void CheckAllNominalSizeResult(int flowCondition)
                {
                    // In this path only the nominal size flag is set; the other two flags are
                    // false. The same generated lists are used again.
                    var results = new List<List<VerificationResults>>();
                    this.CreateDCNoisCutONCases(0, new List<VerificationResults>(), results);
                    foreach (var itemTest in results)
                    {
                        var testModel = new TestOverallStatusModel();
                        testModel.Result = VerificationResults.Pass;
                        testModel.Prcession = "±4.0%";
                        testModel.FlowCondition = flowCondition;
                        testModel.IsDcCutOn = false;
                        testModel.IsCapacitySensorType = false;
                        testModel.IsNominalSizeOver400 = true;
                        testModel.OverallCircuit = itemTest[0];
                        testModel.OverallDeviceStatus = itemTest[1];
                        testModel.OverallConnectionStatus = itemTest[2];
                        testModel.OverallIndicatorBCheck = itemTest[3];
                        testModel.OverallPhysicalAppearance = itemTest[4];
                        testModel.OverallAnalogOutputAO = itemTest[5];
                        testModel.OverallPulseOutputPO = itemTest[6];
                        testModel.OverallAnalogInput = itemTest[7];
                        testModel.OverallTransmitterAO = itemTest[8];
                        testModel.OverallInsulationResistance = itemTest[9];
                        // Every case is expected to give Pass at ±4.0% regardless of flow
                        // condition.
                        this.Checker(testModel);
                    }
                }

                /// <summary>
                /// Createthes the DC noise cut on cases.
                /// </summary>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateDCNoisCutONCases(int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // Position 0 is Unknown or Pass, positions 1 to 3 are Pass, position 4 is Pass
                    // or Unknown, and positions 5 to 9 are NA, Pass, Unknown or Blank. That gives
                    // 2 × 2 × 4^5 = 4,096 lists with no Failed and no standard Blank.
                    if (index2 == 0)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.Unknown,
                            VerificationResults.Pass
                        };
                        this.CreateDCNoisCutONWithCurrentResults(resultable, index2, preResult, results);
                    }
                    else if (index2 >= 1 && index2 <= 3)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.Pass
                        };
                        this.CreateDCNoisCutONWithCurrentResults(resultable, index2, preResult, results);
                    }
                    else if (index2 == 4)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.Pass,
                            VerificationResults.Unknown
                        };
                        this.CreateDCNoisCutONWithCurrentResults(resultable, index2, preResult, results);
                    }
                    else if (index2 > 4 && index2 <= 9)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.NA,
                            VerificationResults.Pass,
                            VerificationResults.Unknown,
                            VerificationResults.Blank
                        };
                        this.CreateDCNoisCutONWithCurrentResults(resultable, index2, preResult, results);
                    }
                }

                /// <summary>
                /// Creates the DC noise cut on cases with current results.
                /// </summary>
                /// <param name="resultable">The resultable.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateDCNoisCutONWithCurrentResults(List<VerificationResults> resultable, int index2, List<VerificationResults> preResult
                    , List<List<VerificationResults>> results)
                {
                    // This is the same copy-and-recurse step, with position 9 completing each
                    // list.
                    foreach (var item in resultable)
                    {
                        var copyItem = new List<VerificationResults>();
                        copyItem.AddRange(preResult);
                        copyItem.Add(item);
                        if (index2 < 9)
                        {
                            this.CreateDCNoisCutONCases(index2 + 1, copyItem, results);
                        }
                        else
                        {
                            results.Add(new List<VerificationResults>(copyItem));
                        }
                    }
                }
                #endregion
                #region Other
                /// <summary>
                /// Checks all other result.
                /// </summary>
                public void CheckAllOtherResult()
                {
                    // Flow conditions 0, 1 and 2 are each run once with the enhanced pattern
                    // generator below.
                    for (int i = 0; i < 3; i++)
                    {
                        this.CheckAllOtherResult(i);
                    }
                }
                /// <summary>
                /// Checks all other result.
                /// </summary>
                /// <param name="flowCondition">The flow condition.</param>
                private void CheckAllOtherResult(int flowCondition)
                {
                    var results = new List<List<VerificationResults>>();
                    // Passes 0 to 4 set how many leading enhanced positions are forced to Pass.
                    // For example, pass 2 forces position 5 (AO) to Pass and leaves positions 6 to
                    // 9 free.
                    for (int i = 0; i < 5; i++)
                    {
                        this.CreateOtherCases(i, 0, new List<VerificationResults>(), results);
                    }
                    foreach (var itemTest in results)
                    {
                        // Every model from this path has the nominal size flag set, with an
                        // expected Pass at ±4.0% by default.
                        var testModel = new TestOverallStatusModel
                        {
                            Result = VerificationResults.Pass,
                            Prcession = "±4.0%",
                            IsNominalSizeOver400 = true,
                            FlowCondition = flowCondition,                            
                            OverallCircuit = itemTest[0],
                            OverallDeviceStatus = itemTest[1],
                            OverallConnectionStatus = itemTest[2],
                            OverallIndicatorBCheck = itemTest[3],
                            OverallPhysicalAppearance = itemTest[4],
                            OverallAnalogOutputAO = itemTest[5],
                            OverallPulseOutputPO = itemTest[6],
                            OverallAnalogInput = itemTest[7],
                            OverallTransmitterAO = itemTest[8],
                            OverallInsulationResistance = itemTest[9]
                        };
                        // For flow conditions 2 and 3, the expected accuracy is changed to ±2.0%
                        // when all ten items are Pass or when the transmitter is Pass.
                        if (flowCondition == 2 || flowCondition == 3)
                        {
                            if (testModel.OverallCircuit == VerificationResults.Pass
                              && testModel.OverallDeviceStatus == VerificationResults.Pass
                              && testModel.OverallConnectionStatus == VerificationResults.Pass
                              && testModel.OverallIndicatorBCheck == VerificationResults.Pass
                              && testModel.OverallPhysicalAppearance == VerificationResults.Pass
                              && testModel.OverallAnalogOutputAO == VerificationResults.Pass
                              && testModel.OverallPulseOutputPO == VerificationResults.Pass
                              && testModel.OverallAnalogInput == VerificationResults.Pass
                              && testModel.OverallTransmitterAO == VerificationResults.Pass
                              && testModel.OverallInsulationResistance == VerificationResults.Pass)
                            {
                                testModel.Prcession = "±2.0%";
                            }
                            else if (testModel.OverallTransmitterAO == VerificationResults.Pass)
                            {
                                testModel.Prcession = "±2.0%";
                            }
                        }
                        this.Checker(testModel);
                    }
                }

                /// <summary>
                /// Createthes the other cases.
                /// </summary>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateOtherCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // The standard positions follow the same pattern as CreateDCNoisCutONCases, so
                    // none of them is Blank or Failed.
                    if (index2 == 0)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.Unknown,
                            VerificationResults.Pass
                        };
                        this.CreateOtherWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 >= 1 && index2 <= 3)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.Pass
                        };
                        this.CreateOtherWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 == 4)
                    {
                        var resultable = new List<VerificationResults>
                        {
                            VerificationResults.Pass,
                            VerificationResults.Unknown
                        };
                        this.CreateOtherWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 > 4 && index2 <= 9)
                    {
                        List<VerificationResults> resultable = null;
                        // At positions 5 to 9, a position below 4 + index1 is forced to Pass and
                        // the rest draw from NA, Unknown and Blank. Index1 0 and 1 leave all five
                        // positions free, giving 4 × 3^5 = 972 lists; index1 4 forces AO, PO and
                        // analog input, giving 36 lists.
                        if (index2 < 4 + index1)
                        {
                            resultable = new List<VerificationResults>
                            {
                                VerificationResults.Pass
                            };
                        }
                        else
                        {
                            resultable = new List<VerificationResults>
                            {
                                VerificationResults.NA,
                                VerificationResults.Unknown,
                                VerificationResults.Blank
                            };
                        }
                        this.CreateOtherWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                }

                /// <summary>
                /// Creates the other with current results.
                /// </summary>
                /// <param name="resultable">The resultable.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateOtherWithCurrentResults(List<VerificationResults> resultable, int index1, int index2, List<VerificationResults> preResult
                    , List<List<VerificationResults>> results)
                {
                    // This is the same copy-and-recurse step, continuing through CreateOtherCases.
                    foreach (var item in resultable)
                    {
                        var copyItem = new List<VerificationResults>();
                        copyItem.AddRange(preResult);
                        copyItem.Add(item);
                        if (index2 < 9)
                        {
                            this.CreateOtherCases(index1, index2 + 1, copyItem, results);
                        }
                        else
                        {
                            results.Add(new List<VerificationResults>(copyItem));
                        }
                    }
                }
                #endregion
            }
            #endregion
            /// <summary>
            /// Tests this instance.
            /// </summary>
            internal static void TestCalculateStatus()
            {
                // The generator groups run in order: Blank, Failed, each device flag on its own,
                // and then the enhanced patterns, each reporting through Judge.
                var testCaseCreator = new TestCaseCreater(Judge);
                //3.All Blank==>Should be Blank
                testCaseCreator.CheckAllBlankResult();
                //4.有失敗則失敗==> Should be Fail
                testCaseCreator.CheckAllFailedResult();
                testCaseCreator.CheckAllDCNoiseCutONResult();
                testCaseCreator.CheckAllSensorTypeResult();
                testCaseCreator.CheckAllNominalSizeResult();
                testCaseCreator.CheckAllOtherResult();
            }
            /// <summary>
            /// Judges the specified r case.
            /// </summary>
            /// <param name="rCase">The r case.</param>
            static void Judge(TestOverallStatusModel rCase)
            {
                // Judge copies the ten verdicts, the three flags and the flow condition into a
                // fresh OverallResult, then runs CalculateOverStatus.
                OverallResult overallResult = new OverallResult();
                overallResult.OverallCircuit = rCase.OverallCircuit;
                overallResult.OverallDeviceStatus = rCase.OverallDeviceStatus;
                overallResult.OverallConnectionStatus = rCase.OverallConnectionStatus;
                overallResult.OverallIndicatorBCheck = rCase.OverallIndicatorBCheck;
                overallResult.OverallPhysicalAppearance = rCase.OverallPhysicalAppearance;
                overallResult.OverallAnalogOutputAO = rCase.OverallAnalogOutputAO;
                overallResult.OverallPulseOutputPO = rCase.OverallPulseOutputPO;
                overallResult.OverallAnalogInput = rCase.OverallAnalogInput;
                overallResult.OverallTransmitterAO = rCase.OverallTransmitterAO;
                overallResult.OverallInsulationResistance = rCase.OverallInsulationResistance;
                overallResult.IsDcCutOn = rCase.IsDcCutOn;
                overallResult.IsCapacitySensorType = rCase.IsCapacitySensorType;
                overallResult.IsNominalSizeOver400 = rCase.IsNominalSizeOver400;
                overallResult.Condition = rCase.FlowCondition;
                VerificationResults tempResult = VerificationResults.Blank;
                string precess = String.Empty;
                overallResult.CalculateOverStatus(out tempResult, out precess);
                // A case counts as a mismatch when either the verdict or the accuracy text differs
                // from the expected values.
                if (tempResult != rCase.Result || precess != rCase.Prcession)
                {
                    // On a mismatch, a tab-separated line is built from the condition, the ten
                    // inputs, the computed verdict and the accuracy.
                    var message = String.Format("{0}\t\t,{1}\t\t{2}\t\t,{3}\t\t{4}\t\t,{5}\t\t{6}\t\t,{7}\t\t{8}\t\t,{9}\t\t{10}\t\t,{11}\t\t,{12}\t\t,{13}",
                        overallResult.Condition,
                        overallResult.OverallCircuit,
                        overallResult.OverallDeviceStatus,
                        overallResult.OverallConnectionStatus,
                        overallResult.OverallIndicatorBCheck,
                        overallResult.OverallPhysicalAppearance,
                        overallResult.OverallAnalogOutputAO,
                        overallResult.OverallPulseOutputPO,
                        overallResult.OverallAnalogInput,
                        overallResult.OverallTransmitterAO,
                        overallResult.OverallInsulationResistance,
                        tempResult,
                        precess,
                        false
                        );
                }
            }
            #endregion
        }

        /// <summary>
        /// Calculates all result to report.
        /// </summary>
        /// <remarks></remarks>
        public CAReportViewModel ConvertReportModel()
        {
            // The lazily created instance from the getter is filled in place and returned, so
            // UpdateReportData assigns it back to the same property.
            var target = this.ReportViewModel;

            // The two try blocks are independent. A failure while reading device information, such
            // as a null device model in FillDeviceInformation, is discarded and the result
            // sections are still filled.
            try
            {
                // IsAXG1A is true only when TypeInfo exists and its DeviceType equals this fixed
                // string exactly.
                target.IsAXG1A = this.VerificationResult.DeviceInfo.TypeInfo != null && this.VerificationResult.DeviceInfo.TypeInfo.DeviceType == "371C";
                target.IsRemote = this.VerificationResult.FlowSensorType == EnumFlowSensorType.Remote;
                // IsNoDisp is the inverse of the display-installed flag. FillVerificationResult
                // later uses it to drop the indicator test date.
                target.IsNoDisp = !this.VerificationResult.IsDisplayIntalled;
                // These IO flags are set before either fill runs. FillVerificationResult reads
                // them back from target to decide on swapping and on which date rows to show.
                target.AO1IsValid = this.VerificationResult.IsIOTypeAO1Valid;
                target.AO2IsValid = this.VerificationResult.IsIOTypeAO2Valid;
                target.PO1IsValid = this.VerificationResult.PulseOutput1Valid;
                target.PO2IsValid = this.VerificationResult.PulseOutput2Valid;
                target.AIIsValid = this.VerificationResult.IsIOTypeAIValid;
                FillDeviceInformation(target, this.GetDeviceBasicInfo());
            }
            catch (Exception)
            { }
            // An exception inside FillVerificationResult ends that fill at that point. Sections
            // filled before it keep their new rows, and the remaining sections keep whatever they
            // held before.
            try
            {
                FillVerificationResult(target, this.GetVerificationToolResult(), this.GetDeviceBasicInfo());
            }
            catch (Exception)
            { }
            return target;
        }

        /// <summary>
        /// Fill report with device information.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="src">The src.</param>
        /// <remarks></remarks>
        private void FillDeviceInformation(CAReportViewModel target, CADeviceBasicInformationModel src)
        {
            // src is dereferenced without a null check. A null here throws, and the first catch in
            // ConvertReportModel absorbs it.
            target.TransmitterType = src.TransmitterType;
            // The MS code rows are cleared and rebuilt on every conversion, so a refresh does not
            // duplicate them.
            target.ModelSuffixCode.Clear();
            src.ModelSuffixCode.ForEach((DeviceInfoModel mscode) =>
            {
                target.ModelSuffixCode.Add(CreateMSCodeVerificationItem(mscode));
            });

            // When the device reports no MS codes, a single labelled row with an empty value is
            // added. The report therefore always has at least one MS code row.
            if (target.ModelSuffixCode.Count() == 0)
            {
                target.ModelSuffixCode.Add(
                    new VerificationItem(
                        Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_MSCode
                    , String.Empty));
            }
            // The identity fields take the plain Value of each device info entry. The sensor
            // constants use CreateSensorItem, which also keeps their name and unit.
            target.IOType = src.IOType.Value;
            target.NominalSize = CreateSensorItem(src.NominalSize);
            target.LowHighMF1 = CreateVerificationItem(src.LowMF);
            target.LowHighMF2 = CreateVerificationItem(src.HighMF);
            target.MeasureMode = CreateVerificationItem(src.MeasureMode);
            target.Zero = CreateSensorItem(src.Zero);
            target.MainBoardRevision = src.MainBoardRevision.Value;
            target.SensorBoardRevision = src.SensorBoardRevision.Value;
            target.IndicatorBoardRevision = src.IndicatorBoardRevision.Value;
            target.Tag = src.Tag.Value;
            target.SerialNoTransmitter = src.SerialNoTransmitter.Value;
            target.SerialNoFlowSensor = src.SerialNoFlowSensor.Value;
            target.OperationTime = src.OperationTime.Value;
            target.PVSpan = CreateSensorItem(src.PVSpan);
            target.PVDamping = CreateSensorItem(src.PVDamping);
            target.VelocityCheck = CreateSensorItem(src.VelocityCheck);
        }

        /// <summary>
        /// Fill report with result information.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="src">The src.</param>
        /// <remarks></remarks>
        private void FillVerificationResult(ReportViewModel target, VerificationToolResult src, CADeviceBasicInformationModel devInfo)
        {
            // Without device information, all three flags stay false, so the flag rule in the
            // verdict ladder cannot apply.
            var overallResult = new OverallResult();
            if (devInfo != null)
            {
                overallResult.IsDcCutOn = devInfo.IsDCNoiseCutOn;
                overallResult.IsCapacitySensorType = devInfo.SensorIsCapacityType;
                overallResult.IsNominalSizeOver400 = devInfo.IsNominalSizeOver400;
            }

            // The circuit rows are cleared before the flow condition picks which results to add.
            // Each branch below adds exactly three rows: magnetic, excitation and calculation.
            target.Circuit.Clear();
            //Get flow condition
            var flowCondition = 0;
            // flowCondition starts at 0 and stays 0 when neither circuit list has entries.
            flowCondition = GetFlowCondition(src, flowCondition);
            target.FlowCondition = flowCondition;
            overallResult.Condition = flowCondition;
            // Condition 1 uses only the flow results, and condition 2 below uses only the no-flow
            // results.
            if (flowCondition == 1)
            {
                VerificationResults MTResult = src.FlowMagneticCircuitVerificationResult.Result;
                VerificationResults ExCResult = src.FlowExcitationCircuitVerificationResult.Result;
                VerificationResults CCResult = src.FlowCalculationCircuitVerificationResult.Result;
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_MagneticCircuit, MTResult));
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_ExcitationCircuit, ExCResult));
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_CalculationCircuit, CCResult));
                overallResult.OverallCircuit = VerificationToolResult.GetTotalResult(MTResult, ExCResult, CCResult);
            }
            else if (flowCondition == 2)
            {
                VerificationResults MTResult = src.NoFlowMagneticCircuitVerificationResult.Result;
                VerificationResults ExCResult = src.NoFlowExcitationCircuitVerificationResult.Result;
                VerificationResults CCResult = src.NoFlowCalculationCircuitVerificationResult.Result;
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_MagneticCircuit, MTResult));
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_ExcitationCircuit, ExCResult));
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_CalculationCircuit, CCResult));
                overallResult.OverallCircuit = VerificationToolResult.GetTotalResult(MTResult, ExCResult, CCResult);
            }
            else if (flowCondition == 3)
            {
                // Condition 3 first combines the flow and no-flow result for each circuit, then
                // combines the three circuits into the overall value.
                VerificationResults MTResult = VerificationToolResult.GetTotalResult(src.FlowMagneticCircuitVerificationResult.Result, src.NoFlowMagneticCircuitVerificationResult.Result);
                VerificationResults ExCResult = VerificationToolResult.GetTotalResult(src.FlowExcitationCircuitVerificationResult.Result, src.NoFlowExcitationCircuitVerificationResult.Result);
                VerificationResults CCResult = VerificationToolResult.GetTotalResult(src.FlowCalculationCircuitVerificationResult.Result, src.NoFlowCalculationCircuitVerificationResult.Result);
                //Circuit;flow + Non-flow circuit verification
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_MagneticCircuit, MTResult));
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_ExcitationCircuit, ExCResult));
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_CalculationCircuit, CCResult));
                overallResult.OverallCircuit = VerificationToolResult.GetTotalResult(MTResult, ExCResult, CCResult);
            }
            else
            {
                // With no circuit results at all, three Blank rows are shown and OverallCircuit is
                // set to Blank. That makes the overall verdict Blank.
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_MagneticCircuit, VerificationResults.Blank));
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_ExcitationCircuit, VerificationResults.Blank));
                target.Circuit.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_CalculationCircuit, VerificationResults.Blank));
                overallResult.OverallCircuit = VerificationResults.Blank;
            }
            target.DeviceStatus.Clear();
            target.DeviceStatus.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_AlarmCheck, src.LastAlarmCheckResult.Result));
            target.DeviceStatus.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_AlarmHistory, src.LastAlarmHistoryResult.Result));
            // The overall device status is read from LastDeviceStatusResult, not combined from the
            // alarm check and alarm history rows above.
            overallResult.OverallDeviceStatus = src.LastDeviceStatusResult.Result;
            target.ConnectionStatus.Clear();
            target.ConnectionStatus.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_CableConnection, src.LastCableConnectStatusResult.Result));
            // Likewise the overall connection status comes from LastConnectStatusResult, not from
            // the cable connection row.
            overallResult.OverallConnectionStatus = src.LastConnectStatusResult.Result;
            target.IndicatorBCheck.Clear();
            target.IndicatorBCheck.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_IndicatorStatus, src.LastIndicatorStatusResult.Result));
            target.IndicatorBCheck.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_LCDDisplay, src.LcdDisplayResult.Result));
            // The indicator verdict combines the indicator status with the LCD display result.
            // Both rows are added even when IsNoDisp is true.
            overallResult.OverallIndicatorBCheck = VerificationToolResult.GetTotalResult(src.LastIndicatorStatusResult.Result, src.LcdDisplayResult.Result);
            target.PhysicalAppearance.Clear();
            target.PhysicalAppearance.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_FlowSensor, src.PhysicalAppearenceFlowSensorResult.Result));
            target.PhysicalAppearance.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_Transmitter, src.PhysicalAppearenceTransmitterResult.Result));
            overallResult.OverallPhysicalAppearance = VerificationToolResult.GetTotalResult(src.PhysicalAppearenceFlowSensorResult.Result, src.PhysicalAppearenceTransmitterResult.Result);

            target.AnalogOutputAO1.Clear();
            target.AnalogOutputAO2.Clear();
            // When only AO2 is valid, its rows are shown in the first AO slot and AO1's rows in
            // the second. CalculateOverallStatus makes the same swap for names and verdicts, so
            // labels stay matched to their rows.
            if (target.AO2IsValid && !target.AO1IsValid)
            {
                src.AnalogOutput2VerificationResult.Results.ForEach(r => target.AnalogOutputAO1.Add(CreateAOVerificationItem(r)));
                src.AnalogOutput1VerificationResult.Results.ForEach(r => target.AnalogOutputAO2.Add(CreateAOVerificationItem(r)));
            }
            else
            {
                src.AnalogOutput1VerificationResult.Results.ForEach(r => target.AnalogOutputAO1.Add(CreateAOVerificationItem(r)));
                src.AnalogOutput2VerificationResult.Results.ForEach(r => target.AnalogOutputAO2.Add(CreateAOVerificationItem(r)));
            }
            // The verdicts use the unswapped sources: ao1 is always AnalogOutput1, whatever order
            // the rows were shown in.
            var ao1 = src.AnalogOutput1VerificationResult;
            var ao2 = src.AnalogOutput2VerificationResult;
            // Each analog output is judged on its first three result entries; a missing entry is
            // read as Untested.
            var singleAO1 = VerificationToolResult.GerAO1OrAO2Result(GetItemResultAt(ao1.Results, 0), GetItemResultAt(ao1.Results, 1), GetItemResultAt(ao1.Results, 2));
            var singleAO2 = VerificationToolResult.GerAO1OrAO2Result(GetItemResultAt(ao2.Results, 0), GetItemResultAt(ao2.Results, 1), GetItemResultAt(ao2.Results, 2));
            overallResult.OverallAnalogOutputAO1 = singleAO1;
            overallResult.OverallAnalogOutputAO2 = singleAO2;
            // The two single AO verdicts are merged into the combined value that takes part in the
            // overall verdict.
            overallResult.OverallAnalogOutputAO = VerificationToolResult.GetAOTotalResult(singleAO1, singleAO2);

            target.PulseOutputPO1.Clear();
            target.PulseOutputPO2.Clear();
            // Pulse outputs are swapped under the same rule as analog outputs. Each pulse output
            // adds exactly one row.
            if (target.PO2IsValid && !target.PO1IsValid)
            {
                target.PulseOutputPO1.Add(CreatePOVerificationItem(src.PulseOutput2VerificationResult.Result));
                target.PulseOutputPO2.Add(CreatePOVerificationItem(src.PulseOutput1VerificationResult.Result));
            }
            else
            {
                target.PulseOutputPO1.Add(CreatePOVerificationItem(src.PulseOutput1VerificationResult.Result));
                target.PulseOutputPO2.Add(CreatePOVerificationItem(src.PulseOutput2VerificationResult.Result));
            }
            // Each pulse output verdict is the Result of its single item. The pair is merged with
            // the same GetAOTotalResult used for analog outputs.
            overallResult.OverallPulseOutputPO1 = src.PulseOutput1VerificationResult.Result.Result;
            overallResult.OverallPulseOutputPO2 = src.PulseOutput2VerificationResult.Result.Result;
            overallResult.OverallPulseOutputPO = VerificationToolResult.GetAOTotalResult(overallResult.OverallPulseOutputPO1, overallResult.OverallPulseOutputPO2);

            target.AnalogInput.Clear();
            // The analog input contributes one row and its item's Result as the verdict.
            target.AnalogInput.Add(CreateAIVerificationItem(src.AnalogInputVerificationResult.Result));
            overallResult.OverallAnalogInput = src.AnalogInputVerificationResult.Result.Result;

            target.TransmitterAO1.Clear();
            // Every transmitter row is given the channel's SpanValue so its setting can be shown
            // in m/s.
            src.Transmitter1VerificationResult.Results.ForEach(r => target.TransmitterAO1.Add(
                   CreateTransmitterVerificationItem(src.Transmitter1VerificationResult.SpanValue, r)));
            var transAO1 = src.Transmitter1VerificationResult.Results;
            // Uses the first five transmitter result entries; a missing entry is read as Untested.
            // and stop the fill.
            overallResult.OverallTransmitterAO1 = VerificationToolResult.GetTransmitter1Or2Result(GetItemResultAt(transAO1, 0), GetItemResultAt(transAO1, 1), GetItemResultAt(transAO1, 2), GetItemResultAt(transAO1, 3), GetItemResultAt(transAO1, 4));
            // Only the first transmitter exists, so its verdict is also the combined transmitter
            // verdict.
            overallResult.OverallTransmitterAO = overallResult.OverallTransmitterAO1;
            target.InsulationResistance.Clear();
            // The insulation rows are added in the order EXC, AC, BC, matching the three single
            // verdicts set below.
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceEXCVerificationResult));
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceACVerificationResult));
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceBCVerificationResult));
            overallResult.OverallInsulationResistanceEX1C = src.InsResistanceEXCVerificationResult.Result;
            overallResult.OverallInsulationResistanceAC = src.InsResistanceACVerificationResult.Result;
            overallResult.OverallInsulationResistanceBC = src.InsResistanceBCVerificationResult.Result;
            overallResult.OverallInsulationResistance = VerificationToolResult.GetTotalResult(overallResult.OverallInsulationResistanceEX1C, overallResult.OverallInsulationResistanceAC, overallResult.OverallInsulationResistanceBC);

            target.StanadVFTestDate.Clear();
            // The no-flow date row appears for conditions 2 and 3, and the flow date row for 1 and
            // 3. Condition 3 shows both, no-flow first, and condition 0 shows neither.
            if (target.FlowCondition == 2 || target.FlowCondition == 3)
            {
                target.StanadVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_Circuit_NoFlow, this.FormatLatestDateTime(src.GetCircuitTotalResult().NoFlowLastTime)));
            }
            if (target.FlowCondition == 1 || target.FlowCondition == 3)
            {
                target.StanadVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_Circuit_Flow, this.FormatLatestDateTime(src.GetCircuitTotalResult().FlowLastTime)));
            }
            target.StanadVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_DeviceStatus, this.GetLatestTestDateTime(src.GetDeviceStatusTotalResult())));
            // The indicator test date is left out when no display is installed.
            if (!target.IsNoDisp)
            {
                target.StanadVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_IndicatorBCheck, this.GetLatestTestDateTime(src.GetIndicatorStatusTotalResult())));
            }
            target.StanadVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_PhysicalAppearance, this.GetLatestTestDateTime(src.GetPhysicalAppearanceTotalResult())));
            // An empty label and value pair is always appended as the last standard date row.
            target.StanadVFTestDate.Add(CreateVerificationItem(string.Empty, string.Empty));
            target.EnhancedVFTestDate.Clear();
            // Enhanced date rows are added only for IO types marked valid. A device with none of
            // them and not remote gets no enhanced dates.
            if (target.AO1IsValid || target.AO2IsValid)
            {
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_AnalogOutput, this.FormatLatestDateTime(src.GetAnalogOutputToatalResult().LastTime)));
            }
            if (target.PO1IsValid || target.PO2IsValid)
            {
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_PulseOutput, this.FormatLatestDateTime(src.GetPulseOutputToatalResult().LastTime)));
            }
            if (target.AIIsValid)
            {
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_AnalogInput, this.FormatLatestDateTime(src.GetAnalogInputToatalResult().LastTime)));
            }
            // Remote sensors add the transmitter date and two insulation dates. The signal
            // insulation date is the later of the AC and BC dates.
            if (target.IsRemote)
            {
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_Transmitter, this.FormatLatestDateTime(src.GetTransmitterToatalResult().LastTime)));
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_InsulationResistance_Coil, this.FormatLatestDateTime(src.InsResistanceEXCVerificationResult.LastTime)));
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_InsulationResistance_Signal, this.FormatLatestDateTime(GetLatestTime(src.InsResistanceACVerificationResult.LastTime, src.InsResistanceBCVerificationResult.LastTime))));
            }
            // The verdicts are written only after every section has been filled. An exception
            // earlier in this method skips them.
            this.CalculateOverallStatus(overallResult, target);
        }

        /// <summary>
        /// GetItemResultAt returns the Result at the given position, or Untested when the list is
        /// too short. For example, a two-entry list asked for index 2 gives Untested.
        /// </summary>
        private static VerificationResults GetItemResultAt(IEnumerable<AnalogOutputItemResult> results, int index)
        {
            return results.Count() > index ? results.ElementAt(index).Result : VerificationResults.Untested;
        }

        /// <summary>
        /// calculates the overall status.
        /// </summary>
        /// <param name="overallResult">the overall result model</param>
        /// <param name="target">the target view</param>
        private void CalculateOverallStatus(OverallResult overallResult, ReportViewModel target)
        {
            // The overall verdict and its message are set first. Then each section verdict is
            // turned into localized text.
            CalceOverallStatusMessege(overallResult, target);

            //OverallResult
            if (target.AO2IsValid && !target.AO1IsValid)
            {
                target.OverallAO1Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_AO2;
                target.OverallAnalogOutputAO1 = overallResult.OverallAnalogOutputAO2.GetLocalizedDescription();
                target.OverallAO2Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_AO1;
                target.OverallAnalogOutputAO2 = overallResult.OverallAnalogOutputAO1.GetLocalizedDescription();
            }
            else
            {
                target.OverallAO1Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_AO1;
                target.OverallAnalogOutputAO1 = overallResult.OverallAnalogOutputAO1.GetLocalizedDescription();
                target.OverallAO2Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_AO2;
                target.OverallAnalogOutputAO2 = overallResult.OverallAnalogOutputAO2.GetLocalizedDescription();
            }
            
            if (target.PO2IsValid && !target.PO1IsValid)
            {
                target.OverallPO1Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_PO2;
                target.OverallPulseOutputPO1 = overallResult.OverallPulseOutputPO2.GetLocalizedDescription();
                target.OverallPO2Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_PO1;
                target.OverallPulseOutputPO2 = overallResult.OverallPulseOutputPO1.GetLocalizedDescription();
            }
            else
            {
                target.OverallPO1Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_PO1;
                target.OverallPulseOutputPO1 = overallResult.OverallPulseOutputPO1.GetLocalizedDescription();
                target.OverallPO2Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_PO2;
                target.OverallPulseOutputPO2 = overallResult.OverallPulseOutputPO2.GetLocalizedDescription();
            }
            target.OverallAnalogInput = overallResult.OverallAnalogInput.GetLocalizedDescription();
            // The transmitter name is left empty because there is only one transmitter channel.
            target.OverallTransmitterAO1Name = string.Empty;
            target.OverallTransmitterAO1 = overallResult.OverallTransmitterAO1.GetLocalizedDescription();
            target.OverallInsulationResistanceEX1C = overallResult.OverallInsulationResistanceEX1C.GetLocalizedDescription();
            target.OverallInsulationResistanceAC = overallResult.OverallInsulationResistanceAC.GetLocalizedDescription();
            target.OverallInsulationResistanceBC = overallResult.OverallInsulationResistanceBC.GetLocalizedDescription();
            target.OverallCircuit = overallResult.OverallCircuit.GetLocalizedDescription();
            target.OverallDeviceStatus = overallResult.OverallDeviceStatus.GetLocalizedDescription();
            target.OverallConnectionStatus = overallResult.OverallConnectionStatus.GetLocalizedDescription();
            target.OverallIndicatorBCheck = overallResult.OverallIndicatorBCheck.GetLocalizedDescription();
            target.OverallPhysicalAppearance = overallResult.OverallPhysicalAppearance.GetLocalizedDescription();
        }

        /// <summary>
        /// Calces the overall status messege.
        /// </summary>
        /// <param name="overallResult">The overall result.</param>
        /// <param name="target">The target.</param>
        private void CalceOverallStatusMessege(OverallResult overallResult, ReportViewModel target)
        {
            VerificationResults tempResult = VerificationResults.Blank;
            string overallStatusMessege = String.Empty;
            // The string variant of the ladder is used here. The verdict it returns is turned into
            // text for OverallStatusResult, and the message is formatted by verdict.
            overallResult.CalculateOverStatusStr(out tempResult, out overallStatusMessege);
            target.OverallStatusResult = tempResult.GetLocalizedDescription();
            FromatOverallStatusMessege(target, tempResult, overallStatusMessege);
        }
        /// <summary>
        /// Froamtes the overall status messege.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="result">The result.</param>
        /// <param name="message">The message.</param>
        private void FromatOverallStatusMessege(ReportViewModel target, VerificationResults result, String message)
        {
            // Pass shows the message from the ladder (Passed2 or Passed4), and Failed always shows
            // the fixed failed text. Blank or any other verdict leaves the message empty.
            target.OverallStatusMessage = String.Empty;
            if (result == VerificationResults.Pass)
            {
                target.OverallStatusMessage = message;
            }
            else if (result == VerificationResults.Failed)
            {
                target.OverallStatusMessage = Welbetor.IA.VerificationTool.Resources.Resources.Message_OverallStatus_Failed;
            }
        }

        /// <summary>
        /// Get flow condition
        /// </summary>
        /// <param name="src"></param>
        /// <param name="flowCondition"></param>
        /// <returns></returns>
        private static int GetFlowCondition(VerificationToolResult src, int flowCondition)
        {
            // Flow circuit, non-flow circuit and Flow + Non-flow circuit verification
            if (src.FlowCircuitVerificationResults.Count() != 0 && src.NoFlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = 3;
            }
            else if (src.FlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = 1;
            }
            else if (src.NoFlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = 2;
            }
            return flowCondition;
        }

        /// <summary>
        /// Returns the later time.
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        private DateTime GetLatestTime(DateTime t1, DateTime t2)
        {
            // The later of the two times is returned; on a tie t2 is returned, which holds the
            // same value.
            if (t1 > t2)
                return t1;
            else
                return t2;
        }

        /// <summary>
        /// Formats the latest date time.
        /// </summary>
        /// <param name="latestTime">The latest time.</param>
        /// <returns></returns>
        private string FormatLatestDateTime(DateTime latestTime)
        {
            // DateTime.MinValue marks a test that never ran and becomes an empty string. Other
            // dates use the current culture's short date pattern.
            if (latestTime != DateTime.MinValue)
                return latestTime.ToShortDateString();
            return "";
        }

        /// <summary>
        /// Formats the latest date time.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private string GetLatestTestDateTime(StandardVerificationResult result)
        {
            DateTime latestTime = DateTime.MinValue;
            // The later of the no-flow and flow times is used, so a section tested both ways shows
            // its most recent date.
            latestTime = result.NoFlowLastTime;
            if (result.FlowLastTime > latestTime)
            {
                latestTime = result.FlowLastTime;
            }
            return FormatLatestDateTime(latestTime);
        }

        /// <summary>
        /// Formats the latest date time.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <returns></returns>
        private string GetLatestTestDateTime(List<VerificationResult> results)
        {
            DateTime latestTime = DateTime.MinValue;
            // The list is folded from MinValue, so an empty list shows an empty date.
            foreach (var itemResult in results)
            {
                latestTime = GetLatestTime(latestTime, itemResult.LastTime);
            }
            return FormatLatestDateTime(latestTime);
        }

        private String GetLatestTestDateTime(VerificationResult result)
        {
            DateTime latestTime = DateTime.MinValue;
            // Folding a single time against MinValue returns that time, so this formats
            // result.LastTime directly.
            latestTime = GetLatestTime(latestTime, result.LastTime);
            return FormatLatestDateTime(latestTime);
        }

        /// <summary>
        /// Creates the ins resistance verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private EnhancedVerificationItem CreateInsResistanceVerificationItem(InsResistanceItemResult result)
        {
            var verificationItem = new EnhancedVerificationItem();
            // The cases are checked in this order: open loop, the IsNA flag, a Blank result, an NA
            // result, and finally the measured value. A measured 12.345 is shown as 12.35MΩ, with
            // the current culture's decimal separator.
            if (result.IsOpenLoop)
            {
                verificationItem.MeasuredValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_OpenLoop;
            }
            else if (result.IsNA)//N/A
            {
                verificationItem.MeasuredValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
            }
            else if (result.Result == VerificationResults.Blank)
            {
                verificationItem.MeasuredValue = String.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                verificationItem.MeasuredValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
            }
            else
            {
                verificationItem.MeasuredValue = String.Format("{0:0.00}MΩ", result.MeasuredValue);
            }
            return verificationItem;
        }

        /// <summary>
        /// Creates the AI verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private EnhancedVerificationItem CreateAIVerificationItem(AnalogInputItemResult result)
        {
            var verificationItem = new EnhancedVerificationItem();
            // A Blank result clears all three fields. An NA result shows NA for setting and
            // measured value but the Unknown label for the error.
            if (result.Result == VerificationResults.Blank)
            {
                verificationItem.SettingValue = String.Empty;
                verificationItem.MeasuredValue = String.Empty;
                verificationItem.ErrorValue = String.Empty;
            }
            else if (VerificationResults.NA == result.Result)
            {
                //XX.XXX mA
                verificationItem.SettingValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
                //X.XXX mA
                verificationItem.MeasuredValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
                //X.XX%
                verificationItem.ErrorValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_Unknown;
            }
            else
            {
                //XX.XXX mA
                verificationItem.SettingValue = String.Format("{0:0.000}mA", result.SettingValue);
                //X.XXX mA
                verificationItem.MeasuredValue = String.Format("{0:0.000}mA", result.MeasuredValue);
                //X.XX%
                verificationItem.ErrorValue = String.Format("{0:0.00}%", result.ErrorValue);
            }
            return verificationItem;
        }

        /// <summary>
        /// Creates the PO verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private EnhancedVerificationItem CreatePOVerificationItem(AnalogOutputItemResult result)
        {
            var verificationItem = new EnhancedVerificationItem();
            if (result.Result == VerificationResults.Blank)
            {
                verificationItem.SettingValue = String.Empty;
                verificationItem.MeasuredValue = String.Empty;
                verificationItem.ErrorValue = String.Empty;
            }
            else if (VerificationResults.NA == result.Result)
            {
                //XX.000pps
                verificationItem.SettingValue = String.Format("{0}pps", result.SettingValue);
                verificationItem.MeasuredValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
                //X.0pps
                verificationItem.ErrorValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_Unknown;
            }
            else
            {
                //XX.000pps
                verificationItem.SettingValue = String.Format("{0}pps", result.SettingValue);
                verificationItem.MeasuredValue = String.Format("{0:0.0}pps", result.MeasuredValue);
                verificationItem.ErrorValue = String.Format("{0:0.0}pps", result.ErrorValue);
            }
            return verificationItem;
        }

        /// <summary>
        /// Creates the ao verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private EnhancedVerificationItem CreateAOVerificationItem(AnalogOutputItemResult result)
        {
            var verificationItem = new EnhancedVerificationItem();
            if (result.Result == VerificationResults.Blank)
            {
                verificationItem.SettingValue = String.Empty;
                verificationItem.MeasuredValue = String.Empty;
                verificationItem.ErrorValue = String.Empty;
            }
            else if (VerificationResults.NA == result.Result)
            {
                //XX.000mA
                verificationItem.SettingValue = String.Format("{0}mA", result.SettingValue);
                //X.000mA
                verificationItem.MeasuredValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
                //X.00%
                verificationItem.ErrorValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_Unknown;
            }
            else
            {
                //XX.000mA
                verificationItem.SettingValue = String.Format("{0}mA", result.SettingValue);
                //X.000mA
                verificationItem.MeasuredValue = String.Format("{0:0.000}mA", result.MeasuredValue);
                //X.00%
                verificationItem.ErrorValue = String.Format("{0:0.00}%", result.ErrorValue);
            }
            return verificationItem;
        }

        /// <summary>
        /// Creates the transmitter verification item.
        /// </summary>
        /// <param name="spanValue">The span value.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private EnhancedVerificationItem CreateTransmitterVerificationItem(float spanValue, AnalogOutputItemResult result)
        {
            var verificationItem = new EnhancedVerificationItem();
            if (result.Result == VerificationResults.Blank)
            {
                verificationItem.SettingValue = String.Empty;
                verificationItem.MeasuredValue = String.Empty;
                verificationItem.ErrorValue = String.Empty;
            }
            else if (VerificationResults.NA == result.Result)
            {
                //X.0000m/s(10.0%(Span) )
                verificationItem.SettingValue = String.Format("{0:0.0000}m/s({1}%)", (result.SettingValue / 100) * spanValue, result.SettingValue);
                //X.000mA
                verificationItem.MeasuredValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
                //X.00%
                verificationItem.ErrorValue = Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_Unknown;
            }
            else
            {
                //X.0000m/s(10.0%(Span) )
                verificationItem.SettingValue = String.Format("{0:0.0000}m/s({1}%)", (result.SettingValue / 100) * spanValue, result.SettingValue);
                //X.000m/s
                verificationItem.MeasuredValue = String.Format("{0:0.0000}m/s", result.MeasuredValue);
                //X.00%
                verificationItem.ErrorValue = String.Format("{0:0.00}%", result.ErrorValue);
            }
            return verificationItem;
        }

        #region Base methods
        /// <summary>
        /// Creates the verification item.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private VerificationItem CreateVerificationItem(string label, VerificationResults result)
        {
            // The verdict is turned into its localized description and placed in a name and value
            // item.
            return CreateVerificationItem(label, result.GetLocalizedDescription());
        }

        /// <summary>
        /// Creates the verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private VerificationItem CreateVerificationItem(VerificationResult result)
        {
            return CreateVerificationItem(result.Name, result.Result.GetLocalizedDescription());
        }

        /// <summary>
        /// Creates the m s code verification item.
        /// </summary>
        /// <param name="devicInfoModel">The devic info model.</param>
        /// <returns></returns>
        private VerificationItem CreateMSCodeVerificationItem(DeviceInfoModel devicInfoModel)
        {
            string displayValue = devicInfoModel.Value;
            //Max 60 chars
            if (!String.IsNullOrEmpty(displayValue) && displayValue.Length > 60)
            {
                // Values longer than 60 characters get one line break inserted after the 60th
                // character. A 75-character code shows as 60 plus 15, and a 130-character code as
                // 60 plus 70, since only one break is added.
                displayValue = displayValue.Insert(60, "\r\n");
            }
            return new VerificationItem(devicInfoModel.Name, displayValue);
        }

        /// <summary>
        /// Creates the verification item.
        /// </summary>
        /// <param name="devicInfoModel">The devic info model.</param>
        /// <returns></returns>
        private VerificationItem CreateVerificationItem(DeviceInfoModel devicInfoModel)
        {
            return new VerificationItem(devicInfoModel.Name, devicInfoModel.Value);
        }

        /// <summary>
        /// Creates the sensor item.
        /// </summary>
        /// <param name="sensorConstantMode">The sensor constant mode.</param>
        /// <returns></returns>
        private SensorItem CreateSensorItem(SensorConstantMode sensorConstantMode)
        {
            // Sensor constants keep their name, value and unit, which the report shows together.
            return new SensorItem(sensorConstantMode.Name, sensorConstantMode.Value, sensorConstantMode.Unit);
        }

        /// <summary>
        /// Creates the verification item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private VerificationItem CreateVerificationItem(string name, string value)
        {
            return new VerificationItem(name, value);
        }
        #endregion
    }
}
