/*
 * Runs the pulse output test for the selected output as a wizard step and moves on only when the
 * test succeeds. Next locks navigation, builds a PulseOutputSequence with a completion callback
 * and starts the test that matches the output and its stored setting value. The callback unlocks
 * the page and then goes next, stays, resets the UI or runs the tool-closing check. Target value
 * and name come from the shared VerificationToolResult for the chosen output. The isFirstOpened
 * flag, cleared once OnBack runs, decides how a failed test is handled.
 */
using System;
using System.Collections.Generic;

using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput
{
    #region VerificatingViewModel
    /// <summary>
    /// VerificatingViewModel
    /// </summary>
    public class VerificatingViewModel : WizardPageBase
    {
        /// <summary>
        /// Chooses which pulse output the page reads and tests. The members below compare it with
        /// AO1 or AO2 and treat any other value as the opposite output.
        /// </summary>
        private AOTypes selectedPOType;
        /// <summary>
        /// Recreated on every Next, so each run gets a fresh sequence and a fresh callback.
        /// </summary>
        private PulseOutputSequence pulseOutputSequence;
        /// <summary>
        /// True until the page receives OnBack. Together with IsOnlyReaded it sends a failed first
        /// run back to the initialized UI instead of the closing check.
        /// </summary>
        private bool isFirstOpened = true;

        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back,
            Next,
            Skip,
            Done,
            Abort,
        }

        public VerificatingViewModel(Wizard wizard, int id) : base(wizard, id)
        {
            this.specificActions = new List<YApplicationSpecificActionItemCustom>() {
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Back,
                    Resources.Resources.Label_Back,
                    Resources.Resources.Label_Back,
                    true,
                    true),
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Next,
                    Resources.Resources.Label_Next,
                    Resources.Resources.Label_Next,
                    true,
                    true),
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Skip,
                    Resources.Resources.Label_Skip,
                    Resources.Resources.Label_Skip,
                    false,
                    true),
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Done,
                    Resources.Resources.Label_Done,
                    Resources.Resources.Label_Done,
                    false,
                    true),
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Abort,
                    Resources.Resources.Label_Abort,
                    Resources.Resources.Label_Abort,
                    true,
                    true)
            };
        }

        /// <summary>
        /// Next starts the test instead of navigating, and the page advances only from the sequence
        /// callback. Skip, Done and unknown ids go to the base.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                // Back
                case (int)CustomActionIds.Back:
                    this.GoBack();
                    break;
                // Next
                case (int)CustomActionIds.Next:
                    this.Next();
                    break;
                // Cancel
                case (int)CustomActionIds.Abort:
                    this.Cancel();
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
                return Resources.Resources.Setp_Output_Measure;
            }
        }

        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            // After this, any failed run goes to the tool-closing check rather than the UI reset.
            isFirstOpened = false;
        }

        public AOTypes SelectedPOType
        {
            get
            {
                return this.selectedPOType;
            }
            set
            {
                this.selectedPOType = value;
            }
        }

        public string SeletedPulseOutputName
        {
            get
            {
                // Only AO1 gives the PO1 label; every other type, AO2 included, shows PO2.
                if (SelectedPOType == AOTypes.AO1)
                {
                    return Resources.Resources.Label_PO1;
                }
                else
                {
                    return Resources.Resources.Label_PO2;
                }
            }
        }

        /// <summary>
        /// Returns the setting value stored for the selected output. AO2 reads pulse output 2, and
        /// every other type reads pulse output 1.
        /// </summary>
        private int GetTargetValue()
        {
            if (SelectedPOType == AOTypes.AO2)
            {
                return VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.SettingValue;
            }
            else 
            {
                return VerificationToolResult.Instance.PulseOutput1VerificationResult.Result.SettingValue;
            }
        }

        public string TargetValueName
        {
            get
            {
                // Uses the same AO2-versus-other split as GetTargetValue, so the name matches the
                // value being tested.
                if (SelectedPOType == AOTypes.AO2)
                {
                    return VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.Name;
                }
                else
                {
                    return VerificationToolResult.Instance.PulseOutput1VerificationResult.Result.Name;
                }
            }
        }

        private void Next()
        {
            // The page goes busy and Back, Next and Abort are locked before the sequence starts,
            // so a second run or navigation cannot begin mid-test. The completion callback unlocks
            // them, or Next itself does when no sequence is started.
            FunctionContext.Instance.StartBusy();
            EnableButton(CustomActionIds.Back, false);
            EnableButton(CustomActionIds.Next, false);
            EnableButton(CustomActionIds.Abort, false);
            RaiseFunctionChanged();

            pulseOutputSequence = new PulseOutputSequence();
            // The sequence is given 1 for AO1 and 2 for any other type.
            pulseOutputSequence.SelectPO = (ushort)(SelectedPOType == AOTypes.AO1 ? 1 : 2);
            // Runs when the sequence completes. In every case it first undoes the busy state and
            // button locking set above, then acts on the result.
            pulseOutputSequence.ReadWriteSequenceCompleted = (s, e) =>
            {
                FunctionContext.Instance.EndBusy();
                EnableButton(CustomActionIds.Back, true);
                EnableButton(CustomActionIds.Next, true);
                EnableButton(CustomActionIds.Abort, true);
                RaiseFunctionChanged();

                // A True result advances the wizard. Cancel leaves the page where it is, with the
                // buttons already unlocked.
                if (e.Result.Result == SequenceResultType.True)
                {
                    GoNext();
                }
                else if (e.Result.Result == SequenceResultType.Cancel)
                {
                    return;
                }
                else
                {
                    // A failure on the first opening with IsOnlyReaded true resets the wizard UI.
                    // A failure with IsOnlyReaded false, or after the page has been returned to
                    // through OnBack, runs the tool-closing check.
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

            // For AO2, only setting values 2 and 100 start a test. Any other value starts nothing,
            // and the page leaves the busy state and unlocks the buttons here because the
            // completion callback never fires.
            if (SelectedPOType == AOTypes.AO2)
            {
                // Example: a stored value of 2 calls ProcessPO2TestOutput2PPSSettingValue(2),
                // because GetTargetValue returns that same value for AO2. A value of 100 calls
                // StartPO2TestOutput100PPSSettingValue(100), and 50 starts nothing.
                if (VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.SettingValue
                    == 2)
                {
                    pulseOutputSequence.ProcessPO2TestOutput2PPSSettingValue(GetTargetValue());
                }
                else if (VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.SettingValue
                    == 100)
                {
                    pulseOutputSequence.StartPO2TestOutput100PPSSettingValue(GetTargetValue());
                }
                else
                {
                    FunctionContext.Instance.EndBusy();
                    EnableButton(CustomActionIds.Back, true);
                    EnableButton(CustomActionIds.Next, true);
                    EnableButton(CustomActionIds.Abort, true);
                    RaiseFunctionChanged();
                }
            }
            else
            {
                // Output 1 starts its test with whatever setting value is stored, without checking
                // it.
                pulseOutputSequence.StartPO1TestOutput(GetTargetValue());
            }
        }

        /// <summary>
        /// Changes the Enabled flag of the first action whose ID matches, and ignores an id with no
        /// action. It does not raise change notification itself, so callers call
        /// RaiseFunctionChanged after a batch of changes.
        /// </summary>
        private void EnableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom item = this.specificActions.Find(
                                   delegate(YApplicationSpecificActionItemCustom customItem)
                                   {
                                       return customItem.ID == (int)actionId;
                                   }
                                   );
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }
    }
    #endregion
}
