/*
 * Holds the state behind a results view: Q-parameter values, slider ticks, result lists and a
 * coefficient table built from the results. Assigning a non-empty AdvancedResultModel builds a new
 * DataTableCoefficientCollection with one string column per IDReferences entry. TransformResult
 * then adds four rows holding coefficients A to D, and only after that is the change raised.
 * IDReferences must therefore be set before AdvancedResultModel, and MinQParameter before
 * DefaultQValue, since the latter derives MidValue from it. Three collection getters create an
 * empty instance on first read, so bindings get no null from them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.Resources;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    public class AdvancedOutputViewModel : ViewModelBase
    {
        #region Declaration

        #region const

        /// <summary>
        /// Name given to every coefficient table built in the AdvancedResultModel setter.
        /// </summary>
        private const string DATATABLECOEFFICIENT = "Coefficient";
        #endregion

        #region ICommand
        private ICommand mCoefficientClick;
        private ICommand mAccuracyReportClick;
        #endregion

        #region Fields
        /// <summary>
        /// Replaced by a new table on each non-empty assignment of AdvancedResultModel and exposed
        /// read-only through DataTableCoefficientCollection.
        /// </summary>
        private DataTable mDataTableCoefficientCollection;
        private ObservableCollection<ConcentrationResultModel> mResultCollection;
        private List<ConcentrationResultModel> mAdvancedResultModel;
        private List<TemporaryData> mTemporaryDataCollection;
        private float mMinQParameter;
        private float mMaxQParameter;
        private float mDefaultQValue;
        private float mMidValue;
        private DoubleCollection mParameterTicks;
        #endregion

        #region Property
        /// <summary>
        /// Supplies the coefficient columns in list order, and its count fixes how many results
        /// TransformResult reads.
        /// </summary>
        public List<IDReference> IDReferences { get; set; }
        public float MidValue
        {
            get { return mMidValue; }
            set { mMidValue = value; OnPropertyChanged("MidValue"); }
        }
        public float DefaultQValue
        {
            get { return mDefaultQValue; }
            set
            {
                mDefaultQValue = value;
                if(mDefaultQValue > 0)
                {
                    // The midpoint between MinQParameter and DefaultQValue. For example, Min 2 and
                    // Default 10 give 6. Set MinQParameter first, because it is read here and a
                    // later change does not recompute MidValue. A zero or negative default leaves
                    // MidValue unchanged.
                    MidValue = (DefaultQValue + MinQParameter) / 2;
                }               
                OnPropertyChanged("DefaultQValue");
            }
        }

        public float MinQParameter
        {
            get { return mMinQParameter; }
            set { mMinQParameter = value; OnPropertyChanged("MinQParameter"); }
        }
        public float MaxQParameter
        {
            get { return mMaxQParameter; }
            set { mMaxQParameter = value; OnPropertyChanged("MaxQParameter"); }
        }

        public List<TemporaryData> TemporaryDataCollection
        {
            get
            {
                return mTemporaryDataCollection;
            }
            set { mTemporaryDataCollection = value; OnPropertyChanged("TemporaryDataCollection"); }
        }

        /// <summary>
        /// Created on first read, so a binding gets an empty collection rather than null; after a
        /// null assignment, the next read creates a fresh one.
        /// </summary>
        public DoubleCollection ParameterTicks
        {
            get
            {
                if (mParameterTicks == null)
                {
                    mParameterTicks = new DoubleCollection();
                }
                return mParameterTicks;
            }
            set { mParameterTicks = value; OnPropertyChanged("ParameterTicks"); }
        }

        public DataTable DataTableCoefficientCollection
        {
            get { return mDataTableCoefficientCollection; }
        }

        public ICommand AccuracyReportClick
        {
            get
            {
                if (mAccuracyReportClick == null)
                {
                    mAccuracyReportClick = new RelayCommand(x => { });
                }
                return mAccuracyReportClick;
            }
        }

        public ICommand CoefficientClick
        {
            get
            {
                if (mCoefficientClick == null)
                {
                    mCoefficientClick = new RelayCommand(x => { });
                }
                return mCoefficientClick;
            }
        }

        public ObservableCollection<ConcentrationResultModel> ResultCollection
        {
            get
            {
                // Same lazy pattern as ParameterTicks: a null assignment is replaced by an empty
                // collection on the next read.
                if (mResultCollection == null)
                {
                    mResultCollection = new ObservableCollection<ConcentrationResultModel>();
                }
                return mResultCollection;
            }
            set
            {
                mResultCollection = value;
                OnPropertyChanged("ResultCollection");
            }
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
            set
            {
                mAdvancedResultModel = value;
                // A null or empty list is stored but leaves the previous table in place and raises
                // no change, so the view keeps showing the older coefficients.
                if (mAdvancedResultModel != null)
                {
                    if (mAdvancedResultModel.Count > 0)
                    {
                        mDataTableCoefficientCollection = new DataTable(DATATABLECOEFFICIENT);
                        // Full stops in each label are swapped for a look-alike one-dot leader
                        // character, so no column name contains a period, which WPF binding paths
                        // read as a property separator.
                        IDReferences.ForEach(x => { mDataTableCoefficientCollection.Columns.Add(x.Label.Replace(".", "․"),
                            typeof(string)); });
                        // The rows are filled before the notification below, so a bound grid
                        // receives the finished table in a single update.
                        TransformResult(mAdvancedResultModel);
                        OnPropertyChanged("DataTableCoefficientCollection");
                    }
                }               
                
            }
        }
        #endregion

        #endregion

        #region Constructor
        public AdvancedOutputViewModel()
        {
        }
        #endregion

        #region Private Methods

        //transform the coefficient result from list to datatable
        private void TransformResult(List<ConcentrationResultModel> result)
        {
            // Each list becomes one table row, in the order A, B, C, D, with one cell per column.
            var CoefficientListA = new List<string>();
            var CoefficientListB = new List<string>();
            var CoefficientListC = new List<string>();
            var CoefficientListD = new List<string>();
            // The loop runs to the column count, not the result count, so result must hold at
            // least as many items as IDReferences, and any extras are ignored. For example, 2
            // labels and 3 results read result[0] and result[1] and leave the third out.
            var dataTableCount = mDataTableCoefficientCollection.Columns.Count;
            for (int i = 0; i < dataTableCount; i++)
            {
                // Each coefficient is turned into a string with 5 fixed decimals to fit the
                // string-typed columns.
                CoefficientListA.Add(ConversionUtility.ToStringWithFixedDP(result[i].CoefficientA, 5));
                CoefficientListB.Add(ConversionUtility.ToStringWithFixedDP(result[i].CoefficientB, 5));
                CoefficientListC.Add(ConversionUtility.ToStringWithFixedDP(result[i].CoefficientC, 5));
                CoefficientListD.Add(ConversionUtility.ToStringWithFixedDP(result[i].CoefficientD, 5));
            }

            // Each array is as long as the column count, so the cells are filled by position, with
            // column i taking the value from result[i].
            mDataTableCoefficientCollection.Rows.Add(CoefficientListA.ToArray());
            mDataTableCoefficientCollection.Rows.Add(CoefficientListB.ToArray());
            mDataTableCoefficientCollection.Rows.Add(CoefficientListC.ToArray());
            mDataTableCoefficientCollection.Rows.Add(CoefficientListD.ToArray());
        }

        private float GetMin()
        {
            return 0F;
        }

        private float GetMax()
        {
            return 0F;
        }

        #endregion

    }
}
