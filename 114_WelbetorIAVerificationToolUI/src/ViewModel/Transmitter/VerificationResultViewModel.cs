/*
 * Drives a transmitter verification result page in a step wizard. It sets up the Back, Next, Skip,
 * Done and Abort buttons, routes their clicks to wizard navigation and exposes the measured
 * results for display. Both the results list and the Skip check read
 * VerificationToolResult.Instance.Transmitter1VerificationResult on each access, so they see
 * whatever earlier steps stored in that shared singleton. TargetValue chooses the page title and
 * where Back leads. TargetSettingValue chooses which result row decides whether Skip is offered.
 * Neither property is set in this class.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.AdvanceFunction.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using System.Security.Policy;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{
    public class VerificationResultViewModel : VerificationResultPage
    {      
        /// <summary>
        /// Refilled from scratch on every read of Results, so it only holds the last list handed
        /// out.
        /// </summary>
        private List<TransmistterVerificationDisplayResult> results;

        public VerificationResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The Completed page differs from the others only in the fourth flag of Next, Done
            // and Abort. Skip's fourth flag is false on every page.
            if (ID != (int)TransmitterSteps.Completed)
            {
                // EnableDisableButton later finds these items by ID with List.Find, which takes
                // the first match, so each action ID should appear once in this list.
                specificActions = new List<YApplicationSpecificActionItemCustom>
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true) 
                
                };
            }
            else
            {
                specificActions = new List<YApplicationSpecificActionItemCustom>
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, false, true) 
                
                };
            }
        }

        /// <summary>
        /// Maps a button press to navigation by action ID. IDs not handled here go to the base
        /// page.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    GoBackAction();
                    break;

                case (int)CustomActionIds.Next:
                    GoNext();
                    break;

                case (int)CustomActionIds.Done:
                    DoFinish();
                    break;

                case (int)CustomActionIds.Skip:
                    // The target is this page's ID plus four, fixed relative to the current step:
                    // a page with ID 10 calls Skip(14).
                    Skip(ID + 4);
                    break;
                case (int)CustomActionIds.Abort:
                    Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// TargetValue is compared by exact string equality with the resource texts for 25, 50, 75
        /// and 100. Each match returns to the knob step one point lower, so the 50 page goes back
        /// to VerificationResultOutputKnob25. Any other value, including null or empty, falls
        /// through to a plain GoBack.
        /// </summary>
        private void GoBackAction()
        {
            if (TargetValue == Welbetor.IA.VerificationTool.Resources.Resources.Tramsmitter_Result_Name_25)
            {
                GoBackTo((int)TransmitterSteps.VerificationResultOutputKnob0);
            }
            else if (TargetValue == Welbetor.IA.VerificationTool.Resources.Resources.Tramsmitter_Result_Name_50)
            {
                GoBackTo((int)TransmitterSteps.VerificationResultOutputKnob25);
            }
            else if (TargetValue == Welbetor.IA.VerificationTool.Resources.Resources.Tramsmitter_Result_Name_75)
            {
                GoBackTo((int)TransmitterSteps.VerificationResultOutputKnob50);
            }
            else if (TargetValue == Welbetor.IA.VerificationTool.Resources.Resources.Tramsmitter_Result_Name_100)
            {
                GoBackTo((int)TransmitterSteps.VerificationResultOutputKnob75);
            }
            else
            {
                GoBack();
            }
        }

        /// <summary>
        /// Runs after the base navigation handling. Skip is switched on only when the current
        /// setting already has a tested result, and this method never switches it off.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // The Completed page never has Skip enabled by navigation.
            if (ID != (int)TransmitterSteps.Completed)
            {
                bool hasResult = JudgeCurrentItemHasResult();
                if (hasResult)
                {
                    EnableDisableButton(CustomActionIds.Skip, true);
                    RaiseFunctionChanged();
                }
            }
        }

        /// <summary>
        /// Mirrors OnNext, so coming back to this page from a later step checks again whether Skip
        /// can be offered.
        /// </summary>
        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            if (ID != (int)TransmitterSteps.Completed)
            {
                bool hasResult = JudgeCurrentItemHasResult();
                if (hasResult)
                {
                    EnableDisableButton(CustomActionIds.Skip, true);
                    RaiseFunctionChanged();
                }
            }
        }

        /// <summary>
        /// An ID that is not in specificActions is ignored without error.
        /// </summary>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom item = specificActions.Find(r => r.ID == (int)actionId);
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// With an empty or null TargetValue the generic result title is shown. Otherwise the
        /// output-measure title is filled with TargetSettingValue, so the title shows the setting
        /// number rather than the TargetValue text.
        /// </summary>
        public override string Name
        {
            get
            {
                if (string.IsNullOrEmpty(TargetValue))
                {
                    return string.Format(Resources.Resources.Step_Result);
                }
                else
                {
                    return string.Format(Resources.Resources.Step_Output_Measure, TargetSettingValue);
                }
            }
        }
        
        public string TargetValue
        {
            get;
            set;
        }

        public int TargetSettingValue
        {
            get;
            set;
        }

        /// <summary>
        /// Not cached: every access reads the singleton again, so a replaced result object is
        /// picked up at once.
        /// </summary>
        private TransmitterVerificationResult TransmitterResult
        {
            get
            {
                return VerificationToolResult.Instance.Transmitter1VerificationResult; 
            }
        }

        /// <summary>
        /// Builds a new display list on every get. Each AnalogOutputItemResult is wrapped together
        /// with the SpanValue of the whole transmitter result, so all entries share one span. An
        /// empty source gives an empty list.
        /// </summary>
        public List<TransmistterVerificationDisplayResult> Results
        {
           get
            {
                results = new List<TransmistterVerificationDisplayResult>();
                foreach (AnalogOutputItemResult item in TransmitterResult.Results)
                {
                    TransmistterVerificationDisplayResult tmpResult = new TransmistterVerificationDisplayResult();
                    tmpResult.ResultData = item;
                    tmpResult.SpanValue = TransmitterResult.SpanValue;
                    results.Add(tmpResult);
                }
                return results;
            }

        }

        /// <summary>
        /// Returns true when any stored row has SettingValue equal to TargetSettingValue and a
        /// result other than NoTest. For example, rows at 25 (NoTest) and 50 (tested) with
        /// TargetSettingValue 50 give true. The loop keeps going after a match, and no rows give
        /// false.
        /// </summary>
        private bool JudgeCurrentItemHasResult()
        {
            bool hasResult = false;
            foreach (var tmpData in TransmitterResult.Results)
            {
                if (tmpData.SettingValue == TargetSettingValue && tmpData.Result != VerificationResults.NoTest)
                {
                    hasResult = true;
                }
            }
            return hasResult;
        }
    }
}
