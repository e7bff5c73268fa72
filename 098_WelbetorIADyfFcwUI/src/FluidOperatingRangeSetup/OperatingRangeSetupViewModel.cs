/*
 * Drives the fluid operating-range step of the wizard: on start it loads the stored
 * operating-range info, and on save it validates the values edited in a gas or a liquid child view
 * model and writes them back. InitViewModel sends a GetOperatingRangeSetupInfo request
 * asynchronously. Initialize, run from its callback, caches the returned info in
 * operatingRangeInfo, sets Category and NameMethod and loads both child view models. ProcessData
 * later reads the same cached info to pick the liquid path for fluid categories 1 and 3 and the
 * gas path for every other category. Each path stores the child's values into operatingRangeInfo,
 * sends a SetOperatingRangeInfo request and reports the outcome through SaveCompleted. ProcessData
 * therefore needs Initialize to have succeeded first, since it dereferences operatingRangeInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using CommonResource = Welbetor.IA.Dyf.Fcw.Resource.Properties.Resources;
using ErrorsResource = Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidOperatingRangeSetup
{
    /// <summary>
    /// OperatingRangeSetup wizard view model.
    /// </summary>
    public class OperatingRangeSetupViewModel : FcwWizardContext
    {
        #region Fields

        private const double InitialValue = -999999;

        /// <summary>
        /// Starts at 2 and is changed only through FluidTypeSelected.
        /// </summary>
        private int fluidTypeSelected = 2;

        private CategoryType category;

        private string nameMethod;

        /// <summary>
        /// Set to the calculation-error text in the constructor and shown by the gas save path when
        /// the data side returns a nonzero ReturnValue.
        /// </summary>
        private string error;

        private List<FcwApplicationSpecificActionItem> customActions;

        private List<FcwStandardActionItem> standardActions;

        private FrameworkElement content;

        private GasOperatingRangeSetupViewModel gasOperatingRangeSetupViewModel;

        private LiquidOperatingRangeSetupViewModel liquidOperatingRangeSetupViewModel;

        /// <summary>
        /// Holds the info loaded by Initialize; both save paths overwrite it with the child's
        /// StoreValues result before sending, so after a save it holds the values last sent.
        /// </summary>
        private FluidOperatingRangeInfo operatingRangeInfo;

        #endregion

        #region Init

        /// <summary>
        /// Constructor.
        /// </summary>
        public OperatingRangeSetupViewModel()
        {
            error = ErrorsResource.CalculationError;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the selected Operating Range.
        /// </summary>
        public int FluidTypeSelected
        {
            get
            {
                return fluidTypeSelected;
            }

            set
            {
                fluidTypeSelected = value;
                OnPropertyChanged("FluidType");
            }
        }

        /// <summary>
        /// Gets the fluid method name.
        /// </summary>
        public string NameMethod
        {
            get
            {
                return nameMethod;
            }

            set
            {
                nameMethod = value;
                OnPropertyChanged("NameMethod");
            }
        }

        /// <summary>
        /// Gets the fluid category.
        /// </summary>
        public CategoryType Category
        {
            get
            {
                return category;
            }

            set
            {
                category = value;
                OnPropertyChanged("Category");
            }
        }

        /// <summary>
        /// Gets the content.
        /// </summary>
        public FrameworkElement Content
        {
            get
            {
                return content;
            }

            set
            {
                content = value;
                OnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Gas Operating Range Setup view model.
        /// </summary>
        public GasOperatingRangeSetupViewModel GasOperatingRangeSetupViewModel
        {
            get
            {
                // Created on first read, so Initialize and the save paths can call the child
                // without a null check; assigning through the setter replaces it and raises a
                // change notification.
                if (gasOperatingRangeSetupViewModel == null)
                {
                    gasOperatingRangeSetupViewModel = new GasOperatingRangeSetupViewModel();
                }

                return gasOperatingRangeSetupViewModel;
            }

            set
            {
                gasOperatingRangeSetupViewModel = value;
                OnPropertyChanged("GasOperatingRangeSetupViewModel");
            }
        }

        /// <summary>
        /// Liquid Operating Range Setup view model.
        /// </summary>
        public LiquidOperatingRangeSetupViewModel LiquidOperatingRangeSetupViewModel
        {
            get
            {
                // Same lazy creation as the gas child; both children are built and initialized
                // even though only one of them is used per save.
                if (liquidOperatingRangeSetupViewModel == null)
                {
                    liquidOperatingRangeSetupViewModel = new LiquidOperatingRangeSetupViewModel();
                }

                return liquidOperatingRangeSetupViewModel;
            }

            set
            {
                liquidOperatingRangeSetupViewModel = value;
                OnPropertyChanged("LiquidOperatingRangeSetupViewModel");
            }
        }

        #endregion

        #region Template method

        /// <summary>
        /// Gets the custom action.
        /// </summary>
        /// <returns><see cref="FcwApplicationSpecificActionItem"/>.</returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // The list is created once and cached empty; nothing is added here, so this step
            // contributes no custom actions.
            if (customActions == null)
            {
                customActions = new List<FcwApplicationSpecificActionItem>();
            }

            return customActions;
        }

        /// <summary>
        /// Gets the standard action.
        /// </summary>
        /// <returns><see cref="FcwStandardActionItem"/>.</returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            // Cached the same way; this step contributes no standard actions either.
            if (standardActions == null)
            {
                standardActions = new List<FcwStandardActionItem>();
            }

            return standardActions;
        }

        /// <summary>
        /// Initialize view model.
        /// </summary>
        protected override void InitViewModel()
        {
            // Only one request is sent, so Initialize expects the matching response as the first
            // item.
            var requestMessages = new List<FcwRequestMessage>
            {
                new GetOperatingRangeSetupInfoRequestMessage()
            };
            // The call returns at once and the result arrives in the callback, which ends the
            // operation and hands the responses to Initialize; completion is therefore reported
            // later through OnInitializeCompleted_Handler, not by this method.
            Context.UiDataAccessProxyAgent.BeginProcessMessage(
                requestMessages,
                asyncResult =>
                    {
                        var responses = Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                        Initialize(responses);
                    },
                null);
        }

        /// <summary>
        /// Initialize the components.
        /// </summary>
        /// <param name="responses">The response message.</param>
        private void Initialize(IEnumerable<FcwResponseMessage> responses)
        {
            // Every exit reports exactly one result: Failed for a null or empty list, a first
            // response of another type, missing info, or an undefined or zero category, and Next
            // only when all checks pass.
            if (responses != null && responses.Count() > 0)
            {
                GetOperatingRangeSetupInfoResponseMessage getOperatingRangeSetupInfoResponseMessage = responses.FirstOrDefault() as GetOperatingRangeSetupInfoResponseMessage;
                // The first response is cast with as, so a response of a different type becomes
                // null and fails the step instead of throwing.
                if (getOperatingRangeSetupInfoResponseMessage == null || getOperatingRangeSetupInfoResponseMessage.OperatingRangeInfo == null)
                {
                    OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                operatingRangeInfo = getOperatingRangeSetupInfoResponseMessage.OperatingRangeInfo;

                // The category must be a defined CategoryType value and also nonzero; for example
                // FluidCat 0 fails here even if the enum defines 0, and a value outside the enum
                // fails as well.
                if (Enum.IsDefined(typeof(CategoryType), operatingRangeInfo.FluidCat) && operatingRangeInfo.FluidCat != 0)
                {
                    Category = (CategoryType)operatingRangeInfo.FluidCat;
                    NameMethod = operatingRangeInfo.FluidName;
                    // Both children are loaded from the same info so that whichever path
                    // ProcessData later picks already has its values.
                    LiquidOperatingRangeSetupViewModel.Initialize(operatingRangeInfo);
                    GasOperatingRangeSetupViewModel.Initialize(operatingRangeInfo);
                    OnInitializeCompleted_Handler(WizardResultCode.Next);
                    return;
                }

                OnInitializeCompleted_Handler(WizardResultCode.Failed);
                return;
            }

            OnInitializeCompleted_Handler(WizardResultCode.Failed);
        }

        /// <summary>
        /// Gets the image source URI.
        /// </summary>
        /// <returns>The image source path.</returns>
        protected override string GetImageSource()
        {
            return string.Empty;
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        protected override void ProcessData()
        {
            // Categories 1 and 3 take the liquid path; any other value, including 6 and 7, goes to
            // the gas path.
            if (operatingRangeInfo.FluidCat == 1 || operatingRangeInfo.FluidCat == 3)
            {
                UpdateLiquidOperatingRangeViewModel();
                return;
            }

            UpdateGasOperatingRangeViewModel();
        }

        private void UpdateGasOperatingRangeViewModel()
        {
            // An invalid child stops the save without a message from this class and without a
            // SaveCompleted call.
            if (!GasOperatingRangeSetupViewModel.IsValid)
            {
                return;
            }

            bool allowSave = true;
            // For categories 6 and 7 the pressure checks are skipped and allowSave stays true.
            if (operatingRangeInfo.FluidCat != 6 &&
                operatingRangeInfo.FluidCat != 7)
            {
                // The checks run in the order lower, upper, reference; each runs only if the one
                // before passed, so the first failure stops the rest and their messages are not
                // shown.
                bool lowerPressureRange = IsLowerPressureRangeValid();
                if (lowerPressureRange)
                {
                    bool upperPressureRangeResult = IsUpperPressureRangeValid();
                    if (!upperPressureRangeResult)
                    {
                        allowSave = false;
                    }
                    else
                    {
                        allowSave = IsReferencePressureRangeValid();
                    }
                }
                else
                {
                    allowSave = false;
                }
            }

            if (allowSave)
            {
                // The child's stored values replace the cached info before the request is built,
                // so the request carries the edited values.
                operatingRangeInfo = GasOperatingRangeSetupViewModel.StoreValues();

                var requestMessages = new List<FcwRequestMessage>()
                {
                    new SetOperatingRangeInfoRequestMessage(operatingRangeInfo)
                };
                Context.UiDataAccessProxyAgent.BeginProcessMessage(
                    requestMessages,
                    asyncResult =>
                    {
                        var responses = Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);

                        // A null or empty response list leaves the callback without any message or
                        // SaveCompleted call.
                        if (responses != null && responses.Count() > 0)
                        {
                            SetOperatingRangeInfoResponseMessage setOperatingRangeInfoResponseMessage = responses.FirstOrDefault() as SetOperatingRangeInfoResponseMessage;
                            // A response of the wrong type is reported as a save with HasError
                            // set.
                            if (setOperatingRangeInfoResponseMessage == null)
                            {
                                this.SaveCompleted(new Result(){ HasError = true });
                                return;
                            }

                            // A nonzero ReturnValue shows the calculation-error text in an error
                            // box and returns without calling SaveCompleted.
                            if (setOperatingRangeInfoResponseMessage.ReturnValue != 0)
                            {
                                this.Context.FcwUiFunction.ShowMessageBox(error, CommonResource.FCWizard, MessageBoxType.OKError);
                                return;
                            }

                            // A non-empty ErrorMessage is only a warning: it is shown, and the
                            // save is still completed as a success below.
                            if (!string.IsNullOrEmpty(setOperatingRangeInfoResponseMessage.ErrorMessage))
                            {
                                this.Context.FcwUiFunction.ShowMessageBox(setOperatingRangeInfoResponseMessage.ErrorMessage, CommonResource.FCWizard, MessageBoxType.OKWarning);
                            }

                            this.SaveCompleted(new Result());
                        }
                    },
                    null);
            }
        }

        private bool IsLowerPressureRangeValid()
        {
            // None stays the result when there is no message, so an empty validation string
            // passes.
            MessageBoxResult msgResult = MessageBoxResult.None;

            string lowerRange = GasOperatingRangeSetupViewModel.ValidatePressureRange(true);
            if (!string.IsNullOrEmpty(lowerRange))
            {
                // MessageBoxResult.No is passed as the last argument; only a returned No fails the
                // check, and any other result lets the save go on. Example: a non-empty
                // lower-range message that comes back as No makes this method return false, and
                // UpdateGasOperatingRangeViewModel then sets allowSave to false.
                msgResult = this.Context.FcwUiFunction.ShowMessageBox(lowerRange, CommonResource.FCWizard, MessageBoxType.OKInformation, MessageBoxResult.No);
            }

            if (msgResult == MessageBoxResult.No)
            {
                return false;
            }

            return true;
        }

        private bool IsUpperPressureRangeValid()
        {
            MessageBoxResult msgResult = MessageBoxResult.None;

            // Same pattern as IsLowerPressureRangeValid, but ValidatePressureRange is called with
            // false.
            string upperRange = GasOperatingRangeSetupViewModel.ValidatePressureRange(false);
            if (!string.IsNullOrEmpty(upperRange))
            {
                msgResult = this.Context.FcwUiFunction.ShowMessageBox(upperRange, CommonResource.FCWizard, MessageBoxType.OKInformation, MessageBoxResult.No);
            }

            if (msgResult == MessageBoxResult.No)
            {
                return false;
            }

            return true;
        }

        private bool IsReferencePressureRangeValid()
        {
            MessageBoxResult msgResult = MessageBoxResult.None;

            // Last check in the chain; its result becomes allowSave directly.
            string referenceRange = GasOperatingRangeSetupViewModel.ValidateReferencePressureRange();
            if (!string.IsNullOrEmpty(referenceRange))
            {
                msgResult = this.Context.FcwUiFunction.ShowMessageBox(referenceRange, CommonResource.FCWizard, MessageBoxType.OKInformation, MessageBoxResult.No);
            }

            if (msgResult == MessageBoxResult.No)
            {
                return false;
            }

            return true;
        }

        private void UpdateLiquidOperatingRangeViewModel()
        {
            // As on the gas path, an invalid child ends the save without a message; the liquid
            // path runs no pressure checks before storing.
            if (!LiquidOperatingRangeSetupViewModel.IsValid)
            {
                return;
            }

            // The edited values replace the cached info, exactly as on the gas path, before the
            // request is built.
            operatingRangeInfo = LiquidOperatingRangeSetupViewModel.StoreValues();

            var requestMessages = new List<FcwRequestMessage>()
            {
                new SetOperatingRangeInfoRequestMessage(operatingRangeInfo)
            };
            Context.UiDataAccessProxyAgent.BeginProcessMessage(
                   requestMessages,
                       asyncResult =>
                       {
                           var responses = Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);

                           if (responses != null && responses.Count() > 0)
                           {
                               SetOperatingRangeInfoResponseMessage setOperatingRangeInfoResponseMessage = responses.FirstOrDefault() as SetOperatingRangeInfoResponseMessage;
                               if (setOperatingRangeInfoResponseMessage == null)
                               {
                                   this.SaveCompleted(new Result() { HasError = true });
                                   return;
                               }

                               // Shows ErrorsResource.CalculationError directly, the same text the
                               // gas path reads from the error field.
                               if (setOperatingRangeInfoResponseMessage.ReturnValue != 0)
                               {
                                   this.Context.FcwUiFunction.ShowMessageBox(ErrorsResource.CalculationError, CommonResource.FCWizard, MessageBoxType.OKError);
                                   return;
                               }

                               if (!string.IsNullOrEmpty(setOperatingRangeInfoResponseMessage.ErrorMessage))
                               {
                                   this.Context.FcwUiFunction.ShowMessageBox(setOperatingRangeInfoResponseMessage.ErrorMessage, CommonResource.FCWizard, MessageBoxType.OKWarning);
                               }

                               // Reached with or without a preceding warning; a Result without
                               // HasError set marks success, in contrast to the wrong-type case
                               // above.
                               this.SaveCompleted(new Result());
                           }

                       },
                       null);
        }

        /// <summary>
        /// Both save callbacks finish through here, so each save outcome reported to the wizard
        /// reaches OnSaveCompleted_Handler in one place.
        /// </summary>
        private void SaveCompleted(Result result)
        {
            this.OnSaveCompleted_Handler(result);
        }
        #endregion
    }
}
