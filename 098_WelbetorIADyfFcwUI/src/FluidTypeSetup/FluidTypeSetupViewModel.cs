/*
 * Backs a wizard page that edits a device's fluid type setup. The constructor turns an embedded
 * resource into a fixed tree of fluid types, categories and names. InitViewModel asks the data
 * access proxy for the device's current setup, and Initialize and GetFluidTypeInfo then choose the
 * matching fluid type, category, name and base values before reporting Next, Skip or Failed to the
 * wizard. Edits go into string and EnumInfo properties, which the IDataErrorInfo indexer checks
 * according to ArithmeticType. ProcessData, only when IsValid is true, parses the strings back
 * into the fluidSetupInfo object received at load and sends it to the device.
 */
namespace Welbetor.IA.Dyf.Fcw.UI.FluidTypeSetup
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
    using Welbetor.IA.Dyf.Fcw.Datatypes;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
    using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Dyf.Fcw.Interfaces;
    using Welbetor.IA.Dyf.Fcw.Resource.Properties;
    using Welbetor.IA.Dyf.Fcw.UI.Common;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

    /// <summary>
    /// FrmtFluidTypeSetup ViewModel
    /// </summary>
    public class FluidTypeSetupViewModel : FcwWizardContext, IDataErrorInfo
    {
        /// <summary>
        /// Element shown for this page; it is only stored and announced through Content.
        /// </summary>
        private FrameworkElement content;
        /// <summary>
        /// Backing field for the chosen category. GetFluidTypeInfo, UpdateFluidSetupInfo and the
        /// validators read it directly, and it stays null until a category is assigned.
        /// </summary>
        private CategoryModel categoryModelSelected;
        /// <summary>
        /// Stays null until NameModelSelected is read or assigned, because the getter creates an
        /// empty NameModel on first read; ValidateNameModelSelected checks both the null case and
        /// an empty Name.
        /// </summary>
        private NameModel nameModelSelected;
        /// <summary>
        /// Free text sent as the name when the selected category is Dippr_Method_API or
        /// Dippr_Method_Gas_API, in place of a NameModel.
        /// </summary>
        private string method;
        /// <summary>
        /// Created empty on first request by GetCustomActions and GetStandardActions; nothing in
        /// this class adds items, so this page supplies no actions of its own.
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;
        private List<FcwStandardActionItem> standardActions;
        /// <summary>
        /// Categories of the current fluid type. GetFluidTypeInfo replaces it with the collection
        /// held in fluidTypeInfoModel, so the view edits those same CategoryModel objects.
        /// </summary>
        private ObservableCollection<CategoryModel> categories;
        /// <summary>
        /// Built once by the constructor from the resource, with one entry per non-null
        /// FluidTypeInfo; FillDipprNames later refreshes two of its categories in place.
        /// </summary>
        private List<FluidTypeInfoModel> fluidTypeInfoModel;
        /// <summary>
        /// Message from the most recent PerformValidation call; empty when that property passed or
        /// has no rule.
        /// </summary>
        private string error;
        /// <summary>
        /// Value-and-unit holders supplied by the device. The matching Unit properties read and
        /// write their SelectedUnit, and UpdateFluidSetupInfo writes the parsed number into their
        /// Value.
        /// </summary>
        private EnumInfo baseTemperatureData;
        private EnumInfo basePressureData;
        private string deviation;
        private EnumInfo baseDensityData;
        private string firstTempCoeff;
        private string secondTempCoeff;
        /// <summary>
        /// Cast from the int ArithType in the device info. It decides which validators apply, and
        /// it is the value named by the Enable attributes on the input properties.
        /// </summary>
        private ArithmeticType arithmeticType;
        /// <summary>
        /// Taken from the device info at load; UpdateFluidSetupInfo does not write it back.
        /// </summary>
        private int outputRangeUnit;
        /// <summary>
        /// Text forms of the base values as the view shows them. They are filled with
        /// MvtlConversion.ConvertToMvtlFormat at load and parsed with the current culture on save.
        /// </summary>
        private string baseTemperature;
        private string basePressure;
        private string baseDensity;

        /// <summary>
        /// Gets or sets the content.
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
                // Each setter raises the change event with a literal name, which must match the
                // property name exactly or WPF bindings will not refresh.
                this.OnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Gets or sets OutputRangeUnit
        /// </summary>
        public int OutputRangeUnit
        {
            get
            {
                return this.outputRangeUnit;
            }

            set
            {
                this.outputRangeUnit = value;
                this.OnPropertyChanged("OutputRangeUnit");
            }
        }

        /// <summary>
        /// Gets or sets ArithmeticType
        /// </summary>
        public ArithmeticType ArithmeticType
        {
            get
            {
                return this.arithmeticType;
            }

            set
            {
                this.arithmeticType = value;
                this.OnPropertyChanged("ArithmeticType");
            }
        }

        /// <summary>
        /// Gets or sets the CategoryModel Selected
        /// </summary>
        [Enable(ArithmeticType.HSqrt)]
        [Enable(ArithmeticType.Square)]
        [Validate("CategoryModelSelected")]
        public CategoryModel CategoryModelSelected
        {
            get
            {
                return this.categoryModelSelected;
            }

            set
            {
                this.categoryModelSelected = value;
                // Choosing a category also selects its first name, so the name shown belongs to
                // the new category. For example, switching to a category whose Names hold A then B
                // selects A. A null category, or one with no names, leaves the previous
                // NameModelSelected in place.
                if (null != this.categoryModelSelected && 0 < this.categoryModelSelected.Names.Count)
                {
                    this.NameModelSelected = this.categoryModelSelected.Names.First();
                }

                // Raised after the name is set, so listeners on CategoryModelSelected already see
                // the matching NameModelSelected.
                this.OnPropertyChanged("CategoryModelSelected");
            }
        }

        /// <summary>
        /// Gets or sets the NameModel Selected
        /// </summary>
        [Validate("NameModelSelected")]
        public NameModel NameModelSelected
        {
            get
            {
                // Bindings reading Name never receive a null object, because an empty NameModel is
                // created here; the validator then checks that empty Name with IsNullOrEmpty.
                if (null == this.nameModelSelected)
                {
                    this.nameModelSelected = new NameModel();
                }

                return this.nameModelSelected;
            }

            set
            {
                this.nameModelSelected = value;
                this.OnPropertyChanged("NameModelSelected");
            }
        }

        /// <summary>
        /// Gets or sets the Method
        /// </summary>
        [Validate("Method")]
        public string Method
        {
            get
            {
                return this.method;
            } 

            set
            {
                this.method = value;
                this.OnPropertyChanged("Method");
            }
        }

        /// <summary>
        /// Gets colletion view of Categories
        /// </summary>
        public ObservableCollection<CategoryModel> Categories
        {
            get
            {
                // Created lazily so the view can bind to a non-null list before the device data
                // arrives; GetFluidTypeInfo later swaps the backing field and raises Categories by
                // hand.
                if (null == this.categories)
                {
                    this.categories = new ObservableCollection<CategoryModel>();
                }

                return this.categories;
            }
        }
        
        /// <summary>
        /// Gets or sets the BaseTemperature
        /// </summary>
        [Enable(ArithmeticType.SSqrt)]
        [Enable(ArithmeticType.HCorrected)]
        [Validate("BaseTemperature")]
        public string BaseTemperature
        {
            get
            {
                return this.baseTemperature;
            }

            // Kept as entered text; the number is checked by ValidateBaseTemperature and parsed
            // only in UpdateFluidSetupInfo.
            set
            {
                this.baseTemperature = value;
                this.OnPropertyChanged("BaseTemperature");
            }
        }

        /// <summary>
        /// Gets or sets the BaseTemperatureUnit
        /// </summary>
        [Enable(ArithmeticType.HCorrected)]
        [Enable(ArithmeticType.LPiping)]
        [Enable(ArithmeticType.SPiping)]
        [Enable(ArithmeticType.SSqrt)]
        public Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter.FcwEnumEntry BaseTemperatureUnit
        {
            get
            {
                // Returns null until BaseTemperatureData is assigned in GetFluidTypeInfo. The
                // setter has no such check, so BaseTemperatureData must be set before this unit is
                // assigned.
                if (null != this.BaseTemperatureData)
                {
                    return this.BaseTemperatureData.SelectedUnit;
                }

                return null;
            }

            set
            {
                this.BaseTemperatureData.SelectedUnit = value;
                this.OnPropertyChanged("BaseTemperatureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the BaseTemperatureData
        /// </summary>
        public EnumInfo BaseTemperatureData
        {
            get
            {
                return this.baseTemperatureData;
            }

            set
            {
                this.baseTemperatureData = value;
                this.OnPropertyChanged("BaseTemperatureData");
            }
        }

        /// <summary>
        /// Gets or sets BasePressure
        /// </summary>
        [Enable(ArithmeticType.SSqrt)]
        [Validate("BasePressure")]
        public string BasePressure
        {
            get
            {
                return this.basePressure;
            }

            set
            {
                this.basePressure = value;
                this.OnPropertyChanged("BasePressure");
            }
        }

        /// <summary>
        /// Gets or sets the BasePressureUnit
        /// </summary>
        [Enable(ArithmeticType.SPiping)]
        [Enable(ArithmeticType.LSqrt)]
        [Enable(ArithmeticType.SSqrt)]
        public Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter.FcwEnumEntry BasePressureUnit
        {
            get
            {
                // Same rule as BaseTemperatureUnit: null until BasePressureData exists, and the
                // setter writes into BasePressureData.
                if (null != this.BasePressureData)
                {
                    return this.BasePressureData.SelectedUnit;
                }

                return null;
            }

            set
            {
                this.BasePressureData.SelectedUnit = value;
                this.OnPropertyChanged("BasePressureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the BasePressureData
        /// </summary>
        public EnumInfo BasePressureData
        {
            get
            {
                return this.basePressureData;
            }

            set
            {
                this.basePressureData = value;
                this.OnPropertyChanged("BasePressureData");
            }
        }


        /// <summary>
        /// Gets or sets the Deviation
        /// </summary>
        [Enable(ArithmeticType.SSqrt)]
        [Validate("Deviation")]
        public string Deviation
        {
            get
            {
                return this.deviation;
            }

            set
            {
                this.deviation = value;
                this.OnPropertyChanged("Deviation");
            }
        }

        /// <summary>
        /// Gets or sets the BaseDensity
        /// </summary>
        [Enable(ArithmeticType.SSqrt)]
        [Enable(ArithmeticType.HCorrected)]
        [Validate("BaseDensity")]
        public string BaseDensity
        {
            get
            {
                return this.baseDensity;
            } 

            set
            {
                this.baseDensity = value;
                this.OnPropertyChanged("BaseDensity");
            }
        }

        /// <summary>
        /// Gets or sets the BaseDensityUnit
        /// </summary>
        [Enable(ArithmeticType.HCorrected)]
        [Enable(ArithmeticType.LPiping)]
        [Enable(ArithmeticType.LSqrt)]
        [Enable(ArithmeticType.SPiping)]
        [Enable(ArithmeticType.SSqrt)]
        public Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter.FcwEnumEntry BaseDensityUnit
        {
            get
            {
                // Same rule as BaseTemperatureUnit: null until BaseDensityData exists, and the
                // setter writes into BaseDensityData.
                if (null != this.BaseDensityData)
                {
                    return this.BaseDensityData.SelectedUnit;
                }

                return null;
            }

            set
            {
                this.BaseDensityData.SelectedUnit = value;
                this.OnPropertyChanged("BaseDensityUnit");
            }
        }

        /// <summary>
        /// Gets or sets the BaseDensityData
        /// </summary>
        public EnumInfo BaseDensityData
        {
            get
            {
                return this.baseDensityData;
            }

            set
            {
                this.baseDensityData = value;
                this.OnPropertyChanged("BaseDensityData");
            }
        }

        /// <summary>
        /// Gets or sets the FirstTempCoeff
        /// </summary>
        [Validate("FirstTempCoeff")]
        [Enable(ArithmeticType.HCorrected)]
        public string FirstTempCoeff
        {
            get
            {
                return this.firstTempCoeff;
            } 

            set
            {
                this.firstTempCoeff = value;
                this.OnPropertyChanged("FirstTempCoeff");
            }
        }

        /// <summary>
        /// Gets or sets the SecondTempCoeff
        /// </summary>
        [Validate("SecondTempCoeff")]
        [Enable(ArithmeticType.HCorrected)]
        public string SecondTempCoeff
        {
            get
            {
                return this.secondTempCoeff;
            }

            set
            {
                this.secondTempCoeff = value;
                this.OnPropertyChanged("SecondTempCoeff");
            }
        }

        /// <summary>
        /// Device setup loaded by Initialize. UpdateFluidSetupInfo writes the edits into it, and
        /// ProcessData sends it back; it is null before the load completes.
        /// </summary>
        private DyfFluidTypeSetupInfo fluidSetupInfo;
        /// <summary>
        /// Gas until Initialize derives the fluid type from ArithType.
        /// </summary>
        private FluidType fluidType = FluidType.Gas;

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeSetupViewModel"/> class.
        /// </summary>
        public FluidTypeSetupViewModel()
        {
            // Loads the resource tree before any device reply arrives, so the lookups in
            // FillDipprNames and GetFluidTypeInfo have data to search.
            this.InitializeFluidTypeInfoModel();
        }

        /// <summary>
        /// Initializes the fluid type information model.
        /// </summary>
        private void InitializeFluidTypeInfoModel()
        {
            string fluidtypeSetup = Welbetor.IA.Dyf.Fcw.Resource.Properties.Resources.FluidTypeSetup;
            // The resource string holds a data contract serialization of FluidTypeSetupModel,
            // which SerializationHelper turns into the configuration walked below.
            FluidTypeSetupModel data = SerializationHelper.DeserializeDataContract<FluidTypeSetupModel>(fluidtypeSetup);
            this.fluidTypeInfoModel = new List<FluidTypeInfoModel>();
            // Null entries are skipped at each nested level (fluid type, category, name), so a gap
            // in the resource drops only that entry.
            if (null != data.FluidTypeSetupConfiguration)
            {
                foreach (FluidTypeInfo fluidTypeInfo in data.FluidTypeSetupConfiguration)
                {
                    if (null != fluidTypeInfo)
                    {
                        // The models are built from new objects, so later changes made by
                        // FillDipprNames alter only this model tree.
                        FluidTypeInfoModel fluidTypeModel = new FluidTypeInfoModel(new ObservableCollection<CategoryModel>());
                        fluidTypeModel.FluidType = fluidTypeInfo.FluidType;

                        if (null != fluidTypeInfo.Categories)
                        {
                            foreach (CategoryTypeInfo categoryTypeInfo in fluidTypeInfo.Categories)
                            {
                                if (null != categoryTypeInfo)
                                {
                                    CategoryModel categoryModel = new CategoryModel(new List<NameModel>());
                                    categoryModel.CategoryType = categoryTypeInfo.CategoryType;

                                    if (null != categoryTypeInfo.Names)
                                    {
                                        foreach (NameInfo name in categoryTypeInfo.Names)
                                        {
                                            if (null != name)
                                            {
                                                NameModel nameModel = new NameModel() 
                                                                            {
                                                                                ID = name.ID,
                                                                                Name = name.Name
                                                                            };


                                                categoryModel.Names.Add(nameModel);
                                            }
                                        }
                                    }

                                    fluidTypeModel.Categories.Add(categoryModel);
                                }
                            }
                        }

                        // Fluid types keep resource order, and the later lookups by FluidType take
                        // the first match.
                        this.fluidTypeInfoModel.Add(fluidTypeModel);
                    }
                }
            }
        }
        
        /// <summary>
        /// Get image source
        /// </summary>
        /// <returns>Image Path</returns>
        protected override string GetImageSource()
        {
            // An empty string, so this page passes no image path to the wizard.
            return string.Empty;
        }

        /// <summary>                 
        /// Gets the custom actions.
        /// </summary>
        protected override IEnumerable<Welbetor.IA.Dyf.Fcw.Datatypes.Actions.FcwApplicationSpecificActionItem> GetCustomActions()
        {
            if (null == this.customActions)
            {
                this.customActions = new List<Datatypes.Actions.FcwApplicationSpecificActionItem>();
            }

            return this.customActions; 
        }

        /// <summary>
        /// Gets the standard actions.
        /// </summary>
        /// <returns>List of standard actions</returns>
        protected override IEnumerable<Welbetor.IA.Dyf.Fcw.Datatypes.Actions.FcwStandardActionItem> GetStandardActions()
        {
            if (null == this.standardActions)
            {
                this.standardActions = new List<Datatypes.Actions.FcwStandardActionItem>();
            }

            return this.standardActions;
        }

        /// <summary>
        /// Initialize ViewModel and send message 
        /// </summary>
        protected override void InitViewModel()
        {
            List<FcwRequestMessage> request = new List<FcwRequestMessage>();
            // One request, so Initialize takes only the first response and casts it to
            // GetFluidSetupInfoResponseMessage.
            request.Add(new GetFluidSetupInfoRequestMessage());

            // The callback runs on whatever thread completes the async call, which need not be the
            // UI thread. That is why GetFluidTypeInfo sets the selected category via the
            // Dispatcher. An exception from EndProcessMessage is caught, as in ProcessData,
            // and reports Failed.
            this.Context.UiDataAccessProxyAgent.BeginProcessMessage(request, asyncResult =>
            {
                IEnumerable<FcwResponseMessage> responses = null;
                try
                {
                    responses = this.Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                }
                catch (Exception)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                // Initialize also runs on the callback thread; only the first-category selection
                // inside GetFluidTypeInfo is marshalled to the UI thread.
                this.Initialize(responses);
            }, null);
        }

        /// <summary>
        /// Initialize the UI
        /// </summary>
        /// <param name="responses">Collection of response messages</param>
        private void Initialize(IEnumerable<FcwResponseMessage> responses)
        {
            // A null reply and an empty reply both end initialization with Skip rather than
            // Failed.
            if (null != responses)
            {
                if (0 < responses.Count())
                {
                    GetFluidSetupInfoResponseMessage data = responses.FirstOrDefault() as GetFluidSetupInfoResponseMessage;
                    this.fluidSetupInfo = data.FluidSetupInfo;
                    // The setter raises ArithmeticType, so bindings and validators see the
                    // device's arithmetic type before any fields are filled.
                    this.ArithmeticType = (ArithmeticType)this.fluidSetupInfo.ArithType;
                    this.OutputRangeUnit = this.fluidSetupInfo.OutRangeUnit;

                    // Square is the only arithmetic type treated as liquid, and every other value,
                    // HSqrt included, maps to Gas. For example, ArithType equal to (int)Square
                    // shows the Liquid categories.
                    if (this.fluidSetupInfo.ArithType == (int)Datatypes.ArithmeticType.Square)
                    {
                        this.fluidType = FluidType.Liquid;
                    }
                    else
                    {
                        this.fluidType = FluidType.Gas;
                    }

                    // Both DIPPR lists are loaded whatever the fluid type, so Save_Gas and
                    // Save_Liquid both hold the device's current names. This call must come before
                    // GetFluidTypeInfo, which selects names from these categories.
                    this.FillDipprNames(this.fluidSetupInfo.GasDipprList.ToList(), this.fluidSetupInfo.LiquidDiprrList.ToList());
                    
                    this.GetFluidTypeInfo();
                }
                else
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Skip);
                }
            }
            else
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Skip);
            }
        }

        /// <summary>
        /// Gets the fluid type information.
        /// </summary>
        private void GetFluidTypeInfo()
        {
            // Requires the resource to define an entry for the current fluidType. Its Categories
            // collection becomes the list shown and stays shared with fluidTypeInfoModel.
            ObservableCollection<CategoryModel> categories = this.fluidTypeInfoModel.Where(x => x.FluidType == this.fluidType).FirstOrDefault().Categories;
            // Assigned to the backing field rather than through a setter, so the change event is
            // raised on the next line.
            this.categories = categories;
            this.OnPropertyChanged("Categories");

            // Invoke is synchronous: this thread waits while the UI thread selects the first
            // category at DataBind priority. That default is therefore in place before the stored
            // category below replaces it.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (null == this.categories)
                {
                    return;
                }

                this.CategoryModelSelected = this.categories.FirstOrDefault();
            }), DispatcherPriority.DataBind);

            // The category stored on the device overrides the default. If none matches, the first
            // category chosen in the Dispatcher block stays selected.
            var selectedcategory = this.categories.Where(x => x.CategoryType == this.fluidSetupInfo.CategoryType).FirstOrDefault();
            if (null != selectedcategory)
            {
                // Assigning through the property also selects this category's first name, which
                // the name lookup below may replace.
                this.CategoryModelSelected = selectedcategory;
            }

            // The API method categories carry free text: the stored NameInfo.Name is shown as
            // Method, and no NameModel is chosen.
            if (this.categoryModelSelected.CategoryType == CategoryType.Dippr_Method_API ||
                this.categoryModelSelected.CategoryType == CategoryType.Dippr_Method_Gas_API)
            {
                this.Method = this.fluidSetupInfo.NameInfo.Name;
            }
            else if (0 < this.categoryModelSelected.Names.Count)
            {
                // First name by default, then the one whose ID matches the stored NameInfo.ID. For
                // example, a stored ID of 3 among IDs 1, 3 and 5 selects the second entry; with no
                // match the first name stays.
                this.NameModelSelected = this.categoryModelSelected.Names.FirstOrDefault();
                var selectedname = this.categoryModelSelected.Names.Where(x => x.ID == this.fluidSetupInfo.NameInfo.ID).FirstOrDefault();
                if (null != selectedname)
                {
                    this.NameModelSelected = selectedname;
                }
            }

            // The Data objects must be set before the Unit setters below, because those setters
            // write into the Data object's SelectedUnit.
            this.BaseTemperatureData = this.fluidSetupInfo.BaseTemperatureData;
            this.BasePressureData = this.fluidSetupInfo.BasePressureData;
            this.BaseDensityData = this.fluidSetupInfo.BaseDensityData;

            // MvtlConversion turns each number into display text. Each Unit setter assigns
            // SelectedUnit back to the same object, which mainly raises the Unit change event for
            // the view.
            this.BaseTemperature = MvtlConversion.ConvertToMvtlFormat(this.BaseTemperatureData.Value);
            this.BaseTemperatureUnit = this.BaseTemperatureData.SelectedUnit;
            this.BasePressure = MvtlConversion.ConvertToMvtlFormat(this.BasePressureData.Value);
            this.BasePressureUnit = this.BasePressureData.SelectedUnit;
            this.BaseDensity = MvtlConversion.ConvertToMvtlFormat(this.BaseDensityData.Value);
            this.BaseDensityUnit = this.BaseDensityData.SelectedUnit;

            this.Deviation = MvtlConversion.ConvertToMvtlFormat(this.fluidSetupInfo.Deviation);
            this.FirstTempCoeff = MvtlConversion.ConvertToMvtlFormat(this.fluidSetupInfo.FirstTemperatureCoefficient);
            this.SecondTempCoeff = MvtlConversion.ConvertToMvtlFormat(this.fluidSetupInfo.SecondTemperatureCoefficient);

            // Next is reported only after every field is filled.
            this.OnInitializeCompleted_Handler(WizardResultCode.Next);
        }

        /// <summary>
        /// Replaces the names in the Save_Gas and Save_Liquid categories with the device's DIPPR
        /// entries. The lookups require the resource to hold a Gas fluid type with a Save_Gas
        /// category and a Liquid fluid type with a Save_Liquid category.
        /// </summary>
        private void FillDipprNames(List<Dippr> gasDipprList, List<Dippr> liquidDipprList)
        {
            CategoryModel gasSaveCategory = fluidTypeInfoModel.Where(
                                            x => x.FluidType == FluidType.Gas).FirstOrDefault().Categories.Where(
                                            x => x.CategoryType == CategoryType.Save_Gas).FirstOrDefault();

            // Cleared first, so a second load does not append the same entries again; after this
            // the names come only from the device list.
            gasSaveCategory.Names.Clear();
            foreach (Dippr dippr in gasDipprList)
            {
                // Null entries, empty names and names made only of whitespace are skipped. For
                // example, "  " trims to length 0 and is dropped, while " A " is kept with its
                // spaces.
                if ((null != dippr) && (!string.IsNullOrEmpty(dippr.DipprName)) && (1 <= dippr.DipprName.Trim().Length))
                {
                    NameModel nameModel = new NameModel()
                                                    {
                                                        ID = dippr.DipprID,
                                                        Name = dippr.DipprName
                                                    };

                    gasSaveCategory.Names.Add(nameModel);
                }
            }
            
            CategoryModel liquidSaveCategory = fluidTypeInfoModel.Where(
                                            x => x.FluidType == FluidType.Liquid).FirstOrDefault().Categories.Where(
                                            x => x.CategoryType == CategoryType.Save_Liquid).FirstOrDefault();

            // Same clear-then-fill rule and filter as the gas list.
            liquidSaveCategory.Names.Clear();
            foreach (Dippr dippr in liquidDipprList)
            {
                if ((null != dippr) && (!string.IsNullOrEmpty(dippr.DipprName)) && (1 <= dippr.DipprName.Trim().Length))
                {
                    NameModel nameModel = new NameModel()
                    {
                        ID = dippr.DipprID,
                        Name = dippr.DipprName
                    };

                    liquidSaveCategory.Names.Add(nameModel);
                }
            }
        }

        /// <summary>
        /// Process data and send message.
        /// </summary>
        protected override void ProcessData()
        {
            // When IsValid is false, nothing is sent and no save completion is reported.
            if (this.IsValid)
            {
                // The edits are written into fluidSetupInfo first, because the request carries
                // that object.
                this.UpdateFluidSetupInfo();

                List<FcwRequestMessage> request = new List<FcwRequestMessage>();
                request.Add(new SetFluidSetupInfoRequestMessage(this.fluidSetupInfo));

                // Same callback pattern as InitViewModel. OnSaveCompleted_Handler is called once
                // on each path: exception, non-empty reply, or null or empty reply.
                this.Context.UiDataAccessProxyAgent.BeginProcessMessage(request, asyncResult =>
                {
                    IEnumerable<FcwResponseMessage> responses = null;
                    try
                    {
                        responses = this.Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                    }
                    catch (Exception exception)
                    {
                        // The exception message reaches the wizard as the error text.
                        Result result = new Result() { HasError = true, Message = exception.Message };
                        this.OnSaveCompleted_Handler(result);
                        return;
                    }

                    // Any non-empty reply counts as success; the response contents are not
                    // inspected.
                    if (null != responses)
                    {
                        if (0 < responses.Count())
                        {
                            this.OnSaveCompleted_Handler(new Result());
                            return;
                        }
                    }

                    // A null or empty reply is reported as an error with no message.
                    this.OnSaveCompleted_Handler(new Result() { HasError = true });
                    

                }, null);
            }
        }

        /// <summary>
        /// Updates the fluid setup information.
        /// </summary>
        void UpdateFluidSetupInfo()
        {
            // Assumes that Initialize loaded fluidSetupInfo and that a category is selected, since
            // both are read here without a null check.
            this.fluidSetupInfo.CategoryType = this.categoryModelSelected.CategoryType;

            if (this.categoryModelSelected.CategoryType == CategoryType.Dippr_Method_API ||
                this.categoryModelSelected.CategoryType == CategoryType.Dippr_Method_Gas_API)
            {
                // The API method categories send ID 0 with the typed method text. Other categories
                // send the selected NameModel's ID and Name.
                fluidSetupInfo.NameInfo = new NameInfo(0, this.method);
            }
            else
            {
                fluidSetupInfo.NameInfo = new NameInfo(this.nameModelSelected.ID, this.nameModelSelected.Name);
            }

            this.baseTemperatureData.Value = System.Convert.ToDouble(this.baseTemperature, CultureInfo.CurrentCulture);
            fluidSetupInfo.BaseTemperatureData = this.baseTemperatureData;

            this.basePressureData.Value = System.Convert.ToDouble(this.basePressure, CultureInfo.CurrentCulture);
            this.fluidSetupInfo.BasePressureData = this.basePressureData;

            // Deviation and the two coefficients have no EnumInfo holder and are stored as plain
            // numbers.
            this.fluidSetupInfo.Deviation = System.Convert.ToDouble(this.deviation, CultureInfo.CurrentCulture);

            this.baseDensityData.Value = System.Convert.ToDouble(this.baseDensity, CultureInfo.CurrentCulture);
            this.fluidSetupInfo.BaseDensityData = this.baseDensityData;

            this.fluidSetupInfo.FirstTemperatureCoefficient = System.Convert.ToDouble(this.firstTempCoeff, CultureInfo.CurrentCulture);

            this.fluidSetupInfo.SecondTemperatureCoefficient = System.Convert.ToDouble(this.secondTempCoeff, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets error information.
        /// </summary>
        /// <seealso cref="IDataErrorInfo.Error"/>
        public string Error
        {
            get
            {
                // Holds the result of the latest indexer call, whichever property that call was
                // for.
                return this.error;
            }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <returns>Error Message</returns>
        /// <seealso cref="IDataErrorInfo.this[string]"/>
        public string this[string propertyName]
        {
            get
            {
                // WPF bindings with ValidatesOnDataErrors call this indexer with the bound
                // property name. Each call overwrites Error.
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Performs the validation for the given property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>Error Information</returns>
        private string PerformValidation(string propertyName)
        {
            // Reset first, so a property that passes, or has no case below, returns an empty
            // string.
            this.error = string.Empty;

            // Case labels must match the names given in the Validate attributes. An unlisted
            // property such as OutputRangeUnit is never checked.
            switch (propertyName)
            {
                case "CategoryModelSelected":
                    this.ValidateCategoryModelSelected();
                    break;

                case "NameModelSelected":
                    this.ValidateNameModelSelected();
                    break;

                case "Method":
                    this.ValidateMethodName();
                    break;

                case "BaseTemperature":
                    this.ValidateBaseTemperature();
                    break;

                case "BasePressure":
                    this.ValidateBasePressure();
                    break;

                case "Deviation":
                    this.ValidateDeviation();
                    break;

                case "BaseDensity":
                    this.ValidateBaseDensity();
                    break;

                case "FirstTempCoeff":
                    this.ValidateFirstTempCoeff();
                    break;

                case "SecondTempCoeff":
                    this.ValidateSecondTempCoeff();
                  break;

                default:
                    break;
            }

            return this.error;
        }

        /// <summary>
        /// Validates SecondTempCoeff
        /// </summary>
        private void ValidateSecondTempCoeff()
        {
            // Checked only for HCorrected; under any other arithmetic type this field raises no
            // error.
            if (this.arithmeticType == Datatypes.ArithmeticType.HCorrected)
            {
                if (string.IsNullOrEmpty(this.secondTempCoeff))
                {
                    this.error = Errors.SecondTempCoefInvalidValueErrorMessage510;
                }
                else
                {
                    float output;
                    // float.TryParse with NumberStyles.Float accepts a sign, a decimal separator
                    // and an exponent but no group separators. So "1e-3" passes, while "1,000"
                    // fails under a culture whose decimal separator is a point.
                    if (!float.TryParse(this.secondTempCoeff, NumberStyles.Float, CultureInfo.CurrentCulture, out output))
                    {
                        this.error = Errors.SecondTempCoefInvalidValueErrorMessage511;
                    }
                }
            }
        }

        /// <summary>
        /// Validates FirstTempCoeff
        /// </summary>
        private void ValidateFirstTempCoeff()
        {
            // Same shape as ValidateSecondTempCoeff: applies only to HCorrected, with one message
            // for empty text and another for text that does not parse.
            if (this.arithmeticType == Datatypes.ArithmeticType.HCorrected)
            {
                if (string.IsNullOrEmpty(this.firstTempCoeff))
                {
                    this.error = Errors.FirstTempCoefInvalidValueErrorMessage508;
                }
                else
                {
                    float output;
                    if (!float.TryParse(this.firstTempCoeff, NumberStyles.Float, CultureInfo.CurrentCulture, out output))
                    {
                        this.error = Errors.FirstTempCoefInvalidValueErrorMessage509;
                    }
                }
            }
        }

        /// <summary>
        /// Validates BaseDensity
        /// </summary>
        private void ValidateBaseDensity()
        {
            // Required for SSqrt and HCorrected, the two types named in the Enable attributes on
            // BaseDensity.
            if (this.arithmeticType == Datatypes.ArithmeticType.SSqrt || this.arithmeticType == Datatypes.ArithmeticType.HCorrected)
            {
                if (string.IsNullOrEmpty(this.baseDensity))
                {
                    this.error = Errors.BaseDensityInvalidValueErrorMessage506;
                }
                else
                {
                    float output;
                    if (!float.TryParse(this.baseDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out output))
                    {
                        this.error = Errors.BaseDensityInvalidValueErrorMessage507;
                    }
                }
            }
        }

        /// <summary>
        /// Validates Deviation
        /// </summary>
        private void ValidateDeviation()
        {
            // Only SSqrt requires a deviation.
            if (this.arithmeticType == Datatypes.ArithmeticType.SSqrt)
            {
                if (string.IsNullOrEmpty(this.deviation))
                {
                    this.error = Errors.DeviationInvalidValueErrorMessage504;
                }
                else
                {
                    float output;
                    if (!float.TryParse(this.deviation, NumberStyles.Float, CultureInfo.CurrentCulture, out output))
                    {
                        this.error = Errors.DeviationInvalidValueErrorMessage505;
                    }
                }
            }
        }

        /// <summary>
        /// Validates BasePressure
        /// </summary>
        private void ValidateBasePressure()
        {
            // Only SSqrt requires a base pressure.
            if (this.arithmeticType == Datatypes.ArithmeticType.SSqrt)
            {
                if (string.IsNullOrEmpty(this.basePressure))
                {
                    this.error = Errors.BasePressureInvalidValueErrorMessage502;
                }
                else
                {
                    float output;
                    if (!float.TryParse(this.basePressure, NumberStyles.Float, CultureInfo.CurrentCulture, out output))
                    {
                        this.error = Errors.BasePressureInvalidValueErrorMessage503;
                    }
                }
            }
        }

        /// <summary>
        /// Validates the base temperature.
        /// </summary>
        private void ValidateBaseTemperature()
        {
            // Required for SSqrt and HCorrected, as base density is.
            if (this.arithmeticType == Datatypes.ArithmeticType.SSqrt || this.arithmeticType == Datatypes.ArithmeticType.HCorrected)
            {
                if (string.IsNullOrEmpty(this.baseTemperature))
                {
                    this.error = Errors.BaseTemperatureInvalidValueErrorMessage500;
                }
                else
                {
                    float output;
                    if (!float.TryParse(this.baseTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out output))
                    {
                        this.error = Errors.BaseTemperatureInvalidValueErrorMessage501;
                    }
                }
            }
        }

        /// <summary>
        /// Validates the Method Name.
        /// </summary>
        private void ValidateMethodName()
        {
            // Applies only to HSqrt and Square, and only when an API method category is selected.
            // For other categories an empty Method is accepted, because the name comes from
            // NameModelSelected.
            if (this.arithmeticType == Datatypes.ArithmeticType.HSqrt || this.arithmeticType == Datatypes.ArithmeticType.Square)
            {
                if (string.IsNullOrEmpty(this.Method))
                {
                    if (null != this.categoryModelSelected && (this.categoryModelSelected.CategoryType == CategoryType.Dippr_Method_Gas_API
                        || this.categoryModelSelected.CategoryType == CategoryType.Dippr_Method_API))
                    {
                        this.error = Errors.InvalidFluidTypeMethod;
                    }
                }
            }
        }

        /// <summary>
        /// Validates Name Input.
        /// </summary>
        private void ValidateNameModelSelected()
        {
            // The reverse of ValidateMethodName: a missing name is an error only outside the API
            // method categories, where a NameModel must supply the name. It reads the backing
            // field, so a NameModel never read through the getter counts as missing.
            if (this.arithmeticType == Datatypes.ArithmeticType.HSqrt || this.arithmeticType == Datatypes.ArithmeticType.Square)
            {
                if (null == this.nameModelSelected || string.IsNullOrEmpty(this.nameModelSelected.Name))
                {
                    if (null != this.categoryModelSelected && this.categoryModelSelected.CategoryType != CategoryType.Dippr_Method_Gas_API
                        && this.categoryModelSelected.CategoryType != CategoryType.Dippr_Method_API)
                    {
                        this.error = Errors.InvalidFluidTypeName;
                    }
                }
            }
        }

        /// <summary>
        /// Validates CategoryModel Selected
        /// </summary>
        private void ValidateCategoryModelSelected()
        {
            // A category must be chosen for HSqrt and Square; other arithmetic types accept none.
            if (this.arithmeticType == Datatypes.ArithmeticType.HSqrt || this.arithmeticType == Datatypes.ArithmeticType.Square)
            {
                if (null == this.categoryModelSelected)
                {
                    this.error = Errors.InvalidFluidTypeCategory;
                }
            }            
        }

        /// <summary>
        /// Gets a value indicating whether editor has detected any validation errors.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Delegates to DataErrorInfoValidationUtil, which receives this object as its
                // IDataErrorInfo source; ProcessData sends nothing unless this is true.
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }
    }
}
