/*
 * Builds the rows of a standard-mode accuracy report from a carrier curve and a product curve,
 * each given as a reference density plus linear and squared temperature coefficients. ConcSettings
 * supplies the units and temperature range. SetRequestModel supplies measured temperature/density
 * pairs and says whether each curve's coefficients were typed in or should come from the result
 * list given to the constructor (ID 0 for carrier, ID 1 for product). CalculateErrorEstimation
 * combines these with the selected detector and calibration into density extremes and two
 * concentration deviations, written into StandardAccuracyModel. Nothing is calculated until
 * CanCalculateErrorEstimation is true; after that, choosing another detector or calibration
 * recalculates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System;
using Welbetor.IA.Rcct4.UI.Concentration.Model;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel {
    public class StandardErrorEstimationViewModel : ViewModelBase {

        /// <summary>
        /// Divisor of every concentration term; zero leaves those terms at 0 and gives a zero
        /// volume deviation.
        /// </summary>
        private decimal? distanceBetweenCurves;
        private ConcentrationSettings settings;
        /// <summary>
        /// Reference temperature in the settings' temperature unit; set by ConcSettings,
        /// overwritten by SetRequestModel, and converted to the internal unit wherever the curve
        /// polynomial is evaluated.
        /// </summary>
        private decimal referenceTemperature;
        /// <summary>
        /// Range bounds stay in the settings' temperature unit: they filter raw data pairs directly
        /// and are converted before any polynomial work.
        /// </summary>
        private decimal minimumTemperature;
        private decimal maximumTemperature;
        /// <summary>
        /// Unit keys used for every conversion between the settings' units and the internal units.
        /// </summary>
        private EnumUnit temperatureUnitKey;
        private EnumUnit densityUnitKey;
        private string densityUnit;
        private string minimumDensityCarrier;
        private string minimumDensityProduct;
        private string maximumDensityCarrier;
        private string maximumDensityProduct;
        private string minimumOverAllDensity;
        private string maximumOverAllDensity;
        private string concentrationDeviation;
        private readonly List<ConcentrationResultModel> standardResultModel;
        private ObservableCollection<StandardAccuracyReportModel> standardAccuracyModel;
        private List<DetectorTypeModel> detectorTypes;
        private CalibrationOption calibration;
        private DetectorTypeModel detectorType;
        private StandardRequestModel requestModel;
        private bool canCalculateErrorEstimation;
        /// <summary>
        /// When true, that curve's coefficients and reference density come from the request model
        /// instead of the result list.
        /// </summary>
        private bool isCarrierUserInput;
        private bool isProductUserInput;
        /// <summary>
        /// Lists built by SetRequestModel from the request's data collections and emptied by
        /// ResetCollection before the next request replaces them.
        /// </summary>
        private List<DataPair> carrierInput;
        private List<DataPair> productInput;

        public string HeaderName {
            get {
                return string.Format(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.AccuracyReport, Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.Standard);
            }
        }

        /// <summary>
        /// While false, CalculateErrorEstimation returns at once, so selection changes only update
        /// the selection.
        /// </summary>
        internal bool CanCalculateErrorEstimation {
            get {
                return canCalculateErrorEstimation;
            }
            set {
                canCalculateErrorEstimation = value;
            }
        }

        public ObservableCollection<StandardAccuracyReportModel> StandardAccuracyModel {
            get {
                // Created lazily so the calculation and callers can clear and add to it without a
                // null check.
                if(standardAccuracyModel == null) {
                    standardAccuracyModel = new ObservableCollection<StandardAccuracyReportModel>();
                }

                return standardAccuracyModel;
            }
            set {
                standardAccuracyModel = value;
            }
        }
        public ConcentrationSettings ConcSettings {
            get {
                return settings;
            }
            set {
                settings = value;
                // A null value is stored but leaves the previously cached units, range and
                // reference temperature unchanged; no change notification is raised here.
                if(settings != null) {
                    temperatureUnitKey = settings.TemperatureSettings.CommonSettings.Unit.UnitKey;
                    densityUnitKey = settings.DensitySettings.Unit.UnitKey;
                    densityUnit = settings.DensitySettings.Unit.UnitDescription;
                    minimumTemperature = settings.TemperatureSettings.TemperatureRange.Minimum;
                    maximumTemperature = settings.TemperatureSettings.TemperatureRange.Maximum;
                    referenceTemperature = settings.TemperatureSettings.ReferenceTemperature;
                }

            }
        }
        public string ConcentrationDeviation {
            get {
                return concentrationDeviation;
            }
            set {
                concentrationDeviation = value;
                OnPropertyChanged("ConcentrationDeviation");
            }
        }
        public decimal? DistanceBetweenCurves {
            get {
                return distanceBetweenCurves;
            }
            set {
                distanceBetweenCurves = value;
            }
        }
        public string MinimumOverAllDensity {
            get {
                return minimumOverAllDensity;
            }
            set {
                minimumOverAllDensity = value;
                OnPropertyChanged("MinimumOverAllDensity");
            }
        }
        public string MaximumOverAllDensity {
            get {
                return maximumOverAllDensity;
            }
            set {
                maximumOverAllDensity = value;
                OnPropertyChanged("MaximumOverAllDensity");
            }
        }
        public List<DetectorTypeModel> DetectorTypes {
            get {
                if(detectorTypes == null) {
                    detectorTypes = new List<DetectorTypeModel>();
                    // Filled once, on first read, with the detectors for the current Revision;
                    // later reads return the same list until the setter replaces it.
                    detectorTypes.AddRange(Rcct4DetectorConfigModel.Instance.GetDetectors(Revision));
                }
                return detectorTypes;
            }
            set {
                detectorTypes = value;
                OnPropertyChanged("DetectorTypes");
            }
        }
        public CalibrationOption SelectedCalibration {
            get {
                // Defaults to the first calibration of the first detector type; both lists must be
                // non-empty, since First() throws otherwise.
                if(calibration == null) {
                    calibration = DetectorTypes.First().Calibrations.First();
                }
                return calibration;
            }
            set {
                // Reference comparison: re-assigning the same option neither recalculates nor
                // notifies. The report is rebuilt before the change is announced.
                if(calibration != value) {
                    calibration = value;
                    CalculateErrorEstimation();
                    OnPropertyChanged("SelectedCalibration");
                }
            }
        }
        public DetectorTypeModel SelectedDetectorType {
            get {
                // The lazy default bypasses the setter, so reading it selects no calibration and
                // runs no calculation.
                if(detectorType == null) {
                    detectorType = DetectorTypes.First();
                }
                return detectorType;
            }
            set {
                detectorType = value;
                // Choosing a detector also selects its first calibration, which recalculates
                // through SelectedCalibration when that calibration differs from the current one;
                // a null detector leaves the calibration as it is.
                if(detectorType != null) {
                    SelectedCalibration = detectorType.Calibrations.First();
                }
                OnPropertyChanged("SelectedDetectorType");
            }
        }
        public string MaximumDensityProduct {
            get {
                return maximumDensityProduct;
            }
            set {
                maximumDensityProduct = value;
                OnPropertyChanged("MaximumDensityProduct");
            }
        }
        public string MaximumDensityCarrier {
            get {
                return maximumDensityCarrier;
            }
            set {
                maximumDensityCarrier = value;
                OnPropertyChanged("MaximumDensityCarrier");
            }
        }
        public string MinimumDensityProduct {
            get {
                return minimumDensityProduct;
            }
            set {
                minimumDensityProduct = value;
                OnPropertyChanged("MinimumDensityProduct");
            }
        }
        public string MinimumDensityCarrier {
            get {
                return minimumDensityCarrier;
            }
            set {
                minimumDensityCarrier = value;
                OnPropertyChanged("MinimumDensityCarrier");
            }
        }

        /// <summary>
        /// The list is kept as given; entries with ID 0 and ID 1 are looked up again on each
        /// calculation, so later changes to the same list are seen.
        /// </summary>
        public StandardErrorEstimationViewModel(List<ConcentrationResultModel> resultModel) {
            this.standardResultModel = resultModel;
        }

        public void SetRequestModel(StandardRequestModel requestModel) {
            // Empties the lists from the previous request; those were made by ToList, so the
            // earlier request's own collections are untouched.
            ResetCollection();

            carrierInput = requestModel.CarrierCollection.DataCollection.ToList();
            productInput = requestModel.ProductCollection.DataCollection.ToList();
            isCarrierUserInput = requestModel.CarrierCollection.IsUserInput;
            isProductUserInput = requestModel.ProductCollection.IsUserInput;
            // Replaces the reference temperature taken from ConcSettings, so the order of these
            // two calls decides which value the polynomials use.
            referenceTemperature = requestModel.ConcentrationSettings.TemperatureSettings.ReferenceTemperature;

            // Kept for the user-input branches of CalculateErrorEstimation, which read
            // coefficients and reference density from it.
            this.requestModel = requestModel;
        }

        public void CalculateErrorEstimation() {

            if(!CanCalculateErrorEstimation) {
                return;
            }

            // Cleared before the range check below so that its early return leaves an empty report
            // rather than stale rows.
            StandardAccuracyModel.Clear();

            decimal CurrentMinTemperature = ConversionUtility.ToInternalUnit(this.minimumTemperature, temperatureUnitKey);
            decimal CurrentMaxTemperature = ConversionUtility.ToInternalUnit(this.maximumTemperature, temperatureUnitKey);

            // The temperature span is measured from a fixed 20 °C, not from the reference
            // temperature field. Example: if the converted range is 10 to 60 and 20 °C converts to
            // 20, the distances are 10 and 40 and the highest is 40.
            decimal _ReferenceTemperature = ConversionUtility.ToInternalUnit(20, EnumUnit.kUnitDegC);
            decimal _TemperatureDistanceMin = Math.Abs(CurrentMinTemperature - _ReferenceTemperature);
            decimal _TemperatureDistanceMax = Math.Abs(CurrentMaxTemperature - _ReferenceTemperature);

            decimal _HighestTemperatureDistance = Math.Max(_TemperatureDistanceMin, _TemperatureDistanceMax);

            // With a highest distance of 40 the default error is 0.5 + 0.005 × 40 = 0.7; a
            // PH-series detector gives 1.0 + 0.0075 × 40 = 1.3, otherwise a calibration named "K6"
            // gives 0.5 + 0.002 × 40 = 0.58.
            decimal _TemperatureError = (0.5m + (0.005M * _HighestTemperatureDistance));

            if(SelectedDetectorType.IsPHSeries) {

                _TemperatureError = (1.0m + (0.0075M * _HighestTemperatureDistance));
            } else if(SelectedCalibration.CalibrationName == "K6") {
                _TemperatureError = (0.5m + (0.002M * _HighestTemperatureDistance));
            }

            // The calibration's own density error grows by 0.000015 per unit of distance, e.g.
            // 0.0006 more for a distance of 40.
            decimal _DensityError = Convert.ToDecimal(SelectedCalibration.DensityError);
            _DensityError = _DensityError + (0.000015M * _HighestTemperatureDistance);

            // Result ID 0 supplies the carrier curve and ID 1 the product curve when those were
            // not typed in; either may be missing.
            ConcentrationResultModel _1GrpModel = standardResultModel.Find(p => p.ID == 0);
            ConcentrationResultModel _2GrpModel = standardResultModel.Find(p => p.ID == 1);

            decimal? _ProductCoeffA = null;
            decimal? _ProductCoeffB = null;
            decimal? _ProductReferenceDensity = null;

            if(isProductUserInput) {
                // User-entered coefficients are converted and then scaled by 0.001 and 0.00001,
                // while coefficients from the results are only converted. This branch reads
                // CoefficientA, CoefficientB and ReferenceDensity through .Value, so they must
                // have values.
                _ProductCoeffA = ConversionUtility.ToCoeffInternalUnit(requestModel.ProductCollection.CoefficientA.Value, temperatureUnitKey, CoefficientLevel.Linear) * 0.001m;
                _ProductCoeffB = ConversionUtility.ToCoeffInternalUnit(this.requestModel.ProductCollection.CoefficientB.Value, this.temperatureUnitKey, CoefficientLevel.Squared) * 0.00001m;
                _ProductReferenceDensity = ConversionUtility.ToInternalUnit(this.requestModel.ProductCollection.ReferenceDensity.Value, this.densityUnitKey);
            } else {
                // With no user input and no matching result, the product curve stays null and
                // every product term below falls back to 0.
                if(_2GrpModel != null) {
                    _ProductCoeffA = ConversionUtility.ToCoeffInternalUnit(Convert.ToDecimal(_2GrpModel.CoefficientA), this.temperatureUnitKey, CoefficientLevel.Linear);
                    _ProductCoeffB = ConversionUtility.ToCoeffInternalUnit(Convert.ToDecimal(_2GrpModel.CoefficientB), this.temperatureUnitKey, CoefficientLevel.Squared);
                    _ProductReferenceDensity = ConversionUtility.ToInternalUnit(Convert.ToDecimal(_2GrpModel.ReferenceDensity), this.densityUnitKey);
                }
            }

            decimal? _CarrierCoeffA = null;
            decimal? _CarrierCoeffB = null;
            decimal? _CarrierReferenceDensity = null;

            if(isCarrierUserInput) {
                _CarrierCoeffA = ConversionUtility.ToCoeffInternalUnit(requestModel.CarrierCollection.CoefficientA.Value, temperatureUnitKey, CoefficientLevel.Linear) * 0.001m;
                _CarrierCoeffB = ConversionUtility.ToCoeffInternalUnit(this.requestModel.CarrierCollection.CoefficientB.Value, this.temperatureUnitKey, CoefficientLevel.Squared) * 0.00001m;
                _CarrierReferenceDensity = ConversionUtility.ToInternalUnit(this.requestModel.CarrierCollection.ReferenceDensity.Value, this.densityUnitKey);
            } else {
                if(_1GrpModel != null) {
                    _CarrierCoeffA = ConversionUtility.ToCoeffInternalUnit(Convert.ToDecimal(_1GrpModel.CoefficientA), this.temperatureUnitKey, CoefficientLevel.Linear);
                    _CarrierCoeffB = ConversionUtility.ToCoeffInternalUnit(Convert.ToDecimal(_1GrpModel.CoefficientB), this.temperatureUnitKey, CoefficientLevel.Squared);
                    _CarrierReferenceDensity = ConversionUtility.ToInternalUnit(Convert.ToDecimal(_1GrpModel.ReferenceDensity), this.densityUnitKey);
                }
            }

            // Keeps only pairs whose temperature lies inside the range, compared in the settings'
            // unit before any conversion; pairs without a temperature are dropped.
            List<DataPair> ProductAccuracyRange = productInput == null ? null : productInput.FindAll(x => x.XValue.HasValue && (x.XValue.Value >= minimumTemperature && x.XValue.Value <= maximumTemperature));
            List<DataPair> CarrierAccuracyRange = carrierInput == null ? null : carrierInput.FindAll(x => x.XValue.HasValue && (x.XValue.Value >= minimumTemperature && x.XValue.Value <= maximumTemperature));

            //Gathering data for calculation.            
            decimal ProductDeviation = _ProductReferenceDensity == null ? 0 : GetDensityFactor(ProductAccuracyRange, _ProductReferenceDensity.Value, _ProductCoeffA.Value, _ProductCoeffB.Value);
            // Largest gap between measured and fitted density, or 0 when the curve is unknown; the
            // product deviation above is computed the same way.
            decimal CarrierDeviation = _CarrierReferenceDensity == null ? 0 : GetDensityFactor(CarrierAccuracyRange, _CarrierReferenceDensity.Value, _CarrierCoeffA.Value, _CarrierCoeffB.Value);

            // These locals hide the properties of the same names inside this method; every later
            // use of MinimumDensityProduct and the like in here means the local decimal.
            decimal MinimumDensityProduct = 0, MaximumDensityProduct = 0, MinimumDensityCarrier = 0, MaximumDensityCarrier = 0, MinimumDerivativeProduct = 0, MinimumDerivativeCarrier = 0, MaximumDerivativeProduct = 0, MaximumDerivativeCarrier = 0;
            if(_ProductReferenceDensity != null) {
                // Slopes at both range ends, in internal units; the slope is linear in
                // temperature, so its largest magnitude over the range lies at an end. The density
                // extremes are converted back to the display unit for the report.
                MinimumDerivativeProduct = Math.Abs(this.GetPolynomialDerivative(_ProductReferenceDensity.Value, _ProductCoeffA.Value, _ProductCoeffB.Value, CurrentMinTemperature));
                MaximumDerivativeProduct = Math.Abs(this.GetPolynomialDerivative(_ProductReferenceDensity.Value, _ProductCoeffA.Value, _ProductCoeffB.Value, CurrentMaxTemperature));
                MinimumDensityProduct = ConversionUtility.ToDisplayUnit(this.GetMinimum(_ProductReferenceDensity.Value, _ProductCoeffA.Value, _ProductCoeffB.Value), densityUnitKey);
                MaximumDensityProduct = ConversionUtility.ToDisplayUnit(this.GetMaximum(_ProductReferenceDensity.Value, _ProductCoeffA.Value, _ProductCoeffB.Value), densityUnitKey);
            }
            if(_CarrierReferenceDensity != null) {
                MinimumDerivativeCarrier = Math.Abs(this.GetPolynomialDerivative(_CarrierReferenceDensity.Value, _CarrierCoeffA.Value, _CarrierCoeffB.Value, CurrentMinTemperature));
                MaximumDerivativeCarrier = Math.Abs(this.GetPolynomialDerivative(_CarrierReferenceDensity.Value, _CarrierCoeffA.Value, _CarrierCoeffB.Value, CurrentMaxTemperature));
                MinimumDensityCarrier = ConversionUtility.ToDisplayUnit(this.GetMinimum(_CarrierReferenceDensity.Value, _CarrierCoeffA.Value, _CarrierCoeffB.Value), densityUnitKey);
                MaximumDensityCarrier = ConversionUtility.ToDisplayUnit(this.GetMaximum(_CarrierReferenceDensity.Value, _CarrierCoeffA.Value, _CarrierCoeffB.Value), densityUnitKey);
            }

            //Gathering calculation results

            //Total Density Deviation
            decimal TotalDensityDeviationProduct = Math.Max(Math.Abs(MinimumDerivativeProduct), Math.Abs(MaximumDerivativeProduct)) * _TemperatureError + ProductDeviation;
            // Steepest end slope times the temperature error, plus the largest measured deviation.
            // Example: slopes 0.5 and 0.8, error 0.7 and deviation 0.2 give 0.8 × 0.7 + 0.2 =
            // 0.76.
            decimal TotalDensityDeviationCarrier = Math.Max(Math.Abs(MinimumDerivativeCarrier), Math.Abs(MaximumDerivativeCarrier)) * _TemperatureError + CarrierDeviation;

            //Minimum Density Range
            decimal MinimumDetectableDensity = Math.Min(MinimumDensityProduct, MinimumDensityCarrier);
            // A missing curve leaves its minimum at 0, so both curves must be known with positive
            // minima before any rows are added; otherwise the report stays empty.
            if(MinimumDetectableDensity <= 0) {
                return;
            }

            //Maximum Density Range
            decimal MaximumDetectableDensity = Math.Max(MaximumDensityProduct, MaximumDensityCarrier);


            // Rows go in a fixed order: carrier minimum and maximum, product minimum and maximum,
            // then the two deviations. "0.#####" shows at most five decimals and drops trailing
            // zeros, so 998.20 prints as "998.2".
            this.StandardAccuracyModel.Add(new StandardAccuracyReportModel(string.Format(Properties.Resources.MinimumDensityCarrier, densityUnit), MinimumDensityCarrier.ToString("0.#####")));
            this.StandardAccuracyModel.Add(new StandardAccuracyReportModel(string.Format(Properties.Resources.MaximumDensityCarrier, densityUnit), MaximumDensityCarrier.ToString("0.#####")));
            this.StandardAccuracyModel.Add(new StandardAccuracyReportModel(string.Format(Properties.Resources.MinimumDensityProduct, densityUnit), MinimumDensityProduct.ToString("0.#####")));
            this.StandardAccuracyModel.Add(new StandardAccuracyReportModel(string.Format(Properties.Resources.MaximumDensityProduct, densityUnit), MaximumDensityProduct.ToString("0.#####")));

            decimal MinConcentration, MaxConcentration, MinMaxConcentration;
            MinConcentration = 0;
            MaxConcentration = 0;
            MinMaxConcentration = 0;
            try {
                // MinimumDetectableDensity is positive here, so only a zero distance raises
                // DivideByZeroException, and the catch leaves the term at 0. Example: carrier
                // maximum 1000, detectable minimum 800 and distance 10 give 100 × 1000 / 800 / 10
                // = 12.5.
                MinConcentration = 100 * MaximumDensityCarrier / MinimumDetectableDensity / distanceBetweenCurves.Value;
            } catch(DivideByZeroException) { }
            try {
                MaxConcentration = 100 * MaximumDensityProduct / MinimumDetectableDensity / distanceBetweenCurves.Value;
            } catch(DivideByZeroException) { }
            try {
                // Mixed term, e.g. 100 × 1100 × 1000 / 800² / 10 = 17.1875 for product maximum
                // 1100 and carrier maximum 1000.
                MinMaxConcentration = 100 * (MaximumDensityProduct * MaximumDensityCarrier) / (MinimumDetectableDensity * MinimumDetectableDensity) / distanceBetweenCurves.Value;
            } catch(DivideByZeroException) { }

            //Concentration Deviation (w/t)
            decimal DIST_BETWEEN_CURVES_HUNDREDTH = 0;

            // Only a positive distance sets the factor; zero or negative leaves it at 0. A
            // distance of 10 gives 10.
            if(distanceBetweenCurves.HasValue && distanceBetweenCurves.Value > 0) {
                DIST_BETWEEN_CURVES_HUNDREDTH = 100m / distanceBetweenCurves.Value;
            }

            // MinConcentration, built from the carrier maximum, weights the product's deviation,
            // and MaxConcentration, built from the product maximum, weights the carrier's; the
            // mixed term weights the density error.
            decimal? TotalConcentration_D_Of_Product = (MinConcentration * TotalDensityDeviationProduct) + (MaxConcentration * TotalDensityDeviationCarrier) + (MinMaxConcentration * _DensityError);
            // The same three deviations summed and scaled by 100 / distance: with factor 10 and
            // deviations 0.76, 0.5 and 0.0016 the result is 10 × 1.2616 = 12.616.
            decimal? TotalConcentration_D_Of_Product_Vol = (DIST_BETWEEN_CURVES_HUNDREDTH * TotalDensityDeviationProduct) + (DIST_BETWEEN_CURVES_HUNDREDTH * TotalDensityDeviationCarrier) + (DIST_BETWEEN_CURVES_HUNDREDTH * _DensityError);

            string consDev = TotalConcentration_D_Of_Product == null ? string.Empty : TotalConcentration_D_Of_Product.Value.ToString("0.#####");
            string consDev_vol = TotalConcentration_D_Of_Product_Vol == null ? string.Empty : TotalConcentration_D_Of_Product_Vol.Value.ToString("0.#####");

            this.StandardAccuracyModel.Add(new StandardAccuracyReportModel(Properties.Resources.ConcentrationDeviation, consDev));
            standardAccuracyModel.Add(new StandardAccuracyReportModel(Properties.Resources.ConcentrationDeviationVolume, consDev_vol));
        }

        /// <summary>
        /// Largest absolute gap between each measured density and refDensity × (1 + A·ΔT + B·ΔT²),
        /// where ΔT is the pair's temperature minus the reference temperature, both converted to
        /// internal units; measured densities are converted too. Pairs missing either value are
        /// skipped, and a null or empty collection gives 0. Example with conversions leaving
        /// numbers unchanged: reference 20, refDensity 1000, A = -0.001, B = 0, pair (30, 989)
        /// gives curve 990 and gap 1.
        /// </summary>
        private decimal GetDensityFactor(List<DataPair> collection, decimal refDensity, decimal coefA, decimal coefB) {
            decimal maxDeviation = 0;
            List<decimal> deviationList = new List<decimal>();

            if(collection != null && collection.Count > 0) {
                for(int i = 0; i < collection.Count; i++) {

                    if(!collection[i].XValue.HasValue) {
                        continue;
                    }

                    if(!collection[i].YValue.HasValue) {
                        continue;
                    }

                    decimal temp = collection[i].XValue.Value;
                    decimal density = collection[i].YValue.Value;

                    decimal TemperatureDeviation = ConversionUtility.ToInternalUnit(temp, temperatureUnitKey) - ConversionUtility.ToInternalUnit(this.referenceTemperature, temperatureUnitKey);
                    decimal DesntiyPolynomialOutput = refDensity * (1 + (coefA * TemperatureDeviation) + (coefB * TemperatureDeviation * TemperatureDeviation));
                    decimal DensityDeviation = Math.Abs(ConversionUtility.ToInternalUnit(density, densityUnitKey) - DesntiyPolynomialOutput);

                    deviationList.Add(DensityDeviation);
                }

                maxDeviation = deviationList.Max();
            }

            return maxDeviation;
        }

        /// <summary>
        /// Slope of that curve, refDensity × (A + 2B·ΔT); the temperature argument must already be
        /// internal, while referenceTemperature is converted here. Example: refDensity 1000, A =
        /// -0.001, B = 0.00001, ΔT = 40 gives 1000 × (-0.001 + 0.0008) = -0.2.
        /// </summary>
        private decimal GetPolynomialDerivative(decimal refDensity, decimal coefA, decimal coefB, decimal temperature) {
            decimal CurrentRange = temperature - ConversionUtility.ToInternalUnit(this.referenceTemperature, temperatureUnitKey);

            decimal answer = (refDensity * coefA) + (2 * refDensity * coefB * CurrentRange);

            return answer;
        }

        /// <summary>
        /// Rewrites the curve as a·T² + b·T + c in absolute temperature and takes its smallest
        /// value over the range from both ends plus the vertex −b / 2a when it lies strictly
        /// inside. Example: refDensity 1000, A = -0.001, B = 0, reference 20, range 10 to 60 give a
        /// = 0, b = -1, c = 1020, values 1010 and 960, minimum 960.
        /// </summary>
        private decimal GetMinimum(decimal refDensity, decimal coefA, decimal coefB) {
            decimal refTemperature = ConversionUtility.ToInternalUnit(this.referenceTemperature, temperatureUnitKey);
            decimal c = refDensity - (coefA * refTemperature * refDensity) + (coefB * refDensity * refTemperature * refTemperature);
            decimal b = (coefA * refDensity) - (2 * coefB * refTemperature * refDensity);
            decimal a = coefB * refDensity;

            decimal minTemperature = ConversionUtility.ToInternalUnit(this.minimumTemperature, temperatureUnitKey);
            decimal maxTemperature = ConversionUtility.ToInternalUnit(this.maximumTemperature, temperatureUnitKey);

            decimal extremaPoint;
            // With no squared term there is no vertex; putting the point one below the range keeps
            // it out of the checked values.
            if(a != 0) {
                extremaPoint = -1m * b / 2 / a;
            } else {
                extremaPoint = minTemperature - 1;
            }

            List<decimal> checkingList = new List<decimal>() { minTemperature, maxTemperature };
            if(minTemperature < extremaPoint && extremaPoint < maxTemperature) {
                checkingList.Add(extremaPoint);
            }

            return checkingList.Min(p => (a * p * p) + (b * p) + c);
        }

        /// <summary>
        /// Same expansion and candidate points as GetMinimum but returns the largest value; the
        /// example there gives 1010 at the low end.
        /// </summary>
        private decimal GetMaximum(decimal refDensity, decimal coefA, decimal coefB) {
            decimal refTemperature = ConversionUtility.ToInternalUnit(this.referenceTemperature, temperatureUnitKey);
            decimal c = refDensity - (coefA * refTemperature * refDensity) + (coefB * refDensity * refTemperature * refTemperature);
            decimal b = (coefA * refDensity) - (2 * coefB * refTemperature * refDensity);
            decimal a = coefB * refDensity;

            decimal minTemperature = ConversionUtility.ToInternalUnit(this.minimumTemperature, temperatureUnitKey);
            decimal maxTemperature = ConversionUtility.ToInternalUnit(this.maximumTemperature, temperatureUnitKey);

            decimal extremaPoint;
            if(a != 0.0m) {
                extremaPoint = -1m * b / 2 / a;
            } else {
                extremaPoint = minTemperature - 1;
            }

            List<decimal> checkingList = new List<decimal>() { minTemperature, maxTemperature };
            if(minTemperature < extremaPoint && extremaPoint < maxTemperature) {
                checkingList.Add(extremaPoint);
            }

            return checkingList.Max(p => (a * p * p) + (b * p) + c);
        }

        /// <summary>
        /// The null and count checks let this run before any request has been set.
        /// </summary>
        private void ResetCollection() {
            if(carrierInput != null && carrierInput.Count > 0) {
                carrierInput.Clear();
            }
            if(productInput != null && productInput.Count > 0) {
                productInput.Clear();
            }
        }


    }
}
