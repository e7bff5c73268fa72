/*
 * Gathers the results held by an AdvancedOutputViewModel into the flat shape an advanced accuracy
 * report reads. InitReport turns the coefficient table into four labelled rows and takes over the
 * eight error-estimation collections and the additional report model. It then builds the
 * temperature, density and concentration ranges and reads the detector and calibration names.
 * InitReport dereferences the output view model, so the object must come from the one-argument
 * constructor. The unit properties must be set beforehand, because their values are formatted into
 * the range labels only at that moment.
 */
namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
    using System.Collections.Generic;
    using System;
    using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;
    using System.Linq;
    using System.Data;
    using Welbetor.IA.Rcct4.UI.Concentration.Properties;
    using System.Globalization;

    public class AdvancedReportViewModel : ViewModelBase
    {
        #region Fields

        #region Private Fields
        /// <summary>
        /// Holds the rows for coefficients A to D, in that order. It is created empty by the
        /// AdvCoefficients getter and filled only when FillAdvCoefficients finds a four-row table.
        /// </summary>
        private List<AdvancedCoefficientsModel> advCoefficients;
        private AdditionalReportModel additionalReportModel;
        /// <summary>
        /// The source of all report data. It stays null when the parameterless constructor is used,
        /// and InitReport reads it on every step.
        /// </summary>
        private AdvancedOutputViewModel advancedOutputViewModel;
        private List<DataRange> mDataRanges;
        private string remarks;
        /// <summary>
        /// These eight fields stay null until first read or assignment. Each matching getter
        /// creates an empty collection on demand, so a read before InitReport returns an empty
        /// object rather than null.
        /// </summary>
        private AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel1 = null;
        private AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel2 = null;
        private AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel3 = null;
        private AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel4 = null;
        private AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel5 = null;
        private AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel6 = null;
        private AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel7 = null;
        private AdvancedErrorEstCollectionViewModel mAdvancedErrorEstCollectionViewModel8 = null;
        #endregion Private Fields

        #endregion Fields

        #region Properties

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public List<DataRange> DataRanges
        {
            get
            {
                if (mDataRanges == null)
                {
                    mDataRanges = new List<DataRange>();
                }
                return mDataRanges;
            }
        }

        public string HeaderName
        {
            get
            {
                // The AccuracyReport resource is used as a composite format string, with the
                // Advanced resource as its argument. The header is rebuilt on every read.
                return String.Format(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.AccuracyReport, Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.Advanced);
            }
        }

        public string SubstanceName { get; set; }

        public string DetectorTypeInfo { get; set; }

        public string CalibrationInfo { get; set; }

        /// <summary>
        /// DensityUnit, ConcentrationUnit and TemperatureUnit are read only by FillDataRanges
        /// during InitReport. Changing them afterwards does not relabel ranges already built.
        /// </summary>
        public string DensityUnit { get; set; }

        public string ConcentrationUnit { get; set; }

        public string TemperatureUnit { get; set; }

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
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Leaves the output view model null. The lazy properties still work, but InitReport cannot
        /// run on an instance made this way.
        /// </summary>
        public AdvancedReportViewModel()
        {
        }

        public AdvancedReportViewModel(AdvancedOutputViewModel viewModel)
        {
            advancedOutputViewModel = viewModel;
        }

        #endregion Constructor
        #region Public Methods
        /// <summary>
        /// Coefficients are filled first, then the collections and additional model are copied
        /// over, then the ranges are built, and the names are read last. Since the range labels use
        /// the unit properties, those properties must already hold their final values when this
        /// runs.
        /// </summary>
        public void InitReport()
        {
            FillAdvCoefficients(advancedOutputViewModel.DataTableCoefficientCollection);

            // These are reference assignments, so the report and the output view model share the
            // same collection objects. If the source returns null, the getter here later replaces
            // it with a new empty collection.
            AdvancedErrorEstCollectionViewModel1 = advancedOutputViewModel.AdvancedErrorEstCollectionViewModel1;
            AdvancedErrorEstCollectionViewModel2 = advancedOutputViewModel.AdvancedErrorEstCollectionViewModel2;
            AdvancedErrorEstCollectionViewModel3 = advancedOutputViewModel.AdvancedErrorEstCollectionViewModel3;
            AdvancedErrorEstCollectionViewModel4 = advancedOutputViewModel.AdvancedErrorEstCollectionViewModel4;
            AdvancedErrorEstCollectionViewModel5 = advancedOutputViewModel.AdvancedErrorEstCollectionViewModel5;
            AdvancedErrorEstCollectionViewModel6 = advancedOutputViewModel.AdvancedErrorEstCollectionViewModel6;
            AdvancedErrorEstCollectionViewModel7 = advancedOutputViewModel.AdvancedErrorEstCollectionViewModel7;
            AdvancedErrorEstCollectionViewModel8 = advancedOutputViewModel.AdvancedErrorEstCollectionViewModel8;
            // Shared by reference as well. Unlike the collections, this property has no lazy
            // fallback, so it stays null if the source is null.
            AdditionalReportModel = advancedOutputViewModel.AdditionalReportModel;

            // Runs after the source model is in place because it reads its minimum and maximum
            // values.
            FillDataRanges();

            // Both DetectorType and SelectedCalibration must be non-null on the source, or this
            // line throws.
            DetectorTypeInfo = advancedOutputViewModel.DetectorType.DetectorName;
            CalibrationInfo = advancedOutputViewModel.SelectedCalibration.CalibrationName;
        }


        #endregion Public Methods

        /// <summary>
        /// Clearing first means calling InitReport again rebuilds the three ranges instead of
        /// appending duplicates. The order is always temperature, density, concentration.
        /// </summary>
        void FillDataRanges()
        {
            DataRanges.Clear();
            
            // Each label is the resource prefix, a space, then the unit. A null unit is formatted
            // as an empty string, leaving just the prefix and a trailing space.
            DataRange temperatureRange = new DataRange
                {
                    UnitName = string.Format(CultureInfo.CurrentCulture, "{0} {1}", Resources.TemperatureIn, TemperatureUnit),
                    Min = advancedOutputViewModel.MinTemperature,
                    Max = advancedOutputViewModel.MaxTemperature
                };
            DataRanges.Add(temperatureRange);

            DataRange densityRange = new DataRange
            {
                UnitName = string.Format(CultureInfo.CurrentCulture, "{0} {1}", Resources.DensityIn, DensityUnit),
                Min = advancedOutputViewModel.MinDensity,
                Max = advancedOutputViewModel.MaxDensity
            };
            DataRanges.Add(densityRange);

            DataRange concentrationRange = new DataRange
            {
                UnitName = string.Format(CultureInfo.CurrentCulture, "{0} {1}", Resources.ConcentrationIn, ConcentrationUnit),
                Min = advancedOutputViewModel.MinConcentration,
                Max = advancedOutputViewModel.MaxConcentration
            };
            DataRanges.Add(concentrationRange);
        }

        #region Methods to fill Data while loading report


        public void LoadReport()
        {

        }

        #endregion Methods to fill Data while loading report

        #region Commands/Operations

        #endregion Commands/Operations

        #region IAdvancedReportView
        public IAdvancedReportView ReportViewer { get; set; }
        #endregion IAdvancedReportView

        public AdditionalReportModel AdditionalReportModel
        {
            get
            {
                return additionalReportModel;
            }
            set
            {
                additionalReportModel = value;
            }
        }


        /// <summary>
        /// The setter may replace the list outright. If it is set to null, the next read
        /// substitutes a new empty list.
        /// </summary>
        public List<AdvancedCoefficientsModel> AdvCoefficients
        {
            get
            {
                if (advCoefficients == null)
                {
                    advCoefficients = new List<AdvancedCoefficientsModel>();
                }
                return advCoefficients;
            }
            set
            {
                advCoefficients = value;
            }
        }

        #region Helper Methods
        /// <summary>
        /// Acts only when the table is non-null, has at least one column and has exactly four rows.
        /// In any other case the current list is left unchanged, keeping either the previous
        /// coefficients or an empty list.
        /// </summary>
        private void FillAdvCoefficients(DataTable dataTableCoefs)
        {
            if (dataTableCoefs != null && dataTableCoefs.Columns.Count > 0 && dataTableCoefs.Rows.Count == 4)
            {

                // Rows are mapped by position: row 0 is A, row 1 is B, row 2 is C and row 3 is D.
                AdvancedCoefficientsModel model1 =
                       PrepareRow(dataTableCoefs.Rows[0].ItemArray, Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.CoefficientA);

                AdvancedCoefficientsModel model2 =
                    PrepareRow(dataTableCoefs.Rows[1].ItemArray, Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.CoefficientB);

                AdvancedCoefficientsModel model3 =
                    PrepareRow(dataTableCoefs.Rows[2].ItemArray, Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.CoefficientC);

                AdvancedCoefficientsModel model4 =
                    PrepareRow(dataTableCoefs.Rows[3].ItemArray, Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.CoefficientD);

                // The list is cleared only after all four models are prepared, then refilled in A
                // to D order.
                AdvCoefficients.Clear();
                AdvCoefficients.Add(model1);
                AdvCoefficients.Add(model2);
                AdvCoefficients.Add(model3);
                AdvCoefficients.Add(model4);

            }
        }

        /// <summary>
        /// Pads or trims a row to exactly eight strings and wraps them with the header. For
        /// example, 5 items give strings at indexes 0 to 4 and empty strings at 5 to 7. With 10
        /// items only the first 8 are kept, and reqEmptyLength is -2, so the padding loop does not
        /// run.
        /// </summary>
        private AdvancedCoefficientsModel PrepareRow(object[] items, string header)
        {
            AdvancedCoefficientsModel model = null;
            string[] strItems = new string[8];

            // A null items array would throw here, since the count is taken without a null check.
            int actCount = items.Count();
            int total = 8;
            // Negative when the row has more than eight items, which makes the padding loop below
            // run zero times.
            int reqEmptyLength = total - actCount;

            for (int i = 0; i < actCount && i < total; i++)
            {
                // A DBNull cell from a DataRow becomes an empty string through its ToString.
                strItems[i] = items[i].ToString();
            }

            // Fills the slots the input did not reach, which would otherwise stay null in the
            // fresh array.
            for (int i = 0; i < reqEmptyLength; i++)
            {
                strItems[i + actCount] = string.Empty;
            }
            // The array was created with length eight, so this check always passes and a model is
            // always returned.
            if (strItems.Count() == 8)
            {
                model = new AdvancedCoefficientsModel(header, strItems[0], strItems[1], strItems[2],
                      strItems[3], strItems[4], strItems[5],
                      strItems[6], strItems[7]);
            }

            return model;
        }
        #endregion Helper Methods
    }
}
