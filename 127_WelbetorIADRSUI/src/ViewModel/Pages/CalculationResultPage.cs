/*
 * Shows a tank calculation result by delegating to one of two result view models, both created and
 * initialized together. OnActivePage picks one from the shared setting mode, copies its Buttons,
 * activates it and refreshes Header. Back navigation, custom actions and standard actions then
 * forward to that child, except Close, which the wizard base handles by sending a close request to
 * the UI frame. Until the first activation ResultViewModel is null, so Header, StandardActions and
 * CustomActions fall back to base or empty values.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.Resources;
using Welbetor.IA.DRS.UI.ViewModel.Wizard;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public class CalculationResultPage : WizardPageBaseViewModel
    {
        public override string Header
        {
            get
            {
                // Once a child is chosen, its header is shown. Otherwise base.Header returns Step.
                if (ResultViewModel != null)
                {
                    return ResultViewModel.Header;
                }

                return base.Header;
            }
        }

        public override string Step
        {
            get
            {
                // The getter derives the label from the setting mode alone, even though the setter
                // stores a value in the base.
                if (UIParameters.Instance.SettingMode == TankSettingModes.UserDefinedMode)
                {
                    return Strings.Page_Result;
                }

                return Strings.Page_CalculationResult;
            }

            set
            {
                base.Step = value;
            }
        }

        private CalculationResultViewModel calculationResult;

        private CustomResultViewModel customResult;

        public UIParameters UIParameters => UIParameters.Instance;

        public TankParameters Parameter => UIParameters.Instance.Parameters;

        public CalculationResultPage()
        {
            calculationResult = new CalculationResultViewModel();
            customResult = new CustomResultViewModel();
            IsShownStartMode = true;
            // The base constructor has already set Back, Next, Apply and Cancel. This line
            // replaces that set, dropping Next for this page.
            this.Buttons = CustomActionsEnum.Back | CustomActionsEnum.Apply | CustomActionsEnum.Cancel;
        }

        public override void Initialize(FunctionContext functionContext)
        {
            base.Initialize(functionContext);
            // Both children receive the context even though only one is shown at a time. Switching
            // the setting mode between activations therefore needs no further setup.
            calculationResult.Initialize(functionContext);
            customResult.Initialize(functionContext);
        }

        private TankResultBaseViewModel resultViewModel;
        public TankResultBaseViewModel ResultViewModel
        {
            get { return resultViewModel; }
            set
            {
                resultViewModel = value;
                // Bindings to the active child refresh only through this notification.
                RaisePropertyChanged(nameof(ResultViewModel));
            }
        }

        public override void OnActivePage(int sender)
        {
            base.OnActivePage(sender);
            // The UI setting mode selects calculationResult and the user-defined mode selects
            // customResult.
            if (UIParameters.SettingMode == TankSettingModes.UiMode)
            {
                ResultViewModel = calculationResult;
            }
            else
            {
                ResultViewModel = customResult;
            }
            // The page takes its button set from the chosen child.
            Buttons = ResultViewModel.Buttons;
            ResultViewModel.OnActivePage();
            // Header depends on ResultViewModel, but the ResultViewModel setter raises only its
            // own name, so Header needs its own notification.
            RaisePropertyChanged(nameof(Header));
        }

        public override void OnBack(Action<int> callBack)
        {
            // With no child chosen, the callback is never invoked. The base version would move to
            // the previous page index instead.
            if (ResultViewModel != null)
            {
                ResultViewModel.OnBack(callBack);
            }
        }

        public override void InvokeCustomAction(int actionId)
        {
            if (ResultViewModel != null)
            {
                ResultViewModel.InvokeCustomAction(actionId);
            }
        }

        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            // Close is handled by the base. Every other id goes to the active child, or is ignored
            // if there is none.
            if (actionId == YStandardActionId.Close)
            {
                base.InvokeStandardAction(actionId);
                return;
            }

            if (ResultViewModel != null)
            {
                ResultViewModel.InvokeStandardAction(actionId);
            }
        }

        public override IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                if (ResultViewModel != null)
                {
                    return ResultViewModel.CustomActions;
                }
                // Before activation, each read returns a new empty list.
                return new List<YApplicationSpecificActionItem>();
            }
        }

        public override IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                if (ResultViewModel != null)
                {
                    return ResultViewModel.StandardActions;
                }
                // The base yields a single Apply item. It is enabled only when Buttons includes
                // Apply and ActionEnabled is true.
                return base.StandardActions;
            }
        }
    }
}
