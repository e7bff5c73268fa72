/*
 * Drives one wizard step that lets the user pick a fluid type, then a category, then a method or a
 * typed name, and saves that choice to the fluid setup record. InitViewModel asks the data-access
 * proxy for the stored record. The reply goes to OnInitViewModel and then Initialize, which loads
 * the selectable type, category and method tree from a localized resource and fills the DIPPR
 * categories from the record's lists. It then restores the saved selection. Setting a type picks
 * its first category, and setting a category picks its first method. ProcessData saves only when
 * validation left no error: it writes the selection into the same record, sends it, and reports
 * the outcome from the reply.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    using FluidTypeSetup = Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Calculations.Datatypes;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes.Actions;

    /// <summary>
    /// Wizard step view model; the IDataErrorInfo members store their last message in dataError,
    /// which ProcessData checks before saving.
    /// </summary>
    public class FluidTypeSetupViewModel : FcwWizardContext, IDataErrorInfo
    {
        /// <summary>
        /// The record received from the get request; UpdateFluidSetupInfo overwrites its fields and
        /// ProcessData sends it back, so it must be loaded before a save runs.
        /// </summary>
        private FluidSetupInformation fluidSetupInformation;

        /// <summary>
        /// Tree of fluid types, each holding categories whose MethodNames map a displayed name to
        /// an integer method code.
        /// </summary>
        private FluidTypeSetupModel fluidTypeSetupModel;

        private string selectedFluidTypeCategoryMethod;

        /// <summary>
        /// Holds the message from the latest PerformValidation call only; an empty value means the
        /// most recently checked property passed.
        /// </summary>
        private string dataError;

        /// <summary>
        /// Created on first read of SelectFluidTypeCommand and reused afterwards.
        /// </summary>
        private ICommand selectFluidTypeCommand;

        public ICommand SelectFluidTypeCommand
        {
            get
            {
                if (this.selectFluidTypeCommand == null)
                {
                    // The parameter is unboxed as a FluidType value; SetToInitialValues passes the
                    // saved integer code from the record.
                    this.selectFluidTypeCommand = new RelayCommand(cmd =>
                    {
                        if (this.fluidTypeSetupModel == null || this.fluidTypeSetupModel.FluidTypeSetup == null)
                        {
                            return;
                        }

                        // A code with no matching type yields null, which the SelectedFluidType
                        // setter ignores, so the current selection stays.
                        this.SelectedFluidType =
                            this.fluidTypeSetupModel.FluidTypeSetup.Where(
                                s => s.FluidType == (FluidTypeSetup.FluidType)cmd).FirstOrDefault();
                    });
                }

                return this.selectFluidTypeCommand;
            }
        }

        /// <summary>
        /// Categories of the current fluid type, or null before any type is chosen.
        /// </summary>
        public Collection<FluidTypeCategoryModel> FluidTypeSetupCategories
        {
            get
            {
                if (this.selectedFluidType == null)
                {
                    return null;
                }

                return this.SelectedFluidType.Categories;
            }
        }

        /// <summary>
        /// A new list of the selected category's method names on each read, or null when no
        /// category is available.
        /// </summary>
        public List<string> FluidCategoryMethods
        {
            get
            {
                if (this.SelectedFluidTypeCategory != null)
                {
                    return this.SelectedFluidTypeCategory.MethodNames.Keys.ToList();
                }

                return null;
            }
        }


        private FluidTypeCategoryModel selectedFluidTypeCategory;

        public FluidTypeCategoryModel SelectedFluidTypeCategory
        {
            get
            {
                // Reading this stores a default: with no category set but a type chosen, the
                // type's first category is kept from then on.
                if (this.selectedFluidTypeCategory == null && this.SelectedFluidType != null)
                {
                    this.selectedFluidTypeCategory =
                        this.SelectedFluidType.Categories.FirstOrDefault();
                }

                return this.selectedFluidTypeCategory;
            }
            set
            {
                this.selectedFluidTypeCategory = value;
                this.OnPropertyChanged("SelectedFluidTypeCategory");

                this.OnPropertyChanged("FluidCategoryMethods");
                // Changing category drops the old method and takes the first name of the new
                // category, so the method always belongs to the current category.
                this.SelectedFluidTypeCategoryMethod = this.FluidCategoryMethods.FirstOrDefault();
                this.OnPropertyChanged("SelectedFluidTypeCategoryMethod");
            }
        }

        private FluidTypeModel selectedFluidType;

        public FluidTypeModel SelectedFluidType
        {
            get
            {
                return this.selectedFluidType;
            }

            set
            {
                // Null is ignored, so a failed lookup leaves type, category and method as they
                // were.
                if (value == null)
                {
                    return;
                }

                this.selectedFluidType = value;
                // The category, and through its setter the method, are updated before the type
                // notifications fire, so bindings read a consistent selection.
                this.SelectedFluidTypeCategory =
                    value.Categories.FirstOrDefault();

                this.OnPropertyChanged("SelectedFluidType");
                this.OnPropertyChanged("FluidTypeSetupCategories");
                this.OnPropertyChanged("FluidCategoryMethods");
            }
        }

        public string SelectedFluidTypeCategoryMethod
        {
            get
            {
                // A null or empty stored method falls back to the category's first method key, so
                // an emptied text still reads back as that first name.
                if (string.IsNullOrEmpty(this.selectedFluidTypeCategoryMethod))
                {
                    this.selectedFluidTypeCategoryMethod =
                    this.SelectedFluidTypeCategory.MethodNames.Keys.FirstOrDefault();
                }

                return this.selectedFluidTypeCategoryMethod;
            }

            set
            {
                this.selectedFluidTypeCategoryMethod = value;
                this.OnPropertyChanged("SelectedFluidTypeCategoryMethod");
            }
        }

        public FluidTypeSetupViewModel()
            : base()
        {
        }

        /// <summary>
        /// Saves the step: applies the selection to the record and sends one set request, or
        /// reports an error without contacting the proxy.
        /// </summary>
        protected override void ProcessData()
        {
            // The trim check also treats whitespace-only error text as no error.
            if (string.IsNullOrEmpty(this.dataError) || this.dataError.Trim().Length < 1)
            {
                // Must run before the message is built, because the message carries this same
                // record.
                this.UpdateFluidSetupInfo();
                List<FcwRequestMessage> messageList = new List<FcwRequestMessage>();
                messageList.Add(new SetFluidSetupInfoRequestMessage(this.fluidSetupInformation));

                this.Context.UiDataAccessProxyAgent.ProcessMessage(messageList,
                    responses =>
                    {
                        // Only the save's own reply counts as success; an error reply or an empty
                        // slot (the request failed in the DTM) reports an error.
                        if (responses != null
                        && responses.Count > 0 && responses[0] is SetFluidSetupInfoResponseMessage)
                        {
                            this.OnSaveCompleted_Handler(new Result());
                        }
                        else
                        {
                            this.OnSaveCompleted_Handler(new Result
                            {
                                HasError = true,
                                Message = "Unexpected error.",
                            });
                        }
                    });
            }
            else
            {
                this.OnSaveCompleted_Handler(new Result
                {
                    HasError = true,
                    Message = "Unexpected error.",
                });
            }
        }

        /// <summary>
        /// This step adds no custom or standard actions, so both lists are empty.
        /// </summary>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            return new List<FcwApplicationSpecificActionItem>();
        }

        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            return new List<FcwStandardActionItem>();
        }

        /// <summary>
        /// Copies the selection into the record as integer codes and names. A listed method stores
        /// its code, while a typed name stores code 0.
        /// </summary>
        private void UpdateFluidSetupInfo()
        {
            this.fluidSetupInformation.UI_FluidType = (int)this.SelectedFluidType.FluidType;
            this.fluidSetupInformation.UI_FluidCat = (int)this.SelectedFluidTypeCategory.Category;
            this.fluidSetupInformation.Gbl_PhysicalPropertyCategory =
                this.SelectedFluidTypeCategory.Category.ToEnumString(true);

            int selectedCategoryMethodID = 0;
            string methodName = string.Empty;
            // With no method entries, or a method that is not one of them, the method text is used
            // as typed, and the method code stays 0.
            if (this.SelectedFluidTypeCategory.MethodNames.Count() == 0
                || !this.SelectedFluidTypeCategory.MethodNames.TryGetValue(this.SelectedFluidTypeCategoryMethod, out selectedCategoryMethodID))
            {
                methodName = this.SelectedFluidTypeCategoryMethod;
            }
            else
            {
                // The saved name is the key in GetMethods(true) whose value equals the chosen
                // code, so it can differ from the displayed key.
                var methodNameDictionary = this.SelectedFluidTypeCategory.GetMethods(true);
                // If no key has that code, FirstOrDefault returns a default pair whose Key is
                // null, and null is saved as the name.
                methodName = methodNameDictionary.Where(m => m.Value == selectedCategoryMethodID).FirstOrDefault().Key;
            }

            this.fluidSetupInformation.UI_FluidName = methodName;
            this.fluidSetupInformation.Gbl_PhysicalPropertyName = methodName;
            this.fluidSetupInformation.UI_FluidNameMethodCode = selectedCategoryMethodID;

            // The chemical ID is written only for the GasDippr and Steam categories.
            if (this.SelectedFluidTypeCategory.Category == FluidTypeSetup.CategoryType.GasDippr
                || this.SelectedFluidTypeCategory.Category == FluidTypeSetup.CategoryType.Steam)
            {
                this.fluidSetupInformation.UI_ChemID = methodName;
            }

            // DIPPR categories fill the liquid operating-range fields. Any other category fills
            // the general operating-range fields, except a non-gas fluid whose method code equals
            // the SaturatedSteam code, where neither set is written.
            if (this.SelectedFluidTypeCategory.Category == FluidTypeSetup.CategoryType.GasDippr)
            {
                this.fluidSetupInformation.Gbl_OperatingRangeSetupLiquidCategory =
                    FluidTypeSetup.CategoryType.GasDippr.ToEnumString(true);
                this.fluidSetupInformation.Gbl_OperatingRangeSetupLiquid = methodName;
            }
            else if (this.SelectedFluidTypeCategory.Category == FluidTypeSetup.CategoryType.LiquidDippr)
            {
                this.fluidSetupInformation.Gbl_OperatingRangeSetupLiquidCategory =
                    FluidTypeSetup.CategoryType.LiquidDippr.ToEnumString(true);
                this.fluidSetupInformation.Gbl_OperatingRangeSetupLiquid = methodName;
            }
            else if (this.SelectedFluidType.FluidType == FluidTypeSetup.FluidType.Gas
                    || selectedCategoryMethodID != (int)FluidTypeSetup.SteamMethod.SaturatedSteam)
            {
                this.fluidSetupInformation.Gbl_OperatingRangeSetupCategory
                    = this.SelectedFluidTypeCategory.Category.ToEnumString(true);
                this.fluidSetupInformation.Gbl_OperatingRangeSetupMethod = methodName;
            }

            // This is matched on the numeric method code alone, whatever the category, and is set
            // only for the two natural-gas method codes named here.
            if (selectedCategoryMethodID == (int)FluidTypeSetup.NaturalGasMethod.AGA8DetailCharacterization || selectedCategoryMethodID == (int)FluidTypeSetup.NaturalGasMethod.ISO12213MolarCompositionAnalysis)
            {
                this.fluidSetupInformation.Gbl_Aga8DetailMethodName = methodName;
            }
        }

        protected override string GetImageSource()
        {
            return "Liquid.jpg";
        }

        /// <summary>
        /// Sends the get request; OnInitViewModel receives the responses and finishes
        /// initialization.
        /// </summary>
        protected override void InitViewModel()
        {
            List<FcwRequestMessage> messageList = new List<FcwRequestMessage>();
            messageList.Add(new GetFluidSetupInfoRequestMessage());
            this.Context.UiDataAccessProxyAgent.ProcessMessage(messageList, this.OnInitViewModel);
        }

        public string Error
        {
            get
            {
                return this.dataError;
            }
        }

        /// <summary>
        /// Runs PerformValidation on each read, so Error afterwards reflects only the last property
        /// checked.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return this.PerformValidation(columnName);
            }
        }

        private string PerformValidation(string propertyName)
        {
            // Cleared first, so properties other than the two handled below always validate as
            // passing.
            this.dataError = string.Empty;
            switch (propertyName)
            {
                case "SelectedFluidTypeCategory":
                    // Reads the field rather than the property, so the first-category default in
                    // the getter is not applied here.
                    if (this.selectedFluidTypeCategory == null)
                    {
                        this.dataError = ResourceUtil.GetResource(
                                        typeof(Fcw.Resource.Properties.Errors),
                                        "InvalidFluidTypeCategory",
                                        this.Context.CultureID) as string;
                    }
                    break;
                case "SelectedFluidTypeCategoryMethod":
                    // Fails only when the category offers no method names and no name was typed; a
                    // category with names always passes.
                    if (this.FluidCategoryMethods.Count < 1 
                    && string.IsNullOrEmpty(this.selectedFluidTypeCategoryMethod))
                    {
                        this.dataError = ResourceUtil.GetResource(
                        typeof(Fcw.Resource.Properties.Errors),
                        "InvalidFluidTypeName",
                        this.Context.CultureID) as string;
                    }
                    break;
            }

            return this.dataError;
        }

        private void OnInitViewModel(List<FcwResponseMessage> responseList)
        {
            // A null or empty response list, or a first response of another type, ends
            // initialization as Failed.
            if (responseList != null
            && responseList.Count() > 0)
            {
                GetFluidSetupInfoResponseMessage resultMessage = responseList[0] as GetFluidSetupInfoResponseMessage;
                if (resultMessage == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                this.Initialize(resultMessage.FluidSetupInfo);
                // Raised again after restoring values so that bindings refresh from the loaded
                // selection.
                this.OnPropertyChanged("SelectedFluidType");
                this.OnInitializeCompleted_Handler(WizardResultCode.Next);
            }
            else
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }

        private void Initialize(FluidSetupInformation fluidSetupInfo)
        {
            // Stored first because InitalizeDataModel reads its DIPPR lists and SetToInitialValues
            // reads its saved codes.
            this.fluidSetupInformation = fluidSetupInfo;
            this.InitalizeDataModel();
            this.SetToInitialValues();
        }

        private void InitalizeDataModel()
        {
            // Settings text for the tree, looked up in the resources for the current culture.
            string UiSettingsJSON = 
            ResourceUtil.GetResource(typeof(Fcw.Resource.Properties.Resources),
                                    "FluidTypeSetup",
                                    this.Context.CultureID)
                                    as string;

            var uiSettings = SerializationHelper.DeserializeDataContract<FluidTypeSetupModel>(UiSettingsJSON);

            // A resource that does not deserialize reports the step as Failed.
            if (uiSettings == null)
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
            else
            {
                this.fluidTypeSetupModel = uiSettings;
            }

            // DIPPR lists fill the GasDippr category under Gas and the LiquidDippr category under
            // Liquid; a missing category is skipped in SetDipprMethods.
            FluidTypeCategoryModel gasModel =
                (from f in this.fluidTypeSetupModel.FluidTypeSetup
                 where f != null && f.FluidType == FluidTypeSetup.FluidType.Gas
                 select f.Categories.Where(c => c != null && c.Category == FluidTypeSetup.CategoryType.GasDippr).FirstOrDefault()).FirstOrDefault();

            // Gives the GasDippr category under Gas, or null if there is none, its method list
            // from the record's gas DIPPR entries.
            SetDipprMethods(gasModel, this.fluidSetupInformation.GasDipprList);

            FluidTypeCategoryModel liquidModel =
            (from f in this.fluidTypeSetupModel.FluidTypeSetup
             where f != null && f.FluidType == FluidTypeSetup.FluidType.Liquid
             select f.Categories.Where(c => c.Category == FluidTypeSetup.CategoryType.LiquidDippr).FirstOrDefault()).FirstOrDefault();

            // Same for the LiquidDippr category under Liquid, using the liquid DIPPR list.
            SetDipprMethods(liquidModel, this.fluidSetupInformation.LiquidDipprList);
        }

        /// <summary>
        /// Restores the saved selection in order: type through the command, whose setter defaults
        /// category and method, then the saved category code, then the saved method.
        /// </summary>
        private void SetToInitialValues()
        {
            this.SelectFluidTypeCommand.Execute(this.fluidSetupInformation.UI_FluidType);
            if (this.selectedFluidType == null)
            {
                // No bundled fluid type matches the saved value; start at the first fluid type,
                // whose setter selects its first category and method.
                this.SelectedFluidType = this.fluidTypeSetupModel.FluidTypeSetup.FirstOrDefault();
                return;
            }

            // Looks up the tree entry for the type the command just selected.
            var selectedFluidType =
                this.fluidTypeSetupModel.FluidTypeSetup.Where(o => o.FluidType == this.selectedFluidType.FluidType).FirstOrDefault();

            // Matches the category by its integer code against the saved UI_FluidCat.
            this.SelectedFluidTypeCategory =
                selectedFluidType.Categories.Where(c => (int)c.Category == this.fluidSetupInformation.UI_FluidCat).FirstOrDefault();

            // Finds the method whose code equals the saved code; with no match the default pair's
            // Key is null.
            string selectedFluidTypeCategoryMethod =
                this.selectedFluidTypeCategory.MethodNames.Where(m => m.Value == this.fluidSetupInformation.UI_FluidNameMethodCode).FirstOrDefault().Key;

            if (string.IsNullOrEmpty(selectedFluidTypeCategoryMethod)
            || selectedFluidTypeCategoryMethod.Trim().Length < 1)
            {
                // For example, a saved code of 0 with no method valued 0 restores the saved
                // free-text name instead.
                selectedFluidTypeCategoryMethod = this.fluidSetupInformation.UI_FluidName;
            }

            this.SelectedFluidTypeCategoryMethod = selectedFluidTypeCategoryMethod;
        }

        /// <summary>
        /// Builds a name-to-ID map from the DIPPR entries, skipping null entries and blank names.
        /// The first ID wins for a repeated name, so ("Water",5) then ("Water",7) gives
        /// {"Water":5}.
        /// </summary>
        private void SetDipprMethods(FluidTypeCategoryModel category, List<Dippr> dipprList)
        {
            if (category == null
            || dipprList == null)
            {
                return;
            }

            Dictionary<string, int> methods = new Dictionary<string, int>();
            foreach (var dippr in dipprList)
            {
                if (dippr == null
                || string.IsNullOrEmpty(dippr.DipprName)
                || dippr.DipprName.Trim().Length < 1)
                {
                    continue;
                }

                if (!methods.ContainsKey(dippr.DipprName))
                {
                    methods.Add(dippr.DipprName, dippr.DipprID);
                }
            }

            // The map becomes the category's method list, which the category and method selectors
            // then offer.
            category.SetCategoryMethods(methods);
        }
    }
}
