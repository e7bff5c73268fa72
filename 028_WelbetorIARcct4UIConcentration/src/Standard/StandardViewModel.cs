using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.UI.Concentration.Resources;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct4.Message.Response;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using Welbetor.IA.Rcct4.UI.Concentration.Model;
using Welbetor.IA.Rcct.Common.DataTypes.Download;
namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    /// <summary>
    /// Provides composition of the input view, output view and report view methods and properties.
    /// </summary>
    public class StandardViewModel : ViewModelBase, IConcentrationHandler
    {
        /// <summary>
        /// Ids of the custom actions (see BaseFunctionProvider.CustomActions).
        /// </summary>
        public enum StandardAction
        {
            /// <summary>
            /// Each member has an explicit id rather than an ordinal, so reordering the members
            /// does not change which id a command uses.
            /// </summary>
            Back = 1,
            Import = 2,
            Calculate = 3,
            Download = 5,
            Export = 6,
            Report = 7
        }

        #region Field

        /// <summary>
        /// Labels paired with ID 0 (carrier) and ID 1 (product) in the IDReference lists built by
        /// GetCalculationModel and CreateCalculationRequest; CheckAdequacy looks them up by ID to
        /// name items in its messages.
        /// </summary>
        private const string CARRIER = "Carrier";
        private const string PRODUCT = "Product";

        /// <summary>
        /// Backing field of Revision, empty until a revision is assigned; CreateCalculationRequest
        /// reads this field directly to choose between RCCT3 scaling and the unscaled RCCT4 item.
        /// </summary>
        private string revision = string.Empty;
        private StandardFunctionProvider functionProvider;
        /// <summary>
        /// Created lazily by the StandardInputViewModel and StandardOutputViewModel getters;
        /// several methods read these fields directly, so they rely on a getter having run first,
        /// as the constructor ensures through GetLastLoadedModelString.
        /// </summary>
        private StandardInputViewModel mStandardInputViewModel;
        private StandardOutputViewModel mStandardOutputViewModel;
        private StandardReportViewModel standardReportViewModel;

        /// <summary>
        /// UTF-8 text of the serialized model, taken in the constructor, after each typed
        /// calculation response and after each import; Export and HasModification deserialize it
        /// and compare it with the current model.
        /// </summary>
        private string mLastLoadedModel;

        /// <summary>
        /// Current screen (Input, Output or Report); read and written through StandardViewState,
        /// whose getter and setter both have side effects.
        /// </summary>
        private ViewState mStandardViewState;

        /// <summary>
        /// Re-entry guards set when an operation starts and cleared when it ends or fails;
        /// mCalculateInProgress stays set from Calculate until the response callback in
        /// PerformCalculation clears it, and the Can* properties report these flags.
        /// </summary>
        private bool mCalculateInProgress;
        private bool mImportInProgress;
        private bool mExportInProgress;
        private bool mDownloadInProgress;
        private bool mPrintInProgress;

        /// <summary>
        /// Last unit change arguments from the input view model; the conversion queued by the unit
        /// change handlers reads these fields when it runs.
        /// </summary>
        private UnitChangeEventArgs mDensityUnitArgs;
        private UnitChangeEventArgs mTempUnitArgs;

        /// <summary>
        /// Calculation version loaded from configuration when a non-empty Revision is set; compared
        /// with a file's version in CheckModelVersion and written into exported files and the
        /// report.
        /// </summary>
        private Version calcVersion;
        /// <summary>
        /// True after importing a file whose version is missing or differs from calcVersion; while
        /// set, Calculate asks before recalculating, Export refuses, and
        /// PostProcessStandardRequestModel overwrites result reference densities and IDs.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Backing field of ConnectedToDevice; GetSetInfo only sends its request while this is
        /// true.
        /// </summary>
        private bool isConnected;
        #endregion Field

        #region Property

        /// <summary>
        /// Gets or sets the Standard report view model.
        /// </summary>
        public StandardReportViewModel StandardReportViewModel
        {
            get
            {
                // Created on first read and recreated after null is assigned, so this getter does
                // not return null.
                if (standardReportViewModel == null)
                {
                    standardReportViewModel = new StandardReportViewModel();
                }
                return standardReportViewModel;
            }

            // Assigning null is accepted; the next read then builds a fresh report view model.
            set { standardReportViewModel = value; }
        }

        /// <summary>
        /// Gets a value indicating whether set information can be displayed.
        /// </summary>
        /// <value>
        /// true if set information can be displayed, otherwise false.
        /// </value>
        public bool CanDisplaySetInfo
        {
            get
            {
                bool canDisplaySetInfo = false;
                // Set information is offered only for the RCCT4 revision; there it follows
                // CanDownload, so it also needs a device connection, the Output screen and no
                // download waiting for its response.
                if (Revision == Constants.RCCT4)
                {
                    canDisplaySetInfo = CanDownload;
                }
                return canDisplaySetInfo;
            }
        }

        /// <summary>
        /// Gets a value indicating whether calculation results can be downloaded.
        /// </summary>
        /// <value>
        /// true if calculation results can be downloaded, otherwise false.
        /// </value>
        public bool CanDownload
        {
            get
            {
                bool canDownload = false;
                // All three conditions must hold; for example connected and on Output but with a
                // download still pending gives false.
                if (ConnectedToDevice && StandardViewState == ViewState.Output && !mDownloadInProgress)
                {
                    canDownload = true;
                }
                return canDownload;
            }
        }

        /// <summary>
        /// Gets a value indicating whether calculation can be issued.
        /// </summary>
        /// <value>
        /// true if calculation can be issued, otherwise false.
        /// </value>
        internal bool CanCalculate
        {
            get
            {
                bool canCalculate = false;

                // Only the Input screen can start a calculation, and mCalculateInProgress blocks a
                // second request until the response callback clears it.
                if (StandardViewState == ViewState.Input && !mCalculateInProgress)
                {
                    canCalculate = true;
                }
                return canCalculate;
            }
        }

        /// <summary>
        /// Gets a value indicating whether view accuarcy can be issued.
        /// </summary>
        /// <value>
        /// true if view accuarcy can be issued, otherwise false.
        /// </value>
        internal bool CanViewAccuarcy
        {
            get
            {
                bool canViewAccuracy = false;
                // Needs an output view model with at least one result row whose first row has a
                // non-zero CoefficientB; an empty list or a zero CoefficientB in row 0 gives
                // false, and only the Input screen enables it.
                bool canViewAccuracyWithoutResult = mStandardOutputViewModel != null && (mStandardOutputViewModel.StandardResultModel != null && mStandardOutputViewModel.StandardResultModel.Count > 0 && mStandardOutputViewModel.StandardResultModel[0].CoefficientB != 0);
                if (StandardViewState == ViewState.Input && canViewAccuracyWithoutResult)
                {
                    canViewAccuracy = true;
                }
                return canViewAccuracy;
            }
        }

        /// <summary>
        /// Gets a value indicating whether import can be issued.
        /// </summary>
        /// <value>
        /// true if import can be issued, otherwise false.
        /// </value>
        internal bool CanImport
        {
            get
            {
                // Blocks a second import while the file dialog or the processing of the previous
                // import is still running.
                return !mImportInProgress;
            }
        }

        /// <summary>
        /// Gets a value indicating whether export can be issued.
        /// </summary>
        /// <value>
        /// true if export can be issued, otherwise false.
        /// </value>
        internal bool CanExport
        {
            get
            {
                // Blocks a second export while the save dialog or the write of the previous export
                // is running.
                return !mExportInProgress;
            }
        }

        /// <summary>
        /// Gets a value indicating whether back to the previous state is possible.
        /// </summary>
        /// <value>
        /// true if back to the previoud state is possible, otherwise false.
        /// </value>
        internal bool CanBack
        {
            get
            {
                // Double negation of "neither Output nor Report": true on Output and Report, false
                // on Input.
                return !((StandardViewState != ViewState.Output) && (StandardViewState != ViewState.Report));
            }
        }

        /// <summary>
        /// Gets a value indicating whether print can be issued.
        /// </summary>
        /// <value>
        /// true if print can be issued, otherwise false.
        /// </value>
        internal bool CanPrint
        {
            get
            {
                // Reading this property has a side effect: when printing is allowed and the input
                // has a substance name, that name is copied into
                // StandardReportViewModel.ReportText, so the report follows the latest input name.
                bool canPrint = StandardViewState == ViewState.Output && !mPrintInProgress;
                if (canPrint && !String.IsNullOrEmpty(StandardInputViewModel.SubstanceName))
                {
                    StandardReportViewModel.ReportText.SubstanceName = StandardInputViewModel.SubstanceName;
                }

                return canPrint;
            }
        }

        /// <summary>
        /// Gets or sets the standard view state.
        /// </summary>
        /// <value>
        /// The standard view state.
        /// </value>
        public ViewState StandardViewState
        {
            // Every read resets ErrorEstimationViewModel.CanCalculateErrorEstimation: it is turned
            // off, then turned back on only when the state is Output, so simply reading the state
            // (as the Can* properties do) keeps that flag tied to the Output screen. The getter
            // uses the mStandardOutputViewModel field, which must already have been created.
            get
            {
                //Disable the Calculate Error Estimation button on Input View
                if (mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation)
                {
                    mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = false;
                }
                //Enable the Calculate Error Estimation button on Output View
                if (mStandardViewState == ViewState.Output)
                {
                    mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = true;
                }
                return mStandardViewState;
            }
            set
            {
                // The button refresh runs before the change notification and calls
                // functionProvider, so the state must not be set before the constructor has
                // created the provider.
                mStandardViewState = value;
                functionProvider.UpdateButtons();
                OnPropertyChanged("StandardViewState");
            }
        }

        /// <summary>
        /// Gets or sets the standard output view model.
        /// </summary>
        /// <value>
        /// The standard output view model.
        /// </value>
        public StandardOutputViewModel StandardOutputViewModel
        {

            get
            {
                // Created on first read; Revision is copied on every read so the output view model
                // follows later Revision changes.
                if (mStandardOutputViewModel == null)
                {

                    mStandardOutputViewModel = new StandardOutputViewModel();
                    mStandardOutputViewModel.Revision = Revision;
                }
                mStandardOutputViewModel.Revision = Revision;
                return mStandardOutputViewModel;
            }
            set
            {
                // A null assignment is ignored, so the previous view model stays in place and no
                // change is raised.
                if (value != null)
                {
                    mStandardOutputViewModel = value;
                    OnPropertyChanged("StandardOutputViewModel");
                }
            }
        }

        /// <summary>
        /// Gets or sets the standard input view model.
        /// </summary>
        /// <value>
        /// The standard input view model.
        /// </value>
        public StandardInputViewModel StandardInputViewModel
        {
            get
            {
                // On first read the view model is created and its density and temperature unit
                // change events are connected to the handlers below; the name-based registration
                // checks keep a handler from being attached twice.
                if (mStandardInputViewModel == null)
                {
                    mStandardInputViewModel = new StandardInputViewModel();
                    if (!mStandardInputViewModel.IsEventDensityUnitChangedRegistered("OnDensityUnitChange"))
                    {
                        //Register event for density unit change
                        mStandardInputViewModel.DensityUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnDensityUnitChange);
                    }
                    if (!mStandardInputViewModel.IsEventTemperatureUnitChangedRegistered("OnTemperatureUnitChange"))
                    {
                        //Register event for temperature unit change
                        mStandardInputViewModel.TemperatureUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnTemperatureUnitChange);
                    }
                }

                // Revision is pushed on every read, as in the output getter.
                mStandardInputViewModel.Revision = Revision;
                return mStandardInputViewModel;
            }
            set
            {
                if (value != null)
                {
                    mStandardInputViewModel = value;
                    // The same name-based checks apply to an assigned instance, so one that
                    // already carries these handlers does not get them a second time.
                    if (!mStandardInputViewModel.IsEventDensityUnitChangedRegistered("OnDensityUnitChange"))
                    {
                        //Register event for density unit change
                        mStandardInputViewModel.DensityUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnDensityUnitChange);
                    }
                    if (!mStandardInputViewModel.IsEventTemperatureUnitChangedRegistered("OnTemperatureUnitChange"))
                    {
                        //Register event for temperature unit change
                        mStandardInputViewModel.TemperatureUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnTemperatureUnitChange);
                    }
                    OnPropertyChanged("StandardInputViewModel");
                }
            }
        }

        /// <summary>
        /// Gets or sets the last loaded model.
        /// </summary>
        /// <value>
        /// The last loaded model.
        /// </value>
        public String LastLoadedModel
        {
            get
            {
                return mLastLoadedModel;
            }
            set
            {
                mLastLoadedModel = value;
            }
        }

        #endregion Property

        #region Method

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardViewModel"/> class.
        /// </summary>
        public StandardViewModel()
        {
            // Order matters: the snapshot is taken first, which creates the input and output view
            // models through their getters; the function provider must exist before
            // ConnectedToDevice is set, because that setter calls UpdateButtons on it.
            LastLoadedModel = GetLastLoadedModelString();
            functionProvider = new StandardFunctionProvider(this);
            // Starts as connected; after each calculation response PerformCalculation replaces it
            // with the online state reported by the device query.
            ConnectedToDevice = true; // default value
            functionProvider.UpdateButtons();
        }

        /// <summary>
        /// Gets the last loaded model string.
        /// </summary>
        private string GetLastLoadedModelString()
        {
            string lastLoadedString = String.Empty;

            // Serializes the model built from the current input and output and decodes the bytes
            // as UTF-8; when serialization returns null the snapshot is an empty string.
            byte[] inputStream = ConcentrationHelper.SerializeModel(GetCalculationModel());
            if (inputStream != null)
            {
                lastLoadedString = System.Text.Encoding.UTF8.GetString(inputStream);
            }

            return lastLoadedString;
        }

        /// <summary>
        /// Gets the model from last loaded string.
        /// </summary>
        /// <param name="content">The content.</param>
        private StandardCalculationModel GetModelFromLastLoadedString(string content)
        {
            StandardCalculationModel standardModel = new StandardCalculationModel();

            byte[] getInputStream = System.Text.Encoding.UTF8.GetBytes(content);
            if (getInputStream != null)
            {
                // The text is encoded and decoded again, then passed through
                // ReplaceInvalidXMLCharacter before deserializing, the same path Import uses for
                // file content; an object of another type becomes null through the as cast.
                string data = ConcentrationHelper.ReplaceInvalidXMLCharacter(System.Text.Encoding.UTF8.GetString(getInputStream));
                standardModel = ConcentrationHelper.DeserializeToModel(typeof(StandardCalculationModel), data) as StandardCalculationModel;
            }
            return standardModel;
        }

        /// <summary>
        /// Gets the calculation model.
        /// </summary>
        private StandardCalculationModel GetCalculationModel()
        {
            // Carrier is ID 0 and product is ID 1, matching the IDs that CheckMinimumDistance and
            // PostProcessStandardRequestModel use to find result rows.
            List<IDReference> iDReferenceList = new List<IDReference>();
            iDReferenceList.Add(new IDReference { ID = 0, Label = CARRIER });
            iDReferenceList.Add(new IDReference { ID = 1, Label = PRODUCT });

            // The result rows come from the output view model and the request from the input view
            // model, so the model reflects what the screens hold at the moment of the call.
            StandardResultModel resultModel = new StandardResultModel();
            resultModel.ResultModel.AssignNew(StandardOutputViewModel.StandardResultModel);
            resultModel.IDReferences.AssignNew(iDReferenceList);

            return new StandardCalculationModel
            {
                RequestModel = StandardInputViewModel.StandardRequestModel,
                ResponseModel = resultModel
            };
        }

        /// <summary>
        /// Creates the calculation request.
        /// </summary>
        private Rcct4StandardCalculationRequestMessage CreateCalculationRequest()
        {
            Rcct4StandardCalculationRequestMessage calcRequest = new Rcct4StandardCalculationRequestMessage();
            StandardRequestModel standardRequest = StandardInputViewModel.StandardRequestModel;

            // The request carries the revision and the two ID labels so that CheckAdequacy can
            // name each calculation item in its messages.
            calcRequest.Revision = Revision;
            calcRequest.IDReferences.Add(new IDReference { ID = 0, Label = CARRIER });
            calcRequest.IDReferences.Add(new IDReference { ID = 1, Label = PRODUCT });

            var tempSettings = standardRequest.ConcentrationSettings.TemperatureSettings;

            // X is temperature and Y is density; the unit keys travel with the request so that
            // CheckAdequacy converts the data pairs and range to internal units with them.
            calcRequest.XUnit = tempSettings.CommonSettings.Unit.UnitKey;
            // Reference temperature is sent rounded to one decimal, for example 25.46 becomes
            // 25.5.
            calcRequest.ReferenceTemperature = Math.Round(tempSettings.ReferenceTemperature, 1);
            calcRequest.TemperatureRange = tempSettings.TemperatureRange;

            var densitySettings = standardRequest.ConcentrationSettings.DensitySettings;
            calcRequest.YUnit = densitySettings.Unit.UnitKey;



            // Only collections whose coefficients are not typed in by the user are sent for
            // fitting; a user-input collection adds no calculation item, so with both collections
            // as user input CalculationData stays empty.
            if (!standardRequest.CarrierCollection.IsUserInput)
            {
                Calculation calcItem = null;
                // Any revision other than RCCT3, including an empty one, takes the RCCT4 path.
                if (revision == Constants.RCCT3)
                {
                    calcItem = CreateCalculationItemForRcct3(0, standardRequest.CarrierCollection);
                }
                else
                {
                    calcItem = CreateCalculationItemForRcct4(0, standardRequest.CarrierCollection);
                }
                calcRequest.CalculationData.Add(calcItem);
            }

            if (!standardRequest.ProductCollection.IsUserInput)
            {
                Calculation calcItem = null;
                if (revision == Constants.RCCT3)
                {
                    calcItem = CreateCalculationItemForRcct3(1, standardRequest.ProductCollection);
                }
                else
                {
                    calcItem = CreateCalculationItemForRcct4(1, standardRequest.ProductCollection);
                }
                calcRequest.CalculationData.Add(calcItem);
            }

            return calcRequest;
        }

        /// <summary>
        /// Creates the calculation item for RCCT4
        /// </summary>
        /// <param name="id">The unique ID.</param>
        /// <param name="model">The standard input collection model.</param>
        /// <returns></returns>
        private Calculation CreateCalculationItemForRcct4(int id, StandardInputCollectionModel model)
        {
            Calculation calcItem = new Calculation();

            // Coefficients are copied unchanged; CreateCalculationItemForRcct3 instead scales them
            // down.
            calcItem.ID = id;
            calcItem.CoefA = model.CoefficientA;
            calcItem.CoefB = model.CoefficientB;
            calcItem.ReferenceDensity = model.ReferenceDensity;
            calcItem.IsUserInput = model.IsUserInput;

            // The data pairs are passed on as a list taken from the collection's DataCollection.
            calcItem.InputDataPairs.AssignNew(model.DataCollection.ToList());

            return calcItem;
        }
        /// <summary>
        /// Same item as for RCCT4, but CoefficientA is divided by 1000 and CoefficientB by 100000,
        /// reversing the scaling applied on import; for example an on-screen A of 2.5 is sent as
        /// 0.0025 and a B of 3 as 0.00003, while a null coefficient stays null.
        /// </summary>
        private Calculation CreateCalculationItemForRcct3(int id, StandardInputCollectionModel model)
        {
            const int COEF_A_MULTIPLIER = 1000;
            const int COEF_B_MULTIPLIER = 100000;

            Calculation calcItem = new Calculation();

            calcItem.ID = id;
            if (model.CoefficientA == null)
            {
                calcItem.CoefA = null;
            }
            else
            {
                calcItem.CoefA = model.CoefficientA / COEF_A_MULTIPLIER;
            }

            if (model.CoefficientB == null)
            {
                calcItem.CoefB = null;
            }
            else
            {
                calcItem.CoefB = model.CoefficientB / COEF_B_MULTIPLIER;
            }

            calcItem.ReferenceDensity = model.ReferenceDensity;
            calcItem.IsUserInput = model.IsUserInput;

            calcItem.InputDataPairs.AssignNew(model.DataCollection.ToList());

            return calcItem;
        }

        /// <summary>
        /// Checks the data adequacy.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private StringBuilder CheckAdequacy(Rcct4StandardCalculationRequestMessage request)
        {
            // Two passes: the first collects every fitted item with too few data pairs and returns
            // at once; the second runs only when all counts are enough and checks the temperature
            // range. An empty result means the request is adequate.
            StringBuilder returnMsg = new StringBuilder();
            StringBuilder missingDataProduct = new StringBuilder();
            foreach (Calculation calcItem in request.CalculationData)
            {
                if (!calcItem.IsUserInput)
                {
                    // The label comes from the request's ID references and relies on an entry for
                    // each item ID, as CreateCalculationRequest adds for 0 and 1.
                    string itemName = request.IDReferences.Find(p => p.ID == calcItem.ID).Label;
                    // A null list counts as missing. For example with MinimumDataEntry 3, a
                    // carrier with 2 pairs and a product with 1 pair yields "Carrier, Product";
                    // with MinimumDataEntry 0 only a null list fails.
                    if (calcItem.InputDataPairs == null || calcItem.InputDataPairs.Count < MinimumDataEntry)
                    {
                        if (missingDataProduct.Length > 0)
                        {
                            missingDataProduct.Append(", ");
                        }
                        missingDataProduct.Append(itemName);
                    }
                }
            }
            if (missingDataProduct.Length > 0)
            {
                // The resource text is filled with plain Replace on {0} and {1} rather than
                // string.Format, so any other braces in the resource are left as they are.
                string errorMessage = Properties.Resources.AtLeastMinimum.Replace("{0}", missingDataProduct.ToString()).Replace("{1}", MinimumDataEntry.ToString(CultureInfo.CurrentCulture));

                returnMsg.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", errorMessage, System.Environment.NewLine);
                return returnMsg;
            }

            // Range limits are converted with the request's X unit so they compare with data pairs
            // converted the same way.
            decimal refTemp = ConversionUtility.ToInternalUnit(request.ReferenceTemperature, request.XUnit);
            decimal minTemp = ConversionUtility.ToInternalUnit(request.TemperatureRange.Minimum, request.XUnit);
            decimal maxTemp = ConversionUtility.ToInternalUnit(request.TemperatureRange.Maximum, request.XUnit);
            foreach (Calculation calcItem in request.CalculationData)
            {
                if (!calcItem.IsUserInput)
                {
                    string itemName = request.IDReferences.Find(p => p.ID == calcItem.ID).Label;

                    int dataPointCount = 0;
                    bool atLeastOneDataPointWithinTempRange = false;
                    // Pairs are converted to internal units and ordered by density; the loop only
                    // asks whether any temperature lies within the range.
                    List<DataPair> sortedPairs = GetSortedPairs(ConversionUtility.ToListPairInternalUnit(calcItem.InputDataPairs, request.XUnit, request.YUnit));
                    foreach (DataPair pair in sortedPairs)
                    {
                        dataPointCount++;

                        // Bounds are inclusive: with a range of 10 to 30, a point at exactly 30
                        // counts as inside.
                        if (pair.XValue.Value >= minTemp && pair.XValue.Value <= maxTemp)
                        {
                            atLeastOneDataPointWithinTempRange = true;
                        }

                        decimal densityValue = pair.YValue.Value;
                    }

                    // Each failing item adds its own line followed by a blank line, so carrier and
                    // product can be reported together in one message.
                    if (!atLeastOneDataPointWithinTempRange)
                    {
                        returnMsg.AppendFormat("{0}: {1}{2}{2}", itemName, Properties.Resources.AtleastOneDataPointWithinTempRange, System.Environment.NewLine);
                    }
                }
            }
            return returnMsg;
        }

        /// <summary>
        /// Gets the sorted pairs.
        /// </summary>
        /// <param name="pairs">The pairs.</param>
        private List<DataPair> GetSortedPairs(List<DataPair> pairs)
        {
            // Sorts the given list in place by YValue ascending and returns the same instance;
            // equal values compare as 0, and List.Sort does not keep their original order.
            pairs.Sort(delegate(DataPair p1, DataPair p2) {
                if (p1.YValue < p2.YValue)
                {
                    return -1;
                }
                if (p2.YValue < p1.YValue)
                {
                    return 1;
                }
                return 0;
            });

            return pairs;
        }

        /// <summary>
        /// Performs the calculation.
        /// </summary>
        /// <param name="calcRequest">The calculation request.</param>
        private void PerformCalculation(Rcct4StandardCalculationRequestMessage calcRequest)
        {
            try
            {
                // ProcessMessage takes a callback for the response; the UI work inside is queued
                // on the WPF dispatcher with BeginInvoke, so it runs on the UI thread rather than
                // on the thread that delivers the response.
                ConcentrationFunction.ProcessMessage(calcRequest, (RcctBaseResponseMessage response) =>
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        try
                        {
                            // The guard is released first, so every outcome below, including an
                            // exception, leaves calculation available again; error estimation is
                            // enabled here and switched off again by the failing branches.
                            mCalculateInProgress = false;
                            mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = true;

                            // A null response or one of another type skips all result handling and
                            // leaves LastLoadedModel unchanged; the online state query below still
                            // runs.
                            if (response != null && response is Rcct4StandardCalculationResponseMessage)
                            {
                                Rcct4StandardCalculationResponseMessage calcResponse = response as Rcct4StandardCalculationResponseMessage;
                                if (calcResponse != null && calcResponse.Results != null)
                                {
                                    // Warnings from the calculation are shown but do not stop the
                                    // processing of the results.
                                    if (calcResponse.BLErrorMessages.Length > 0)
                                    {
                                        ConcentrationFunction.ShowMessageBox(calcResponse.BLErrorMessages.ToString(), MessageBoxType.OKWarning);
                                    }


                                    #region Convert results back to convert to input unit

                                    List<ConcentrationResultModel> convertedList = new List<ConcentrationResultModel>();

                                    foreach (Result result in calcResponse.Results)
                                    {
                                        // Results with NaN in A, B or reference density are
                                        // dropped, so a failed fit for one item leaves only the
                                        // other item's row.
                                        if (!Single.IsNaN(result.CoefA) && !Single.IsNaN(result.CoefB) && !Single.IsNaN(result.ReferenceDensity))
                                        {
                                            ConcentrationResultModel resultModel = new ConcentrationResultModel();
                                            resultModel.ID = result.ID;
                                            resultModel.CoefficientA = result.CoefA;
                                            resultModel.CoefficientB = result.CoefB;
                                            resultModel.ReferenceDensity = result.ReferenceDensity;
                                            convertedList.Add(resultModel);
                                        }
                                    }
                                    #endregion

                                    // Output units come from the request that was sent rather than
                                    // from the current input, so the results are labelled with the
                                    // units they were calculated in.
                                    StandardOutputViewModel.TemperatureUnitKey = calcRequest.XUnit;
                                    StandardOutputViewModel.DensityUnitKey = calcRequest.YUnit;

                                    StandardCalculationModel standardModel = new StandardCalculationModel();
                                    standardModel.RequestModel = StandardInputViewModel.StandardRequestModel;
                                    standardModel.ResponseModel.ResultModel.AssignNew(convertedList);
                                    // The smallest gap between the carrier and product curves over
                                    // the temperature range picks the branch: 0 or less is an
                                    // error, below 0.0001 asks the user, otherwise the results are
                                    // kept if error estimation produced accuracy rows.
                                    decimal value = CheckMinimumDistance(standardModel);

                                    // Results are handed to the output view model before the
                                    // checks; the failing branches below then clear
                                    // StandardResultModel again.
                                    this.StandardOutputViewModel.SetConcentrationModel(standardModel, value, false);

                                    // In this branch the screen is not changed, so the user stays
                                    // on Input with the results cleared.
                                    if (value <= 0)
                                    {
                                        ConcentrationFunction.ShowMessageBox(Properties.Resources.MinimumDistanceError, MessageBoxType.OKError);
                                        mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = false;
                                        this.StandardOutputViewModel.StandardResultModel.Clear();
                                    }
                                    else if (value < 0.0001M)
                                    {
                                        // Yes accepts the nearly touching curves and shows Output;
                                        // any other answer returns to Input and discards the
                                        // results.
                                        MessageBoxResult displayResult = ConcentrationFunction.ShowMessageBox(Properties.Resources.MinimumDistanceWarning, MessageBoxType.YesNoQuestion);

                                        if (displayResult == MessageBoxResult.Yes)
                                        {
                                            this.StandardViewState = ViewState.Output;
                                        }
                                        else
                                        {
                                            mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = false;
                                            this.StandardViewState = ViewState.Input;
                                            this.StandardOutputViewModel.StandardResultModel.Clear();
                                        }
                                    }
                                    else if ((!mCalculateInProgress) && (this.StandardOutputViewModel.ErrorEstimationViewModel.StandardAccuracyModel.Count == 0))
                                    {
                                        // Reached when the gap is acceptable but error estimation
                                        // has no accuracy rows; mCalculateInProgress was cleared
                                        // at the top of this callback, so the accuracy count
                                        // decides this branch.
                                        mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = false;
                                        ConcentrationFunction.ShowMessageBox(Properties.Resources.CalculationFailed, MessageBoxType.OKError);
                                        this.StandardViewState = ViewState.Input;
                                        this.StandardOutputViewModel.StandardResultModel.Clear();
                                    }
                                    else
                                    {
                                        this.StandardViewState = ViewState.Output;
                                    }
                                }
                                else if (calcResponse.BLErrorMessages.Length > 0)
                                {
                                    // No result list but BLErrorMessages present: they are shown
                                    // as an error and earlier results are cleared; with neither,
                                    // nothing is shown.
                                    mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = false;
                                    ConcentrationFunction.ShowMessageBox(calcResponse.BLErrorMessages.ToString(), MessageBoxType.OKError);
                                    this.StandardOutputViewModel.StandardResultModel.Clear();
                                }


                                // The snapshot is retaken after every typed response, so
                                // HasModification and Export compare against the state right after
                                // this calculation.
                                LastLoadedModel = GetLastLoadedModelString();
                            }

                        }
                        catch (Exception exc)
                        {
                            LoggerUtility.Log(exc.Message, exc.StackTrace);
                            mCalculateInProgress = false;
                            mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = false;
                            ConcentrationFunction.ShowMessageBox(Properties.Resources.CalculationFailed, MessageBoxType.OKError);
                        }

                        try
                        {
                            // After each calculation response, apart from the result handling, the
                            // device online state is queried; failures of this query are ignored
                            // and show nothing.
                            ConcentrationFunction.ProcessMessage(new GetOnlineStateRequestMessage(), (RcctBaseResponseMessage responseMsg) =>
                            {
                                GetOnlineStateResponseMessage response1 = responseMsg as GetOnlineStateResponseMessage;
                                if (response1 != null)
                                {
                                    ConnectedToDevice = response1.IsOnline;
                                }

                                // Set information is fetched only while the list is still empty,
                                // and only for RCCT4; GetSetInfo itself also requires
                                // ConnectedToDevice.
                                if (StandardOutputViewModel.SetInfo.Count == 0)
                                { //purpose : Get Set Info for the first calculation
                                    if (Revision == Constants.RCCT4)
                                    {
                                        GetSetInfo();
                                    }
                                }
                            });
                        }
                        catch (Exception)
                        { /* nothing to do if exception occurred as no need to display pop up when set info request fail */}
                    }));
                });

            }
            catch (Exception exc)
            {
                // Reached when sending the request throws synchronously; the guard and error
                // estimation are reset, and no message is shown here.
                LoggerUtility.Log(exc.Message, exc.StackTrace);
                mCalculateInProgress = false;
                mStandardOutputViewModel.ErrorEstimationViewModel.CanCalculateErrorEstimation = false;
            }
        }

        /// <summary>
        /// Creates the download request.
        /// </summary>
        private Rcct4StandardDownloadRequestMessage CreateDownloadRequest()
        {
            // The selected set from the output view model is used only for RCCT4; other revisions
            // send set 0 with an empty name.
            SetInfoViewModel infoVM = this.StandardOutputViewModel.SelectedSetInfoVM;
            SetInfoArgs selectedSet = new SetInfoArgs(0, "");

            if (Revision == Constants.RCCT4)
            {
                selectedSet = new SetInfoArgs(infoVM.SetNumber, infoVM.SetName);
            }

            // Carrier and product coefficients and reference densities are read from the output
            // view model and converted to float for the download message.
            StandardCoefficientInfo carrierInfo = new StandardCoefficientInfo(Convert.ToSingle(this.StandardOutputViewModel.CarrierCoeffA),
                                                                              Convert.ToSingle(this.StandardOutputViewModel.CarrierCoeffB),
                                                                              Convert.ToSingle(this.StandardOutputViewModel.CarrierRefDens));
            StandardCoefficientInfo productInfo = new StandardCoefficientInfo(Convert.ToSingle(this.StandardOutputViewModel.ProductCoeffA),
                                                                              Convert.ToSingle(this.StandardOutputViewModel.ProductCoeffB),
                                                                              Convert.ToSingle(this.StandardOutputViewModel.ProductRefDens));
            // The temperature unit comes from the output view model, which holds the unit the
            // results were calculated in, while the density unit comes from the input view model's
            // current density setting.
            Rcct4StandardDownloadRequestMessage request = new Rcct4StandardDownloadRequestMessage(selectedSet,
                                                                                                  Convert.ToSingle(this.StandardOutputViewModel.ReferenceTemperature),
                                                                                                  new StandardCoefficientArgs(carrierInfo, productInfo),
                                                                                                  this.StandardOutputViewModel.TemperatureUnitKey,
                                                                                                  this.StandardInputViewModel.DensityVM.Unit.UnitKey);
            return request;
        }

        /// <summary>
        /// Evaluates the download response.
        /// </summary>
        /// <param name="response">The response.</param>
        private void EvaluateDownloadResponse(DownloadResponse response)
        {
        }

        /// <summary>
        /// Evaluates the existing coeff response.
        /// </summary>
        /// <param name="result">The result.</param>
        private void EvaluateExistingCoeffResponse(MessageBoxResult result)
        {
            try
            {
                // Any answer other than Yes cancels and clears the download flag; the flag is also
                // cleared after the bypass call and when an exception is logged.
                if (result != MessageBoxResult.Yes)
                {
                    mDownloadInProgress = false;
                    return;
                }

                DownloadWithByPassCheck();
                mDownloadInProgress = false;
            }
            catch (Exception exc)
            {
                LoggerUtility.Log(exc.Message, exc.StackTrace);
                mDownloadInProgress = false;
            }
        }

        /// <summary>
        /// Evaluates the unit conflict response.
        /// </summary>
        /// <param name="result">The result.</param>
        private void EvaluateUnitConflictResponse(MessageBoxResult result)
        {
            try
            {
                // Same handling as EvaluateExistingCoeffResponse, for the unit conflict question.
                if (result != MessageBoxResult.Yes)
                {
                    mDownloadInProgress = false;
                    return;
                }

                DownloadWithByPassUnitConflictCheck();
                mDownloadInProgress = false;
            }
            catch (Exception exc)
            {
                LoggerUtility.Log(exc.Message, exc.StackTrace);
                mDownloadInProgress = false;
            }
        }

        /// <summary>
        /// Downloads with by pass check.
        /// </summary>
        private void DownloadWithByPassCheck()
        {
        }

        /// <summary>
        /// Downloads with by pass unit conflict check.
        /// </summary>
        private void DownloadWithByPassUnitConflictCheck()
        {

        }

        /// <summary>
        /// Posts the process standard request model.
        /// </summary>
        /// <param name="standardModel">The standard model.</param>
        private void PostProcessStandardRequestModel(StandardCalculationModel standardModel)
        {
            StandardRequestModel standardRequest = null;
            StandardResultModel standardResult = null;
            List<UnitDetail> units = UnitDetail.GetAllUnits();

            bool adjustUnits = false;
            bool isTemperatureConvert = false;
            bool isDensityConvert = false;
            UnitChangeEventArgs tempUnitChangeEventArgs = null;
            UnitChangeEventArgs densityUnitChangeEventArgs = null;
            // Import scaling: coefficients from the file are multiplied so the input shows them in
            // units of 1/1000 and 1/100000, for example a file A of 0.0012 becomes 1.2 and a file
            // B of 0.00003 becomes 3; PerformExport divides by the same numbers.
            int unitMultiplierA = 1000;  // Unit = 1 / 1000 [(X/Y)/C]
            int unitMultiplierB = 100000;  // Unit = 1 / 100,000 [((X/Y)/C)^2]

            standardRequest = standardModel.RequestModel;

            standardResult = standardModel.ResponseModel;

            StandardOutputViewModel.Remarks = string.Empty;
            StandardOutputViewModel.Remarks = standardModel.Remarks;

            this.StandardOutputViewModel.AdditionalReportModel = null;
            this.StandardOutputViewModel.AdditionalReportModel = standardModel.ResponseModel.AdditionalReportModel;

            UnitDetail temperatureUnit = standardRequest.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit;
            // A temperature unit that is not among the temperature units is replaced by kUnitDegC;
            // the change arguments keep the old and new keys so the input values can be converted
            // after the request is assigned.
            UnitDetail temperatureUnitDetect = UnitDetail.GetTemperatureUnits().Find(p => p.UnitKey == temperatureUnit.UnitKey);

            if (temperatureUnitDetect == null)
            {
                // units.Find looks up the same key among all units, so the key must be known
                // there.
                tempUnitChangeEventArgs = new UnitChangeEventArgs(units.Find(p => p.UnitKey == temperatureUnit.UnitKey).UnitKey, EnumUnit.kUnitDegC);
                isTemperatureConvert = true;
                standardRequest.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit = UnitDetail.GetTemperatureUnits().Find(p => p.UnitKey == EnumUnit.kUnitDegC);
                adjustUnits = true;
            }

            UnitDetail densityUnit = standardRequest.ConcentrationSettings.DensitySettings.Unit;
            UnitDetail densityUnitDetect = UnitDetail.GetDensityUnits().Find(p => p.UnitKey == densityUnit.UnitKey);

            // Same replacement for density, with kUnitGCucm as the new unit.
            if (densityUnitDetect == null)
            {
                densityUnitChangeEventArgs = new UnitChangeEventArgs(units.Find(p => p.UnitKey == densityUnit.UnitKey).UnitKey, EnumUnit.kUnitGCucm);
                isDensityConvert = true;
                standardRequest.ConcentrationSettings.DensitySettings.Unit = UnitDetail.GetDensityUnits().Find(p => p.UnitKey == EnumUnit.kUnitGCucm);
                adjustUnits = true;
            }

            // One information message covers either or both replacements.
            if (adjustUnits)
            {
                ConcentrationFunction.ShowMessageBox(Properties.Resources.StandardNonSIDetected, MessageBoxType.OKInformation);
            }

            // Coefficients are scaled before the request is handed to the input view model;
            // nullable arithmetic keeps a missing coefficient null.
            standardRequest.CarrierCollection.CoefficientA = standardRequest.CarrierCollection.CoefficientA * unitMultiplierA;
            standardRequest.ProductCollection.CoefficientA = standardRequest.ProductCollection.CoefficientA * unitMultiplierA;

            standardRequest.CarrierCollection.CoefficientB = standardRequest.CarrierCollection.CoefficientB * unitMultiplierB;
            standardRequest.ProductCollection.CoefficientB = standardRequest.ProductCollection.CoefficientB * unitMultiplierB;

            // The conversions below run after the request is assigned, because they act on the
            // input view model's values; they pass true as the conversion flag, as the unit change
            // handlers do when the user answers Yes.
            this.StandardInputViewModel.StandardRequestModel = standardRequest;
            this.StandardInputViewModel.SubstanceName = standardModel.SubstanceName;

            if (isTemperatureConvert)
            {
                this.StandardInputViewModel.ConvertTemperatureValues(tempUnitChangeEventArgs, true);
            }
            if (isDensityConvert)
            {
                this.StandardInputViewModel.ConvertDensityValues(densityUnitChangeEventArgs, true);
            }

            // The output is reset with no model before results are considered, so an import
            // without results leaves an empty output.
            this.StandardOutputViewModel.SetConcentrationModel(null, null, isDirty);
            this.StandardOutputViewModel.TemperatureUnitKey = standardRequest.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey;
            this.StandardOutputViewModel.DensityUnitKey = standardRequest.ConcentrationSettings.DensitySettings.Unit.UnitKey;

            // isDirty was set by CheckModelVersion just before this method is called from Import.
            if (standardResult.ResultModel.Count > 0)
            {
                this.StandardOutputViewModel.AdditionalReportModel = standardModel.ResponseModel.AdditionalReportModel;

                // For a version mismatch, the reference densities and IDs of the first two result
                // rows are taken from the request, so at least two rows are expected;
                // CheckMinimumDistance then finds the carrier by ID 0 and the product by ID 1.
                if (isDirty)
                {
                    standardModel.ResponseModel.ResultModel[0].ReferenceDensity = Convert.ToSingle(standardModel.RequestModel.CarrierCollection.ReferenceDensity);
                    standardModel.ResponseModel.ResultModel[1].ReferenceDensity = Convert.ToSingle(standardModel.RequestModel.ProductCollection.ReferenceDensity);
                    standardModel.ResponseModel.ResultModel[0].ID = 0;
                    standardModel.ResponseModel.ResultModel[1].ID = 1;
                }
                decimal value = CheckMinimumDistance(standardModel);

                // The distance prompts apply only to a current-version file and only while
                // mCalculateInProgress is set; otherwise, including every version mismatch,
                // SetResult shows the results whatever the distance.
                if (value <= 0 && !isDirty && mCalculateInProgress)
                {
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.MinimumDistanceError, MessageBoxType.OKError);
                    this.StandardViewState = ViewState.Input;
                }
                else if (value < 0.0001M && !isDirty && mCalculateInProgress)
                {
                    MessageBoxResult displayResult = ConcentrationFunction.ShowMessageBox(Properties.Resources.MinimumDistanceWarning, MessageBoxType.YesNoQuestion);

                    if (displayResult == MessageBoxResult.Yes)
                    {
                        SetResult(standardModel, value);
                    }
                    else
                    {
                        this.StandardViewState = ViewState.Input;
                    }
                }
                else {
                    SetResult(standardModel, value);
                }
            }
            else
            {
                // A file without results opens on the Input screen.
                this.StandardViewState = ViewState.Input;
            }

            // Snapshot after import, so an unchanged imported model does not count as modified.
            LastLoadedModel = GetLastLoadedModelString();
        }

        /// <summary>
        /// Sets the standard input view model.
        /// </summary>
        /// <param name="standardModel">The standard model.</param>
        /// <param name="diffBetweenCurves">The maximum distance between the curves.</param>
        private void SetResult(StandardCalculationModel standardModel, decimal? diffBetweenCurves)
        {
            // Besides the results, restores the detector and calibration named in the file; a
            // detector name not in DetectorTypes leaves the selection unchanged, and an unknown
            // calibration name selects null.
            this.StandardOutputViewModel.SetConcentrationModel(standardModel, diffBetweenCurves, isDirty);

            if (!string.IsNullOrEmpty(standardModel.DetectorName))
            {
                DetectorTypeModel detectorType = StandardOutputViewModel.ErrorEstimationViewModel.DetectorTypes
                    .Where(x => x.DetectorName.Equals(standardModel.DetectorName))
                    .FirstOrDefault();
                if (detectorType != null)
                {
                    StandardOutputViewModel.ErrorEstimationViewModel.SelectedDetectorType = detectorType;

                    // Calibration names are compared through ToString here, while CheckSensorType
                    // compares CalibrationName directly.
                    var calibration = detectorType.Calibrations
                        .Where(x => x.CalibrationName.ToString().Equals(standardModel.CalibrationName))
                        .FirstOrDefault();

                    this.StandardOutputViewModel.ErrorEstimationViewModel.SelectedCalibration = calibration;
                }
            }
        }

        /// <summary>
        /// check sensortype and dispaly a confirmation.
        /// </summary>
        /// <param name="sensorType">The standard model.</param>
        private bool CheckSensorType(string sensorType, string calibrationName)
        {
            // Returns true only when the file names a detector that is not available and the user
            // does not answer Yes; Import then stops. An empty name returns false without touching
            // the selection.
            bool selectNo = false;
            if (!string.IsNullOrEmpty(sensorType))
            {
                DetectorTypeModel detectorType = StandardOutputViewModel.ErrorEstimationViewModel.DetectorTypes
                        .Where(x => x.DetectorName.Equals(sensorType))
                        .FirstOrDefault();
                if (detectorType == null)
                {
                    string message = string.Format(Properties.Resources.SensorMismatched, sensorType);
                    if (ConcentrationFunction.ShowMessageBox(message, MessageBoxType.YesNoQuestion) == MessageBoxResult.Yes)
                    {
                        // Accepting the mismatch falls back to the first detector type and its
                        // first calibration; both lists must be non-empty for First to succeed.
                        StandardOutputViewModel.ErrorEstimationViewModel.SelectedDetectorType = StandardOutputViewModel.ErrorEstimationViewModel.DetectorTypes.First();
                        StandardOutputViewModel.ErrorEstimationViewModel.SelectedCalibration = StandardOutputViewModel.ErrorEstimationViewModel.SelectedDetectorType.Calibrations.First();
                    }
                    else
                    {
                        selectNo = true;
                    }

                }
                else
                {
                    StandardOutputViewModel.ErrorEstimationViewModel.SelectedDetectorType = detectorType;

                    // A matching detector is selected together with the calibration of the same
                    // name, or null when none matches.
                    var calibration = detectorType.Calibrations
                        .Where(x => x.CalibrationName.Equals(calibrationName))
                        .FirstOrDefault();

                    StandardOutputViewModel.ErrorEstimationViewModel.SelectedCalibration = calibration;
                }
            }
            return selectNo;
        }
        /// <summary>
        /// Performs the export.
        /// </summary>
        private void PerformExport()
        {
            int coefADivider = 1000;  //Unit = 1 / 1000 [(X/Y)/C]
            int coefBDivider = 100000; //Unit = 1 / 100,000 [((X/Y)/C)^2]
            try
            {
                // The flag is set here as well as in Export; a cancelled dialog clears it and
                // returns without any message.
                mExportInProgress = true;
                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
                dialog.Filter = "RCCT Files(*.rcct)|*.rcct";

                if (dialog.ShowDialog() == false) { mExportInProgress = false; return; }
                StandardCalculationModel model = new StandardCalculationModel();
                model.RequestModel = this.StandardInputViewModel.StandardRequestModel;
                // The file carries the current calcVersion, so a later import under the same
                // configuration is not marked dirty.
                model.Version = this.calcVersion.ToString();
                model.SubstanceName = this.StandardInputViewModel.SubstanceName;
                model.DetectorName = StandardOutputViewModel.ErrorEstimationViewModel.SelectedDetectorType.DetectorName;
                model.CalibrationName = StandardOutputViewModel.ErrorEstimationViewModel.SelectedCalibration.CalibrationName;
                // Coefficients are divided back to file units, reversing the import
                // multiplication; for example an on-screen A of 1.2 is written as 0.0012.
                model.RequestModel.CarrierCollection.CoefficientA = model.RequestModel.CarrierCollection.CoefficientA / coefADivider;
                model.RequestModel.ProductCollection.CoefficientA = model.RequestModel.ProductCollection.CoefficientA / coefADivider;

                model.RequestModel.CarrierCollection.CoefficientB = model.RequestModel.CarrierCollection.CoefficientB / coefBDivider;
                model.RequestModel.ProductCollection.CoefficientB = model.RequestModel.ProductCollection.CoefficientB / coefBDivider;

                // For fitted collections the reference density written is the calculated one,
                // parsed from the output's text with the current culture and NumberStyles.Float;
                // empty text writes null. User-input collections keep their typed value.
                if (!model.RequestModel.ProductCollection.IsUserInput)
                {
                    model.RequestModel.ProductCollection.ReferenceDensity = !string.IsNullOrEmpty(this.StandardOutputViewModel.ProductRefDens) ? decimal.Parse(this.StandardOutputViewModel.ProductRefDens, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture) : (decimal?)null;
                }

                if (!model.RequestModel.CarrierCollection.IsUserInput)
                {
                    model.RequestModel.CarrierCollection.ReferenceDensity = !string.IsNullOrEmpty(this.StandardOutputViewModel.CarrierRefDens) ? decimal.Parse(this.StandardOutputViewModel.CarrierRefDens, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture) : (decimal?)null;
                }

                StandardResultModel resultModel = new StandardResultModel();
                if (this.StandardOutputViewModel.StandardResultModel != null)
                {
                    // When the output holds a result list, its rows and additional report data go
                    // into the file along with detector, calibration, version and remarks.
                    resultModel.ResultModel.AssignNew(this.StandardOutputViewModel.StandardResultModel);
                    resultModel.AdditionalReportModel = this.StandardOutputViewModel.AdditionalReportModel;
                    model.CalibrationName = StandardOutputViewModel.ErrorEstimationViewModel.SelectedCalibration.CalibrationName;
                    model.DetectorName = StandardOutputViewModel.ErrorEstimationViewModel.SelectedDetectorType.DetectorName;
                    model.Version = this.calcVersion.ToString();
                    model.Remarks = this.StandardOutputViewModel.Remarks;
                }
                model.ResponseModel = resultModel;

                // Serialization uses the same helper as the snapshot; a null result writes
                // nothing.
                byte[] content = ConcentrationHelper.SerializeModel(model);

                if (content != null)
                {
                    RCCTConfiguration config = RCCTConfiguration.LoadRCCTConfiguration();
                    // Plain output is written only when the configured ExportReadableKey is
                    // non-empty and equals the expected key, ignoring case; in every other case
                    // the file is written in the helper's Binary format.
                    if (!String.IsNullOrEmpty(config.GeneralConfiguration.ExportReadableKey) && config.GeneralConfiguration.ExportReadableKey.Equals("<EXPORT_READABLE_KEY>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ConcentrationHelper.WriteStreamToFile(content, dialog.FileName, ConcentrationHelper.FileFormat.Normal);
                    }
                    else
                    {
                        ConcentrationHelper.WriteStreamToFile(content, dialog.FileName, ConcentrationHelper.FileFormat.Binary);
                    }
                }
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportSuccessful, MessageBoxType.OKInformation);
                mExportInProgress = false;
            }
            catch (Exception exc)
            {
                LoggerUtility.Log(exc.Message, exc.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasError, MessageBoxType.OKError);
                mExportInProgress = false;
            }
        }

        /// <summary>
        /// Evaluates the proceed view result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void EvaluateProceedViewResult(MessageBoxResult result)
        {
        }

        /// <summary>
        /// Executes an action when density changes its unit of measure.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Unit change event information.</param>
        private void OnDensityUnitChange(object sender, UnitChangeEventArgs e)
        {
            // The arguments go to a field before the blocking question; the answer is passed on as
            // the conversion flag, true only for Yes.
            mDensityUnitArgs = e;
            MessageBoxResult displayResult = ConcentrationFunction.ShowMessageBox(Properties.Resources.DensUnitChangeConfirmation, MessageBoxType.YesNoQuestion);

            bool isConvert = false;

            if (displayResult == MessageBoxResult.Yes)
            {
                isConvert = true;
            }
            // BeginInvoke queues the conversion on the dispatcher, so it runs after the current
            // unit change event has finished rather than inside it.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                StandardInputViewModel.ConvertDensityValues(mDensityUnitArgs, isConvert);
            }), null);
        }

        /// <summary>
        /// Executes an action when temperature changes its unit of measure.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Unit change event information.</param>
        private void OnTemperatureUnitChange(object sender, UnitChangeEventArgs e)
        {
            // Same flow as OnDensityUnitChange, for temperature.
            mTempUnitArgs = e;
            MessageBoxResult displayResult = ConcentrationFunction.ShowMessageBox(Properties.Resources.TempUnitChangeConfirmaton, MessageBoxType.YesNoQuestion);

            bool isConvert = false;

            if (displayResult == MessageBoxResult.Yes)
            {
                isConvert = true;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                StandardInputViewModel.ConvertTemperatureValues(mTempUnitArgs, isConvert);
            }), null);
        }

        /// <summary>
        /// Returns the smallest gap between the product and carrier density curves over the
        /// temperature range, in internal units. Each curve is rhoRef*(1 + A*(T-Tref) +
        /// B*(T-Tref)^2), rewritten as a*T^2 + b*T + c; the difference of the two quadratics is
        /// signed so it is not negative at the minimum temperature, and its minimum is taken over
        /// both range ends and the vertex when that lies strictly inside. A value of 0 or less
        /// means the curves meet or cross in the range.
        /// </summary>
        private decimal CheckMinimumDistance(StandardCalculationModel calcModel)
        {
            // Coefficients come from typed values for user-input collections and otherwise from
            // the result rows with ID 1 (product) and ID 0 (carrier); all are converted to
            // internal units first.
            StandardInputCollectionModel productCollection = calcModel.RequestModel.ProductCollection;
            StandardInputCollectionModel carrierCollection = calcModel.RequestModel.CarrierCollection;

            EnumUnit temperatureUnit = calcModel.RequestModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey;
            EnumUnit densityUnit = calcModel.RequestModel.ConcentrationSettings.DensitySettings.Unit.UnitKey;

            ConcentrationResultModel carrierResultModel = null;
            ConcentrationResultModel productResultModel = null;

            if (calcModel.ResponseModel.ResultModel.Count > 0)
            {
                carrierResultModel = calcModel.ResponseModel.ResultModel.Find(p => p.ID == 0);
                productResultModel = calcModel.ResponseModel.ResultModel.Find(p => p.ID == 1);
            }

            decimal refTemp = ConversionUtility.ToInternalUnit(calcModel.RequestModel.ConcentrationSettings.TemperatureSettings.ReferenceTemperature, temperatureUnit);

            decimal? productA = null;
            decimal? productB = null;
            decimal? productRefDensity = null;


            // User-input collections must have A, B and reference density set, since .Value throws
            // on a missing value; a fitted collection without a result row leaves its curve null
            // and its terms at 0.
            if (productCollection.IsUserInput)
            {
                productA = ConversionUtility.ToCoeffInternalUnit(productCollection.CoefficientA.Value, temperatureUnit, CoefficientLevel.Linear);
                productB = ConversionUtility.ToCoeffInternalUnit(productCollection.CoefficientB.Value, temperatureUnit, CoefficientLevel.Squared);
                productRefDensity = ConversionUtility.ToInternalUnit(productCollection.ReferenceDensity.Value, densityUnit);
            }
            else if (productResultModel != null)
            {
                productA = ConversionUtility.ToCoeffInternalUnit(Convert.ToDecimal(productResultModel.CoefficientA), temperatureUnit, CoefficientLevel.Linear);
                productB = ConversionUtility.ToCoeffInternalUnit(Convert.ToDecimal(productResultModel.CoefficientB), temperatureUnit, CoefficientLevel.Squared);
                productRefDensity = ConversionUtility.ToInternalUnit(Convert.ToDecimal(productResultModel.ReferenceDensity), densityUnit);
            }

            decimal? carrierA = null;
            decimal? carrierB = null;
            decimal? carrierRefDensity = null;

            if (carrierCollection.IsUserInput)
            {
                carrierA = ConversionUtility.ToCoeffInternalUnit(carrierCollection.CoefficientA.Value, temperatureUnit, CoefficientLevel.Linear);
                carrierB = ConversionUtility.ToCoeffInternalUnit(carrierCollection.CoefficientB.Value, temperatureUnit, CoefficientLevel.Squared);
                carrierRefDensity = ConversionUtility.ToInternalUnit(carrierCollection.ReferenceDensity.Value, densityUnit);
            }
            else if (carrierResultModel != null)
            {
                carrierA = ConversionUtility.ToCoeffInternalUnit(Convert.ToDecimal(carrierResultModel.CoefficientA), temperatureUnit, CoefficientLevel.Linear);
                carrierB = ConversionUtility.ToCoeffInternalUnit(Convert.ToDecimal(carrierResultModel.CoefficientB), temperatureUnit, CoefficientLevel.Squared);
                carrierRefDensity = ConversionUtility.ToInternalUnit(Convert.ToDecimal(carrierResultModel.ReferenceDensity), densityUnit);
            }

            decimal minTemp = ConversionUtility.ToInternalUnit(calcModel.RequestModel.ConcentrationSettings.TemperatureSettings.TemperatureRange.Minimum, temperatureUnit);
            decimal maxTemp = ConversionUtility.ToInternalUnit(calcModel.RequestModel.ConcentrationSettings.TemperatureSettings.TemperatureRange.Maximum, temperatureUnit);

            // X is the offset of the minimum temperature from the reference temperature, used to
            // compare the two curves at the start of the range.
            decimal X = minTemp - refTemp;
            decimal diffA = 0;
            decimal diffB = 0;
            decimal diffC = 0;

            decimal pROpDiffA = 0;
            decimal pROpDiffB = 0;
            decimal pROpDiffC = 0;

            decimal pEOpDiffA = 0;
            decimal pEOpDiffB = 0;
            decimal pEOpDiffC = 0;

            decimal diffAtRefDensIIp = 0;

            if (productA.HasValue && productB.HasValue && productRefDensity.HasValue)
            {
                diffAtRefDensIIp = (1 + productA.Value * X + productB.Value * X * X) * productRefDensity.Value;

                // Expanding rhoRef*(1 + A*(T-Tref) + B*(T-Tref)^2) gives the T^2 term B*rhoRef,
                // the T term A*rhoRef - 2*B*Tref*rhoRef and the constant rhoRef - A*Tref*rhoRef +
                // B*Tref^2*rhoRef; the carrier terms below follow the same expansion.
                pROpDiffA = productB.Value * productRefDensity.Value;
                pROpDiffB = productA.Value * productRefDensity.Value - (2 * productB.Value * refTemp * productRefDensity.Value);
                pROpDiffC = productRefDensity.Value - productA.Value * refTemp * productRefDensity.Value + productB.Value * productRefDensity.Value * refTemp * refTemp;
            }

            decimal diffAtRefDensIIc = 0;

            if (carrierA.HasValue && carrierB.HasValue && carrierRefDensity.HasValue)
            {
                diffAtRefDensIIc = (1 + carrierA.Value * X + carrierB.Value * X * X) * carrierRefDensity.Value;

                pEOpDiffA = carrierB.Value * carrierRefDensity.Value;
                pEOpDiffB = carrierA.Value * carrierRefDensity.Value - (2 * carrierB.Value * refTemp * carrierRefDensity.Value);
                pEOpDiffC = carrierRefDensity.Value - carrierA.Value * refTemp * carrierRefDensity.Value + carrierB.Value * carrierRefDensity.Value * refTemp * refTemp;
            }

            // The difference is product minus carrier, negated when the product lies lower at the
            // minimum temperature, so a positive result means the same curve stays on top across
            // the whole range.
            if (diffAtRefDensIIp < diffAtRefDensIIc)
            {
                diffA = (pROpDiffA - pEOpDiffA) * -1;
                diffB = (pROpDiffB - pEOpDiffB) * -1;
                diffC = (pROpDiffC - pEOpDiffC) * -1;
            }
            else
            {
                diffA = pROpDiffA - pEOpDiffA;
                diffB = pROpDiffB - pEOpDiffB;
                diffC = pROpDiffC - pEOpDiffC;
            }

            decimal xVal = 0;

            // The vertex of diffA*T^2 + diffB*T + diffC lies at -diffB/(2*diffA); for a linear
            // difference it is placed below minTemp so that only the range ends are checked.
            if (diffA != 0)
            {
                xVal = (-1 * diffB) / 2 / diffA;
            }
            else
            {
                xVal = minTemp - 1;
            }

            // Worked example in internal units: carrier rhoRef 1.0 with A = B = 0, product rhoRef
            // 1.0 with A = -0.01 and B = 0, Tref 20, range 10 to 30. At 10 the product is 1.1,
            // above the carrier, so diff = -0.01*T + 0.2; diffA is 0, so only the ends count: 0.1
            // at 10 and -0.1 at 30, and -0.1 is returned, meaning the curves cross.
            List<decimal> list = new List<decimal> { minTemp, maxTemp };
            if (minTemp < xVal && xVal < maxTemp)
            {
                list.Add(xVal);
            }
            return list.Min<decimal>(t => diffA * t * t + diffB * t + diffC);
        }

        /// <summary>
        /// Checks the calculation version.
        /// </summary>
        /// <param name="model">The model.</param>
        private void CheckModelVersion(StandardCalculationModel model)
        {
            // isDirty becomes true when the file has no version or its version differs from
            // calcVersion in any component; Version treats 1.2 and 1.2.0 as different, so such a
            // file is marked dirty.
            if (!String.IsNullOrEmpty(model.Version))
            {
                Version.TryParse(model.Version, out Version importVersion);
                int compare = importVersion.CompareTo(calcVersion);
                isDirty = compare != 0 ? true : false;
            }
            else{
                isDirty = true;
            }
        }

        /// <summary>
        /// Gets the set info from the downloaded table.
        /// </summary>
        private void GetSetInfo()
        {
            // Only sent while connected; the list update uses Dispatcher.Invoke, which waits until
            // the UI thread has added the sets.
            if (isConnected)
            {
                ConcentrationFunction.ProcessMessage(new Rcct4GetSetInfoRequestMessage(), (RcctBaseResponseMessage response) =>
                {
                    try
                    {
                        if (response != null && response is Rcct4GetSetInfoResponseMessage)
                        {
                            Rcct4GetSetInfoResponseMessage result = response as Rcct4GetSetInfoResponseMessage;

                            if (result != null && result.SetInfo != null && result.SetInfo.Count() > 0)
                            {
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                                {
                                    // Each set is appended with its name trimmed, and SelectedSet
                                    // is used as an index into the SetInfo list, so it must lie
                                    // within the list; any exception is only logged.
                                    result.SetInfo.ToList().ForEach(s => this.StandardOutputViewModel.SetInfo.Add(new SetInfoViewModel { SetNumber = s.SetNumber, SetName = s.SetName.Trim() }));
                                    this.StandardOutputViewModel.SelectedSetInfoVM = this.StandardOutputViewModel.SetInfo[result.SelectedSet]; //purpose : Get Set Info for the first calculation
                                }));
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        LoggerUtility.Log(exc.Message, exc.StackTrace);
                    }

                });
            }
        }
        #endregion Method

        #region Command method handler

        /// <summary>
        /// Backs this instance.
        /// </summary>
        internal void Back()
        {
            // Report goes back to Output; Output, and Input, go back to Input.
            if (StandardViewState == ViewState.Report)
            {
                StandardViewState = ViewState.Output;
            }
            else
            {
                StandardViewState = ViewState.Input;
            }
        }

        /// <summary>
        /// Reports this instance.
        /// </summary>
        internal void Report()
        {
            // Switches straight to the report screen; Print fills the report view model before
            // making the same switch.
            StandardViewState = ViewState.Report;
        }

        /// <summary>
        /// Calculations this instance.
        /// </summary>
        public void Calculate()
        {
            try
            {
                // A second call while a calculation is pending does nothing; the flag stays set
                // until the response callback or an error path clears it.
                if (!mCalculateInProgress)
                {
                    mCalculateInProgress = true;

                    // Input errors stop the calculation before any request is built.
                    if (StandardInputViewModel.ContainsDataError)
                    {
                        ConcentrationFunction.ShowMessageBox(Properties.Resources.ContainsDataError, MessageBoxType.OKError);
                        mCalculateInProgress = false;
                        return;
                    }
                    // For an imported file with another version that still has results, the user
                    // chooses between recalculating (Yes) and keeping the imported results (No).
                    if (isDirty && StandardOutputViewModel.StandardResultModel.Count > 0)
                    {
                        MessageBoxResult displayResult = ConcentrationFunction.ShowMessageBox(Properties.Resources.CalculationVersionMismatched, MessageBoxType.YesNoQuestion);

                        if (displayResult == MessageBoxResult.Yes)
                        {
                            isDirty = false;
                        }
                        else if (displayResult == MessageBoxResult.No)
                        {
                            // No keeps the imported results: the distance is checked on the
                            // current model, and when accepted the output is shown with isDirty
                            // kept true and error estimation run on those results; this path
                            // returns without sending a request.
                            decimal value = CheckMinimumDistance(GetCalculationModel());

                            if (value <= 0)
                            {
                                ConcentrationFunction.ShowMessageBox(Properties.Resources.MinimumDistanceError, MessageBoxType.OKError);
                            }
                            else if (value < 0.0001M)
                            {
                                MessageBoxResult displayResultDistanceCheck = ConcentrationFunction.ShowMessageBox(Properties.Resources.MinimumDistanceWarning, MessageBoxType.YesNoQuestion);

                                if (displayResultDistanceCheck == MessageBoxResult.Yes)
                                {
                                    this.StandardViewState = ViewState.Output;
                                    isDirty = true;
                                    mCalculateInProgress = false;
                                    this.StandardOutputViewModel.ErrorEstimationViewModel.CalculateErrorEstimation();
                                }
                            }
                            else
                            {
                                this.StandardViewState = ViewState.Output;
                                isDirty = true;
                                mCalculateInProgress = false;
                                this.StandardOutputViewModel.ErrorEstimationViewModel.CalculateErrorEstimation();
                            }

                            mCalculateInProgress = false;
                            return;
                        }
                    }

                    // Reached for current-version data, after Yes cleared isDirty, or for a dirty
                    // model without results; isDirty is cleared before the request is built.
                    if (!isDirty || (isDirty && StandardOutputViewModel.StandardResultModel.Count == 0))
                    {
                        isDirty = false;

                        Rcct4StandardCalculationRequestMessage calcRequest = CreateCalculationRequest();

                        // Checks run in this order: duplicate temperatures, then counts and range
                        // in CheckAdequacy; each failure shows a message and releases the guard.
                        if (ContainsTemperatureData(calcRequest))
                        {
                            ConcentrationFunction.ShowMessageBox(Properties.Resources.DuplicateTemperatureValuesErrorMessage, MessageBoxType.OKError);
                            mCalculateInProgress = false;
                            return;
                        }

                        StringBuilder returnMsg = CheckAdequacy(calcRequest);

                        if (returnMsg != null && returnMsg.Length > 0)
                        {
                            ConcentrationFunction.ShowMessageBox(returnMsg.ToString(), MessageBoxType.OKError);
                            mCalculateInProgress = false;
                            return;
                        }
                        // The guard stays set here; the callback in PerformCalculation releases
                        // it.
                        PerformCalculation(calcRequest);
                    }
                }
            }
            catch (Exception exc)
            {
                LoggerUtility.Log(exc.Message, exc.StackTrace);
                mCalculateInProgress = false;
                ConcentrationFunction.ShowMessageBox(Properties.Resources.CalculationFailed, MessageBoxType.OKError);
                return;
            }
        }

        /// <summary>
        /// Calculation request contains duplciate temperature value in a dataset
        /// </summary>
        /// <param name="calcRequest">The calculation request.</param>
        /// <returns>true if duplicate data found. Otherwise false</returns>
        private bool ContainsTemperatureData(Rcct4StandardCalculationRequestMessage calcRequest)
        {
            // Groups each item's pairs by temperature; for example X values 20, 25, 20 form a
            // group of two for 20 and give true. Only items in CalculationData, the fitted
            // collections, are checked.
            foreach (Calculation calcItem in calcRequest.CalculationData)
            {
                List<IGrouping<decimal, DataPair>> groupedX = calcItem.InputDataPairs.GroupBy(g => g.XValue.Value).Where(c => c.Count() > 1).ToList();
                if (groupedX.Count() > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Downloads this instance.
        /// </summary>
        public void Download()
        {
            try
            {
                // The flag is set before the request is built, so an exception from
                // CreateDownloadRequest reaches the catch below, which clears it; the response
                // callback clears it whatever the response.
                if (!mDownloadInProgress)
                {
                    mDownloadInProgress = true;
                    ConcentrationFunction.ProcessMessage(CreateDownloadRequest(), (RcctBaseResponseMessage response) =>
                    {
                        mDownloadInProgress = false;
                    });
                }
            }
            catch (Exception exc)
            {
                LoggerUtility.Log(exc.Message, exc.StackTrace);
                mDownloadInProgress = false;
                ConcentrationFunction.ShowMessageBox(Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR, MessageBoxType.OKError);
            }
        }

        /// <summary>
        /// Exports this instance.
        /// </summary>
        public void Export()
        {
            try
            {
                // Data errors and a version mismatch block export outright.
                mExportInProgress = true;
                if (StandardInputViewModel.ContainsDataError)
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

                #region Check Has Modified
                // The snapshot is rebuilt into a model and compared with the current one; export
                // is refused with an information message only when the snapshot holds results with
                // a non-zero first CoefficientB and the two models are not Equal.
                StandardCalculationModel currentModel = GetCalculationModel();
                StandardCalculationModel loadedModel = GetModelFromLastLoadedString(LastLoadedModel);

                if (loadedModel.ResponseModel.ResultModel != null && loadedModel.ResponseModel.ResultModel.Count > 0 && loadedModel.ResponseModel.ResultModel[0].CoefficientB != 0 && !currentModel.Equals(loadedModel))
                {
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasModified, MessageBoxType.OKInformation);
                    mExportInProgress = false;
                }
                else
                {
                    PerformExport();
                }
                #endregion
            }
            catch (Exception exc)
            {
                LoggerUtility.Log(exc.Message, exc.StackTrace);
                mExportInProgress = false;
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasError, MessageBoxType.OKError);
            }
        }

        /// <summary>
        /// Imports this instance.
        /// </summary>
        public void Import()
        {
            try
            {
                // The guard is set before the dialog opens; cancelling clears it and returns
                // early, skipping the UpdateButtons call at the end.
                mImportInProgress = true;
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
                dialog.Filter = "RCCT Files(*.rcct)|*.rcct";

                if (dialog.ShowDialog() == false) { mImportInProgress = false; return; }

                byte[] getInputStream = ConcentrationHelper.ReadFileToStream(dialog.FileName);
                // A null read becomes ReadFileException so it reaches the same catch and error
                // message as other read failures.
                if (getInputStream == null) { throw new Welbetor.IA.Rcct.Common.ReadFileException("File is empty"); }

                // File bytes are decoded as UTF-8 and invalid XML characters are replaced before
                // deserializing, as in GetModelFromLastLoadedString.
                string data = ConcentrationHelper.ReplaceInvalidXMLCharacter(System.Text.Encoding.UTF8.GetString(getInputStream));
                StandardCalculationModel standardModel = ConcentrationHelper.DeserializeToModel(typeof(StandardCalculationModel), data) as StandardCalculationModel;

                if (standardModel != null)
                {
                    // Order: the detector check comes first and may ask the user, then the version
                    // check sets isDirty, then post-processing, which depends on isDirty;
                    // declining the detector mismatch ends the import without a message.
                    if (!CheckSensorType(standardModel.DetectorName,standardModel.CalibrationName))
                    {
                        CheckModelVersion(standardModel);
                        PostProcessStandardRequestModel(standardModel);
                        ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportSuccessful, MessageBoxType.OKInformation);
                        this.StandardViewState = ViewState.Input;
                    }
                }
                else
                {
                    ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError, MessageBoxType.OKError);
                }

                mImportInProgress = false;
            }
            catch (Exception exc)
            {
                LoggerUtility.Log(exc.Message, exc.StackTrace);
                ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError, MessageBoxType.OKError);
                mImportInProgress = false;
            }

            // Buttons are refreshed after both success and error, since the guard flag has
            // changed.
            functionProvider.UpdateButtons();
        }

        /// <summary>
        /// Views the result.
        /// </summary>
        public void ViewResult()
        {

        }

        #endregion Command method handler

        #region IConcentrationHandler Member
        public IConcentrationFunction ConcentrationFunction { get; set; }
        /// <summary>
        /// Setting a non-empty revision reloads calcVersion for the Standard calculation from
        /// configuration; an empty value keeps the previous calcVersion, and the input view model
        /// receives the value in both cases.
        /// </summary>
        public string Revision
        {
            get
            { return revision; }
            set
            {
                revision = value;
                if (!String.IsNullOrEmpty(revision))
                {
                    calcVersion = RCCTConfiguration.LoadRCCTConfiguration().GetBLCalcVersion("Standard", revision);
                }
                StandardInputViewModel.Revision = revision;
            }
        }

        /// <summary>
        /// Minimum number of data pairs per fitted collection, used by CheckAdequacy; at 0 only a
        /// null pair list fails the count check.
        /// </summary>
        public int MinimumDataEntry { get; set; }

        /// <summary>
        /// Setting it raises change notification for CanDisplaySetInfo and refreshes the buttons
        /// through functionProvider, so it can only be set after the constructor has created the
        /// provider.
        /// </summary>
        public bool ConnectedToDevice
        {
            get
            {
                return isConnected;
            }
            set
            {
                isConnected = value;
                OnPropertyChanged("CanDisplaySetInfo");
                functionProvider.UpdateButtons();
            }
        }

        /// <summary>
        /// handle all print function
        /// </summary>
        public void Print()
        {
            // The flag is set and cleared within this one synchronous call; the report input
            // tables are replaced with the current carrier and product data before SetReport reads
            // the output view model.
            mPrintInProgress = true;
            StandardReportViewModel.CarrierInput.Clear();
            StandardReportViewModel.CarrierInput.AddRange(StandardInputViewModel.DensityTableCarrierVM.StandardInputModel.DataCollection);
            StandardReportViewModel.ProductInput.Clear();
            StandardReportViewModel.ProductInput.AddRange(StandardInputViewModel.DensityTableProductVM.StandardInputModel.DataCollection);
            StandardReportViewModel.SetReport(StandardOutputViewModel);
            StandardReportViewModel.SubstanceName = StandardInputViewModel.SubstanceName;
            StandardReportViewModel.Remarks = StandardOutputViewModel.Remarks;
            // The revision shown in the report is the configured calcVersion, not the version
            // stored in an imported file.
            StandardReportViewModel.AdditionalReportModel.RevisionNumber = calcVersion.ToString();

            // The screen switches only after the report model has been filled.
            StandardViewState = ViewState.Report;

            mPrintInProgress = false;
        }


        public bool HasModification {
            get {
                // Each read rebuilds the current model and deserializes the snapshot, then
                // compares them with Equals; the result is true when they are not Equal.
                StandardCalculationModel currentModel = GetCalculationModel();
                StandardCalculationModel loadedModel = GetModelFromLastLoadedString(LastLoadedModel);

                return !currentModel.Equals(loadedModel);
            }
        }
        /// <summary>
        /// Exposes the provider created in the constructor.
        /// </summary>
        public IFunctionProvider FunctionProvider
        {
            get { return functionProvider; }
        }
        #endregion
    }
}
