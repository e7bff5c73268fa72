/*
 * Hosts the DRS function as a three-page wizard and hands the function's actions to it. The wizard
 * is built lazily on first access to ViewModel, with its pages added in selection, configuration,
 * result order. Initialize passes the context to the base class, starts the shared UIParameters
 * data load, then initializes the wizard. Action lists come straight from the wizard, and
 * invocations are filtered by the context's busy flag before being forwarded.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.ViewModel.Pages;
using Welbetor.IA.DRS.UI.ViewModel.Wizard;

namespace Welbetor.IA.DRS.UI.ViewModel
{
        public class DRSMainViewModel : DRSFunctionViewModel
        {
                private WizardViewModel viewModel;
                public WizardViewModel ViewModel
                {
                        get
                        {
                                // Created on first read, with its three pages added before it is
                                // returned, so every later read gets the same instance.
                                if(viewModel == null)
                                {
                                        viewModel = new WizardViewModel();
                                        viewModel.AddPage(new SelectionPageViewModel());
                                        viewModel.AddPage(new ConfigurationsPage());
                                        viewModel.AddPage(new CalculationResultPage());
                                }
                                return viewModel;
                        }
                }
                public UIParameters UIParameters
                {
                        get
                        {
                                return UIParameters.Instance;
                        }
                }
                
                public override void Initialize(FunctionContext functionContext)
                {
                    base.Initialize(functionContext);

                    // The callback is empty, so nothing here reacts to the load's result or error;
                    // the wizard is initialized right after this call returns.
                    UIParameters.LoadDataSet(functionContext.UIDataAccessAgent, (result, error) => {});
                    ViewModel.Initialize(functionContext);
                }
                /// <summary>
                /// Both action lists are read from the wizard on each access rather than cached
                /// here.
                /// </summary>
                public override IEnumerable<YApplicationSpecificActionItem> CustomActions
                {
                        get
                        {
                                return ViewModel.CustomActions;
                        }
                }

                public override IEnumerable<YStandardActionItem> StandardActions
                {
                        get
                        {
                                return ViewModel.StandardActions;
                        }
                }

                public override void InvokeCustomAction(int actionId)
                {
                        if(ViewModel == null)
                        {
                            return;
                        }

                        // Every custom action is dropped while the context is busy, unlike
                        // standard actions, where only Apply is.
                        if(this.FunctionContext.IsBusy == true)
                        {
                            return;
                        }

                        ViewModel.InvokeCustomAction(actionId);
                }

                public override void InvokeStandardAction(YStandardActionId actionId)
                {
                        if (ViewModel == null)
                        {
                            return;
                        }

                        // While busy, only Apply is blocked. Every other standard action still
                        // reaches the wizard.
                        if(actionId == YStandardActionId.Apply)
                        {
                            if(this.FunctionContext.IsBusy == true)
                            {
                                return;
                            }
                        }
                        ViewModel.InvokeStandardAction(actionId);
                }
        }
}
