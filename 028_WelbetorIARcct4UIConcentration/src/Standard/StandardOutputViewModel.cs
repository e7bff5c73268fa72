/*
 * Turns one standard concentration calculation (its request and response) into display text for
 * carrier and product coefficient A, coefficient B and reference density, and passes the same
 * request to an error-estimation view model. SetConcentrationModel is the entry point. It first
 * takes temperature settings and unit strings from the request, then copies the response results
 * into StandardResultModel. SetData then formats the values according to Revision and rebuilds the
 * three rows of StandardCoefficientResultViewModel. Last, unless the caller marks the input dirty,
 * it starts the error estimation. The unit fields must be filled before SetData runs, because the
 * row labels embed them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Common;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel;
using Welbetor.IA.Rcct4.UI.Concentration.Resources;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Runtime.CompilerServices;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;


namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    // The formatted coefficient strings live in fields that persist between calls. If a later
    // model has neither a result nor user input for a component, that component keeps the strings
    // from the previous model.
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "C1 classes"), SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1202:ElementsMustBeOrderedByAccess", Justification = "C1 classes"), SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:ClosingParenthesisMustBeSpacedCorrectly", Justification = "C1 classes"), SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1137:ElementsMustHaveTheSameIndentationAsSiblingElements", Justification = "C1 classes"), SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1139:UseLiteralSuffixNotationInsteadOfCasting", Justification = "C1 classes"), SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1009:ClosingParenthesisMustBeSpacedCorrectly", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1011:ClosingSquareBracketsMustBeSpacedCorrectly", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1137:ElementsMustHaveTheSameIndentationAsSiblingElements", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1012:OpeningBracesMustBeSpacedCorrectly", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1013:ClosingBracesMustBeSpacedCorrectly", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1106:CodeMustNotContainEmptyStatements", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1119:StatementMustNotUseUnnecessaryParenthesis", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1139:UseLiteralSuffixNotationInsteadOfCasting", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1618:GenericTypeParametersMustBeDocumented", Justification = "reviewed. suppression is OK here."), SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1501:StatementMustNotBeOnSingleLine", Justification = "reviewed. suppression is OK here.")]
    public class StandardOutputViewModel : ViewModelBase
    {
        #region Internal Constants
        internal const decimal LINEAREX = 0.001M;
        internal const decimal SQUAREEX = 0.00001M;
        #endregion Internal Constants


        #region Private Fields
        private List<CoefficientsViewModel> mCoefficients;
        private List<ConcentrationResultModel> mStandardResultModel;
        // Starts on the Coefficient resource string, so that selection is active until ViewClicked
        // supplies another value.
        private string mOutputViewSelection = Properties.Resources.Coefficient;
        private ICommand mViewClicked;
        // The six carrier and product strings are written only by SetOutputDataForRcct3 or
        // SetOutputDataForRcct4, and are read back by SetData when it builds the result rows.
        private string mCarrierCoeffA;
        private string mCarrierCoeffB;
        private string mCarrierRefDens;
        private string mProductCoeffA;
        private string mProductCoeffB;
        private string mProductRefDens;
        // The unit texts are computed in SetConcentrationModel from the temperature unit key and
        // Revision, and are used as label suffixes in SetData.
        private string mCoeffAUnit;
        private string mCoeffBUnit;
        private string mDensityUnit;
        private string remarks;
        private bool canCalculateErrorEstimation = false;
        private bool isCarrierUserInput;
        private bool isProductUserInput;
        private StandardErrorEstimationViewModel errorEstimationViewModel;
        
        private AdditionalReportModel additionalReportModel;
        private ObservableCollection<StandardCoefficientResultViewModel> standardCoefficientResultViewModel;
        // Stays null until SetConcentrationModel receives a request model. TemperatureUnitLabel,
        // ReferenceTemperature and TemperatureRange dereference it, so reading them earlier throws
        // a NullReferenceException.
        private TemperatureSettings temperatureSettings;
        private SetInfoViewModel selectedSetInfoVM;
        private ObservableCollection<SetInfoViewModel> setInfo;
        #endregion Private Fields

        #region Public Properties
        public string Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; this.OnPropertyChanged("Remarks"); }
        }

        public SetInfoViewModel SelectedSetInfoVM
        {
            get { return this.selectedSetInfoVM; }
            set { this.selectedSetInfoVM = value; this.OnPropertyChanged("SelectedSetInfoVM"); }
        }

        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public ObservableCollection<SetInfoViewModel> SetInfo
        {
            get
            {
                // Created lazily and never replaced, so every binding works on the same collection
                // instance.
                if (this.setInfo == null)
                {
                    this.setInfo = new ObservableCollection<SetInfoViewModel>();
                }

                return this.setInfo;
            }
        }

        public string TemperatureUnitLabel
        {
            // Comes from the settings of the most recent request, not from TemperatureUnitKey,
            // which nothing in this class assigns.
            get { return this.temperatureSettings.CommonSettings.Unit.UnitDescription; }
        }

        public EnumUnit TemperatureUnitKey { get; set; }
        public EnumUnit DensityUnitKey { get; set; }

        public string ReferenceTemperature
        {
            // The "0.#" format keeps at most one decimal and drops a trailing zero, so 20.0 shows
            // as "20" and 15.5 as "15.5".
            get { return this.temperatureSettings.ReferenceTemperature.ToString("0.#", CultureInfo.CurrentCulture); }
        }

        public string TemperatureRange
        {
            // Both bounds use the same one-decimal format. For example, a minimum of 10 and a
            // maximum of 40.5 give "10 - 40.5".
            get { return string.Format("{0} - {1}", this.temperatureSettings.TemperatureRange.Minimum.ToString("0.#", CultureInfo.CurrentCulture), this.temperatureSettings.TemperatureRange.Maximum.ToString("0.#", CultureInfo.CurrentCulture)); }
        }

        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public ObservableCollection<StandardCoefficientResultViewModel> StandardCoefficientResultViewModel
        {
            get
            {
                // SetData clears and refills this collection in place rather than replacing it, so
                // views bound to it see the new rows.
                if (this.standardCoefficientResultViewModel == null)
                {
                    this.standardCoefficientResultViewModel = new ObservableCollection<StandardCoefficientResultViewModel>();
                }

                return this.standardCoefficientResultViewModel;
            }
        }

        public AdditionalReportModel AdditionalReportModel
        {
            get
            {
                // A read before any assignment creates an empty report model and keeps it.
                if (this.additionalReportModel == null)
                {
                    this.additionalReportModel = new AdditionalReportModel();
                }

                return this.additionalReportModel;
            }
            set
            {
                this.additionalReportModel = value;
                this.OnPropertyChanged("AdditionalReportModel");
            }
        }

        public StandardErrorEstimationViewModel ErrorEstimationViewModel
        {
            get
            {
                // Built on first read around the StandardResultModel list of this instance.
                if (this.errorEstimationViewModel == null)
                {
                    this.errorEstimationViewModel = new StandardErrorEstimationViewModel(this.StandardResultModel);
                    this.errorEstimationViewModel.Revision = this.Revision;
                }

                // Revision is copied on every read, so the child always follows this view model's
                // current Revision, including after an instance has been assigned through the
                // setter.
                this.errorEstimationViewModel.Revision = this.Revision;
                return this.errorEstimationViewModel;
            }

            // The setter raises no change notification and does not sync Revision until the next
            // read.
            set { this.errorEstimationViewModel = value; }
        }

        public string DensityUnit
        {
            get { return this.mDensityUnit; }
            // SetData reads this value for the reference-density label, so it must be set before
            // SetData runs.
            set { this.mDensityUnit = value; OnPropertyChanged("DensityUnit"); }
        }

        public string CarrierCoeffA
        {
            // These read-only properties raise no change notifications; their values reach
            // StandardCoefficientResultViewModel as rows built in SetData.
            get { return this.mCarrierCoeffA; }
        }

        public string CarrierCoeffB
        {
            get { return this.mCarrierCoeffB; }
        }

        public string CarrierRefDens
        {
            get { return this.mCarrierRefDens; }
        }

        public string ProductCoeffA
        {
            get { return this.mProductCoeffA; }
        }

        public string ProductCoeffB
        {
            get { return this.mProductCoeffB; }
        }

        public string ProductRefDens
        {
            get { return this.mProductRefDens; }
        }

        public ICommand ViewClicked
        {
            get
            {
                if (this.mViewClicked == null)
                {
                    // The command parameter's ToString becomes the selection, so a null parameter
                    // throws. The notification is raised here because the OutputViewSelection
                    // setter raises none.
                    this.mViewClicked = new RelayCommand(x => { this.OutputViewSelection = x.ToString(); OnPropertyChanged("OutputViewSelection"); });
                }

                return this.mViewClicked;
            }
        }

        public string OutputViewSelection
        {
            get { return this.mOutputViewSelection; }
            // Assigning this property directly does not notify bindings; only the ViewClicked
            // command does.
            set { this.mOutputViewSelection = value; }
        }

        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public List<CoefficientsViewModel> Coefficients
        {
            get
            {
                if (this.mCoefficients == null)
                {
                    this.mCoefficients = new List<CoefficientsViewModel>();
                }

                return this.mCoefficients;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public List<ConcentrationResultModel> StandardResultModel
        {
            get
            {
                // Created lazily. SetConcentrationModel writes through the field
                // mStandardResultModel rather than through this getter.
                if (this.mStandardResultModel == null)
                {
                    this.mStandardResultModel = new List<ConcentrationResultModel>();
                }

                return this.mStandardResultModel;
            }
        }
        #endregion Public Properties

        #region Public Methods

        // Runs in three stages: settings from the request, display data from the response, then
        // the error calculation. The distance and the isDirty flag only affect the
        // error-estimation child.
        public void SetConcentrationModel(StandardCalculationModel model, decimal? distanceBetweenCurves, bool isDirty = false)
        {
            // With a null model, these newly created objects are what the request branch works on.
            // The response branch and the calculation are skipped, because both also test model.
            StandardResultModel responseModel = new StandardResultModel();
            StandardRequestModel requestModel = new StandardRequestModel();

            if (model != null)
            {
                responseModel = model.ResponseModel;
                requestModel = model.RequestModel;
            }

            // A null RequestModel skips this block, so the temperature settings, unit texts and
            // density unit keep their earlier values.
            if (requestModel != null)
            {
                this.ErrorEstimationViewModel.SetRequestModel(requestModel);
                this.ErrorEstimationViewModel.DistanceBetweenCurves = distanceBetweenCurves;
                this.temperatureSettings = requestModel.ConcentrationSettings.TemperatureSettings;
                UnitDetail temperatureUnitDetail = this.temperatureSettings.CommonSettings.Unit;
                // The coefficient A and B unit texts depend on both the temperature unit key and
                // Revision, so the same unit can produce different labels for different revisions.
                this.mCoeffAUnit = ConcentrationHelper.GetCoefficientUnits(temperatureUnitDetail.UnitKey, CoefficientLevel.Linear, this.Revision);
                this.mCoeffBUnit = ConcentrationHelper.GetCoefficientUnits(temperatureUnitDetail.UnitKey, CoefficientLevel.Squared, this.Revision);
                this.DensityUnit = requestModel.ConcentrationSettings.DensitySettings.Unit.UnitDescription;

                // pass SettingModel to ViewModel
                this.ErrorEstimationViewModel.ConcSettings = requestModel.ConcentrationSettings;
            }

            if (responseModel != null && model != null)
            {
                // Replaces the list contents with the response results before the ID fix below and
                // before SetData.
                StaticHelper.AssignNew<ConcentrationResultModel>(this.mStandardResultModel, responseModel.ResultModel);
                // IDs 0 and 1 are the keys that SetOutputDataForRcct3/4 use to find carrier and
                // product. With fewer than two results, no IDs are assigned here.
                if (model.Version == null && this.mStandardResultModel.Count > 1)
                {
                    //set ids, temporary fix. Actually concentration response from BE does not have ids
                    this.mStandardResultModel[0].ID = 0;
                    this.mStandardResultModel[1].ID = 1;
                }

                this.SetData(model);
            }

            // Start calculation error estimation
            if (model != null && !isDirty)
            {
                // With isDirty true, the request and distance set in the request branch still
                // reach the child, but no calculation starts.
                this.ErrorEstimationViewModel.DistanceBetweenCurves = distanceBetweenCurves;
                this.ErrorEstimationViewModel.SetRequestModel(requestModel);
                this.ErrorEstimationViewModel.CalculateErrorEstimation();
            }
        }

        /// <summary>
        /// convert decimal value into C-style number formatting represented by an alphabetical e and the number of digits of the exponent
        /// </summary>
        private string FormatToExponentialNotation(decimal value)
        {
            // The decimal is converted to text, parsed as a float with the current culture and
            // printed with "E5". For example, 0.00123 becomes "1.23000E-003". Parsing assumes that
            // ToDecimalString used the current culture's decimal separator. Going through float
            // limits the value to about seven significant digits, which still covers the six
            // digits that E5 prints.
            return float.Parse(ConversionUtility.ToDecimalString(value), CultureInfo.CurrentCulture).ToString("E5");
        }

        #endregion Public Methods

        #region Private Methods

        // Builds labels such as "<Coefficient A text> (<unit>)" and fills the carrier and product
        // strings for the active revision. It then rebuilds exactly three rows in the order A, B,
        // density, each holding the carrier value and then the product value.
        private void SetData(StandardCalculationModel model)
        {
            string coeffAStr = string.Format("{0} ({1})", Properties.Resources.CoefficientA, this.mCoeffAUnit);
            string coeffBStr = string.Format("{0} ({1})", Properties.Resources.CoefficientB, this.mCoeffBUnit);
            string densityStr = string.Format("{0} ({1})", Properties.Resources.ReferenceDensity, this.DensityUnit);
            // Only Revision equal to Constants.RCCT3 gets fixed-decimal output; any other revision
            // gets exponential output.
            if (this.Revision == Constants.RCCT3)
            {
                SetOutputDataForRcct3(model);
            }
            else
            {
                SetOutputDataForRcct4(model);
            }

            this.StandardCoefficientResultViewModel.Clear();
            this.StandardCoefficientResultViewModel.Add(new StandardCoefficientResultViewModel(coeffAStr, this.mCarrierCoeffA, this.mProductCoeffA));
            this.StandardCoefficientResultViewModel.Add(new StandardCoefficientResultViewModel(coeffBStr, this.mCarrierCoeffB, this.mProductCoeffB));
            this.StandardCoefficientResultViewModel.Add(new StandardCoefficientResultViewModel(densityStr, this.mCarrierRefDens, this.mProductRefDens));
        }

        // For each component, a user-input flag takes priority over a calculated result, and the
        // value then comes from the request collection's nullable field. A missing value there
        // makes .Value throw. Calculated values are printed with "E5" in the current culture. If a
        // component has no result and no user input, its strings stay unchanged.
        private void SetOutputDataForRcct4(StandardCalculationModel model)
        {
            // Indicate that the component is either Carrier or Product
            ConcentrationResultModel carrierResult = model.ResponseModel.ResultModel.Find((p) => p.ID == 0);
            ConcentrationResultModel productResult = model.ResponseModel.ResultModel.Find((p) => p.ID == 1);

            // Check If item is User Input
            bool isCarrier = model.RequestModel.CarrierCollection.IsUserInput;
            bool isProduct = model.RequestModel.ProductCollection.IsUserInput;

            // If item is calculated or user input
            if (carrierResult != null || isCarrier)
            {
                // When isCarrier is false, carrierResult is known to be non-null here because of
                // the test above, so the result branch cannot dereference null.
                this.mCarrierCoeffA = isCarrier ? FormatToExponentialNotation(model.RequestModel.CarrierCollection.CoefficientA.Value) : carrierResult.CoefficientA.ToString("E5", CultureInfo.CurrentCulture);
                this.mCarrierCoeffB = isCarrier ? FormatToExponentialNotation(model.RequestModel.CarrierCollection.CoefficientB.Value) : carrierResult.CoefficientB.ToString("E5", CultureInfo.CurrentCulture);
                this.mCarrierRefDens = isCarrier ? FormatToExponentialNotation(model.RequestModel.CarrierCollection.ReferenceDensity.Value) : carrierResult.ReferenceDensity.ToString("E5", CultureInfo.CurrentCulture);
            }

            // If item is calculated or user input
            if (productResult != null || isProduct)
            {
                // The same precedence applies to the product. A product with a result but with
                // IsUserInput true still shows the request values, not the calculated ones.
                this.mProductCoeffA = isProduct ? FormatToExponentialNotation(model.RequestModel.ProductCollection.CoefficientA.Value) : productResult.CoefficientA.ToString("E5", CultureInfo.CurrentCulture);
                this.mProductCoeffB = isProduct ? FormatToExponentialNotation(model.RequestModel.ProductCollection.CoefficientB.Value) : productResult.CoefficientB.ToString("E5", CultureInfo.CurrentCulture);
                this.mProductRefDens = isProduct ? FormatToExponentialNotation(model.RequestModel.ProductCollection.ReferenceDensity.Value) : productResult.ReferenceDensity.ToString("E5", CultureInfo.CurrentCulture);
            }
        }

        // Same lookup and precedence as the revision-4 path, but with fixed-decimal text and
        // scaling applied only to calculated values.
        private void SetOutputDataForRcct3(StandardCalculationModel model)
        {
            // Indicate that the component is either Carrier or Product
            ConcentrationResultModel carrierResult = model.ResponseModel.ResultModel.Find((p) => p.ID == 0);
            ConcentrationResultModel productResult = model.ResponseModel.ResultModel.Find((p) => p.ID == 1);

            // Check if Item is User input
            bool isCarrier = model.RequestModel.CarrierCollection.IsUserInput;
            bool isProduct = model.RequestModel.ProductCollection.IsUserInput;

            // if item is calculated or User Input
            if (carrierResult != null || isCarrier)
            {
                // A calculated A is multiplied by 1000 and a calculated B by 100000, while
                // user-input values and the reference density are shown unscaled. For example, a
                // calculated A of 0.00123 becomes 1.23 and a calculated B of 0.0000045 becomes
                // 0.45, each passed with 5 as the decimal-place count. User-input decimals are
                // cast to float first, so digits beyond float precision are lost.
                this.mCarrierCoeffA = isCarrier ? ConversionUtility.ToStringWithFixedDP((float)model.RequestModel.CarrierCollection.CoefficientA.Value, 5) : ConversionUtility.ToStringWithFixedDP(carrierResult.CoefficientA * 1000f, 5);
                this.mCarrierCoeffB = isCarrier ? ConversionUtility.ToStringWithFixedDP((float)model.RequestModel.CarrierCollection.CoefficientB.Value, 5) : ConversionUtility.ToStringWithFixedDP(carrierResult.CoefficientB * 100000f, 5);
                this.mCarrierRefDens = isCarrier ? ConversionUtility.ToStringWithFixedDP((float)model.RequestModel.CarrierCollection.ReferenceDensity.Value, 5) : ConversionUtility.ToStringWithFixedDP(carrierResult.ReferenceDensity, 5);
            }

            // if item is calculated or User Input
            if (productResult != null || isProduct)
            {
                // The product follows the same scaling: calculated A times 1000, calculated B
                // times 100000, reference density and user-input values unchanged.
                this.mProductCoeffA = isProduct ? ConversionUtility.ToStringWithFixedDP((float)model.RequestModel.ProductCollection.CoefficientA.Value, 5) : ConversionUtility.ToStringWithFixedDP(productResult.CoefficientA * 1000f, 5);
                this.mProductCoeffB = isProduct ? ConversionUtility.ToStringWithFixedDP((float)model.RequestModel.ProductCollection.CoefficientB.Value, 5) : ConversionUtility.ToStringWithFixedDP(productResult.CoefficientB * 100000f, 5);
                this.mProductRefDens = isProduct ? ConversionUtility.ToStringWithFixedDP((float)model.RequestModel.ProductCollection.ReferenceDensity.Value, 5) : ConversionUtility.ToStringWithFixedDP(productResult.ReferenceDensity, 5);
            }
        }

        #endregion Private Methods
    }
}
