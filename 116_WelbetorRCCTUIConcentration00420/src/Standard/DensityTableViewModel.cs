/*
 * Holds the editable state of a density table as text: reference density, coefficient A and a grid
 * of X/Y rows in an InputDataCollection. The StandardInputModel getter parses that text back into
 * the cached StandardInputCollectionModel. Its setter formats a model's floats into text and
 * rebuilds the rows, with NaN standing for an empty entry in both directions. Validation runs
 * through the IDataErrorInfo indexer into PerformValidation, where a per-field first-load flag
 * keeps the first query from reporting an error. ContainsDataError turns those flags off,
 * validates the fields and every row, and raises change notifications so the view shows the
 * results.
 */
namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Welbetor.RCCT.Common;
    using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
    
    /// <summary>
    /// Class for Density Table View Model
    /// </summary>
    public class DensityTableViewModel : ViewModelBase, System.ComponentModel.IDataErrorInfo
    {
        #region "Constants"
        
        /// <summary>
        /// These names serve three roles at once: property-change names, keys in mFirstTimeLoad and
        /// case labels in PerformValidation. Each must equal the property name it stands for, or an
        /// indexer query for that property will not reach its case.
        /// </summary>
        private const string REFERENCE_DENSITY = "ReferenceDensity";
        private const string COEFFICIENTA = "CoefficientA";
        private const string INPUTCOLLECTION = "InputCollection";
        #endregion
        #region "Fields"

        private StandardInputCollectionModel mStandardInputModel;
        private InputDataCollection mInputCollection;
        private string mReferenceDensity;
        private string mCoefficientA;
        private string mCoeffAUnit;

        /// <summary>
        /// first time load?
        /// </summary>
        private Dictionary<string, bool> mFirstTimeLoad;
        #endregion
        #region "Constructor"
        /// <summary>
        /// Initializes a new instance of the <see cref="DensityTableViewModel"/> class.
        /// </summary>
        public DensityTableViewModel()
        {
            // Both flags start true, so the first validation request for each field returns no
            // message. Only ReferenceDensity and CoefficientA have entries, which is why
            // ContainsDataError revisits just those two.
            mFirstTimeLoad = new Dictionary<string, bool>();
            mFirstTimeLoad.Add(REFERENCE_DENSITY, true);
            mFirstTimeLoad.Add(COEFFICIENTA, true);   
        }
        #endregion
        #region "Properties"

        /// <summary>
        /// Gets or sets DensityUnit
        /// </summary>
        public EnumUnit DensityUnit { get; set; }

        /// <summary>
        /// Gets or sets StandardDensityInputModel
        /// </summary>
        public StandardInputCollectionModel StandardInputModel
        {
            get
            {
                if (mStandardInputModel == null)
                {
                    mStandardInputModel = new StandardInputCollectionModel();
                }
                // Every read rebuilds DataCollection from the current rows and re-parses both text
                // fields into the same cached instance, so the returned model reflects the latest
                // edits and any earlier reference to it sees them too.
                mStandardInputModel.DataCollection = ConvertDataCollectionToModel();
                // float.NaN is passed as the second argument, the same value the setter below
                // turns back into an empty string.
                mStandardInputModel.ReferenceDensity = ConversionUtility.ToFloatFromString(this.ReferenceDensity, float.NaN);
                mStandardInputModel.CoefficientA = ConversionUtility.ToFloatFromString(this.CoefficientA, float.NaN);
                return mStandardInputModel;
            }

            set
            {
                mStandardInputModel = value;
                // The rows are rebuilt first. Each number is then formatted with up to five
                // decimals and trailing zeros dropped, e.g. 998.2f gives "998.2" and 1.234567f
                // gives "1.23457", while NaN becomes an empty string.
                this.InputCollection = ConvertDataCollectionToViewModel(mStandardInputModel.DataCollection);
                if (!float.IsNaN(mStandardInputModel.ReferenceDensity))
                {
                    this.ReferenceDensity = mStandardInputModel.ReferenceDensity.ToString("0.#####");
                }
                else
                {
                    this.ReferenceDensity = String.Empty;
                }

                if (!float.IsNaN(mStandardInputModel.CoefficientA))
                {
                    this.CoefficientA = mStandardInputModel.CoefficientA.ToString("0.#####");
                }
                else
                {
                    this.CoefficientA = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets Input data collection
        /// </summary>
        public InputDataCollection InputCollection
        {
            get
            {
                if (mInputCollection == null)
                {
                    mInputCollection = new InputDataCollection();
                }

                // Unit and decimal-place settings are reapplied on every read, so a collection
                // assigned through the setter picks up the current DensityUnit the next time it is
                // read.
                mInputCollection.DensityUnit = DensityUnit;
                mInputCollection.XValueDecPlaces = Constants.DECIMAL_PLACES5;
                mInputCollection.YValueDecPlaces = Constants.DECIMAL_PLACES10;
                return mInputCollection;
            }

            set
            {
                mInputCollection = value;
                OnPropertyChanged(INPUTCOLLECTION);
            }
        }

        /// <summary>
        /// Gets or sets the Reference Denity 
        /// </summary>
        public string ReferenceDensity
        {
            get
            {
                return mReferenceDensity;
            }

            set
            {
                mReferenceDensity = value;
                OnPropertyChanged(REFERENCE_DENSITY);
            }
        }

        /// <summary>
        /// Gets or sets the CoefficientA
        /// </summary>
        public string CoefficientA
        {
            get
            {
                return mCoefficientA;
            }

            set
            {
                mCoefficientA = value;
                OnPropertyChanged(COEFFICIENTA);
            }
        }

        /// <summary>
        /// Gets a value indicating whether Data Error Exist
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                bool dataError = false;
                IDataErrorInfo thisDataError = this;
                // The keys are copied into a list so the loop can write to the dictionary while
                // iterating over them.
                List<string> propertyList = mFirstTimeLoad.Keys.ToList<string>();
                foreach (string prop in propertyList)
                {
                    // The flag is cleared before the indexer is queried, so PerformValidation
                    // checks the value instead of treating this as the silent first load.
                    mFirstTimeLoad[prop] = false;
                    if (!string.IsNullOrEmpty(thisDataError[prop]))
                    {
                        dataError = true;
                    }
                }

                // Each row checks itself, and any failing row raises an InputCollection
                // notification so the grid refreshes.
                foreach (DataPairViewModel m in InputCollection)
                {
                    if (m.ContainsDataError)
                    {
                        dataError = true;
                        OnPropertyChanged(INPUTCOLLECTION);                        
                    }
                }

                // Both field notifications are raised afterwards so a bound view re-queries the
                // indexer and, with the flags now off, shows any message.
                OnPropertyChanged(COEFFICIENTA);
                OnPropertyChanged(REFERENCE_DENSITY);
                return dataError;
            }
        }

        /// <summary>
        /// Gets or sets the CoefficientA units
        /// </summary>
        public string CoeffAUnit
        {
            get
            {
                return mCoeffAUnit;
            }

            set
            {
                mCoeffAUnit = value;
                OnPropertyChanged("CoeffAUnit");
            }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Convert the List of Datapair to observable collection of Input Data Collection
        /// </summary>
        /// <returns>InputDataCollection View Model</returns>
        private ObservableCollection<DataPair> ConvertDataCollectionToModel()
        {
            // Each row's text is parsed with float.NaN as the second argument, keeping row order;
            // an empty InputCollection yields an empty collection.
            ObservableCollection<DataPair> dataCollection = new ObservableCollection<DataPair>();

            foreach (DataPairViewModel m in this.InputCollection)
            {
                dataCollection.Add(
                    new DataPair(
                        ConversionUtility.ToFloatFromString(m.XValue, float.NaN),
                        ConversionUtility.ToFloatFromString(m.YValue, float.NaN)));
            }

            return dataCollection;
        }
        
        /// <summary>
        /// Convert the observable List of Input Data Collection to DataPair
        /// </summary>
        /// <param name="inputCollection">Model List of DataPair</param>
        /// <returns>InputDataCollection View Model</returns>
        private InputDataCollection ConvertDataCollectionToViewModel(ObservableCollection<DataPair> inputCollection)
        {
            // Decimal places are set before any row is added. Add goes through
            // InputDataCollection.InsertItem, which copies XValueDecPlaces, YValueDecPlaces,
            // DensityUnit and AllowBlank into each new row and hooks its edit events.
            InputDataCollection retVal = new InputDataCollection();
            retVal.XValueDecPlaces = Constants.DECIMAL_PLACES5;
            retVal.YValueDecPlaces = Constants.DECIMAL_PLACES10;
            // A null inputCollection throws here; an empty one yields an empty collection.
            foreach (DataPair dataPair in inputCollection)
            {
                DataPairViewModel dataPairViewModel = new DataPairViewModel();
                if (float.IsNaN(dataPair.XValue))
                {
                    dataPairViewModel.XValue = string.Empty;
                }
                else
                {
                    dataPairViewModel.XValue =
                     dataPair.XValue.ToString("0.#####");
                }

                if (float.IsNaN(dataPair.YValue))
                {
                    dataPairViewModel.YValue = string.Empty;
                }
                else
                {
                    // Y keeps up to ten decimals, so 0.000015f is shown as "0.000015" rather than
                    // in exponent form.
                    dataPairViewModel.YValue =
                     dataPair.YValue.ToString("0.##########");
                }

                bool dataError = dataPairViewModel.ContainsDataError;
                
                retVal.Add(dataPairViewModel);
            }

            return retVal;
        }

        /// <summary>
        /// Adjusted the data error message
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <returns>return the error message if any</returns>
        private string PerformValidation(string propertyName)
        {
            // Returns null when the value is acceptable or validation is skipped, otherwise a
            // resource message.
            string errorMessage = null;
            // The decimal separator comes from the current culture, the same culture
            // float.TryParse uses below, so "1,5" counts as numeric under a culture whose
            // separator is a comma.
            String decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            String[] tempArr = { decimalSeparator };
            string decimalPart;
            int decMaxLen = 5;
            float value;

            switch (propertyName)
            {
                case REFERENCE_DENSITY:
                    // The first query returns no message and clears the flag, so an initially
                    // empty field is not reported the first time it is checked.
                    if (mFirstTimeLoad[REFERENCE_DENSITY])
                    {
                        mFirstTimeLoad[REFERENCE_DENSITY] = false;
                        break;
                    }

                    // Reference density is required: empty text gives ValueRequired and
                    // non-numeric text gives ValueMustBeNumeric.
                    if (string.IsNullOrEmpty(ReferenceDensity))
                    {
                        errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.ValueRequired;
                    }
                    else
                    {
                        if (!float.TryParse(ReferenceDensity, out value))
                        {
                            errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.ValueMustBeNumeric;
                        }
                        else
                        {
                            // Only the digits after the separator are counted. With "." as
                            // separator, "1.234567" splits into "1" and "234567"; six digits
                            // exceed decMaxLen 5, so the message gets "5" in place of {0}.
                            // "1.23456" passes.
                            if (ReferenceDensity.IndexOf(decimalSeparator) > Constants.INDEX_NOT_FOUND)
                            {
                                decMaxLen = 5;
                                decimalPart = ReferenceDensity.Split(tempArr, StringSplitOptions.None)[1];
                                if (decimalPart.Length > decMaxLen)
                                {
                                    errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.DecimalPartViolation.Replace("{0}", decMaxLen.ToString());
                                }
                            }
                        }
                    }

                    mFirstTimeLoad[REFERENCE_DENSITY] = false;
                    break;

                case COEFFICIENTA:
                    // Coefficient A is optional: empty text returns no message, as on first load.
                    // Otherwise it must be numeric with at most five decimals.
                    if (mFirstTimeLoad[COEFFICIENTA] || string.IsNullOrEmpty(CoefficientA))
                    {
                        mFirstTimeLoad[COEFFICIENTA] = false;
                        break;
                    }

                    if (!float.TryParse(CoefficientA, out value))
                    {
                        errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.ValueMustBeNumeric;
                    }
                    else
                    {
                        if (CoefficientA.IndexOf(decimalSeparator) > Constants.INDEX_NOT_FOUND)
                        {
                            decMaxLen = 5;
                            decimalPart = CoefficientA.Split(tempArr, StringSplitOptions.None)[1];
                            if (decimalPart.Length > decMaxLen)
                            {
                                errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.DecimalPartViolation.Replace("{0}", decMaxLen.ToString());
                            }
                        }
                    }

                    mFirstTimeLoad[COEFFICIENTA] = false;
                    break;
                default:
                    break;
            }

            return errorMessage;
        }
        #endregion

        #region "Data Error"

        /// <summary>
        /// Gets the error after validation
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            // No object-level error is reported; messages come only per property from the indexer.
            get { return null; }
        }

        /// <summary>
        /// Gets the error for the property
        /// </summary>
        /// <param name="columnName">Property Name</param>
        /// <returns>string</returns>
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Each query runs PerformValidation, which also clears that field's first-load
                // flag, so the answer to the first query per field can differ from later ones.
                return PerformValidation(columnName);
            }
        }
        #endregion

    }
}
