/*
 * View model for one column of the advanced concentration grid: an editable header (ID plus a
 * temperature label) above a list of X/Y text pairs. AdvancedInputCollection converts both ways
 * between this view state and the model. Its getter parses the current text into DataPair values
 * on every read, and its setter rebuilds the pair and header view models. DensityUnit and
 * TemperatureUnitKey are copied into view models only as those are created or refreshed, so they
 * should be set before a collection is assigned. The paste commands only raise
 * PasteFromClipboardEvent with the column name and starting row; the subscriber does the pasting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.Rcct.Common;

using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;


namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    public class DataGridViewModel : ViewModelBase
    {
        /// <summary>
        /// Stored by the IDReference setter; the IDReference getter rebuilds its result from
        /// IDReferenceVM instead of reading this field.
        /// </summary>
        private IDReference mIDReference;
        private Standard.InputDataCollection mInputDataCollection;
        private ConcentrationModel.AdvancedInputCollection mAdvancedInputCollection;
        /// <summary>
        /// Header starts locked; the double-click command unlocks it and losing focus locks it
        /// again.
        /// </summary>
        private bool mIsReadOnly = true;
        private ICommand mHeaderDoubleClick;
        private ICommand mHeaderLostFocus;
        private ICommand mPasteEV;
        private ICommand mPasteMV;
        private AdvIDReferenceViewModel mIDReferenceVM;

        private EnumUnit temperatureUnitKey;
        private EnumUnit densityUnit;

        public EnumUnit DensityUnit
        {
            get { return densityUnit; }
            set { densityUnit = value; }
        }
        /// <summary>
        /// Copied only when the header or pair view models are created, so changing it later leaves
        /// existing ones on the old unit.
        /// </summary>
        public EnumUnit TemperatureUnitKey
        {
            get { return temperatureUnitKey; }
            set { temperatureUnitKey = value; }
        }
        public ICommand HeaderLostFocus
        {
            get 
            {
                if (mHeaderLostFocus == null)
                {
                    // Returns the header to read-only; does nothing when it is already locked.
                    mHeaderLostFocus = new RelayCommand((x) =>
                        {
                            if (!IsReadOnly)
                            {
                                IsReadOnly = true;
                            }
                        }
                    );
                }

                return mHeaderLostFocus;
            }
        }

        public Boolean IsReadOnly
        {
            get { return mIsReadOnly; }
            // Raises a change on every set, even when the value is unchanged.
            set
            {
                mIsReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }

        /// <summary>
        /// The double click event of the ID Reference in the gridview.
        /// </summary>
        public ICommand HeaderDoubleClick
        {
            get
            {
                if (mHeaderDoubleClick == null)
                {
                    mHeaderDoubleClick = new RelayCommand((x) =>
                        {
                            IsReadOnly = false;

                            OnPropertyChanged("IsReadOnly");
                        }
                    );
                }

                return mHeaderDoubleClick;
            }
        }

        /// <summary>
        /// Action to happen when the user wants to paste text from the Clipboard for EV.
        /// </summary>
        public ICommand PasteEV
        {
            get
            {
                if (mPasteEV == null)
                {
                    // CanExecute reads the system clipboard on each evaluation through CanPaste.
                    mPasteEV = new RelayCommand(
                            (x) =>
                            {
                                this.PasteFromClipboard("ev",x);
                            },
                            (p) => { return CanPaste; }
                        );
                }

                return mPasteEV;
            }
        }

        /// <summary>
        /// Action to happen when the user wants to paste text from the Clipboard for MV.
        /// </summary>
        public ICommand PasteMV
        {
            get
            {
                if (mPasteMV == null)
                {
                    mPasteMV = new RelayCommand(
                             (x) =>
                            {
                                this.PasteFromClipboard("mv",x);
                            },
                            (p) => { return CanPaste; }
                        );
                }

                return mPasteMV;
            }
        }

        public AdvIDReferenceViewModel IDReferenceVM
        {
            get
            {
                if (mIDReferenceVM == null)
                {
                    // Lazily creates a default header when none was assigned, including after the
                    // IDReference setter was given null.
                    mIDReferenceVM = new AdvIDReferenceViewModel() { TemperatureUnitKey = TemperatureUnitKey};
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
        /// The ID & temperature value of this collection.
        /// </summary>
        public IDReference IDReference
        {
            get
            {
                // Builds a new IDReference on every read, so changes to the returned object do not
                // reach the view model.
                return ConvertToIDReference(IDReferenceVM);
            }
            set
            {
                mIDReference = value;

                // Replacing the view model raises an IDReferenceVM change as well as the
                // IDReference change below.
                IDReferenceVM = ConvertToIDReferenceVM(mIDReference);
                
                // Send a message that the ID Reference changed
                OnPropertyChanged("IDReference");
            }
        }

        public Standard.InputDataCollection DataCollection
        {
            get
            {
                if (mInputDataCollection == null)
                {
                    mInputDataCollection = new Standard.InputDataCollection()
                    {
                        AllowBlank = true,
                        XValueDecPlaces = 10,
                        YValueDecPlaces = 5
                    };
                }
                // Stamps the current density unit on the collection at every read, so a later
                // change to DensityUnit reaches the collection here.
                mInputDataCollection.DensityUnit = DensityUnit;
                return mInputDataCollection;
            }
        }

        public ConcentrationModel.AdvancedInputCollection AdvancedInputCollection
        {
            get
            {

                if (mAdvancedInputCollection == null)
                {
                    mAdvancedInputCollection = new ConcentrationModel.AdvancedInputCollection();
                }

                // Refreshes the model from the current grid text on every read, so the returned
                // model always matches what the user has typed.
                mAdvancedInputCollection.DataCollection.AssignNew(
                    ConvertDataCollectionToModel());

                mAdvancedInputCollection.IDReference = this.IDReference;
                
                return mAdvancedInputCollection;
            }
            set
            {
                if (value != null)
                {
                    mAdvancedInputCollection = value;

                    // Rebuilds the pairs before the header is assigned; UpdateDataCollection then
                    // stamps the density unit on each new pair.
                    ChangeDataCollection(ConvertDataCollectionToViewModel(mAdvancedInputCollection.DataCollection));
                    UpdateDataCollection();

                    this.IDReference = mAdvancedInputCollection.IDReference;
                }
            }
        }

        /// <summary>
        /// Determines whether data error exists in this Collection.
        /// </summary>
        public Boolean ContainsDataError
        {
            get
            {
                Boolean containsDataError = false;

                // Checks every pair without stopping early and raises a DataCollection change for
                // each one with an error, so bound cells show their errors again.
                foreach (Standard.DataPairViewModel dataPair in DataCollection)
                {
                    if (dataPair.ContainsDataError)
                    {
                        containsDataError = true;
                        OnPropertyChanged("DataCollection");

                    }
                }

                if (IDReferenceVM.ContainsDataError)
                {
                    containsDataError = true;

                    OnPropertyChanged("IDReferenceVM");
                }

                return containsDataError;
            }
        }
        /// <summary>
        /// Casts each item, so every pair in DataCollection must be an AdvancedDataPairViewModel;
        /// the AdvancedInputCollection setter supplies only that type.
        /// </summary>
        private void UpdateDataCollection()
        {
            foreach (Standard.DataPairViewModel dataPair in DataCollection)
            {
                ((AdvancedDataPairViewModel)dataPair).DensityUnitKey = DensityUnit;
            }
        }
        /// <summary>
        /// Method for pasting clipboard data to the datagrid
        /// </summary>
        /// <param name="column">EV or MV</param>
        public void PasteFromClipboard(String column, Object param)
        {
            // Without a subscriber nothing happens, because the pasting itself is done by the
            // event handler.
            if (PasteFromClipboardEvent != null)
            {
                var pasteEventArgs = new PasteEventArgs(column);

                // Pasting starts at row 0 when the command parameter is not a data pair, for
                // example when no row is selected.
                int RowIndex = 0;

                if (param is Standard.DataPairViewModel)
                {
                    Standard.DataPairViewModel dataPair = param as Standard.DataPairViewModel;
                    dataPair.DensityUnitKey = DensityUnit;
                    RowIndex = DataCollection.IndexOf(dataPair);
                    
                }
                

                pasteEventArgs.StartingRowIndex = RowIndex;

                PasteFromClipboardEvent(this, pasteEventArgs);
            }
        }

        /// <summary>
        /// Converts the DataCollection into a list of DataPair objects
        /// </summary>
        /// <returns></returns>
        private List<DataPair> ConvertDataCollectionToModel()
        {
            List<DataPair> inputCollection = new List<DataPair>();

            foreach (Standard.DataPairViewModel inputData in DataCollection)
            {
                inputData.DensityUnitKey = DensityUnit;
                if (inputData != null)
                {
                    DataPair dataPair = new DataPair();

                    decimal xValue;

                    // NumberStyles.Float accepts signs, a decimal point and exponents but not
                    // group separators. Under en-US, "1.5e-3" becomes 0.0015, while "1,000" fails
                    // and leaves XValue unset.
                    if (!String.IsNullOrWhiteSpace(inputData.XValue) && decimal.TryParse(inputData.XValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out xValue))
                    {
                        dataPair.XValue = xValue;
                    }

                    decimal yValue;

                    if (!String.IsNullOrWhiteSpace(inputData.YValue) && decimal.TryParse(inputData.YValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out yValue))
                    {
                        dataPair.YValue = yValue;
                    }

                    // A pair is added even when neither value parsed, so the model keeps the same
                    // row count as the grid.
                    inputCollection.Add(dataPair);
                }
            }

            return inputCollection;
        }

        private Standard.InputDataCollection ConvertDataCollectionToViewModel(List<DataPair> inputCollection)
        {
            Standard.InputDataCollection dataCollection = new Standard.InputDataCollection()
            {
                AllowBlank = true,
                XValueDecPlaces = 10,
                YValueDecPlaces = 5
            };

            foreach (DataPair dataPair in inputCollection)
            {
                // Each new pair takes the current density and temperature units.
                AdvancedDataPairViewModel dataPairVM = new AdvancedDataPairViewModel() { DensityUnitKey = DensityUnit, TemperatureUnitKey = TemperatureUnitKey };

                // A null model pair becomes an empty row, so row positions are kept.
                if (dataPair == null)
                {
                    dataPairVM.XValue = String.Empty;
                    dataPairVM.YValue = String.Empty;
                }
                else
                {

                    if (dataPair.XValue == null)
                    {
                        dataPairVM.XValue = String.Empty;
                    }
                    else
                    {
                        dataPairVM.XValue = dataPair.XValue.Value.ToDecimalString();
                    }

                    if (dataPair.YValue == null)
                    {
                        dataPairVM.YValue = String.Empty;
                    }
                    else
                    {
                        dataPairVM.YValue = dataPair.YValue.Value.ToDecimalString();
                    }
                }

                dataCollection.Add(dataPairVM);
            }

            return dataCollection;
        }

        private IDReference ConvertToIDReference(AdvIDReferenceViewModel idRefVM)
        {
            IDReference idReference = null;

            if (idRefVM != null)
            {
                idReference = new IDReference();
                idReference.ID = idRefVM.ID;
                idReference.Label = idRefVM.Label;
                // The temperature is parsed from the label text with NaN as the fallback, so a
                // non-numeric label such as the blank header yields NaN.
                idReference.TemperatureValue = ConversionUtility.ToFloatFromString(idRefVM.Label, Single.NaN);
            }

            return idReference;
        }

        private AdvIDReferenceViewModel ConvertToIDReferenceVM(IDReference idRef)
        {
            AdvIDReferenceViewModel idRefVM = null;

            if (idRef != null)
            {
                idRefVM = new AdvIDReferenceViewModel() { TemperatureUnitKey = TemperatureUnitKey, ID = idRef.ID };

                // A numeric temperature such as 25 becomes the label "25" in the current culture;
                // when it is NaN, the stored label text is shown instead.
                if (!Single.IsNaN(idRef.TemperatureValue))
                {
                    idRefVM.Label = idRef.TemperatureValue.ToString(System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    idRefVM.Label = idRef.Label;
                }
            }

            return idRefVM;
        }

        /// <summary>
        /// A signal indicator that indicates if user can perform paste
        /// </summary>
        private Boolean CanPaste
        {
            get
            {
                Boolean canPaste = true;
                string text = System.Windows.Clipboard.GetText(System.Windows.TextDataFormat.Text);
                // Paste is refused on a blank-header column or when the clipboard holds no text.
                if (String.Compare(this.IDReferenceVM.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                    String.IsNullOrEmpty(text))
                {
                    canPaste = false;
                }
                return canPaste;
            }
        }

        public void ChangeDataCollection(Standard.InputDataCollection newValue)
        {
            if (newValue != null)
            {
                // The grid settings are forced again on the new collection, whatever values it
                // arrived with.
                mInputDataCollection = newValue;
                mInputDataCollection.AllowBlank = true;
                mInputDataCollection.XValueDecPlaces = 10;
                mInputDataCollection.YValueDecPlaces = 5;

                OnPropertyChanged("DataCollection");
            }
        }

        public event EventHandler<PasteEventArgs> PasteFromClipboardEvent;

        public void ResetHeader()
        {
            // Clear the Header during double click if the label is "BLANK"
            if (String.Compare(IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                foreach (Standard.DataPairViewModel item in this.DataCollection)
                {
                    item.XValue = String.Empty;
                    item.YValue = String.Empty;
                }

            }

            IsReadOnly = true;

            OnPropertyChanged(IDReferenceVM.Label);
        }

        public void CheckDuplicateTemperature(List<AdvIDReferenceViewModel> idReferences)
        {
            if (idReferences == null)
            {
                return;
            }

            // Blanks can be duplicate
            if (String.Compare(IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                // A label that is not a number becomes NaN. Since NaN never equals NaN, a
                // non-numeric label never counts as a duplicate.
                float currentTemp;
                
                if (!float.TryParse(IDReference.Label, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out currentTemp))
                {
                    currentTemp = float.NaN;
                }

                foreach (AdvIDReferenceViewModel idRef in idReferences)
                {
                    float otherTemp;
                    
                    if (!float.TryParse(idRef.Label, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out otherTemp))
                    {
                        otherTemp = float.NaN;
                    }

                    // Skips headers that have their own errors and the header with this column's
                    // ID. For example, "20" here and "20.0" on ID 3 both parse to 20, so the
                    // header is marked as a duplicate.
                    if (!idRef.ContainsDataError && otherTemp == currentTemp && idRef.ID != IDReference.ID)
                    {
                        // Only sets the duplicate mark; a later check that finds no match does not
                        // clear it.
                        IDReferenceVM.IsDuplicate = true;
                        break;
                    }
                }
            }
        }

        // Check if the handler is already registered
        public bool IsEventHandlerRegistered(string methodName)
        {            
            if (PasteFromClipboardEvent != null)
            {
                var methodList = PasteFromClipboardEvent.GetInvocationList();
                // Matches by method name alone, ignoring case and the target, so any handler with
                // that name counts even if it belongs to another instance.
                if (methodList != null && methodList.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                    return true;
            }            

            return false;
        }
    }
}
