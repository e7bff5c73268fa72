/*
 * Shows one step of the Transmitter1 verification, telling the user to set an output knob to the
 * value in AO. It offers a command to reopen a reference image and lists every stored Transmitter1
 * result. On entering the page from either direction, it checks whether the result for
 * TargetSettingValue already has an outcome and, if so, turns Skip on. AO and TargetSettingValue
 * are set from outside, and Name and Message need AO before they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Datatypes;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{
    public class SetOutputKnobViewModel : WizardPageBase
    {
        private DisplayImageInOtherWindowOperation reOpenImageOperation;
        private RelayCommand reOpenImageCommand;

        /// <summary>
        /// Image file name handed to DisplayImageInOtherWindowOperation each time the image is
        /// reopened.
        /// </summary>
        private string ImagePath = "AM012Output.png";
        public SetOutputKnobViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Back, Next and Abort start enabled, Skip and Done start disabled, and all five are
            // visible.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back,
                    Resources.Resources.Label_Back, true,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next,
                    Resources.Resources.Label_Next, true,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip,
                    Resources.Resources.Label_Skip, false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done,
                    Resources.Resources.Label_Done, false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort,Resources.Resources.Label_Abort,
                    Resources.Resources.Label_Abort, true,true),
            };
        }

        /// <summary>
        /// The values are compared in this class only as whole IDs and are never combined.
        /// </summary>
        [Flags()]
        public enum CustomActionIds : int
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 3,
            Done = 4,
            Abort = 5
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    GoBack();
                    break;
                case (int)CustomActionIds.Next:
                    GoNext();
                    break;
                case (int)CustomActionIds.Skip:
                    // Jumps to the page whose id is three past this one. Done has no case here and
                    // goes to the base handler.
                    Skip(ID + 3);
                    break;
                case (int)CustomActionIds.Abort:
                    Cancel();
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
                return string.Format(Resources.Resources.Step_Output_Measure, AO.SettingValue);
            }
        }

        public AnalogOutputItemResult AO { get; set; }

        public string Message
        {
            get
            {
                return string.Format(Resources.Resources.Set_Output_Knob, AO.SettingValue);
            }
        }


        public RelayCommand ReOpenImageCommand
        {
            get
            {
                if (null == reOpenImageCommand)
                    this.reOpenImageCommand = new RelayCommand((object p) => { this.ReOpenImage(p); });
                return reOpenImageCommand;
            }
        }

        /// <summary>
        /// Builds a new operation on every call, replacing the one previously held in the field.
        /// </summary>
        public void ReOpenImage(object parameter)
        {
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(ImagePath);
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // The Completed page never enables Skip, whatever results already exist.
            if (ID != (int)TransmitterSteps.Completed)
            {
                // Skip is only ever switched on, here and in OnBack, and never off, so once
                // enabled it stays enabled for this page object.
                bool result = JudgeCurrentItemHasResult();
                if (result)
                {
                    EnableDisableButton(CustomActionIds.Skip, true);
                    RaiseFunctionChanged();
                }
            }
        }

        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            if (ID != (int)TransmitterSteps.Completed)
            {
                bool result = JudgeCurrentItemHasResult();
                if (result)
                {
                    EnableDisableButton(CustomActionIds.Skip, true);
                    RaiseFunctionChanged();
                }
            }
        }

        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom item = specificActions.Find((YApplicationSpecificActionItemCustom item) => item.ID == (int)actionId);
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }


        /// <summary>
        /// Must match a SettingValue in the transmitter results for Skip to be offered.
        /// </summary>
        public int TargetSettingValue { get; set; }

        private TransmitterVerificationResult TransmitterResult
        {
            get
            {
                return VerificationToolResult.Instance.Transmitter1VerificationResult;
            }
        }

        private List<TransmistterVerificationDisplayResult> results;

        /// <summary>
        /// Builds a new list of new display objects on every read, each pairing one stored result
        /// with the shared span value.
        /// </summary>
        public List<TransmistterVerificationDisplayResult> Results
        {
            get
            {
                results = new List<TransmistterVerificationDisplayResult>();
                foreach (AnalogOutputItemResult ai in TransmitterResult.Results)
                {
                    TransmistterVerificationDisplayResult displayResult = new TransmistterVerificationDisplayResult();
                    displayResult.ResultData = ai;
                    displayResult.SpanValue = TransmitterResult.SpanValue;
                    results.Add(displayResult);
                }
                return results;

            }
        }

        /// <summary>
        /// True if any stored result whose SettingValue equals TargetSettingValue has a Result
        /// other than None. For example, target 12 with results for 4 (None) and 12 (not None)
        /// gives true, and no entry for 12 gives false. The loop does not stop early, which does
        /// not change the answer.
        /// </summary>
        private bool JudgeCurrentItemHasResult()
        {
            bool result = false;
            foreach (AnalogOutputItemResult ai in TransmitterResult.Results)
            {
                if (ai.SettingValue == TargetSettingValue)
                {
                    if (ai.Result != VerificationResults.None)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }
    }
}
