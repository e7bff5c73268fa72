/*
 * Runs one analog output verification step, or shows the result page when ID is Completed. On a
 * step page, Next disables navigation, builds an AnalogOutputSequence for the selected output and
 * writes TargetSettingValue to the device. The sequence's completion callback re-enables the
 * buttons and then advances, stays, or hands off to connection-error handling. SelectedAOType
 * picks which of the two result sets on the shared VerificationToolResult singleton is read and
 * listed. OnNext and OnBack enable Skip once a non-NG result exists for this step's setting value,
 * and OnBack clears the first-open flags so later writes take the in-test path.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutput
{
    /// <summary>
    /// One page type serves two roles: the Completed step is the summary page listing results, and
    /// every other ID is a step that writes one analog output test value to the device.
    /// </summary>
    public class AnalogOutputResultViewModel : VerificationResultPage
    {
        private string targetValue = null;
        /// <summary>
        /// Value written to the device, matched against stored results to decide Skip, and inserted
        /// into the step name.
        /// </summary>
        private int targetSettingValue = 0;

        /// <summary>
        /// Rebuilt from scratch on every read of Results.
        /// </summary>
        private List<AOVerificationDisplayResult> results = null;
        private AOTypes selectedAOType;
        /// <summary>
        /// Replaced by a new sequence on every Next, so only the latest one's completion handler is
        /// attached here.
        /// </summary>
        AnalogOutputSequence analogOutputSequence;

        /// <summary>
        /// True until the page is re-entered through OnBack; together with IsOnlyReaded it chooses
        /// which connection-error path a failed sequence takes.
        /// </summary>
        private bool isFirstOpened = true;
        /// <summary>
        /// Chooses between BeforeTestOutputSetting and WriteAOSetttingValueInTesting in
        /// SetSettingValue.
        /// </summary>
        private bool isFirstNewVerificatingView = true;

        public AnalogOutputResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Step pages start with Back, Next and Abort enabled. The result page (Completed) keeps
            // only Back and Done enabled, and its Done item shows the Back label.
            if (ID != (int)AnalogOutputVerificationSteps.Completed)
            {

                specificActions = new List<YApplicationSpecificActionItemCustom> 
                { 
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back,Resources.Resources.Label_Back,Resources.Resources.Label_Back,true,true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next,Resources.Resources.Label_Next, Resources.Resources.Label_Next,true,true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip,Resources.Resources.Label_Skip,Resources.Resources.Label_Skip, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done,Resources.Resources.Label_Done,Resources.Resources.Label_Done, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort,Resources.Resources.Label_Abort,Resources.Resources.Label_Abort,true, true)
                };
            }
            else
            {
                specificActions = new List<YApplicationSpecificActionItemCustom> 
                { 
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back,Resources.Resources.Label_Back,Resources.Resources.Label_Back,true,true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next,Resources.Resources.Label_Next, Resources.Resources.Label_Next,false,true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip,Resources.Resources.Label_Skip,Resources.Resources.Label_Skip, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done,Resources.Resources.Label_Done,Resources.Resources.Label_Back,true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort,Resources.Resources.Label_Abort,Resources.Resources.Label_Abort,false, true)
                };
            }
        }

        /// <summary>
        /// Maps the action bar's item IDs onto wizard navigation; any ID not handled here goes to
        /// the base class.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch ((CustomActionIds)actionId)
            {
                case CustomActionIds.Back:
                    // Step pages move in strides of two: from ID 5, Back jumps to page 3, while ID
                    // 1 uses the wizard's plain GoBack.
                    if (ID != 1)
                    {
                        GoBackTo(ID - 2);
                    }
                    else
                    {
                        GoBack();
                    }
                    break;
                case CustomActionIds.Next:
                    // Next does not navigate here; GoNext happens only when the write sequence
                    // reports True.
                    SetSettingValue();
                    break;
                case CustomActionIds.Skip:
                    // Skips past this step without writing anything, e.g. from ID 3 to page 5.
                    Skip(ID + 2);
                    break;
                case CustomActionIds.Done:
                    DoFinish();
                    break;
                case CustomActionIds.Abort:
                    Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        public override void OnNext(IWizardPage from)
        {
            // The base handling runs first, then Skip is re-evaluated against the stored results.
            base.OnNext(from);
            if (ID != (int)AnalogOutputVerificationSteps.Completed)
            {
                bool hasResult = JudgeCurrentItemHasResult();
                if (hasResult)
                {
                    // After construction this class only ever turns Skip on, so once a matching
                    // result exists the button stays enabled.
                    EnableDisableButton(CustomActionIds.Skip, true);
                    RaiseFunctionChanged();
                }
            }
        }

        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            if (ID != (int)AnalogOutputVerificationSteps.Completed)
            {
                bool hasResult = JudgeCurrentItemHasResult();
                if (hasResult)
                {
                    EnableDisableButton(CustomActionIds.Skip, true);
                    RaiseFunctionChanged();
                }
            }

            // After coming back to this page, a later Next writes through
            // WriteAOSetttingValueInTesting, and a failed read-only sequence goes to
            // CheckAndCloseVerificationTool instead of ReturnInitailezedUI.
            isFirstOpened = false;
            IsFirstNewVerificatingView = false;
        }

        private bool JudgeCurrentItemHasResult()
        {
            bool hasResult = false;
            // Scans every entry without stopping early; for example, with results for 4 (NG) and
            // 12 (OK), a TargetSettingValue of 12 gives true and 4 gives false. With duplicates,
            // one non-NG entry is enough.
            foreach (AnalogOutputItemResult item in AOResult.Results)
            {
                if (item.SettingValue == TargetSettingValue && item.Result != VerificationResults.NG)
                {
                    hasResult = true;
                }
            }
            return hasResult;
        }

        public override string Name
        {
            get
            {
                if (ID == (int)AnalogOutputVerificationSteps.Completed)
                {
                    return string.Format(Resources.Resources.Step_Result);
                }
                else
                {
                    // The step title embeds the setting value through the resource format string.
                    return string.Format(Resources.Resources.AnalogOutput_Step, TargetSettingValue);
                }
            }
        }
        public string TargetValue
        {
            get
            {
                return targetValue;
            }
            set
            {
                targetValue = value;
                RaisePropertyChanged("TargetValue");
            }
        }

        public int TargetSettingValue
        {
            get
            {
                return targetSettingValue;
            }
            set
            {
                targetSettingValue = value;
                RaisePropertyChanged("TargetSettingValue");
            }
        }

        #region Results

        /// <summary>
        /// AO1 reads the first result set; any other value, including AO2, reads the second.
        /// </summary>
        Datatypes.AnalogOutputOverallResult AOResult
        {
            get
            {
                if (SelectedAOType == AOTypes.AO1)
                {
                    return VerificationToolResult.Instance.AnalogOutput1VerificationResult;
                }
                else
                {
                    return VerificationToolResult.Instance.AnalogOutput2VerificationResult;
                }

            }
        }
        public List<AOVerificationDisplayResult> Results
        {
            get
            {
                // Each read wraps every stored item in a fresh display object, so bindings always
                // see the current contents of the result set.
                results = new List<AOVerificationDisplayResult>();
                AOVerificationDisplayResult result;
                foreach (Datatypes.AnalogOutputItemResult item in AOResult.Results)
                {
                    result = new AOVerificationDisplayResult();
                    result.ResultData = item;
                    results.Add(result);
                }
                return results;
            }
        }
        #endregion

        public AOTypes SelectedAOType
        {
            get
            {
                return selectedAOType;
            }
            // Raises no property change, so bindings to Results or SeletedAnalogOutputName do not
            // refresh when this is set later.
            set
            {
                selectedAOType = value;
            }
        }

        public string SeletedAnalogOutputName
        {
            get
            {
                if (SelectedAOType == AOTypes.AO1)
                {
                    return Resources.Resources.Label_AO1;
                }
                else
                {
                    return Resources.Resources.Label_AO2;
                }
            }
        }

        #region Function
        private void SetSettingValue()
        {
            // Busy state and disabled Back, Next and Abort hold until the completion callback
            // runs, which keeps a second Next from starting another sequence meanwhile.
            FunctionContext.Instance.StartBusy();
            EnableDisableButton(CustomActionIds.Back, false);
            EnableDisableButton(CustomActionIds.Next, false);
            EnableDisableButton(CustomActionIds.Abort, false);
            RaiseFunctionChanged();
            analogOutputSequence = new AnalogOutputSequence
            {
                SelectAO = SelectedAOType
            };

            // The handler is attached before the sequence is started, so a completion raised
            // during the start call is still handled.
            analogOutputSequence.InitialReadWriteSequenceCompleted += (s, e) =>
            {
                // Buttons are restored on every outcome before branching, including Cancel.
                FunctionContext.Instance.EndBusy();
                EnableDisableButton(CustomActionIds.Back, true);
                EnableDisableButton(CustomActionIds.Next, true);
                EnableDisableButton(CustomActionIds.Abort, true);
                RaiseFunctionChanged();

                if (e.Result.Result == SequenceResultType.True)
                {
                    GoNext();
                }
                else if (e.Result.Result == SequenceResultType.Cancel)
                {
                    // Cancel leaves the user on this page with the buttons re-enabled.
                    return;
                }
                else
                {
                    // A failure where the sequence only read, on a page never re-entered via Back,
                    // returns the wizard to its initial UI; any other failure goes through the
                    // check-and-close path.
                    if (isFirstOpened && e.Result.IsOnlyReaded)
                    {
                        ConnectionErrorMessageUtility.ReturnInitailezedUI(Wizard);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    }
                }
            };
            // The first write from this view uses the pre-test setting sequence; after a return
            // via Back it writes the value directly.
            if (IsFirstNewVerificatingView)
            {
                analogOutputSequence.BeforeTestOutputSetting(TargetSettingValue);
            }
            else
            {
                analogOutputSequence.WriteAOSetttingValueInTesting(TargetSettingValue);
            }
        }

        public bool IsFirstNewVerificatingView
        {
            get
            {
                return isFirstNewVerificatingView;
            }
            set
            {
                isFirstNewVerificatingView = value;
            }
        }
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // Find returns null for an ID not in specificActions, which makes this a no-op.
            // Callers follow it with RaiseFunctionChanged so the action bar redraws.
            YApplicationSpecificActionItemCustom actionItem = specificActions.Find(item =>
            {
                return item.ID == (int)actionId;
            });
            if (actionItem != null)
            {
                actionItem.Enabled = enabled;
            }
        }
        #endregion
    }
}
