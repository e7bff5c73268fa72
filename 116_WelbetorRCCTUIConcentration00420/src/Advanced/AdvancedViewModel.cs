/*
 * Runs the advanced concentration screen. It gathers up to eight temperature data sets from
 * AdvancedInputViewModel, sends them through ConcentrationFunction for calculation and shows the
 * coefficients in AdvancedOutputViewModel. It can also download those coefficients to a device, or
 * save and load them as .rcctx files. Commands are gated by AdvancedViewState and by one
 * in-progress flag per operation, which the paths ending that operation reset. Dialogs are
 * asynchronous, so each flow continues in a callback handed to ShowMessageBox. LastLoadedModel
 * holds a serialized snapshot of input and result, refreshed after calculating or importing and
 * compared with the current state before viewing or exporting results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

using Microsoft.Win32;

using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
using Welbetor.RCCT.UI.Concentration_004204.Resources;
using Welbetor.RCCT.UI.Concentration_004204.Standard;
using Welbetor.RCCT.UI.Concentration_004204.Properties;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Owns both child view models and creates them lazily on first property read. Callers can
    /// therefore use the properties without a null check. The backing fields are read directly only
    /// in CanViewAccuarcy and CreateDownloadRequest.
    /// </summary>
    public class AdvancedViewModel : ViewModelBase, IConcentrationHandler
    {
        #region Private Members

        /// <summary>
        /// Each command is built on the first read of its property and cached here, so the view
        /// gets the same instance on every later read.
        /// </summary>
        private ICommand mCalculateClicked;
        private ICommand mViewAccuracyClicked;
        private ICommand mDownloadClicked;
        private ICommand mImportClicked;
        private ICommand mExportClicked;
        private ICommand mBackClick;

        private AdvancedInputViewModel mAdvancedInputViewModel;
        private AdvancedOutputViewModel mAdvancedOutputViewModel;

        /// <summary>
        /// Serialized snapshot (UTF-8 text) of the input request and result from the last
        /// calculation or import. ViewResult and Export deserialize it and compare it with the
        /// current state to detect edits made since.
        /// </summary>
        private string mLastLoadedModel;

        /// <summary>
        /// Switches between the Input and Output values that most command predicates below depend
        /// on.
        /// </summary>
        private ViewState mAdvancedViewState;
        /// <summary>
        /// In-progress flags. Each is set when its operation starts and reset when it ends, is
        /// cancelled or fails. CanImport, CanExport and CanDownload read their flags to disable the
        /// command in the meantime, while mCalculateInProgress matters to CanCalculate only in the
        /// Output state.
        /// </summary>
        private bool mCalculateInProgress;
        private bool mImportInProgress;
        private bool mExportInProgress;
        private bool mDownloadInProgress;

        /// <summary>
        /// Hold the unit-change event arguments while the confirmation dialog is open, because the
        /// dialog callback receives only the MessageBoxResult. The matching Evaluate...Response
        /// method reads them back.
        /// </summary>
        private UnitChangeEventArgs mDensityUnitArgs;
        private UnitChangeEventArgs mTempUnitArgs;

        #endregion

        #region Public Members

        #region Properties

        /// <summary>
        /// The setter raises change notification so the bound view switches panels, and the command
        /// predicates see the new state on their next evaluation.
        /// </summary>
        public ViewState AdvancedViewState
        {
            get { return mAdvancedViewState; }
            set
            {
                mAdvancedViewState = value;
                OnPropertyChanged("AdvancedViewState");
            }
        }

        public ICommand ExportClicked
        {
            // The first delegate runs the operation; the second is the enable check that reads the
            // matching Can... property.
            get { return mExportClicked ?? (mExportClicked = new RelayCommand(x => Export(), p => CanExport)); }
        }

        public ICommand ImportClicked
        {
            get { return mImportClicked ?? (mImportClicked = new RelayCommand(x => Import(), p => CanImport)); }
        }

        public ICommand DownloadClicked
        {
            get { return mDownloadClicked ?? (mDownloadClicked = new RelayCommand(x => Download(), p => CanDownload)); }
        }

        public ICommand ViewAccuracyClicked
        {
            get { return mViewAccuracyClicked ?? (mViewAccuracyClicked = new RelayCommand(x => ViewResult(), p => CanViewAccuarcy)); }
        }

        public ICommand CalculateClicked
        {
            get { return mCalculateClicked ?? (mCalculateClicked = new RelayCommand(x => Calculate(), p => CanCalculate)); }
        }

        public ICommand BackClick
        {
            // Back only sets the state to Input. It clears no results and leaves the snapshot
            // alone, so ViewAccuracy can later return to the same output.
            get { return mBackClick ?? (mBackClick = new RelayCommand(x => AdvancedViewState = ViewState.Input, p => CanBack)); }
        }

        /// <summary>
        /// Returns false only in the Output state while no calculation is running; in the Input
        /// state it is true even during a calculation. Example: Output with mCalculateInProgress
        /// false gives false, Output with it true gives true, and Input gives true either way.
        /// </summary>
        private bool CanCalculate
        {
            get
            {
                var blnCanCalculate = true;
                if (AdvancedViewState == ViewState.Output && !mCalculateInProgress)
                {
                    blnCanCalculate = false;
                }
                return blnCanCalculate;
            }
        }

        /// <summary>
        /// All three must hold: a device connection, the Output state, and no download already
        /// running.
        /// </summary>
        private bool CanDownload
        {
            get
            {
                var blnCanDownload = false;
                
                if (ConnectedToDevice && AdvancedViewState == ViewState.Output && !mDownloadInProgress)
                {
                    blnCanDownload = true;
                }
                return blnCanDownload;
            }
        }

        /// <summary>
        /// A result counts as present only when the first coefficient set has a non-zero
        /// CoefficientB; a zero there is treated as no result. Example: a single result row with
        /// CoefficientB 0 keeps the command disabled even in the Input state.
        /// </summary>
        private bool CanViewAccuarcy
        {
            get
            {
                var blnCanViewAccuarcy = false;
                var blnHavingResult = mAdvancedOutputViewModel != null
                                      && mAdvancedOutputViewModel.AdvancedResultModel != null
                                      && mAdvancedOutputViewModel.AdvancedResultModel.Count > 0
                                      && mAdvancedOutputViewModel.AdvancedResultModel[0].CoefficientB != 0;

                if (AdvancedViewState == ViewState.Input && blnHavingResult)
                {
                    blnCanViewAccuarcy = true;
                }

                return blnCanViewAccuarcy;
            }
        }

        /// <summary>
        /// Import and export are blocked only by their own in-progress flags, whatever the view
        /// state.
        /// </summary>
        private bool CanImport
        {
            get
            {
                return !mImportInProgress;
            }
        }

        private bool CanExport
        {
            get
            {
                return !mExportInProgress;
            }
        }

        /// <summary>
        /// Back is available only from the Output state.
        /// </summary>
        private bool CanBack
        {
            get
            {
                if(AdvancedViewState != ViewState.Output)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// First read creates an empty output view model, so reads through this property do not
        /// return null unless null was assigned. The setter replaces the instance and notifies the
        /// view.
        /// </summary>
        public AdvancedOutputViewModel AdvancedOutputViewModel
        {
            get
            {
                if (mAdvancedOutputViewModel == null)
                {
                    mAdvancedOutputViewModel = new AdvancedOutputViewModel();
                }
                return mAdvancedOutputViewModel;
            }
            set
            {
                mAdvancedOutputViewModel = value;
                OnPropertyChanged("AdvancedOutputViewModel");
            }
        }

        /// <summary>
        /// First read creates the input view model and subscribes the two unit-change handlers. The
        /// IsEvent...Registered checks, keyed by handler name, keep either handler from being
        /// attached twice.
        /// </summary>
        public AdvancedInputViewModel AdvancedInputViewModel
        {
            get
            {
                if (mAdvancedInputViewModel == null)
                {
                    mAdvancedInputViewModel = new AdvancedInputViewModel();
                    if (!mAdvancedInputViewModel.IsEventDensityUnitChangedRegistered("OnDensityUnitChange"))
                    {
                        mAdvancedInputViewModel.DensityUnitChangeEvent += OnDensityUnitChange;
                    }
                    if (!mAdvancedInputViewModel.IsEventTemperatureUnitChangedRegistered("OnTemperatureUnitChange"))
                    {
                        mAdvancedInputViewModel.TemperatureUnitChangeEvent += OnTemperatureUnitChange;
                    }
                }
                return mAdvancedInputViewModel;
            }
            // A newly assigned instance gets the same two subscriptions before the change
            // notification, so unit changes made on it still open the confirmation dialogs.
            set
            {
                mAdvancedInputViewModel = value;
                if (!mAdvancedInputViewModel.IsEventDensityUnitChangedRegistered("OnDensityUnitChange"))
                {
                    mAdvancedInputViewModel.DensityUnitChangeEvent += OnDensityUnitChange;
                }
                if (!mAdvancedInputViewModel.IsEventTemperatureUnitChangedRegistered("OnTemperatureUnitChange"))
                {
                    mAdvancedInputViewModel.TemperatureUnitChangeEvent += OnTemperatureUnitChange;
                }
                OnPropertyChanged("AdvancedInputViewModel");
            }
        }

        /// <summary>
        /// Plain string with no change notification. It is refreshed in the constructor, in the
        /// calculation callback and at the end of an import.
        /// </summary>
        public string LastLoadedModel
        {
            get { return mLastLoadedModel; }
            set { mLastLoadedModel = value; }
        }

        /// <summary>
        /// Copied unchanged into each calculation request.
        /// </summary>
        public string Revision { get; set; }

        /// <summary>
        /// Minimum number of data pairs each non-blank temperature needs. CheckError compares it
        /// with the count left after NaN and repeated pairs are removed.
        /// </summary>
        public int MinimumDataEntry { get; set; }

        /// <summary>
        /// Within this class, only CanDownload reads this flag.
        /// </summary>
        public bool ConnectedToDevice { get; set; }

        /// <summary>
        /// All dialogs, calculations and downloads go through this service. None of the methods
        /// check it for null, so it must be set before any command runs.
        /// </summary>
        public IConcentrationFunction ConcentrationFunction { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the initial snapshot. Doing so reads both child view model properties, which
        /// creates them and subscribes the unit handlers.
        /// </summary>
        public AdvancedViewModel()
        {
            LastLoadedModel = GetLastLoadedModelString();
        }

        #endregion

        #region Methods

        #region Private Methods

        /// <summary>
        /// Serializes the current input and result and decodes the bytes as UTF-8 text. If
        /// SerializeModel returns null, the snapshot becomes the empty string.
        /// </summary>
        private string GetLastLoadedModelString()
        {
            var modelString = string.Empty;
            var calculationModel = GetCalculationModel();
            var serializedByteArray = ConcentrationHelper.SerializeModel(calculationModel);
            if (serializedByteArray != null)
            {
                modelString = Encoding.UTF8.GetString(serializedByteArray);
            }
            return modelString;
        }

        /// <summary>
        /// Rebuilds a model from a snapshot string by re-encoding it to UTF-8 bytes and back,
        /// passing it through ReplaceInvalidXMLCharacter, then deserializing. GetBytes returns an
        /// array for any non-null string, so the deserialized result replaces the initial empty
        /// model. That result is null if the object is not an AdvancedCalculationModel.
        /// </summary>
        private AdvancedCalculationModel GetModelFromLastLoadedString(string content)
        {
            var model = new AdvancedCalculationModel();
            var contentBytes = Encoding.UTF8.GetBytes(content);
            if (contentBytes != null)
            {
                var modelContent = ConcentrationHelper.ReplaceInvalidXMLCharacter(Encoding.UTF8.GetString(contentBytes));
                model = ConcentrationHelper.DeserializeToModel(typeof (AdvancedCalculationModel),
                                                               modelContent) as AdvancedCalculationModel;
            }
            return model;
        }

        /// <summary>
        /// Combines the current input request with the output's results and ID references into one
        /// AdvancedCalculationModel. This is what gets serialized for the snapshot and compared
        /// with it.
        /// </summary>
        private ConcentrationModel.AdvancedCalculationModel GetCalculationModel()
        {
            var responseModel = new AdvancedResultModel();
            responseModel.ResultModel = AdvancedOutputViewModel.AdvancedResultModel;
            responseModel.IDReferences = AdvancedOutputViewModel.IDReferences;

            var calculationModel = new AdvancedCalculationModel()
            {
                RequestModel = AdvancedInputViewModel.AdvancedRequestModel,
                ResponseModel = responseModel,
            };
            return calculationModel;
        }

        /// <summary>
        /// Builds one Calculation per non-blank slot, T1 to T8, pairing the slot's IDReference ID
        /// with the pairs of the matching AdvancedDataCollection. A slot is blank when its label
        /// equals the BlankHeader resource under String.Compare, which is culture- and
        /// case-sensitive. Example: if only T1 and T3 carry labels, the list holds two items with
        /// those two IDs.
        /// </summary>
        private List<Calculation> CreateCalculationItems()
        {
            var calculations = new List<Calculation>();
            try
            {
                Calculation calculation;
                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    calculation = new Calculation()
                                  {
                                      ID = AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference.ID,
                                      InputDataPairs =
                                          AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection1.
                                          DataCollection,
                                  };
                    calculations.Add(calculation);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    calculation = new Calculation()
                                  {
                                      ID = AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference.ID,
                                      InputDataPairs =
                                          AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection2.
                                          DataCollection,
                                  };
                    calculations.Add(calculation);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    calculation = new Calculation()
                                  {
                                      ID = AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference.ID,
                                      InputDataPairs =
                                          AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection3.
                                          DataCollection,
                                  };
                    calculations.Add(calculation);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    calculation = new Calculation()
                                  {
                                      ID = AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference.ID,
                                      InputDataPairs =
                                          AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection4.
                                          DataCollection,
                                  };
                    calculations.Add(calculation);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    calculation = new Calculation()
                                  {
                                      ID = AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference.ID,
                                      InputDataPairs =
                                          AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection5.
                                          DataCollection,
                                  };
                    calculations.Add(calculation);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    calculation = new Calculation()
                                  {
                                      ID = AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference.ID,
                                      InputDataPairs =
                                          AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection6.
                                          DataCollection,
                                  };
                    calculations.Add(calculation);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    calculation = new Calculation()
                                  {
                                      ID = AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference.ID,
                                      InputDataPairs =
                                          AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection7.
                                          DataCollection,
                                  };
                    calculations.Add(calculation);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    calculation = new Calculation()
                                  {
                                      ID = AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference.ID,
                                      InputDataPairs =
                                          AdvancedInputViewModel.AdvancedRequestModel.AdvancedDataCollection8.
                                          DataCollection,
                                  };
                    calculations.Add(calculation);
                }

            }
            catch
            {
               
            }

            // An exception while reading any slot ends the scan without a log entry. The list
            // returned then holds only the slots processed before the failure.
            return calculations;

        }

        /// <summary>
        /// Builds an RCCT3AdvanceCalculationRequest. Temperature settings fill the X unit and
        /// temperature fields; density settings fill the Y unit, density and mass flow fields. The
        /// IDReference of each non-blank slot is then added, using the same label test as
        /// CreateCalculationItems. On an exception it logs and clears mCalculateInProgress. It
        /// returns null if the failure came before request was assigned, otherwise the partly
        /// filled request.
        /// </summary>
        private CalculationRequest CreateCalculationRequest()
        {
            CalculationRequest request = null;
            try
            {
                var advancedRequestModel = AdvancedInputViewModel.AdvancedRequestModel;
                var temperatureSettingsModel = advancedRequestModel.ConcentrationSettings.TemperatureSettings;
                var densitySettingModel = advancedRequestModel.ConcentrationSettings.DensitySettings;
                var advanceRequest = new RCCT3AdvanceCalculationRequest();

                advanceRequest.Revision = Revision;
                advanceRequest.XUnit = temperatureSettingsModel.CommonSettings.Unit.UnitKey;
                advanceRequest.ReferenceTemperature = temperatureSettingsModel.ReferenceTemperature;
                advanceRequest.TemperatureRange = temperatureSettingsModel.TemperatureRange;
                advanceRequest.TemperatureAccuracy = temperatureSettingsModel.CommonSettings.PerformanceSpecificationAccuracy;
                advanceRequest.TemperatureVariance = temperatureSettingsModel.CommonSettings.Variance;

                advanceRequest.YUnit = densitySettingModel.Unit.UnitKey;
                advanceRequest.DensityAccuracy = densitySettingModel.PerformanceSpecificationAccuracy;
                advanceRequest.DensityVariance = densitySettingModel.Variance;

                advanceRequest.MassFlowAccuracy = densitySettingModel.MassFlowAccuracy;
                request = advanceRequest;

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference);
                }

                if (
                    String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference.Label,
                                   Properties.Resources.BlankHeader) != 0)
                {
                    request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference);
                }

                // Each entry added here comes from a slot whose IDReference was added above, which
                // is what lets CheckError and CheckBlankAndDuplicatedData look labels up by ID.
                request.CalculationData.AddRange(CreateCalculationItems());
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                mCalculateInProgress = false;
            }
            return request;
        }

        /// <summary>
        /// Returns an empty builder when nothing is wrong, or when the request or its data list is
        /// null. Otherwise it holds the minimum-count line and/or a line naming each non-blank
        /// temperature with fewer than MinimumDataEntry pairs. Example: with MinimumDataEntry 5,
        /// slot A with 3 pairs and slot C with 5 pairs lists only A; with both at 3, {0} becomes
        /// "A, C" and {1} becomes "5".
        /// </summary>
        private StringBuilder CheckError(CalculationRequest request)
        {
            var sb = new StringBuilder();

            // Check minimum 2 temperature data
            if (request != null && request.CalculationData != null)
            {

                if (request.CalculationData.Count < 2)
                {
                    sb.AppendFormat("{0}{1}", Properties.Resources.AdvMinimumTemperatures, Environment.NewLine);
                }


                // Check minimum data points for all temperature data
                var NotCompleteTemperatures = new StringBuilder();
                foreach (var calcItem in request.CalculationData)
                {
                    // The label is taken from the IDReference sharing the item's ID, which
                    // CreateCalculationRequest adds for every slot it turns into a Calculation.
                    string temperatureLabel = request.IDReferences.Find(
                            p => p.ID == calcItem.ID).Label;

                    //skip blank temperature
                    if (string.Compare(temperatureLabel, Properties.Resources.BlankHeader) != 0)
                    {
                        if (calcItem.InputDataPairs == null || calcItem.InputDataPairs.Count < MinimumDataEntry)
                        {
                            if (NotCompleteTemperatures.Length > 0)
                            {
                                NotCompleteTemperatures.Append(", ");
                            }
                            NotCompleteTemperatures.Append(
                                temperatureLabel);
                        }
                    }
                }

                if (NotCompleteTemperatures.Length > 0)
                {
                    // Placeholders are substituted with Replace rather than string.Format, so the
                    // resource text needs literal {0} and {1} markers, and braces elsewhere in it
                    // are left untouched.
                    sb.Append(Properties.Resources.AtleastMinForTemp.Replace("{0}", NotCompleteTemperatures.ToString()).Replace("{1}", MinimumDataEntry.ToString()));
                }

            }

            return sb;
        }

        /// <summary>
        /// Continuation of Calculate, called directly or as the warning dialog's callback; any
        /// answer other than Yes cancels. It rebuilds the request and drops pairs with a NaN value
        /// and repeats of a pair. It then runs CheckError on the cleaned data, and any errors are
        /// shown and stop the calculation. Otherwise the request goes to
        /// ConcentrationFunction.Calculate with a callback that fills the output.
        /// </summary>
        private void CalculateBaseFromResponse(MessageBoxResult result)
        {
            if (result != MessageBoxResult.Yes)
            {
                mCalculateInProgress = false;
                return;
            }

            var request = CreateCalculationRequest();

            foreach (var calculation in request.CalculationData)
            {
                // A NaN in either value marks a blank row, the same test used for the blank-row
                // warning in CheckBlankAndDuplicatedData.
                calculation.InputDataPairs = calculation.InputDataPairs.FindAll(p => !(float.IsNaN(p.XValue) || float.IsNaN(p.YValue)));
                // Distinct relies on DataPair's own equality. Example: pairs (20, 998), (NaN,
                // 997), (20, 998) end as the single pair (20, 998) if DataPair compares by value.
                calculation.InputDataPairs = calculation.InputDataPairs.Distinct().ToList();
            }

            // Check Error
            var sbError = CheckError(request);

            // These errors cannot be overridden, unlike the blank and duplicate warnings in
            // Calculate, which the user may accept.
            if (sbError.Length > 0)
            {
                ConcentrationFunction.ShowMessageBox(sbError.ToString(), MessageBoxType.OKError);
                mCalculateInProgress = false;
                return;
            }

                // The callback clears the in-progress flag first, then switches to Output even
                // when no result could be built, in which case the output result is set to null.
                // ConvertResultToModel never returns null, so that case arises only for a null
                // response or one of another type. The snapshot is retaken last, so ViewResult and
                // Export treat this result as unmodified.
                ConcentrationFunction.Calculate(request, (response) =>
                {
                    mCalculateInProgress = false;
                    AdvancedResultModel resultModel = null;
                    if (response != null && response is RCCT3AdvanceCalculationResponse)
                    {
                        resultModel = ConvertResultToModel(response as RCCT3AdvanceCalculationResponse);
                    }
                    if (resultModel != null)
                    {
                        AdvancedOutputViewModel.IDReferences = resultModel.IDReferences;
                        AdvancedOutputViewModel.AdvancedResultModel = resultModel.ResultModel;
                    }
                    else
                    {
                        AdvancedOutputViewModel.AdvancedResultModel = null;
                    }
                    AdvancedViewState = ViewState.Output;
                    LastLoadedModel = GetLastLoadedModelString();
                });

        }

        /// <summary>
        /// Builds the warning shown before calculating. One line names each temperature with rows
        /// holding a NaN value, and another names each temperature with repeated valid pairs, with
        /// an empty line between them when both appear. Items whose ID has no IDReference are left
        /// out. Example: A with a blank row and B with a repeated pair give TempContainsBlank with
        /// "A", an empty line, then TempContainsDuplicate with "B".
        /// </summary>
        private StringBuilder CheckBlankAndDuplicatedData(CalculationRequest request)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder blankTemperature = new StringBuilder();
            StringBuilder duplicateTemperature = new StringBuilder();
            foreach (var calc in request.CalculationData)
            {
                // Rows are split with the same NaN test that CalculateBaseFromResponse filters by,
                // so what is reported here is what gets dropped there.
                List<DataPair> inValidList = calc.InputDataPairs.FindAll(p => float.IsNaN(p.XValue) || float.IsNaN(p.YValue));
                List<DataPair> validList = calc.InputDataPairs.FindAll(p => !(float.IsNaN(p.XValue) || float.IsNaN(p.YValue)));
                IDReference temperature = request.IDReferences.Find(p => p.ID == calc.ID);

                //Get all blank rows
                if (inValidList != null && inValidList.Count > 0 && temperature != null)
                {
                    if (blankTemperature.Length > 0)
                    {
                        blankTemperature.Append(", ");
                    }
                    blankTemperature.Append(temperature.Label);
                }


                // A shorter distinct sequence means at least one valid pair occurs more than once.
                var distinctValidList = validList.Distinct();

                if (distinctValidList.Count() != validList.Count && temperature != null)
                {
                    if (duplicateTemperature.Length > 0)
                    {
                        duplicateTemperature.Append(", ");
                    }
                    duplicateTemperature.Append(temperature.Label);
                }
            }
            if (blankTemperature.Length > 0)
            {
                sb.AppendFormat(Properties.Resources.TempContainsBlank + Environment.NewLine, blankTemperature.ToString());
            }

            if (duplicateTemperature.Length > 0)
            {
                if (blankTemperature.Length > 0)
                {
                    sb.Append(Environment.NewLine);
                }
                sb.AppendFormat(Properties.Resources.TempContainsDuplicate + Environment.NewLine, duplicateTemperature.ToString());
            }

            return sb;
        }

        /// <summary>
        /// Packs the result coefficients, the temperature, density and concentration unit keys, and
        /// the non-blank slots' ID references into an RCCT3AdvanceDownloadRequest. With no result
        /// rows, the coefficient list stays empty. It reads both child view model fields directly,
        /// relying on their creation during construction.
        /// </summary>
        private DownloadRequest CreateDownloadRequest(bool byPassCoefficients)
        {
            var request = new RCCT3AdvanceDownloadRequest();
            var results = mAdvancedOutputViewModel.AdvancedResultModel;
            var advancedParameter = mAdvancedInputViewModel.AdvancedRequestModel;
            request.ByPassReadExistingCoeffs = byPassCoefficients;
            request.TemperatureUnit = advancedParameter.ConcentrationSettings.TemperatureSettings.
                CommonSettings.Unit.UnitKey;
            request.DensityUnit = advancedParameter.ConcentrationSettings.DensitySettings.Unit.UnitKey;
            request.ConcentrationUnit = advancedParameter.ConcentrationSettings.ConcentrationUnitSettings.Unit.UnitKey;

            if (results != null && results.Count > 0)
            {
                foreach (var result in results)
                {
                    request.Coefficients.Add(new RCCT3AdvanceCoefficients()
                    {
                        ID = result.ID,
                        CoefA = result.CoefficientA,
                        CoefB = result.CoefficientB,
                        CoefC = result.CoefficientC,
                        CoefD = result.CoefficientD
                    });
                }
            }

            if (String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference.Label, Properties.Resources.BlankHeader) != 0)
            {
                request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT1.IDReference);
            }

            if (String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference.Label, Properties.Resources.BlankHeader) != 0)
            {
                request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT2.IDReference);
            }

            if (String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference.Label, Properties.Resources.BlankHeader) != 0)
            {
                request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT3.IDReference);
            }

            if (String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference.Label, Properties.Resources.BlankHeader) != 0)
            {
                request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT4.IDReference);
            }

            if (String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference.Label, Properties.Resources.BlankHeader) != 0)
            {
                request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT5.IDReference);
            }

            if (String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference.Label, Properties.Resources.BlankHeader) != 0)
            {
                request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT6.IDReference);
            }

            if (String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference.Label, Properties.Resources.BlankHeader) != 0)
            {
                request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT7.IDReference);
            }

            if (String.Compare(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference.Label, Properties.Resources.BlankHeader) != 0)
            {
                request.IDReferences.Add(AdvancedInputViewModel.AdvancedInputDataViewModelT8.IDReference);
            }

            return request;
        }

        /// <summary>
        /// Callback for every download attempt; a null response only clears the flag. The branches
        /// are checked in a fixed order, so an existing-coefficient answer wins over any error text
        /// or unit problem in the same response. The two Yes/No branches leave mDownloadInProgress
        /// set, because their callbacks either start another download or clear it.
        /// </summary>
        private void EvaluateDownloadResponse(DownloadResponse response)
        {
            try
            {
                if (response == null)
                {
                    mDownloadInProgress = false;
                    return;
                }

                // A response of any other type becomes null here. The exception this causes on the
                // next line is caught below, which logs it and clears the flag.
                var advancedResponse = response as RCCT3AdvanceDownloadResponse;
               
                if (advancedResponse.IsCoefficientExisting)
                {
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.CoefficientAlreadyExists,
                                                         MessageBoxType.YesNoQuestion,
                                                         EvaluateExistingCoeffResponse);
                }
                else if (!String.IsNullOrEmpty(advancedResponse.DownloadException) &&
                        String.Compare(advancedResponse.DownloadException, "Device Write Protect Enabled") != 0)
                {
                    // Any download error text other than the write-protect message is reported as
                    // a failure and logged.
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.DownloadFailed, MessageBoxType.OKError);
                    LoggerUtility.Log(advancedResponse.DownloadException,
                                      "at AdvancedViewModel.EvaluateDownloadResponse(DownloadResponse response)");
                    mDownloadInProgress = false;
                }
                else if (String.Compare(advancedResponse.DownloadException, "Device Write Protect Enabled") == 0)
                {
                    // Write protection is only logged; no dialog is shown from this branch.
                    LoggerUtility.Log(advancedResponse.DownloadException,
                                     "at AdvancedViewModel.EvaluateDownloadResponse(DownloadResponse response)");
                    mDownloadInProgress = false;
                }
                else if (advancedResponse.IsTemperatureSIUnitViolation || advancedResponse.IsDensitySIUnitViolation ||
                        advancedResponse.IsConcentrationSIUnitViolation)
                {
                    // SI unit violations end the download with an error, whereas unit conflicts
                    // below ask whether to download anyway.
                    ConcentrationFunction.ShowMessageBox(
                        ConcentrationHelper.ConstrucSItUnitViolationMessage(advancedResponse), MessageBoxType.OKError);
                    mDownloadInProgress = false;
                }
                else if (advancedResponse.IsDensityUnitConflict || advancedResponse.IsTemperatureUnitConflict)
                {
                    // A Yes answer reaches EvaluateUnitConflictResponse, which repeats the
                    // download with the unit check bypassed.
                    ConcentrationFunction.ShowMessageBox(
                        ConcentrationHelper.ConstructUnitConflictMessage(advancedResponse), MessageBoxType.YesNoQuestion,
                        EvaluateUnitConflictResponse);
                }
                else
                {
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.DownloadSuccessful, MessageBoxType.OKInformation);
                    mDownloadInProgress = false;
                }
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
                mDownloadInProgress = false;
            }
        }

        /// <summary>
        /// Answer to the existing-coefficients question: No clears the flag, Yes overwrites through
        /// DownloadWithByPassCheck.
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

                    // Starts a second write that sets the flag itself; its response clears it.
                    DownloadWithByPassCheck();

            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
                mDownloadInProgress = false;
            }
           
        }

        /// <summary>
        /// Answer to the unit-conflict question: anything but Yes ends the download, and Yes
        /// retries with both bypass flags. Exceptions from that retry are caught here, because
        /// DownloadWithByPassUnitConflictCheck has no handler of its own.
        /// </summary>
        private void EvaluateUnitConflictResponse(MessageBoxResult result)
        {
            try
            {
                if (result != MessageBoxResult.Yes)
                {
                    mDownloadInProgress = false;
                    return;
                }

                    DownloadWithByPassUnitConflictCheck();
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
                mDownloadInProgress = false;
            }
            
        }

        /// <summary>
        /// Resends the coefficients with ByPassReadExistingCoeffs set. A false return from Download
        /// clears the flag at once; otherwise EvaluateDownloadResponse handles the answer, and may
        /// again ask about unit conflicts.
        /// </summary>
        private void DownloadWithByPassCheck()
        {
            try
            {
                mDownloadInProgress = true;
                var downloadRequest = CreateDownloadRequest(true);
                downloadRequest.ByPassReadExistingCoeffs = true;
                if (!ConcentrationFunction.Download(downloadRequest, EvaluateDownloadResponse))
                {
                    mDownloadInProgress = false;
                }
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
                mDownloadInProgress = false;
            }
        
        }

        /// <summary>
        /// Sets ByPassCheckUnitConflict as well as the existing-coefficient bypass, so neither
        /// question is asked again for this attempt.
        /// </summary>
        private void DownloadWithByPassUnitConflictCheck()
        {
            mDownloadInProgress = true;
            var downloadRequest = CreateDownloadRequest(true);
            downloadRequest.ByPassReadExistingCoeffs = true;
            downloadRequest.ByPassCheckUnitConflict = true;
            if (!ConcentrationFunction.Download(downloadRequest, EvaluateDownloadResponse))
            {
                mDownloadInProgress = false;
            }
        }

        /// <summary>
        /// Copies the ID references and each result's coefficients and error figures into a new
        /// AdvancedResultModel. It never returns null: if copying throws, the exception is logged
        /// and the model is returned holding whatever was added before the failure.
        /// </summary>
        private AdvancedResultModel ConvertResultToModel(RCCT3AdvanceCalculationResponse response)
        {
            var model = new AdvancedResultModel();
            try
            {
                model.IDReferences.AddRange(response.IDReferences);
                response.Results.ForEach(x =>
                {
                    ConcentrationResultModel resultModel = new ConcentrationResultModel()
                                                           {
                                                               CoefficientA = x.CoefA,
                                                               CoefficientB = x.CoefB,
                                                               CoefficientC = x.CoefC,
                                                               CoefficientD = x.CoefD,
                                                               DensityError = x.DensityError,
                                                               FitError = x.FitError,
                                                               ID = x.ID,
                                                               ReferenceDensity = x.ReferenceDensity,
                                                               TemperatureError = x.TemperatureError,
                                                               TotalError = x.TotalError
                                                           };
                    model.ResultModel.Add(resultModel);
                }
                    );
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
            }

            return model;
        }

        /// <summary>
        /// Adjusts an imported model to the units this screen supports before binding it. A
        /// temperature unit absent from the temperature list becomes kUnitDegK, and a density unit
        /// absent from the density list becomes kUnitKgCum. A single information dialog reports
        /// either change. The request is then bound, stored values are converted from the old unit
        /// to the new, results are restored and the snapshot is retaken.
        /// </summary>
        private void PostProcessAdvanceCalculationModel(AdvancedCalculationModel advancedModel)
        {
            // for not support SI unit
            var isShowMsg = false;
            var isDensityConverted = false;
            var isFlowUnitChange = false;
            UnitChangeEventArgs args = null;
            UnitChangeEventArgs flowArgs = null;

            // Step 1: Valid the model
            var unitList = UnitDetail.GetAllUnits();
            var advancedRequestModel = advancedModel.RequestModel;
            var temperatureModel = advancedRequestModel.ConcentrationSettings.TemperatureSettings;
            var temperatureUnit = temperatureModel.CommonSettings.Unit;
            if (UnitDetail.GetTemperatureUnits().Find(p => p.UnitKey == temperatureUnit.UnitKey) == null)
            {
                // The old unit is looked up in the full unit list to build conversion arguments
                // from its key to kUnitDegK; isFlowUnitChange marks this temperature change.
                var unit =
                    unitList.Find(p => p.UnitKey == temperatureUnit.UnitKey);
                args = new UnitChangeEventArgs(unit.UnitKey, EnumUnit.kUnitDegK);
                isFlowUnitChange = true;
                
                temperatureModel.CommonSettings.Unit =
                    UnitDetail.GetTemperatureUnits().Find(p => p.UnitKey == EnumUnit.kUnitDegK);
                
                isShowMsg = true;
            }

            var densityModel = advancedRequestModel.ConcentrationSettings.DensitySettings;
            var densityUnit = densityModel.Unit;
            if (UnitDetail.GetDensityUnits().Find(p => p.UnitKey == densityUnit.UnitKey) == null)
            {
                var unit =
                    unitList.Find(p => p.UnitKey == densityUnit.UnitKey);
                // flowArgs carries the density conversion from the old key to kUnitKgCum.
                flowArgs = new UnitChangeEventArgs(unit.UnitKey, EnumUnit.kUnitKgCum);
                isDensityConverted = true;

                densityModel.Unit = UnitDetail.GetDensityUnits().Find(p => p.UnitKey == EnumUnit.kUnitKgCum);

                isShowMsg = true;
            }

            // Step 2: Show message
            if (isShowMsg)
            {
                ConcentrationFunction.ShowMessageBox(Properties.Resources.NonSIDetected, MessageBoxType.OKInformation);
            }

            // Step 3: Bind values to UI
            AdvancedInputViewModel.AdvancedRequestModel = advancedRequestModel;
            // Conversion runs only after the imported request model has been assigned to the input
            // view model.
            if (isFlowUnitChange)
            {
                AdvancedInputViewModel.ConvertTemperatureValues(args);
            }
            if (isDensityConverted)
            {
                AdvancedInputViewModel.ConvertDensityValues(flowArgs);
            }

            // some logic in AdvancedInputViewModel been reset when change concentration unit, do same again for advancedOutputViewModel
            AdvancedOutputViewModel.AdvancedResultModel = null;
            // An empty result list returns the screen to Input. Otherwise the imported results and
            // ID references are shown and the view state is left as it was.
            if (advancedModel.ResponseModel.ResultModel.Count > 0)
            {
                AdvancedOutputViewModel.IDReferences = advancedModel.ResponseModel.IDReferences;
                AdvancedOutputViewModel.AdvancedResultModel = advancedModel.ResponseModel.ResultModel;
            }
            else
            {
                AdvancedViewState = ViewState.Input;
            }
            // The imported state becomes the new baseline for ViewResult and Export change
            // detection.
            LastLoadedModel = GetLastLoadedModelString();
        }

        /// <summary>
        /// Saves the current input and result as a .rcctx file through a save dialog; without a
        /// result on screen, an empty AdvancedResultModel is stored. The configuration's
        /// ExportReadableKey decides the format: a case-insensitive match with the fixed key writes
        /// FileFormat.Normal, anything else FileFormat.Binary. Each exception is logged, reported
        /// as ExportHasError and clears the flag.
        /// </summary>
        private void PerformExport()
        {
            try
            {
                mExportInProgress = true;
                var dlgFolder = new SaveFileDialog
                {
                    Filter = "RCCT Files(*.rcctx)|*.rcctx"
                };

                // ShowDialog returns bool?, so comparing with true treats both false and null as a
                // cancel, which only clears the flag.
                if (dlgFolder.ShowDialog() == true)
                {
                    var calculationModel = new AdvancedCalculationModel()
                                           {
                                               RequestModel = AdvancedInputViewModel.AdvancedRequestModel
                                           };
                    var resultModel = new AdvancedResultModel();
                    if (AdvancedOutputViewModel.AdvancedResultModel != null)
                    {
                        resultModel.ResultModel = AdvancedOutputViewModel.AdvancedResultModel;
                        resultModel.IDReferences = AdvancedOutputViewModel.IDReferences;
                    }
                    calculationModel.ResponseModel = resultModel;
                    var serializedByteArray = ConcentrationHelper.SerializeModel(calculationModel);
                    if (!(serializedByteArray == null))
                    {
                        // Read rcct configuration
                        RCCTConfiguration configFile = RCCTConfiguration.LoadRCCTConfiguration();
                        

                        // Check export readable select
                        if (!string.IsNullOrEmpty(configFile.GeneralConfiguration.ExportReadableKey) && configFile.GeneralConfiguration.ExportReadableKey.Equals("ROTA2003", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ConcentrationHelper.WriteStreamToFile(serializedByteArray, dlgFolder.FileName, ConcentrationHelper.FileFormat.Normal);
                        }
                        else
                        {
                            ConcentrationHelper.WriteStreamToFile(serializedByteArray, dlgFolder.FileName, ConcentrationHelper.FileFormat.Binary);
                        }
                    }
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportSuccessful, MessageBoxType.OKInformation);
                    mExportInProgress = false;
                }
                else
                {
                    mExportInProgress = false;
                }
            }
            catch (WriteStreamException error)
            {
                LoggerUtility.Log(error.Message, error.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasError, MessageBoxType.OKError);
                mExportInProgress = false;
            }
            catch (SerializationException error)
            {
                LoggerUtility.Log(error.Message, error.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasError, MessageBoxType.OKError);
                mExportInProgress = false;
            }
            catch (DeserializationException error)
            {
                LoggerUtility.Log(error.Message, error.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasError, MessageBoxType.OKError);
                mExportInProgress = false;
            }
            catch (Exception error)
            {
                LoggerUtility.Log(error.Message, error.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasError, MessageBoxType.OKError);
                mExportInProgress = false;
            }

        }

        /// <summary>
        /// Answer to the modified-data question from ViewResult. Yes recalculates with the current
        /// input. Any other answer restores the input request and results from the snapshot and
        /// shows the output.
        /// </summary>
        private void EvaluateProceedViewResult(MessageBoxResult result)
        {
            if (result == MessageBoxResult.Yes)
            {
                // Calculate then View result
                Calculate();
            }
            else
            {
                // Load data from last save and show result
                var lastSaveModel = this.GetModelFromLastLoadedString(LastLoadedModel);
                AdvancedInputViewModel.AdvancedRequestModel = lastSaveModel.RequestModel;
                AdvancedOutputViewModel.AdvancedResultModel = lastSaveModel.ResponseModel.ResultModel;
                AdvancedViewState = ViewState.Output;
            }
        }

        /// <summary>
        /// Only stores the arguments and asks for confirmation; values are converted in
        /// EvaluateDensityUnitChangeResponse, and only on Yes.
        /// </summary>
        private void OnDensityUnitChange(object sender, UnitChangeEventArgs e)
        {
            mDensityUnitArgs = e;
            ConcentrationFunction.ShowMessageBox(Properties.Resources.DensUnitChangeConfirmation, MessageBoxType.YesNoQuestion,
                                                 EvaluateDensityUnitChangeResponse);
        }

        private void EvaluateDensityUnitChangeResponse(MessageBoxResult result)
        {
            if (result == MessageBoxResult.Yes)
            {
                AdvancedInputViewModel.ConvertDensityValues(mDensityUnitArgs);
            }
        }

        /// <summary>
        /// Same two-step flow as the density change: arguments are kept in mTempUnitArgs until the
        /// answer arrives.
        /// </summary>
        private void OnTemperatureUnitChange(object sender, UnitChangeEventArgs e)
        {
            mTempUnitArgs = e;
            ConcentrationFunction.ShowMessageBox(Properties.Resources.TempUnitChangeConfirmaton, MessageBoxType.YesNoQuestion,
                                                 EvaluateTemperatureUnitChangeResponse);
        }

        private void EvaluateTemperatureUnitChangeResponse(MessageBoxResult result)
        {
            if (result == MessageBoxResult.Yes)
            {
                AdvancedInputViewModel.ConvertTemperatureValues(mTempUnitArgs);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point of the calculate command; input flagged as erroneous stops with an error.
        /// Otherwise blank or repeated rows produce a warning whose Yes/No answer goes to
        /// CalculateBaseFromResponse, and with no warning it proceeds as if Yes were chosen. The
        /// request built here serves only the warning check, since CalculateBaseFromResponse builds
        /// its own.
        /// </summary>
        public void Calculate()
        {
            try
            {
                mCalculateInProgress = true;

                if (AdvancedInputViewModel.ContainsDataError)
                {
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.ContainsDataError,
                                                         MessageBoxType.OKError);
                    mCalculateInProgress = false;
                    return;
                }

                var request = CreateCalculationRequest();
                var sb = CheckBlankAndDuplicatedData(request);
                if (sb != null && sb.Length > 0)
                {
                    ConcentrationFunction.ShowMessageBox(sb + Environment.NewLine +
                                                         Properties.Resources.ProceedToCalculate,
                                                         MessageBoxType.YesNoWarning, CalculateBaseFromResponse);
                }
                else
                {
                    
                        CalculateBaseFromResponse(MessageBoxResult.Yes);
                }
            }
            catch(Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
                mCalculateInProgress = false;
            }

        }

        /// <summary>
        /// Starts a download without bypass flags. A false return from Download clears the flag
        /// immediately; otherwise EvaluateDownloadResponse handles the answer.
        /// </summary>
        public void Download()
        {
            try
            {
                mDownloadInProgress = true;
                var request = CreateDownloadRequest(false);
                if (!ConcentrationFunction.Download(request, EvaluateDownloadResponse))
                {
                    mDownloadInProgress = false;
                }
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
                mDownloadInProgress = false;
            }
        }

        /// <summary>
        /// Refuses to export when the input has data errors. It also refuses when the snapshot
        /// holds a result (first CoefficientB non-zero) and the current model differs from it, so a
        /// stored result is not exported beside inputs edited after it was calculated.
        /// </summary>
        public void Export()
        {

            mExportInProgress = true;

            // Check data error
            if (AdvancedInputViewModel.ContainsDataError)
            {
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ContainsDataError,
                                                     MessageBoxType.OKError);
                mExportInProgress = false;
                return;
            }

            // Current input and result, compared below with the snapshot through
            // AdvancedCalculationModel's Equals.
            var emptyModel = GetCalculationModel();
            var lastModel = GetModelFromLastLoadedString(LastLoadedModel);
            if(lastModel.ResponseModel.ResultModel != null 
                && lastModel.ResponseModel.ResultModel.Count > 0 
                && lastModel.ResponseModel.ResultModel[0].CoefficientB != 0 
                && !emptyModel.Equals(lastModel))
            {
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasModified,
                        MessageBoxType.OKInformation);
                mExportInProgress = false;
                return;
            }

            PerformExport();
        }

        /// <summary>
        /// Loads a .rcctx file chosen in an open dialog: the bytes are decoded as UTF-8, passed
        /// through ReplaceInvalidXMLCharacter and deserialized. A concentration unit absent from
        /// UnitDetail's concentration units rejects the file; otherwise
        /// PostProcessAdvanceCalculationModel binds it and success is reported. A null read raises
        /// ReadFileException, handled like the other failures: logged, ImportHasError shown, flag
        /// cleared.
        /// </summary>
        public void Import()
        {
            try
            {
                mImportInProgress = true;

                var dlgFolder = new OpenFileDialog
                {
                    Filter = "RCCT Files(*.rcctx)|*.rcctx"
                };
                if (dlgFolder.ShowDialog() == true)
                {
                    var content = ConcentrationHelper.ReadFileToStream(dlgFolder.FileName);
                    if (content == null)
                        throw new ReadFileException("File is empty");
                    var modelContent = ConcentrationHelper.ReplaceInvalidXMLCharacter(Encoding.UTF8.GetString(content));
                    var deserializedModel =
                        ConcentrationHelper.DeserializeToModel(typeof (ConcentrationModel.AdvancedCalculationModel),
                                                               modelContent) as ConcentrationModel.AdvancedCalculationModel;
                    if (deserializedModel != null)
                    {
                        // for not support concentration unit new get from DB
                        var concentrationUnit = deserializedModel.RequestModel.ConcentrationSettings.ConcentrationUnitSettings.Unit;
                        // Concentration units are not converted the way temperature and density
                        // units are, so an unknown one stops the import before anything is bound.
                        if (UnitDetail.GetConcentrationUnits().Find(p => p.UnitKey == concentrationUnit.UnitKey) == null)
                        {
                            ConcentrationFunction.ShowMessageBox(Properties.Resources.ConcentrationUnitNotExisting,
                                                     MessageBoxType.OKError);
                        }
                        else
                        {
                            PostProcessAdvanceCalculationModel(deserializedModel);
                            ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportSuccessful,
                            MessageBoxType.OKInformation);
                        }
                    }
                    else
                    {
                        ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError,
                                                    MessageBoxType.OKError);
                    }
                    mImportInProgress = false;
                }
                else
                {
                    mImportInProgress = false;
                }
            }
            catch (ReadFileException error)
            {
                LoggerUtility.Log(error.Message, error.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError, MessageBoxType.OKError);
                mImportInProgress = false;
            }
            catch (SerializationException error)
            {
                LoggerUtility.Log(error.Message, error.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError, MessageBoxType.OKError);
                mImportInProgress = false;
            }
            catch (DeserializationException error)
            {
                LoggerUtility.Log(error.Message, error.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError, MessageBoxType.OKError);
                mImportInProgress = false;
            }
            catch (Exception error)
            {
                LoggerUtility.Log(error.Message, error.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError, MessageBoxType.OKError);
                mImportInProgress = false;
            }
        }

        /// <summary>
        /// Compares the current model with the snapshot. Any difference asks whether to
        /// recalculate; otherwise the stored output is shown as it is.
        /// </summary>
        public void ViewResult()
        {
            var currentModel = GetCalculationModel();
            var lastModel = GetModelFromLastLoadedString(LastLoadedModel);
            if (!currentModel.Equals(lastModel))
            {
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ViewAccuracyHasModified,
                      MessageBoxType.YesNoQuestion, EvaluateProceedViewResult);
            }
            else
            {
                AdvancedViewState = ViewState.Output;
            }
        }

        #endregion

        #endregion

        #endregion

    }
}
