/*
 * Runs the advanced concentration screen, which moves between Input, Output and Report states and
 * exposes Can* flags built from that state and from a set of in-progress flags. Up to eight
 * temperature columns from the input view model become a calculation request. The request is
 * checked, sent through ConcentrationFunction.ProcessMessage, and its response is written into the
 * output view model. Coefficients from that output can later be packed into a download request. A
 * UTF-8 serialized snapshot of the last calculated or imported model is kept in LastLoadedModel
 * and compared with the live model to detect edits. Import and export use .rcctx files, with unit
 * normalization, sensor matching and a version check that sets a dirty flag, which later
 * calculation and export both respect.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Download;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct4.UI.Concentration.Model;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct4.UI.Concentration.Resources;
using Welbetor.IA.Rcct4.UI.Concentration.Standard;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Each command sets its in-progress flag when it starts, and every exit path clears it again,
    /// including asynchronous response callbacks. A second request made while one is pending
    /// therefore returns early. Any new exit path added to a command must also clear its flag, or
    /// the matching Can property stays false.
    /// </summary>
    public class AdvancedViewModel : ViewModelBase, IConcentrationHandler, IDisposable
    {
        /// <summary>
        /// Created in the constructor with this instance. AdvancedViewState and ConnectedToDevice
        /// both call UpdateButtons on it from their setters, so it must exist before either of them
        /// is set.
        /// </summary>
        private AdvancedFunctionProvider functionProvider;
        private AdvancedInputViewModel mAdvancedInputViewModel;
        private AdvancedOutputViewModel mAdvancedOutputViewModel;
        private AdvancedReportViewModel mAdvancedReportViewModel;
        /// <summary>
        /// Backing field for the screen state. Write it only through AdvancedViewState so that
        /// error estimation and the buttons follow each change.
        /// </summary>
        private ViewState mAdvancedViewState;
        /// <summary>
        /// Set at the start of Calculate. It is cleared on each early return, on failure, and in
        /// the calculation response callback. While it is set, CanCalculate is false and Calculate
        /// returns at once.
        /// </summary>
        private bool mCalculateInProgress;
        /// <summary>
        /// Set for the whole of Import, including while the file dialog is open, and cleared on
        /// every outcome, whether cancel, success or any caught exception.
        /// </summary>
        private bool mImportInProgress;
        /// <summary>
        /// Set by Export and PerformExport. It is cleared by each early return in Export and by
        /// every success or error branch in PerformExport.
        /// </summary>
        private bool mExportInProgress;
        /// <summary>
        /// Guards Download against re-entry and keeps CanDownload false while a download request is
        /// waiting for its response.
        /// </summary>
        private bool mDownloadInProgress;
        /// <summary>
        /// Set and cleared within the single synchronous Print call, so CanPrint is false only
        /// while Print is running.
        /// </summary>
        private bool mPrintInProgress;
        private bool mDisposed = false;
        /// <summary>
        /// Loaded from configuration by the Revision setter for the current revision. It is
        /// compared with imported file versions in CheckModelVersion and written as the version in
        /// exports and as the report revision number. It stays null until Revision is given a
        /// non-empty value.
        /// </summary>
        private Version calcVersion;
        /// <summary>
        /// Becomes true after importing a file whose version is missing or differs from
        /// calcVersion. Calculate then asks before recalculating, and Export refuses to run until
        /// it is cleared.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Backing field for ConnectedToDevice. GetSetInfo reads this field directly.
        /// </summary>
        private bool isDeviceConnected;
        /// <summary>
        /// Starts empty, so calcVersion is not loaded until a non-empty revision is assigned.
        /// </summary>
        private string revision = string.Empty;

        public ViewState AdvancedViewState
        {
            get
            {
                return mAdvancedViewState;
            }

            set
            {
                mAdvancedViewState = value;
                // Error estimation is allowed only while results are shown. Moving to Input or
                // Report turns it off.
                if (mAdvancedViewState == ViewState.Output)
                {
                    AdvancedOutputViewModel.CanCalculateErrorEstimation = true;
                }
                else
                {
                    AdvancedOutputViewModel.CanCalculateErrorEstimation = false;
                }

                // Every state change re-evaluates the command buttons through the provider,
                // because most Can* properties depend on the state.
                functionProvider.UpdateButtons();
                OnPropertyChanged("AdvancedViewState");
            }
        }

        internal bool CanPrint
        {
            get
            {
                // Printing is available only from the Output view, and only when no print is
                // running.
                return AdvancedViewState == ViewState.Output && !mPrintInProgress;
            }
        }

        internal bool CanCalculate
        {
            get
            {
                bool isValid = false;

                // Calculation starts only from the Input view, and only when no calculation
                // response is pending.
                if (AdvancedViewState == ViewState.Input && !mCalculateInProgress)
                {
                    isValid = true;
                }

                return isValid;
            }
        }

        public bool CanDisplaySetInfo
        {
            get
            {
                bool display = false;
                // The set selection is shown only for the RCCT4 revision, and even then only when
                // a download is currently possible.
                if (Revision == Constants.RCCT4)
                {
                    display = CanDownload;
                }
                return display;
            }
        }

        public bool CanDownload
        {
            get
            {
                bool isValid = false;

                // Downloading needs a connected device, results on screen (Output state) and no
                // download already pending.
                if (ConnectedToDevice && AdvancedViewState == ViewState.Output && !mDownloadInProgress)
                {
                    isValid = true;
                }

                return isValid;
            }
        }

        internal bool CanViewAccuarcy
        {
            get
            {
                bool isValid = false;
                // A nonzero B coefficient in the first result marks that a real calculation result
                // exists. A missing output view model, an empty result list, or a first B of zero
                // all count as no results. Export uses the same test on the snapshot.
                bool hasResults = mAdvancedOutputViewModel != null && mAdvancedOutputViewModel.AdvancedResultModel != null && mAdvancedOutputViewModel.AdvancedResultModel.Count > 0 && mAdvancedOutputViewModel.AdvancedResultModel[0].CoefficientB != 0f;

                // Viewing accuracy is offered only from the Input view when results exist, for
                // example after returning from Output with a first B of 0.5.
                if (AdvancedViewState == ViewState.Input && hasResults)
                {
                    isValid = true;
                }

                return isValid;
            }
        }

        internal bool CanImport
        {
            get
            {
                // Import and export depend only on their own flags, not on the view state.
                return !mImportInProgress;
            }
        }

        internal bool CanExport
        {
            get
            {
                return !mExportInProgress;
            }
        }

        internal bool CanBack
        {
            get
            {
                // Back is possible only from Output or Report. PerformBack takes Report to Output
                // and Output to Input.
                if (AdvancedViewState != ViewState.Output && AdvancedViewState != ViewState.Report)
                {
                    return false;
                }

                return true;
            }
        }

        #region Custom Properties

        public AdvancedOutputViewModel AdvancedOutputViewModel
        {
            get
            {
                // The output view model is created lazily on first access, so any member that
                // reads this property may create it.
                if (mAdvancedOutputViewModel == null)
                {
                    mAdvancedOutputViewModel = new AdvancedOutputViewModel();
                    mAdvancedOutputViewModel.Revision = Revision;
                }
                // Revision is copied on every read, so the child follows later Revision changes
                // even if it was created earlier with an empty revision.
                mAdvancedOutputViewModel.Revision = Revision;
                return mAdvancedOutputViewModel;
            }
            set
            {
                mAdvancedOutputViewModel = value;
                OnPropertyChanged("AdvancedOutputViewModel");
            }
        }
        public AdvancedInputViewModel AdvancedInputViewModel
        {
            get
            {
                if (mAdvancedInputViewModel == null)
                {
                    // On lazy creation the two unit-change handlers are attached. The name-based
                    // registration check keeps a handler from being attached twice, which would
                    // show each confirmation twice per unit change.
                    mAdvancedInputViewModel = new AdvancedInputViewModel();

                    if (!mAdvancedInputViewModel.IsEventDensityUnitChangedRegistered("OnDensityUnitChange"))
                    {
                        mAdvancedInputViewModel.DensityUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnDensityUnitChange);
                    }
                    if (!mAdvancedInputViewModel.IsEventTemperatureUnitChangedRegistered("OnTemperatureUnitChange"))
                    {
                        mAdvancedInputViewModel.TemperatureUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnTemperatureUnitChange);
                    }
                }
                return mAdvancedInputViewModel;
            }
            set
            {
                // A null value is ignored and the current input view model is kept. A new view
                // model gets the same handlers, but only where they are not already registered.
                if (value != null)
                {
                    mAdvancedInputViewModel = value;
                    if (!mAdvancedInputViewModel.IsEventDensityUnitChangedRegistered("OnDensityUnitChange"))
                    {
                        mAdvancedInputViewModel.DensityUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnDensityUnitChange);
                    }
                    if (!mAdvancedInputViewModel.IsEventTemperatureUnitChangedRegistered("OnTemperatureUnitChange"))
                    {
                        mAdvancedInputViewModel.TemperatureUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnTemperatureUnitChange);
                    }
                    OnPropertyChanged("AdvancedInputViewModel");
                }
            }
        }
        public AdvancedReportViewModel AdvancedReportViewModel
        {
            get
            {
                if (mAdvancedReportViewModel == null)
                {
                    // The report view model is created once. It captures the output view model
                    // field and the three unit descriptions as they are at that moment, and later
                    // unit changes are not pushed into it by this getter.
                    mAdvancedReportViewModel = new AdvancedReportViewModel(mAdvancedOutputViewModel)
                    {
                        ConcentrationUnit = AdvancedInputViewModel.ConcentrationVM.ConcentrationUnitSettings.Unit.UnitDescription,
                        DensityUnit = AdvancedInputViewModel.DensityVM.DensitySettings.Unit.UnitDescription,
                        TemperatureUnit = AdvancedInputViewModel.TemperatureVM.TemperatureSettings.CommonSettings.Unit.UnitDescription
                    };
                }
                // The revision number on the additional report is refreshed from calcVersion on
                // every read, so it follows the current revision.
                if (mAdvancedReportViewModel.AdditionalReportModel != null)
                {
                    mAdvancedReportViewModel.AdditionalReportModel.RevisionNumber = calcVersion.ToString();
                }
                return mAdvancedReportViewModel;
            }
            set
            {
                mAdvancedReportViewModel = value;
                OnPropertyChanged("AdvancedReportViewModel");
            }
        }

        /// <summary>
        /// Holds the UTF-8 text of the serialized model, taken after construction, after each
        /// calculation response and after each import. It is the baseline for HasModification, for
        /// Export's modification check, and for the restore in EvaluateProceedViewResult.
        /// </summary>
        public string LastLoadedModel { get; set; }


        #endregion

        #region Constructor

        public AdvancedViewModel()
        {
            // The snapshot is taken first, which lazily creates the input and output view models
            // through GetCalculationModel. Next comes the provider, then ConnectedToDevice, whose
            // setter calls the provider. Moving that assignment above the provider would hit a
            // null provider.
            LastLoadedModel = GetLastLoadedModelString();
            functionProvider = new AdvancedFunctionProvider(this);
            // The screen starts out assuming a device is connected. UpdateOnlinState replaces this
            // with the reported state after each calculation response.
            ConnectedToDevice = true;
            functionProvider.UpdateButtons();
        }

        private string GetLastLoadedModelString()
        {
            string model = string.Empty;
            // The live model is serialized and decoded as UTF-8. When serialization yields null,
            // the snapshot becomes an empty string.
            byte[] streamToSave = ConcentrationHelper.SerializeModel(GetCalculationModel());
            if (streamToSave != null)
            {
                model = Encoding.UTF8.GetString(streamToSave);
            }
            return model;
        }

        /// <summary>
        /// Reverses GetLastLoadedModelString. The text is cleaned of characters that are invalid in
        /// XML and then deserialized. The result is null when the deserialized object is not an
        /// AdvancedCalculationModel.
        /// </summary>
        private ConcentrationModel.AdvancedCalculationModel GetModelFromLastLoadedString(string content)
        {
            AdvancedCalculationModel model = new AdvancedCalculationModel();
            byte[] streamToSave = Encoding.UTF8.GetBytes(content);
            if (streamToSave != null)
            {
                string validXmlContent = ConcentrationHelper.ReplaceInvalidXMLCharacter(Encoding.UTF8.GetString(streamToSave));
                model = ConcentrationHelper.DeserializeToModel(typeof(AdvancedCalculationModel), validXmlContent) as AdvancedCalculationModel;
            }
            return model;
        }

        #endregion

        #region Calculation Methods

        /// <summary>
        /// Builds a comparable model from the live view models, copying results and ID references
        /// into fresh lists with AssignNew. Remarks, Version and AdditionalReportModel are not set
        /// here. Both the snapshot and the live side of each comparison come from this method, so
        /// those fields are part of neither.
        /// </summary>
        private ConcentrationModel.AdvancedCalculationModel GetCalculationModel()
        {
            AdvancedResultModel resultModel = new AdvancedResultModel();
            resultModel.ResultModel.AssignNew<ConcentrationResultModel>(this.AdvancedOutputViewModel.AdvancedResultModel);
            resultModel.IDReferences.AssignNew<IDReference>(this.AdvancedOutputViewModel.IDReferences);

            return new AdvancedCalculationModel()
            {
                CalibrationName = this.AdvancedOutputViewModel.SelectedCalibration.CalibrationName,
                DetectorName = this.AdvancedOutputViewModel.DetectorType.DetectorName,
                SubstanceName = this.AdvancedInputViewModel.SubstanceName,
                RequestModel = AdvancedInputViewModel.AdvancedRequestModel,
                ResponseModel = resultModel
            };
        }

        /// <summary>
        /// Builds one Calculation per non-blank column, in T1 to T8 order, for the output view's
        /// input table. It reads rows from the request model's data collections with no filtering.
        /// Blank or incomplete rows therefore still appear here, unlike in the request sent for
        /// calculation.
        /// </summary>
        private List<Calculation> CreateCalculationItems()
        {
            List<Calculation> calculationList = new List<Calculation>();
            Calculation calculation;
            // The density unit is read once, and each non-blank column's input view model is
            // stamped with it below.
            EnumUnit selectedUnit = AdvancedInputViewModel.DensityVM.Unit.UnitKey;

            // A column counts as blank when its label matches the BlankHeader resource, ignoring
            // case. The same test is used throughout this class.
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                AdvancedInputViewModel.AdvancedInputDataViewModelT1.DensityUnit = selectedUnit;
                calculation = new Calculation
                {
                    ID = AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference.ID,
                    ReferenceDensity = 0m
                };
                calculation.InputDataPairs.AssignNew<DataPair>(AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection1.DataCollection);
                calculationList.Add(calculation);
            }
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                AdvancedInputViewModel.AdvancedInputDataViewModelT2.DensityUnit = selectedUnit;
                calculation = new Calculation
                {
                    ID = AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference.ID,
                    ReferenceDensity = 0m
                };
                calculation.InputDataPairs.AssignNew<DataPair>(AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection2.DataCollection);
                calculationList.Add(calculation);
            }
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                AdvancedInputViewModel.AdvancedInputDataViewModelT3.DensityUnit = selectedUnit;
                calculation = new Calculation
                {
                    ID = AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference.ID,
                    ReferenceDensity = 0m
                };
                calculation.InputDataPairs.AssignNew<DataPair>(AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection3.DataCollection);
                calculationList.Add(calculation);
            }
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                AdvancedInputViewModel.AdvancedInputDataViewModelT4.DensityUnit = selectedUnit;
                calculation = new Calculation
                {
                    ID = AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference.ID,
                    ReferenceDensity = 0m
                };
                calculation.InputDataPairs.AssignNew<DataPair>(AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection4.DataCollection);
                calculationList.Add(calculation);
            }
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                AdvancedInputViewModel.AdvancedInputDataViewModelT5.DensityUnit = selectedUnit;
                calculation = new Calculation
                {
                    ID = AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference.ID,
                    ReferenceDensity = 0m
                };
                calculation.InputDataPairs.AssignNew<DataPair>(AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection5.DataCollection);
                calculationList.Add(calculation);
            }
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                AdvancedInputViewModel.AdvancedInputDataViewModelT6.DensityUnit = selectedUnit;
                calculation = new Calculation
                {
                    ID = AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference.ID,
                    ReferenceDensity = 0m
                };
                calculation.InputDataPairs.AssignNew<DataPair>(AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection6.DataCollection);
                calculationList.Add(calculation);
            }
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                AdvancedInputViewModel.AdvancedInputDataViewModelT7.DensityUnit = selectedUnit;
                calculation = new Calculation
                {
                    ID = AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference.ID,
                    ReferenceDensity = 0m
                };
                calculation.InputDataPairs.AssignNew<DataPair>(AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection7.DataCollection);
                calculationList.Add(calculation);
            }
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                AdvancedInputViewModel.AdvancedInputDataViewModelT8.DensityUnit = selectedUnit;
                calculation = new Calculation
                {
                    ID = AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference.ID,
                    ReferenceDensity = 0m
                };
                calculation.InputDataPairs.AssignNew<DataPair>(AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection8.DataCollection);
                calculationList.Add(calculation);
            }
            return calculationList;
        }

        /// <summary>
        /// Builds the calculation request. The temperature unit is XUnit, the density unit is
        /// YUnit, and the reference temperature is rounded to one decimal, so 20.04 is sent as
        /// 20.0.
        /// </summary>
        private Rcct4AdvancedCalculationRequestMessage CreateCalculationRequest()
        {
            AdvancedRequestModel model = AdvancedInputViewModel.AdvancedRequestModel;
            TemperatureSettings settings = model.ConcentrationSettings.TemperatureSettings;
            CommonSettings densitysettings = model.ConcentrationSettings.DensitySettings;
            var request = new Rcct4AdvancedCalculationRequestMessage
            {
                Revision = this.Revision,
                XUnit = settings.CommonSettings.Unit.UnitKey,
                ReferenceTemperature = Math.Round(settings.ReferenceTemperature, 1),
                TemperatureRange = settings.TemperatureRange,
                YUnit = densitysettings.Unit.UnitKey
            };
            // If building the columns fails, the error is logged, the calculation flag is cleared,
            // and the request is returned holding only what was added before the failure.
            try
            {
                List<Calculation> list = new List<Calculation>();

                // Each non-blank column adds its IDReference and its Calculation in the same step.
                // IDReferences and the local list therefore follow the same column order, with
                // blank columns skipped.
                if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference);
                    Calculation c1 = CreateCalculation(AdvancedInputViewModel.AdvancedInputDataViewModelT1);
                    if (c1 != null)
                    {
                        list.Add(c1);
                    }
                }

                if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference);
                    Calculation c2 = CreateCalculation(AdvancedInputViewModel.AdvancedInputDataViewModelT2);
                    if (c2 != null)
                    {
                        list.Add(c2);
                    }
                }

                if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference);
                    Calculation c3 = CreateCalculation(AdvancedInputViewModel.AdvancedInputDataViewModelT3);
                    if (c3 != null)
                    {
                        list.Add(c3);
                    }
                }

                if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference);
                    Calculation c4 = CreateCalculation(AdvancedInputViewModel.AdvancedInputDataViewModelT4);
                    if (c4 != null)
                    {
                        list.Add(c4);
                    }
                }

                if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference);
                    Calculation c5 = CreateCalculation(AdvancedInputViewModel.AdvancedInputDataViewModelT5);
                    if (c5 != null)
                    {
                        list.Add(c5);
                    }
                }

                if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference);
                    Calculation c6 = CreateCalculation(AdvancedInputViewModel.AdvancedInputDataViewModelT6);
                    if (c6 != null)
                    {
                        list.Add(c6);
                    }
                }

                if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference);
                    Calculation c7 = CreateCalculation(AdvancedInputViewModel.AdvancedInputDataViewModelT7);
                    if (c7 != null)
                    {
                        list.Add(c7);
                    }
                }

                if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference);
                    Calculation c8 = CreateCalculation(AdvancedInputViewModel.AdvancedInputDataViewModelT8);
                    if (c8 != null)
                    {
                        list.Add(c8);
                    }
                }

                // Labels that parse as numbers in the current culture are rewritten rounded to one
                // decimal, so "21.47" becomes "21.5". Labels that are not numeric are left
                // unchanged. Because this runs before the duplicate check in Calculate, "21.46"
                // and "21.54" both become "21.5" and are reported as duplicate temperatures.
                request.IDReferences.AssignNew(
                    request.IDReferences.Select(id =>
                    {
                        float val;
                        if (id != null && string.Compare(id.Label, Properties.Resources.BlankHeader, StringComparison.OrdinalIgnoreCase) != 0 && float.TryParse(id.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out val))
                        {
                            id.Label = Math.Round(val,1).ToString();
                        }
                        return id;
                    }).ToList());

                // Calculations are added only after label normalization has completed.
                request.CalculationData.AddRange(list);
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                mCalculateInProgress = false;
            }
            return request;
        }

        /// <summary>
        /// Returns an empty builder when the request passes. Otherwise it holds one line when there
        /// are fewer than two temperature columns, and one message naming every column with fewer
        /// than MinimumDataEntry rows.
        /// </summary>
        private StringBuilder CheckError(Rcct4AdvancedCalculationRequestMessage request)
        {
            StringBuilder message = new StringBuilder();

            if (request != null && request.CalculationData != null)
            {
                // At least two temperature columns are required. For example, one non-blank column
                // gives the minimum-temperatures message.
                if (request.CalculationData.Count < 2)
                {
                    message.AppendFormat("{0}{1}", Properties.Resources.AdvMinimumTemperatures, Environment.NewLine);
                }

                StringBuilder invalidTemperatures = new StringBuilder();
                foreach (Calculation calculation in request.CalculationData)
                {
                    // The label is found by calculation ID, so the message shows the rounded label
                    // that was set during request creation.
                    string temperatureString = request.IDReferences.Find(p => p.ID == calculation.ID).Label;

                    if (string.Compare(temperatureString, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        //Check for invalid data entry
                        if (calculation.InputDataPairs == null || calculation.InputDataPairs.Count < MinimumDataEntry)
                        {
                            // Offending labels are joined with ", ", as in "20.0, 40.0".
                            if (invalidTemperatures.Length > 0)
                            {
                                invalidTemperatures.Append(", ");
                            }
                            invalidTemperatures.Append(temperatureString);
                        }
                    }
                }

                if (invalidTemperatures.Length > 0)
                {
                    // {0} receives the offending labels and {1} the minimum. With MinimumDataEntry
                    // 3 and column "20.0" holding two rows, the message names "20.0" and "3".
                    message.Append(Properties.Resources.AtleastMinForTemp.Replace("{0}", invalidTemperatures.ToString()).Replace("{1}", this.MinimumDataEntry.ToString(CultureInfo.CurrentCulture)));
                }
            }

            return message;
        }

        /// <summary>
        /// Reads the rows from the grid view model's own input collection rather than from the
        /// request model collections. The reference density always starts at zero.
        /// </summary>
        private Calculation CreateCalculation(DataGridViewModel dgViewModel)
        {
            Calculation c = new Calculation
            {
                ID = dgViewModel.AdvancedInputCollection.IDReference.ID,
                ReferenceDensity = 0m
            };
            c.InputDataPairs.AssignNew<DataPair>(dgViewModel.AdvancedInputCollection.DataCollection);
            return c;
        }
        /// <summary>
        /// Asks the device for its online state. The reply updates ConnectedToDevice, which
        /// refreshes the buttons and CanDisplaySetInfo. Exceptions thrown while sending are
        /// swallowed.
        /// </summary>
        private void UpdateOnlinState()
        {
            try
            {
                var calcRequest = new GetOnlineStateRequestMessage();
                this.ConcentrationFunction.ProcessMessage(calcRequest,
                        (responseMsg) =>
                        {
                            GetOnlineStateResponseMessage getOnlineStateResponseMessage = responseMsg as GetOnlineStateResponseMessage;
                            if (getOnlineStateResponseMessage != null)
                            {
                                ConnectedToDevice = getOnlineStateResponseMessage.IsOnline;
                            }

                            // Set info is fetched only for RCCT4, and only while the list is
                            // empty. The list therefore holds exactly the entries of one response,
                            // which keeps the SelectedSet index in GetSetInfo aligned with it.
                            if (this.AdvancedOutputViewModel.SetInfo.Count == 0 && Revision == Constants.RCCT4)
                            {
                                this.GetSetInfo();
                            }

                            return;
                        });
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Any answer other than Yes cancels the calculation and clears its flag. On Yes the
        /// request is rebuilt, cleaned, checked and sent. The flag stays set until the response
        /// callback runs.
        /// </summary>
        private void CalculateBaseFromResponse(MessageBoxResult result)
        {
            if (result != MessageBoxResult.Yes)
            {
                mCalculateInProgress = false;
                return;
            }

            var calcRequest = CreateCalculationRequest();

            // Rows with a missing X or Y are dropped, and then repeated rows are removed using
            // DataPair's own equality. The rows (1,2), (1,2) and (null,5) reduce to the single row
            // (1,2).
            foreach (Calculation calc in calcRequest.CalculationData)
            {
                //Remove null value calculation rows
                calc.InputDataPairs.AssignNew<DataPair>(calc.InputDataPairs.FindAll(p => p.XValue != null && p.YValue != null));
                //Remove repeated rows
                calc.InputDataPairs.AssignNew<DataPair>(calc.InputDataPairs.Distinct().ToList());
            }

            // The minimum-row check runs after cleaning, so it counts only complete, distinct
            // rows. With MinimumDataEntry 3, four rows containing one blank and one repeat leave
            // two rows and fail.
            StringBuilder error = this.CheckError(calcRequest);

            if (error.Length > 0)
            {
                this.ConcentrationFunction.ShowMessageBox(error.ToString(), Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mCalculateInProgress = false;
                return;
            }

            this.ConcentrationFunction.ProcessMessage(calcRequest,
                    (response) =>
                    {
                        try
                        {
                            this.mCalculateInProgress = false;
                            AdvancedResultModel resultModel = null;

                            // A response of any other type changes neither the output nor the
                            // state, but the snapshot and the online state are still refreshed
                            // below.
                            if (response != null && response is Rcct4AdvancedCalculationResponseMessage)
                            {
                                Rcct4AdvancedCalculationResponseMessage rcctAdvancedCalculationResponseMessage = response as Rcct4AdvancedCalculationResponseMessage;
                                // Error text from the calculation is shown as it is, and the view
                                // stays where it was.
                                if (rcctAdvancedCalculationResponseMessage.BLErrorMessages.Length > 0)
                                {
                                    ConcentrationFunction.ShowMessageBox(rcctAdvancedCalculationResponseMessage.BLErrorMessages.ToString(), MessageBoxType.OKError);
                                }
                                else
                                {
                                    resultModel = ConvertResultToModel(response as Rcct4AdvancedCalculationResponseMessage);
                                    if (resultModel != null)
                                    {
                                        // The output view model is filled in this order: input
                                        // rows, then units, then ID references, then results.
                                        AdvancedOutputViewModel.CanCalculateErrorEstimation = true;
                                        AdvancedOutputViewModel.SetInputData(CreateCalculationItems());
                                        AdvancedOutputViewModel.SetUnits(AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit, AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.DensitySettings.Unit, AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.ConcentrationUnitSettings.Unit);
                                        AdvancedOutputViewModel.SetIDReferences(resultModel.IDReferences);
                                        AdvancedOutputViewModel.SetResultModel(resultModel.ResultModel);
                                    }
                                    else
                                    {
                                        AdvancedOutputViewModel.SetInputData(null);
                                        AdvancedOutputViewModel.SetUnits(null, null, null);
                                        AdvancedOutputViewModel.SetIDReferences(null);
                                        AdvancedOutputViewModel.SetResultModel(null);
                                    }

                                    // The view moves to Output whether the conversion produced a
                                    // model or not.
                                    AdvancedViewState = ViewState.Output;
                                }
                            }

                            // The snapshot is refreshed after each response, so HasModification is
                            // false immediately after a calculation.
                            LastLoadedModel = this.GetLastLoadedModelString();
                        }
                        catch (Exception ex)
                        {
                            // Any failure while applying the response is logged and reported. It
                            // returns the view to Input and clears the results, so CanViewAccuarcy
                            // becomes false.
                            LoggerUtility.Log(ex.Message, ex.StackTrace);
                            this.mCalculateInProgress = false;
                            ConcentrationFunction.ShowMessageBox(Properties.Resources.CalculationFailed, MessageBoxType.OKError);
                            AdvancedViewState = ViewState.Input;
                            AdvancedOutputViewModel.SetResultModel(null);
                        }
                        // The online state is refreshed after every response, including failed
                        // ones.
                        this.UpdateOnlinState();
                        return;
                    });
        }

        private void GetSetInfo()
        {
            // Set info is requested only while the device is marked connected.
            if (isDeviceConnected)
            {
                var calcRequest = new Rcct4GetSetInfoRequestMessage();

                this.ConcentrationFunction.ProcessMessage(calcRequest, (response) =>
                   {
                       try
                       {
                           if (response != null)
                           {
                               if (response is Rcct4GetSetInfoResponseMessage)
                               {
                                   var calcResult = response as Rcct4GetSetInfoResponseMessage;
                                   if (calcResult != null && calcResult.SetInfo != null && calcResult.SetInfo.Count() > 0)
                                   {
                                       // The set list and its selection are changed through the
                                       // application dispatcher, because the response callback may
                                       // run off the UI thread.
                                       Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                (() =>
                                {
                                  // Each set is added with its name trimmed of surrounding
                                  // whitespace.
                                  calcResult.SetInfo.ToList().ForEach(s => this.AdvancedOutputViewModel.SetInfo.Add(new ConcentrationModel.SetInfoViewModel
                                  {
                                      SetNumber = s.SetNumber,
                                      SetName = s.SetName.Trim()
                                  }));

                                  // SelectedSet is used as a zero-based index into the list that
                                  // was just filled.
                                  this.AdvancedOutputViewModel.SelectedSetInfoVM = this.AdvancedOutputViewModel.SetInfo[calcResult.SelectedSet];
                              })));
                                   }
                               }
                           }
                       }
                       catch (Exception ex)
                       {
                           LoggerUtility.Log(ex.Message, ex.StackTrace);
                       }

                       return;
                   });
            }
        }
        #endregion

        #region Download

        /// <summary>
        /// Collects, by column label, the columns that contain incomplete rows and the columns
        /// whose complete rows repeat. A column "25.0" with rows (1,2), (1,2) and (null,3) is named
        /// in both lists. Calculate offers to proceed, and proceeding then drops those rows in
        /// CalculateBaseFromResponse.
        /// </summary>
        private StringBuilder CheckBlankAndDuplicatedData(Rcct4AdvancedCalculationRequestMessage request)
        {
            StringBuilder errorMessage = new StringBuilder();
            StringBuilder invalidNameForTemp = new StringBuilder();
            StringBuilder duplicateNameForTemp = new StringBuilder();
            foreach (Calculation calc in request.CalculationData)
            {
                var blankDataPairs = calc.InputDataPairs.FindAll(p => p.XValue == null || p.YValue == null);
                var validDataPairs = calc.InputDataPairs.FindAll(p => p.XValue != null && p.YValue != null);
                var idReference = request.IDReferences.Find(p => p.ID == calc.ID);

                if (blankDataPairs != null && blankDataPairs.Count > 0 && idReference != null)
                {
                    if (invalidNameForTemp.Length > 0)
                    {
                        invalidNameForTemp.Append(", ");
                    }
                    invalidNameForTemp.Append(idReference.Label);
                }

                // Duplicates are found by comparing the count of complete rows before and after
                // Distinct.
                var duplicatedDataPairs = validDataPairs.Distinct().ToList();
                if (duplicatedDataPairs.Count() != validDataPairs.Count && idReference != null)
                {
                    if (duplicateNameForTemp.Length > 0)
                    {
                        duplicateNameForTemp.Append(", ");
                    }
                    duplicateNameForTemp.Append(idReference.Label);
                }
            }

            if (invalidNameForTemp.Length > 0)
            {
                // Each resource is a format string whose {0} receives the joined labels.
                errorMessage.AppendFormat(Properties.Resources.TempContainsBlank + Environment.NewLine, invalidNameForTemp.ToString());
            }

            if (duplicateNameForTemp.Length > 0)
            {
                // When both kinds of problem exist, an extra line break separates the two
                // messages.
                if (invalidNameForTemp.Length > 0)
                {
                    errorMessage.Append(Environment.NewLine);
                }
                errorMessage.AppendFormat(Properties.Resources.TempContainsDuplicate + Environment.NewLine, duplicateNameForTemp.ToString());
            }
            return errorMessage;
        }

        /// <summary>
        /// Pairs each non-blank column's IDReference with its four coefficients from the last
        /// results, and adds the set selection and the current temperature, density and
        /// concentration units.
        /// </summary>
        private Rcct4AdvancedDownloadRequestMessage CreateDownloadRequest()
        {
            // Read from the field directly. The list must hold one result per non-blank column, in
            // column order, as produced by the last calculation.
            var list = this.mAdvancedOutputViewModel.AdvancedResultModel;
            var input = this.mAdvancedInputViewModel.AdvancedRequestModel;

            List<AdvancedCoefficientArgs> c = new List<AdvancedCoefficientArgs>();
            // For example, with T1 and T3 non-blank and T2 blank, T1 takes result 0 and T3 takes
            // result 1.
            int index = 0;
            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                // Coefficients are read in result order: the result list holds only the non-blank
                // columns, so each non-blank column takes the next result entry.
                c.Add(new AdvancedCoefficientArgs(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference, list[index].CoefficientA, list[index].CoefficientB, list[index].CoefficientC, list[index].CoefficientD));
                index++;
            }

            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                c.Add(new AdvancedCoefficientArgs(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference, list[index].CoefficientA, list[index].CoefficientB, list[index].CoefficientC, list[index].CoefficientD));
                index++;
            }

            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                c.Add(new AdvancedCoefficientArgs(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference, list[index].CoefficientA, list[index].CoefficientB, list[index].CoefficientC, list[index].CoefficientD));
                index++;
            }

            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                c.Add(new AdvancedCoefficientArgs(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference, list[index].CoefficientA, list[index].CoefficientB, list[index].CoefficientC, list[index].CoefficientD));
                index++;
            }

            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                c.Add(new AdvancedCoefficientArgs(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference, list[index].CoefficientA, list[index].CoefficientB, list[index].CoefficientC, list[index].CoefficientD));
                index++;
            }

            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                c.Add(new AdvancedCoefficientArgs(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference, list[index].CoefficientA, list[index].CoefficientB, list[index].CoefficientC, list[index].CoefficientD));
                index++;
            }

            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                c.Add(new AdvancedCoefficientArgs(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference, list[index].CoefficientA, list[index].CoefficientB, list[index].CoefficientC, list[index].CoefficientD));
                index++;
            }

            if (string.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference.Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                c.Add(new AdvancedCoefficientArgs(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference, list[index].CoefficientA, list[index].CoefficientB, list[index].CoefficientC, list[index].CoefficientD));
                index++;
            }
            ConcentrationModel.SetInfoViewModel setInfoVM = AdvancedOutputViewModel.SelectedSetInfoVM;
            // Revisions other than RCCT4 send set 0 with an empty name.
            SetInfoArgs setInfoArgs = new SetInfoArgs(0, "");

            if (this.Revision == Constants.RCCT4)
            {
                // For RCCT4 the selected set from the output view is used, so a set must be
                // selected.
                setInfoArgs = new SetInfoArgs(setInfoVM.SetNumber, setInfoVM.SetName);
            }

            // Units come from the unit view models rather than from the request model's settings.
            Rcct4AdvancedDownloadRequestMessage request = new Rcct4AdvancedDownloadRequestMessage(
                setInfoArgs,
            c,
            this.AdvancedInputViewModel.TemperatureVM.Unit.UnitKey,
            this.AdvancedInputViewModel.DensityVM.Unit.UnitKey,
            this.AdvancedInputViewModel.ConcentrationVM.Unit.UnitKey
            );

            return request;
        }

        private void EvaluateDownloadResponse(DownloadResponse response)
        {
        }

        /// <summary>
        /// Any answer other than Yes cancels the download. Yes runs the bypass download, and the
        /// flag is cleared either way, including on exceptions.
        /// </summary>
        private void EvaluateExistingCoeffResponse(MessageBoxResult result)
        {
            try
            {
                if (result != MessageBoxResult.Yes)
                {
                    mDownloadInProgress = false;
                    return;
                }

                DownloadWithByPassCheck();
                mDownloadInProgress = false;
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                mDownloadInProgress = false;
            }
        }

        private void EvaluateUnitConflictResponse(MessageBoxResult result)
        {
            try
            {
                if (result != MessageBoxResult.Yes)
                {
                    mDownloadInProgress = false;
                    return;
                }

                // The flag is cleared after the call returns, so the true value set inside
                // DownloadWithByPassUnitConflictCheck does not outlast this method.
                DownloadWithByPassUnitConflictCheck();
                mDownloadInProgress = false;
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                mDownloadInProgress = false;
            }
        }

        private void DownloadWithByPassCheck()
        {
        }

        private void DownloadWithByPassUnitConflictCheck()
        {
            mDownloadInProgress = true;
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Copies the response's ID references and, for each result, its four coefficients, ID and
        /// reference density. If an exception is thrown, it is logged, and the model is returned
        /// holding whatever was copied before it.
        /// </summary>
        private AdvancedResultModel ConvertResultToModel(Rcct4AdvancedCalculationResponseMessage response)
        {
            AdvancedResultModel model = new AdvancedResultModel();
            try
            {
                model.IDReferences.AddRange(response.IDReferences);

                response.Results.ForEach(x =>
                {
                    ConcentrationResultModel aModelItem = new ConcentrationResultModel()
                    {
                        CoefficientA = x.CoefA,
                        CoefficientB = x.CoefB,
                        CoefficientC = x.CoefC,
                        CoefficientD = x.CoefD,
                        ID = x.ID,
                        ReferenceDensity = x.ReferenceDensity
                    };

                    model.ResultModel.Add(aModelItem);
                });
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }
            return model;
        }

        /// <summary>
        /// Pads every empty collection from 8 down to 3 with as many blank rows as collection 1
        /// holds. If collection 1 has five rows and collection 6 is empty, collection 6 gets five
        /// blank rows. Collections 1 and 2 are never padded. All padded slots refer to the single
        /// DataPair instance created below, and the returned model is the argument itself.
        /// </summary>
        private Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel.AdvancedRequestModel ReinitializedModel(Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel.AdvancedRequestModel model)
        {
            var interimModel = model;
            List<DataPair> dataPairs = new List<DataPair>();
            DataPair dp = new DataPair() { XValue = null, YValue = null };
            for (int i = 0, count = model.AdvancedDataCollection1.DataCollection.Count; i < count; i++)
            {
                dataPairs.Add(dp);
            }

            if (model.AdvancedDataCollection8.DataCollection.Count == 0)
            {
                model.AdvancedDataCollection8.DataCollection.AddRange(dataPairs);
            }

            if (model.AdvancedDataCollection7.DataCollection.Count == 0)
            {
                model.AdvancedDataCollection7.DataCollection.AddRange(dataPairs);
            }

            if (model.AdvancedDataCollection6.DataCollection.Count == 0)
            {
                model.AdvancedDataCollection6.DataCollection.AddRange(dataPairs);
            }

            if (model.AdvancedDataCollection5.DataCollection.Count == 0)
            {
                model.AdvancedDataCollection5.DataCollection.AddRange(dataPairs);
            }

            if (model.AdvancedDataCollection4.DataCollection.Count == 0)
            {
                model.AdvancedDataCollection4.DataCollection.AddRange(dataPairs);
            }

            if (model.AdvancedDataCollection3.DataCollection.Count == 0)
            {
                model.AdvancedDataCollection3.DataCollection.AddRange(dataPairs);
            }

            return interimModel;
        }

        /// <summary>
        /// Installs an imported model. It pads empty columns and replaces any temperature, density
        /// or concentration unit that is not in its allowed list. It then loads the input, resets
        /// the output and refills it from the stored results. Finally it makes the imported state
        /// the new baseline.
        /// </summary>
        private void PostProcessAdvanceCalculationModel(Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel.AdvancedCalculationModel advancedModel)
        {
            bool hasChanged = false;
            var isTemperatureForceConvert = false;
            var isDensityForceConvert = false;
            UnitChangeEventArgs temperatureUnitChangeEventArgs = null;
            UnitChangeEventArgs densityUnitChangeEventArgs = null;

            var allUnits = UnitDetail.GetAllUnits();
            var interimModel = advancedModel.RequestModel;
            interimModel = ReinitializedModel(advancedModel.RequestModel);

            var temperatureUnit = interimModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit;

            // A temperature unit missing from the temperature list is replaced with degrees
            // Celsius. The change from the old key to Celsius is recorded so the values can be
            // converted after the model is installed.
            if (UnitDetail.GetTemperatureUnits().Find(p => p.UnitKey == temperatureUnit.UnitKey) == null)
            {
                temperatureUnitChangeEventArgs = new UnitChangeEventArgs(allUnits.Find(p => p.UnitKey == temperatureUnit.UnitKey).UnitKey, EnumUnit.kUnitDegC);
                isTemperatureForceConvert = true;
                interimModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit = UnitDetail.GetTemperatureUnits().Find(p => p.UnitKey == EnumUnit.kUnitDegC);
                hasChanged = true;
            }

            var densityUnit = interimModel.ConcentrationSettings.DensitySettings.Unit;

            // A density unit missing from the density list is replaced with kilograms per cubic
            // metre, and the change is recorded for conversion in the same way.
            if (UnitDetail.GetDensityUnits().Find(p => p.UnitKey == densityUnit.UnitKey) == null)
            {
                densityUnitChangeEventArgs = new UnitChangeEventArgs(allUnits.Find(p => p.UnitKey == densityUnit.UnitKey).UnitKey, EnumUnit.kUnitKgCum);
                isDensityForceConvert = true;
                interimModel.ConcentrationSettings.DensitySettings.Unit = UnitDetail.GetDensityUnits().Find(p => p.UnitKey == EnumUnit.kUnitKgCum);
                hasChanged = true;
            }

            var concentrationUnit = interimModel.ConcentrationSettings.ConcentrationUnitSettings.Unit;

            // A concentration unit missing from the list is replaced with the first allowed unit.
            // No value conversion is recorded for it.
            if (UnitDetail.GetConcentrationUnits().Find(p => p.UnitKey == concentrationUnit.UnitKey) == null)
            {
                var unit = allUnits.Find(p => p.UnitKey == concentrationUnit.UnitKey);
                interimModel.ConcentrationSettings.ConcentrationUnitSettings.Unit = UnitDetail.GetConcentrationUnits().FirstOrDefault();
                hasChanged = true;
            }

            if (hasChanged)
            {
                // One information message is shown however many units were replaced.
                ConcentrationFunction.ShowMessageBox(Properties.Resources.AdvancedNonSIDetected, MessageBoxType.OKInformation);
            }

            // The forced conversions run after the imported request model is installed. They pass
            // true, so values are converted without the confirmation that the unit-change handlers
            // would show.
            this.AdvancedInputViewModel.AdvancedRequestModel = interimModel;
            if (isTemperatureForceConvert)
            {
                this.AdvancedInputViewModel.ConvertTemperatureValues(temperatureUnitChangeEventArgs, true);
            }
            if (isDensityForceConvert)
            {
                this.AdvancedInputViewModel.ConvertDensityValues(densityUnitChangeEventArgs, true);
            }

            // The output is cleared first so nothing from the previous session remains when the
            // file holds no results.
            this.AdvancedOutputViewModel.SetInputData(null);
            this.AdvancedOutputViewModel.SetUnits(null, null, null);
            this.AdvancedOutputViewModel.SetIDReferences(null);
            this.AdvancedOutputViewModel.SetResultModel(null);
            this.AdvancedOutputViewModel.AdditionalReportModel = null;
            this.AdvancedOutputViewModel.AdditionalReportModel = advancedModel.ResponseModel.AdditionalReportModel;

            this.AdvancedOutputViewModel.Remarks = string.Empty;
            this.AdvancedOutputViewModel.Remarks = advancedModel.Remarks;
            this.AdvancedInputViewModel.SubstanceName = string.IsNullOrEmpty(advancedModel.SubstanceName) ? string.Empty : advancedModel.SubstanceName;

            // When the file holds results, the output is rebuilt from them and from the normalized
            // units. Otherwise the view returns to Input.
            if (advancedModel.ResponseModel.ResultModel.Count > 0)
            {
                this.AdvancedOutputViewModel.SetInputData(CreateCalculationItems());
                this.AdvancedOutputViewModel.SetUnits(AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit, AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.DensitySettings.Unit, AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.ConcentrationUnitSettings.Unit);
                this.AdvancedOutputViewModel.SetIDReferences(advancedModel.ResponseModel.IDReferences);
                this.AdvancedOutputViewModel.SetResultModel(advancedModel.ResponseModel.ResultModel);
                this.AdvancedOutputViewModel.AdditionalReportModel = advancedModel.ResponseModel.AdditionalReportModel;
                this.AdvancedOutputViewModel.Remarks = advancedModel.Remarks;
            }
            else
            {
                this.AdvancedViewState = ViewState.Input;
            }
            // The imported state becomes the baseline, so HasModification is false right after a
            // successful import.
            LastLoadedModel = GetLastLoadedModelString();
        }

        /// <summary>
        /// Asks for a file and builds the export model from the trimmed input and the current
        /// results. It then writes the model in Normal or Binary format and reports success or
        /// failure. Every exit clears the export flag.
        /// </summary>
        private void PerformExport()
        {
            try
            {
                mExportInProgress = true;

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "RCCT Files(*.rcctx)|*.rcctx";

                // ShowDialog returns false when the user cancels. The flag is cleared and nothing
                // is written.
                if (saveFileDialog.ShowDialog() == false)
                {
                    mExportInProgress = false;
                    return;
                }

                AdvancedCalculationModel model = GetModifiedModel();
                model.SubstanceName = AdvancedInputViewModel.SubstanceName;

                AdvancedResultModel resultModel = new AdvancedResultModel();
                // Results, report data, ID references, calibration, detector and remarks are added
                // only when the output has a result list. In that case Version changes from the
                // revision to the calculation version string.
                if (this.AdvancedOutputViewModel.AdvancedResultModel != null)
                {
                    resultModel.ResultModel.AssignNew<ConcentrationResultModel>(this.AdvancedOutputViewModel.AdvancedResultModel);
                    resultModel.AdditionalReportModel = AdvancedOutputViewModel.AdditionalReportModel;
                    resultModel.IDReferences.AssignNew(this.AdvancedOutputViewModel.IDReferences);

                    model.CalibrationName = AdvancedOutputViewModel.SelectedCalibration.CalibrationName;
                    model.DetectorName = AdvancedOutputViewModel.DetectorType.DetectorName;
                    model.Version = this.calcVersion.ToString();
                    model.Remarks = AdvancedOutputViewModel.Remarks;
                }
                model.ResponseModel = resultModel;

                byte[] streamToSave = ConcentrationHelper.SerializeModel(model);

                if (streamToSave != null)
                {
                    // The configuration decides the file format. The Normal format is used only
                    // when the configured export key equals the fixed value shown, ignoring case.
                    // Any other key, or an empty one, gives the Binary format.
                    RCCTConfiguration reader = RCCTConfiguration.LoadRCCTConfiguration();

                    if (!String.IsNullOrEmpty(reader.GeneralConfiguration.ExportReadableKey) && reader.GeneralConfiguration.ExportReadableKey.Equals("ROTA2003", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ConcentrationHelper.WriteStreamToFile(streamToSave, saveFileDialog.FileName, ConcentrationHelper.FileFormat.Normal);
                    }
                    else
                    {
                        ConcentrationHelper.WriteStreamToFile(streamToSave, saveFileDialog.FileName, ConcentrationHelper.FileFormat.Binary);
                    }
                }

                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ExportSuccessful, Welbetor.IA.Rcct.Common.MessageBoxType.OKInformation);
                mExportInProgress = false;
            }
            catch (WriteStreamException ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ExportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mExportInProgress = false;
            }
            catch (SerializationException ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ExportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mExportInProgress = false;
            }
            catch (DeserializationException ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ExportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mExportInProgress = false;
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ExportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mExportInProgress = false;
            }
        }

        /// <summary>
        /// Wraps the input's request model with the revision as Version. Each column that holds
        /// only one empty row is then cleared, so the export carries no placeholder rows.
        /// </summary>
        private AdvancedCalculationModel GetModifiedModel()
        {
            AdvancedCalculationModel model = new AdvancedCalculationModel()
            {
                RequestModel = this.AdvancedInputViewModel.AdvancedRequestModel,
                Version = this.Revision
            };

            if (CheckEmptyColumn(model.RequestModel.AdvancedDataCollection1.DataCollection))
            {
                model.RequestModel.AdvancedDataCollection1.DataCollection.Clear();
            }
            if (CheckEmptyColumn(model.RequestModel.AdvancedDataCollection2.DataCollection))
            {
                model.RequestModel.AdvancedDataCollection2.DataCollection.Clear();
            }
            if (CheckEmptyColumn(model.RequestModel.AdvancedDataCollection3.DataCollection))
            {
                model.RequestModel.AdvancedDataCollection3.DataCollection.Clear();
            }
            if (CheckEmptyColumn(model.RequestModel.AdvancedDataCollection4.DataCollection))
            {
                model.RequestModel.AdvancedDataCollection4.DataCollection.Clear();
            }
            if (CheckEmptyColumn(model.RequestModel.AdvancedDataCollection5.DataCollection))
            {
                model.RequestModel.AdvancedDataCollection5.DataCollection.Clear();
            }
            if (CheckEmptyColumn(model.RequestModel.AdvancedDataCollection6.DataCollection))
            {
                model.RequestModel.AdvancedDataCollection6.DataCollection.Clear();
            }
            if (CheckEmptyColumn(model.RequestModel.AdvancedDataCollection7.DataCollection))
            {
                model.RequestModel.AdvancedDataCollection7.DataCollection.Clear();
            }
            if (CheckEmptyColumn(model.RequestModel.AdvancedDataCollection8.DataCollection))
            {
                model.RequestModel.AdvancedDataCollection8.DataCollection.Clear();
            }

            return model;
        }

        /// <summary>
        /// Returns true only for exactly one row with both values null. For example, [(null,null)]
        /// gives true, while an empty list, [(null,3)] or two empty rows give false.
        /// </summary>
        private bool CheckEmptyColumn(List<DataPair> collection)
        {
            if (collection != null)
            {
                if (collection.Count == 1)
                {
                    if (collection[0].XValue == null)
                    {
                        if (collection[0].YValue == null)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Yes recalculates. Any other answer restores the input from the snapshot, shows the
        /// snapshot's results with the current units, and moves to Output.
        /// </summary>
        private void EvaluateProceedViewResult(MessageBoxResult result)
        {
            if (result == MessageBoxResult.Yes)
            {
                Calculate();
            }
            else
            {
                AdvancedCalculationModel model = this.GetModelFromLastLoadedString(this.LastLoadedModel);
                this.AdvancedInputViewModel.AdvancedRequestModel = model.RequestModel;
                this.AdvancedOutputViewModel.SetInputData(CreateCalculationItems());
                this.AdvancedOutputViewModel.SetUnits(AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit, AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.DensitySettings.Unit, AdvancedInputViewModel.AdvancedRequestModel.ConcentrationSettings.ConcentrationUnitSettings.Unit);
                this.AdvancedOutputViewModel.SetResultModel(model.ResponseModel.ResultModel);
                AdvancedViewState = ViewState.Output;
            }
        }
        #endregion

        #region UnitChange Events

        /// <summary>
        /// The confirmation answer decides whether the existing density values are converted into
        /// the new unit. The conversion runs synchronously.
        /// </summary>
        private void OnDensityUnitChange(object sender, UnitChangeEventArgs e)
        {
            this.mDensityUnitArgs = e;

            MessageBoxResult oRvalue = this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.DensUnitChangeConfirmation, Welbetor.IA.Rcct.Common.MessageBoxType.YesNoQuestion);

            bool isConvert = false;
            if (oRvalue == MessageBoxResult.Yes)
            {
                isConvert = true;
            }
            this.AdvancedInputViewModel.ConvertDensityValues(mDensityUnitArgs, isConvert);
        }

        /// <summary>
        /// Hold the most recent unit-change arguments for the conversions.
        /// </summary>
        private UnitChangeEventArgs mDensityUnitArgs;
        private UnitChangeEventArgs mTempUnitArgs;

        /// <summary>
        /// Unlike the density handler, the temperature conversion is queued on the dispatcher and
        /// runs after this handler returns.
        /// </summary>
        private void OnTemperatureUnitChange(object sender, UnitChangeEventArgs e)
        {
            this.mTempUnitArgs = e;

            MessageBoxResult oRvalue = this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.TempUnitChangeConfirmaton, Welbetor.IA.Rcct.Common.MessageBoxType.YesNoQuestion);


            bool isConvert = false;
            if (oRvalue == MessageBoxResult.Yes)
            {
                isConvert = true;
            }

            // The lambda reads mTempUnitArgs when it runs, not when it is queued. A later
            // temperature change made before it runs would therefore be converted with the newer
            // arguments.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => this.AdvancedInputViewModel.ConvertTemperatureValues(mTempUnitArgs, isConvert)), null);
        }

        #endregion

        #region Public Methods

        internal void Back()
        {
            PerformBack();
        }

        /// <summary>
        /// Report returns to Output. Any other state, including Input itself, ends in Input.
        /// </summary>
        private void PerformBack()
        {
            if (AdvancedViewState == ViewState.Report)
            {
                AdvancedViewState = ViewState.Output;
                return;
            }

            AdvancedViewState = ViewState.Input;
        }

        /// <summary>
        /// Runs the checks in order: pending calculation, data errors, the version mismatch from an
        /// import, duplicate temperatures, and blank or repeated rows. It then hands over to
        /// CalculateBaseFromResponse, which sends the request.
        /// </summary>
        public void Calculate()
        {
            try
            {
                if (mCalculateInProgress)
                {
                    return;
                }

                mCalculateInProgress = true;

                if (AdvancedInputViewModel.ContainsDataError)
                {
                    this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ContainsDataError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                    mCalculateInProgress = false;
                    return;
                }

                // After importing a file from a different version that has results, Yes
                // recalculates, No keeps the stored results on screen, and Cancel does nothing.
                if (isDirty && AdvancedOutputViewModel.AdvancedResultModel.Count > 0)
                {
                    MessageBoxResult version = ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.CalculationVersionMismatched, MessageBoxType.YesNoCancelQuestion);

                    if (version == MessageBoxResult.Yes)
                    {
                        this.isDirty = false;
                    }
                    else if (version == MessageBoxResult.No)
                    {
                        // The stored results are shown as they are, the dirty mark stays, and
                        // error estimation runs on them.
                        this.AdvancedViewState = ViewState.Output;
                        this.isDirty = true;
                        this.mCalculateInProgress = false;
                        this.AdvancedOutputViewModel.CalculateErrorEstimation();
                        return;
                    }
                    else
                    {
                        this.mCalculateInProgress = false;
                        return;
                    }
                }
                else if (isDirty)
                {
                    this.isDirty = false;
                }

                if (!isDirty)
                {
                    StringBuilder message;
                    Rcct4AdvancedCalculationRequestMessage calcRequest = this.CreateCalculationRequest();

                    // Duplicate temperatures block calculation with no option to proceed.
                    if (this.ContainsDuplicateTemperatureData(calcRequest))
                    {
                        ConcentrationFunction.ShowMessageBox(Properties.Resources.DuplicateTemperatureValuesErrorMessage, MessageBoxType.OKError);
                        mCalculateInProgress = false;
                        return;
                    }

                    message = this.CheckBlankAndDuplicatedData(calcRequest);

                    if (message != null && message.Length > 0)
                    {
                        // Blank or repeated rows only warn. The user may proceed, and those rows
                        // are then dropped before sending.
                        string confirmationMessage = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", message.ToString(), Environment.NewLine, Properties.Resources.ProceedToCalculate);
                        MessageBoxResult confirmationResult = this.ConcentrationFunction.ShowMessageBox(confirmationMessage, Welbetor.IA.Rcct.Common.MessageBoxType.YesNoWarning);

                        this.CalculateBaseFromResponse(confirmationResult);
                    }
                    else
                    {
                        this.CalculateBaseFromResponse(MessageBoxResult.Yes);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.CalculationFailed, MessageBoxType.OKError);
                mCalculateInProgress = false;
                AdvancedViewState = ViewState.Input;
            }
        }

        private bool ContainsDuplicateTemperatureData(Rcct4AdvancedCalculationRequestMessage calcRequest)
        {
            // Groups by label after rounding. Blank columns were already left out of the request,
            // so blank headers never count as duplicates.
            return calcRequest.IDReferences.GroupBy(g => g.Label).Where(c => c.Count() > 1).ToList().Count() > 0;
        }

        /// <summary>
        /// The request is built synchronously, and the flag is cleared in the response callback
        /// whatever the response is. A build failure shows a generic error instead.
        /// </summary>
        public void Download()
        {
            try
            {
                if (mDownloadInProgress)
                {
                    return;
                }

                mDownloadInProgress = true;

                var request = CreateDownloadRequest();

                ConcentrationFunction.ProcessMessage(request, (response) =>
                {
                    mDownloadInProgress = false;
                });
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                mDownloadInProgress = false;
                ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR, MessageBoxType.OKError);
            }
        }

        /// <summary>
        /// Export is refused while the input has data errors or the dirty mark from an import is
        /// set.
        /// </summary>
        public void Export()
        {
            mExportInProgress = true;

            if (AdvancedInputViewModel.ContainsDataError)
            {
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ContainsDataError, MessageBoxType.OKError);
                mExportInProgress = false;
                return;
            }

            if (isDirty)
            {
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportVersionMismatch, MessageBoxType.OKError);
                mExportInProgress = false;
                return;
            }

            AdvancedCalculationModel currentModel = GetCalculationModel();
            AdvancedCalculationModel lastLoadedModel = this.GetModelFromLastLoadedString(this.LastLoadedModel);

            // When the snapshot holds a real result (first B nonzero), the live model must still
            // equal the snapshot. Otherwise the user is told that the data changed since the
            // results were produced, and nothing is exported.
            if (lastLoadedModel.ResponseModel.ResultModel != null && lastLoadedModel.ResponseModel.ResultModel.Count > 0 && lastLoadedModel.ResponseModel.ResultModel[0].CoefficientB != 0.0f)
            {
                if (!(currentModel.Equals(lastLoadedModel)))
                {
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasModified, MessageBoxType.OKInformation);
                    mExportInProgress = false;
                    return;
                }
            }

            PerformExport();
        }

        /// <summary>
        /// Opens a file and deserializes it. If the user accepts the sensor check, it sets the
        /// dirty mark, installs the model and returns to Input. Every path ends by refreshing the
        /// buttons.
        /// </summary>
        public void Import()
        {
            try
            {
                mImportInProgress = true;

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "RCCT Files(*.rcctx)|*.rcctx";

                if (openFileDialog.ShowDialog() == false)
                {
                    mImportInProgress = false;
                    return;
                }

                byte[] streamToRead = ConcentrationHelper.ReadFileToStream(openFileDialog.FileName);
                // A null read is turned into ReadFileException, which the matching catch reports
                // as an import error.
                if (streamToRead == null)
                {
                    throw new ReadFileException("File is empty");
                }
                string validXmlContent = ConcentrationHelper.ReplaceInvalidXMLCharacter(Encoding.UTF8.GetString(streamToRead));
                AdvancedCalculationModel model = ConcentrationHelper.DeserializeToModel(typeof(AdvancedCalculationModel), validXmlContent) as AdvancedCalculationModel;

                if (model != null)
                {
                    // CheckSensorType returns true when the user declines a sensor mismatch. The
                    // import then stops silently, with no change made.
                    if (!CheckSensorType(model.DetectorName, model.CalibrationName))
                    {
                        CheckModelVersion(model);
                        PostProcessAdvanceCalculationModel(model);
                        ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ImportSuccessful, MessageBoxType.OKInformation);
                        this.AdvancedViewState = ViewState.Input;
                    }
                }
                else
                {
                    this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ImportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                }
                mImportInProgress = false;
            }
            catch (ReadFileException ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ImportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mImportInProgress = false;
            }
            catch (SerializationException ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ImportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mImportInProgress = false;
            }
            catch (DeserializationException ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ImportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mImportInProgress = false;
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.ImportHasError, Welbetor.IA.Rcct.Common.MessageBoxType.OKError);
                mImportInProgress = false;
            }
            functionProvider.UpdateButtons();
        }

        /// <summary>
        /// An empty version marks the import dirty. So does an unparseable one, since a null parse
        /// result gives a compare value of 1. With calcVersion 2.1.0, "2.1.0" is clean, while "2.0"
        /// and "2.1" are dirty, because Version treats a missing component as lower. A null
        /// calcVersion also gives 1.
        /// </summary>
        private void CheckModelVersion(AdvancedCalculationModel model)
        {
            if (!string.IsNullOrEmpty(model.Version))
            {
                Version fileCalcVersion;
                Version.TryParse(model.Version, out fileCalcVersion);
                int compareValue = fileCalcVersion == null ? 1 : fileCalcVersion.CompareTo(calcVersion);
                this.isDirty = compareValue != 0 ? true : false;
            }
            else
            {
                this.isDirty = true;
            }
        }

        /// <summary>
        /// An empty sensor name skips the check. An unknown detector asks the user: Yes selects the
        /// first detector and its first calibration, while No or Cancel reports a mismatch. A known
        /// detector is selected along with the calibration named in the file, compared exactly, or
        /// null if none matches.
        /// </summary>
        private bool CheckSensorType(string sensorType, string calibrationName)
        {
            bool hasFileMismatch = false;
            if (!string.IsNullOrEmpty(sensorType))
            {
                DetectorTypeModel detectorModel = this.AdvancedOutputViewModel.DetectorTypes.Where(x => x.DetectorName.Equals(sensorType)).FirstOrDefault();

                if (detectorModel == null)
                {
                    string message = string.Format(Properties.Resources.SensorMismatched, sensorType);
                    if (ConcentrationFunction.ShowMessageBox(message, MessageBoxType.YesNoCancelQuestion) == MessageBoxResult.Yes)
                    {
                        this.AdvancedOutputViewModel.DetectorType = this.AdvancedOutputViewModel.DetectorTypes.First();
                        this.AdvancedOutputViewModel.SelectedCalibration = this.AdvancedOutputViewModel.DetectorType.Calibrations.First();
                    }
                    else
                    {
                        hasFileMismatch = true;
                    }
                }
                else
                {
                    this.AdvancedOutputViewModel.DetectorType = detectorModel;
                    var selectedCalibration = detectorModel.Calibrations.Where(x => x.CalibrationName.Equals(calibrationName)).FirstOrDefault();
                    this.AdvancedOutputViewModel.SelectedCalibration = selectedCalibration;
                }
            }

            return hasFileMismatch;
        }

        public void ViewResult()
        {
        }

        public string Revision
        {
            get
            {
                return revision;
            }
            set
            {
                revision = value;
                if (!string.IsNullOrEmpty(revision))
                {
                    // The calculation version is looked up under "Advance" for this revision, and
                    // only for a non-empty revision. Otherwise the previous calcVersion is kept.
                    this.calcVersion = RCCTConfiguration.LoadRCCTConfiguration().GetBLCalcVersion("Advance", revision);
                }

                // Assigning a revision creates both child view models if they do not exist yet.
                this.AdvancedInputViewModel.Revision = revision;
                this.AdvancedOutputViewModel.Revision = revision;
            }
        }

        /// <summary>
        /// Used by CheckError as the minimum number of complete rows per column. At the default of
        /// 0, only a null row list is reported.
        /// </summary>
        public int MinimumDataEntry
        {
            get; set;
        }

        public bool ConnectedToDevice
        {
            get
            {
                return isDeviceConnected;
            }
            set
            {
                // Setting the value raises a change for CanDisplaySetInfo and refreshes the
                // buttons, since CanDownload depends on it.
                isDeviceConnected = value;
                OnPropertyChanged("CanDisplaySetInfo");
                functionProvider.UpdateButtons();
            }
        }

        /// <summary>
        /// Must be set before any command runs, because every message box and device request goes
        /// through it.
        /// </summary>
        public IConcentrationFunction ConcentrationFunction { get; set; }

        #endregion



        /// <summary>
        /// Copies the substance name and remarks into the report and switches to the Report view,
        /// which also turns off error estimation.
        /// </summary>
        public void Print()
        {
            this.mPrintInProgress = true;
            this.AdvancedReportViewModel.SubstanceName = this.AdvancedInputViewModel.SubstanceName;
            this.AdvancedReportViewModel.Remarks = this.AdvancedOutputViewModel.Remarks;
            this.AdvancedViewState = ViewState.Report;
            this.mPrintInProgress = false;
        }

        public bool HasModification
        {
            get
            {
                // Compares a fresh model with the deserialized snapshot, so it uses the same
                // fields as the snapshot and ignores remarks and version.
                var current = GetCalculationModel();
                var lastLoaded = GetModelFromLastLoadedString(LastLoadedModel);
                return !current.Equals(lastLoaded);
            }
        }

        /// <summary>
        /// Runs the managed cleanup and suppresses the finalizer, which is then no longer needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing. Only an explicit Dispose call
            // disposes the output view model; finalization does not.
            if (!this.mDisposed)
            {
                if (disposing)
                    if (mAdvancedOutputViewModel != null)
                        mAdvancedOutputViewModel.Dispose();
                this.mDisposed = true;
            }
        }

        ~AdvancedViewModel()
        {
            // Finalization passes false, so the managed output view model is not touched here.
            Dispose(false);
        }

        public IFunctionProvider FunctionProvider
        {
            // Exposes the provider created in the constructor.
            get { return this.functionProvider; }
        }
    }
}
