/*
 * Backs one column of an advanced data grid: a header holding an ID and a numeric label, and rows
 * of X/Y text pairs. AdvancedInputCollection is the model side. Reading it rebuilds the model's
 * pairs and header from the current view state, with NaN as the fallback for cells; assigning it
 * converts them back, showing NaN as empty text. Double-clicking the header makes it editable and
 * losing focus locks it again. The paste commands leave the work to whoever handles
 * PasteFromClipboardEvent, passing the column tag and starting row. AdvIDReferenceViewModel
 * validates the header label, staying silent on its first query and also reporting duplicates
 * flagged by CheckDuplicateTemperature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
using Welbetor.RCCT.UI.Concentration_004204.Standard;
using Welbetor.RCCT.UI.Concentration_004204.Properties;
using System.Windows;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Provides access to Advanced DataGridView
    /// </summary>
    public class DataGridViewModel : ViewModelBase
    {
        public DataGridViewModel()
        {
        }

        #region Commands

        private ICommand mHeaderLostFocus;
        /// <summary>
        /// Get Lost Focus
        /// </summary>
        public ICommand HeaderLostFocus
        {
            get
            {
                if (mHeaderLostFocus == null)
                {
                    // Created once and reused; it only locks the header, so losing focus after
                    // editing makes the header read-only again.
                    mHeaderLostFocus = new RelayCommand(x =>
                    {
                        if (this.IsReadOnly == false)
                        {
                            this.IsReadOnly = true;
                        }
                    });
                }

                return mHeaderLostFocus;
            }
        }

        /// <summary>
        /// The header starts locked and becomes editable only through HeaderDoubleClick.
        /// </summary>
        private bool mIsReadOnly = true;

        /// <summary>
        /// Get or Set IsReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get
            { return mIsReadOnly; }
            set
            {
                mIsReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }

        private ICommand mHeaderDoubleClick;

        /// <summary>
        /// Get Header Double Click
        /// </summary>
        public ICommand HeaderDoubleClick
        {
            get
            {
                if (mHeaderDoubleClick == null)
                {
                    // Unlocks the header for editing until HeaderLostFocus or ResetHeader locks it
                    // again.
                    mHeaderDoubleClick = new RelayCommand(x =>
                    {
                        this.IsReadOnly = false;
                        OnPropertyChanged("IsReadOnly");
                    });
                }

                return mHeaderDoubleClick;
            }
        }

        /// <summary>
        ///This event will be raised when the paste event is invoked
        /// </summary>
        public event EventHandler<PasteEventArgs> PasteFromClipboardEvent;

        private ICommand mPasteEV;

        /// <summary>
        /// Get Pasting for EV
        /// </summary>
        public ICommand PasteEV
        {
            get
            {
                if (mPasteEV == null)
                {
                    // The "ev" tag is passed on as PasteEventArgs.Param. CanExecute checks
                    // CanPaste, which reads the clipboard each time the command is queried.
                    mPasteEV = new RelayCommand(x =>

                        PasteFromClipboard("ev", x), p => CanPaste);
                }

                return mPasteEV;
            }
        }

        private ICommand mPasteMV;
        /// <summary>
        /// Get Pasting for MV
        /// </summary>
        public ICommand PasteMV
        {
            get
            {
                if (mPasteMV == null)
                {
                    // Same as PasteEV but tags the paste with the "mv" column name.
                    mPasteMV = new RelayCommand(x =>

                        PasteFromClipboard("mv", x), p => CanPaste);
                }

                return mPasteMV;
            }
        }

        #endregion

        #region Private Fields


        /// <summary>
        /// Lazily created header view model; IDReference and AdvancedInputCollection read the
        /// header through it.
        /// </summary>
        private AdvIDReferenceViewModel mIDReferenceVM;
        private IDReference mIDReference;
        private InputDataCollection mInputDataCollection;

        /// <summary>
        /// Paste From Clip Board
        /// </summary>
        /// <param name="column">the column</param>
        /// <param name="param">the string Param</param>
        public void PasteFromClipboard(string column, object param)
        {
            // With no subscriber a paste does nothing.
            if (this.PasteFromClipboardEvent != null)
            {
                var p = new PasteEventArgs(column);
                // The start row defaults to 0 unless the parameter is a row object. In that case
                // IndexOf gives its position in DataCollection, for example 2 for the third row,
                // or -1 if the row is not in the collection.
                var contextParam = 0;
                
                if (param is DataPairViewModel)
                {
                    var r = param as DataPairViewModel;
                    contextParam = DataCollection.IndexOf(r);
                }

                // The string constructor sets only Param, so the row index is assigned separately.
                p.StartingRowIndex = contextParam;

                this.PasteFromClipboardEvent(this, p);
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Get or Set IDReference of AdvIDReferenceViewModel
        /// </summary>
        public AdvIDReferenceViewModel IDReferenceVM
        {
            get
            {
                if (mIDReferenceVM == null)
                {
                    // A fresh header has no Label set, so its label stays null until assigned.
                    mIDReferenceVM = new AdvIDReferenceViewModel();
                }

                return mIDReferenceVM;
            }
            set
            {
                mIDReferenceVM = value;
                OnPropertyChanged("IDReferenceVM");
            }
        }

        /// <summary>
        /// Get or Set the IDReferenceVM
        /// </summary>
        public IDReference IDReference
        {
            get
            {
                // Builds a new IDReference from the view model on each read, so edits to the
                // returned object do not reach the grid.
                return ConvertToIDReference(this.IDReferenceVM);
            }
            set
            {
                mIDReference = value;
                // The setter converts the model into a new header view model. A null model gives a
                // null view model, which the IDReferenceVM getter replaces with a fresh default on
                // the next read.
                IDReferenceVM = ConvertToIDReferenceVM(mIDReference);
                OnPropertyChanged("IDReference");
            }
        }

        /// <summary>
        /// Get or Set the InputDataCollection
        /// </summary>
        public InputDataCollection DataCollection
        {
            get
            {
                if (mInputDataCollection == null)
                {
                    // Blank cells are allowed; X keeps up to 10 decimal places and Y up to 5,
                    // matching the formats used when converting model values back to text.
                    mInputDataCollection = new InputDataCollection();
                    mInputDataCollection.AllowBlank = true;
                    mInputDataCollection.XValueDecPlaces = 10;
                    mInputDataCollection.YValueDecPlaces = 5;
                }
                return mInputDataCollection;
            }
            set
            {
                mInputDataCollection = value;
                // An assigned collection gets the same settings, so collections built elsewhere
                // behave like the lazily created one.
                mInputDataCollection.AllowBlank = true;
                mInputDataCollection.XValueDecPlaces = 10;
                mInputDataCollection.YValueDecPlaces = 5;
                OnPropertyChanged("DataCollection");
            }
        }

        private AdvancedInputCollection mAdvancedInputCollection;
        /// <summary>
        /// Get or Set of AdvancedInputCollection
        /// </summary>
        public AdvancedInputCollection AdvancedInputCollection
        {
            get
            {
                if (mAdvancedInputCollection == null)
                {
                    mAdvancedInputCollection = new AdvancedInputCollection();
                }

                // Reading rebuilds the model's pairs and header from the current rows on every
                // call, reusing the same AdvancedInputCollection instance.
                mAdvancedInputCollection.DataCollection = ConvertDataCollectionToModel();
                mAdvancedInputCollection.IDReference = this.IDReference;

                return mAdvancedInputCollection;
            }
            set
            {
                mAdvancedInputCollection = value;
                // Assigning converts the model back. Pairs become text rows through
                // DataCollection's setter, which reapplies the cell settings, and the header
                // passes through IDReference's setter.
                DataCollection = ConvertDataCollectionToViewModel(mAdvancedInputCollection.DataCollection);
                IDReference = mAdvancedInputCollection.IDReference;
            }
        }

        /// <summary>
        /// Checking the data input container an error 
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                bool containsError = false;

                // The loop does not stop at the first bad row, so every row's check runs; the
                // notices make the view re-query validation.
                foreach (var item in DataCollection)
                {
                    if (item.ContainsDataError)
                    {
                        containsError = true;
                        OnPropertyChanged("DataCollection");
                    }
                }

                // The header check also clears its first-check flag, so its messages show from now
                // on.
                if (IDReferenceVM.ContainsDataError)
                {
                    containsError = true;
                    OnPropertyChanged("IDReferenceVM");
                }

                return containsError;
            }
        }
        #endregion

        /// <summary>
        /// Convert DataCollectionToModel
        /// </summary>
        /// <returns>return Data Collection To Model</returns>
        private List<DataPair> ConvertDataCollectionToModel()
        {
            List<DataPair> returnValue = new List<DataPair>();

            foreach (var item in DataCollection)
            {
                // Each cell is converted with NaN as the fallback, and
                // ConvertDataCollectionToViewModel turns NaN back into empty text.
                returnValue.Add(new DataPair(ConversionUtility.ToFloatFromString(item.XValue, float.NaN),
                    ConversionUtility.ToFloatFromString(item.YValue, float.NaN)));
            }

            return returnValue;
        }

        /// <summary>
        /// Convert Data Collection To ViewModel
        /// </summary>
        /// <param name="inputCollection">the List of Data Pair</param>
        /// <returns>return the input Collection</returns>
        private InputDataCollection ConvertDataCollectionToViewModel(List<DataPair> inputCollection)
        {
            InputDataCollection returnValue = new InputDataCollection();

            returnValue.AllowBlank = true;
            returnValue.XValueDecPlaces = 10;
            returnValue.YValueDecPlaces = 5;

            foreach (var item in inputCollection)
            {
                DataPairViewModel vm = new DataPairViewModel();
              
                // NaN becomes an empty cell; other values are formatted without trailing zeros, so
                // 2.5 becomes "2.5" and 3 becomes "3".
                if (float.IsNaN(item.XValue))
                {
                    vm.XValue = string.Empty;
                }
                else
                {
                    vm.XValue = item.XValue.ToString("0.##########");
                }

                if (float.IsNaN(item.YValue))
                {
                    vm.YValue = string.Empty;
                }
                else
                {
                    // Y is formatted to at most 5 decimals, matching YValueDecPlaces.
                    vm.YValue = item.YValue.ToString("0.#####");
                }

                returnValue.Add(vm);
            }

            return returnValue;
        }

        /// <summary>
        /// Convert To IDReference
        /// </summary>
        /// <param name="idRefVM">the AdvIDReferenceViewModel</param>
        /// <returns>return to IDReference</returns>
        private IDReference ConvertToIDReference(AdvIDReferenceViewModel idRefVM)
        {
            IDReference returnValue = null;

            if (idRefVM != null)
            {
                returnValue = new IDReference();
                returnValue.ID = idRefVM.ID;
                returnValue.Label = idRefVM.Label;
                // TemperatureValue is parsed from the label text with NaN as the fallback.
                returnValue.TemperatureValue = ConversionUtility.ToFloatFromString(idRefVM.Label, float.NaN);
            }

            return returnValue;
        }

        /// <summary>
        /// Convert ToIDReferenceVM
        /// </summary>
        /// <param name="idRef">the IDReference</param>
        /// <returns>return to AdvIDReferenceViewModel</returns>
        private AdvIDReferenceViewModel ConvertToIDReferenceVM(IDReference idRef)
        {
            AdvIDReferenceViewModel returnValue = null;

            if (idRef != null)
            {
                returnValue = new AdvIDReferenceViewModel();
                returnValue.ID = idRef.ID;

                // A numeric temperature is shown to at most 5 decimals. Otherwise the stored label
                // is used, and the Label setter turns null or empty into the blank header text.
                if (!float.IsNaN(idRef.TemperatureValue))
                {
                    returnValue.Label = idRef.TemperatureValue.ToString("0.#####");
                }
                else
                {
                    returnValue.Label = idRef.Label;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Ensure user can paste from clipboard
        /// </summary>
        private bool CanPaste
        {
            get
            {
                bool canPaste = true;

                string textFromClipboard = Clipboard.GetText(TextDataFormat.Text);

                // Pasting is blocked when the header still shows the blank header text, compared
                // without case, or when the clipboard has no text.
                if (string.Compare(this.IDReferenceVM.Label,
                       Properties.Resources.BlankHeader, true) == 0 ||
                    string.IsNullOrEmpty(textFromClipboard) == true)
                {
                    canPaste = false;
                }

                return canPaste;
            }
        }

        /// <summary>
        /// Clear header row
        /// </summary>
        public void ResetHeader()
        {
            // The comparison here is case-sensitive; only a header equal to the blank header text
            // has all its cells emptied.
            if (string.Compare(this.IDReference.Label, Properties.Resources.BlankHeader) == 0)
            {
                foreach (var item in DataCollection)
                {
                    item.XValue = string.Empty;
                    item.YValue = string.Empty;
                }
            }
            
            // The header is locked again whether or not cells were cleared.
            IsReadOnly = true;

            OnPropertyChanged(IDReferenceVM.Label);
        }

        /// <summary>
        /// To check duplicate temperature validation this method is use
        /// </summary>
        /// <param name="idReferences">the List of AdvIDReferenceViewModel</param>
        public void CheckDuplicateTemperature(List<AdvIDReferenceViewModel> idReferences)
        {
            // A blank header is never checked for duplicates.
            if (string.Compare(this.IDReference.Label, Properties.Resources.BlankHeader, true) != 0)
            {
                float valueToCompare;
                // If the label does not parse, TryParse leaves 0 to compare against.
                float.TryParse(this.IDReference.Label, out valueToCompare);

                foreach (var item in idReferences)
                {
                    float value;
                    bool parsed = float.TryParse(item.Label, out value);

                    // A match needs a header with no data error, a parsable label equal in value,
                    // and a different ID, so the header's own entry is skipped; "25" and "25.0"
                    // count as equal. Calling ContainsDataError also clears that header's
                    // first-check flag and raises its Label notice.
                    if (item.ContainsDataError == false &&
                        parsed &&
                        value == valueToCompare &&
                        item.ID != this.IDReference.ID)
                    {
                        // Only the first match is needed; this method sets IsDuplicate but never
                        // clears it.
                        this.IDReferenceVM.IsDuplicate = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Check whether a handler with the given method name is registered to <see cref="DataGridViewModel.PasteFromClipboardEvent"/>
        /// </summary>
        public bool IsEventHandlerRegistered(string methodName)
        {
            if (this.PasteFromClipboardEvent != null)
            {
                Delegate[] delegateArray = this.PasteFromClipboardEvent.GetInvocationList();

                if (delegateArray != null)
                {
                    // Method names are compared without case against every delegate in the
                    // invocation list.
                    if (delegateArray.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Model for Advanced data grid header
    /// </summary>
    public class AdvIDReferenceViewModel : ViewModelBase, IDataErrorInfo
    {
        private int mID;
        private string mLabel;

        /// <summary>
        /// While true, the next Label validation returns no message; any query clears it.
        /// </summary>
        private bool mFirstTimeCheck = true;
        private bool mIsDuplicate = false;

        /// <summary>
        /// Get or Set Is Duplicate
        /// </summary>
        public bool IsDuplicate
        {
            get
            {
                return mIsDuplicate;
            }
            set
            {
                mIsDuplicate = value;
                // Notifies Label rather than IsDuplicate so bindings re-query the label's
                // validation and show the duplicate message.
                OnPropertyChanged("Label");
            }
        }
        /// <summary>
        /// Get or Set ID
        /// </summary>
        public int ID
        {
            get
            {
                return mID;
            }
            set
            {
                mID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Get or Set Label
        /// </summary>
        public string Label
        {
            get
            {
                return mLabel;
            }
            set
            {
                // Null or empty input is stored as the blank header text, so after any assignment
                // Label is never empty.
                if (string.IsNullOrEmpty(value))
                {
                    mLabel = Properties.Resources.BlankHeader;
                }
                else
                {
                    mLabel = value;
                }

                OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Get Error
        /// </summary>
        public string Error { get { return null; } }

        /// <summary>
        /// Is Data Error Containing
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                bool containsError = false;
                IDataErrorInfo f = this;
                // Clearing the flag before querying makes this check report real errors even on
                // the first call.
                mFirstTimeCheck = false;

                if (!string.IsNullOrEmpty(f["Label"]))
                {
                    containsError = true;
                }

                // Raising the notice makes bound controls fetch the message too.
                OnPropertyChanged("Label");

                return containsError;
            }
        }

        /// <summary>
        /// Get Perform Validation of Column Name
        /// </summary>
        /// <param name="columnName">the column name</param>
        /// <returns>return Perform Validation</returns>
        public string this[string columnName]
        {
            get { return PerformValidation(columnName); }
        }

        /// <summary>
        /// Perform the Validation
        /// </summary>
        /// <param name="columnName">the column Name</param>
        /// <returns>return Perform Validation</returns>
        public string PerformValidation(string columnName)
        {
            string errorMessage = null;
            // The separator comes from the current culture, the same culture float.TryParse uses
            // below, so "1,5" is split on ',' where that is the separator.
            string decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string[] split = { decimalSeparator };
            int maxDecimalCount = 5;

            switch (columnName)
            {
                case "Label":
                    if (!mFirstTimeCheck)
                    {
                        float checkValue;
                        // Any text other than the blank header text that does not parse as a float
                        // is reported as non-numeric.
                        if (!string.IsNullOrEmpty(this.Label) &&
                            string.Compare(this.Label, Properties.Resources.BlankHeader, true) != 0 &&
                            !float.TryParse(this.Label, out checkValue))
                        {
                            errorMessage = Properties.Resources.ValueMustBeNumeric;
                        }
                        else if (!string.IsNullOrEmpty(this.Label) &&
                            this.Label.IndexOf(decimalSeparator) > -1)
                        {
                            maxDecimalCount = 5;
                            string decimalPart = this.Label.Split(split, StringSplitOptions.None)[1];
                            if (decimalPart.Length > maxDecimalCount)
                            {
                                errorMessage = Properties.Resources.DecimalPartViolation.Replace("{0}", maxDecimalCount.ToString());
                            }
                        }

                        // A duplicate flag overrides any earlier message.
                        if (this.IsDuplicate == true)
                        {
                            errorMessage = Properties.Resources.DuplicateTemperature;
                        }
                    }
                    // Even the first query clears the flag, so only that one stays silent.
                    mFirstTimeCheck = false;
                    break;
            }
            return errorMessage;
        }
    }
}
