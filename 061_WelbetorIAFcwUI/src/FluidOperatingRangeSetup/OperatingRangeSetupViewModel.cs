namespace Welbetor.IA.Fcw.UI.FluidOperatingRangeSetup
{
    using System;
    using System.Windows;

    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.UI.FluidTypeSetup;
    using System.Collections.Generic;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using System.Linq;
    using Welbetor.IA.FlowNavigator.Help;

    /// <summary>
    /// Defines methods used to determine how to handle pressure range setup.
    /// </summary>
    public class OperatingRangeSetupViewModel : FcwWizardContext
    {
        #region Fields

        /// <summary>
        /// This is used to check if upper/lower pressure range is not yet filled by the user.
        /// </summary>
        /// <remarks>
        /// If the user doesn't enter the upper/lower pressure range. The service side will
        /// automatically set valid values.
        /// If the vlaue is -999999.0, 
        /// 1. LD410 will set YES to Two pressure input selection and 
        /// 2. the UI will show empty value for both lower/upper pressure range's value field.
        /// </remarks>>
        private const double InitialValue = -999999.0;

        /// <summary>
        /// Fluid type.
        /// </summary>
        private int fluidTypeSelected = 2;

        /// <summary>
        /// Selected Fluid Category
        /// </summary>
        private Welbetor.IA.Fcw.Datatypes.FluidTypeSetup.CategoryType category;

        /// <summary>
        /// Name/Method
        /// </summary>
        private string nameMethod;

        /// <summary>
        /// Applicable custom actions.
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// Applicable standard actions.
        /// </summary>
        private List<FcwStandardActionItem> standardActions;

        /// <summary>
        /// View model of the frame container.
        /// </summary>
        private FrameworkElement content;

        /// <summary>
        /// Gas Operating Range Setup View Model.
        /// </summary>
        private GasOperatingRangeSetupViewModel gasOperatingRangeSetupViewModel;

        /// <summary>
        /// Liquid Operating Range Setup View Model.
        /// </summary>
        private LiquidOperatingRangeSetupViewModel liquidOperatingRangeSetupViewModel;

        /// <summary>
        /// Fluid operating range info.
        /// </summary>
        private FluidOperatingRangeInfo operatingRangeInfo;

        /// <summary>
        /// Fluid model.
        /// </summary>
        private FluidTypeCategoryModel categoryInfo;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Fluid Type.
        /// </summary>
        public int FluidTypeSelected
        {
            get
            {
                return this.fluidTypeSelected;
            }

            set
            {
                this.fluidTypeSelected = value;
                // The event name "FluidType" differs from the property name, so bindings to
                // FluidTypeSelected are not notified by this setter.
                this.OnPropertyChanged("FluidType");
            }
        }

        /// <summary>
        /// Gets or sets Name Method.
        /// </summary>
        public string NameMethod
        {
            get
            {
                return this.nameMethod;
            }

            set
            {
                this.nameMethod = value;
                this.OnPropertyChanged("NameMethod");
            }
        }

        /// <summary>
        /// Gets or sets Category.
        /// </summary>
        public Welbetor.IA.Fcw.Datatypes.FluidTypeSetup.CategoryType Category
        {
            get
            {
                return this.category;
            }

            set
            {
                this.category = value;
                this.OnPropertyChanged("Category");
            }
        }

        #region Container

        /// <summary>
        /// Gets or sets the view model of the frame container.
        /// </summary>
        public FrameworkElement Content
        {
            get
            {
                return this.content;
            }

            set
            {
                this.content = value;
                this.OnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Gets or sets Gas Operating Range Setup View Model.
        /// </summary>
        public GasOperatingRangeSetupViewModel GasOperatingRangeSetupViewModel
        {
            get
            {
                if (this.gasOperatingRangeSetupViewModel == null)
                {
                    // Created on first read, so Initialize and the save path can use it before any
                    // view assigns one.
                    this.gasOperatingRangeSetupViewModel = new GasOperatingRangeSetupViewModel();
                }

                return this.gasOperatingRangeSetupViewModel;
            }

            set
            {
                this.gasOperatingRangeSetupViewModel = value;
                this.OnPropertyChanged("GasOperatingRangeSetupViewModel");
            }
        }

        /// <summary>
        /// Gets or sets Liquid Operating Range Setup View Model.
        /// </summary>
        public LiquidOperatingRangeSetupViewModel LiquidOperatingRangeSetupViewModel
        {
            get
            {
                if (this.liquidOperatingRangeSetupViewModel == null)
                {
                    // Created on first read, so Initialize and the save path can use it before any
                    // view assigns one.
                    this.liquidOperatingRangeSetupViewModel = new LiquidOperatingRangeSetupViewModel();
                }

                return this.liquidOperatingRangeSetupViewModel;
            }

            set
            {
                this.liquidOperatingRangeSetupViewModel = value;
                this.OnPropertyChanged("LiquidOperatingRangeSetupViewModel");
            }
        }

        #endregion
     
        #endregion

        #region Methods

        /// <summary>
        /// Gets the collection of configured custom actions.
        /// </summary>
        /// <returns>Configured custom actions from Configuration.</returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            if (this.customActions == null)
            {
                // Starts empty and stays empty here, so the wizard frame gets no custom actions
                // for this page.
                this.customActions = new List<FcwApplicationSpecificActionItem>();
            }

            return this.customActions;
        }

        /// <summary>
        /// Gets the collection of configured standard actions.
        /// </summary>
        /// <returns>Configured standard actions from Configuration.</returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            if (this.standardActions == null)
            {
                // Starts empty and stays empty here, so the wizard frame gets no standard actions
                // for this page.
                this.standardActions = new List<FcwStandardActionItem>();
            }

            return this.standardActions;
        }

        /// <summary>
        /// Initializes the View Model.
        /// </summary>
        protected override void InitViewModel()
        {
            var messages = new List<FcwRequestMessage>();
            // Only one request is sent, so Initialize reads only the first response.
            messages.Add(new GetOperatingRangeSetupInfoRequestMessage()); 

            // The reply arrives through the Initialize callback; nothing else in this page is set
            // up until it runs.
            this.Context.UiDataAccessProxyAgent.ProcessMessage(
                messages,
                this.Initialize);
        }

        /// <summary>
        /// Initializes the fields of the View Model.
        /// </summary>
        /// <param name="responses">The given response messages.</param>
        private void Initialize(List<FcwResponseMessage> responses)
        {
            if (responses != null && responses.Count > 0)
            {
                // The "as" cast gives null if the first response is of another type, and the next
                // line would then throw.
                var responseMessage = responses[0] as GetOperatingRangeSetupInfoResponseMessage;

                // Assign init values.
                this.operatingRangeInfo = responseMessage.OperatingRangeInfo;
                
                // Return internal error if OperationRangeInfo is null
                if (this.operatingRangeInfo == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                // Get fluidcategory.
                var fluids = ResourceUtil.GetResource(typeof(Resources), "FluidTypeSetup", this.Context.CultureID) as string;
                // The fluid catalogue comes from a culture-specific resource string, not from the
                // service.
                var fluidTypeSetupModel = SerializationHelper.DeserializeDataContract<FluidTypeSetupModel>(fluids);

                // Return internal error if fluidTypeModelCollection is null
                if (fluidTypeSetupModel == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                // Category is set only when FluidCat maps to a defined enum member; otherwise it
                // keeps its previous value.
                if (Enum.IsDefined(typeof(CategoryType), this.operatingRangeInfo.FluidCat))
                {
                    this.Category = (Welbetor.IA.Fcw.Datatypes.FluidTypeSetup.CategoryType)this.operatingRangeInfo.FluidCat;
                }

                // Get fluid type.
                foreach (var item in fluidTypeSetupModel.FluidTypeSetup)
                {
                    var categoryModelCollection = item.Categories;
                    // Takes the first matching category across all fluid types; categoryInfo stays
                    // null when no type has this FluidCat, and initialization then reports an internal error.
                    var category = categoryModelCollection
                        .Where(c => c.Category == (CategoryType)this.operatingRangeInfo.FluidCat)
                        .FirstOrDefault();

                    if (category != null)
                    {
                        this.categoryInfo = category;
                        break;
                    }
                }

                if (this.categoryInfo == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                // Get fluid name/method.
                Dictionary<string, int> methods = this.categoryInfo.GetMethods(false);
                // FirstOrDefault on a dictionary yields a default pair with a null Key when no
                // method code matches, which the next check catches.
                this.NameMethod = methods.Where(m => m.Value == this.operatingRangeInfo.FluidNameMethodCode).FirstOrDefault().Key;
                if (string.IsNullOrEmpty(this.nameMethod) || this.nameMethod.Trim().Length < 1)
                {
                    // Falls back to the service's fluid name when the code maps to no known
                    // name/method.
                    this.NameMethod = this.operatingRangeInfo.FluidName;
                }

                // Both child view models are filled whatever the category, because ProcessData
                // picks the liquid or gas path only at save time.
                this.LiquidOperatingRangeSetupViewModel.Initialize(this.operatingRangeInfo, this.Context.CultureID);
                this.GasOperatingRangeSetupViewModel.Initialize(this.operatingRangeInfo, this.Context.CultureID);

                // Success is reported only after both children are filled, so the frame never
                // shows a half-loaded page.
                this.OnInitializeCompleted_Handler(WizardResultCode.Next);
            }
            else
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }

        /// <summary>
        /// Gets a value as image source.
        /// </summary>
        /// <returns>A string of image source.</returns>
        protected override string GetImageSource()
        {
            return "Liquid.jpg";
        }

        /// <summary>
        /// Save data.
        /// </summary>
        protected override void ProcessData()
        {
            // Categories 1 and 3 take the liquid path; every other value, including unknown ones,
            // takes the gas path.
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.LiquidDippr || this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.LiquidCustomDataTable)
            {
                this.UpdateLiquidOperatingRangeViewModel();
            }
            else
            {
                this.UpdateGasOperatingRangeViewModel();
            }
            
        }

        /// <summary>
        /// Updates values of the Gas Operating Range View Model.
        /// </summary>
        private void UpdateGasOperatingRangeViewModel()
        {
            // An invalid form and missing loaded data give the same generic error.
            if (!this.GasOperatingRangeSetupViewModel.IsValid || this.operatingRangeInfo == null)
            {
                this.OnSaveCompleted_Handler(
                            new Result
                            {
                                HasError = true,
                                Message = "Unexpected error.",
                            });

                return;
            }

            bool isValid = true;
            // Categories 6 and 7 skip the pressure-range prompts entirely.
            if (this.operatingRangeInfo.FluidCat != (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasDippr && this.operatingRangeInfo.FluidCat != (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasCustomDataTable)
            {
                // Checks run in order lower, upper, reference; the first one the user declines
                // stops the rest, so at most one question is answered No.
                if (!IsLowerPressureRangeValid())
                {
                    isValid = false;
                }
                else if (!IsUpperPressureRangeValid())
                {
                    isValid = false;
                }
                else if (!IsReferencePressureRangeValid())
                {
                    isValid = false;
                }
            }

            if (isValid)
            {
                // StoreValues replaces operatingRangeInfo before the request, so the held info
                // reflects the edited values even if the save fails.
                this.operatingRangeInfo = this.GasOperatingRangeSetupViewModel.StoreValues();

                var requests = new List<FcwRequestMessage>();
                requests.Add(new SetOperatingRangeInfoRequestMessage(this.operatingRangeInfo));
                this.Context.UiDataAccessProxyAgent.ProcessMessage(
                    requests,
                    (responses) =>
                    {
                        if (responses != null && responses.Count > 0)
                        {
                            var responseMessage = responses[0] as SetOperatingRangeInfoResponseMessage;
                            int returnValue = responseMessage.ReturnValue;
                            string errorMessage = responseMessage.ErrorMessage;

                            // A nonzero return value shows a calculation error and reports a
                            // failed save to the wizard.
                            if (returnValue != 0)
                            {
                                // Service side error in the Set function.
                                this.Context.FcwUiFunction.ShowMessageBox(
                                    ResourceUtil.GetResource(typeof(Errors), "CalculationError", this.Context.CultureID) as string,
                                    ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.Context.CultureID) as string,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning,
                                    MessageBoxResult.OK);

                                this.OnSaveCompleted_Handler(
                                    new Result
                                    {
                                        HasError = true,
                                        Message = "Unexpected error.",
                                    });

                                return;
                            }

                            // Display warning messages to operator without the return value.
                            if (!string.IsNullOrEmpty(errorMessage))
                            {
                                // With a zero return value, any message from the service is a
                                // warning only; the save still counts as successful.
                                this.Context.FcwUiFunction.ShowMessageBox(
                                    errorMessage,
                                    ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.Context.CultureID) as string,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Information,
                                    MessageBoxResult.OK);
                            }

                            // An empty or null response list also ends here without any save
                            // result.
                            this.OnSaveCompleted_Handler(new Result());
                        }
                    });
            }
            else
            {
                this.OnSaveCompleted_Handler(
                            new Result
                            {
                                HasError = true,
                                Message = "Unexpected error.",
                            });
            }
        }

        /// <summary>
        /// Checks if the the lower pressure range is valid.
        /// </summary>
        /// <returns>The result of the checking.</returns>
        private bool IsLowerPressureRangeValid()
        {
            // Starts at None so that, with no validation message, the check passes without asking
            // the user.
            MessageBoxResult result = MessageBoxResult.None;

            var validation = this.GasOperatingRangeSetupViewModel.ValidatePressureRange(true);

            if (!string.IsNullOrEmpty(validation))
            {
                // No is the default button, so dismissing the question rejects the range; only Yes
                // accepts a questionable value.
                result = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    validation,
                    ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
                   
            }

            // Any answer other than No, including a closed dialog, counts as acceptance.
            if (result == MessageBoxResult.No)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the the upper pressure range is valid.
        /// </summary>
        /// <returns>The result of the checking.</returns>
        private bool IsUpperPressureRangeValid()
        {
            MessageBoxResult result = MessageBoxResult.None;

            // false selects the upper range, matching true for the lower range in
            // IsLowerPressureRangeValid.
            var validation = this.GasOperatingRangeSetupViewModel.ValidatePressureRange(false);

            if (!string.IsNullOrEmpty(validation))
            {
                result = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    validation,
                    ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            if (result == MessageBoxResult.No)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the the reference pressure range is valid.
        /// </summary>
        /// <returns>The result of the checking.</returns>
        private bool IsReferencePressureRangeValid()
        {
            MessageBoxResult result = MessageBoxResult.None;

            // Same Yes/No rule as the pressure checks; only an explicit No blocks the save.
            var validation = this.GasOperatingRangeSetupViewModel.ValidateReferencePressureRange();

            if (!string.IsNullOrEmpty(validation))
            {
                result = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    validation,
                    ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            if (result == MessageBoxResult.No)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates values of the Liquid Operating Range View Model.
        /// </summary>
        private void UpdateLiquidOperatingRangeViewModel()
        {
            if (this.LiquidOperatingRangeSetupViewModel.IsValid)
            {
                // Unlike the gas path, no operatingRangeInfo null check or pressure prompts run
                // before storing.
                this.operatingRangeInfo = this.LiquidOperatingRangeSetupViewModel.StoreValues();

                var requests = new List<FcwRequestMessage>();
                requests.Add(new SetOperatingRangeInfoRequestMessage(this.operatingRangeInfo));
                this.Context.UiDataAccessProxyAgent.ProcessMessage(
                    requests,
                    (responses) =>
                    {
                        if (responses != null && responses.Count > 0)
                        {
                            var responseMessage = responses[0] as SetOperatingRangeInfoResponseMessage;
                            int returnValue = responseMessage.ReturnValue;
                            string errorMessage = responseMessage.ErrorMessage;

                            // A calculation error falls through to the generic error result below,
                            // so the wizard is told the save failed.
                            if (returnValue != 0)
                            {
                                // Service side error in the Set function.
                                this.Context.FcwUiFunction.ShowMessageBox(
                                    ResourceUtil.GetResource(typeof(Errors), "CalculationError", this.Context.CultureID) as string,
                                    ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.Context.CultureID) as string,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning,
                                    MessageBoxResult.OK);
                            }
                            else
                            {
                                // Display warning messages to operator without the return value.
                                if (!string.IsNullOrEmpty(errorMessage))
                                {
                                    this.Context.FcwUiFunction.ShowMessageBox(
                                        errorMessage,
                                        ResourceUtil.GetResource(typeof(Resources), "FCWizard", this.Context.CultureID) as string,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Information,
                                        MessageBoxResult.OK);
                                }

                                // Return skips the error result below; only a zero return value
                                // reaches success.
                                this.OnSaveCompleted_Handler(new Result());

                                return;
                            }
                        }

                        // Reached on a nonzero return value and on a null or empty response list.
                        this.OnSaveCompleted_Handler(
                            new Result
                            {
                                HasError = true,
                                Message = "Unexpected error.",
                            });
                    });
            }
            else
            {
                this.OnSaveCompleted_Handler(
                            new Result
                            {
                                HasError = true,
                                Message = "Unexpected error.",
                            });
            }
        }

        #endregion Methods
    }
}
