/*
 * Turns fitted four-coefficient curves, one per reference temperature, into a coefficient table,
 * per-point error estimates, a sampled curve for plotting and display strings for the data ranges.
 * Callers set units with SetUnits, then SetIDReferences and SetInputData, then SetResultModel.
 * SetResultModel reads the unit and reference fields that those earlier calls fill. When
 * CanCalculateErrorEstimation is true, SetResultModel also builds the full estimation into
 * mErrorEstimation, copies it into eight ID slots, fills the range strings and selects the first
 * temperature. Zoom filtering rebuilds the slots from mErrorEstimation. SelectedTemp chooses which
 * estimation rows fill AdvancedErrorEstModelPerTemp.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct4.UI.Concentration.Model;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    public class AdvancedOutputViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Name given to the coefficient DataTable when SetResultModel creates it.
        /// </summary>
        private const string DATATABLECOEFFICIENT = "Coefficient";

        /// <summary>
        /// Rebuilt by SetResultModel with one string column per IDReference and four rows, one each
        /// for coefficients A to D. It stays null until SetResultModel gets a non-empty result
        /// list, and Dispose releases it.
        /// </summary>
        DataTable mDataTableCoefficientCollection;
        /// <summary>
        /// Rows shown for the selected temperature; FilterByTemperatureChange clears and refills it
        /// on the UI thread.
        /// </summary>
        ObservableCollection<AdvancedErrorEstViewModel> mAdvancedErrorEstViewModelPerTemp;
        /// <summary>
        /// One fitted result per reference ID, each carrying CoefficientA to CoefficientD;
        /// estimation and temperature-error lookups match entries to references by ID.
        /// </summary>
        List<ConcentrationResultModel> mAdvancedResultModel;

        /// <summary>
        /// Measured density/concentration pairs per ID; null until SetInputData runs, and read by
        /// the range helpers and PerformErrorEstimation.
        /// </summary>
        List<Calculation> mInputData;

        bool mDisposed = false;
        /// <summary>
        /// Gate for the costly path. When false, SetResultModel only builds the coefficient table,
        /// and calibration changes do not recompute anything.
        /// </summary>
        bool canCalculateErrorEstimation = false;
        public bool CanCalculateErrorEstimation
        {
            get { return canCalculateErrorEstimation; }
            set { canCalculateErrorEstimation = value; }
        }

        /// <summary>
        /// Reference temperatures; their IDs link results, input data and the view-model list.
        /// </summary>
        List<IDReference> mIDReferences;

        ObservableCollection<AdvIDReferenceViewModel> mIDReferencesVM;
        AdvIDReferenceViewModel mSelectedTemp;

        UnitDetail mConcentrationUnit;
        UnitDetail mTemperatureUnit;
        UnitDetail mDensityUnit;
        List<DetectorTypeModel> mDetectorTypes;
        /// <summary>
        /// Current calibration; its DensityError and CalibrationName feed the error formulas, so
        /// changing it changes every estimate.
        /// </summary>
        CalibrationOption mCalibration;
        DetectorTypeModel mDetectorType;
        AdvancedErrorEstViewModel mSelectedAdvancedErrorEstViewModel;

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                OnPropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// Fills the report-title resource pattern with the resource word for this mode.
        /// </summary>
        public string HeaderName
        {
            get { return String.Format(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.AccuracyReport, Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.Advanced); }
        }

        private AdditionalReportModel additionalReportModel;
        private SetInfoViewModel selectedSetInfoViewModel;

        public ObservableCollection<SetInfoViewModel> SetInfo { get
        {
            if (setInfo == null) {
               setInfo = new ObservableCollection<SetInfoViewModel>();            
            }
            return setInfo;
        }
        }

        public SetInfoViewModel SelectedSetInfoVM
        {
            get { return selectedSetInfoViewModel; }
            set {
                selectedSetInfoViewModel = value;
                OnPropertyChanged("SelectedSetInfoVM");
            }
        }


        public ConcentrationModel.AdditionalReportModel AdditionalReportModel
        {
            get
            {
                if (additionalReportModel == null)
                {
                    additionalReportModel = new ConcentrationModel.AdditionalReportModel();
                }
                return additionalReportModel;
            }
            set
            {
                additionalReportModel = value;
                OnPropertyChanged("AdditionalReportModel");
            }
        }




        /// <summary>
        /// The getter returns a blank instance rather than null, so bindings never see null.
        /// </summary>
        public AdvancedErrorEstViewModel SelectedAdvancedErrorEstViewModel
        {
            get { 
                if (mSelectedAdvancedErrorEstViewModel == null) {
                    mSelectedAdvancedErrorEstViewModel = new AdvancedErrorEstViewModel();
                }
                return mSelectedAdvancedErrorEstViewModel; }
            set { mSelectedAdvancedErrorEstViewModel = value;
            OnPropertyChanged("SelectedAdvancedErrorEstViewModel");
            }
        }

        public List<IDReference> IDReferences
        {
            get
            {
                if (mIDReferences == null)
                {
                    mIDReferences = new List<IDReference>();
                }
                return mIDReferences;
            }
        }

        ObservableCollection<SetInfoViewModel> setInfo;

        /// <summary>
        /// Loaded on first access from the detector configuration. This first load uses the base
        /// class's Revision, not the Revision property declared below.
        /// </summary>
        public List<DetectorTypeModel> DetectorTypes
        {
            get
            {
                if (mDetectorTypes == null)
                {
                    mDetectorTypes = new List<DetectorTypeModel>(); ;

                    mDetectorTypes.AddRange(Rcct4DetectorConfigModel.Instance.GetDetectors(base.Revision));
                }
                return mDetectorTypes;
            }
        }
        string revision;
        /// <summary>
        /// Acts only on a real change, and only once the detector list has been loaded. It then
        /// reloads the list and resets detector and calibration to the first entries. These are
        /// written through the fields, so the SelectedCalibration setter and its recalculation do
        /// not run here. First() throws if the configuration returns no detectors or no
        /// calibrations.
        /// </summary>
        public string Revision
        {
            get { return revision; }
            set
            {
                if (revision != value)
                {
                    revision = value;
                    if (mDetectorTypes != null)
                    {
                        mDetectorTypes.Clear();
                        mDetectorTypes.AddRange(Rcct4DetectorConfigModel.Instance.GetDetectors(value));
                        mDetectorType = mDetectorTypes.First();
                        mCalibration = mDetectorType.Calibrations.First();
                        OnPropertyChanged("DetectorTypes");
                        OnPropertyChanged("DetectorType");
                        OnPropertyChanged("SelectedCalibration");
                    }
                }
            }
        }
        /// <summary>
        /// The getter defaults to the first calibration of the current detector type. The setter
        /// recomputes only when the value differs and the gate is on. It recalculates first because
        /// FilterByTemperatureChange reads the mErrorEstimation that the recalculation replaces.
        /// </summary>
        public CalibrationOption SelectedCalibration
        {
            get
            {
                if (mCalibration == null)
                {
                    mCalibration = DetectorType.Calibrations.First();
                }
                return mCalibration;
            }
            set
            {
                if (mCalibration != value)
                {
                    mCalibration = value;
                    if (CanCalculateErrorEstimation)
                    {
                        CalculateErrorEstimation();
                        FilterByTemperatureChange();
                    }
                    OnPropertyChanged("SelectedCalibration");
                }
            }
        }

        /// <summary>
        /// Setting a non-null detector selects its first calibration through the
        /// SelectedCalibration setter, which can trigger a recalculation. DetectorType.IsPHSeries
        /// also chooses the temperature factor in GetTemperatureError.
        /// </summary>
        public DetectorTypeModel DetectorType
        {
            get
            {
                if (mDetectorType == null)
                {
                    mDetectorType = DetectorTypes.First();
                }
                return mDetectorType;
            }
            set
            {
                mDetectorType = value;
                if (mDetectorType != null)
                {
                    SelectedCalibration = mDetectorType.Calibrations.First();
                }
                OnPropertyChanged("DetectorType");
            }
        }

        public ObservableCollection<AdvIDReferenceViewModel> IDReferencesVM
        {
            get
            {
                if (mIDReferencesVM == null)
                {
                    mIDReferencesVM = new ObservableCollection<AdvIDReferenceViewModel>();
                }
                return mIDReferencesVM;
            }
        }

        /// <summary>
        /// The getter returns a blank instance when nothing is selected. The setter refreshes the
        /// per-temperature rows only when the selection actually changes.
        /// </summary>
        public AdvIDReferenceViewModel SelectedTemp
        {
            get
            {
                if (mSelectedTemp == null)
                {
                    mSelectedTemp = new AdvIDReferenceViewModel();
                }
                return mSelectedTemp;
            }
            set
            {
                if (value != mSelectedTemp)
                {
                    mSelectedTemp = value;
                    OnPropertyChanged("SelectedTemp");
                    FilterByTemperatureChange();
                }
            }
        }

        /// <summary>
        /// Null until SetResultModel has run with at least one result.
        /// </summary>
        public DataTable DataTableCoefficientCollection
        {
            get { return mDataTableCoefficientCollection; }
        }
        public List<ConcentrationResultModel> AdvancedResultModel
        {
            get
            {
                if (mAdvancedResultModel == null)
                {
                    mAdvancedResultModel = new List<ConcentrationResultModel>();
                }
                return mAdvancedResultModel;
            }
        }

        public ObservableCollection<AdvancedErrorEstViewModel> AdvancedErrorEstModelPerTemp
        {
            get
            {
                if (mAdvancedErrorEstViewModelPerTemp == null)
                {
                    mAdvancedErrorEstViewModelPerTemp = new ObservableCollection<AdvancedErrorEstViewModel>();
                }
                return mAdvancedErrorEstViewModelPerTemp;
            }
        }

        public UnitDetail ConcentrationUnit
        {
            get { return mConcentrationUnit; }
            set
            {
                mConcentrationUnit = value;
                OnPropertyChanged("ConcentrationUnit");
            }
        }
        public UnitDetail TemperatureUnit
        {
            get { return mTemperatureUnit; }
            set
            {
                mTemperatureUnit = value;
                OnPropertyChanged("TemperatureUnit");
            }
        }
        public UnitDetail DensityUnit
        {
            get { return mDensityUnit; }
            set
            {
                mDensityUnit = value;
                OnPropertyChanged("DensityUnit");
            }
        }



        /// <summary>
        /// The six range strings are written by PopulateDataRanges: temperatures with one decimal
        /// place, density and concentration in e5 scientific form.
        /// </summary>
        string mMinTemperature;
        public string MinTemperature
        {
            get { return mMinTemperature; }
            set
            {
                mMinTemperature = value;
                OnPropertyChanged("MinTemperature");
            }
        }
        string mMaxTemperature;
        public string MaxTemperature
        {
            get { return mMaxTemperature; }
            set
            {
                mMaxTemperature = value;
                OnPropertyChanged("MaxTemperature");
            }
        }
        string mMinDensity;
        public string MinDensity
        {
            get { return mMinDensity; }
            set
            {
                mMinDensity = value;
                OnPropertyChanged("MinDensity");
            }
        }
        string mMaxDensity;
        public string MaxDensity
        {
            get { return mMaxDensity; }
            set
            {
                mMaxDensity = value;
                OnPropertyChanged("MaxDensity");
            }
        }
        string mMinConcentration;
        public string MinConcentration
        {
            get { return mMinConcentration; }
            set
            {
                mMinConcentration = value;
                OnPropertyChanged("MinConcentration");
            }
        }
        string mMaxConcentration;
        public string MaxConcentration
        {
            get { return mMaxConcentration; }
            set
            {
                mMaxConcentration = value;
                OnPropertyChanged("MaxConcentration");
            }
        }

        public AdvancedOutputViewModel()
        {

        }

        /// <summary>
        /// Runs synchronously on the UI dispatcher because it changes an ObservableCollection bound
        /// to the view. It reads the mSelectedTemp field, not the property, so no blank selection
        /// is created. It looks in mErrorEstimation, the unfiltered results, so
        /// CalculateErrorEstimation must have run first. The list is cleared even when no entry
        /// matches the ID, which leaves it empty.
        /// </summary>
        void FilterByTemperatureChange()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action
                  (
                    delegate ()
                    {
                        if (mSelectedTemp != null)
                        {
                            AdvancedErrorEstCollectionViewModel advancedErrorEstCollectionViewModel = mErrorEstimation.Find(p => p.ID == mSelectedTemp.ID);

                            AdvancedErrorEstModelPerTemp.Clear();
                            if (advancedErrorEstCollectionViewModel != null)
                            {
                                if (advancedErrorEstCollectionViewModel.AdvancedErrorEstViewModel != null)
                                {
                                    foreach (AdvancedErrorEstViewModel advancedErrorEstViewModel in advancedErrorEstCollectionViewModel.AdvancedErrorEstViewModel)
                                    {
                                        AdvancedErrorEstModelPerTemp.Add(advancedErrorEstViewModel);
                                    }

                                }

                            }
                            OnPropertyChanged("AdvancedErrorEstModelPerTemp");

                        }
                        return;
                    }
                  )
                );
        }

        /// <summary>
        /// Maps the selected ID 1 to 8 onto the matching slot property; any other ID gives null.
        /// </summary>
        AdvancedErrorEstCollectionViewModel GetErrorEstimationCollection()
        {
            AdvancedErrorEstCollectionViewModel retValue = null;
            switch (mSelectedTemp.ID)
            {
                case 1:
                    retValue = AdvancedErrorEstCollectionViewModel1;
                    break;
                case 2:
                    retValue = AdvancedErrorEstCollectionViewModel2;
                    break;
                case 3:
                    retValue = AdvancedErrorEstCollectionViewModel3;
                    break;
                case 4:
                    retValue = AdvancedErrorEstCollectionViewModel4;
                    break;
                case 5:
                    retValue = AdvancedErrorEstCollectionViewModel5;
                    break;
                case 6:
                    retValue = AdvancedErrorEstCollectionViewModel6;
                    break;
                case 7:
                    retValue = AdvancedErrorEstCollectionViewModel7;
                    break;
                case 8:
                    retValue = AdvancedErrorEstCollectionViewModel8;
                    break;
            }
            return retValue;
        }

        #region == Observable Collection ==

        /// <summary>
        /// Column i takes result[i], so results must be in the same order as IDReferences and at
        /// least as many. Each coefficient becomes one cell, formatted "e5" in the current culture;
        /// for example, 0.0012345678 becomes "1.23457e-003". Rows are added in the order A, B, C,
        /// D.
        /// </summary>
        void TransformResult(List<ConcentrationResultModel> result)
        {
            List<string> coefficientARow = new List<string>();
            List<string> coefficientBRow = new List<string>();
            List<string> coefficientCRow = new List<string>();
            List<string> coefficientDRow = new List<string>();

            int count = this.mDataTableCoefficientCollection.Columns.Count;
            for (int i = 0; i < count; i++)
            {
                coefficientARow.Add(result[i].CoefficientA.ToString("e5", CultureInfo.CurrentCulture));
                coefficientBRow.Add(result[i].CoefficientB.ToString("e5", CultureInfo.CurrentCulture));
                coefficientCRow.Add(result[i].CoefficientC.ToString("e5", CultureInfo.CurrentCulture));
                coefficientDRow.Add(result[i].CoefficientD.ToString("e5", CultureInfo.CurrentCulture));
            }

            this.mDataTableCoefficientCollection.Rows.Add(coefficientARow.ToArray());
            this.mDataTableCoefficientCollection.Rows.Add(coefficientBRow.ToArray());
            this.mDataTableCoefficientCollection.Rows.Add(coefficientCRow.ToArray());
            this.mDataTableCoefficientCollection.Rows.Add(coefficientDRow.ToArray());
        }

        /// <summary>
        /// mErrorEstimation keeps the complete, unfiltered estimation. The eight slot fields hold
        /// copies that zoom filtering overwrites, so filtering can always start again from the full
        /// data.
        /// </summary>
        List<AdvancedErrorEstCollectionViewModel> mErrorEstimation;
        AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel1, mAdvancedErrorEstCollectionViewModel2, mAdvancedErrorEstCollectionViewModel3,
            mAdvancedErrorEstCollectionViewModel4, mAdvancedErrorEstCollectionViewModel5, mAdvancedErrorEstCollectionViewModel6, mAdvancedErrorEstCollectionViewModel7,
            mAdvancedErrorEstCollectionViewModel8;


        /// <summary>
        /// Recomputes everything and first resets all eight slots to empty wrappers. A slot whose
        /// ID is missing from the new results therefore shows nothing instead of stale data. Every
        /// slot assignment goes through its property and raises PropertyChanged. Results with IDs
        /// outside 1 to 8 stay in mErrorEstimation but get no slot.
        /// </summary>
        internal void CalculateErrorEstimation()
        {
            mErrorEstimation = PerformErrorEstimation();
            AdvancedErrorEstCollectionViewModel1 = new AdvancedErrorEstCollectionViewModel();
            AdvancedErrorEstCollectionViewModel2 = new AdvancedErrorEstCollectionViewModel();
            AdvancedErrorEstCollectionViewModel3 = new AdvancedErrorEstCollectionViewModel();
            AdvancedErrorEstCollectionViewModel4 = new AdvancedErrorEstCollectionViewModel();
            AdvancedErrorEstCollectionViewModel5 = new AdvancedErrorEstCollectionViewModel();
            AdvancedErrorEstCollectionViewModel6 = new AdvancedErrorEstCollectionViewModel();
            AdvancedErrorEstCollectionViewModel7 = new AdvancedErrorEstCollectionViewModel();
            AdvancedErrorEstCollectionViewModel8 = new AdvancedErrorEstCollectionViewModel();
            foreach (AdvancedErrorEstCollectionViewModel errorEstimation in mErrorEstimation)

            {
                if (errorEstimation.ID == 1)
                {
                    AdvancedErrorEstCollectionViewModel1 = GetClone(errorEstimation);
                }
                else if (errorEstimation.ID == 2)
                {
                    AdvancedErrorEstCollectionViewModel2 = GetClone(errorEstimation);
                }
                else if (errorEstimation.ID == 3)
                {
                    AdvancedErrorEstCollectionViewModel3 = GetClone(errorEstimation);
                }
                else if (errorEstimation.ID == 4)
                {
                    AdvancedErrorEstCollectionViewModel4 = GetClone(errorEstimation);
                }
                else if (errorEstimation.ID == 5)
                {
                    AdvancedErrorEstCollectionViewModel5 = GetClone(errorEstimation);
                }
                else if (errorEstimation.ID == 6)
                {
                    AdvancedErrorEstCollectionViewModel6 = GetClone(errorEstimation);
                }
                else if (errorEstimation.ID == 7)
                {
                    AdvancedErrorEstCollectionViewModel7 = GetClone(errorEstimation);
                }
                else if (errorEstimation.ID == 8)
                {
                    AdvancedErrorEstCollectionViewModel8 = GetClone(errorEstimation);
                }
        }
        }

        /// <summary>
        /// Builds a new wrapper with the same ID and label and hands it the source's rows and curve
        /// points. The slot is then a different object from the mErrorEstimation entry that
        /// filtering reads.
        /// </summary>
        AdvancedErrorEstCollectionViewModel GetClone(AdvancedErrorEstCollectionViewModel origValue)
        {
            AdvancedErrorEstCollectionViewModel retValue = new AdvancedErrorEstCollectionViewModel()
            {
                ID = origValue.ID,
                Label = origValue.Label
            };
            retValue.SetAdvancedErrorEstViewModel(origValue.AdvancedErrorEstViewModel);
            retValue.SetInputDataPointViewModel(origValue.InputDataPointViewModel);
            return retValue;
        }

        /// <summary>
        /// Each of the eight slot properties creates an empty wrapper on first read. Its change
        /// notification name matches the name SetErrorEstCollectionVM builds from the ID.
        /// </summary>
        public AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel1
        {
            get
            {
                if (mAdvancedErrorEstCollectionViewModel1 == null)
                {
                    mAdvancedErrorEstCollectionViewModel1 = new AdvancedErrorEstCollectionViewModel();
                }
                return mAdvancedErrorEstCollectionViewModel1;
            }
            set
            {
                mAdvancedErrorEstCollectionViewModel1 = value;
                OnPropertyChanged("AdvancedErrorEstCollectionViewModel1");
            }
        }

        public AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel2
        {
            get
            {
                if (mAdvancedErrorEstCollectionViewModel2 == null)
                {
                    mAdvancedErrorEstCollectionViewModel2 = new AdvancedErrorEstCollectionViewModel();
                }
                return mAdvancedErrorEstCollectionViewModel2;
            }
            set
            {
                mAdvancedErrorEstCollectionViewModel2 = value;
                OnPropertyChanged("AdvancedErrorEstCollectionViewModel2");
            }
        }

        public AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel3
        {
            get
            {
                if (mAdvancedErrorEstCollectionViewModel3 == null)
                {
                    mAdvancedErrorEstCollectionViewModel3 = new AdvancedErrorEstCollectionViewModel();
                }
                return mAdvancedErrorEstCollectionViewModel3;
            }
            set
            {
                mAdvancedErrorEstCollectionViewModel3 = value;
                OnPropertyChanged("AdvancedErrorEstCollectionViewModel3");
            }
        }

        public AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel4
        {
            get
            {
                if (mAdvancedErrorEstCollectionViewModel4 == null)
                {
                    mAdvancedErrorEstCollectionViewModel4 = new AdvancedErrorEstCollectionViewModel();
                }
                return mAdvancedErrorEstCollectionViewModel4;
            }
            set
            {
                mAdvancedErrorEstCollectionViewModel4 = value;
                OnPropertyChanged("AdvancedErrorEstCollectionViewModel4");
            }
        }

        public AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel5
        {
            get
            {
                if (mAdvancedErrorEstCollectionViewModel5 == null)
                {
                    mAdvancedErrorEstCollectionViewModel5 = new AdvancedErrorEstCollectionViewModel();
                }
                return mAdvancedErrorEstCollectionViewModel5;
            }
            set
            {
                mAdvancedErrorEstCollectionViewModel5 = value;
                OnPropertyChanged("AdvancedErrorEstCollectionViewModel5");
            }
        }

        public AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel6
        {
            get
            {
                if (mAdvancedErrorEstCollectionViewModel6 == null)
                {
                    mAdvancedErrorEstCollectionViewModel6 = new AdvancedErrorEstCollectionViewModel();
                }
                return mAdvancedErrorEstCollectionViewModel6;
            }
            set
            {
                mAdvancedErrorEstCollectionViewModel6 = value;
                OnPropertyChanged("AdvancedErrorEstCollectionViewModel6");
            }
        }

        public AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel7
        {
            get
            {
                if (mAdvancedErrorEstCollectionViewModel7 == null)
                {
                    mAdvancedErrorEstCollectionViewModel7 = new AdvancedErrorEstCollectionViewModel();
                }
                return mAdvancedErrorEstCollectionViewModel7;
            }
            set
            {
                mAdvancedErrorEstCollectionViewModel7 = value;
                OnPropertyChanged("AdvancedErrorEstCollectionViewModel7");
            }
        }

        public AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel8
        {
            get
            {
                if (mAdvancedErrorEstCollectionViewModel8 == null)
                {
                    mAdvancedErrorEstCollectionViewModel8 = new AdvancedErrorEstCollectionViewModel();
                }
                return mAdvancedErrorEstCollectionViewModel8;
            }
            set
            {
                mAdvancedErrorEstCollectionViewModel8 = value;
                OnPropertyChanged("AdvancedErrorEstCollectionViewModel8");
            }
        }

        /// <summary>
        /// Temperature bounds come from the reference list, and density and concentration bounds
        /// come from all input pairs converted to display units. IDReferences must be non-empty,
        /// because Min and Max throw on an empty list, and SetInputData must have run.
        /// </summary>
        void PopulateDataRanges()
        {
            float minTemp = IDReferences.Min(p => p.TemperatureValue);
            float maxTemp = IDReferences.Max(p => p.TemperatureValue);
            MinTemperature = minTemp.ToStringWithFixedDP(1);
            MaxTemperature = maxTemp.ToStringWithFixedDP(1);

            decimal minDensity = ConversionUtility.ToDisplayUnit(GetOverAllMinDensity(), mDensityUnit.UnitKey);
            decimal maxDensity = ConversionUtility.ToDisplayUnit(GetOverAllMaxDensity(), mDensityUnit.UnitKey);
            MinDensity = Convert.ToSingle(minDensity).ToString("e5", CultureInfo.CurrentCulture);
            MaxDensity = Convert.ToSingle(maxDensity).ToString("e5", CultureInfo.CurrentCulture);
            decimal minConc = ConversionUtility.ToDisplayUnit(GetOverAllMinConcentration(), mConcentrationUnit.UnitKey);
            decimal maxConc = ConversionUtility.ToDisplayUnit(GetOverAllMaxConcentration(), mConcentrationUnit.UnitKey);

            MinConcentration = Convert.ToSingle(minConc).ToStringWithFixedDP(5);
            MaxConcentration = Convert.ToSingle(maxConc).ToStringWithFixedDP(5);
            MinConcentration = Convert.ToSingle(minConc).ToString("e5", CultureInfo.CurrentCulture);
            MaxConcentration = Convert.ToSingle(maxConc).ToString("e5", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reloads detector options from the configuration for the base class's Revision; the list
        /// is cleared first only when it holds more than one entry.
        /// </summary>
        void FillDetectorTypeOptions()
        {
            if (DetectorTypes != null && DetectorTypes.Count > 1)
            {
                DetectorTypes.Clear();
            }

            DetectorTypes.AddRange(Rcct4DetectorConfigModel.Instance.GetDetectors(base.Revision));

        }

        /// <summary>
        /// Rebuilds all eight slots on the UI thread from the unfiltered mErrorEstimation. Zooming
        /// out after zooming in therefore brings back points an earlier zoom dropped.
        /// </summary>
        public void PerformFilterOfDataPoints(ZoomRange range)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action
                  (
                    delegate ()
                    {
                        SetErrorEstCollectionVM(range, 1);
                        SetErrorEstCollectionVM(range, 2);
                        SetErrorEstCollectionVM(range, 3);
                        SetErrorEstCollectionVM(range, 4);
                        SetErrorEstCollectionVM(range, 5);
                        SetErrorEstCollectionVM(range, 6);
                        SetErrorEstCollectionVM(range, 7);
                        SetErrorEstCollectionVM(range, 8);
                    }
                  )
                );
        }

        /// <summary>
        /// Filters one slot by the zoom box. Curve points must have MVvalue inside the MV range and
        /// CVvalue inside the CV range. Estimation rows are tested on MVvalue and on EVvalue
        /// against the CV range. Kept items are copied into new instances. If the ID has no source
        /// entry or its curve is empty, the slot keeps its previous content. For id 3 the
        /// notification is "AdvancedErrorEstCollectionViewModel3".
        /// </summary>
        void SetErrorEstCollectionVM(ZoomRange range, int id)
        {
            AdvancedErrorEstCollectionViewModel coll = mErrorEstimation.Find(p => p.ID == id);
            AdvancedErrorEstCollectionViewModel toProcess = null;
            switch (id)
            {
                case 1:
                    toProcess = AdvancedErrorEstCollectionViewModel1;
                    break;
                case 2:
                    toProcess = AdvancedErrorEstCollectionViewModel2;
                    break;
                case 3:
                    toProcess = AdvancedErrorEstCollectionViewModel3;
                    break;
                case 4:
                    toProcess = AdvancedErrorEstCollectionViewModel4;
                    break;
                case 5:
                    toProcess = AdvancedErrorEstCollectionViewModel5;
                    break;
                case 6:
                    toProcess = AdvancedErrorEstCollectionViewModel6;
                    break;
                case 7:
                    toProcess = AdvancedErrorEstCollectionViewModel7;
                    break;
                case 8:
                    toProcess = AdvancedErrorEstCollectionViewModel8;
                    break;
            }

            if (toProcess != null )
            {
                if (coll != null)
                {
                    if (coll.InputDataPointViewModel.Count > 0)
                    {
                        ObservableCollection<DataPointViewModel> inputDataPoint = new ObservableCollection<DataPointViewModel>();
                        foreach (DataPointViewModel inputDataPointViewModel in coll.InputDataPointViewModel)
                        {
                            if (CheckWithinRange(inputDataPointViewModel.MVvalue, range.LowMV, range.HighMV) && CheckWithinRange(inputDataPointViewModel.CVvalue, range.LowCV, range.HighCV))
                            {
                                inputDataPoint.Add(new DataPointViewModel() { MVvalue = inputDataPointViewModel.MVvalue, CVvalue = inputDataPointViewModel.CVvalue });
                            }
                        }
                        toProcess.SetInputDataPointViewModel(inputDataPoint);
                        ObservableCollection<AdvancedErrorEstViewModel> errEst = new ObservableCollection<AdvancedErrorEstViewModel>();
                        foreach (AdvancedErrorEstViewModel advancedErrorEstViewModel in coll.AdvancedErrorEstViewModel)
                        {
                            if (CheckWithinRange(advancedErrorEstViewModel.MVvalue, range.LowMV, range.HighMV) && CheckWithinRange(advancedErrorEstViewModel.EVvalue, range.LowCV, range.HighCV))
                            {
                                AdvancedErrorEstViewModel erroEstVM = new AdvancedErrorEstViewModel();
                                erroEstVM.MV = advancedErrorEstViewModel.MV;
                                erroEstVM.CV = advancedErrorEstViewModel.CV;
                                erroEstVM.EV = advancedErrorEstViewModel.EV;
                                erroEstVM.DCf = advancedErrorEstViewModel.DCf;
                                erroEstVM.DC = advancedErrorEstViewModel.DC;
                                erroEstVM.DCf = advancedErrorEstViewModel.DCf;
                                erroEstVM.DCi = advancedErrorEstViewModel.DCi;
                                erroEstVM.DCp = advancedErrorEstViewModel.DCp;
                                erroEstVM.DCt = advancedErrorEstViewModel.DCt;
                                erroEstVM.ErrorSummary = advancedErrorEstViewModel.ErrorSummary;
                                errEst.Add(erroEstVM);
                            }
                        }
                        toProcess.SetAdvancedErrorEstViewModel(errEst);

                        OnPropertyChanged("AdvancedErrorEstCollectionViewModel" + id.ToString(CultureInfo.InvariantCulture));
                    }

                }
            }
        }

        /// <summary>
        /// Both ends are inclusive; for example, 5 lies within [5, 10].
        /// </summary>
        bool CheckWithinRange(float value, float minValue, float maxValue)
        {
            return value >= minValue && value <= maxValue;
        }

        #endregion == Observable Collection ==

        /// <summary>
        /// Must run before SetIDReferences and SetResultModel, which read the unit keys and
        /// descriptions.
        /// </summary>
        public void SetUnits(UnitDetail temperatureUnit, UnitDetail densityUnit, UnitDetail concentrationUnit)
        {
            DensityUnit = densityUnit;
            TemperatureUnit = temperatureUnit;
            ConcentrationUnit = concentrationUnit;
        }



        /// <summary>
        /// Copies the references in, then builds one view model per reference on the UI thread.
        /// Each label is the reference label plus the temperature unit description, such as "25.0"
        /// and "°C" giving "25.0 °C". Dispatcher.Invoke waits for the UI thread to finish, so
        /// IDReferencesVM is filled before this method returns, which SetResultModel relies on.
        /// </summary>
        public void SetIDReferences(List<IDReference> newValue)
        {
            StaticHelper.AssignNew<IDReference>(IDReferences, newValue);




            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action
                 (
                   delegate ()
                   {
                       IDReferencesVM.Clear();
                       foreach (IDReference r in IDReferences)
                       {
                           AdvIDReferenceViewModel IDRef = new AdvIDReferenceViewModel() { TemperatureUnitKey = TemperatureUnit.UnitKey };
                           IDRef.Label = String.Format(CultureInfo.CurrentCulture, "{0} {1}", new object[] { r.Label, mTemperatureUnit.UnitDescription });
                           IDRef.ID = r.ID;
                           IDRef.IsDuplicate = false;
                           IDReferencesVM.Add(IDRef);
                       }
                       OnPropertyChanged("IDReferencesVM");
                       return;
                   }
                 )
               );
        }

        /// <summary>
        /// Replaces the per-temperature rows and notifies the view.
        /// </summary>
        public void SetAdvancedErrorEstModelPerTemp(ObservableCollection<AdvancedErrorEstViewModel> newValue)
        {
            StaticHelper.AssignNew<AdvancedErrorEstViewModel>(AdvancedErrorEstModelPerTemp, newValue);
            OnPropertyChanged("AdvancedErrorEstModelPerTemp");
        }
        /// <summary>
        /// Adds one column per reference. Each '.' in a label becomes the look-alike one-dot leader
        /// character, because a '.' in a column name would be read as a property-path separator
        /// when the grid binds to it. TransformResult needs those columns to exist first.
        /// SelectedTemp is set last because its setter filters from the mErrorEstimation that
        /// CalculateErrorEstimation has just built. IDReferencesVM.First() throws if no references
        /// were set.
        /// </summary>
        public void SetResultModel(List<ConcentrationResultModel> newValue)
        {

            StaticHelper.AssignNew<ConcentrationResultModel>(AdvancedResultModel, newValue);

            if (AdvancedResultModel != null && AdvancedResultModel.Count > 0)
            {
                this.mDataTableCoefficientCollection = new DataTable(DATATABLECOEFFICIENT);
                this.IDReferences.ForEach(delegate (IDReference x)
                {
                    string columnName = String.Format(CultureInfo.CurrentCulture, "{0} {1}",
                        new object[] {
                        x.Label.Replace(".", "․"),
                        mTemperatureUnit.UnitDescription
                        });
                    this.mDataTableCoefficientCollection.Columns.Add(columnName, typeof(string));
                });
                this.TransformResult(AdvancedResultModel);
                if (CanCalculateErrorEstimation)
                {
                    this.CalculateErrorEstimation();
                    this.PopulateDataRanges();
                    SelectedTemp = IDReferencesVM.First();
                }
                OnPropertyChanged("DataTableCoefficientCollection");
            }
        }

        /// <summary>
        /// Replaces the stored input pairs, creating the list on first use.
        /// </summary>
        public void SetInputData(List<Calculation> newValue)
        {
            if (mInputData == null)
            {
                mInputData = new List<Calculation>();
            }
            StaticHelper.AssignNew<Calculation>(mInputData, newValue);
        }

        /// <summary>
        /// Starts from decimal.MinValue so the first calculation always wins; with no calculations,
        /// decimal.MinValue is returned. Only pairs with both values present count, after
        /// conversion to internal units. Each calculation needs at least one such pair, because Max
        /// throws on an empty sequence.
        /// </summary>
        private decimal GetOverAllMaxDensity()
        {
            decimal maxVal = decimal.MinValue;
            foreach (Calculation inputWithRef in mInputData)
            {
                decimal max = ConversionUtility.ToListPairInternalUnit(inputWithRef.InputDataPairs.FindAll(x => x.XValue.HasValue && x.YValue.HasValue),
                    mDensityUnit.UnitKey, 0).Max(p => p.XValue.Value);
                if (max > maxVal)
                {
                    maxVal = max;
                }
            }
            return maxVal;
        }

        /// <summary>
        /// Mirror of the maximum search: it starts from decimal.MaxValue and keeps the smallest
        /// complete-pair density, in internal units.
        /// </summary>
        private decimal GetOverAllMinDensity()
        {
            decimal minVal = decimal.MaxValue;
            foreach (Calculation inputWithRef in mInputData)
            {
                decimal min = ConversionUtility.ToListPairInternalUnit(inputWithRef.InputDataPairs.FindAll(x => x.XValue.HasValue && x.YValue.HasValue),
                    mDensityUnit.UnitKey, 0).Min(p => p.XValue.Value);
                if (min < minVal)
                {
                    minVal = min;
                }
            }
            return minVal;
        }


        /// <summary>
        /// Same scan as the density maximum, but converts with index 1 and takes the largest Y
        /// (concentration) value.
        /// </summary>
        private decimal GetOverAllMaxConcentration()
        {
            decimal maxVal = decimal.MinValue;
            foreach (Calculation inputWithRef in mInputData)
            {
                decimal max = ConversionUtility.ToListPairInternalUnit(inputWithRef.InputDataPairs.FindAll(x => x.XValue.HasValue && x.YValue.HasValue),
                    mConcentrationUnit.UnitKey, 1).Max(p => p.YValue.Value);
                if (max > maxVal)
                {
                    maxVal = max;
                }
            }
            return maxVal;
        }
        /// <summary>
        /// Smallest Y (concentration) value across all complete pairs, starting from
        /// decimal.MaxValue.
        /// </summary>
        private decimal GetOverAllMinConcentration()
        {
            decimal minVal = decimal.MaxValue;
            foreach (Calculation inputWithRef in mInputData)
            {
                decimal min = ConversionUtility.ToListPairInternalUnit(inputWithRef.InputDataPairs.FindAll(x => x.XValue.HasValue && x.YValue.HasValue),
                    mConcentrationUnit.UnitKey, 1).Min(p => p.YValue.Value);
                if (min < minVal)
                {
                    minVal = min;
                }
            }
            return minVal;
        }

        /// <summary>
        /// Builds one estimation entry per fitted result. Each entry has a row per measured pair
        /// and a sampled curve over the overall density span. A result whose reference is missing
        /// or has a NaN temperature gets an empty label and a temperature of 0.
        /// </summary>
        private List<AdvancedErrorEstCollectionViewModel> PerformErrorEstimation()
        {
            List<AdvancedErrorEstCollectionViewModel> retValue = new List<AdvancedErrorEstCollectionViewModel>();
            // Reference temperature of 20 °C in internal units; every |T − T0| term below measures
            // the distance from it.
            decimal t0 = ConversionUtility.ToInternalUnit(20, EnumUnit.kUnitDegC);
            foreach (ConcentrationResultModel advResult in AdvancedResultModel)
            {
                AdvancedErrorEstCollectionViewModel retTemp = new AdvancedErrorEstCollectionViewModel();

                decimal[] coeffs = new decimal[4];
                decimal temperature = 0M;
                IDReference idRef = IDReferences.Find(p => p.ID == advResult.ID);
                string labelTemp = string.Empty;
                if (idRef != null)
                {
                    if (!float.IsNaN(idRef.TemperatureValue))
                    {
                        labelTemp = string.Format(CultureInfo.CurrentCulture, "{0} {1}", new object[] { idRef.Label, mTemperatureUnit.UnitDescription });
                        temperature = ConversionUtility.ToInternalUnit(Convert.ToDecimal(idRef.TemperatureValue), mTemperatureUnit.UnitKey);
                    }
                }

                coeffs[0] = Convert.ToDecimal(advResult.CoefficientA);
                coeffs[1] = Convert.ToDecimal(advResult.CoefficientB);
                coeffs[2] = Convert.ToDecimal(advResult.CoefficientC);
                coeffs[3] = Convert.ToDecimal(advResult.CoefficientD);

                retTemp.ID = advResult.ID;
                retTemp.Label = labelTemp;
                // Without input data, each result still yields an entry with ID and label but no
                // rows or curve points.
                if (mInputData != null && mInputData.Count > 0)
                {
                    decimal maxDensity = GetOverAllMaxDensity();
                    decimal minDensity = GetOverAllMinDensity();

                    Calculation calc = mInputData.Find(p => p.ID == advResult.ID);
                    if (calc != null)
                    {
                        foreach (DataPair calculation in ConversionUtility.ToListPairInternalUnit(calc.InputDataPairs.FindAll(p => p.XValue.HasValue && p.YValue.HasValue),
                            mDensityUnit.UnitKey, 0))
                        {
                            AdvancedErrorEstViewModel ErrEstVM = new AdvancedErrorEstViewModel();
                            decimal densityCalculated = GetCalculatedValue(calculation.XValue.Value, coeffs);
                            // Calibration error grows with distance from 20 °C. For example,
                            // DensityError 0.0001 and a 20-degree gap give 0.0001 + 0.000015 × 20
                            // = 0.0004.
                            decimal densityCalibError = Convert.ToDecimal(SelectedCalibration.DensityError) + 0.000015M * Math.Abs(temperature - t0);
                            decimal densityDerivative = GetDerivative(calculation.XValue.Value, coeffs);
                            // The calibration error is propagated through the curve slope at this
                            // density, giving the error it causes in the computed concentration.
                            decimal densityConcentrationContributionError = Math.Abs(densityCalibError * densityDerivative);
                            // Distance between the curve's value and the measured concentration at
                            // the same density.
                            decimal concentrationFromTableError = Math.Abs(densityCalculated - calculation.YValue.Value);
                            decimal densityTemperatureError = GetTemperatureError(retTemp.ID, calculation.XValue.Value, densityCalculated, temperature, t0);
                            // The two independent contributions combine in quadrature through
                            // double arithmetic. For example, 0.03 and 0.04 give 0.05, and adding
                            // a fit error of 0.01 gives a total of 0.06.
                            decimal actualError = Convert.ToDecimal(Math.Sqrt(Convert.ToDouble((densityConcentrationContributionError * densityConcentrationContributionError)
                                + (densityTemperatureError * densityTemperatureError))));

                            decimal totalError = actualError + concentrationFromTableError;
                            // MV is the density in display units. EV is the measured Y value and
                            // CV the curve value. DCp, DCf, DCt, DCi and DC hold the propagated,
                            // fit, temperature, combined and total errors, all as e5 strings.
                            ErrEstVM.MV = Convert.ToSingle(ConversionUtility.ToDisplayUnit(calculation.XValue.Value, mDensityUnit.UnitKey)).ToString("e5", CultureInfo.CurrentCulture);
                            ErrEstVM.EV = Convert.ToSingle(calculation.YValue.Value).ToString("e5", CultureInfo.CurrentCulture);
                            ErrEstVM.CV = Convert.ToSingle(densityCalculated).ToString("e5", CultureInfo.CurrentCulture);
                            ErrEstVM.DCp = Convert.ToSingle(densityConcentrationContributionError).ToString("e5", CultureInfo.CurrentCulture);
                            ErrEstVM.DCf = Convert.ToSingle(concentrationFromTableError).ToString("e5", CultureInfo.CurrentCulture);
                            ErrEstVM.DCt = Convert.ToSingle(densityTemperatureError).ToString("e5", CultureInfo.CurrentCulture);
                            ErrEstVM.DCi = Convert.ToSingle(actualError).ToString("e5", CultureInfo.CurrentCulture);
                            ErrEstVM.DC = Convert.ToSingle(totalError).ToString("e5", CultureInfo.CurrentCulture);

                            string mvWithUnit = String.Format(CultureInfo.CurrentCulture, "{0} {1}", new object[]
                            {
                            ErrEstVM.MV,mDensityUnit.UnitDescription
                            });

                            string evWithUnit = String.Format(CultureInfo.CurrentCulture, "{0} {1}", new object[] {
                            ErrEstVM.EV, mConcentrationUnit.UnitDescription
                            });

                            // Tooltip text over several lines: MV with its unit, EV with its unit,
                            // then Dc, Dcf and Dci, joined with Environment.NewLine.
                            ErrEstVM.ErrorSummary = String.Format(CultureInfo.CurrentCulture, "{0}: {2}{4}{1}: {3}{4}Dc: {5}{4}Dcf: {6}{4}Dci: {7}",
                                                                new object[]{Rcct4.UI.Concentration.Properties.Resources.MV,
                Rcct4.UI.Concentration.Properties.Resources.EV,
                mvWithUnit,
                evWithUnit,
                Environment.NewLine,
                ErrEstVM.DC,
                ErrEstVM.DCf,
                ErrEstVM.DCi
                                                                });

                            retTemp.AdvancedErrorEstViewModel.Add(ErrEstVM);
                        }

                        // The plot step is one fiftieth of the overall density span. For example,
                        // min 1.00 and max 1.50 give a step of 0.01.
                        decimal avgIncreamentMV = (maxDensity - minDensity) / 50;

                        // The low end moves down one step only if it stays non-negative; the top
                        // always gains two steps. In the example the range becomes 0.99 to 1.52.
                        if ((minDensity - avgIncreamentMV) >= 0)
                        {
                            minDensity -= avgIncreamentMV;
                        }
                        maxDensity += avgIncreamentMV * 2;

                        // Samples the curve from the low end while below the top, so the example
                        // gives 0.99, 1.00 … 1.51, which is 53 points. Decimal steps add exactly.
                        // A zero step, when all densities are equal, produces no points because of
                        // the loop guard.
                        for (decimal i = minDensity; avgIncreamentMV > 0 && i < maxDensity; i += avgIncreamentMV)
                        {
                            DataPointViewModel viewInputData = new DataPointViewModel();
                            viewInputData.MVvalue = Convert.ToSingle(ConversionUtility.ToDisplayUnit(i, mDensityUnit.UnitKey));
                            viewInputData.CVvalue = Convert.ToSingle(GetCalculatedValue(i, coeffs));
                            retTemp.InputDataPointViewModel.Add(viewInputData);
                        }
                    }
                }
                retValue.Add(retTemp);
            }
            return retValue;
        }

        /// <summary>
        /// Evaluates A·x² + B·x + C/x + D. For example, A=1, B=2, C=4, D=0.5 and x=2 give 4 + 4 + 2
        /// + 0.5 = 10.5. It returns 0 unless exactly four coefficients are given, and x must be
        /// nonzero because of the C/x term.
        /// </summary>
        private decimal GetCalculatedValue(decimal xValue, decimal[] coeffs)
        {
            decimal retValue = 0.0M;
            if (coeffs != null && coeffs.Count() == 4)
            {
                retValue = coeffs[0] * xValue * xValue + coeffs[1] * xValue + coeffs[2] / xValue + coeffs[3];
            }
            return retValue;
        }

        /// <summary>
        /// Slope of the curve above: 2A·x + B − C/x². With the same coefficients at x=2 it gives 4
        /// + 2 − 1 = 5, and x must be nonzero.
        /// </summary>
        private decimal GetDerivative(decimal mValue, decimal[] coeffs)
        {
            return (2 * coeffs[0] * mValue) + coeffs[1] - (coeffs[2] / mValue / mValue);
        }

        /// <summary>
        /// Estimates the concentration change per degree by comparing this curve with the result
        /// that has the nearest lower ID and the one with the nearest higher ID. It keeps the
        /// larger rate and scales it by a detector-dependent factor. A neighbour whose temperature
        /// is NaN is treated as being at 0. The divisor is the temperature gap, so a neighbour must
        /// not share this temperature.
        /// </summary>
        private decimal GetTemperatureError(int id, decimal xValue, decimal calcVal, decimal temperature, decimal tCons)
        {
            decimal retVal = 0.0M;
            List<ConcentrationResultModel> prevTempList = AdvancedResultModel.FindAll(p => p.ID < id);
            ConcentrationResultModel prevTemp = null;
            ConcentrationResultModel nextTemp = null;

            if (prevTempList != null && prevTempList.Count > 0)
            {
                int maxID = prevTempList.Max(x => x.ID);
                prevTemp = prevTempList.Find(p => p.ID == maxID);
            }

            if (prevTemp != null)
            {
                decimal calcTemperature = 0M;
                IDReference prevIdRef = IDReferences.Find(p => p.ID == prevTemp.ID);
                if (prevIdRef != null && !float.IsNaN(prevIdRef.TemperatureValue))
                {
                    calcTemperature = ConversionUtility.ToInternalUnit(Convert.ToDecimal(prevIdRef.TemperatureValue), mTemperatureUnit.UnitKey);
                }

                decimal[] prevCoeffs = new decimal[4];
                prevCoeffs[0] = Convert.ToDecimal(prevTemp.CoefficientA);
                prevCoeffs[1] = Convert.ToDecimal(prevTemp.CoefficientB);
                prevCoeffs[2] = Convert.ToDecimal(prevTemp.CoefficientC);
                prevCoeffs[3] = Convert.ToDecimal(prevTemp.CoefficientD);
                // Rate against the lower neighbour. For example, curve values differing by 0.2 at
                // temperatures 10 apart give 0.02 per degree.
                retVal = Math.Abs(calcVal - GetCalculatedValue(xValue, prevCoeffs)) / Math.Abs(temperature - calcTemperature);
            }

            List<ConcentrationResultModel> nextTempList = AdvancedResultModel.FindAll(p => p.ID > id);
            if (nextTempList != null && nextTempList.Count > 0)
            {
                int minID = nextTempList.Min(x => x.ID);
                nextTemp = nextTempList.Find(p => p.ID == minID);
            }

            if (nextTemp != null)
            {
                decimal calcTemperature = 0M;
                IDReference nextIdRef = IDReferences.Find(p => p.ID == nextTemp.ID);
                if (nextIdRef != null && !float.IsNaN(nextIdRef.TemperatureValue))
                {
                    calcTemperature = ConversionUtility.ToInternalUnit(Convert.ToDecimal(nextIdRef.TemperatureValue), mTemperatureUnit.UnitKey);
                }

                decimal[] nextCoeffs = new decimal[4];
                nextCoeffs[0] = Convert.ToDecimal(nextTemp.CoefficientA);
                nextCoeffs[1] = Convert.ToDecimal(nextTemp.CoefficientB);
                nextCoeffs[2] = Convert.ToDecimal(nextTemp.CoefficientC);
                nextCoeffs[3] = Convert.ToDecimal(nextTemp.CoefficientD);
                // The higher neighbour's rate replaces the lower one only when it is larger, so
                // the worse of the two bounds is used.
                decimal tempTemperature = Math.Abs(calcVal - GetCalculatedValue(xValue, nextCoeffs)) / Math.Abs(temperature - calcTemperature);
                if (tempTemperature > retVal)
                {
                    retVal = tempTemperature;
                }
            }

            decimal temperatureContribution = 0M;
            // The factor grows with distance from 20 °C. For a non-pH detector without calibration
            // "K6" and a 20-degree gap it is 0.5 + 0.005 × 20 = 0.6, so a rate of 0.01 gives
            // 0.006.
            if (DetectorType.IsPHSeries)
            {
                temperatureContribution = 1.0M + 0.0075M * Math.Abs(temperature - tCons);
            }
            else
            {
                if (SelectedCalibration.CalibrationName == "K6")
                {
                    temperatureContribution = 0.5M + 0.002M * Math.Abs(temperature - tCons);
                }
                else
                {
                    temperatureContribution = 0.5M + 0.005M * Math.Abs(temperature - tCons);
                }
            }
            return retVal * temperatureContribution;
        }

        #region == IDisposable ==
        /// <summary>
        /// Standard dispose pattern: releases the table, then removes this object from the
        /// finalizer queue.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The mDisposed flag makes repeat calls no-ops. Managed objects are touched only when
        /// called from Dispose, not from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!mDisposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    if (this.mDataTableCoefficientCollection != null)
                    {
                        mDataTableCoefficientCollection.Dispose();
                    }
                }

                mDisposed = true;
            }
        }

        /// <summary>
        /// Finalizer path; it passes false, so no managed objects are touched.
        /// </summary>
        ~AdvancedOutputViewModel()
        {
            Dispose(false);
        }
        #endregion
    }
}
