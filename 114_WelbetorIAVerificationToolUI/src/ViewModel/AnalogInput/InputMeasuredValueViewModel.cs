/*
 * Drives the wizard step where the user enters the measured analog input value. The page shows the
 * shared analog input result from the VerificationToolResult singleton through a lazily built
 * AIItemDisplayResult wrapper. It listens to that wrapper so that edits to the input value
 * re-check whether Next may be enabled. Back, Next and Abort are handled here, and other actions
 * go to the base page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInput
{
    public class InputMeasuredValueViewModel : WizardPageBase
    {        
        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 3,
            Done = 4,
            Abort = 5
        }

        private AIItemDisplayResult displayAI;

        public InputMeasuredValueViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // EnableButton later searches this list by ID, so an action's button can be toggled
            // only if its ID appears here.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>() { 
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, false, true),
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
                        };
        }

        public override string Name
        {
            get { return Resources.Resources.Step_Enter_Input_Value; }
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            // Re-evaluates Next after the base navigation handling, so the button matches the
            // input the shared result currently holds.
            OnRefreshNextButton();
        }

        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);            

            OnRefreshNextButton();
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    {
                        this.GoBack();
                        break;
                    }
                case (int)CustomActionIds.Next:
                    {
                        this.GoNext();
                        break;
                    }
                case (int)CustomActionIds.Abort:
                    {
                        this.Cancel();
                        break;
                    }
                // Skip, Done and any unknown ID fall through to the base page's handling.
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// AI
        /// </summary>
        public AnalogInputItemResult AI
        {
            get
            {
                return VerificationToolResult.Instance.AnalogInputVerificationResult.Result;
            }
        }

        public AIItemDisplayResult DisplayAI
        {
            get
            {
                if (displayAI == null)
                {
                    displayAI = new AIItemDisplayResult();
                    // Subscribed only once, when the wrapper is created, so repeated reads of
                    // DisplayAI never add duplicate handlers.
                    displayAI.PropertyChanged += new PropertyChangedEventHandler(OnDisplayAIPropertyChanged);
                }
                AnalogInputItemResult r = this.AI;
                // Reference comparison: ResultData is reassigned only when the singleton now holds
                // a different result object, which keeps the wrapper in step with the current
                // result on every read.
                if (displayAI.ResultData != r)
                {
                    displayAI.ResultData = r;
                }

                return displayAI;
            }
        }

        /// <summary>
        /// On Display AI's PropertyChanged
        /// </summary>
        private void OnDisplayAIPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only InputValue changes trigger a re-check; other property notifications from the
            // wrapper are ignored.
            if (e.PropertyName == "InputValue")
                this.OnRefreshNextButton();
        }

        private void OnRefreshNextButton()
        {
            // Next is enabled only when the wrapper reports no error and the input is non-empty;
            // for example, an InputValue of "" or a HasError of true each leaves Next disabled.
            bool enable = true;
            if (DisplayAI.HasError)
                enable = false;

            if (string.IsNullOrEmpty(DisplayAI.InputValue))
                enable = false;

            this.EnableButton(CustomActionIds.Next, enable);
            // Raises the function-changed notification after the button state is set, so listeners
            // see the new Enabled value.
            this.RaiseFunctionChanged();
        }

        private void EnableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom button = this.specificActions.Find((YApplicationSpecificActionItemCustom item) => item.ID == (int)actionId);
            // An ID missing from the list is silently ignored.
            if (button != null)
                button.Enabled = enabled;
        }
    }
}
