/*
 * Backs an advanced concentration input form made of eight parallel data grids, each headed by an
 * ID reference label, together with shared density, temperature and concentration unit view
 * models. The grids are created lazily with the current density and temperature unit keys, and the
 * add, delete and paste paths apply row changes across all eight grids so their rows stay lined up
 * by index. AdvancedRequestModel packs the unit settings and every grid's collection into one
 * request when read, and unpacks them when written, bringing each grid's unit keys in line first.
 * Unit changes raised by the density and temperature view models are re-raised as this class's own
 * events, and callers then run ConvertDensityValues or ConvertTemperatureValues to rewrite
 * headers, data and ranges into the new unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct4.UI.Concentration.Standard;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// AdvancedInputViewModel
    /// </summary>
    public class AdvancedInputViewModel : ViewModelBase
    {
        #region Internal Variables

        /// <summary>
        /// Variable for advanced request model
        /// </summary>
        private AdvancedRequestModel mAdvancedRequestModel;
        /// <summary>
        /// Variable for input ViewModel
        /// </summary>
        private InputViewModel mInputViewModel;
        /// <summary>
        /// Variable for temperature viewmodel
        /// </summary>
        private TemperatureViewModel mTemperatureVM;
        /// <summary>
        /// Variable for density viewmodel
        /// </summary>
        private DensityViewModel mDensityVM;
        /// <summary>
        /// Variable for concentration viewmodel
        /// </summary>
        private ConcentrationViewModel mConcentrationVM;
        /// <summary>
        /// Instance of the add new click command
        /// </summary>
        private ICommand mAddNewClick;
        /// <summary>
        /// Handles visibility of the AddNewItem option
        /// </summary>
        private bool mIsNewItemVisible = true;
        /// <summary>
        /// Gets or sets the boolean value for managing focus
        /// </summary>
        private bool mIsFocused;
        /// <summary>
        /// Variable for data grid viewmodel
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT1;
        /// <summary>
        /// Variable for substance name
        /// </summary>
        private string mSubstanceName = string.Empty;
        /// <summary>
        /// Variable for the input instruction guide
        /// </summary>
        private string mInputInstructionGuide;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedInputViewModel" /> class.
        /// </summary>
        public AdvancedInputViewModel()
        {
            // Runs first so that all eight grids, and through them DensityVM and TemperatureVM,
            // exist before anything else reads them; each grid starts with one blank row.
            InitilializeViewModel();

            // Fills the "{0}" placeholder of the resource guide text with zero formatted to three
            // decimal places by ConversionUtility and wrapped in double quotes, so the hint shows
            // the number format the grid expects.
            InputInstructionGuide = Properties.Resources.AdvancedInputGuide.Replace("{0}",
                                  "\"" + ConversionUtility.ToStringWithFixedDP(0f, 3) + "\"");
        }

        #region Events

        /// <summary>
        /// The density unit changed event.
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> DensityUnitChangeEvent;

        /// <summary>
        /// The temperature unit changed event.
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> TemperatureUnitChangeEvent;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the input instruction guide.
        /// Gives the instruction for data input to form.
        /// </summary>
        public string InputInstructionGuide
        {
            get { return mInputInstructionGuide; }
            // Raises PropertyChanged on every assignment, even when the text is unchanged, so
            // bound views refresh each time the guide is set.
            set { mInputInstructionGuide = value; OnPropertyChanged("InputInstructionGuide"); }
        }

        /// <summary>
        /// Gets command fot the Row deletion
        /// </summary>
        public ICommand DeleteRow
        {
            // The command is built once on first read and cached in mDeleteRow, so later bindings
            // share the same RelayCommand instance.
            get
            {
                if (mDeleteRow == null)
                {
                    // The command parameter is expected to be the row item itself; a null
                    // parameter does nothing.
                    mDeleteRow = new RelayCommand(x =>
                    {
                        if (x != null)
                        {
                            try
                            {
                                // The row's position is looked up only in the first grid and that
                                // same index is then removed from all eight, which relies on the
                                // grids keeping the same row order and count.
                                var rowIndex = AdvancedInputDataViewModelT1.DataCollection.IndexOf(x as DataPairViewModel);
                                // If the item is not in the first grid, IndexOf gives -1 and
                                // RemoveAt inside DeleteInput throws; that exception is caught and
                                // logged there, so no grid loses a row.
                                DeleteInput(rowIndex);
                            }
                            catch (Exception ex)
                            {
                                // Failures while finding or removing the row are logged rather
                                // than thrown, so the UI command never surfaces an exception.
                                LoggerUtility.Log(ex.Message, ex.StackTrace);
                            }
                        }
                    });
                }

                return mDeleteRow;
            }
        }

        /// <summary>
        /// Instance of the Command for triggering Enter from column headers of the grid
        /// </summary>
        public ICommand HeaderEnterClick
        {
            // Built on first read and cached in mHeaderEnterClick, like the delete command.
            get
            {
                if (mHeaderEnterClick == null)
                {
                    mHeaderEnterClick = new RelayCommand(x =>
                    {
                        if (x != null)
                        {
                            // The parameter is expected to be the grid whose column header was
                            // confirmed with Enter.
                            var dtViewModel = x as DataGridViewModel;
                            // The header state and the duplicate flag are cleared before the
                            // duplicate check, so a header that is no longer a duplicate does not
                            // keep a stale mark.
                            dtViewModel.ResetHeader();
                            dtViewModel.IDReferenceVM.IsDuplicate = false;

                            // Gathers the header reference view models of the grids through
                            // GetAllIDReferenceVM for the comparison below.
                            var lstVM = GetAllIDReferenceVM();
                            // With one reference or none there is nothing to compare against, so
                            // the duplicate check is skipped.
                            if (lstVM.Count > 1)
                            {
                                // A header that already has a data error is not checked for
                                // duplicates, so only one problem is flagged on it at a time.
                                if (!dtViewModel.IDReferenceVM.ContainsDataError)
                                {
                                    // Compares this grid's header temperature against the gathered
                                    // references and lets the grid mark itself as a duplicate.
                                    dtViewModel.CheckDuplicateTemperature(lstVM);
                                }
                            }
                        }
                    });
                }

                return mHeaderEnterClick;
            }
        }

        /// <summary>
        /// gets DataGridViewModel1
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT1
        {
            get
            {
                // Lazy creation: the first grid is built on first access with the density and
                // temperature unit keys current at that moment, and its header starts with ID 1
                // and label "10".
                if (mAdvancedInputDataViewModelT1 == null)
                {
                    mAdvancedInputDataViewModelT1 = new DataGridViewModel()
                                                          {
                                                              DensityUnit = DensityVM.Unit.UnitKey,
                                                              TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                                                              IDReference = new IDReference() { ID = 1, Label = "10" }
                                                          };

                    // The registration check stops the paste handler from being added twice, which
                    // would otherwise paste the clipboard into the grid twice per paste.
                    if (!mAdvancedInputDataViewModelT1.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT1.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }

                return mAdvancedInputDataViewModelT1;
            }

            // A null value is ignored, so the property never returns to null once set and the
            // getter never rebuilds a replacement grid.
            set
            {
                if (value != null)
                {
                    mAdvancedInputDataViewModelT1 = value;

                    // An incoming grid may already carry this handler; checking by name avoids a
                    // second subscription.
                    if (!mAdvancedInputDataViewModelT1.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT1.PasteFromClipboardEvent += PasteFromClipBoard;
                    }

                    // Notification is raised only for a real, non-null assignment.
                    OnPropertyChanged("AdvancedInputDataViewModelT1");
                }
            }
        }

        /// <summary>
        /// Variable for data grid viewmodel
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT2;

        /// <summary>
        /// gets DataGridViewModel1
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT2
        {
            get
            {
                // The second grid is built like the first but its header starts with ID 2 and
                // label "20".
                if (mAdvancedInputDataViewModelT2 == null)
                {
                    mAdvancedInputDataViewModelT2 = new DataGridViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey,
                        TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                        IDReference = new IDReference() { ID = 2, Label = "20" }
                    };

                    // Same single-subscription guard for the paste handler as on the first grid.
                    if (!mAdvancedInputDataViewModelT2.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT2.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }

                return mAdvancedInputDataViewModelT2;
            }

            set
            {
                // Null is ignored here too, keeping the backing field non-null after construction.
                if (value != null)
                {
                    mAdvancedInputDataViewModelT2 = value;

                    if (!mAdvancedInputDataViewModelT2.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT2.PasteFromClipboardEvent += PasteFromClipBoard;
                    }

                    OnPropertyChanged("AdvancedInputDataViewModelT2");
                }
            }
        } 

        /// <summary>
        /// Variable for data grid viewmodel
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT3;

        /// <summary>
        /// gets DataGridViewModel1
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT3
        {
            get
            {
                // Grids three to eight start with their header set to the blank-header resource
                // text; the error checks below skip a grid while its label still equals that text.
                if (mAdvancedInputDataViewModelT3 == null)
                {
                    mAdvancedInputDataViewModelT3 =new DataGridViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey,
                        TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                        IDReference = new IDReference() { ID = 3, Label = Properties.Resources.BlankHeader }
                    };

                    // Same single-subscription guard for the paste handler.
                    if (!mAdvancedInputDataViewModelT3.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT3.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }

                return mAdvancedInputDataViewModelT3;
            }

            set
            {
                if (value != null)
                {
                    mAdvancedInputDataViewModelT3 = value;

                    if (!mAdvancedInputDataViewModelT3.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT3.PasteFromClipboardEvent += PasteFromClipBoard;
                    }

                    OnPropertyChanged("AdvancedInputDataViewModelT3");
                }
            }
        }

        /// <summary>
        /// Variable for data grid viewmodel 4
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT4;

        /// <summary>
        /// gets or sets DataGridViewModel4
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT4
        {
            get
            {
                // Fourth grid, ID 4, blank header by default.
                if (mAdvancedInputDataViewModelT4 == null)
                {
                    mAdvancedInputDataViewModelT4 =new DataGridViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey,
                        TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                        IDReference = new IDReference() { ID = 4, Label = Properties.Resources.BlankHeader }
                    };

                    if (!mAdvancedInputDataViewModelT4.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT4.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }

                return mAdvancedInputDataViewModelT4;
            }

            set
            {
                if (value != null)
                {
                    mAdvancedInputDataViewModelT4 = value;

                    if (!mAdvancedInputDataViewModelT4.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT4.PasteFromClipboardEvent += PasteFromClipBoard;
                    }

                    OnPropertyChanged("AdvancedInputDataViewModelT4");
                }
            }
        }

        /// <summary>
        /// Variable for data grid viewmodel5
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT5;

        /// <summary>
        /// gets or sets DataGridViewModel5
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT5
        {
            get
            {
                // Fifth grid, ID 5, blank header by default.
                if (mAdvancedInputDataViewModelT5 == null)
                {
                    mAdvancedInputDataViewModelT5 = new DataGridViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey,
                        TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                        IDReference = new IDReference() { ID = 5, Label = Properties.Resources.BlankHeader }
                    };
                    if (!mAdvancedInputDataViewModelT5.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT5.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }

                return mAdvancedInputDataViewModelT5;
            }

            set
            {
                if (value != null)
                {
                    mAdvancedInputDataViewModelT5 = value;

                    if (!mAdvancedInputDataViewModelT5.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT5.PasteFromClipboardEvent += PasteFromClipBoard;
                    }

                    OnPropertyChanged("AdvancedInputDataViewModelT5");
                }
            }
        }

        /// <summary>
        /// Variable for data grid viewmodel6
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT6;

        /// <summary>
        /// gets or sets DataGridViewModel6
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT6
        {
            get
            {
                // Sixth grid, ID 6, blank header by default.
                if (mAdvancedInputDataViewModelT6 == null)
                {
                    mAdvancedInputDataViewModelT6 = new DataGridViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey,
                        TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                        IDReference = new IDReference() { ID = 6, Label = Properties.Resources.BlankHeader }
                    };
                    if (!mAdvancedInputDataViewModelT6.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT6.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }

                return mAdvancedInputDataViewModelT6;
            }

            set
            {
                if (value != null)
                {
                    mAdvancedInputDataViewModelT6 = value;

                    if (!mAdvancedInputDataViewModelT6.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT6.PasteFromClipboardEvent += PasteFromClipBoard;
                    }

                    OnPropertyChanged("AdvancedInputDataViewModelT6");
                }
            }
        }

        /// <summary>
        /// Variable for data grid viewmodel7
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT7;

        /// <summary>
        /// gets or sets DataGridViewModel7
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT7
        {
            get
            {
                // Seventh grid, ID 7, blank header by default.
                if (mAdvancedInputDataViewModelT7 == null)
                {
                    mAdvancedInputDataViewModelT7 = new DataGridViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey,
                        TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                        IDReference = new IDReference() { ID = 7, Label = Properties.Resources.BlankHeader }
                    };
                    if (!mAdvancedInputDataViewModelT7.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT7.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }

                return mAdvancedInputDataViewModelT7;
            }

            set
            {
                if (value != null)
                {
                    mAdvancedInputDataViewModelT7 = value;

                    if (!mAdvancedInputDataViewModelT7.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT7.PasteFromClipboardEvent += PasteFromClipBoard;
                    }

                    OnPropertyChanged("AdvancedInputDataViewModelT7");
                }
            }
        }

        /// <summary>
        /// Variable for data grid viewmodel8
        /// </summary>
        private DataGridViewModel mAdvancedInputDataViewModelT8;

        /// <summary>
        /// gets or sets DataGridViewModel8
        /// </summary>
        public DataGridViewModel AdvancedInputDataViewModelT8
        {
            get
            {
                // Eighth grid, ID 8, blank header by default.
                if (mAdvancedInputDataViewModelT8 == null)
                {
                    mAdvancedInputDataViewModelT8 = new DataGridViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey,
                        TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                        IDReference = new IDReference() { ID = 8, Label = Properties.Resources.BlankHeader }
                    };

                    if (!mAdvancedInputDataViewModelT8.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT8.PasteFromClipboardEvent += PasteFromClipBoard;
                    }
                }

                return mAdvancedInputDataViewModelT8;
            }

            set
            {
                if (value != null)
                {
                    mAdvancedInputDataViewModelT8 = value;

                    if (!mAdvancedInputDataViewModelT8.IsEventHandlerRegistered("PasteFromClipBoard"))
                    {
                        mAdvancedInputDataViewModelT8.PasteFromClipboardEvent += PasteFromClipBoard;
                    }

                    OnPropertyChanged("AdvancedInputDataViewModelT8");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Substance Name
        /// </summary>
        public string SubstanceName
        {
            // Holds the substance name text; the setter notifies on every assignment.
            get { return mSubstanceName; }
            set { mSubstanceName = value; OnPropertyChanged("SubstanceName"); }
        }

        /// <summary>
        /// Gets or sets the Density view model
        /// </summary>
        public DensityViewModel DensityVM
        {
            get
            {
                // Created on first access; the grids read DensityVM.Unit.UnitKey while being
                // built, so this getter runs before any grid exists.
                if (mDensityVM == null)
                {
                    mDensityVM = new DensityViewModel();

                    // The handler is attached once so unit changes are forwarded through
                    // DensityUnitChangeEvent a single time.
                    if (!mDensityVM.IsEventUnitChangedRegistered("DensityVM_UnitChangeEvent"))
                    {
                        mDensityVM.UnitChange += DensityVM_UnitChangeEvent;
                    }
                }

                return mDensityVM;
            }

            set
            {
                if (value != null)
                {
                    // A replacement view model gets the forwarding handler attached if it does not
                    // already have it; null assignments are ignored.
                    mDensityVM = value;

                    if (!mDensityVM.IsEventUnitChangedRegistered("DensityVM_UnitChangeEvent"))
                    {
                        mDensityVM.UnitChange += DensityVM_UnitChangeEvent;
                    }

                    OnPropertyChanged("DensityVM");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Temperature view model
        /// </summary>
        public TemperatureViewModel TemperatureVM
        {
            get
            {
                // Created on first access, which the grid getters trigger when they read
                // TemperatureVM.Unit.UnitKey.
                if (mTemperatureVM == null)
                {
                    mTemperatureVM = new TemperatureViewModel();

                    // The single-registration guard keeps temperature unit changes from being
                    // forwarded twice.
                    if (!mTemperatureVM.IsEventUnitChangedRegistered("TemperatureVM_UnitChangeEvent"))
                    {
                        mTemperatureVM.UnitChange += TemperatureVM_UnitChangeEvent;
                    }
                }

                return mTemperatureVM;
            }

            set
            {
                if (value != null)
                {
                    mTemperatureVM = value;

                    if (!mTemperatureVM.IsEventUnitChangedRegistered("TemperatureVM_UnitChangeEvent"))
                    {
                        mTemperatureVM.UnitChange += TemperatureVM_UnitChangeEvent;
                    }

                    OnPropertyChanged("TemperatureVM");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Concentration view model
        /// </summary>
        public ConcentrationViewModel ConcentrationVM
        {
            get
            {
                // Created on first access; it carries no unit-change forwarding, unlike the
                // density and temperature view models.
                if (mConcentrationVM == null)
                {
                    mConcentrationVM = new ConcentrationViewModel();
                }

                return mConcentrationVM;
            }

            set
            {
                if (value != null)
                {
                    mConcentrationVM = value;
                    OnPropertyChanged("ConcentrationVM");
                }
            }
        }

        /// <summary>
        /// Gets command to Add new entry to the List
        /// </summary>
        public ICommand AddNewClick
        {
            get
            {
                if (mAddNewClick == null)
                {
                    // Adds one blank row to every grid so the rows stay lined up by index.
                    mAddNewClick = new RelayCommand(x =>
                    {
                        // Rows are added only when no grid with a named header has a data error,
                        // so a user cannot move on while invalid data is shown.
                        if (CheckGridHasDataError == false)
                        {
                            // Hides the add-new option once a row has been added.
                            IsNewItemVisible = false;
                            // The first argument of FillData does not change what is added; every
                            // grid gets the same blank row carrying the current density and
                            // temperature unit keys.
                            FillData(0, AdvancedInputDataViewModelT1);
                            FillData(1, AdvancedInputDataViewModelT2);
                            FillData(2, AdvancedInputDataViewModelT3);
                            FillData(3, AdvancedInputDataViewModelT4);
                            FillData(4, AdvancedInputDataViewModelT5);
                            FillData(5, AdvancedInputDataViewModelT6);
                            FillData(6, AdvancedInputDataViewModelT7);
                            FillData(7, AdvancedInputDataViewModelT8);
                        }
                        return;
                    });
                }

                return mAddNewClick;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether New item has to be visible or not
        /// </summary>
        public bool IsNewItemVisible
        {
            // Bound flag for the add-new option; it starts true and AddNewClick sets it false.
            get { return mIsNewItemVisible; }
            set { mIsNewItemVisible = value; OnPropertyChanged("IsNewItemVisible"); }
        }

        /// <summary>
        /// Gets or sets the boolean value of mIsFocused
        /// </summary>
        public bool IsFocused
        {
            // Bound flag for focus; the setter raises PropertyChanged on every assignment.
            get { return mIsFocused; }
            set { mIsFocused = value; OnPropertyChanged("IsFocused"); }
        }

        /// <summary>
        /// Gets or sets viewmodel of input view
        /// </summary>
        public InputViewModel InputViewModel
        {
            get
            {
                // Created on first access; unlike most setters here, assigning null is accepted
                // and the next read builds a new instance.
                if (mInputViewModel == null)
                {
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
        /// Gets or sets advanced request model
        /// </summary>
        public AdvancedRequestModel AdvancedRequestModel
        {
            get
            {
                // The request object is kept and reused; every read refreshes its contents from
                // the live view models rather than returning a stored snapshot.
                if (mAdvancedRequestModel == null)
                {
                    mAdvancedRequestModel = new AdvancedRequestModel();
                }

                // Copies the current density, temperature and concentration settings into the
                // request, so edits made in those view models are included whenever the model is
                // read.
                mAdvancedRequestModel.ConcentrationSettings.DensitySettings = DensityVM.DensitySettings;
                mAdvancedRequestModel.ConcentrationSettings.TemperatureSettings = TemperatureVM.TemperatureSettings;
                mAdvancedRequestModel.ConcentrationSettings.ConcentrationUnitSettings = ConcentrationVM.ConcentrationUnitSettings;
                // Reads the backing fields directly rather than the properties; they are non-null
                // because the constructor touched all eight grid properties.
                mAdvancedRequestModel.AdvancedDataCollection1 = mAdvancedInputDataViewModelT1.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection2 = mAdvancedInputDataViewModelT2.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection3 = mAdvancedInputDataViewModelT3.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection4 = mAdvancedInputDataViewModelT4.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection5 = mAdvancedInputDataViewModelT5.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection6 = mAdvancedInputDataViewModelT6.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection7 = mAdvancedInputDataViewModelT7.AdvancedInputCollection;
                mAdvancedRequestModel.AdvancedDataCollection8 = mAdvancedInputDataViewModelT8.AdvancedInputCollection;
                // The returned object is the same instance on each read, so holding it and reading
                // again later shows the newer values.
                return mAdvancedRequestModel;
            }
            set
            {
                // The incoming model is stored and used directly; its settings are pushed into the
                // unit view models before any grid is touched.
                mAdvancedRequestModel = value;
                // Settings are assigned first so that the Unit.UnitKey values compared below
                // reflect the loaded model rather than the previous units.
                DensityVM.DensitySettings = mAdvancedRequestModel.ConcentrationSettings.DensitySettings;
                TemperatureVM.TemperatureSettings = mAdvancedRequestModel.ConcentrationSettings.TemperatureSettings;
                ConcentrationVM.ConcentrationUnitSettings = mAdvancedRequestModel.ConcentrationSettings.ConcentrationUnitSettings;

                // Each grid's temperature unit key is set only when it differs from the view
                // model's, so an unchanged key is not reassigned.
                if (mAdvancedInputDataViewModelT1.TemperatureUnitKey != TemperatureVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT1.TemperatureUnitKey = TemperatureVM.Unit.UnitKey;
                }
                // The density unit key follows the same compare-then-assign pattern.
                if (mAdvancedInputDataViewModelT1.DensityUnit != DensityVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT1.DensityUnit = DensityVM.Unit.UnitKey;
                }
                // The collection is handed to the grid only after its unit keys match the loaded
                // settings, so the grid holds the loaded data under the loaded units.
                mAdvancedInputDataViewModelT1.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection1;

                // Second grid: same unit key sync, then its collection.
                if (mAdvancedInputDataViewModelT2.TemperatureUnitKey != TemperatureVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT2.TemperatureUnitKey = TemperatureVM.Unit.UnitKey;
                }
                if (mAdvancedInputDataViewModelT2.DensityUnit != DensityVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT2.DensityUnit = DensityVM.Unit.UnitKey;
                }
                mAdvancedInputDataViewModelT2.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection2;

                // Third grid: same unit key sync, then its collection.
                if (mAdvancedInputDataViewModelT3.TemperatureUnitKey != TemperatureVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT3.TemperatureUnitKey = TemperatureVM.Unit.UnitKey;
                }
                if (mAdvancedInputDataViewModelT3.DensityUnit != DensityVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT3.DensityUnit = DensityVM.Unit.UnitKey;
                }
                mAdvancedInputDataViewModelT3.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection3;

                // Fourth grid: same unit key sync, then its collection.
                if (mAdvancedInputDataViewModelT4.TemperatureUnitKey != TemperatureVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT4.TemperatureUnitKey = TemperatureVM.Unit.UnitKey;
                }
                if (mAdvancedInputDataViewModelT4.DensityUnit != DensityVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT4.DensityUnit = DensityVM.Unit.UnitKey;
                }
                mAdvancedInputDataViewModelT4.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection4;

                // Fifth grid: same unit key sync, then its collection.
                if (mAdvancedInputDataViewModelT5.TemperatureUnitKey != TemperatureVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT5.TemperatureUnitKey = TemperatureVM.Unit.UnitKey;
                }
                if (mAdvancedInputDataViewModelT5.DensityUnit != DensityVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT5.DensityUnit = DensityVM.Unit.UnitKey;
                }
                mAdvancedInputDataViewModelT5.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection5;

                // Sixth grid: same unit key sync, then its collection.
                if (mAdvancedInputDataViewModelT6.TemperatureUnitKey != TemperatureVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT6.TemperatureUnitKey = TemperatureVM.Unit.UnitKey;
                }
                if (mAdvancedInputDataViewModelT6.DensityUnit != DensityVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT6.DensityUnit = DensityVM.Unit.UnitKey;
                }
                mAdvancedInputDataViewModelT6.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection6;

                // Seventh grid: same unit key sync, then its collection.
                if (mAdvancedInputDataViewModelT7.TemperatureUnitKey != TemperatureVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT7.TemperatureUnitKey = TemperatureVM.Unit.UnitKey;
                }
                if (mAdvancedInputDataViewModelT7.DensityUnit != DensityVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT7.DensityUnit = DensityVM.Unit.UnitKey;
                }
                mAdvancedInputDataViewModelT7.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection7;

                // Eighth grid: same unit key sync, then its collection.
                if (mAdvancedInputDataViewModelT8.TemperatureUnitKey != TemperatureVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT8.TemperatureUnitKey = TemperatureVM.Unit.UnitKey;
                }
                if (mAdvancedInputDataViewModelT8.DensityUnit != DensityVM.Unit.UnitKey)
                {
                    mAdvancedInputDataViewModelT8.DensityUnit = DensityVM.Unit.UnitKey;
                }
                mAdvancedInputDataViewModelT8.AdvancedInputCollection = mAdvancedRequestModel.AdvancedDataCollection8;
                // Raised once after all eight grids are loaded, so listeners see a fully applied
                // model.
                OnPropertyChanged("AdvancedRequestModel");
            }
        }

        /// <summary>
        /// Gets a value indicating whether any settings or data points have DataError
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                // Combines errors from the three unit view models with those of every grid whose
                // header is not blank; any single error makes the result true.
                var hasErrors = false;

                // Errors in the density, temperature and concentration settings count regardless
                // of which grids are in use.
                if (DensityVM.ContainsDataError)
                {
                    hasErrors = true;
                }

                if (TemperatureVM.ContainsDataError)
                {
                    hasErrors = true;
                }

                if (ConcentrationVM.ContainsDataError)
                {
                    hasErrors = true;
                }

                // The header label is compared to the blank-header text ignoring case; a grid
                // still showing the blank header is treated as unused and its cell errors are
                // ignored.
                if (string.Compare(AdvancedInputDataViewModelT1.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT1.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT2.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT2.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT3.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT3.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT4.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT4.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT5.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT5.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT6.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT6.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT7.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT7.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT8.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT8.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                // Returns false only when every check above found no error.
                return hasErrors;
            }
        }

        #endregion

        #region InitilializeViewModel

        /// <summary>
        /// Initilialize the view model with default value
        /// </summary>
        private void InitilializeViewModel()
        {
            // Sets a default on the temperature settings' common settings before any rows are
            // created.
            TemperatureVM.TemperatureSettings.CommonSettings.MassFlowAccuracy = 0.1f;
            // Each grid gets one blank row, so the form opens with a single empty line across all
            // eight grids; reading each property here also creates the grid.
            FillData(0, AdvancedInputDataViewModelT1);
            FillData(0, AdvancedInputDataViewModelT2);
            FillData(0, AdvancedInputDataViewModelT3);
            FillData(0, AdvancedInputDataViewModelT4);
            FillData(0, AdvancedInputDataViewModelT5);
            FillData(0, AdvancedInputDataViewModelT6);
            FillData(0, AdvancedInputDataViewModelT7);
            FillData(0,AdvancedInputDataViewModelT8);
        }


        #endregion

        #region Methods

        /// <summary>
        /// get all added temeprature reference values
        /// </summary>
        /// <returns>list of the idreferencevm</returns>
        private List<AdvIDReferenceViewModel> GetAllIDReferenceVM()
        {
            // Collects the header reference view model of each of the eight grids, in grid order,
            // for duplicate checking.
            var lstVM = new List<AdvIDReferenceViewModel>
                            {
                                AdvancedInputDataViewModelT1.IDReferenceVM, AdvancedInputDataViewModelT2.IDReferenceVM,
                                AdvancedInputDataViewModelT3.IDReferenceVM, AdvancedInputDataViewModelT4.IDReferenceVM,
                                AdvancedInputDataViewModelT5.IDReferenceVM, AdvancedInputDataViewModelT6.IDReferenceVM,
                                AdvancedInputDataViewModelT7.IDReferenceVM, AdvancedInputDataViewModelT8.IDReferenceVM
                            };

            //Removing the blank ones
            lstVM.RemoveAll(x => string.Compare(x.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 1);

            // The list returned is a new one on every call, so callers can filter it without
            // touching the grids.
            return lstVM;
        }

        /// <summary>
        /// list of Command fot the Row deletion
        /// </summary>
        /// <param name="rowIndex">rowIndex to be deleted</param>
        private void DeleteInput(int rowIndex)
        {
            // Exceptions from any removal are caught below, so a failure stops the removal at the
            // grid that threw and leaves the grids after it unchanged.
            try
            {
                // An empty grid is skipped; for a non-empty grid the same index is removed, so a
                // grid shorter than rowIndex + 1 throws and ends the loop.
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
                // Removal failures are logged rather than thrown, matching the DeleteRow command.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to fill the data to the list and assignig it to the AdvancedInputViewModel
        /// </summary>
       /// <param name="index">Index to be added</param>
       /// <param name="dgVM">DataGridViewModel to add new</param>
        private void FillData(int index, DataGridViewModel dgVM)
        {
            // Appends a blank row with empty X and Y text, stamped with the density and
            // temperature unit keys current at call time; the row is always added at the end.
            dgVM.DataCollection.Add(new AdvancedDataPairViewModel
                                            {
                                                DensityUnitKey = DensityVM.Unit.UnitKey,
                                                XValue = string.Empty,                                                    
                                                YValue = string.Empty,
                                                TemperatureUnitKey = TemperatureVM.Unit.UnitKey
                                            });
        }

        /// <summary>
        /// Event that will be triggered whenever temperature unit is changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void TemperatureVM_UnitChangeEvent(object sender, UnitChangeEventArgs e)
        {
            // Re-raises the temperature view model's unit change with this instance as sender and
            // the same arguments; nothing is converted here.
            if (TemperatureUnitChangeEvent != null)
            {
                // Listeners typically respond by calling ConvertTemperatureValues with these
                // arguments, which carry the old and new units.
                TemperatureUnitChangeEvent.Invoke(this, e);
            }
        }

        /// <summary>
        /// Check confirmation trigger for temperature conversion
        /// </summary>
        /// <returns>Outcome of the Trigger for confirmation</returns>
        private bool CheckTriggerTempConfirmation()
        {
            // Returns true as soon as one grid header label parses as a number in the current
            // culture; grids are checked in order and the rest are skipped.
            var isTriggerNeeded = false;
            float temperature;

            // A label of "10" parses, so with the default first header this returns true at the
            // first check.
            if (float.TryParse(AdvancedInputDataViewModelT1.IDReferenceVM.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
            {
                isTriggerNeeded = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT2.IDReferenceVM.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
            {
                isTriggerNeeded = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT3.IDReferenceVM.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
            {
                isTriggerNeeded = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT4.IDReferenceVM.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
            {
                isTriggerNeeded = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT5.IDReferenceVM.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
            {
                isTriggerNeeded = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT6.IDReferenceVM.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
            {
                isTriggerNeeded = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT7.IDReferenceVM.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
            {
                isTriggerNeeded = true;
            }
            else if (float.TryParse(AdvancedInputDataViewModelT8.IDReferenceVM.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
            {
                isTriggerNeeded = true;
            }

            // False means no header holds a numeric temperature, so there is nothing to convert.
            return isTriggerNeeded;
        }

        /// <summary>
        /// Converting Temperature Header
        /// </summary>
        /// <param name="oldUnit">Old unit</param>
        /// <param name="newUnit">New Unit</param>
        /// <param name="isConvert">isConvert value</param>
        private void ConvertTemperatureHeader(EnumUnit oldUnit, EnumUnit newUnit, bool isConvert = true)
        {
            // For each grid, the unit key is switched before the header is rebuilt, so the grid's
            // unit and label change together.
            AdvancedInputDataViewModelT1.TemperatureUnitKey = newUnit;
            // A new IDReference is assigned rather than editing the old one, keeping its ID and
            // replacing only the label with the converted text.
            AdvancedInputDataViewModelT1.IDReference = new IDReference()
                                         {
                                             ID = AdvancedInputDataViewModelT1.IDReference.ID,
                                             Label = ConvertTemperatureValue(AdvancedInputDataViewModelT1.IDReference.Label, oldUnit, newUnit, isConvert)
                                         };

            // Second grid header: same rebuild.
            AdvancedInputDataViewModelT2.TemperatureUnitKey = newUnit;
            AdvancedInputDataViewModelT2.IDReference = new IDReference()
            {
                ID = AdvancedInputDataViewModelT2.IDReference.ID,
                Label = ConvertTemperatureValue(AdvancedInputDataViewModelT2.IDReference.Label, oldUnit, newUnit, isConvert)
            };

            // Third grid header: same rebuild.
            AdvancedInputDataViewModelT3.TemperatureUnitKey = newUnit;
            AdvancedInputDataViewModelT3.IDReference = new IDReference()
            {
                ID = AdvancedInputDataViewModelT3.IDReference.ID,
                Label = ConvertTemperatureValue(AdvancedInputDataViewModelT3.IDReference.Label, oldUnit, newUnit, isConvert)
            };

            // Fourth grid header: same rebuild.
            AdvancedInputDataViewModelT4.TemperatureUnitKey = newUnit;
            AdvancedInputDataViewModelT4.IDReference = new IDReference()
            {
                ID = AdvancedInputDataViewModelT4.IDReference.ID,
                Label = ConvertTemperatureValue(AdvancedInputDataViewModelT4.IDReference.Label, oldUnit, newUnit, isConvert)
            };

            // Fifth grid header: same rebuild.
            AdvancedInputDataViewModelT5.TemperatureUnitKey = newUnit;
            AdvancedInputDataViewModelT5.IDReference = new IDReference()
            {
                ID = AdvancedInputDataViewModelT5.IDReference.ID,
                Label = ConvertTemperatureValue(AdvancedInputDataViewModelT5.IDReference.Label, oldUnit, newUnit, isConvert)
            };

            // Sixth grid header: same rebuild.
            AdvancedInputDataViewModelT6.TemperatureUnitKey = newUnit;
            AdvancedInputDataViewModelT6.IDReference = new IDReference()
            {
                ID = AdvancedInputDataViewModelT6.IDReference.ID,
                Label = ConvertTemperatureValue(AdvancedInputDataViewModelT6.IDReference.Label, oldUnit, newUnit, isConvert)
            };

            // Seventh grid header: same rebuild.
            AdvancedInputDataViewModelT7.TemperatureUnitKey = newUnit;
            AdvancedInputDataViewModelT7.IDReference = new IDReference()
            {
                ID = AdvancedInputDataViewModelT7.IDReference.ID,
                Label = ConvertTemperatureValue(AdvancedInputDataViewModelT7.IDReference.Label, oldUnit, newUnit, isConvert)
            };

            // Eighth grid header: same rebuild.
            AdvancedInputDataViewModelT8.TemperatureUnitKey = newUnit;
            AdvancedInputDataViewModelT8.IDReference = new IDReference()
            {
                ID = AdvancedInputDataViewModelT8.IDReference.ID,
                Label = ConvertTemperatureValue(AdvancedInputDataViewModelT8.IDReference.Label, oldUnit, newUnit, isConvert)
            };
        }

        /// <summary>
        /// Convert temperature value.
        /// </summary>
        /// <param name="label">Label of temperature</param>
        /// <param name="fromUnit">Old Temperature Unit</param>
        /// <param name="toUnit">New Temperature Unit</param>
        /// <param name="isConvert">isConvert Value</param>
        /// <returns>converted value of the label</returns>
        private string ConvertTemperatureValue(string label, EnumUnit fromUnit, EnumUnit toUnit, bool isConvert = true)
        {
            // Starts from the original label so non-numeric labels come back untouched.
            var convertToReturn = label;
            decimal value;

            // Parses with the current culture and float number styles; a blank-header label or any
            // other non-number returns unchanged.
            if (!decimal.TryParse(label, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return convertToReturn;
            }

            // When isConvert is false the parsed value is kept as is, so only its text formatting
            // changes.
            var convertedValue = value;

            try
            {
                if (isConvert)
                {
                    // Converts the number between the two display units through ConversionUtility.
                    convertedValue = ConversionUtility.ToAnotherDisplayUnit(value, fromUnit, toUnit);
                }

                // The result is rendered through ConversionUtility.ToDecimalString, so a header of
                // "10" with isConvert false comes back as that method's text for 10.
                return ConversionUtility.ToDecimalString(convertedValue);
            }
            catch (OverflowException)
            {
                // An overflow during conversion or formatting clears the label to an empty string
                // instead of throwing.
                return string.Empty;
            }
        }

        /// <summary>
        /// Event that will be triggered whenever density unit is changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void DensityVM_UnitChangeEvent(object sender, UnitChangeEventArgs e)
        {
            // Re-raises the density view model's unit change with this instance as sender; the
            // values themselves are converted only when ConvertDensityValues is called.
            if (DensityUnitChangeEvent != null)
            {
                DensityUnitChangeEvent(this, e);
            }
        }

        /// <summary>
        /// Check confirmation trigger for density conversion
        /// </summary>
        /// <returns>Outcome of the Trigger for confirmation</returns>
        private bool CheckTriggerDensConfirmation()
        {
            // Returns true as soon as one grid has a row whose XValue parses to a float; grids are
            // checked in order and the rest are skipped.
            var isTriggerNeeded = false;

            // ToFloatFromString is given NaN as its fallback, so a row counts only when its XValue
            // converts to a real number; an empty string does not count.
            if (AdvancedInputDataViewModelT1.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                isTriggerNeeded = true;
            }
            else if (AdvancedInputDataViewModelT2.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                isTriggerNeeded = true;
            }
            else if (AdvancedInputDataViewModelT3.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                isTriggerNeeded = true;
            }
            else if (AdvancedInputDataViewModelT4.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                isTriggerNeeded = true;
            }
            else if (AdvancedInputDataViewModelT5.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                isTriggerNeeded = true;
            }
            else if (AdvancedInputDataViewModelT6.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                isTriggerNeeded = true;
            }
            else if (AdvancedInputDataViewModelT7.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                isTriggerNeeded = true;
            }
            else if (AdvancedInputDataViewModelT8.DataCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                isTriggerNeeded = true;
            }

            // False means no grid holds a numeric X value, so there is nothing to convert.
            return isTriggerNeeded;
        }

        /// <summary>
        /// Check whether any data points has DataError
        /// </summary>
        private bool CheckGridHasDataError
        {
            get
            {
                // The same grid checks as ContainsDataError but without the unit view models, so
                // AddNewClick is blocked only by cell errors in grids with a named header.
                var hasErrors = false;

                // A grid whose header still equals the blank-header text, ignoring case, is
                // skipped.
                if (string.Compare(AdvancedInputDataViewModelT1.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT1.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT2.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT2.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT3.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT3.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT4.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT4.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT5.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT5.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT6.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT6.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT7.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT7.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                if (string.Compare(AdvancedInputDataViewModelT8.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    if (AdvancedInputDataViewModelT8.ContainsDataError)
                    {
                        hasErrors = true;
                    }
                }

                // True if any named grid reported an error.
                return hasErrors;
            }
        }

        /// <summary>
        /// command fot the Row deletion
        /// </summary>
        private ICommand mDeleteRow;

        /// <summary>
        /// Command for triggering Enter from column headers of the grid
        /// </summary>
        private ICommand mHeaderEnterClick;

        /// <summary>
        /// Column name enumeration
        /// </summary>
        private enum ColumnName
        {
            /// <summary>
            /// Marks which cell of a row the pasted first column goes into.
            /// </summary>
            xValue = 0,
            yValue = 1
        }

        /// <summary>
        /// Paste from clip board.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void PasteFromClipBoard(object sender, PasteEventArgs e)
        {
            // The sender is the grid that raised the paste; the event arguments carry the column
            // name and the starting row.
            var gridViewModel = sender as DataGridViewModel;
            // All clipboard parsing and row creation happen in CopyClipBoardTextToGrid.
            CopyClipBoardTextToGrid(gridViewModel, e.Param, e.StartingRowIndex);
        }

        /// <summary>
        /// Copies the clip board text to grid.
        /// </summary>
        /// <param name="gridViewModel">The grid view model.</param>
        /// <param name="columnToAssign">The column to assign.</param>
        /// <param name="rowIndex">The row index.</param>
        private void CopyClipBoardTextToGrid(DataGridViewModel gridViewModel, string columnToAssign, int rowIndex)
        {
            // Pasted values go into X by default; only the column name "ev", ignoring case, sends
            // them to Y.
            var columnToCopy = ColumnName.xValue;
            
            if (string.Compare(columnToAssign, "ev", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                columnToCopy = ColumnName.yValue;
            }

            // Reads the clipboard as plain text; empty or missing text ends the paste with no
            // change.
            var textToCopy = Clipboard.GetText(TextDataFormat.Text);

            if (string.IsNullOrEmpty(textToCopy))
            {
                return;
            }

            // Finds the last newline so a single trailing line break can be removed before
            // splitting.
            var indexOfTerminator = textToCopy.LastIndexOf(Environment.NewLine, StringComparison.InvariantCultureIgnoreCase);

            // Only a newline at the very end is trimmed: "1\r\n2\r\n" becomes "1\r\n2", giving two
            // rows instead of two rows plus an empty third.
            if (indexOfTerminator > -1 && (indexOfTerminator + Environment.NewLine.Length) == textToCopy.Length)
            {
                textToCopy = textToCopy.Substring(0, (textToCopy.Length - Environment.NewLine.Length));
            }

            // Splits into rows on the environment newline with StringSplitOptions.None, so empty
            // lines in the middle remain as rows that write empty text.
            var rowsList = textToCopy.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            for (int i = 0; i < rowsList.Length; i++)
            {
                // Each row is split on tabs; the first field is the value for the chosen column.
                var columnValue = rowsList[i].Split('\t');

                if (columnValue != null)
                {
                    DataPairViewModel newPair;
                    int nextIndex;
                    // A starting row of -1 is shifted by one below, so i = 0 lands on row 0; with
                    // rowIndex 3 the first pasted line goes to row 3 and the second to row 4.
                    if (rowIndex > -1)
                    {
                        nextIndex = i + rowIndex;
                    }
                    else
                    {
                        nextIndex = i + rowIndex + 1;
                    }

                    // Existing rows are overwritten in place; once the paste runs past the end of
                    // the grid, new rows are appended.
                    if (nextIndex < gridViewModel.DataCollection.Count)
                    {
                        newPair = gridViewModel.DataCollection[nextIndex];
                    }
                    else
                    {
                        // A new row starts empty and stamped with the current temperature and
                        // density unit keys, matching rows made by FillData.
                        newPair = new AdvancedDataPairViewModel
                          {
                              XValue = string.Empty,
                              YValue = string.Empty,
                              TemperatureUnitKey = TemperatureVM.Unit.UnitKey,
                              DensityUnitKey = DensityVM.Unit.UnitKey
                          };
                        // The new row is added to the target grid first; the checks below then add
                        // a blank row to each grid with a different header ID.
                        gridViewModel.DataCollection.Add(newPair);

                        // Every other grid gets a blank row too, so all eight grids keep the same
                        // row count and the delete-by-index logic stays lined up.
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

                    // Writes the first tab field into Y for the "ev" column, otherwise into X.
                    if (columnToCopy == ColumnName.yValue)
                    {
                        newPair.YValue = columnValue[0];
                    }
                    else
                    {
                        newPair.XValue = columnValue[0];
                    }

                    // Only when pasting into Y at a real starting row and a second tab field
                    // exists does that field fill X; for "5\t7" at row 2 into "ev", row 2 gets Y =
                    // 5 and X = 7.
                    if (rowIndex > -1 && columnToCopy == ColumnName.yValue && columnValue.Length > 1)
                    {
                        newPair.XValue = columnValue[1];
                    }
                }
            }
        }

        /// <summary>
        /// Convert Density Values
        /// </summary>
        /// <param name="densityUnit">densityUnit value</param>
        /// <param name="isConvert">isConvert value</param>
        public void ConvertDensityValues(UnitChangeEventArgs densityUnit, bool isConvert = true)
        {
            // A null argument leaves all grids unchanged.
            if (densityUnit == null)
            {
                return;
            }

            // Each grid's collection is read, converted if asked, and written back through the
            // grid's AdvancedInputCollection setter.
            var advancedInputCollectionT1 = AdvancedInputDataViewModelT1.AdvancedInputCollection;
            // String.Equals here is an exact ordinal match, so only grids whose header differs
            // from the blank-header text are converted or given the new unit.
            if (!advancedInputCollectionT1.IDReference.Label.Equals(Properties.Resources.BlankHeader))
            {
                // The grid's density unit is set to the new unit even when isConvert is false, so
                // values can be relabelled without rescaling.
                AdvancedInputDataViewModelT1.DensityUnit = densityUnit.NewUnit;
                if (isConvert)
                {
                    // The rows are rebuilt through ToListPairAnotherDisplayUnit from the old to
                    // the new unit and placed back with AssignNew.
                    advancedInputCollectionT1.DataCollection.
                        AssignNew(advancedInputCollectionT1.DataCollection.ToListPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, 0));
                }

                // Writing the collection back through the property lets the grid take the
                // converted rows.
                AdvancedInputDataViewModelT1.AdvancedInputCollection = advancedInputCollectionT1;
            }

            // Second grid: same convert-and-write-back step.
            var advancedInputCollectionT2 = AdvancedInputDataViewModelT2.AdvancedInputCollection;
            if (!advancedInputCollectionT2.IDReference.Label.Equals(Properties.Resources.BlankHeader))
            {
                AdvancedInputDataViewModelT2.DensityUnit = densityUnit.NewUnit;
                if (isConvert)
                {
                    advancedInputCollectionT2.DataCollection.
                        AssignNew(advancedInputCollectionT2.DataCollection.ToListPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, 0));
                }

                AdvancedInputDataViewModelT2.AdvancedInputCollection = advancedInputCollectionT2;
            }

            // Third grid: same convert-and-write-back step.
            var advancedInputCollectionT3 = AdvancedInputDataViewModelT3.AdvancedInputCollection;
            if (!advancedInputCollectionT3.IDReference.Label.Equals(Properties.Resources.BlankHeader))
            {
                AdvancedInputDataViewModelT3.DensityUnit = densityUnit.NewUnit;
                if (isConvert)
                {
                    advancedInputCollectionT3.DataCollection.
                        AssignNew(advancedInputCollectionT3.DataCollection.ToListPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, 0));
                }
                AdvancedInputDataViewModelT3.AdvancedInputCollection = advancedInputCollectionT3;
            }

            // Fourth grid: same convert-and-write-back step.
            var advancedInputCollectionT4 = AdvancedInputDataViewModelT4.AdvancedInputCollection;
            if (!advancedInputCollectionT4.IDReference.Label.Equals(Properties.Resources.BlankHeader))
            {
                AdvancedInputDataViewModelT4.DensityUnit = densityUnit.NewUnit;
                if (isConvert)
                {
                    advancedInputCollectionT4.DataCollection.
                        AssignNew(advancedInputCollectionT4.DataCollection.ToListPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, 0));
                }

                AdvancedInputDataViewModelT4.AdvancedInputCollection = advancedInputCollectionT4;
            }

            // Fifth grid: same convert-and-write-back step.
            var advancedInputCollectionT5 = AdvancedInputDataViewModelT5.AdvancedInputCollection;
            if (!advancedInputCollectionT5.IDReference.Label.Equals(Properties.Resources.BlankHeader))
            {
                AdvancedInputDataViewModelT5.DensityUnit = densityUnit.NewUnit;
                if (isConvert)
                {
                    advancedInputCollectionT5.DataCollection.
                        AssignNew(advancedInputCollectionT5.DataCollection.ToListPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, 0));
                }
                AdvancedInputDataViewModelT5.AdvancedInputCollection = advancedInputCollectionT5;
            }

            // Sixth grid: same convert-and-write-back step.
            var advancedInputCollectionT6 = AdvancedInputDataViewModelT6.AdvancedInputCollection;
            if (!advancedInputCollectionT6.IDReference.Label.Equals(Properties.Resources.BlankHeader))
            {
                AdvancedInputDataViewModelT6.DensityUnit = densityUnit.NewUnit;
                if (isConvert)
                {
                    advancedInputCollectionT6.DataCollection.
                        AssignNew(advancedInputCollectionT6.DataCollection.ToListPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, 0));
                }

                AdvancedInputDataViewModelT6.AdvancedInputCollection = advancedInputCollectionT6;
            }

            // Seventh grid: same convert-and-write-back step.
            var advancedInputCollectionT7 = AdvancedInputDataViewModelT7.AdvancedInputCollection;
            if (!advancedInputCollectionT7.IDReference.Label.Equals(Properties.Resources.BlankHeader))
            {
                AdvancedInputDataViewModelT7.DensityUnit = densityUnit.NewUnit;
                if (isConvert)
                {
                    advancedInputCollectionT7.DataCollection.
                        AssignNew(advancedInputCollectionT7.DataCollection.ToListPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, 0));
                }

                AdvancedInputDataViewModelT7.AdvancedInputCollection = advancedInputCollectionT7;
            }

            // Eighth grid: same convert-and-write-back step.
            var advancedInputCollectionT8 = AdvancedInputDataViewModelT8.AdvancedInputCollection;
            if (!advancedInputCollectionT8.IDReference.Label.Equals(Properties.Resources.BlankHeader))
            {
                AdvancedInputDataViewModelT8.DensityUnit = densityUnit.NewUnit;
                if (isConvert)
                {
                    advancedInputCollectionT8.DataCollection.
                        AssignNew(advancedInputCollectionT8.DataCollection.ToListPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, 0));
                }

                AdvancedInputDataViewModelT8.AdvancedInputCollection = advancedInputCollectionT8;
            }
        }

       /// <summary>
       /// Convert Temperature Values
       /// </summary>
       /// <param name="temperatureUnit">value of tempeature unit</param>
       /// <param name="isConvert">isConvert value</param>
        public void ConvertTemperatureValues(UnitChangeEventArgs temperatureUnit, bool isConvert = true)
        {
            // A null argument leaves headers and settings unchanged.
            if (temperatureUnit == null)
            {
                return;
            }

            // Grid headers are converted first; a header that is not a number keeps its text.
            ConvertTemperatureHeader(temperatureUnit.OldUnit, temperatureUnit.NewUnit, isConvert);

            // The settings object is read once; the reference temperature and range limits below
            // come from it in the old unit.
            var settings = TemperatureVM.TemperatureSettings;
            // Each display field is cleared before it is converted, so an overflow or a null value
            // leaves it empty rather than showing the old unit's number.
            TemperatureVM.ReferenceTemp = string.Empty;
            // When isConvert is false the stored value is shown unchanged; a null value leaves the
            // field empty.
            decimal? refTemp = settings.ReferenceTemperature;
            try
            {
                if (isConvert)
                {
                    // Converts the stored reference temperature from the old to the new display
                    // unit.
                    refTemp = ConversionUtility.ToAnotherDisplayUnit(settings.ReferenceTemperature, temperatureUnit.OldUnit, temperatureUnit.NewUnit);
                }

                if (refTemp.HasValue)
                {
                    // The reference temperature is written with the current culture's ToString,
                    // while the range limits below use ConversionUtility.ToDecimalString.
                    TemperatureVM.ReferenceTemp = refTemp.Value.ToString(CultureInfo.CurrentCulture);
                }
            }
            catch (OverflowException)
            {
                /* Conversion not needed */
            }

            // The range minimum follows the same clear, convert and format steps.
            TemperatureVM.OperatingRangeMin = string.Empty;
            refTemp = settings.TemperatureRange.Minimum;
            try
            {
                if (isConvert)
                {
                    refTemp = ConversionUtility.ToAnotherDisplayUnit(settings.TemperatureRange.Minimum, temperatureUnit.OldUnit, temperatureUnit.NewUnit);
                }

                if (refTemp.HasValue)
                {
                    TemperatureVM.OperatingRangeMin = ConversionUtility.
                        ToDecimalString(refTemp.Value);
                }
            }
            catch (OverflowException)
            {
                /* Conversion not needed */
            }

            // The range maximum follows the same clear, convert and format steps.
            TemperatureVM.OperatingRangeMax = string.Empty;
            refTemp = settings.TemperatureRange.Maximum;
            try
            {
                if (isConvert)
                {
                    refTemp = ConversionUtility.ToAnotherDisplayUnit(settings.TemperatureRange.Maximum, temperatureUnit.OldUnit, temperatureUnit.NewUnit);
                }

                if (refTemp.HasValue)
                {
                    TemperatureVM.OperatingRangeMax = ConversionUtility.
                        ToDecimalString(refTemp.Value);
                }
            }
            catch (OverflowException)
            {
                /* Conversion not needed */
            }
        }

        /// <summary>
        /// Checks whether event handler for a particular event is registered.
        /// </summary>
        /// <param name="methodName">Name of the method needs to be checked</param>
        /// <returns>Whethere event handler is registered or not</returns>
        public bool IsEventDensityUnitChangedRegistered(string methodName)
        {
            // With no subscribers the event field is null and the answer is false.
            if (DensityUnitChangeEvent != null)
            {
                // Any subscribed handler whose method name matches, ignoring case, counts,
                // regardless of which object it belongs to.
                var lstInvoke = DensityUnitChangeEvent.GetInvocationList();

                if (lstInvoke != null && lstInvoke.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether event handler for a particular event is registered.
        /// </summary>
        /// <param name="methodName">Name of the method needs to be checked</param>
        /// <returns>Whethere event handler is registered or not</returns>
        public bool IsEventTemperatureUnitChangedRegistered(string methodName)
        {
            // The same name-based lookup as the density check, applied to the temperature event's
            // subscribers.
            if (TemperatureUnitChangeEvent != null)
            {
                var lstInvoke = TemperatureUnitChangeEvent.GetInvocationList();

                if (lstInvoke != null && lstInvoke.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
