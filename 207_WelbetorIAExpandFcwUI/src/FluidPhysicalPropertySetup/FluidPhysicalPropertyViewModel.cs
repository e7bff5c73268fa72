/*
 * Drives the fluid physical property step of a wizard. InitViewModel requests the stored setup
 * data, and its response handler builds a density child view model and a viscosity child view
 * model from that data, resolving a display method name from a serialized resource. On save,
 * ProcessData checks both children and packs their data into one
 * FluidPhysicalPropertySetupInitInfo: units, reference density, molecular weight, isentropic
 * exponent, and tabulated density and viscosity rows. It sends that info with the UI culture's
 * LCID for validation and storage. Both response handlers report back through
 * OnInitializeCompleted_Handler or OnSaveCompleted_Handler, and a successful save clears
 * isInstantiateRequired so the next init response keeps the existing children instead of
 * rebuilding them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using System.Windows;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.ExpandFcw.UI.FluidTypeSetup;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup
{
    /// <summary>
    /// ViewModel class of the fluid physical property setup.
    /// </summary>
    public class FluidPhysicalPropertyViewModel : FcwWizardContext
    {
        #region Field

        /// <summary>
        /// Both child view models stay null until the first accepted init response creates them, so
        /// ProcessData and the Get*Info helpers check for null before using them.
        /// </summary>
        FluidPhysicalPropertyDensityViewModel fluidPhysicalPropertyDensityViewModel;
        FluidPhysicalPropertyViscosityViewModel viscosityViewModel;
        /// <summary>
        /// Category and method name are filled from the init response for display; ProcessData does
        /// not send either of them back.
        /// </summary>
        CategoryType fluidCategoryType;
        String methodName;

        /// <summary>
        /// Flag for checking the Japanese region
        /// </summary>
        readonly private Boolean isJapanCurrentRegion;

        /// <summary>
        /// Flag indicating whether the view models must be created on initialization
        /// </summary>
        private bool isInstantiateRequired = true;

        /// <summary>
        /// Substituted on load when the stored isentropic exponent is zero or negative, which keeps
        /// the loaded value inside what the viscosity view model accepts (strictly greater than
        /// zero).
        /// </summary>
        private const double isentropicExponentDefaultValue = 1.3;

        #endregion Field

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FluidPhysicalPropertyViewModel" /> class.
        /// </summary>
        public FluidPhysicalPropertyViewModel()
        {
            // Read once per instance; it decides whether loaded viscosity and temperature display
            // units that are not defined in the SI enumerations are replaced by the enum defaults.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }

        #endregion Constructor

        #region Property

        /// <summary>
        /// Property of Category Type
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
        /// Property of Method Name
        /// </summary>
        public String MethodName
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
        /// Property of Viscosity View Model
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
        /// Property of Density View Model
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

        #endregion Property

        #region Method

        /// <summary>
        /// Processes the fluid physical property setup data
        /// </summary>
        protected override void ProcessData()
        {
            // Check for null references
            if (null == this.fluidPhysicalPropertyDensityViewModel || !this.fluidPhysicalPropertyDensityViewModel.IsValid ||
                null == this.viscosityViewModel || !this.viscosityViewModel.IsValid)
            {
                // A missing or invalid child ends the save with the generic error, and nothing is
                // sent.
                this.OnSaveCompleted_Handler(new Result() { HasError = true, Message = Resources.UnexceptedError });
                return;
            }

            // Reaching here means IsValid returned true for both children; for the viscosity child
            // that call also converted the edited molecular weight and exponent text into the
            // double properties read below, so the check must stay ahead of these reads.
            FluidPhysicalPropertySetupInitInfo info = new FluidPhysicalPropertySetupInitInfo();

            // FluidType
            info.FluidType = this.fluidPhysicalPropertyDensityViewModel.IsGasSetup ? FluidType.Gas : FluidType.Liquid;

            // GetDensityInfo and GetViscosityInfo return null only for a missing child, which the
            // check above already excluded, so both info objects are filled here.
            info.FluidDensityInitInfo = this.GetDensityInfo();

            // These doubles hold the values parsed during IsValid, not the raw text fields.
            info.IsentropicExponent = this.viscosityViewModel.IsentropicExponent;

            info.MolecularWeight = this.viscosityViewModel.Molecularweight;

            // FluidViscosity
            info.FluidViscosityInitInfo = this.GetViscosityInfo();

            // Create message and send Setup process request
            this.Context.UiDataAccessProxyAgent.ProcessMessage(new List<FcwRequestMessage>() { 
                new SetPhysicalPropertySetupInfoWithValidationRequestMessage(info, System.Threading.Thread.CurrentThread.CurrentUICulture.LCID) }, 
                this.OnSetPhysicalPropertySetupInfoResponse);
        }

        /// <summary>
        /// Gets the custom actions.
        /// </summary>
        /// <returns>Collection of custom action item.</returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // The step contributes no custom actions and returns null rather than an empty
            // sequence.
            return null;
        }

        /// <summary>
        /// Gets the standard actions.
        /// </summary>
        /// <returns>Collection of standard action item.</returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            // Likewise returns null for standard actions.
            return null;
        }

        /// <summary>
        /// Requests the fluid physical property initialize info
        /// </summary>
        protected override void InitViewModel()
        {
            //1. Select settings information
            GetFluidPhysicalPropertyInitInfoRequestMessage messages = new GetFluidPhysicalPropertyInitInfoRequestMessage();

            //2. Create message
            this.Context.UiDataAccessProxyAgent.ProcessMessage(new List<FcwRequestMessage>() { messages },
                this.OnGetFluidPhysicalPropertyInitInfoResponse);
        }

        protected override string GetImageSource()
        {
            return "FluidTypeSetup.png";
        }

        /// <summary>
        /// Apply unit change
        /// </summary>
        /// <param name="selectedTemperatureUnit">Selected temperatue unit</param>
        void OnDensityTemperateUnitChange(TemperatureUnits selectedTemperatureUnit)
        {
            // Subscribed to the density child's temperature unit event when that child is created,
            // so a temperature unit picked on the density side is mirrored onto the viscosity
            // table; the null check covers the time before a viscosity child exists.
            if (null != this.ViscosityViewModel)
            {
                this.ViscosityViewModel.TemperatureDisplayUnit = selectedTemperatureUnit;
            }
        }

        FluidViscosityInitInfo GetViscosityInfo()
        {
            // Returns null only when there is no viscosity child; otherwise the two display units
            // and a rebuilt item collection are copied into a new info object.
            FluidViscosityInitInfo fluidViscosityInitInfo = null;
            if (null != this.viscosityViewModel)
            {
                fluidViscosityInitInfo = new FluidViscosityInitInfo();

                #region const parameter

                // TemperatureDisplayUnit
                fluidViscosityInitInfo.TemperatureDisplayUnit = this.viscosityViewModel.TemperatureDisplayUnit;

                // ViscosityDisplayUnit
                fluidViscosityInitInfo.ViscosityDisplayUnit = this.viscosityViewModel.ViscosityDisplayUnit;
                #endregion

                // Rows go through GetViscosityItemCollection, which writes each row's edited
                // number back into its viscosity data value.
                fluidViscosityInitInfo.SetViscosityItemCollection(this.GetViscosityItemCollection());
            }
            return fluidViscosityInitInfo;
        }

        FluidDensityInitInfo GetDensityInfo()
        {
            // Returns null only when there is no density child; otherwise the display units,
            // reference density and rebuilt rows are copied into a new info object.
            FluidDensityInitInfo info = null;

            if (null != this.fluidPhysicalPropertyDensityViewModel)
            {
                info = new FluidDensityInitInfo();

                info.DisplayDensityUnit = this.fluidPhysicalPropertyDensityViewModel.DensityUnit;

                info.DisplayFluidStaticPressureUnit = this.fluidPhysicalPropertyDensityViewModel.FluidStaticPressureUnit;

                info.DisplayTemperatureUnit = this.fluidPhysicalPropertyDensityViewModel.TemperatureUnit;

                // The reference density is paired with the density unit currently selected on the
                // child, so the number is sent together with the unit it is shown in.
                info.ReferenceDensity = new DensityDataValue()
                {
                    Value = this.fluidPhysicalPropertyDensityViewModel.ReferenceDensity,
                    Unit = this.fluidPhysicalPropertyDensityViewModel.DensityUnit,
                };

                // May be null when the child's density collection or its Items are null; see
                // GetDensityInfoCollection.
                info.SetFluidDensityInfoCollection(this.GetDensityInfoCollection());
            }

            return info;
        }

        /// <summary>
        /// Gets the viscosity item collection.
        /// </summary>
        /// <returns>Viscosity item collection.</returns>
        ViscosityItemCollection GetViscosityItemCollection()
        {
            // Returns null without a viscosity child. A child whose ViscosityItems is null still
            // yields an empty collection carrying the current display units, and null rows are
            // skipped.
            if (null != viscosityViewModel)
            {
                ViscosityItemCollection viscosityItemCollection = new ViscosityItemCollection(viscosityViewModel.ViscosityDisplayUnit, viscosityViewModel.TemperatureDisplayUnit);

                if (viscosityViewModel.ViscosityItemCollection?.ViscosityItems != null)
                {
                    foreach (ViscosityItemModel item in viscosityViewModel.ViscosityItemCollection.ViscosityItems)
                    {
                        if (item != null)
                        {
                            // Each row keeps its temperature and the viscosity data value, then
                            // takes the edited number ViscosityTemp as that value;
                            // GetViscosityItems performs the reverse mapping on load.
                            FluidViscosityInfoItem date = new FluidViscosityInfoItem()
                            {
                                Temperature = item.Temperature,
                                Viscosity = item.ViscosityUnit
                            };
                            date.Viscosity.Value = item.ViscosityTemp;
                            viscosityItemCollection.Add(date);
                        }
                    }
                }
                return viscosityItemCollection;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the density item collection.
        /// </summary>
        /// <returns>Density item collection.</returns>
        FluidDensityInfoCollection GetDensityInfoCollection()
        {
            // Unlike the viscosity version, this returns null when the child or its collection is
            // missing and also when the collection's Items is null.
            if (null != this.fluidPhysicalPropertyDensityViewModel && null != this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection)
            {
                // Density and static pressure units come from the density collection, but the
                // temperature unit comes from the child itself.
                FluidDensityInfoCollection densityItemCollection = new FluidDensityInfoCollection(this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.DensityUnit, this.fluidPhysicalPropertyDensityViewModel.TemperatureUnit, this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.FluidStaticPressureUnit);

                if (this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.Items != null)
                {
                    foreach (FluidPhysicalSetupDensityItemModel item in this.fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.Items)
                    {
                        if (item != null)
                        {
                            // Null rows are skipped; for the others, DensityTemp, the edited
                            // number, replaces the Value of the density data value before the row
                            // is added.
                            FluidDensityInfoItem date = new FluidDensityInfoItem()
                            {
                                FluidStaticPressure = item.Pressure,
                                Density = item.Density,
                                Temperature = item.Temperature
                            };
                            date.Density.Value = item.DensityTemp;
                            densityItemCollection.Add(date);
                        }
                    }

                    return densityItemCollection;
                }
            }

            return null;
        }

        /// <summary>
        /// Indicates the response of set physical property setup info.
        /// </summary>
        /// <param name="response">Response message collections</param>
        void OnSetPhysicalPropertySetupInfoResponse(List<FcwResponseMessage> response)
        {
            // Every failure path in this handler ends in OnSaveCompleted_Handler with HasError set
            // and the same generic message; only the message boxes tell the failures apart.
            if (null == response || response.Count < 1)
            {
                this.OnSaveCompleted_Handler(new Result() { HasError = true, Message = Resources.UnexceptedError });
                return;
            }

            // Only the first response message is inspected; a message of any other type counts as
            // failure.
            SetPhysicalPropertySetupInfoWithValidationResponseMessage resMsg = response.FirstOrDefault() as SetPhysicalPropertySetupInfoWithValidationResponseMessage;

            if (null != resMsg)
            {
                // Success needs two results: the request itself (ResultInfo.Result) and the
                // validation of the density and viscosity data (ValidationResult).
                if (FcwResult.Succeed == resMsg.ResultInfo.Result)
                {
                    if (FcwResult.Succeed == resMsg.ValidationResult)
                    {
                        // Cleared so that the next init response keeps the current child view
                        // models instead of rebuilding them from stored data; that response sets
                        // the flag back.
                        this.isInstantiateRequired = false;
                        this.OnSaveCompleted_Handler(new Result());
                    }
                    else
                    {
                        //Displays an error message.
                        this.Context.FcwUiFunction.ShowMessageBox(ResourceUtil.GetResource(typeof(Errors), "InvalidDensityAndViscosityError", this.Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Resources), "FluidPhysicalPropertySetup", this.Context.CultureID) as string,
                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);

                        this.OnSaveCompleted_Handler(new Result() { HasError = true, Message = Resources.UnexceptedError });
                    }
                }
                else
                {
                    // The request failed outright, so the response's own description is shown with
                    // an exclamation icon, whereas failed validation shows a fixed localized text
                    // with a hand icon.
                    this.Context.FcwUiFunction.ShowMessageBox(resMsg.ResultInfo.Description,
                            ResourceUtil.GetResource(typeof(Resources), "FluidPhysicalPropertySetup", this.Context.CultureID) as string,
                            MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);

                    this.OnSaveCompleted_Handler(new Result() { HasError = true, Message = Resources.UnexceptedError });
                }
            }
            else
            {
                this.OnSaveCompleted_Handler(new Result() { HasError = true, Message = Resources.UnexceptedError });
            }
        }

        /// <summary>
        /// Indicates the response of get fluid physical property initialize info.
        /// </summary>
        /// <param name="response">Response message collections</param>
        void OnGetFluidPhysicalPropertyInitInfoResponse(List<FcwResponseMessage> response)
        {
            // A null or empty response list fails initialization at the outer else.
            if (response != null && response.Count > 0)
            {
                // Only the first message is used; a message of the wrong type leaves responseMsg
                // null, which the checks below turn into Failed.
                GetFluidPhysicalPropertyInitInfoResponseMessage responseMsg = response[0] as GetFluidPhysicalPropertyInitInfoResponseMessage;

                // A missing or non-positive exponent is defaulted before the null checks below, so
                // it is applied even to a response that is then rejected as fatal. A null
                // FluidPhysicalPropertySetupInitInfo is skipped here and rejected below.
                if (null != responseMsg?.FluidPhysicalPropertySetupInitInfo && responseMsg.FluidPhysicalPropertySetupInitInfo.IsentropicExponent <= 0)
                {
                    responseMsg.FluidPhysicalPropertySetupInitInfo.IsentropicExponent = isentropicExponentDefaultValue;
                }

                // Both density and viscosity init info are required; if either is missing,
                // initialization fails before any child is built.
                if (null == responseMsg?.FluidPhysicalPropertySetupInitInfo?.FluidDensityInitInfo || null == responseMsg.FluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }


                // False only after a successful save; then the existing children are kept and the
                // flag is reset, so a single init response is skipped.
                if (this.isInstantiateRequired)
                {
                    FluidPhysicalPropertySetupInitInfo fluidPropertySetupInitInfo = responseMsg.FluidPhysicalPropertySetupInitInfo;
                    // On first init the density child is built and subscribed before any viscosity
                    // child exists, which is why OnDensityTemperateUnitChange checks for null.
                    this.DensityViewModel = new FluidPhysicalPropertyDensityViewModel(
                        fluidPropertySetupInitInfo.FluidDensityInitInfo,
                            fluidPropertySetupInitInfo.FluidType, this.Context.CultureID);

                    this.DensityViewModel.OnTemperateUnitChange += OnDensityTemperateUnitChange;
                    this.FluidCategoryType = fluidPropertySetupInitInfo.FluidDensityInitInfo.FluidSetupCategory;

                    // Method name lookup. The ExpandFluidTypeSetup resource is deserialized as a
                    // FluidTypeSetupModel and narrowed to the entry for this fluid type, then to
                    // its category matching FluidCategory; fluidCategoryModel ends up null when a
                    // null-conditional step finds nothing.
                    string fluidSetupResource = ResourceUtil.GetResource(typeof(Resources), "ExpandFluidTypeSetup", this.Context.CultureID) as string;
                    var expandWizardSettingModel = Welbetor.IA.Fcw.UI.Common.Utility.SerializationHelper.DeserializeDataContract<FluidTypeSetupModel>(fluidSetupResource);
                    var fluidTypeModel = expandWizardSettingModel?.FluidTypeSetup.FirstOrDefault(setup => setup.FluidType == fluidPropertySetupInitInfo.FluidType);
                    var fluidCategoryModel = fluidTypeModel?.Categories.FirstOrDefault(cat => cat?.Category == fluidPropertySetupInitInfo.FluidCategory);

                    if (fluidCategoryModel?.MethodNames != null)
                    {
                        // MethodNames pairs keys with method codes as values; the key of the first
                        // pair whose value equals the stored MethodCode becomes MethodName. For
                        // example, a pair with key K and value 3 gives K when MethodCode is 3;
                        // with no match, FirstOrDefault yields a default pair.
                        this.MethodName =
                            fluidCategoryModel.MethodNames
                                              .FirstOrDefault(method => method.Value == fluidPropertySetupInitInfo.FluidDensityInitInfo.MethodCode).Key;
                    }

                    // A missing, empty or blank name falls back to the MethodName stored in the
                    // density init info.
                    if (string.IsNullOrEmpty(this.MethodName) || this.MethodName.Trim().Length < 1)
                    {
                        this.MethodName = fluidPropertySetupInitInfo.FluidDensityInitInfo.MethodName;
                    }

                    // Null when the viscosity init info carries no item collection.
                    ViscosityItemCollectionModel viscosityModel = GetViscosityItems(fluidPropertySetupInitInfo.FluidViscosityInitInfo);

                    // Molecular weight and exponent are set through the double setters, which also
                    // fill the text fields the user edits.
                    this.ViscosityViewModel = new FluidPhysicalPropertyViscosityViewModel(fluidPropertySetupInitInfo.FluidType, viscosityModel, this.Context.CultureID)
                    {
                        Molecularweight = fluidPropertySetupInitInfo.MolecularWeight,
                        IsentropicExponent = fluidPropertySetupInitInfo.IsentropicExponent
                    };

                    // In the Japan region, a stored unit whose integer value is not defined in
                    // SI.ViscosityUnits is replaced by default(ViscosityUnits), the enum's zero
                    // value; in other regions, or when the value is defined, the stored unit is
                    // kept.
                    if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.ViscosityUnits), (int)fluidPropertySetupInitInfo.FluidViscosityInitInfo.ViscosityDisplayUnit))
                    {
                        this.viscosityViewModel.ViscosityDisplayUnit = default(ViscosityUnits);
                    }
                    else
                    {
                        this.viscosityViewModel.ViscosityDisplayUnit = fluidPropertySetupInitInfo.FluidViscosityInitInfo.ViscosityDisplayUnit;
                    }

                    // The same rule applies to the temperature unit, checked against
                    // SI.TemperatureUnits.
                    if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.TemperatureUnits), (int)fluidPropertySetupInitInfo.FluidViscosityInitInfo.TemperatureDisplayUnit))
                    {
                        this.ViscosityViewModel.TemperatureDisplayUnit = default(TemperatureUnits);
                    }
                    else
                    {
                        this.ViscosityViewModel.TemperatureDisplayUnit = fluidPropertySetupInitInfo.FluidViscosityInitInfo.TemperatureDisplayUnit;
                    }
                }
                else
                {
                    // Instantiation was skipped once, so the next init response rebuilds the
                    // children again.
                    this.isInstantiateRequired = true;
                }

                // Reached from both branches, so a kept step and a rebuilt step both report Next.
                this.OnInitializeCompleted_Handler(WizardResultCode.Next);
            }
            else
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }

        /// <summary>
        /// Gets the viscosity items.
        /// </summary>
        /// <param name="fluidViscosityInitInfo">Fluid Viscosity Init Info</param>
        /// <returns>Viscosity item model collection</returns>
        static ViscosityItemCollectionModel GetViscosityItems(FluidViscosityInitInfo fluidViscosityInitInfo)
        {
            // Maps stored viscosity rows into UI item models. Each row's data value supplies both
            // ViscosityUnit and ViscosityTemp, and the temperature's numeric value becomes
            // StandardTemperature. A null info or collection gives null rather than an empty
            // model.
            List<ViscosityItemModel> itemModels = new List<ViscosityItemModel>();
            if (fluidViscosityInitInfo?.ViscosityItemCollection == null)
            {
                return null;
            }
            foreach (FluidViscosityInfoItem item in fluidViscosityInitInfo.ViscosityItemCollection)
            {
                itemModels.Add(new ViscosityItemModel()
                {
                    Temperature = item.Temperature,
                    ViscosityUnit = item.Viscosity,
                    ViscosityTemp = item.Viscosity.Value,
                    StandardTemperature = item.Temperature.Value
                });
            }

            return new ViscosityItemCollectionModel(itemModels);
        }
        #endregion Method
    }
}
