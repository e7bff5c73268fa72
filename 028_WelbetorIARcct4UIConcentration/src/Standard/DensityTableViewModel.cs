/*
 * Backs a WPF density-table editor with two entry modes: a grid of text value pairs, or typed
 * reference density with coefficients A and B. StandardInputModel connects the view to the model.
 * Its setter loads model values into the grid and text properties, and its getter parses them back
 * on every read. The two mode flags are always set as opposites, and each mode change clears the
 * entries of the other mode. Per-field first-load flags keep blank coefficient fields from showing
 * errors until a check is forced. Context-menu commands paste clipboard text into the grid, add
 * rows or delete rows.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;

using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;

using System.Collections.ObjectModel;
#endregion
namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    /// <summary>
    /// Implements IDataErrorInfo so WPF bindings can ask it for per-field error text. Only the
    /// three coefficient fields are validated here; grid rows report their own errors through
    /// DataPairViewModel.ContainsDataError.
    /// </summary>
    public class DensityTableViewModel:ViewModelBase, IDataErrorInfo
    {
        #region Member variables

        private StandardInputCollectionModel mStandardInputModel;
        private InputDataCollection mInputCollection;
        private string mReferenceDensity;
        private string mCoefficientA;
        private string mCoefficientB;
        private string mCoeffAUnit;
        private string mCoeffBUnit;
        private string mDensityTableType;
        /// <summary>
        /// One flag per validated field. True means the next validation query returns no error and
        /// then clears the flag, so a freshly shown blank form does not start out showing 'value
        /// required'.
        /// </summary>
        private Dictionary<string, bool> mFirstTimeLoad;
        /// <summary>
        /// These key strings serve both as property-change names and as the column names passed to
        /// the IDataErrorInfo indexer, so they must match the property names exactly.
        /// </summary>
        private const string REFERENCE_DENSITY = "ReferenceDensity";
        private const string COEFFICIENTA = "CoefficientA";
        private const string COEFFICIENTB = "CoefficientB";
        private const string INPUTCOLLECTION = "InputCollection";
        /// <summary>
        /// Starts in data-table mode. The mode setters always write these two flags as opposites.
        /// </summary>
        private bool mUserInputSelected = false;
        private bool mDataInputSelected = true;
        private bool mIsNewItemVisible = false;
        private ICommand mPasteEV;
        private ICommand mPasteMV;
        private ICommand mAddNewClick;
        private ICommand mDeleteRow;
        private EnumUnit mDensityUnit;
        private EnumUnit temperatureUnit;

        #endregion

        public DensityTableViewModel()
        {
            // Creates the first-load flags before any binding can query validation.
            // PerformValidation indexes the dictionary directly and would throw for a missing key.
            InitializeFirstLoadDictionary();
        }
        /// <summary>
        /// Plain property with no change notification. InputCollection picks up the new value on
        /// its next access, and rows created afterwards carry it, but existing rows keep the unit
        /// key they were created with.
        /// </summary>
        public EnumUnit DensityUnit
        {
            get
            {
                return mDensityUnit;
            }
            set
            {
                mDensityUnit = value;
            }
        }

        public EnumUnit TemperatureUnit
        {
            get
            {
                return temperatureUnit;
            }
            set
            {
                temperatureUnit = value;
            }
        }
        #region Property

        /// <summary>
        /// The getter rebuilds the model from the view on every read. Grid rows are reconverted,
        /// and the three text fields are parsed with the current culture. Text that fails to parse,
        /// blank text included, is stored as null.
        /// </summary>
        public StandardInputCollectionModel StandardInputModel
        {
            get
            {
                if (mStandardInputModel == null)
                {
                    mStandardInputModel = new StandardInputCollectionModel();
                }
                //Getting ready for model
                mStandardInputModel.DataCollection.AssignNew(ConvertDataCollectionToModel());

                decimal referenceDensity;
                // Example: in a culture whose decimal separator is a comma, '1,25' parses to 1.25,
                // while '1.25' fails and yields null.
                if (Decimal.TryParse(ReferenceDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out referenceDensity))
                {
                    mStandardInputModel.ReferenceDensity = referenceDensity;
                }
                else
                {
                    mStandardInputModel.ReferenceDensity = null;
                }
                decimal coefficientA;
                if (Decimal.TryParse(CoefficientA, NumberStyles.Float, CultureInfo.CurrentCulture, out coefficientA))
                {
                    mStandardInputModel.CoefficientA = coefficientA;
                }
                else
                {
                    mStandardInputModel.CoefficientA = null;
                }
                decimal coefficientB;
                if (Decimal.TryParse(CoefficientB, NumberStyles.Float, CultureInfo.CurrentCulture, out coefficientB))
                {
                    mStandardInputModel.CoefficientB = coefficientB;
                }
                else
                {
                    mStandardInputModel.CoefficientB = null;
                }

                mStandardInputModel.IsUserInput = UserInputSelected;
                return this.mStandardInputModel;
            }
            set
            {
              
                // A null assignment is ignored, and the current model and fields stay as they are.
                if (value != null)
                {
                    mStandardInputModel = value;
                    // The grid and text fields are loaded before UserInputSelected is assigned
                    // below, because that setter clears the entries of the inactive mode.
                    // Assigning it first would let the later lines refill both modes.
                    ChangeInputCollection(ConvertDataCollectionToViewModel(mStandardInputModel.DataCollection));
                    // A missing model value blanks the field.
                    if (mStandardInputModel.ReferenceDensity.HasValue)
                        ReferenceDensity = mStandardInputModel.ReferenceDensity.Value.ToDecimalString();
                    else
                        ReferenceDensity = string.Empty;
                    if (mStandardInputModel.CoefficientA.HasValue)
                        CoefficientA = mStandardInputModel.CoefficientA.Value.ToDecimalString();
                    else
                        CoefficientA = string.Empty;
                    if (mStandardInputModel.CoefficientB.HasValue)
                        CoefficientB = mStandardInputModel.CoefficientB.Value.ToDecimalString();
                    else
                        CoefficientB = string.Empty;

                    // Example: a model with IsUserInput true first loads its rows; this line then
                    // switches to user-input mode and clears the grid, leaving only the
                    // coefficient texts.
                    UserInputSelected = mStandardInputModel.IsUserInput;
                }
            }
        }
        /// <summary>
        /// Every read reapplies the density unit and the grid's decimal places (5 for X, 10 for Y)
        /// to the same cached collection instance.
        /// </summary>
        public InputDataCollection InputCollection
        {
            get {

                if (mInputCollection == null)
                {
                    mInputCollection = new InputDataCollection();
                }
                mInputCollection.DensityUnit = DensityUnit;
                mInputCollection.XValueDecPlaces = 5;
                mInputCollection.YValueDecPlaces = 10;
                return mInputCollection; 
            }

        }
        public string ReferenceDensity
        {
            set
            {
                mReferenceDensity = value;
                OnPropertyChanged(REFERENCE_DENSITY);
            }
            get
            {
                return mReferenceDensity;
            }
        }
        public string CoefficientA
        {
            set
            {
                mCoefficientA = value;
                OnPropertyChanged(COEFFICIENTA);
            }
            get
            {
                return mCoefficientA;

            }
        }
        public string CoefficientB
        {
            set
            {
                mCoefficientB = value;
                OnPropertyChanged(COEFFICIENTB);
            }
            get
            {
                return mCoefficientB;
            }
        }

        /// <summary>
        /// Reading this property has side effects. In user-input mode it clears every first-load
        /// flag so that blank fields now report 'value required'. It also raises change
        /// notifications so the bindings re-query and show the errors.
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                bool returnVal = false;

                List<string> keys = this.mFirstTimeLoad.Keys.ToList<string>();

                IDataErrorInfo thisIDataErrorInfo = this as IDataErrorInfo;

                if (UserInputSelected)
                {
                    foreach (string key in keys)
                    {
                        // The flag is cleared before the indexer is called, so the check cannot be
                        // skipped as a first load.
                        mFirstTimeLoad[key] = false;
                        if (!string.IsNullOrEmpty(thisIDataErrorInfo[key]))
                        {
                            returnVal = true;
                        }
                    }
                    OnPropertyChanged(REFERENCE_DENSITY);
                    OnPropertyChanged(COEFFICIENTA);
                    OnPropertyChanged(COEFFICIENTB);
                }

                // In data-input mode each grid row is asked for its own errors, and
                // INPUTCOLLECTION is raised once for each row that has one. The result is true if
                // any checked field or row has an error.
                if (this.DataInputSelected)
                {
                    foreach (DataPairViewModel dataPair in InputCollection)
                    {
                        if (dataPair.ContainsDataError)
                        {
                            returnVal = true;
                            OnPropertyChanged(INPUTCOLLECTION);
                        }
                    }
                }
                return returnVal;
            }
        }

        /// <summary>
        /// Setting either mode flag writes the other as its opposite, then clears the inactive
        /// mode's data through PerformToggleOfData. This happens even when the value is unchanged.
        /// </summary>
        public bool UserInputSelected
        {
            set
            {
                mUserInputSelected = value;
                OnPropertyChanged("UserInputSelected");
                mDataInputSelected = !value;
                OnPropertyChanged("DataInputSelected");
                this.PerformToggleOfData();
            }
            get
            {
                return mUserInputSelected;
            }
        }

        /// <summary>
        /// Performs data clearing based on selection of data/user input.
        /// </summary>
        private void PerformToggleOfData()
        {
            // Switching to user input empties the grid.
            if (mUserInputSelected)
            {
                this.ClearDensityTableEntry();
            }
            // Switching to data input blanks the three text fields and, if the grid is empty, adds
            // one blank row, so the grid shows at least one row after the switch.
            if (mDataInputSelected)
            {
                this.ClearUserInputEntry();
                if (InputCollection.Count == 0)
                    FillData();

            }
        }

        public bool DataInputSelected
        {
            set
            {
                mDataInputSelected = value;
                this.OnPropertyChanged("DataInputSelected");
                mUserInputSelected = !value;
                this.OnPropertyChanged("UserInputSelected");
                this.PerformToggleOfData();
            }
            get
            {
                return mDataInputSelected;
            }
        }

        public string CoeffAUnit
        {
            set
            {
                mCoeffAUnit = value;
                OnPropertyChanged("CoeffAUnit");
            }
            get
            {
                return mCoeffAUnit;
            }
        }

        public string CoeffBUnit
        {
            set
            {
                mCoeffBUnit = value;
                OnPropertyChanged("CoeffBUnit");
            }
            get
            {
                return mCoeffBUnit;
            }
        }

        public string DensityTableType
        {
            set
            {
                mDensityTableType = value;
                OnPropertyChanged("DensityTableType");
            }
            get
            {
                return mDensityTableType;
            }
        }
        #endregion

        #region Paste Function

        /// <summary>
        /// The command parameter is expected to be the grid row; PasteFromClipboard ignores
        /// anything else. 'ev' pastes into the Y column and 'mv' into the X column, as
        /// CopyClipBoardTextToGrid maps them.
        /// </summary>
        public ICommand PasteEV
        {
            get
            {
                // The command is created on first access and reused afterwards. It is enabled only
                // while the clipboard holds non-empty text.
                return mPasteEV ?? (mPasteEV = new RelayCommand(x =>
                    {
                        PasteFromClipboard("ev", x);
                    },
                    p =>
                    {
                        return this.CanPaste;
                    }));
            }
        }

        public ICommand PasteMV
        {
            get
            {
                return mPasteMV ?? (mPasteMV = new RelayCommand(x =>
                    {
                        PasteFromClipboard("mv", x);
                    },
                    p =>
                    {
                        return CanPaste;
                    }));
            }
        }
        #endregion

        #region Add New Click
        /// <summary>
        /// Adds a blank row only when ContainsDataError is false. That check also forces validation
        /// of the current entries, so a click made while there are errors shows the errors instead
        /// of adding a row.
        /// </summary>
        public ICommand AddNewClick
        {
            get
            {
                return this.mAddNewClick ?? (mAddNewClick = new RelayCommand(x =>
                {
                    if (!ContainsDataError)
                    {
                        this.IsNewItemVisible = false;
                        FillData();
                    }
                }));
            }
        }
        #endregion

        #region Delete row

        public ICommand DeleteRow
        {
            get
            {
                // IndexOf returns -1 for a row that is not in the collection. RemoveAt then throws
                // inside DeleteInput, which logs the exception, so nothing is removed.
                return this.mDeleteRow ?? (mDeleteRow = new RelayCommand(x =>
                    {
                        if (x != null)
                        {
                            try
                            {
                                int rowClickIndex = InputCollection.IndexOf(x as DataPairViewModel);
                                DeleteInput(rowClickIndex);
                            }
                            catch (Exception exp)
                            {
                                LoggerUtility.Log(exp.Message, exp.StackTrace);
                            }
                        }
                    }));
            }
        }
        #endregion

        public bool IsNewItemVisible
        {
            set
            {
                mIsNewItemVisible = value;
                OnPropertyChanged("IsNewItemVisible");
            }
            get
            {
                return this.mIsNewItemVisible;
            }
        }
        /// <summary>
        /// The cached InputCollection instance is kept and only its contents change, so bindings to
        /// that object stay attached. The notification makes the view refresh.
        /// </summary>
        public void ChangeInputCollection(InputDataCollection newValue)
        {
            this.InputCollection.AssignNew<DataPairViewModel>(newValue);
            OnPropertyChanged(INPUTCOLLECTION);
        }
        public void PasteFromClipboard(string column, object param)
        {
            int rowIndex = 0;

            // Any parameter that is not a DataPairViewModel, null included, makes the paste do
            // nothing. A row missing from the collection gives rowIndex -1.
            if (param is DataPairViewModel)
            {
                DataPairViewModel items = param as DataPairViewModel;
                rowIndex = InputCollection.IndexOf(items);

                CopyClipBoardTextToGrid(column, rowIndex);
            }
        }
        /// <summary>
        /// Data input mode, clear user input entry
        /// </summary>
        private void ClearUserInputEntry()
        {
            // The flags are reset before the fields are blanked, so the resulting empty values
            // show no 'value required' error until the next forced check.
            InitializeFirstLoadDictionary();
            this.ReferenceDensity = string.Empty;
            this.CoefficientA = string.Empty;
            this.CoefficientB = string.Empty;

        }
        /// <summary>
        /// User input mode, clear density table entry
        /// </summary>
        private void ClearDensityTableEntry()
        {
            if (InputCollection.Count > 0)
                InputCollection.Clear();
        }
        /// <summary>
        /// Dictionary to handle the first load
        /// </summary>
        private void InitializeFirstLoadDictionary()
        {
            // Can be called repeatedly: missing keys are added, and existing keys are set back to
            // true.
            if (mFirstTimeLoad == null)
            {
                mFirstTimeLoad = new Dictionary<string, bool>();
            }

            if (!mFirstTimeLoad.ContainsKey(REFERENCE_DENSITY))
            {
                mFirstTimeLoad.Add(REFERENCE_DENSITY, true);
            }
            else
            {
                mFirstTimeLoad[REFERENCE_DENSITY] = true;
            }

            if (!mFirstTimeLoad.ContainsKey(COEFFICIENTA))
            {
                mFirstTimeLoad.Add(COEFFICIENTA, true);
            }
            else
            {
                mFirstTimeLoad[COEFFICIENTA] = true;
            }

            if (!mFirstTimeLoad.ContainsKey(COEFFICIENTB))
            {
                mFirstTimeLoad.Add(COEFFICIENTB, true);
            }
            else
            {
                mFirstTimeLoad[COEFFICIENTB] = true;
            }
        }
        /// <summary>
        /// Null rows are skipped, and every other row yields one DataPair even if both cells are
        /// blank. A cell whose text fails to parse in the current culture leaves that value of the
        /// pair unset, so invalid text becomes a missing value rather than an error.
        /// </summary>
        private ObservableCollection<DataPair> ConvertDataCollectionToModel()
        {
            ObservableCollection<DataPair> dataCollectoreturnVal = new ObservableCollection<DataPair>();

            foreach (DataPairViewModel dataPair in InputCollection)
            {
               
                if(dataPair!=null)
                {
                DataPair pair = new DataPair();
                    decimal xvalue, yvalue;
                    if (!string.IsNullOrWhiteSpace(dataPair.XValue))
                    {
                        if (Decimal.TryParse(dataPair.XValue, NumberStyles.Float, CultureInfo.CurrentCulture, out yvalue))
                        {
                            pair.XValue = yvalue;
                        }
 
                    }
                if (Decimal.TryParse(dataPair.YValue, NumberStyles.Float, CultureInfo.CurrentCulture, out xvalue))
                    {
                        pair.YValue = xvalue;
                    }
                    dataCollectoreturnVal.Add(pair);
                }
            }

            return dataCollectoreturnVal;
        }
        /// <summary>
        /// Each model pair becomes a StandardDataPairViewModel tagged with the current temperature
        /// and density units. A null pair or a missing value becomes an empty cell. Example: [(20,
        /// 998.2), null] gives two rows, the second one blank.
        /// </summary>
        private InputDataCollection ConvertDataCollectionToViewModel(ObservableCollection<DataPair> inputCollection)
        {
            InputDataCollection tableResult = new InputDataCollection();
            tableResult.XValueDecPlaces = 5;
            tableResult.YValueDecPlaces = 10;

            foreach (DataPair dataPair in inputCollection)
            {
                StandardDataPairViewModel dataPairResult = new StandardDataPairViewModel()
                {
                    TemperatureUnitKey = this.TemperatureUnit,
                    DensityUnitKey = this.DensityUnit
                };

                if (dataPair == null)
                {
                    dataPairResult.XValue = string.Empty;
                    dataPairResult.YValue = string.Empty;
                }
                else
                {
                    if (!dataPair.XValue.HasValue)
                    {
                        dataPairResult.XValue = string.Empty;
                    }
                    else
                    {
                        dataPairResult.XValue = ConversionUtility.ToDecimalString(dataPair.XValue.Value);
                    }

                    if (!dataPair.YValue.HasValue)
                    {
                        dataPairResult.YValue = string.Empty;
                    }
                    else
                    {
                        dataPairResult.YValue = ConversionUtility.ToDecimalString(dataPair.YValue.Value);
                    }
                }

                bool dataIsValid = dataPairResult.ContainsDataError;

                tableResult.Add(dataPairResult);
            }

            return tableResult;

        }

        /// <summary>
        /// Reads the system clipboard each time the command state is queried. No text, or empty
        /// text, disables pasting.
        /// </summary>
        private bool CanPaste
        {

            get
            {
                bool returnVal = true;

                if (string.IsNullOrEmpty(Clipboard.GetText(TextDataFormat.Text)))
                {
                    returnVal = false;
                }

                return returnVal;
            }
        }

        /// <summary>
        /// Appends one blank row carrying the current temperature and density units.
        /// </summary>
        private void FillData()
        {
                InputCollection.Add((new StandardDataPairViewModel()
                 {
                     XValue = string.Empty,
                     YValue = string.Empty,
                     TemperatureUnitKey = this.TemperatureUnit,
                     DensityUnitKey = this.DensityUnit
                 }));
        }

        /// <summary>
        /// Deletes input
        /// </summary>
        private void DeleteInput(int rowIndex)
        {
            // An out-of-range index throws here and is logged rather than passed up, so a bad
            // index leaves the grid unchanged.
            try
            {
                InputCollection.RemoveAt(rowIndex);
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

        }

        /// <summary>
        /// Which cell of a row receives the first clipboard column during a paste.
        /// </summary>
        enum ColumnName
        {
            xValue,
            yValue
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Column performs Validation based on column name
        /// </summary>
        /// <param name="propertyName"></param>
        private string PerformValidation(string propertyName)
        {
            string returnVal = null;
            string cultureName = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string[] strSplittor = new string[] { cultureName };
            switch (propertyName)
            {
                // All three cases follow the same rule. The check is skipped while the field's
                // first-load flag is set. Otherwise blank text gives ValueRequired, and text that
                // does not parse as a decimal in the current culture gives the range message built
                // from Decimal's limits. The flag is cleared after every call, so only the first
                // query for a field is skipped.
                case REFERENCE_DENSITY:
                    if (!mFirstTimeLoad[REFERENCE_DENSITY])
                    {
                        if (string.IsNullOrEmpty(ReferenceDensity))
                        {
                            returnVal = Concentration.Properties.Resources.ValueRequired;
                        }
                        else
                        {
                            decimal xvalue;
                            if (!Decimal.TryParse(ReferenceDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out xvalue))
                            {
                                returnVal = string.Format(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.MustBeDecimalValueFormat, Convert.ToSingle(Decimal.MinValue).ToString("g"), Convert.ToSingle(Decimal.MaxValue).ToString("g"));
                            }

                        }
                    }
                    mFirstTimeLoad[REFERENCE_DENSITY] = false;
                    break;

                case COEFFICIENTA:
                    if (!mFirstTimeLoad[COEFFICIENTA])
                    {
                        if (string.IsNullOrEmpty(CoefficientA))
                        {
                            returnVal = Concentration.Properties.Resources.ValueRequired;
                        }
                        else
                        {
                            decimal xvalue;
                            if (!Decimal.TryParse(CoefficientA, NumberStyles.Float, CultureInfo.CurrentCulture, out xvalue))
                            {
                                returnVal = string.Format(Concentration.Properties.Resources.MustBeDecimalValueFormat, Convert.ToSingle(Decimal.MinValue).ToString("g"), Convert.ToSingle(Decimal.MaxValue).ToString("g"));
                            }

                        }
                    }
                    mFirstTimeLoad[COEFFICIENTA] = false;
                    break;


                case COEFFICIENTB:
                    if (!mFirstTimeLoad[COEFFICIENTB])
                    {
                        if (string.IsNullOrEmpty(CoefficientB))
                        {
                            returnVal = Concentration.Properties.Resources.ValueRequired;
                        }
                        else
                        {
                            decimal xvalue;
                            if (!Decimal.TryParse(CoefficientB, NumberStyles.Float, CultureInfo.CurrentCulture, out xvalue))
                            {
                                returnVal = string.Format(Concentration.Properties.Resources.MustBeDecimalValueFormat, Convert.ToSingle(Decimal.MinValue).ToString("g"), Convert.ToSingle(Decimal.MaxValue).ToString("g"));
                            }

                        }
                    }
                    mFirstTimeLoad[COEFFICIENTB] = false;
                    break;


            }
            return returnVal;
        }


        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        /// <summary>
        /// Outside user-input mode every field reports no error, and the first-load flags are left
        /// untouched.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get {
                if(this.UserInputSelected)
                    return this.PerformValidation(columnName);
                return string.Empty;
            }
        }

        /// <summary>
        /// Pastes newline-separated, tab-separated clipboard rows into the grid, starting at
        /// rowIndex and appending rows as needed. 'ev' writes the first column into Y. Any other
        /// name writes the first column into X and, when the start row was found, the second column
        /// into Y.
        /// </summary>
        private void CopyClipBoardTextToGrid(string columnToAssign, int rowIndex)
        {
            string result = Clipboard.GetText(TextDataFormat.Text);
            ColumnName column;
            if (string.Compare(columnToAssign, "ev", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                column = ColumnName.yValue;
            }
            else
            {
                column = ColumnName.xValue;
            }

            if (string.IsNullOrEmpty(result))
            {
                return;
            }

            // A single trailing line break is removed, so text that ends with a line break does
            // not produce an extra empty row.
            int index = result.LastIndexOf(Environment.NewLine, StringComparison.InvariantCultureIgnoreCase);

            if (index > -1)
            {
                if (index + Environment.NewLine.Length == result.Length)
                {
                    result = result.Substring(0, result.Length - Environment.NewLine.Length);
                }
            }

            string[] rows = result.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            for (int i = 0; i < rows.Length; i++)
            {
                // Each line is split on tabs; at most the first two pieces are used, and the rest
                // are dropped.
                string[] columns = rows[i].Split('\t');
                if (columns != null)
                {
                    DataPairViewModel dataPair;

                    int newIndex = 0;
                    // A start index of -1 (row not found) makes the first line land on row 0,
                    // since i + (-1) + 1 = i.
                    if (rowIndex > -1)
                    {
                        newIndex = i + rowIndex;
                    }
                    else
                    {
                        newIndex = i + rowIndex + 1;
                    }

                    // Example: two lines '1<tab>2' and '3<tab>4' pasted in the X column at row 2
                    // of a 3-row grid. Row 2 gets X=1 and Y=2, and a new row 3 is appended with
                    // X=3 and Y=4.
                    if (newIndex < InputCollection.Count)
                    {
                        dataPair = InputCollection[newIndex];
                    }
                    else
                    {
                        dataPair = new StandardDataPairViewModel()
                        {
                            XValue = string.Empty,
                            YValue = string.Empty,
                            TemperatureUnitKey = this.TemperatureUnit,
                            DensityUnitKey = this.DensityUnit
                        };
                        InputCollection.Add(dataPair);
                    }
                    if (column == ColumnName.xValue)
                    {
                        dataPair.XValue = columns[0].ToString();
                    }
                    else
                    {
                        dataPair.YValue = columns[0].ToString();
                    }
                    // With a start index of -1, only the first column is used, even when pasting
                    // into X.
                    if (rowIndex > -1 && column == ColumnName.xValue)
                    {
                        if (columns.Length > 1)
                        {
                            dataPair.YValue = columns[1].ToString();
                        }
                    }
                }
            }
        }

        #endregion
    }

    #region Converter
    /// <summary>
    /// Packs the context menu's multi-binding values into one ContextMenuParameters. The
    /// DensityTableViewModel and the clicked DataPairViewModel are picked out by type, a later
    /// value of the same type replaces an earlier one, and anything else is ignored. A null values
    /// array gives an empty parameters object.
    /// </summary>
    public class ContextMenuParametersConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
                              CultureInfo culture)
        {
            ContextMenuParameters parameters = new ContextMenuParameters();
            if (values == null)
            {
                return parameters;
            }
            else
            {
                foreach (object value in values)
                {
                    if (value is DensityTableViewModel)
                    {
                        parameters.DataContextParam = value as DensityTableViewModel;
                    }
                    if (value is DataPairViewModel)
                    {
                        DataPairViewModel rowIndex = value as DataPairViewModel;
                        parameters.RowIndexParam = rowIndex;
                    }
                }
                return parameters;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                    object parameter, CultureInfo culture)
        {
            // Only one-way binding is supported; converting back throws.
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Both getters create a default instance when nothing was set, so neither returns null. Such a
    /// default DensityTableViewModel is a new, separate object that is not connected to the grid.
    /// </summary>
    public class ContextMenuParameters
    {
        private DensityTableViewModel mDataContextParam;
        private DataPairViewModel mRowIndexParam;

        public DensityTableViewModel DataContextParam
        {
            set
            {
                mDataContextParam = value;
            }
            get
            {
                if (mDataContextParam == null)
                {
                    mDataContextParam = new DensityTableViewModel();
                }
                return this.mDataContextParam;
            }
        }

        public DataPairViewModel RowIndexParam
        {
            set
            {
                this.mRowIndexParam = value;
            }
            get
            {
                if (this.mRowIndexParam == null)
                {
                    this.mRowIndexParam = new DataPairViewModel();
                }
                return this.mRowIndexParam;
            }
        }
    }
    #endregion
}
