namespace Welbetor.IA.ExpandFcw.UI.FluidOperatingRangeSetup
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using Welbetor.IA.ExpandFcw.UI.FluidTypeSetup;

    /// <summary>
    /// Class for OperatingRangeSetup View Model
    /// </summary>
    public class OperatingRangeSetupViewModel : FcwWizardContext
    {
        #region Fields

        /// <summary>
        /// The initial value
        /// </summary>
        private const double InitialValue = -999999d;

        /// <summary>
        /// The fluid type selected
        /// </summary>
        private int fluidTypeSelected = 2;

        /// <summary>
        /// The category
        /// </summary>
        private CategoryType category;

        /// <summary>
        /// The cat information.
        /// </summary>
        private FluidTypeCategoryModel categoryInfo;

        /// <summary>
        /// The content
        /// </summary>
        private FrameworkElement content;

        /// <summary>
        /// The custom actions
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// The gas operating range setup view model
        /// </summary>
        private GasOperatingRangeSetupViewModel gasOperatingRangeSetupViewModel;

        /// <summary>
        /// The liquid operating range setup view model
        /// </summary>
        private LiquidOperatingRangeSetupViewModel liquidOperatingRangeSetupViewModel;

        /// <summary>
        /// The method
        /// </summary>
        private string nameMethod;

        /// <summary>
        /// The operating Range Info.
        /// </summary>
        private FluidOperatingRangeInfo operatingRangeInfo;

        /// <summary>
        /// The standard actions
        /// </summary>
        private List<FcwStandardActionItem> standardActions;

        #endregion

        #region Properties

        /// <summary> 
        /// Gets or sets Fluid type field
        /// </summary>
        public int FluidTypeSelected
        {
            // The setter raises "FluidType", not "FluidTypeSelected", so a binding to
            // FluidTypeSelected is not told of the change.
            get { return this.fluidTypeSelected; }

            set
            {
                this.fluidTypeSelected = value;
                this.OnPropertyChanged("FluidType");
            }
        }

        /// <summary> 
        /// Gets or sets Name method
        /// </summary>
        public string NameMethod
        {
            get { return this.nameMethod; }

            set
            {
                this.nameMethod = value;
                ////Raise an event changed object
                this.OnPropertyChanged("NameMethod");
            }
        }

        /// <summary> 
        /// Gets or sets Category property
        /// </summary>
        public CategoryType Category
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

        /// <summary> 
        /// Gets or sets content field
        /// </summary>
        public FrameworkElement Content
        {
            get { return this.content; }

            set
            {
                this.content = value;
                this.OnPropertyChanged("Content");
            }
        }

        /// <summary> 
        /// Gets or sets Gas Operating Range Setup View Model Property
        /// </summary>
        public GasOperatingRangeSetupViewModel GasOperatingRangeSetupViewModel
        {
            get
            {
                // Created on first read, so the view and Initialize always get an instance;
                // assigning through the setter replaces it and notifies the view.
                if (this.gasOperatingRangeSetupViewModel == null)
                {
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
        /// Gets or sets Liquid Operating Range Setup View Model Property
        /// </summary>
        public LiquidOperatingRangeSetupViewModel LiquidOperatingRangeSetupViewModel
        {
            get
            {
                // Same lazy creation as the gas view model: reading this property never returns
                // null unless null was assigned through the setter.
                if (this.liquidOperatingRangeSetupViewModel == null)
                {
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

        #region Public Methods

        /// <summary>
        /// Gets the custom actions.
        /// </summary>
        /// <returns>
        /// Gets custom actions
        /// </returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // The list is created once and kept, so every caller gets the same, initially empty,
            // list.
            if (this.customActions == null)
            {
                this.customActions = new List<FcwApplicationSpecificActionItem>();
            }

            return this.customActions;
        }

        /// <summary>
        /// Gets the standard actions.
        /// </summary>
        /// <returns>
        /// Gets standard actions
        /// </returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            if (this.standardActions == null)
            {
                this.standardActions = new List<FcwStandardActionItem>();
            }

            return this.standardActions;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Override this method to Initialize ViewModel.
        /// </summary>
        protected override void InitViewModel()
        {
            // The load is asynchronous: Initialize runs as the callback, and the page only
            // completes initialization when it reports a result there.
            List<FcwRequestMessage> messages = new List<FcwRequestMessage>();
            messages.Add(new GetOperatingRangeSetupInfoRequestMessage());

            this.Context.UiDataAccessProxyAgent.ProcessMessage(messages, this.Initialize);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="responses">The responses.</param>
        private void Initialize(List<FcwResponseMessage> responses)
        {
            // A null response list ends in Failed at the bottom; a non-null list always reaches
            // one of the returns inside this block.
            if (responses != null)
            {
                // Only the first response is read; an empty non-null list would throw here rather
                // than report Failed.
                GetOperatingRangeSetupInfoResponseMessage message = responses[0] as GetOperatingRangeSetupInfoResponseMessage;
                if (message != null)
                {
                    // If the first response is of another type, operatingRangeInfo keeps whatever
                    // value it had before, and the null check below decides.
                    this.operatingRangeInfo = message.OperatingRangeInfo;
                }

                if (this.operatingRangeInfo == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                // The fluid type catalogue comes from a culture-specific resource string holding a
                // serialized FluidTypeSetupModel; if it cannot be deserialized the page fails.
                string expandfluidType = Welbetor.IA.Fcw.Common.Utility.ResourceUtil.GetResource(
                    typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "ExpandFluidTypeSetup", this.Context.CultureID) as string;
                FluidTypeSetupModel fluidTypeSetupModel = SerializationHelper.DeserializeDataContract<FluidTypeSetupModel>(expandfluidType);
                if (fluidTypeSetupModel == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                // Category is only set for a code the enum defines; an unknown code leaves the
                // previous Category in place.
                if (Enum.IsDefined(typeof(CategoryType), this.operatingRangeInfo.FluidCat))
                {   
                    this.Category = (CategoryType)this.operatingRangeInfo.FluidCat;
                }

                // The first category matching FluidCat across all fluid types wins. If none
                // matches and categoryInfo is still null, the page fails.
                foreach (FluidTypeModel fluidType in fluidTypeSetupModel.FluidTypeSetup)
                {
                    // fiind the right FluidTypeCategoryModel by selected Catagory
                    FluidTypeCategoryModel cat = fluidType.Categories.FirstOrDefault(c => (int)c.Category == this.operatingRangeInfo.FluidCat);
                    
                    if (cat != null)
                    {
                        this.categoryInfo = cat;
                        break;
                    }
                }

                if (this.categoryInfo == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                // Maps the stored method code back to its display key; with no match,
                // FirstOrDefault gives a default pair whose Key is null.
                this.NameMethod = categoryInfo.GetMethods(false).FirstOrDefault(m => m.Value == this.operatingRangeInfo.FluidNameMethodCode).Key;

                // When no method name was found, the stored fluid name is shown instead.
                if (string.IsNullOrEmpty(nameMethod) || nameMethod.Trim().Length < 1)
                {
                    this.NameMethod = operatingRangeInfo.FluidName;
                }

                ////Initialize LiquidOperatingRangeSetupViewModel and GasOperatingRangeSetupViewModel
                this.LiquidOperatingRangeSetupViewModel.Initialize(this.operatingRangeInfo, this.Context.CultureID); 
                // Both child view models get the same info, so either one can be shown whatever
                // the category.
                this.GasOperatingRangeSetupViewModel.Initialize(this.operatingRangeInfo, this.Context.CultureID);

                this.OnInitializeCompleted_Handler(WizardResultCode.Next);
                return;
            }

            this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
        }

        /// <summary>
        /// Gets the image source.
        /// </summary>
        /// <returns>
        /// Returns image source property path
        /// </returns>
        protected override string GetImageSource()
        {
            return "FluidTypeSetup.png";
        }

        /// <summary>
        /// Override this method to Process Data.
        /// </summary>
        protected override void ProcessData()
        {
            // LiquidDippr and LiquidCustomDataTable save through the liquid view model; every other category
            // goes through the gas path and its pressure prompts.
            if(this.operatingRangeInfo.FluidCat == (int)CategoryType.LiquidDippr || this.operatingRangeInfo.FluidCat == (int)CategoryType.LiquidCustomDataTable)
            {
                this.UpdateLiquidOperatingRangeViewModel();
            }
            else
            {
                this.UpdateGasOperatingRangeViewModel();
            }           
        }

        /// <summary>
        /// Updates the Gas operating range view model.
        /// </summary>
        private void UpdateGasOperatingRangeViewModel()
        {
            // An invalid gas form or missing info is reported as an error without sending
            // anything.
            if (this.GasOperatingRangeSetupViewModel.IsValid && this.operatingRangeInfo != null)
            {  
                bool dataValid = true;
                // The pressure prompts are only run for categories other than GasDippr and
                // GasCustomDataTable. They are asked in order: lower, then upper, then reference. Because
                // of the && on the next lines, a No answer stops the later prompts.
                if ((operatingRangeInfo.FluidCat != (int)CategoryType.GasDippr) && (operatingRangeInfo.FluidCat != (int)CategoryType.GasCustomDataTable))
                {
                    if (!this.IsLowerPressureRangeValid())
                    {
                        dataValid = false;
                    }
                    else
                    {
                        dataValid = this.IsUpperPressureRangeValid() && this.IsReferencePressureRangeValid();
                    }
                }

                // if the fluid category is "Vapour or steam" or "Superheated"
                // neither the "Lower operation pressure setting" nor "upper operation pressure setting" is checked
                if (dataValid == true)
                {
                    //// Update the OperatingRangeInfo that needs to be set
                    this.operatingRangeInfo = this.GasOperatingRangeSetupViewModel.StoreValues();

                    //// Send request to DataAccessAgent ÅÅApply the operating range
                    List<FcwRequestMessage> requestMessageList = new List<FcwRequestMessage>()
                    {
                        new SetOperatingRangeInfoRequestMessage(this.operatingRangeInfo)
                    };

                    // The reply arrives asynchronously, and OnSaveCompleted_Handler is called
                    // exactly once on every branch of this callback.
                    this.Context.UiDataAccessProxyAgent.ProcessMessage(requestMessageList, (List<FcwResponseMessage> responses) =>
                    {
                        ////Verify the response
                        if (responses != null && responses.Count > 0)
                        {
                            SetOperatingRangeInfoResponseMessage message = responses[0] as SetOperatingRangeInfoResponseMessage;
                            if (message != null)
                            {
                                int returnValue = message.ReturnValue;
                                string errorMessage = message.ErrorMessage;
                                // A non-zero return code shows a calculation error, then drops
                                // through to the error result below, so the save counts as failed.
                                if (returnValue != 0)
                                {
                                    this.Context.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors),
                                        "CalculationError", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources),
                                        "FCWizard", this.Context.CultureID) as string, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                                }
                                else
                                {
                                    // With a zero return code, a non-empty message is shown as
                                    // information only, and the save still succeeds.
                                    if (!(string.IsNullOrEmpty(errorMessage)))
                                    {
                                        this.Context.FcwUiFunction.ShowMessageBox(errorMessage, ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources),
                                            "FCWizard", this.Context.CultureID) as string, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                                    }

                                    this.OnSaveCompleted_Handler(new Result());
                                    return;
                                }
                            }
                        }

                        this.OnSaveCompleted_Handler(new Result { HasError = true, Message = Fcw.Resource.Properties.Resources.UnexceptedError });
                        return;
                    });
                }
                else
                {
                    this.OnSaveCompleted_Handler(new Result { HasError = true, Message = Fcw.Resource.Properties.Resources.UnexceptedError });
                    return;
                }
            }
            else
            {
                this.OnSaveCompleted_Handler(new Result { HasError = true, Message = Fcw.Resource.Properties.Resources.UnexceptedError });
                return;
            }
        }

        /// <summary>
        /// check if the lower operation pressure setting is valid valided
        /// </summary>
        private bool IsLowerPressureRangeValid()
        {
            // A range is treated as valid when there is no warning message or the user answers
            // Yes. Only an explicit No rejects it. The dialog defaults to No.
            MessageBoxResult result = MessageBoxResult.None;
            // Validate Lower Pressure Range
            string messageLower = this.GasOperatingRangeSetupViewModel.ValidatePressureRange(true);
            if (!string.IsNullOrEmpty(messageLower))
            {
                result = this.Context.FcwUiFunction.ShowFrameMessageBox(messageLower,
                   ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", this.Context.CultureID) as string,
                   MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }

            if (result == MessageBoxResult.No)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// check if the upper operation pressure setting is valid valided
        /// </summary>
        private bool IsUpperPressureRangeValid()
        {
            MessageBoxResult result = MessageBoxResult.None;
            // Validate Upper Pressure Range
            string messageUpper = this.GasOperatingRangeSetupViewModel.ValidatePressureRange(false);
            if (!string.IsNullOrEmpty(messageUpper))
            {
                result = this.Context.FcwUiFunction.ShowFrameMessageBox(messageUpper,
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }

            if (result == MessageBoxResult.No)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// check if the reference pressure setting is valid valided
        /// </summary>
        private bool IsReferencePressureRangeValid()
        {
            MessageBoxResult result = MessageBoxResult.None;
            // Validate reference pressure
            string messageRef = this.GasOperatingRangeSetupViewModel.ValidateReferencePressureRange();
            if (!string.IsNullOrEmpty(messageRef))
            {
                result = this.Context.FcwUiFunction.ShowFrameMessageBox(messageRef,
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }

            if (result == MessageBoxResult.No)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Updates the Liquid operating range view model.
        /// </summary>
        private void UpdateLiquidOperatingRangeViewModel()
        {
            // The liquid path has no pressure prompts; form validity alone decides whether the
            // save is sent.
            if (this.LiquidOperatingRangeSetupViewModel.IsValid)
            {  
                //// Update the OperatingRangeInfo that needs to be set
                this.operatingRangeInfo = this.LiquidOperatingRangeSetupViewModel.StoreValues();

                //// Send request to DataAccessAgent : Apply the operating range
                List<FcwRequestMessage> messageList = new List<FcwRequestMessage>()
                {
                    new SetOperatingRangeInfoRequestMessage(this.operatingRangeInfo)
                };

                this.Context.UiDataAccessProxyAgent.ProcessMessage(messageList, (List<FcwResponseMessage> responses) =>
                {
                    ////Verify the response
                    if (responses != null && responses.Count > 0)
                    {
                        SetOperatingRangeInfoResponseMessage message = responses[0] as SetOperatingRangeInfoResponseMessage;
                        if (message != null)
                        {
                            int returnValue = message.ReturnValue;
                            string errorMessage = message.ErrorMessage;

                            // As in the gas path, a non-zero code shows a message and then reports
                            // failure; a zero code reports success even when an information
                            // message is shown.
                            if (returnValue != 0)
                            {
                                this.Context.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors),
                                    "CalculationError", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources),
                                    "FCWizard", this.Context.CultureID) as string, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                            }
                            else
                            {
                                if (!(string.IsNullOrEmpty(errorMessage)))
                                {
                                    this.Context.FcwUiFunction.ShowMessageBox(errorMessage, ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources),
                                        "FCWizard", this.Context.CultureID) as string, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                                }

                                this.OnSaveCompleted_Handler(new Result());
                                return;
                            }
                        }
                    }

                    this.OnSaveCompleted_Handler(new Result { HasError = true, Message = Fcw.Resource.Properties.Resources.UnexceptedError });
                    return;
                });
            }
            else
            {
                this.OnSaveCompleted_Handler(new Result { HasError = true, Message = Fcw.Resource.Properties.Resources.UnexceptedError });
                return;
            } 
        }

       #endregion
   }
}
