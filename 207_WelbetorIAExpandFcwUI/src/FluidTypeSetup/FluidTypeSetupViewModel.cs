/*
 * Drives a wizard page where the user picks a fluid type, one of its categories and a calculation
 * method, then saves that choice. InitViewModel asks the server for the stored
 * FluidSetupInformation. OnInitViewModel keeps it, loads the bundled fluid type tree from a
 * localized resource, fills the Dippr categories from the server's lists, and restores the saved
 * selection. The three Selected properties cascade: a new fluid type picks its first category, and
 * a new category picks its first method. ProcessData writes the selection back into the same
 * FluidSetupInformation object and sends it, so initialization has to finish before a save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    /// <summary>
    /// Validation goes through IDataErrorInfo: the indexer fills Error, and ProcessData reads Error
    /// before it saves.
    /// </summary>
    public class FluidTypeSetupViewModel : FcwWizardContext, IDataErrorInfo
    {
        /// <summary>
        /// Received from the server in Initialize, changed in place by UpdateFluidSetupInfo, and
        /// sent back by ProcessData; null until initialization succeeds.
        /// </summary>
        private FluidSetupInformation fluidSetupInformation;
        /// <summary>
        /// Fluid type tree deserialized from the localized ExpandFluidTypeSetup resource, with
        /// Dippr method lists added from the server data.
        /// </summary>
        private FluidTypeSetupModel fluidTypeSetupModel;
        private string selectedFluidTypeCategoryMethod;
        private ICommand selectFluidTypeCommand;
        private FluidTypeCategoryModel selectedFluidTypeCategory;
        private FluidTypeModel selectedFluidType;

        public ICommand SelectFluidTypeCommand
        {
            get
            {
                // Created once, on first access. The parameter must unbox to FluidType, and
                // SetToInitialValues passes the saved int, which unboxes to the enum. When no
                // fluid type matches, the null result is dropped by the SelectedFluidType setter,
                // so the previous selection stays.
                return selectFluidTypeCommand ?? (selectFluidTypeCommand = new RelayCommand(cmd =>
                {
                    if (fluidTypeSetupModel?.FluidTypeSetup == null)
                    {
                        return;
                    }
                    SelectedFluidType = fluidTypeSetupModel.FluidTypeSetup.FirstOrDefault(s => s.FluidType == (FluidType)cmd);
                }));
            }
        }

        public Collection<FluidTypeCategoryModel> FluidTypeSetupCategories
        {
            get
            {
                // Null while no fluid type is selected.
                return selectedFluidType?.Categories;
            }
        }

        public List<string> FluidCategoryMethods
        {
            get
            {
                // Keys of the current category's method dictionary; null when no category is
                // selected.
                return SelectedFluidTypeCategory?.MethodNames.Keys.ToList<string>();
            }
        }

        public FluidTypeCategoryModel SelectedFluidTypeCategory
        {
            get
            {
                // Falls back to the first category of the selected type and stores it, so a type
                // that has categories always yields one on read.
                if (selectedFluidTypeCategory == null && SelectedFluidType != null)
                {
                    selectedFluidTypeCategory = SelectedFluidType.Categories.FirstOrDefault();
                }
                return selectedFluidTypeCategory;
            }
            set
            {
                selectedFluidTypeCategory = value;
                OnPropertyChanged("SelectedFluidTypeCategory");
                OnPropertyChanged("FluidCategoryMethods");
                // Runs after the method list notification and resets the method to the first key
                // of the new category, so a method from the previous category is not carried over.
                SelectedFluidTypeCategoryMethod = FluidCategoryMethods.FirstOrDefault();
                OnPropertyChanged("SelectedFluidTypeCategoryMethod");
            }
        }

        public FluidTypeModel SelectedFluidType
        {
            get
            {
                return selectedFluidType;
            }
            set
            {
                // A null value is ignored, so a failed lookup in SelectFluidTypeCommand leaves the
                // current type selected.
                if (value == null)
                {
                    return;
                }
                selectedFluidType = value;
                // Going through the property setter also resets the method to that category's
                // first key.
                SelectedFluidTypeCategory = value.Categories.FirstOrDefault();
                OnPropertyChanged("SelectedFluidType");
                OnPropertyChanged("FluidTypeSetupCategories");
                OnPropertyChanged("FluidCategoryMethods");
            }
        }

        public string SelectedFluidTypeCategoryMethod
        {
            get
            {
                // A chosen or typed method is returned as is; otherwise the first key of the
                // current category is cached and returned.
                if (!string.IsNullOrEmpty(selectedFluidTypeCategoryMethod))
                {
                    return selectedFluidTypeCategoryMethod;
                }
                if (SelectedFluidTypeCategory != null)
                {
                    selectedFluidTypeCategoryMethod = SelectedFluidTypeCategory.MethodNames.Keys.FirstOrDefault();
                }
                return selectedFluidTypeCategoryMethod;
            }
            set
            {
                selectedFluidTypeCategoryMethod = value;
                OnPropertyChanged("SelectedFluidTypeCategoryMethod");
            }
        }

        protected override void ProcessData()
        {
            // Whitespace-only Error counts as valid. Error holds only the result of the most
            // recent indexer call, because PerformValidation clears it first.
            if (string.IsNullOrEmpty(Error) || Error.Trim().Length < 1)
            {
                UpdateFluidSetupInfo();
                List<FcwRequestMessage> messages = new List<FcwRequestMessage>
                {
                    new SetFluidSetupInfoRequestMessage(fluidSetupInformation)
                };
                // The reply comes back in the callback, and the save result is reported there
                // rather than when this method returns.
                Context.UiDataAccessProxyAgent.ProcessMessage(messages, responses =>
                {
                    // Only the save's own reply counts as success; an error reply or an empty
                    // slot (the request failed in the DTM) reports the save as failed.
                    if (responses != null && responses.Count > 0 && responses[0] is SetFluidSetupInfoResponseMessage)
                    {
                        OnSaveCompleted_Handler(new Result());
                        return;
                    }
                    OnSaveCompleted_Handler(new Result
                    {
                        HasError = true,
                        Message = Resources.UnexceptedError
                    });
                });
                return;
            }
            // A validation error is reported as a failed save with the generic message, not with
            // the validation text.
            OnSaveCompleted_Handler(new Result
            {
                HasError = true,
                Message = Resources.UnexceptedError
            });
        }

        /// <summary>
        /// This page adds no custom or standard actions of its own.
        /// </summary>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            return new List<FcwApplicationSpecificActionItem>();
        }

        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            return new List<FcwStandardActionItem>();
        }

        protected override void InitViewModel()
        {
            List<FcwRequestMessage> messages = new List<FcwRequestMessage>
            {
                new GetFluidSetupInfoRequestMessage()
            };
            Context.UiDataAccessProxyAgent.ProcessMessage(messages, new Action<List<FcwResponseMessage>>(OnInitViewModel));
        }

        protected override string GetImageSource()
        {
            return "FluidTypeSetup.png";
        }

        public string Error
        {
            get;
            private set;
        }

        /// <summary>
        /// Called by data binding validation for each property; each call also overwrites Error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return this.PerformValidation(columnName);
            }
        }

        private void UpdateFluidSetupInfo()
        {
            // Enum values are stored as ints, and SetToInitialValues matches them back the same
            // way.
            fluidSetupInformation.UI_FluidType = (int)SelectedFluidType.FluidType;
            fluidSetupInformation.UI_FluidCat = (int)SelectedFluidTypeCategory.Category;
            fluidSetupInformation.Gbl_PhysicalPropertyCategory = EnumUtil.ToEnumString(SelectedFluidTypeCategory.Category, true);
            // Stays 0 when the category has no method names or does not know the method, so the
            // method code sent is 0 and the method text is saved as typed.
            int selected_category_method_id = 0;
            string category_method;
            // Example: with MethodNames {A: 3} and method A, the id is 3 and the saved name is the
            // GetMethods(true) key whose value is 3. A typed B makes TryGetValue fail, which also
            // resets the id to 0.
            if (!SelectedFluidTypeCategory.MethodNames.Any()
                || !SelectedFluidTypeCategory.MethodNames.TryGetValue(SelectedFluidTypeCategoryMethod, out selected_category_method_id))
            {
                category_method = SelectedFluidTypeCategoryMethod;
            }
            else
            {
                // The method id is mapped back to the name from GetMethods(true), so the saved
                // name can differ from the displayed key.
                category_method = SelectedFluidTypeCategory.GetMethods(true).FirstOrDefault(m => m.Value == selected_category_method_id).Key;
            }

            fluidSetupInformation.UI_FluidName = category_method;
            fluidSetupInformation.Gbl_PhysicalPropertyName = category_method;
            fluidSetupInformation.UI_FluidNameMethodCode = selected_category_method_id;

            // Both the Dippr gas category and the steam category store the method name as the
            // chemical id.
            if (SelectedFluidTypeCategory.Category == CategoryType.GasDippr
                || SelectedFluidTypeCategory.Category == CategoryType.Steam)
            {
                fluidSetupInformation.UI_ChemID = category_method;
            }

            // Both Dippr categories write the liquid operating range fields, the gas one included.
            if (SelectedFluidTypeCategory.Category == CategoryType.GasDippr)
            {
                fluidSetupInformation.Gbl_OperatingRangeSetupLiquidCategory = EnumUtil.ToEnumString(SelectedFluidTypeCategory.Category, true);
                fluidSetupInformation.Gbl_OperatingRangeSetupLiquid = category_method;
            }
            else if (SelectedFluidTypeCategory.Category == CategoryType.LiquidDippr)
            {
                fluidSetupInformation.Gbl_OperatingRangeSetupLiquidCategory = EnumUtil.ToEnumString(SelectedFluidTypeCategory.Category, true);
                fluidSetupInformation.Gbl_OperatingRangeSetupLiquid = category_method;
            }
            else if (SelectedFluidType.FluidType == FluidType.Gas || selected_category_method_id != (int)SteamMethod.SaturatedSteam)
            {
                fluidSetupInformation.Gbl_OperatingRangeSetupCategory = EnumUtil.ToEnumString(SelectedFluidTypeCategory.Category, true);
                fluidSetupInformation.Gbl_OperatingRangeSetupMethod = category_method;
            }
            // Only these two natural gas methods set the AGA8 detail name; for any other method
            // the previous value is left as it was.
            if (selected_category_method_id == (int)NaturalGasMethod.AGA8DetailCharacterization || selected_category_method_id == (int)NaturalGasMethod.ISO12213MolarCompositionAnalysis)
            {
                fluidSetupInformation.Gbl_Aga8DetailMethodName = category_method;
            }
        }

        private string PerformValidation(string propertyName)
        {
            // Cleared first, so a property with no rule reports no error and clears any earlier
            // one.
            Error = string.Empty;
            string text = propertyName;
            if (!(text == "SelectedFluidTypeCategory"))
            {
                if (text == "SelectedFluidTypeCategoryMethod")
                {
                    List<string> fluidCategoryMethods = FluidCategoryMethods;
                    // Fails only when the category has a method list that is empty and no method
                    // text is set; a null list (no category selected) passes.
                    if (fluidCategoryMethods != null && fluidCategoryMethods.Count < 1 && string.IsNullOrEmpty(selectedFluidTypeCategoryMethod))
                    {
                        Error = ResourceUtil.GetResource(typeof(Errors), "InvalidFluidTypeName", Context.CultureID) as string;
                    }
                }
            }
            else if (selectedFluidTypeCategory == null)
            {
                // Checks the field, not the lazy getter, so a category that has not been defaulted
                // yet reports an error.
                Error = ResourceUtil.GetResource(typeof(Errors), "InvalidFluidTypeCategory", Context.CultureID) as string;
            }
            return Error;
        }

        private void OnInitViewModel(List<FcwResponseMessage> responseList)
        {
            if (responseList != null && responseList.Any())
            {
                // Only the first response is examined; a response of any other type, a null list
                // or an empty list marks the page as failed.
                GetFluidSetupInfoResponseMessage fluidSetupResponse = responseList[0] as GetFluidSetupInfoResponseMessage;
                if (fluidSetupResponse == null)
                {
                    OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }
                Initialize(fluidSetupResponse.FluidSetupInfo);
                // Raised after Initialize so the view picks up the restored selection.
                OnPropertyChanged("SelectedFluidType");
                OnInitializeCompleted_Handler(WizardResultCode.Next);
                return;
            }
            OnInitializeCompleted_Handler(WizardResultCode.Failed);
        }

        private void Initialize(FluidSetupInformation fluidSetupInfo)
        {
            // Stored first because InitalizeDataModel reads its Dippr lists and SetToInitialValues
            // reads the saved selection.
            fluidSetupInformation = fluidSetupInfo;
            InitalizeDataModel();
            SetToInitialValues();
        }

        private void InitalizeDataModel()
        {
            FluidTypeSetupModel fluidTypeSetup = SerializationHelper.DeserializeDataContract<FluidTypeSetupModel>(ResourceUtil.GetResource(typeof(Resources), "ExpandFluidTypeSetup", Context.CultureID) as string);
            if (fluidTypeSetup == null)
            {
                OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
            else
            {
                fluidTypeSetupModel = fluidTypeSetup;
            }
            // The server's gas Dippr list becomes the method list of the gas GasDippr category.
            FluidTypeModel gas = fluidTypeSetupModel.FluidTypeSetup.FirstOrDefault(f => f != null && f.FluidType == FluidType.Gas);
            if (gas != null)
            {
                // Null categories are skipped; a missing GasDippr category leaves the gas methods
                // untouched.
                FluidTypeCategoryModel vapor = gas.Categories.FirstOrDefault(c => c != null && c.Category == CategoryType.GasDippr);
                SetDipprMethods(vapor, fluidSetupInformation.GasDipprList);
            }
            FluidTypeModel liquid = fluidTypeSetupModel.FluidTypeSetup.FirstOrDefault(f => f != null && f.FluidType == FluidType.Liquid);
            // A missing liquid type ends the method here, and the liquid Dippr list is then not
            // applied.
            if (liquid == null)
            {
                return;
            }
            FluidTypeCategoryModel category = liquid.Categories.FirstOrDefault(c => c.Category == CategoryType.LiquidDippr);
            SetDipprMethods(category, fluidSetupInformation.LiquidDipprList);
        }

        private void SetToInitialValues()
        {
            // The saved int goes to the command, which selects the matching fluid type together
            // with its first category and method.
            SelectFluidTypeCommand.Execute(fluidSetupInformation.UI_FluidType);
            if (selectedFluidType == null)
            {
                // No bundled fluid type matches the saved value; start at the first fluid type,
                // whose setter selects its first category and method.
                SelectedFluidType = fluidTypeSetupModel.FluidTypeSetup.FirstOrDefault();
                return;
            }
            var type = fluidTypeSetupModel.FluidTypeSetup.FirstOrDefault(o => o.FluidType == selectedFluidType.FluidType);
            // The category is matched by its int value against the saved UI_FluidCat.
            SelectedFluidTypeCategory = type?.Categories.FirstOrDefault(c => (int)c.Category == fluidSetupInformation.UI_FluidCat);
            // Looks up the method name whose id equals the saved method code.
            string method_name = selectedFluidTypeCategory.MethodNames.FirstOrDefault(m => m.Value == fluidSetupInformation.UI_FluidNameMethodCode).Key;
            // Falls back to the saved text when no key has that code, as for a typed method that
            // was saved with code 0.
            if (string.IsNullOrEmpty(method_name) || method_name.Trim().Length < 1)
            {
                method_name = fluidSetupInformation.UI_FluidName;
            }
            // Set last so it overrides the first-method default chosen by the category setter.
            SelectedFluidTypeCategoryMethod = method_name;
        }

        private void SetDipprMethods(FluidTypeCategoryModel category, List<Dippr> dipprList)
        {
            if (category == null || dipprList == null)
            {
                return;
            }
            // Example: entries (Water, 5), (Water, 7) and a blank name give {Water: 5}. Null
            // entries, blank names and later duplicates are skipped, so the first id for a name
            // wins.
            Dictionary<string, int> dippr_methods = new Dictionary<string, int>();
            foreach (Dippr dippr in dipprList)
            {
                if (string.IsNullOrEmpty(dippr?.DipprName) || dippr.DipprName.Trim().Length < 1 || dippr_methods.ContainsKey(dippr.DipprName))
                {
                    continue;
                }
                dippr_methods.Add(dippr.DipprName, dippr.DipprID);
            }
            // Hands the filtered name-to-id map to the category as its method list.
            category.SetCategoryMethods(dippr_methods);
        }
    }
}
