/*
 * Holds the input state for an advanced concentration calculation: eight parallel data grids, each
 * under a temperature header label, plus the density, temperature and concentration unit view
 * models. The grids are meant to stay row-aligned, so adding a row, deleting one and pasting past
 * the end all change every grid's row count together. Unit changes from the density and
 * temperature view models reach this class through their UnitChange events and are passed on to
 * the host's DensityUnitChangeEvent or TemperatureUnitChangeEvent only when there are numeric
 * values to convert. The public ConvertDensityValues and ConvertTemperatureValues methods do the
 * conversion when called. AdvancedRequestModel gathers the settings and all eight grid collections
 * into one request object, and its setter spreads a loaded request back into the view models and
 * grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
using Welbetor.RCCT.UI.Concentration_004204.Properties;
using Welbetor.RCCT.UI.Concentration_004204.Standard;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// ViewModel for Advanced app input UI.
    /// </summary>
    public class AdvancedInputViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Backing field for AdvancedRequestModel. It is created on the first read, and every read
        /// after that reassigns its settings and its eight collections from the current view
        /// models.
        /// </summary>
        private AdvancedRequestModel mAdvancedRequestModel;
        /// <summary>
        /// Backing field for the InputViewModel property, created lazily there.
        /// </summary>
        private InputViewModel mInputViewModel;
        /// <summary>
        /// Backing field for TemperatureVM. Whenever the getter or the setter stores an instance
        /// here, TemperatureVM_UnitChangeEvent is subscribed to that instance's UnitChange event
        /// unless a handler with that name is already present.
        /// </summary>
        private TemperatureViewModel mTemperatureVM;
        /// <summary>
        /// Backing field for DensityVM, wired the same way to DensityVM_UnitChangeEvent. FillData
        /// also reads the density unit from it for every blank row it creates.
        /// </summary>
        private DensityViewModel mDensityVM;
        private ConcentrationViewModel mConcentrationVM;
        /// <summary>
        /// Holds the AddNewClick command after its first read, so bindings that read the property
        /// again get the same command instance.
        /// </summary>
        private ICommand mAddNewClick;
        /// <summary>
        /// Backing field for IsFocused. It starts false, so paste shortcuts are not suspended until
        /// a cell reports focus.
        /// </summary>
        private bool mIsFocused = false;
        /// <summary>
        /// The first of eight grids, one per mixture, each created lazily by its property with a
        /// fixed ID from 1 to 8. The add, delete and paste paths change all eight together, so a
        /// given row index refers to the same position in every grid.
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT1;
        private DataGridViewModel mAdvancedInputDataViewModelT2;
        private DataGridViewModel mAdvancedInputDataViewModelT3;
        private DataGridViewModel mAdvancedInputDataViewModelT4;
        private DataGridViewModel mAdvancedInputDataViewModelT5;
        private DataGridViewModel mAdvancedInputDataViewModelT6;
        private DataGridViewModel mAdvancedInputDataViewModelT7;
        private DataGridViewModel mAdvancedInputDataViewModelT8;
        /// <summary>
        /// Holds the DeleteRow command after its first read.
        /// </summary>
        private ICommand mDeleteRow;
        /// <summary>
        /// Holds the HeaderEnterClick command after its first read.
        /// </summary>
        private ICommand mHeaderEnterClick;
        /// <summary>
        /// Starts true, so the grid's new-item row is shown until AddNewClick hides it.
        /// </summary>
        private bool mIsNewItemVisible = true;
        /// <summary>
        /// Picks which value of a DataPairViewModel receives the first pasted field in
        /// CopyClipBoardTextToGrid: yValue for an "ev" column and xValue for any other column.
        /// </summary>
        private enum ColumnName { xValue, yValue };
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AdvancedInputViewModel()
        {
            // Every grid starts with one blank row. Reading each grid property here also fills the
            // eight grid backing fields, which AdvancedRequestModel then reads directly without a
            // null check.
            InitilializeViewModel();
        }
        #endregion

        #region ICommands
        /// <summary>
        /// Triggers on user HeaderEnter key press.
        /// </summary>
        public ICommand HeaderEnterClick
        {
            get
            {
                // The command is built only once. Later reads return the same RelayCommand, so its
                // lambda always works on this view model's current grids.
                if (mHeaderEnterClick == null)
                {
                    // The parameter is the grid whose header was confirmed. Its header is reset
                    // and its duplicate flag is cleared before any recheck, so a header that no
                    // longer clashes stops being marked as a duplicate.
                    mHeaderEnterClick = new RelayCommand(x =>
                    {
                        if (x != null)
                        {
                            DataGridViewModel adv = x as DataGridViewModel;
                            adv.ResetHeader();
                            adv.IDReferenceVM.IsDuplicate = false;
                            // Only header view models kept by GetAllIDReferenceVM take part in the
                            // duplicate comparison.
                            List<AdvIDReferenceViewModel> list = GetAllIDReferenceVM();
                            // A duplicate check needs at least two headers. It is skipped while
                            // this header has a data error of its own, and IsDuplicate then stays
                            // false from the line above.
                            if (list.Count > 1 && adv.IDReferenceVM.ContainsDataError == false)
                            {
                                adv.CheckDuplicateTemperature(list);
                            }
                        }
                    });
                }
                return mHeaderEnterClick;
            }
        }

        /// <summary>
        /// Command for deleting a row.
        /// </summary>
        /// <example>"DeleteRow"</example>
        public ICommand DeleteRow
        {
            get
            {
                if (mDeleteRow == null)
                {
                    // The parameter is the DataPairViewModel bound to the clicked row. A null
                    // parameter, meaning no selection, does nothing.
                    mDeleteRow = new RelayCommand(x =>
                      {
                          // Check user's row selection.
                          if (x != null)
                          {
                              try
                              {
                                  // Deleting the row.
                                  int rowIndex = AdvancedInputDataViewModelT1.DataCollection.IndexOf(x as DataPairViewModel);
                                  // The row's position is looked up in grid 1 only and then
                                  // applied to all eight grids, which relies on them being
                                  // row-aligned. An exception from the lookup or the removal is
                                  // logged here instead of being rethrown to the view.
                                  DeleteInput(rowIndex);
                              }
                              catch (Exception e)
                              {
                                  LoggerUtility.Log(e.Message, e.StackTrace);
                              }
                          }
                      });
                }
                return mDeleteRow;
            }
        }

        /// <summary>
        /// Boolean flag to check whether the cell is focused. 
        /// If so, keyboard events (ctrl + v) will be suspended.
        /// </summary>
        public bool IsFocused
        {
            get { return mIsFocused; }
            // Raises change notification on every assignment, even when the value is unchanged.
            set { mIsFocused = value; OnPropertyChanged("IsFocused"); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Holder of Advanced Input ViewModel for Mix 1.
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT1
        {
            get
            {
                if (mAdvancedInputDataViewModelT1 == null)
                {
                    mAdvancedInputDataViewModelT1 = new DataGridViewModel();
                    // Grid 1 starts with the header "10", grid 2 with "20", and grids 3 to 8 with
                    // the blank header resource. Only grids whose header differs from the blank
                    // resource are validated by ContainsDataError and CheckGridHasDataError.
                    mAdvancedInputDataViewModelT1.IDReference = new IDReference() { ID = 1, Label = "10" };
                    // The guard looks up the handler by its method name. Renaming
                    // PasteFromClipBoard without updating this string would stop the guard from
                    // recognising an existing subscription.
                    if (mAdvancedInputDataViewModelT1.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                    {
                        // Routes this grid's paste requests to PasteFromClipBoard, which writes
                        // clipboard text into this grid and adds matching blank rows to the
                        // others.
                        mAdvancedInputDataViewModelT1.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }
                // Later reads return the same grid instance, so the DataCollection a binding holds
                // is the one that the add, delete and paste paths change.
                return mAdvancedInputDataViewModelT1;
            }
            set
            {
                // An assigned grid keeps whatever IDReference it already has. The getter's
                // defaults apply only to grids this property creates.
                mAdvancedInputDataViewModelT1 = value;
                // A grid assigned from outside also gets the paste handler, unless one with that
                // method name is already on it, so it takes part in multi-grid pastes like the
                // default grids.
                if (mAdvancedInputDataViewModelT1.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                {
                    mAdvancedInputDataViewModelT1.PasteFromClipboardEvent += PasteFromClipBoard;
                }
                // Notification is raised after the paste handler is attached, so bound views see a
                // grid that already responds to pastes.
                OnPropertyChanged("AdvancedInputDataViewModelT1");
            }
        }

        /// <summary>
        /// Holder of Advanced Input ViewModel for Mix 2.
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT2
        {
            get
            {
                if (mAdvancedInputDataViewModelT2 == null)
                {
                    mAdvancedInputDataViewModelT2 = new DataGridViewModel();
                    // The second default header is numeric as well, so both grid 1 and grid 2 are
                    // validated from the start.
                    mAdvancedInputDataViewModelT2.IDReference = new IDReference() { ID = 2, Label = "20" };
                    if (mAdvancedInputDataViewModelT2.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                    {
                        mAdvancedInputDataViewModelT2.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }
                return mAdvancedInputDataViewModelT2;
            }
            set
            {
                mAdvancedInputDataViewModelT2 = value;
                if (mAdvancedInputDataViewModelT2.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                {
                    mAdvancedInputDataViewModelT2.PasteFromClipboardEvent += PasteFromClipBoard;
                }
                OnPropertyChanged("AdvancedInputDataViewModelT2");
            }
        }

        /// <summary>
        /// Holder of Advanced Input ViewModel for Mix 3.
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT3
        {
            get
            {
                if (mAdvancedInputDataViewModelT3 == null)
                {
                    mAdvancedInputDataViewModelT3 = new DataGridViewModel();
                    // Grids 3 to 8 start with the blank header resource. Their rows are ignored by
                    // the error checks until the user gives the grid a header.
                    mAdvancedInputDataViewModelT3.IDReference = new IDReference() { ID = 3, Label = Properties.Resources.BlankHeader };
                    if (mAdvancedInputDataViewModelT3.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                    {
                        mAdvancedInputDataViewModelT3.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }
                return mAdvancedInputDataViewModelT3;
            }
            set
            {
                mAdvancedInputDataViewModelT3 = value;
                if (mAdvancedInputDataViewModelT3.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                {
                    mAdvancedInputDataViewModelT3.PasteFromClipboardEvent += PasteFromClipBoard;
                }
                OnPropertyChanged("AdvancedInputDataViewModelT3");
            }
        }

        /// <summary>
        /// Holder of Advanced Input ViewModel for Mix 4.
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT4
        {
            get
            {
                if (mAdvancedInputDataViewModelT4 == null)
                {
                    mAdvancedInputDataViewModelT4 = new DataGridViewModel();
                    // Like grid 3, this grid is skipped by the error checks while its header
                    // equals the blank resource.
                    mAdvancedInputDataViewModelT4.IDReference = new IDReference() { ID = 4, Label = Properties.Resources.BlankHeader };
                    if (mAdvancedInputDataViewModelT4.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                    {
                        mAdvancedInputDataViewModelT4.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }
                return mAdvancedInputDataViewModelT4;
            }
            set
            {
                mAdvancedInputDataViewModelT4 = value;
                if (mAdvancedInputDataViewModelT4.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                {
                    mAdvancedInputDataViewModelT4.PasteFromClipboardEvent += PasteFromClipBoard;
                }
                OnPropertyChanged("AdvancedInputDataViewModelT4");
            }
        }

        /// <summary>
        /// Holder of Advanced Input ViewModel for Mix 5.
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT5
        {
            get
            {
                if (mAdvancedInputDataViewModelT5 == null)
                {
                    mAdvancedInputDataViewModelT5 = new DataGridViewModel();
                    // Grid 5 follows the same lazy pattern: a fixed ID of 5, a blank header, and
                    // the paste handler attached once.
                    mAdvancedInputDataViewModelT5.IDReference = new IDReference() { ID = 5, Label = Properties.Resources.BlankHeader };
                    if (mAdvancedInputDataViewModelT5.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                    {
                        mAdvancedInputDataViewModelT5.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }
                return mAdvancedInputDataViewModelT5;
            }
            set
            {
                mAdvancedInputDataViewModelT5 = value;
                if (mAdvancedInputDataViewModelT5.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                {
                    mAdvancedInputDataViewModelT5.PasteFromClipboardEvent += PasteFromClipBoard;
                }
                OnPropertyChanged("AdvancedInputDataViewModelT5");
            }
        }

        /// <summary>
        /// Holder of Advanced Input ViewModel for Mix 6.
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT6
        {
            get
            {
                if (mAdvancedInputDataViewModelT6 == null)
                {
                    mAdvancedInputDataViewModelT6 = new DataGridViewModel();
                    // Grid 6 gets ID 6. CopyClipBoardTextToGrid tells grids apart by these IDs
                    // when it decides which grids receive filler rows.
                    mAdvancedInputDataViewModelT6.IDReference = new IDReference() { ID = 6, Label = Properties.Resources.BlankHeader };
                    if (mAdvancedInputDataViewModelT6.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                    {
                        mAdvancedInputDataViewModelT6.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }
                return mAdvancedInputDataViewModelT6;
            }
            set
            {
                mAdvancedInputDataViewModelT6 = value;
                if (mAdvancedInputDataViewModelT6.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                {
                    mAdvancedInputDataViewModelT6.PasteFromClipboardEvent += PasteFromClipBoard;
                }
                OnPropertyChanged("AdvancedInputDataViewModelT6");
            }
        }

        /// <summary>
        /// Holder of Advanced Input ViewModel for Mix 7.
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT7
        {
            get
            {
                if (mAdvancedInputDataViewModelT7 == null)
                {
                    mAdvancedInputDataViewModelT7 = new DataGridViewModel();
                    // Grid 7 gets ID 7 and a blank header.
                    mAdvancedInputDataViewModelT7.IDReference = new IDReference() { ID = 7, Label = Properties.Resources.BlankHeader };
                    if (mAdvancedInputDataViewModelT7.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                    {
                        mAdvancedInputDataViewModelT7.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }
                return mAdvancedInputDataViewModelT7;
            }
            set
            {
                mAdvancedInputDataViewModelT7 = value;
                if (mAdvancedInputDataViewModelT7.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                {
                    mAdvancedInputDataViewModelT7.PasteFromClipboardEvent += PasteFromClipBoard;
                }
                OnPropertyChanged("AdvancedInputDataViewModelT7");
            }
        }

        /// <summary>
        /// Holder of Advanced Input ViewModel for Mix 8.
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT8
        {
            get
            {
                if (mAdvancedInputDataViewModelT8 == null)
                {
                    mAdvancedInputDataViewModelT8 = new DataGridViewModel();
                    // Grid 8 is the last grid. Every eight-way sequence in this class, from
                    // FillData calls to conversions, ends with it.
                    mAdvancedInputDataViewModelT8.IDReference = new IDReference() { ID = 8, Label = Properties.Resources.BlankHeader };
                    if (mAdvancedInputDataViewModelT8.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                    {
                        mAdvancedInputDataViewModelT8.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }
                return mAdvancedInputDataViewModelT8;
            }
            set
            {
                mAdvancedInputDataViewModelT8 = value;
                if (mAdvancedInputDataViewModelT8.IsEventHandlerRegistered("PasteFromClipBoard") == false)
                {
                    mAdvancedInputDataViewModelT8.PasteFromClipboardEvent += PasteFromClipBoard;
                }
                OnPropertyChanged("AdvancedInputDataViewModelT8");
            }
        }

        /// <summary>
        /// ViewModel for Density Standard UI. UnitChangeEvent of DensityVM instance is registerd.
        /// </summary>
        public DensityViewModel DensityVM
        {
            get
            {
                if (mDensityVM == null)
                {
                    // The density view model is normally first read from inside FillData during
                    // construction, so it exists before any grid row is created.
                    mDensityVM = new DensityViewModel();
                    // Register "UnitChangeEvent" to DensityViewModel
                    if (mDensityVM.IsEventUnitChangedRegistered("DensityVM_UnitChangeEvent") == false)
                    {
                        // Each density unit change passes through DensityVM_UnitChangeEvent, which
                        // decides whether the host is notified.
                        mDensityVM.UnitChange += DensityVM_UnitChangeEvent;
                    }
                }
                return mDensityVM;
            }
            set
            {
                // An assigned DensityViewModel is wired the same way, so unit changes keep flowing
                // to this class after it is replaced.
                mDensityVM = value;
                // Register "UnitChangeEvent" to DensityViewModel
                if (mDensityVM.IsEventUnitChangedRegistered("DensityVM_UnitChangeEvent") == false)
                {
                    mDensityVM.UnitChange += DensityVM_UnitChangeEvent;
                }
                // Bound views are notified after the handler is in place.
                OnPropertyChanged("DensityVM");
            }
        }

        /// <summary>
        /// ViewModel for Temperature Standard UI. UnitChangeEvent of TemperatureVM instance is registerd.
        /// </summary>
        public TemperatureViewModel TemperatureVM
        {
            get
            {
                if (mTemperatureVM == null)
                {
                    // First read in InitilializeViewModel, which creates the temperature view
                    // model and subscribes its handler before any grid row exists.
                    mTemperatureVM = new TemperatureViewModel();
                    // Register "UnitChangeEvent" to TemperatureViewModel
                    if (mTemperatureVM.IsEventUnitChangedRegistered("TemperatureVM_UnitChangeEvent") == false)
                    {
                        // Each temperature unit change passes through
                        // TemperatureVM_UnitChangeEvent, which forwards it only when some header
                        // is numeric.
                        mTemperatureVM.UnitChange += TemperatureVM_UnitChangeEvent;
                    }
                }
                return mTemperatureVM;
            }
            set
            {
                // A replacement TemperatureViewModel gets the same subscription, guarded by
                // handler name.
                mTemperatureVM = value;
                // Register "UnitChangeEvent" to TemperatureViewModel
                if (mTemperatureVM.IsEventUnitChangedRegistered("TemperatureVM_UnitChangeEvent") == false)
                {
                    mTemperatureVM.UnitChange += TemperatureVM_UnitChangeEvent;
                }
                OnPropertyChanged("TemperatureVM");
            }
        }

        /// <summary>
        /// ViewModel for Concentration UI.
        /// </summary>
        public ConcentrationViewModel ConcentrationVM
        {
            get
            {
                if (mConcentrationVM == null)
                {
                    // Created without event wiring. Concentration unit changes are not forwarded
                    // anywhere by this class.
                    mConcentrationVM = new ConcentrationViewModel();
                }
                return mConcentrationVM;
            }
            set
            {
                mConcentrationVM = value;
                OnPropertyChanged("ConcentrationVM");
            }
        }

        /// <summary>
        /// Command for adding new item on button click.
        /// </summary>
        /// <example>"AddNewClick"</example>
        public ICommand AddNewClick
        {
            get
            {
                if (mAddNewClick == null)
                {
                    mAddNewClick = new RelayCommand(x =>
                    {
                        // Only grid errors block adding a row, because CheckGridHasDataError
                        // leaves out the density, temperature and concentration settings. If any
                        // headed grid has an error, the click does nothing.
                        if (!CheckGridHasDataError)
                        {
                            // Once a row has been added through the command, the DataGrid's own
                            // new-item row is hidden.
                            IsNewItemVisible = false;
                            // One blank row is appended to each grid in turn, so all eight grow by
                            // one and stay row-aligned.
                            FillData(0, AdvancedInputDataViewModelT1);
                            FillData(1, AdvancedInputDataViewModelT2);
                            FillData(2, AdvancedInputDataViewModelT3);
                            FillData(3, AdvancedInputDataViewModelT4);
                            FillData(4, AdvancedInputDataViewModelT5);
                            FillData(5, AdvancedInputDataViewModelT6);
                            FillData(6, AdvancedInputDataViewModelT7);
                            FillData(7, AdvancedInputDataViewModelT8);
                        }
                    });
                }
                return mAddNewClick;
            }
        }

        /// <summary>
        /// Visibility of New Item Row in DataGrid.
        /// </summary>
        public bool IsNewItemVisible
        {
            get { return mIsNewItemVisible; }
            set { mIsNewItemVisible = value; OnPropertyChanged("IsNewItemVisible"); }
        }

        /// <summary>
        /// ViewModel for User Input Standard UI.
        /// </summary>
        public InputViewModel InputViewModel
        {
            get
            {
                if (mInputViewModel == null)
                {
                    // Lazily created on first read. A setter assignment replaces it and notifies
                    // bound views.
                    mInputViewModel = new InputViewModel();
                }
                return mInputViewModel;
            }
            set
            {
                mInputViewModel = value;
                OnPropertyChanged("InputViewModel");
            }
        }

        /// <summary>
        /// Request model for Advanced Calculation.
        /// </summary>
        public AdvancedRequestModel AdvancedRequestModel
        {
            get
            {
                if (mAdvancedRequestModel == null)
                {
                    // Created once. The lines below refresh it on every read, so callers always
                    // get the same instance holding current values.
                    mAdvancedRequestModel = new AdvancedRequestModel();
                }
                // Each read reassigns the three settings objects from the density, temperature and
                // concentration view models, so no separate sync step is needed before a request
                // is built.
                mAdvancedRequestModel.ConcentrationSettings.DensitySettings = this.DensityVM.DensitySettings;
                mAdvancedRequestModel.ConcentrationSettings.TemperatureSettings = this.TemperatureVM.TemperatureSettings;
                mAdvancedRequestModel.ConcentrationSettings.ConcentrationUnitSettings = this.ConcentrationVM.ConcentrationUnitSettings;
                // Collection N always comes from grid TN. The backing fields are read directly and
                // depend on the constructor having created all eight grids.
                mAdvancedRequestModel.AdvancedDataCollection1 = mAdvancedInputDataViewModelT1.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection2 = mAdvancedInputDataViewModelT2.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection3 = mAdvancedInputDataViewModelT3.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection4 = mAdvancedInputDataViewModelT4.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection5 = mAdvancedInputDataViewModelT5.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection6 = mAdvancedInputDataViewModelT6.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection7 = mAdvancedInputDataViewModelT7.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection8 = mAdvancedInputDataViewModelT8.AdvancedInputCollection;
                // Returns the same request instance on every read, with its properties freshly
                // reassigned.
                return mAdvancedRequestModel;
            }
            set
            {
                // Loading a request is the reverse of the getter: its settings go to the three
                // unit view models and collection N goes to grid TN.
                mAdvancedRequestModel = value;
                this.DensityVM.DensitySettings = mAdvancedRequestModel.ConcentrationSettings.DensitySettings;
                this.TemperatureVM.TemperatureSettings = mAdvancedRequestModel.ConcentrationSettings.TemperatureSettings;
                this.ConcentrationVM.ConcentrationUnitSettings = mAdvancedRequestModel.ConcentrationSettings.ConcentrationUnitSettings;
                mAdvancedInputDataViewModelT1.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection1;
                mAdvancedInputDataViewModelT2.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection2;
                mAdvancedInputDataViewModelT3.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection3;
                mAdvancedInputDataViewModelT4.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection4;
                mAdvancedInputDataViewModelT5.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection5;
                mAdvancedInputDataViewModelT6.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection6;
                mAdvancedInputDataViewModelT7.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection7;
                mAdvancedInputDataViewModelT8.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection8;
                // Notification is raised only after every grid and settings object has been
                // updated, so listeners refreshing on it see the whole loaded request.
                OnPropertyChanged("AdvancedRequestModel");
            }
        }

        /// <summary>
        /// Indicates whether Advanced Input ViewModel contains error.
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                // Errors are accumulated without returning early, so every check below runs. For
                // example, a density error gives true on its own, while bad rows in grid 3 under a
                // blank header do not count.
                bool hasDataError = false;
                if (this.DensityVM.ContainsDataError)
                {
                    hasDataError = true;
                }
                if (this.TemperatureVM.ContainsDataError)
                {
                    hasDataError = true;
                }
                if (this.ConcentrationVM.ContainsDataError)
                {
                    hasDataError = true;
                }
                // string.Compare here is case-sensitive and culture-aware. Any label that differs
                // at all from the blank header resource counts as a real header, and that grid's
                // rows are validated.
                if (string.Compare(AdvancedInputDataViewModelT1.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT1.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT2.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT2.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT3.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT3.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT4.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT4.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT5.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT5.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT6.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT6.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT7.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT7.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT8.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT8.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                // True if any settings view model or any headed grid reported an error.
                return hasDataError;
            }
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Initializes properties of ViewModel
        /// </summary>
        private void InitilializeViewModel()
        {
            // Sets a default mass flow accuracy of 0.1 in the temperature settings' common
            // settings. This first read of TemperatureVM also creates it and subscribes its unit
            // change handler.
            this.TemperatureVM.TemperatureSettings.CommonSettings.MassFlowAccuracy = 0.1f;
            // Seeds every grid with exactly one blank row, so all eight begin row-aligned.
            // FillData reads DensityVM here, which creates the density view model and wires its
            // handler.
            FillData(0, AdvancedInputDataViewModelT1);
            FillData(0, AdvancedInputDataViewModelT2);
            FillData(0, AdvancedInputDataViewModelT3);
            FillData(0, AdvancedInputDataViewModelT4);
            FillData(0, AdvancedInputDataViewModelT5);
            FillData(0, AdvancedInputDataViewModelT6);
            FillData(0, AdvancedInputDataViewModelT7);
            FillData(0, AdvancedInputDataViewModelT8);
        }

        /// <summary>
        /// Get IDReference ViewModel instances of all mixtures.
        /// </summary>
        /// <returns>List of ViewModel.</returns>
        private List<AdvIDReferenceViewModel> GetAllIDReferenceVM()
        {
            // Header view models are collected in grid order from 1 to 8 before the blank-header
            // filter below removes entries.
            List<AdvIDReferenceViewModel> list = new List<AdvIDReferenceViewModel>();
            list.Add(this.AdvancedInputDataViewModelT1.IDReferenceVM);
            list.Add(this.AdvancedInputDataViewModelT2.IDReferenceVM);
            list.Add(this.AdvancedInputDataViewModelT3.IDReferenceVM);
            list.Add(this.AdvancedInputDataViewModelT4.IDReferenceVM);
            list.Add(this.AdvancedInputDataViewModelT5.IDReferenceVM);
            list.Add(this.AdvancedInputDataViewModelT6.IDReferenceVM);
            list.Add(this.AdvancedInputDataViewModelT7.IDReferenceVM);
            list.Add(this.AdvancedInputDataViewModelT8.IDReferenceVM);
            // Exclude blank headers
            list.RemoveAll(x => string.Compare(x.Label, Properties.Resources.BlankHeader, true) != 1);
            return list;
        }        

        /// <summary>
        /// Delete a input row. The number will be subbtracted.
        /// </summary>
        /// <param name="rowIndex"></param>
        private void DeleteInput(int rowIndex)
        {
            // Remove an element from collection.
            try
            {
                // Only grids that hold rows are trimmed. Removing the same index from every grid
                // keeps them row-aligned.
                if (AdvancedInputDataViewModelT1.DataCollection.Count > 0)
                {
                    AdvancedInputDataViewModelT1.DataCollection.RemoveAt(rowIndex);
                }
                if (AdvancedInputDataViewModelT2.DataCollection.Count > 0)
                {
                    AdvancedInputDataViewModelT2.DataCollection.RemoveAt(rowIndex);
                }
                if (AdvancedInputDataViewModelT3.DataCollection.Count > 0)
                {
                    AdvancedInputDataViewModelT3.DataCollection.RemoveAt(rowIndex);
                }
                if (AdvancedInputDataViewModelT4.DataCollection.Count > 0)
                {
                    AdvancedInputDataViewModelT4.DataCollection.RemoveAt(rowIndex);
                }
                if (AdvancedInputDataViewModelT5.DataCollection.Count > 0)
                {
                    AdvancedInputDataViewModelT5.DataCollection.RemoveAt(rowIndex);
                }
                if (AdvancedInputDataViewModelT6.DataCollection.Count > 0)
                {
                    AdvancedInputDataViewModelT6.DataCollection.RemoveAt(rowIndex);
                }
                if (AdvancedInputDataViewModelT7.DataCollection.Count > 0)
                {
                    AdvancedInputDataViewModelT7.DataCollection.RemoveAt(rowIndex);
                }
                if (AdvancedInputDataViewModelT8.DataCollection.Count > 0)
                {
                    AdvancedInputDataViewModelT8.DataCollection.RemoveAt(rowIndex);
                }
            }
            catch (Exception ex)
            {
                // An exception from any RemoveAt stops the remaining removals and is only logged.
                // Grids earlier in the sequence have already lost the row by then.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// To fill default value for each grid
        /// </summary>
        /// <param name="index"></param>
        /// <param name="dgVM"></param>
        private void FillData(int index, DataGridViewModel dgVM)
        {
            try
            {
                // Appends a row with empty X and Y text, tagged with the density unit key selected
                // at the moment of the call.
                dgVM.DataCollection.Add(new DataPairViewModel()
                {
                    DensityUnit = this.DensityVM.Unit.UnitKey,
                    XValue = string.Empty,
                    YValue = string.Empty
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handled UnitChange event of TemperatureViewModel. 
        /// Additionally passes TemperatureUnit to be converted if temperature header is a number.
        /// This is used in Advanced Standard.
        /// </summary>
        private void TemperatureVM_UnitChangeEvent(object sender, UnitChangeEventArgs e)
        {
            // Forwards the change only when at least one header parses as a number.
            // ConvertTemperatureHeader rewrites only numeric headers, so with no numeric header
            // there is nothing to convert.
            if (CheckTriggerTempConfirmation())
            {
                // The null check avoids raising an event that has no subscribers.
                if (TemperatureUnitChangeEvent != null)
                {
                    TemperatureUnitChangeEvent(this, e);
                }
            }
        }

        /// <summary>
        /// Checks whether unit conversion of temperatrure should be done.
        /// </summary>
        /// <returns>Returns true if any temperature header is a number.</returns>
        private bool CheckTriggerTempConfirmation()
        {
            bool hasValue = false;
            float result;
            // float.TryParse uses the current culture, so whether a label such as "10.5" counts as
            // numeric depends on the decimal separator. The else-if chain stops at the first grid
            // whose header parses; with the defaults, grid 1's "10" makes the result true without
            // looking at the rest.
            if (float.TryParse(AdvancedInputDataViewModelT1.IDReferenceVM.Label, out result))
            {
                hasValue = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT2.IDReferenceVM.Label, out result))
            {
                hasValue = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT3.IDReferenceVM.Label, out result))
            {
                hasValue = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT4.IDReferenceVM.Label, out result))
            {
                hasValue = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT5.IDReferenceVM.Label, out result))
            {
                hasValue = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT6.IDReferenceVM.Label, out result))
            {
                hasValue = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT7.IDReferenceVM.Label, out result))
            {
                hasValue = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT8.IDReferenceVM.Label, out result))
            {
                hasValue = true;
            }
            // False only when none of the eight header labels parses as a float.
            return hasValue;
        }
        
        /// <summary>
        /// Converts temperature header.
        /// </summary>
        /// <param name="oldUnit">Unit where to convert.</param>
        /// <param name="newUnit">Unit where to convert.</param>
        private void ConvertTemperatureHeader(EnumUnit oldUnit, EnumUnit newUnit)
        {
            // Each grid gets a new IDReference carrying its old ID and a converted label. It is
            // assigned through the property, so the grid's IDReference setter runs for the new
            // header instead of the existing object being edited in place.
            IDReference idReference = new IDReference();
            idReference.ID = this.AdvancedInputDataViewModelT1.IDReference.ID;
            idReference.Label = ConvertTemperatureValue(this.AdvancedInputDataViewModelT1.IDReference.Label, oldUnit, newUnit);
            this.AdvancedInputDataViewModelT1.IDReference = idReference;

            IDReference idReference2 = new IDReference();
            idReference2.ID = this.AdvancedInputDataViewModelT2.IDReference.ID;
            idReference2.Label = ConvertTemperatureValue(this.AdvancedInputDataViewModelT2.IDReference.Label, oldUnit, newUnit);
            this.AdvancedInputDataViewModelT2.IDReference = idReference2;

            IDReference idReference3 = new IDReference();
            idReference3.ID = this.AdvancedInputDataViewModelT3.IDReference.ID;
            idReference3.Label = ConvertTemperatureValue(this.AdvancedInputDataViewModelT3.IDReference.Label, oldUnit, newUnit);
            this.AdvancedInputDataViewModelT3.IDReference = idReference3;

            IDReference idReference4 = new IDReference();
            idReference4.ID = this.AdvancedInputDataViewModelT4.IDReference.ID;
            idReference4.Label = ConvertTemperatureValue(this.AdvancedInputDataViewModelT4.IDReference.Label, oldUnit, newUnit);
            this.AdvancedInputDataViewModelT4.IDReference = idReference4;

            IDReference idReference5 = new IDReference();
            idReference5.ID = this.AdvancedInputDataViewModelT5.IDReference.ID;
            idReference5.Label = ConvertTemperatureValue(this.AdvancedInputDataViewModelT5.IDReference.Label, oldUnit, newUnit);
            this.AdvancedInputDataViewModelT5.IDReference = idReference5;

            IDReference idReference6 = new IDReference();
            idReference6.ID = this.AdvancedInputDataViewModelT6.IDReference.ID;
            idReference6.Label = ConvertTemperatureValue(this.AdvancedInputDataViewModelT6.IDReference.Label, oldUnit, newUnit);
            this.AdvancedInputDataViewModelT6.IDReference = idReference6;

            IDReference idReference7 = new IDReference();
            idReference7.ID = this.AdvancedInputDataViewModelT7.IDReference.ID;
            idReference7.Label = ConvertTemperatureValue(this.AdvancedInputDataViewModelT7.IDReference.Label, oldUnit, newUnit);
            this.AdvancedInputDataViewModelT7.IDReference = idReference7;

            IDReference idReference8 = new IDReference();
            idReference8.ID = this.AdvancedInputDataViewModelT8.IDReference.ID;
            idReference8.Label = ConvertTemperatureValue(this.AdvancedInputDataViewModelT8.IDReference.Label, oldUnit, newUnit);
            this.AdvancedInputDataViewModelT8.IDReference = idReference8;
        }

        /// <summary>
        /// Converts label values of advanced temperature headers.
        /// </summary>
        /// <param name="label">ID Reference Label.</param>
        /// <param name="fromUnit">Unit where to convert.</param>
        /// <param name="toUnit">Unit where to convert.</param>
        /// <returns>Converted header if label is a number else header is not converted.</returns>
        private string ConvertTemperatureValue(string label, EnumUnit fromUnit, EnumUnit toUnit)
        {
            string value = label;
            float result;
            // Blank or text headers fail to parse and are returned unchanged, which keeps
            // unlabelled grids blank after a unit switch.
            if (float.TryParse(label, out result) == false)
            {
                return value;
            }
            // The format "0.#####" keeps up to five decimals and drops trailing zeros, so a
            // converted 50.0 becomes "50" and 12.3456789 becomes "12.34568".
            return ConversionUtility.ToAnotherDisplayUnit(result, fromUnit, toUnit).ToString("0.#####");
        }

        /// <summary>
        /// Handled UnitChange event of DensityViewModel. 
        /// Additionally passes DensityUnit to be converted if density value is a number.
        /// This is used in Advanced Standard.
        /// </summary>
        private void DensityVM_UnitChangeEvent(object sender, UnitChangeEventArgs e)
        {
            // Forwards the change only when some row in some grid has an X value that parses as a
            // number. With only blank rows there is nothing to convert, and the host is not
            // notified.
            if (CheckTriggerDensConfirmation())
            {
                if (DensityUnitChangeEvent != null)
                {
                    DensityUnitChangeEvent(this, e);
                }
            }
        }

        /// <summary>
        /// Checks whether unit conversion of density is needed.
        /// </summary>
        /// <returns></returns>
        private bool CheckTriggerDensConfirmation()
        {
            bool hasValue = false;
            // ToFloatFromString is given NaN as the fallback, so a row counts exactly when its
            // XValue converts to a real number. Y values play no part here, and the chain stops at
            // the first grid that has such a row.
            if (AdvancedInputDataViewModelT1.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                hasValue = true;
            }
            else if (AdvancedInputDataViewModelT2.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                hasValue = true;
            }
            else if (AdvancedInputDataViewModelT3.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                hasValue = true;
            }
            else if (AdvancedInputDataViewModelT4.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                hasValue = true;
            }
            else if (AdvancedInputDataViewModelT5.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                hasValue = true;
            }
            else if (AdvancedInputDataViewModelT6.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                hasValue = true;
            }
            else if (AdvancedInputDataViewModelT7.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                hasValue = true;
            }
            else if (AdvancedInputDataViewModelT8.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                hasValue = true;
            }
            // False when every X value in all eight grids is empty or non-numeric.
            return hasValue;
        }
        
        /// <summary>
        /// To check whether any Advanced Grid Input with a header contains a data error.
        /// </summary>
        private bool CheckGridHasDataError
        {
            get
            {
                // Runs the same grid checks as ContainsDataError but leaves out the density,
                // temperature and concentration view models. This lets AddNewClick add rows while
                // those settings are invalid.
                bool hasDataError = false;
                if (string.Compare(AdvancedInputDataViewModelT1.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT1.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT2.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT2.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT3.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT3.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT4.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT4.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT5.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT5.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT6.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT6.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT7.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT7.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                if (string.Compare(AdvancedInputDataViewModelT8.IDReference.Label, Properties.Resources.BlankHeader) != 0)
                {
                    if (this.AdvancedInputDataViewModelT8.ContainsDataError)
                    {
                        hasDataError = true;
                    }
                }
                // True if any grid with a non-blank header reports a data error.
                return hasDataError;
            }
        }

        private void PasteFromClipBoard(object sender, PasteEventArgs e)
        {
            // The sender is the grid whose paste event fired. e.Param names the target column and
            // e.StartingRowIndex the first row, and both are passed through unchanged.
            DataGridViewModel advanced = sender as DataGridViewModel;
            CopyClipBoardTextToGrid(advanced, e.Param, e.StartingRowIndex);
        }

        /// <summary>
        /// Copy Data from Clipboard, filling data to input
        /// </summary>
        private void CopyClipBoardTextToGrid(DataGridViewModel gridViewModel, string columnToAssign, int rowIndex)
        {
            // Reads plain text from the WPF clipboard, which must be accessed from an STA thread
            // such as the UI thread.
            string copyBuffer = System.Windows.Clipboard.GetText(System.Windows.TextDataFormat.Text);
            ColumnName column;
            // A column parameter of "ev" in any letter case targets Y values. Any other value,
            // null included, targets X values.
            if (string.Compare(columnToAssign, "ev", true) == 0)            
            {
                column = ColumnName.yValue;
            }
            else
            {
                column = ColumnName.xValue;
            }
            // An empty clipboard leaves every grid untouched.
            if (string.IsNullOrEmpty(copyBuffer))
            {
                return;
            }
            // Drops one trailing line break, so text that ends with a newline does not create a
            // final empty row. For example, "1\r\n2\r\n" becomes "1\r\n2" and splits into two
            // lines.
            int index = copyBuffer.LastIndexOf(Environment.NewLine);
            if (index > -1 && index + Environment.NewLine.Length == copyBuffer.Length)
            {
                copyBuffer = copyBuffer.Substring(0, copyBuffer.Length - Environment.NewLine.Length);
            }
            // Splitting on Environment.NewLine keeps empty lines in the middle. Each line maps to
            // one grid row.
            string[] lines = copyBuffer.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++)
            {
                string[] fields;
                string line = lines[i];
                // Tabs separate the cells of a line. At most the first two fields are used below.
                fields = line.Split('\t');
                if (fields != null)
                {
                    DataPairViewModel pairViewModel;
                    int rowToAssign;
                    // StartingRowIndex 2 with three lines fills rows 2, 3 and 4. A start of -1
                    // adds one extra, so the same three lines fill rows 0, 1 and 2.
                    if (rowIndex > -1)
                    {
                        rowToAssign = i + rowIndex;
                    }
                    else
                    {
                        rowToAssign = i + rowIndex + 1;
                    }

                    // Rows that already exist are overwritten in place. A row past the end is
                    // appended to the target grid.
                    if (rowToAssign < gridViewModel.DataCollection.Count)
                    {
                        pairViewModel = gridViewModel.DataCollection[rowToAssign];
                    }
                    else
                    {
                        // A pasted row is created with empty X and Y text and no DensityUnit
                        // assigned, unlike the rows FillData creates.
                        pairViewModel = new DataPairViewModel() { XValue = string.Empty, YValue = string.Empty };
                        gridViewModel.DataCollection.Add(pairViewModel);
                        // Each other grid, told apart by IDReferenceVM.ID, receives one blank row
                        // for every row appended to the target. For example, pasting four lines at
                        // row 0 into grids of one row each appends three rows to the target and
                        // three blank rows to each of the other seven.
                        if (gridViewModel.IDReferenceVM.ID != AdvancedInputDataViewModelT1.IDReferenceVM.ID)
                        {
                            FillData(0, AdvancedInputDataViewModelT1);
                        }
                        if (gridViewModel.IDReferenceVM.ID != AdvancedInputDataViewModelT2.IDReferenceVM.ID)
                        {
                            FillData(1, AdvancedInputDataViewModelT2);
                        }
                        if (gridViewModel.IDReferenceVM.ID != AdvancedInputDataViewModelT3.IDReferenceVM.ID)
                        {
                            FillData(2, AdvancedInputDataViewModelT3);
                        }
                        if (gridViewModel.IDReferenceVM.ID != AdvancedInputDataViewModelT4.IDReferenceVM.ID)
                        {
                            FillData(3, AdvancedInputDataViewModelT4);
                        }
                        if (gridViewModel.IDReferenceVM.ID != AdvancedInputDataViewModelT5.IDReferenceVM.ID)
                        {
                            FillData(4, AdvancedInputDataViewModelT5);
                        }
                        if (gridViewModel.IDReferenceVM.ID != AdvancedInputDataViewModelT6.IDReferenceVM.ID)
                        {
                            FillData(5, AdvancedInputDataViewModelT6);
                        }
                        if (gridViewModel.IDReferenceVM.ID != AdvancedInputDataViewModelT7.IDReferenceVM.ID)
                        {
                            FillData(6, AdvancedInputDataViewModelT7);
                        }
                        if (gridViewModel.IDReferenceVM.ID != AdvancedInputDataViewModelT8.IDReferenceVM.ID)
                        {
                            FillData(7, AdvancedInputDataViewModelT8);
                        }
                    }

                    // The first field of the line goes into the column chosen from the paste
                    // parameter.
                    if (column == ColumnName.yValue)
                    {
                        pairViewModel.YValue = fields[0];
                    }
                    else
                    {
                        pairViewModel.XValue = fields[0];
                    }
                    // With a start of zero or more on the Y column, a second tab field fills X in
                    // the same row, so a two-column copy lands as Y then X. From a -1 start or on
                    // the X column, extra fields are ignored.
                    if (rowIndex > -1)
                    {
                        if (column == ColumnName.yValue)
                        {
                            if (fields.Length > 1)
                            {
                                pairViewModel.XValue = fields[1];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convert density values and assign to collection
        /// </summary>
        public void ConvertDensityValues(UnitChangeEventArgs densityUnit)
        {
            // Each grid's collection is read, its pairs are converted from OldUnit to NewUnit, and
            // the result is written back through the property so the grid's
            // AdvancedInputCollection setter runs with the converted data.
            AdvancedInputCollection advCol = AdvancedInputDataViewModelT1.AdvancedInputCollection;
            advCol.DataCollection = ConversionUtility.ToListPairAnotherDisplayUnit(advCol.DataCollection, densityUnit.OldUnit, densityUnit.NewUnit, 0);
            AdvancedInputDataViewModelT1.AdvancedInputCollection = advCol;

            // Grids 2 to 8 are converted the same way. Each grid is handled on its own, so the
            // order does not affect the result.
            AdvancedInputCollection advCol2 = AdvancedInputDataViewModelT2.AdvancedInputCollection;
            advCol2.DataCollection = ConversionUtility.ToListPairAnotherDisplayUnit(advCol2.DataCollection, densityUnit.OldUnit, densityUnit.NewUnit, 0);
            AdvancedInputDataViewModelT2.AdvancedInputCollection = advCol2;

            AdvancedInputCollection advCol3 = AdvancedInputDataViewModelT3.AdvancedInputCollection;
            advCol3.DataCollection = ConversionUtility.ToListPairAnotherDisplayUnit(advCol3.DataCollection, densityUnit.OldUnit, densityUnit.NewUnit, 0);
            AdvancedInputDataViewModelT3.AdvancedInputCollection = advCol3;

            AdvancedInputCollection advCol4 = AdvancedInputDataViewModelT4.AdvancedInputCollection;
            advCol4.DataCollection = ConversionUtility.ToListPairAnotherDisplayUnit(advCol4.DataCollection, densityUnit.OldUnit, densityUnit.NewUnit, 0);
            AdvancedInputDataViewModelT4.AdvancedInputCollection = advCol4;

            AdvancedInputCollection advCol5 = AdvancedInputDataViewModelT5.AdvancedInputCollection;
            advCol5.DataCollection = ConversionUtility.ToListPairAnotherDisplayUnit(advCol5.DataCollection, densityUnit.OldUnit, densityUnit.NewUnit, 0);
            AdvancedInputDataViewModelT5.AdvancedInputCollection = advCol5;

            AdvancedInputCollection advCol6 = AdvancedInputDataViewModelT6.AdvancedInputCollection;
            advCol6.DataCollection = ConversionUtility.ToListPairAnotherDisplayUnit(advCol6.DataCollection, densityUnit.OldUnit, densityUnit.NewUnit, 0);
            AdvancedInputDataViewModelT6.AdvancedInputCollection = advCol6;

            AdvancedInputCollection advCol7 = AdvancedInputDataViewModelT7.AdvancedInputCollection;
            advCol7.DataCollection = ConversionUtility.ToListPairAnotherDisplayUnit(advCol7.DataCollection, densityUnit.OldUnit, densityUnit.NewUnit, 0);
            AdvancedInputDataViewModelT7.AdvancedInputCollection = advCol7;

            AdvancedInputCollection advCol8 = AdvancedInputDataViewModelT8.AdvancedInputCollection;
            advCol8.DataCollection = ConversionUtility.ToListPairAnotherDisplayUnit(advCol8.DataCollection, densityUnit.OldUnit, densityUnit.NewUnit, 0);
            AdvancedInputDataViewModelT8.AdvancedInputCollection = advCol8;
        }

        /// <summary>
        /// Convert temperature and create new headers.
        /// </summary>
        public void ConvertTemperatureValues(UnitChangeEventArgs temperatureUnit)
        {
            // Headers are converted first. The reference temperature and the operating range are
            // then recomputed from the TemperatureSettings values in the old unit.
            this.ConvertTemperatureHeader(temperatureUnit.OldUnit, temperatureUnit.NewUnit);
            TemperatureSettings tempSettings = this.TemperatureVM.TemperatureSettings;
            // Each display field is cleared before its conversion, so a NaN result leaves it empty
            // instead of showing a number in the old unit.
            this.TemperatureVM.ReferenceTemp = string.Empty;
            float result;
            result = ConversionUtility.ToAnotherDisplayUnit(tempSettings.ReferenceTemperature, temperatureUnit.OldUnit, temperatureUnit.NewUnit);
            if (float.IsNaN(result) == false)
            {
                // The reference temperature keeps up to five decimals, for example "293.15".
                this.TemperatureVM.ReferenceTemp = result.ToString("0.#####");
            }
            this.TemperatureVM.OperatingRangeMin = string.Empty;
            result = ConversionUtility.ToAnotherDisplayUnit(tempSettings.TemperatureRange.Minimum, temperatureUnit.OldUnit, temperatureUnit.NewUnit);
            if (float.IsNaN(result) == false)
            {
                // Range limits keep at most one decimal: 212.36 becomes "212.4" and 100.0 becomes
                // "100".
                this.TemperatureVM.OperatingRangeMin = result.ToString("0.#");
            }
            this.TemperatureVM.OperatingRangeMax = string.Empty;
            result = ConversionUtility.ToAnotherDisplayUnit(tempSettings.TemperatureRange.Maximum, temperatureUnit.OldUnit, temperatureUnit.NewUnit);
            if (float.IsNaN(result) == false)
            {
                this.TemperatureVM.OperatingRangeMax = result.ToString("0.#");
            }
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// Lets the host check by handler method name, ignoring case, before it subscribes, so the
        /// same handler is not added twice. Returns false when the event has no subscribers.
        /// </summary>
        public bool IsEventDensityUnitChangedRegistered(string methodName)
        {
            // The null-conditional call yields null when nothing is subscribed, and the null case
            // is handled below.
            var invokeList = DensityUnitChangeEvent?.GetInvocationList();
            // Only the method name is compared, so a handler with that name on any target object
            // counts as registered.
            if (invokeList != null && invokeList.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same lookup for TemperatureUnitChangeEvent, again by method name and ignoring case.
        /// </summary>
        public bool IsEventTemperatureUnitChangedRegistered(string methodName)
        {
            // Null when there are no subscribers, in which case the method returns false.
            var invokeList = TemperatureUnitChangeEvent?.GetInvocationList();
            if (invokeList != null && invokeList.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// DensityViewModel UnitChange event is passed to the class that hosts this ViewModel.
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> DensityUnitChangeEvent;
        /// <summary>
        /// TemperatureViewModel UnitChange event is passed to the class that hosts this ViewModel.
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> TemperatureUnitChangeEvent;
        #endregion
    }
}
