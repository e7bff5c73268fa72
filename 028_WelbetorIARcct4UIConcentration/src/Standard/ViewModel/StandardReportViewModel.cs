/*
 * Gathers the data for a standard concentration report from a StandardOutputViewModel. SetReport
 * must be called before Load: it stores the source, copies the reference temperature and
 * temperature range, and builds their labels with the temperature unit. Load then copies the
 * coefficient results and accuracy entries into this object's lists and reads the selected
 * detector and calibration names. The list properties and ReportText are created on first read, so
 * their getters never return null.
 */
using System.Collections.Generic;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel
{
    public class StandardReportViewModel : ViewModelBase
    {
        private StandardReportText reportText;

        /// <summary>
        /// Created empty on first read; assigning null makes the next read return a fresh empty
        /// list.
        /// </summary>
        public List<DataPair> ProductInput
        {
            get
            {
                if (productInput == null)
                {
                    productInput = new List<DataPair>();
                }
                return productInput;
            }
            set { productInput = value; }
        }

        public List<DataPair> CarrierInput
        {
            get
            {
                if (carrierInput == null)
                {
                    carrierInput = new List<DataPair>();
                }
                return carrierInput;
            }
            set { carrierInput = value; }
        }

        public string TemperatureRangeValue
        {
            get { return temperatureRangeValue; }
            set { temperatureRangeValue = value; }
        }

        public string ReferenceTemperatureValue
        {
            get { return referenceTemperatureValue; }
            set { referenceTemperatureValue = value; }
        }

        public string SubstanceName
        {
            get { return substanceName; }
            set { substanceName = value; }
        }

        public string DensityCalibration
        {
            get { return densityCalibration; }
            set { densityCalibration = value; }
        }

        public string DetectorType
        {
            get { return detectorType; }
            set { detectorType = value; }
        }

        /// <summary>
        /// Read-only here; filled by SetReport and read again from the source by Load.
        /// </summary>
        public AdditionalReportModel AdditionalReportModel
        {
            get { return additionalReportModel; }
        }

        public List<GenericReportModel> ErrorEstimation
        {
            get
            {
                if (errorEstimation == null)
                {
                    errorEstimation = new List<GenericReportModel>();
                }
                return errorEstimation;
            }
            set { errorEstimation = value; }
        }

        public List<StandardCoefficientResultViewModel> StandardCoefs
        {
            get
            {
                if (standardCoefs == null)
                {
                    standardCoefs = new List<StandardCoefficientResultViewModel>();
                }
                return standardCoefs;
            }
            set { standardCoefs = value; }
        }

        public StandardReportText ReportText
        {
            get
            {
                if (reportText == null)
                {
                    reportText = new StandardReportText();
                }
                return reportText;
            }
            set
            {
                reportText = value;
            }
        }

        private List<GenericReportModel> errorEstimation;
        private List<StandardCoefficientResultViewModel> standardCoefs;
        private List<DataPair> carrierInput;
        private List<DataPair> productInput;
        private AdditionalReportModel additionalReportModel;
        private string detectorType;
        private string densityCalibration;
        private string substanceName;
        private string referenceTemperatureValue;
        private string temperatureRangeValue;
        private string remarks;
        /// <summary>
        /// Source for Load; stays null until SetReport is called, so Load fails if called first.
        /// </summary>
        private StandardOutputViewModel standardOutputViewModel;

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public void SetReport(StandardOutputViewModel viewModel)
        {
            this.standardOutputViewModel = viewModel;
            this.additionalReportModel = viewModel.AdditionalReportModel;
            ReferenceTemperatureValue = viewModel.ReferenceTemperature;
            TemperatureRangeValue = viewModel.TemperatureRange;
            // Each label is the resource text followed by the temperature unit label in
            // parentheses.
            ReportText.ReferenceTemperature = string.Format("{0} ({1})", Properties.Resources.ReferenceTemperature, viewModel.TemperatureUnitLabel);
            ReportText.TemperatureRange = string.Format("{0} ({1})", Properties.Resources.TemperatureRange, viewModel.TemperatureUnitLabel);
        }

        public void Load()
        {
            FillCarrierAndProduct();
            FillErrorEstimation();
         
            // Requires the source's error estimation view model to have a detector type and a
            // calibration selected.
            DetectorType = standardOutputViewModel.ErrorEstimationViewModel.SelectedDetectorType.DetectorName;
            DensityCalibration = standardOutputViewModel.ErrorEstimationViewModel.SelectedCalibration.CalibrationName;
            
            // Reading the model again picks up a replacement made on the source after SetReport.
            additionalReportModel = standardOutputViewModel.AdditionalReportModel;
            ReportText = reportText;
        }

        private void FillCarrierAndProduct()
        {
            // Clearing first makes repeated Load calls replace the results rather than append to
            // them; the added entries are the source's own instances.
            StandardCoefs.Clear();
            var coeficcientResults = standardOutputViewModel.StandardCoefficientResultViewModel;
            // A null or empty source leaves StandardCoefs empty.
            if (coeficcientResults != null && coeficcientResults.Count > 0)
            {
                StandardCoefs.AddRange(coeficcientResults);
            }
        }

        private void FillErrorEstimation()
        {
             ErrorEstimation.Clear();
             // Each accuracy entry's Name and Value become one GenericReportModel; a null or empty
             // source leaves the list empty.
             if (standardOutputViewModel.ErrorEstimationViewModel.StandardAccuracyModel != null && standardOutputViewModel.ErrorEstimationViewModel.StandardAccuracyModel.Count > 0)
            {
                foreach (var result in standardOutputViewModel.ErrorEstimationViewModel.StandardAccuracyModel)
                {
                    ErrorEstimation.Add(new GenericReportModel(result.Name, result.Value));
                }
            }
        }
      
    }
}
