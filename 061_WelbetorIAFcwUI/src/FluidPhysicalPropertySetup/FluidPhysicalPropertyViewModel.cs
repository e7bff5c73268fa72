namespace Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.FluidTypeSetup;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    /// <summary>
    /// Provides high level interface between the views and datatype for Physical Fluid Setup data.
    /// </summary>
    public class FluidPhysicalPropertyViewModel : FcwWizardContext
    {
        #region "Private variables"
        /// <summary>
        /// Private variable to hold the fluidPhysicalPropertyDensityViewModel value.
        /// </summary>
        private FluidPhysicalPropertyDensityViewModel fluidPhysicalPropertyDensityViewModel;

        /// <summary>
        /// Private variable to hold the viscosityViewModel value.
        /// </summary>
        private FluidPhysicalPropertyViscosityViewModel viscosityViewModel;

        /// <summary>
        /// Private variable to hold the fluidCategoryType value.
        /// </summary>
        private CategoryType fluidCategoryType;

        /// <summary>
        /// Private variable to hold the methodName value.
        /// </summary>
        private string methodName;

        /// <summary>
        /// Private variable to hold whether currenregion is Japan. 
        /// </summary>
        private bool isJapanCurrentRegion;

        /// <summary>
        /// Private variable to hold whether the viscosity and density conversion required.
        /// </summary>
        private bool isConversionRequired;

        /// <summary>
        /// Private variable to hold viscosity count.
        /// </summary>
        private int viscosityCount;

        /// <summary>
        /// Private variable to hold density count.
        /// </summary>
        private int densityCount;

        /// <summary>
        /// Private variable to store flag which decides to make new instance or to not
        /// </summary>
        private bool isInstantiateRequired = true;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FluidPhysicalPropertyViewModel class.
        /// </summary>
        public FluidPhysicalPropertyViewModel()
        {
            // The region is read once here, so a region change while the page is open is not seen
            // by the SI unit checks in the init response handler.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets FluidCategory.
        /// </summary>
        public CategoryType FluidCategoryType
        {
            get
            {
                return this.fluidCategoryType;
            }

            set
            {
                this.fluidCategoryType = value;
                this.OnPropertyChanged("FluidCategoryType");
            }
        }

        /// <summary>
        ///  Gets or sets Method Name.
        /// </summary>
        public string MethodName
        {
            get
            {
                return this.methodName;
            }

            set
            {
                this.methodName = value;
                this.OnPropertyChanged("MethodName");
            }
        }

        /// <summary>
        /// Gets or sets FluidPhysicalPropertyViscosityViewModel.
        /// </summary>
        public FluidPhysicalPropertyViscosityViewModel ViscosityViewModel
        {
            get
            {
                return this.viscosityViewModel;
            }

            set
            {
                this.viscosityViewModel = value;
                this.OnPropertyChanged("ViscosityViewModel");
            }
        }

        /// <summary>
        /// Gets or sets FluidPhysicalPropertyDensityViewModel.
        /// </summary>
        public FluidPhysicalPropertyDensityViewModel DensityViewModel
        {
            get
            {
                return this.fluidPhysicalPropertyDensityViewModel;
            }

            set
            {
                this.fluidPhysicalPropertyDensityViewModel = value;
                this.OnPropertyChanged("DensityViewModel");
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// This is used to send user entered data to datatype for write purpose
        /// </summary>
        protected override void ProcessData()
        {
            // check if the error is there . 
            if (this.fluidPhysicalPropertyDensityViewModel == null || !this.fluidPhysicalPropertyDensityViewModel.IsValid ||
                this.viscosityViewModel == null || !this.viscosityViewModel.IsValid)
            {
                // this means there is some issue and user should enter valid data. 
                this.OnSaveCompleted_Handler(new Result { HasError = true, Message = "Unexpected error." });
                // Nothing is sent when either child view model is missing or invalid; the wizard
                // is told the save failed instead.
                return;
            }

            // The fluid type is taken from the density view model's IsGasSetup, not from the
            // viscosity view model, so the two must agree on the fluid type.
            var fluidPropertySetupInitInfo = new FluidPhysicalPropertySetupInitInfo
            {
                FluidType = this.fluidPhysicalPropertyDensityViewModel.IsGasSetup ? FluidType.Gas : FluidType.Liquid,
                FluidDensityInitInfo = this.GetDensityInfo(),
                IsentropicExponent = this.viscosityViewModel.IsentropicExponent,
                MolecularWeight = this.viscosityViewModel.Molecularweight,
                FluidViscosityInitInfo = this.GetViscosityInfo()
            };
            // The current thread culture's LCID is sent with the request alongside the entered
            // values.
            var messageList = new List<FcwRequestMessage> { 
                new SetPhysicalPropertySetupInfoRequestMessage(fluidPropertySetupInitInfo, System.Threading.Thread.CurrentThread.CurrentCulture.LCID) 
            };

            // The save result arrives asynchronously in OnSetPhysicalPropertySetupInfoResponse;
            // OnSaveCompleted_Handler is called from there, not here.
            this.Context.UiDataAccessProxyAgent.ProcessMessage(messageList, this.OnSetPhysicalPropertySetupInfoResponse);
        }

        /// <summary>
        /// This can be used to add custom actions in Rightside panel .
        /// If any action to be added, override the abstract class with implementation .
        /// </summary>
        /// <returns>return user actions.</returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // Returning null here adds no custom actions to the right side panel.
            return null;
        }

        /// <summary>
        ///  This can be used to get the standard action.
        /// If any action to be added, override the abstract class with implementation .
        /// </summary>
        /// <returns>return user actions.</returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            // this can be used to modify the standard actions which are available in top panel.
            return null;
        }

        /// <summary>
        /// This method will be used to intialize the parameters in the view .
        /// This will be invoked once view is created.
        /// </summary>
        protected override void InitViewModel()
        {
            // request the physical property setup data.
            var request = new GetFluidPhysicalPropertyInitInfoRequestMessage();
            // The view models are built only when the response arrives, so DensityViewModel and
            // ViscosityViewModel stay null until then.
            this.Context.UiDataAccessProxyAgent.ProcessMessage(new List<FcwRequestMessage> { request }, this.OnGetFluidPhysicalPropertyInitInfoResponse);
        }

        #endregion

        protected override string GetImageSource()
        {
            return "Liquid.jpg";
        }

        #region "Private methods"

        /// <summary>
        /// Applies the temperature unit selected in the density view to the viscosity view.
        /// </summary>
        /// <param name="selectedTemperatureUnit">Holds the temperature unit.</param>
        private void OnDensityTemperateUnitChange(TemperatureUnits selectedTemperatureUnit)
        {
            // The density view can raise this before the viscosity view model has been created, so
            // the null check is needed.
            if (this.ViscosityViewModel != null)
            {
                this.ViscosityViewModel.TemperatureDisplayUnit = selectedTemperatureUnit;
            }
        }

        /// <summary>
        /// Gets the viscosity information from the viscosity view model.
        /// </summary>
        /// <returns>Reference of FluidViscosityInitInfo.</returns>
        private FluidViscosityInitInfo GetViscosityInfo()
        {
            // This stays null when the viscosity view model is missing, and the null is passed on
            // into the save request.
            FluidViscosityInitInfo fluidViscosityInitInfo = null;

            if (this.viscosityViewModel != null)
            {
                fluidViscosityInitInfo = new FluidViscosityInitInfo()
                {
                    TemperatureDisplayUnit = this.viscosityViewModel.TemperatureDisplayUnit,
                    ViscosityDisplayUnit = this.viscosityViewModel.ViscosityDisplayUnit
                };

                // The item collection is rebuilt from the view rows, so the units saved with it
                // are the display units chosen at save time.
                fluidViscosityInitInfo.SetViscosityItemCollection(this.GetViscosityItemCollection());
            }

            return fluidViscosityInitInfo;
        }

        /// <summary>
        /// Gets the density information from the FluidPhysicalPropertyDensityViewModel.
        /// </summary>
        /// <returns>Reference of the FluidDensityInitInfo .</returns>
        private FluidDensityInitInfo GetDensityInfo()
        {
            // This stays null when the density view model is missing, and the null is passed on
            // into the save request.
            FluidDensityInitInfo fluidDensityInitInfo = null;

            if (this.fluidPhysicalPropertyDensityViewModel != null)
            {
                // The reference density takes the display density unit of the view model as its
                // unit.
                fluidDensityInitInfo = new FluidDensityInitInfo
                {
                    DisplayDensityUnit = this.fluidPhysicalPropertyDensityViewModel.DensityUnit,
                    DisplayFluidStaticPressureUnit = this.fluidPhysicalPropertyDensityViewModel.FluidStaticPressureUnit,
                    DisplayTemperatureUnit = this.fluidPhysicalPropertyDensityViewModel.TemperatureUnit,
                    ReferenceDensity = new DensityDataValue
                    {
                        Value = this.fluidPhysicalPropertyDensityViewModel.ReferenceDensity,
                        Unit = this.fluidPhysicalPropertyDensityViewModel.DensityUnit
                    }
                };

                // to set the fluid density information .
                fluidDensityInitInfo.SetFluidDensityInfoCollection(this.GetDensityInfoCollection());
            }

            return fluidDensityInitInfo;
        }

        /// <summary>
        /// Gets the FluidViscosityInitInfo from collection.
        /// </summary>
        /// <returns>Returns ViscosityItemCollection.</returns>
        private ViscosityItemCollection GetViscosityItemCollection()
        {
            if (this.viscosityViewModel != null)
            {
                // The collection is created in the current display units even when the view has no
                // rows, so an empty table is saved rather than null.
                var viscosityItemCollection = new ViscosityItemCollection(this.viscosityViewModel.ViscosityDisplayUnit, this.viscosityViewModel.TemperatureDisplayUnit);

                if (this.viscosityViewModel.ViscosityItemCollection != null && this.viscosityViewModel.ViscosityItemCollection.ViscosityItems != null)
                {
                    foreach (var item in this.viscosityViewModel.ViscosityItemCollection.ViscosityItems)
                    {
                        if (item != null)
                        {
                            // The row's ViscosityDataValue is reused, not copied, so the value set
                            // on the next line also changes the object held by the row model.
                            var fluidViscosityInfoItem = new FluidViscosityInfoItem()
                            {
                                Temperature = item.Temperature,
                                Viscosity = item.ViscosityUnit
                            };

                            // The number edited in the grid lives in ViscosityTemp; it is written
                            // back into the data value here, and the data value keeps its own
                            // unit.
                            fluidViscosityInfoItem.Viscosity.Value = item.ViscosityTemp;

                            viscosityItemCollection.Add(fluidViscosityInfoItem);
                        }
                    }
                }

                return viscosityItemCollection;
            }

            // Null is returned only when the viscosity view model itself is missing.
            return null;
        }

        /// <summary>
        /// Gets the FluidDensityInfoCollection.
        /// </summary>
        /// <returns>FluidDensityInfoCollection.</returns>
        private FluidDensityInfoCollection GetDensityInfoCollection()
        {
            if (this.fluidPhysicalPropertyDensityViewModel != null &&
                this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection != null)
            {
                // The density and pressure units come from the density collection, but the
                // temperature unit comes from the view model.
                var fluidDensityInfoCollection = new FluidDensityInfoCollection(
                    this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.DensityUnit,
                    this.fluidPhysicalPropertyDensityViewModel.TemperatureUnit,
                    this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.FluidStaticPressureUnit);

                if (this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.Items != null)
                {
                    foreach (var item in this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.Items)
                    {
                        if (item != null)
                        {
                            // As with viscosity, the row's Density object is reused and its Value
                            // is overwritten from the edited DensityTemp.
                            var fluidDensityInfoItem = new FluidDensityInfoItem
                            {
                                FluidStaticPressure = item.Pressure,
                                Density = item.Density,
                                Temperature = item.Temperature
                            };

                            fluidDensityInfoItem.Density.Value = item.DensityTemp;

                            fluidDensityInfoCollection.Add(fluidDensityInfoItem);
                        }
                    }
                    // Unlike viscosity, a collection whose Items is null yields null here, not an
                    // empty collection.
                    return fluidDensityInfoCollection;
                }
            }

            return null;
        }

        /// <summary>
        /// Write the calculation data into datatype and on response hanlding.
        /// </summary>
        /// <param name="response">response from datatype for write .</param>
        private void OnSetPhysicalPropertySetupInfoResponse(List<FcwResponseMessage> response)
        {
            // if ok do exit process normally 
            if (response == null || response.Count < 1)
            {
                this.OnSaveCompleted_Handler(new Result { HasError = true, Message = "Unexpected error." });

                return;
            }

            // Only the first response message is inspected; any others in the list are ignored.
            var responseData = response[0] as SetPhysicalPropertySetupInfoResponseMessage;
            if (responseData != null)
            {
                var result = responseData.ResultInfo;
                // Only FcwResult.Succeed counts as success. Any other result shows its description
                // in a warning box and then falls through to the error result below.
                if (result.Result == FcwResult.Succeed)
                {
                    // set the IsInstantiateRequired flafg false once it us successfully written.
                    this.isInstantiateRequired = false;

                    this.OnSaveCompleted_Handler(new Result());
                    return;
                }
                else
                {
                    this.Context.FcwUiFunction.ShowMessageBox(
                        result.Description,
                        ResourceUtil.GetResource(typeof(Resources), "FluidPhysicalPropertySetup", this.Context.CultureID) as string,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning,
                        MessageBoxResult.OK);
                }
            }

            // This is reached when the reply is not the expected message type, or after the
            // warning for a failed write.
            this.OnSaveCompleted_Handler(new Result { HasError = true, Message = "Unexpected error." });
        }

        /// <summary>
        /// Handles the response of the request to read the physical property setup.
        /// </summary>
        /// <param name="response">response as list .</param>
        private void OnGetFluidPhysicalPropertyInitInfoResponse(List<FcwResponseMessage> response)
        {
            if (response != null && response.Count > 0)
            {
                var responseData = response[0] as GetFluidPhysicalPropertyInitInfoResponseMessage;
                // All four parts must be present, because the code below dereferences both the
                // density info and the viscosity info without further checks.
                if (responseData == null || 
                    responseData.FluidPhysicalPropertySetupInitInfo == null || 
                    responseData.FluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo == null ||
                    responseData.FluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);

                    return;
                }

                // After a successful save the existing view models are kept, so the user's edits
                // and units survive a re-initialization.
                if (this.isInstantiateRequired)
                {
                    var fluidPropertySetupInitInfo = responseData.FluidPhysicalPropertySetupInitInfo;

                    // fluid density 
                    this.DensityViewModel = new FluidPhysicalPropertyDensityViewModel(
                                                    fluidPropertySetupInitInfo.FluidDensityInitInfo,
                                                 fluidPropertySetupInitInfo.FluidType,
                                                 this.Context.CultureID);
                    // This hooks the density view's temperature unit changes to the viscosity
                    // view, keeping both tables on the same temperature unit.
                    this.DensityViewModel.OnTemperateUnitChange += this.OnDensityTemperateUnitChange;

                    this.FluidCategoryType = fluidPropertySetupInitInfo.FluidDensityInitInfo.FluidSetupCategory;

                    string resource = ResourceUtil.GetResource(typeof(Resources), "FluidTypeSetup", this.Context.CultureID) as string;

                    // The method list comes from a serialized fluid type setup held in a
                    // culture-specific resource, so the method name shown follows the UI culture.
                    var fluidTypeSetupModel = SerializationHelper.DeserializeDataContract<FluidTypeSetupModel>(resource);

                    if (fluidTypeSetupModel != null)
                    {
                        var fluid = fluidTypeSetupModel.FluidTypeSetup.Where(setup => setup.FluidType == fluidPropertySetupInitInfo.FluidType).FirstOrDefault();

                        if (fluid != null && fluid.Categories != null)
                        {
                            var option = fluid.Categories.Where(cat => cat != null && cat.Category == fluidPropertySetupInitInfo.FluidCategory).FirstOrDefault();

                            if (option != null && option.MethodNames != null)
                            {
                                // FirstOrDefault on the pairs gives a default pair whose Key is
                                // null when no method code matches, so MethodName becomes null and
                                // the fallback below applies.
                                this.MethodName = option.MethodNames.Where(method => method.Value == fluidPropertySetupInitInfo.FluidDensityInitInfo.MethodCode).FirstOrDefault().Key;
                            }
                        }
                    }

                    // When there is no localized match, the method name sent by the server is
                    // used.
                    if (string.IsNullOrEmpty(this.MethodName) || this.MethodName.Trim().Length < 1)
                    {
                        this.MethodName = fluidPropertySetupInitInfo.FluidDensityInitInfo.MethodName;
                    }

                    // This returns null when the info has no viscosity collection. The display
                    // unit setters below then read that collection and would throw.
                    var viscosityItems = this.GetViscosityItems(fluidPropertySetupInitInfo.FluidViscosityInitInfo);

                    this.ViscosityViewModel = new FluidPhysicalPropertyViscosityViewModel(fluidPropertySetupInitInfo.FluidType, viscosityItems, this.Context.CultureID);
                    // These setters also fill the text fields, formatted in the current culture
                    // with up to eight decimals, which the validation parses back.
                    this.ViscosityViewModel.Molecularweight = fluidPropertySetupInitInfo.MolecularWeight;
                    this.ViscosityViewModel.IsentropicExponent = fluidPropertySetupInitInfo.IsentropicExponent;

                    // in the Japan region only SI viscosity units are allowed.
                    if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.ViscosityUnits), (int)fluidPropertySetupInitInfo.FluidViscosityInitInfo.ViscosityDisplayUnit))
                    {
                        // the unit is not an SI unit, so mark it as invalid.
                        this.viscosityViewModel.ViscosityDisplayUnit = ViscosityUnits.None;
                    }
                    else
                    {
                        this.viscosityViewModel.ViscosityDisplayUnit = fluidPropertySetupInitInfo.FluidViscosityInitInfo.ViscosityDisplayUnit;
                    }

                    // in the Japan region only SI temperature units are allowed.
                    if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.TemperatureUnits), (int)fluidPropertySetupInitInfo.FluidViscosityInitInfo.TemperatureDisplayUnit))
                    {
                        // A temperature unit outside SI is replaced with Celsius here, with no
                        // error shown, unlike the viscosity unit.
                        this.ViscosityViewModel.TemperatureDisplayUnit = TemperatureUnits.Celsius;
                    }
                    else
                    {
                        this.ViscosityViewModel.TemperatureDisplayUnit = fluidPropertySetupInitInfo.FluidViscosityInitInfo.TemperatureDisplayUnit;
                    }
                }
                else
                {
                    // The flag is only skipped for one init response; it is set again so the next
                    // one rebuilds the view models.
                    this.isInstantiateRequired = true;

                    // This flag is set here, but nothing in this class reads it.
                    this.isConversionRequired = true;
                }

                // success. means view will be initialized.
                this.OnInitializeCompleted_Handler(WizardResultCode.Next);
            }
            else
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }
        
        /// <summary>
        /// Gets data from fluid viscosity information.
        /// </summary>
        /// <param name="fluidViscosityInitInfo">Holds the FluidViscosityInitInfo details .</param>
        /// <returns>Reference of  ViscosityItemCollectionModel.</returns>
        private ViscosityItemCollectionModel GetViscosityItems(FluidViscosityInitInfo fluidViscosityInitInfo)
        {
            // Rows are copied from the data type into row models. ViscosityTemp takes the numeric
            // value, and StandardTemperature keeps the original temperature number.
            var viscosityItems = new List<ViscosityItemModel>();

            if (fluidViscosityInitInfo == null || fluidViscosityInitInfo.ViscosityItemCollection == null)
            {
                // A missing collection gives null, not an empty model.
                return null;
            }

            // Items in the collection are not checked for null, unlike when saving.
            foreach (var item in fluidViscosityInitInfo.ViscosityItemCollection)
            {
                viscosityItems.Add(
                    new ViscosityItemModel
                    {
                        Temperature = item.Temperature,
                        ViscosityUnit = item.Viscosity,
                        ViscosityTemp = item.Viscosity.Value,
                        StandardTemperature = item.Temperature.Value
                    });
            }

            return new ViscosityItemCollectionModel(viscosityItems);
        }

        #endregion
    }
}
