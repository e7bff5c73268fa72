using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
using Welbetor.RCCT.UI.Concentration_004204.Properties;
using Welbetor.RCCT.UI.Concentration_004204.Resources;

namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    /// <summary>
    /// Holds the calculated carrier and product coefficients for display, along with the
    /// Q-parameter values and plot data.
    /// </summary>
    public class StandardOutputViewModel : ViewModelBase
    {
        #region "Fields"
        private ObservableCollection<CoefficientsViewModel> mCoefficients;

        private List<ConcentrationResultModel> mStandardResultModel;

        private ICommand mViewClicked;

        private string mOutputViewSelection = Properties.Resources.Coefficient;

        private List<TemporaryData> mTemporaryDataCollection;

        private float mMinQParameter;
        private float mMaxQParameter;
        private float mDefaultQValue;
        private float mMidValue;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Initializes an instance of <see cref="StandardOutputViewModel"/>
        /// </summary>
        public StandardOutputViewModel()
	    {
	    }
        #endregion

        #region "Properties"
        
        /// <summary>
        /// Gets or Sets the mid value
        /// </summary>
        public float MidValue
        {
            get { return mMidValue; }
            set 
            { 
                mMidValue = value;
                OnPropertyChanged("MidValue");
            }
        }

        /// <summary>
        /// Gets or Sets the Default Q value
        /// </summary>
        public float DefaultQValue
        {
            get { return mDefaultQValue; }
            set 
            { 
                mDefaultQValue = value; 
                if(mDefaultQValue > 0.0F)
                {
                    // MidValue is the midpoint between the minimum and the default. With min 2
                    // and default 10 it is 6. When the default is zero or
                    // less, MidValue keeps its previous value.
                    MidValue = (mDefaultQValue + MinQParameter) / 2.0F; 
                }
                OnPropertyChanged("DefaultQValue");
            }
        }

        /// <summary>
        /// Gets or Sets the Minimum Q value
        /// </summary>
        public float MinQParameter
        {
            get { return mMinQParameter; }
            set
            {
                mMinQParameter = value;
                OnPropertyChanged("MinQParameter");
            }
        }

        /// <summary>
        /// Gets or Sets the Maximum Q Value
        /// </summary>
        public float MaxQParameter
        {
            get { return mMaxQParameter; }
            set 
            { 
                mMaxQParameter = value; 
                OnPropertyChanged("MaxQParameter");
            }
        }

        /// <summary>
        /// Gets or Sets The Temporary Data to be plotted
        /// </summary>
        public List<TemporaryData> TemporaryDataCollection
        {
            get { 
                return mTemporaryDataCollection; 
            }
            set
            {
                mTemporaryDataCollection = value;
                OnPropertyChanged("TemporaryDataCollection");
            }
        }

        /// <summary>
        /// Gets or Sets the Viewmode Radiobutton action
        /// </summary>
        public ICommand ViewClicked
        {
            get
            {
                if (mViewClicked == null)
                {
                    // The command parameter becomes the selection string. A null parameter throws
                    // on ToString.
                    mViewClicked = new RelayCommand(x =>
                    {
                        this.OutputViewSelection = x.ToString();
                        this.OnPropertyChanged("OutputViewSelection");
                    });
                }

                return mViewClicked;
            }
        }

        /// <summary>
        /// Gets or Sets the Temperature Unit
        /// </summary>
        public EnumUnit TemperatureUnit { get; set; }

        /// <summary>
        /// Gets or Sets the Output View Selection
        /// </summary>
        public string OutputViewSelection
        {
            get { return mOutputViewSelection; }
            set
            {
                // No change notification is raised here; the ViewClicked command raises it itself
                // after setting the value.
                mOutputViewSelection = value; 
            }
        }

        /// <summary>
        /// Gets or Sets the The coefficient view bindings
        /// </summary>
        public ObservableCollection<CoefficientsViewModel> Coefficients
        {
            get
            {
                if (mCoefficients == null)
                {
                    mCoefficients = new ObservableCollection<CoefficientsViewModel>();
                }

                return mCoefficients;
            }
            set
            {
                mCoefficients = value;
                //After binding the values from the views to model,
                //convert it to standarddata model.
                ConvertViewModelToModel();
                OnPropertyChanged("Coefficients");
            }
        }

        /// <summary>
        /// Gets or Sets the Standard Concentration results
        /// </summary>
        public List<ConcentrationResultModel> StandardResultModel
        {
            get
            {
                if (mStandardResultModel == null)
                {
                    mStandardResultModel = new List<ConcentrationResultModel>();
                }

                //after the calculation executes, 
                //set data for values to be viewed in the ui.
                mStandardResultModel = this.ConvertViewModelToModel();
                return mStandardResultModel;
            }
            set
            {
                mStandardResultModel = value;
                //after binding values in model,
                //convert it to view model.
                if (mStandardResultModel != null)
                {
                    Coefficients = ConvertDataCollectionToViewModel(mStandardResultModel);
                }
                else
                {
                    // Null clears the rows; the Coefficients getter then hands out a new empty
                    // collection.
                    Coefficients = null;
                }
            }
        }

        private DoubleCollection mParameterTicks;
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
            set 
            { 
                mParameterTicks = value;
                OnPropertyChanged("ParameterTicks");
            }
        }
        #endregion

        #region "Methods"

        private List<ConcentrationResultModel> ConvertViewModelToModel()
        {
            List<ConcentrationResultModel> results = new List<ConcentrationResultModel>();

            if (Coefficients != null)
            {
                //For display: ug/(ml-C) ug/(ml-C).C
                //Kg/m3-C  Kg/m3-C.C

                //For calculations
                //Kg/m3-C  Kg/m3-C^2

                //Divided by 1000 to convert  ug/(ml-C) to Kg/m3-C
                //Divided by 100000 to convert ug/(ml-C).C to Kg/m3-C^2

                if (Coefficients.Count == 2)
                {
                    // Index 0 of the result is the carrier and index 1 is the product, which is
                    // the order ConvertDataCollectionToViewModel reads back.
                    results.Add(
                        new ConcentrationResultModel
                        {
                            CoefficientA = ConversionUtility.ToFloatFromString(Coefficients[0].CoefficientCarrier, float.NaN) / 1000.0F,
                            CoefficientB = ConversionUtility.ToFloatFromString(Coefficients[1].CoefficientCarrier, float.NaN) / 100000.0F
                        }
                    );
                    results.Add(
                        new ConcentrationResultModel
                        {
                            CoefficientA = ConversionUtility.ToFloatFromString(Coefficients[0].CoefficientProduct, float.NaN) / 1000.0F,
                            CoefficientB = ConversionUtility.ToFloatFromString(Coefficients[1].CoefficientProduct, float.NaN) / 100000.0F
                        }
                    );
                }
            }
            return results;
        }

        
        private ObservableCollection<CoefficientsViewModel> ConvertDataCollectionToViewModel(List<ConcentrationResultModel> modelCollection)
        {
            ObservableCollection<CoefficientsViewModel> results = new ObservableCollection<CoefficientsViewModel>();

            // The scaling reverses ConvertViewModelToModel: A is multiplied by 1000 and B by
            // 100000, with four decimals. For example, A = 0.0025 shows as "2.5000".
            if (modelCollection != null && modelCollection.Count == 2)
            {
                results.Add(
                    new CoefficientsViewModel
                    {
                        Name = Properties.Resources.CoefA,
                        CoeffUnit = ConcentrationHelper.GetCoefficientUnits(TemperatureUnit, CoefficientLevel.Linear),
                        CoefficientCarrier = ConversionUtility.ToStringWithFixedDP(modelCollection[0].CoefficientA * 1000.0f, 4),
                        CoefficientProduct = ConversionUtility.ToStringWithFixedDP(modelCollection[1].CoefficientA * 1000.0f, 4)
                    }
                );
                results.Add(
                    new CoefficientsViewModel
                    {
                        Name = Properties.Resources.CoefB,
                        CoeffUnit = ConcentrationHelper.GetCoefficientUnits(TemperatureUnit, CoefficientLevel.Squared),
                        CoefficientCarrier = ConversionUtility.ToStringWithFixedDP(modelCollection[0].CoefficientB * 100000.0f, 4),
                        CoefficientProduct = ConversionUtility.ToStringWithFixedDP(modelCollection[1].CoefficientB * 100000.0f, 4)
                    }
                );
            }
            return results;
        }
        #endregion

    }

    /// <summary>
    /// One grid row: the coefficient named by Name, with its carrier and product values kept as
    /// display strings.
    /// </summary>
    public class CoefficientsViewModel : ViewModelBase
    {
        #region "Fields"
        private string mCoefficientCarrier;

        private string mCoefficientProduct;
        #endregion

        #region "Properties"
        
        /// <summary>
        /// Display Name for the Coefficient 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Coefficient's unit
        /// </summary>
        public string CoeffUnit { get; set; }

        /// <summary>
        /// ID for reference 
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Coefficient Carrier value
        /// </summary>
        public string CoefficientCarrier
        {
            get { return mCoefficientCarrier; }
            set
            {
                mCoefficientCarrier = value;
                OnPropertyChanged("CoefficientCarrier");
            }
        }

        /// <summary>
        /// Coefficient Product value
        /// </summary>
        public string CoefficientProduct
        {
            get { return mCoefficientProduct; }
            set 
            { 
                mCoefficientProduct = value;
                OnPropertyChanged("CoefficientProduct");
            }
        }
        #endregion
    }
}
