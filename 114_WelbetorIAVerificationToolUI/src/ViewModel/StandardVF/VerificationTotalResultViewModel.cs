/*
 * Builds the final summary page of a verification wizard from the results held by the shared
 * VerificationToolResult singleton, and exposes them as result lists and formatted times for
 * binding. The LCD, physical-appearance and indicator entries are copied into new
 * StandardVerificationResult objects. The LCD and physical-appearance copies have their flow and
 * no-flow fields forced to NotVerified and DateTime.MinValue. The three time properties fold the
 * latest timestamps across the result groups through the max helpers. FlowLastTime and
 * NoFlowLastTime keep their running maxima in fields that IsShowFlow and IsShowNoFlow test, so
 * those flags only turn true after the matching time property has been read. Wizard buttons go
 * through InvokeCustomAction to go back, cancel or finish.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;

using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.Datatypes;


using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;

using Welbetor.IA.Dtm.AdvanceFunction;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{     
    public class VerificationTotalResultViewModel: VerificationResultPage
	{
        /// <summary>
        /// These list fields are overwritten by their property on every read and serve only as the
        /// value that read returns.
        /// </summary>
        List<StandardVerificationResult> circuitResults;
        List<StandardVerificationResult> deviceStatusResults;
        List<StandardVerificationResult> connectionStatusResults;
        List<StandardVerificationResult> indicatorCheckResults;
        List<StandardVerificationResult> physicalAppearenceResults;
        List<StandardVerificationResult> lCDResults;
        /// <summary>
        /// Running maxima that persist across reads and are never reset, so they can only move
        /// later; MinValue means no time has been seen yet, which the IsShow flags treat as hidden.
        /// </summary>
        DateTime flowlastDatetime = DateTime.MinValue;
        DateTime noFlowlastDatetime = DateTime.MinValue;


        public VerificationTotalResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Five actions are registered; only Back and Done have their first flag set to true,
            // while Next, Skip and Abort have it false.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)WizardSpecificActions.Back, Resources.Resources.Label_Back, 
                                                            Resources.Resources.Label_Back, true, true),
                new YApplicationSpecificActionItemCustom((int)WizardSpecificActions.Next, Resources.Resources.Label_Next,
                                                            Resources.Resources.Label_Next, false, true),
                new YApplicationSpecificActionItemCustom((int)WizardSpecificActions.Skip, Resources.Resources.Label_Skip, 
                                                            Resources.Resources.Label_Skip, false, true),
                new YApplicationSpecificActionItemCustom((int)WizardSpecificActions.Done, Resources.Resources.Label_Done, 
                                                            Resources.Resources.Label_Done, true, true),
                new YApplicationSpecificActionItemCustom((int)WizardSpecificActions.Abort, Resources.Resources.Label_Abort, 
                                                            Resources.Resources.Label_Abort, false, true)
            };
        }

        /// <summary>
        /// invokcustomaction
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            // Skip has no case here, so it reaches the base handler through default.
            switch (actionId)
            {
                case (int)WizardSpecificActions.Back:
                    //back
                    this.GoBack();
                    break;
                // Next is caught and does nothing, so it never reaches base.InvokeCustomAction.
                case (int)WizardSpecificActions.Next:
                    //next
                    break;
                case (int)WizardSpecificActions.Abort:
                    //abort
                    this.Cancel();
                    break;
                case (int)WizardSpecificActions.Done:
                    this.DoFinish();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.Resources.Step_Result;
            }
        }

        public bool IsDispInstall
        {
            get { return VerificationToolResult.Instance.IsDisplayIntalled; }
        }

        public List<StandardVerificationResult> CircuitResults
        {
            get {
                // The empty list created here is replaced at once by the reference the singleton
                // returns, so the property hands back that object rather than a copy.
                this.circuitResults = new List<StandardVerificationResult>();
                this.circuitResults = VerificationToolResult.Instance.CircuitVerificationResults;
                return this.circuitResults; 
            }
        }
        public List<StandardVerificationResult> DeviceStatusResults
        {
            get 
            {
                // Same pattern as CircuitResults: the new list is discarded and the singleton's
                // list is returned.
                this.deviceStatusResults = new List<StandardVerificationResult>();
                this.deviceStatusResults = VerificationToolResult.Instance.DeviceStatusResults;
                return this.deviceStatusResults; 
            }
        }
        public List<StandardVerificationResult> ConnectionStatusResults
        {
            get
            {
                this.connectionStatusResults = new List<StandardVerificationResult>();
                // Connection status is a single result, so it is wrapped in a one-element list to
                // match the other groups and the max helpers.
                this.connectionStatusResults.Add(VerificationToolResult.Instance.ConnectStatusResults);
                return this.connectionStatusResults;
            }
        }

        public List<StandardVerificationResult> IndicatorCheckResults
        {
            get
            {
                this.indicatorCheckResults = new List<StandardVerificationResult>();
                this.indicatorCheckResults.Add(this.GetIndicatorStatusResult());
                return this.indicatorCheckResults;
            }
        }

        public List<StandardVerificationResult> PhysicalAppearenceResults
        {
            get 
            {
                this.physicalAppearenceResults = new List<StandardVerificationResult>();
                // Two entries in fixed order: flow sensor first, then transmitter.
                this.physicalAppearenceResults.Add(this.GetFlowSensorResult());
                this.physicalAppearenceResults.Add(this.GetTransmitterResult());
                return this.physicalAppearenceResults; 
            }
        }

        public List<StandardVerificationResult> LCDResults
        {
            get
            {
                this.lCDResults = new List<StandardVerificationResult>();
                this.lCDResults.Add(this.GetLCDResult());
                return this.lCDResults;
            }
        }
        
        
        /// <summary>
        /// Copies all eight fields of the singleton's indicator result into a new object; a null
        /// IndicatorStatusResults would throw NullReferenceException on the first access.
        /// </summary>
        private StandardVerificationResult GetIndicatorStatusResult()
        {
            return new StandardVerificationResult() 
            {
                Id = VerificationToolResult.Instance.IndicatorStatusResults.Id ,
                Name = VerificationToolResult.Instance.IndicatorStatusResults.Name,
                FlowResult = VerificationToolResult.Instance.IndicatorStatusResults.FlowResult,
                NoFlowResult = VerificationToolResult.Instance.IndicatorStatusResults.NoFlowResult,
                FlowLastTime = VerificationToolResult.Instance.IndicatorStatusResults.FlowLastTime,
                NoFlowLastTime = VerificationToolResult.Instance.IndicatorStatusResults.NoFlowLastTime,
                TotalResult = VerificationToolResult.Instance.IndicatorStatusResults.TotalResult,
                TotalLastTime = VerificationToolResult.Instance.IndicatorStatusResults.TotalLastTime
            };
        }

        /// <summary>
        /// The LCD check has only an overall result, so its flow and no-flow fields get NotVerified
        /// and MinValue; MinValue never wins in the max helpers, so these entries cannot raise a
        /// flow or no-flow time.
        /// </summary>
        private StandardVerificationResult GetLCDResult()
        {
            return new StandardVerificationResult()
            {
                Id = VerificationToolResult.Instance.LcdDisplayResult.Id,
                Name = VerificationToolResult.Instance.LcdDisplayResult.Name,
                FlowResult = VerificationResults.NotVerified,
                NoFlowResult = VerificationResults.NotVerified,
                FlowLastTime = DateTime.MinValue,
                NoFlowLastTime =  DateTime.MinValue,
                TotalResult = VerificationToolResult.Instance.LcdDisplayResult.Result,
                TotalLastTime = VerificationToolResult.Instance.LcdDisplayResult.LastTime
            };
        }


        /// <summary>
        /// Same adaptation as GetLCDResult, for the flow sensor's physical-appearance result.
        /// </summary>
        private StandardVerificationResult GetFlowSensorResult()
        {
            return new StandardVerificationResult()
            {
                Id = VerificationToolResult.Instance.PhysicalAppearenceFlowSensorResult.Id,
                Name = VerificationToolResult.Instance.PhysicalAppearenceFlowSensorResult.Name,
                FlowResult = VerificationResults.NotVerified,
                NoFlowResult = VerificationResults.NotVerified,
                FlowLastTime = DateTime.MinValue,
                NoFlowLastTime = DateTime.MinValue,
                TotalResult = VerificationToolResult.Instance.PhysicalAppearenceFlowSensorResult.Result,
                TotalLastTime = VerificationToolResult.Instance.PhysicalAppearenceFlowSensorResult.LastTime
            };
        }

        /// <summary>
        /// Same adaptation as GetLCDResult, for the transmitter's physical-appearance result.
        /// </summary>
        private StandardVerificationResult GetTransmitterResult()
        {
            return new StandardVerificationResult()
            {
                Id = VerificationToolResult.Instance.PhysicalAppearenceTransmitterResult.Id,
                Name = VerificationToolResult.Instance.PhysicalAppearenceTransmitterResult.Name,
                FlowResult = VerificationResults.NotVerified,
                NoFlowResult = VerificationResults.NotVerified,
                FlowLastTime = DateTime.MinValue,
                NoFlowLastTime = DateTime.MinValue,
                TotalResult = VerificationToolResult.Instance.PhysicalAppearenceTransmitterResult.Result,
                TotalLastTime = VerificationToolResult.Instance.PhysicalAppearenceTransmitterResult.LastTime
            };
        }

        public string FlowLastTime
        {
            get
            {
                // Folds flow times over circuit, device status, connection and indicator groups.
                // Example: circuit max 10:05, others earlier, stored field 10:02 gives 10:05,
                // which is stored back.
                List<StandardVerificationResult> indicatorCheckResults = new List<StandardVerificationResult>();
                indicatorCheckResults.Add(this.GetIndicatorStatusResult());
                // Seeding each call with the field itself makes the stored value a running maximum
                // that never goes back in time between reads.
                this.flowlastDatetime = this.GetFlowMaxLasttime(this.CircuitResults, this.flowlastDatetime);
                this.flowlastDatetime = this.GetFlowMaxLasttime(this.DeviceStatusResults, this.flowlastDatetime);
                this.flowlastDatetime = this.GetFlowMaxLasttime(this.ConnectionStatusResults, this.flowlastDatetime);
                this.flowlastDatetime = this.GetFlowMaxLasttime(indicatorCheckResults, this.flowlastDatetime);

                // IsShowFlow reads the field just updated, so notifying here lets bound visibility
                // follow the new time.
                this.RaisePropertyChanged("IsShowFlow");
                // The result is the DateTime's current-culture text in parentheses; under en-US an
                // unset time shows as "(1/1/0001 12:00:00 AM)".
                return string.Format("(" + this.flowlastDatetime.ToString() + ")");
            }
        }

        public string NoFlowLastTime
        {
            get
            {
                // Mirrors FlowLastTime over the same four groups, but with NoFlowLastTime values
                // and the noFlowlastDatetime field.
                List<StandardVerificationResult> indicatorCheckResults = new List<StandardVerificationResult>();
                indicatorCheckResults.Add(this.GetIndicatorStatusResult());
                this.noFlowlastDatetime = this.GetNoFlowMaxLasttime(this.CircuitResults, this.noFlowlastDatetime);
                this.noFlowlastDatetime = this.GetNoFlowMaxLasttime(this.DeviceStatusResults, this.noFlowlastDatetime);
                this.noFlowlastDatetime = this.GetNoFlowMaxLasttime(this.ConnectionStatusResults, this.noFlowlastDatetime);
                this.noFlowlastDatetime = this.GetNoFlowMaxLasttime(indicatorCheckResults, this.noFlowlastDatetime);


                // Lets IsShowNoFlow, which tests the field updated above, be re-read by the view.
                this.RaisePropertyChanged("IsShowNoFlow");
                return string.Format("(" + this.noFlowlastDatetime.ToString() + ")");
            }
        }

        public string TotalLastTime
        {
            get
            {
                // A local start value, unlike the flow fields, so the total is recomputed from
                // scratch on each read and can also move earlier if the stored results change.
                DateTime totalLastDatetime = DateTime.MinValue;
                totalLastDatetime = this.GetTotalMaxLasttime(this.CircuitResults, totalLastDatetime);
                totalLastDatetime = this.GetTotalMaxLasttime(this.DeviceStatusResults, totalLastDatetime);
                totalLastDatetime = this.GetTotalMaxLasttime(this.ConnectionStatusResults, totalLastDatetime);
                // Reading IndicatorCheckResults and PhysicalAppearenceResults here rebuilds those
                // lists and overwrites their fields as a side effect.
                totalLastDatetime = this.GetTotalMaxLasttime(this.IndicatorCheckResults, totalLastDatetime);
                // Physical appearance joins only the total fold, since its TotalLastTime is the
                // only real time those entries carry.
                totalLastDatetime = this.GetTotalMaxLasttime(this.PhysicalAppearenceResults, totalLastDatetime);
                this.RaisePropertyChanged("IsShowNoFlow");
                return string.Format("(" + totalLastDatetime.ToString() + ")");
            }
        }

        public bool IsShowFlow
        {
            get 
            { 
                // False until FlowLastTime has been read with at least one flow time later than
                // MinValue.
                if (this.flowlastDatetime == DateTime.MinValue) return false;
                return true; 
            }
        }

        public bool IsShowNoFlow
        {
            get
            {
                // False until NoFlowLastTime has been read with at least one no-flow time later
                // than MinValue.
                if (this.noFlowlastDatetime == DateTime.MinValue)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Returns the latest FlowLastTime in the list, or lastTime if that is later. An empty list
        /// returns lastTime, so the running maximum a caller passes
        /// in is kept. Example: times 10:00 and 10:05 with lastTime 10:02 give 10:05.
        /// </summary>
        private DateTime GetFlowMaxLasttime(IList<StandardVerificationResult> results, DateTime lastTime)
        {
            // Starting at MinValue means entries left at MinValue, such as the adapted LCD or
            // physical-appearance ones, never change the result.
            DateTime maxLastTime = DateTime.MinValue;
            // A null list would throw here; an empty one keeps the caller's value unchanged.
            if (results.Count <= 0)
                return lastTime;
            foreach (StandardVerificationResult result in results)
            {
                if (maxLastTime < result.FlowLastTime)
                {
                    maxLastTime = result.FlowLastTime;
                }
            }
            // Merging the caller's value last lets repeated calls chain into one maximum across
            // several groups.
            if (maxLastTime < lastTime)
                maxLastTime = lastTime;
            return maxLastTime;
        }

        /// <summary>
        /// Same rule as GetFlowMaxLasttime, but for NoFlowLastTime. An empty list returns
        /// lastTime.
        /// </summary>
        private DateTime GetNoFlowMaxLasttime(IList<StandardVerificationResult> results, DateTime lastTime)
        {
            // Same MinValue start as in GetFlowMaxLasttime, so unset no-flow times are ignored.
            DateTime maxLastTime = DateTime.MinValue;
            if (results.Count <= 0)
                return lastTime;
            foreach (StandardVerificationResult result in results)
            {
                if (maxLastTime < result.NoFlowLastTime)
                {
                    maxLastTime = result.NoFlowLastTime;
                }
            }
            // Keeps the caller's running value when it is later than anything in this list.
            if (maxLastTime < lastTime)
                maxLastTime = lastTime;
            return maxLastTime;
        }

        /// <summary>
        /// Same rule as GetFlowMaxLasttime, but for TotalLastTime. An empty list returns
        /// lastTime.
        /// </summary>
        private DateTime GetTotalMaxLasttime(IList<StandardVerificationResult> results, DateTime lastTime)
        {
            // Same MinValue start; entries with an unset total time do not affect the result.
            DateTime maxLastTime = DateTime.MinValue;
            if (results.Count <= 0)
                return lastTime;
            foreach (StandardVerificationResult result in results)
            {
                if (maxLastTime < result.TotalLastTime)
                {
                    maxLastTime = result.TotalLastTime;
                }
            }
            // Chains with the previous group's maximum, as TotalLastTime does across its five
            // groups.
            if (maxLastTime < lastTime)
                maxLastTime = lastTime;
            return maxLastTime;
        }
    }
}
