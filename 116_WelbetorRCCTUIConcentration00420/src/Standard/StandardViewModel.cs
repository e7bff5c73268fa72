/*
 * Drives a two-state screen (Input and Output) for a standard concentration calculation that works
 * on two data sets, carrier and product. Calculate turns the input view model's data into a
 * request, blocks on errors, asks before going on when there are warnings, and passes the request
 * to ConcentrationFunction, whose callback fills the output view model and switches to Output.
 * Download sends the computed coefficients to a device and walks a chain of message-box prompts
 * that can retry with bypass flags. Import and Export move a StandardCalculationModel to and from
 * a .rcct file. LastLoadedModel holds a serialized snapshot that ViewResult and Export compare
 * against to detect edits. The in-progress flags disable commands and are cleared on each exit
 * path, including asynchronous callbacks.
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

namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
	/// <summary>
	/// Implements IConcentrationHandler, so Calculate, Download, Export, Import and ViewResult can
	/// be invoked both from its own commands and from outside. The StandardViewState property
	/// decides which commands are enabled.
	/// </summary>
	public class StandardViewModel : ViewModelBase, IConcentrationHandler
	{

		#region Private Variables

		/// <summary>
		/// Labels for IDReference IDs 0 and 1. CheckError and CheckAdequacyWarning look them up by
		/// calculation ID to name the data set in their messages.
		/// </summary>
		private const string CARRIER = "Carrier";
		private const string PRODUCT = "Product";

		private ICommand mCalculateClicked;
		private ICommand mViewAccuracyClicked;

		private ICommand mDownloadClicked;
		private ICommand mImportClicked;
		private ICommand mExportClicked;
		private ICommand mBackClick;

		private StandardInputViewModel mStandardInputViewModel;
		private StandardOutputViewModel mStandardOutputViewModel;

		/// <summary>
		/// Serialized snapshot of the calculation model as UTF-8 text. It is taken at construction,
		/// after a calculation and after an import, and serves as the baseline for detecting edits.
		/// </summary>
		private string mLastLoadedModel;
		private ViewState mStandardViewState;
		/// <summary>
		/// Each flag is set when its operation starts and must be cleared on every return, catch
		/// and callback path. A flag left set keeps its command disabled through the Can*
		/// properties.
		/// </summary>
		private bool mCalculateInProgress;
		private bool mImportInProgress;
		private bool mExportInProgress;
		private bool mDownloadInProgress;

		/// <summary>
		/// Holds the event arguments between a unit-change event and the user's answer, because the
		/// answer arrives later in a message-box callback.
		/// </summary>
		private UnitChangeEventArgs mDensityUnitArgs;
		private UnitChangeEventArgs mTempUnitArgs;

		#endregion Private Variables

		#region Properites

		public IConcentrationFunction ConcentrationFunction { get; set; }
		public string Revision { get; set; }
		/// <summary>
		/// CheckError requires each data set to have at least this many data pairs.
		/// </summary>
		public Int32 MinimumDataEntry { get; set; }
		/// <summary>
		/// CanDownload checks this, so Download stays disabled while it is false.
		/// </summary>
		public Boolean ConnectedToDevice { get; set; }

		#endregion Properties

		#region Commands

		/// <summary>
		/// Each command is created lazily on first access. Its can-execute predicate reads the
		/// matching private Can* property, so enablement follows the view state and the in-progress
		/// flags.
		/// </summary>
		public ICommand CalculateClicked
		{
			get
			{
				if (mCalculateClicked == null)
					mCalculateClicked = new RelayCommand(x => Calculate(), p => this.CanCalculate);

				return mCalculateClicked;
			}
		}

		public ICommand DownloadClicked
		{
			get
			{
				if (mDownloadClicked == null)
					mDownloadClicked = new RelayCommand(x => Download(), p => this.CanDownload);

				return mDownloadClicked;
			}
		}

		public ICommand ViewAccuracyClicked
		{
			get
			{
				if (mViewAccuracyClicked == null)
					mViewAccuracyClicked = new RelayCommand(x => ViewResult(), p => this.CanViewAccuarcy);

				return mViewAccuracyClicked;
			}
		}

		public ICommand ImportClicked
		{
			get
			{
				if (mImportClicked == null)
					mImportClicked = new RelayCommand(x => Import(), p => this.CanImport);

				return mImportClicked;
			}
		}

		public ICommand ExportClicked
		{
			get
			{
				if (mExportClicked == null)
					mExportClicked = new RelayCommand(x => Export(), p => this.CanExport);

				return mExportClicked;
			}
		}

		public ICommand BackClick
		{
			get
			{
				// Back only switches the view to Input. Inputs and results are kept.
				if (mBackClick == null)
					mBackClick = new RelayCommand(x => StandardViewState = ViewState.Input, p => this.CanBack);

				return mBackClick;
			}
		}

		private bool CanDownload
		{
			get
			{
				bool canDownload = false;
				// Download needs a device connection, results on screen (Output state) and no
				// download already running.
				if (ConnectedToDevice && StandardViewState == ViewState.Output && !mDownloadInProgress)
				{
					canDownload = true;
				}

				return canDownload;
			}
		}

		private bool CanCalculate
		{
			get
			{
				bool canCalculate = false;
				if (StandardViewState == ViewState.Input && !mCalculateInProgress)
				{
					canCalculate = true;
				}

				return canCalculate;
			}
		}

		private bool CanViewAccuarcy
		{
			get
			{
				bool canViewAccuracy = false;
				// A result counts as present only when the first entry has a nonzero CoefficientB.
				// A zero B is treated as no result, the same test Export uses.
				bool isResultExisted = this.mStandardOutputViewModel != null &&
									   this.mStandardOutputViewModel.StandardResultModel != null &&
									   this.mStandardOutputViewModel.StandardResultModel.Count > 0 &&
									   this.mStandardOutputViewModel.StandardResultModel[0].CoefficientB != 0f;

				// Viewing accuracy is offered only from the Input screen. In Output the results
				// are already shown.
				if (StandardViewState == ViewState.Input)
				{
					if (isResultExisted)
						canViewAccuracy = true;
				}

				return canViewAccuracy;
			}
		}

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

		private bool CanBack
		{
			get
			{
				// Back is enabled only in Output, the opposite of CanCalculate's state test.
				if (StandardViewState != ViewState.Output)
				{
					return false;
				}

				return true;
			}
		}

		#endregion Commands

		#region Observable Properties

		public ViewState StandardViewState
		{
			get { return mStandardViewState; }
			set
			{
				mStandardViewState = value;
				// The notification lets bound views switch panels. The view state also feeds every
				// Can* property.
				OnPropertyChanged("StandardViewState");
			}
		}

		public StandardOutputViewModel StandardOutputViewModel
		{
			get
			{
				// The getter creates an empty output view model when none exists, so callers such
				// as GetCalculationModel never read a null field through it.
				if (mStandardOutputViewModel == null)
					mStandardOutputViewModel = new StandardOutputViewModel();

				return mStandardOutputViewModel;
			}
			set
			{
				mStandardOutputViewModel = value;
				OnPropertyChanged("StandardOutputViewModel");
			}
		}

		public StandardInputViewModel StandardInputViewModel
		{
			get
			{
				// A new input view model is subscribed to its unit-change events at once. The
				// IsEvent...Registered checks, keyed by handler name, keep the same handler from
				// being added twice.
				if (mStandardInputViewModel == null)
				{
					mStandardInputViewModel = new StandardInputViewModel();
					if (!mStandardInputViewModel.IsEventDensityUnitChangedRegistered("OnDensityUnitChange"))
					{
						mStandardInputViewModel.DensityUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnDensityUnitChange);
					}
					if (!mStandardInputViewModel.IsEventTemperatureUnitChangedRegistered("OnTemperatureUnitChange"))
					{
						mStandardInputViewModel.TemperatureUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnTemperatureUnitChange);
					}
				}

				return mStandardInputViewModel;
			}
			set
			{
				mStandardInputViewModel = value;
				// A replacement instance gets the same subscriptions as one created lazily, so
				// unit changes on it still prompt for conversion.
				if (!mStandardInputViewModel.IsEventDensityUnitChangedRegistered("OnDensityUnitChange"))
				{
					mStandardInputViewModel.DensityUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnDensityUnitChange);
				}
				if (!mStandardInputViewModel.IsEventTemperatureUnitChangedRegistered("OnTemperatureUnitChange"))
				{
					mStandardInputViewModel.TemperatureUnitChangeEvent += new EventHandler<UnitChangeEventArgs>(OnTemperatureUnitChange);
				}
				OnPropertyChanged("StandardInputViewModel");
			}
		}

		public string LastLoadedModel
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

		#endregion Observable Properties

		#region Constructor

		public StandardViewModel()
			: base()
		{
			// Snapshot the initial state so ViewResult and Export have a baseline to compare
			// against. Reading the child view-model properties inside GetCalculationModel creates
			// and wires them here.
			LastLoadedModel = this.GetLastLoadedModelString();
		}

		#endregion Constructor

		#region Private Methods

		/// <summary>
		/// Serializes the current combined model and decodes the bytes as UTF-8. If the serializer
		/// returns null, the snapshot becomes the empty string.
		/// </summary>
		private string GetLastLoadedModelString()
		{
			string lastLoadedModelStr = string.Empty;
			StandardCalculationModel calcModel = this.GetCalculationModel();
			byte[] modelStream = ConcentrationHelper.SerializeModel(calcModel);
			if (modelStream != null)
			{
				lastLoadedModelStr = Encoding.UTF8.GetString(modelStream);
			}

			return lastLoadedModelStr;
		}

		/// <summary>
		/// Turns a snapshot back into a model. Invalid XML characters are replaced before
		/// deserializing, the same step Import performs on file content.
		/// </summary>
		private StandardCalculationModel GetModelFromLastLoadedString(string content)
		{
			StandardCalculationModel model = new StandardCalculationModel();
			byte[] contentToByte = Encoding.UTF8.GetBytes(content);
			if (contentToByte != null)
			{
				string contentToStr = ConcentrationHelper.ReplaceInvalidXMLCharacter(Encoding.UTF8.GetString(contentToByte));
				// The default model built above is replaced by the deserializer's result. Anything
				// that is not a StandardCalculationModel becomes null through the as cast.
				model = ConcentrationHelper.DeserializeToModel(typeof(StandardCalculationModel), contentToStr) as StandardCalculationModel;
			}

			return model;
		}

		/// <summary>
		/// Pairs the input's request model with the output's results and the two ID labels.
		/// ViewResult and Export compare this with the snapshot, so whether an edit is noticed
		/// depends on StandardCalculationModel.Equals.
		/// </summary>
		private StandardCalculationModel GetCalculationModel()
		{
			List<IDReference> references = new List<IDReference>();
			references.Add(new IDReference { ID = (short)0, Label = CARRIER });
			references.Add(new IDReference { ID = (short)1, Label = PRODUCT });

			StandardResultModel resultModel = new StandardResultModel();
			resultModel.ResultModel = this.StandardOutputViewModel.StandardResultModel;
			resultModel.IDReferences = references;

			StandardCalculationModel model = new StandardCalculationModel
			{
				RequestModel = this.StandardInputViewModel.StandardRequestModel,
				ResponseModel = resultModel
			};

			return model;
		}

		/// <summary>
		/// Builds the calculation request with temperature as the X axis and density as the Y axis.
		/// Carrier goes in with ID 0 and product with ID 1, matching the IDReferences added here.
		/// </summary>
		private CalculationRequest CreateCalculationRequest()
		{
			RCCT3StandardCalculationRequest request = new RCCT3StandardCalculationRequest();
			StandardRequestModel uiModel = this.StandardInputViewModel.StandardRequestModel;

			request.Revision = this.Revision;

			request.IDReferences.Add(new IDReference { ID = (short)0, Label = CARRIER });
			request.IDReferences.Add(new IDReference { ID = (short)1, Label = PRODUCT });

			TemperatureSettings tempSetting = uiModel.ConcentrationSettings.TemperatureSettings;
			request.XUnit = tempSetting.CommonSettings.Unit.UnitKey;
			request.ReferenceTemperature = tempSetting.ReferenceTemperature;
			request.TemperatureRange = tempSetting.TemperatureRange;
			request.TemperatureAccuracy = tempSetting.CommonSettings.PerformanceSpecificationAccuracy;
			request.TemperatureVariance = tempSetting.CommonSettings.Variance;

			CommonSettings densitySetting = uiModel.ConcentrationSettings.DensitySettings;
			request.YUnit = densitySetting.Unit.UnitKey;
			request.DensityAccuracy = densitySetting.PerformanceSpecificationAccuracy;
			request.DensityVariance = densitySetting.Variance;
			request.MassFlowAccuracy = densitySetting.MassFlowAccuracy;

            // CoefficientA is divided by 1000 on the way in. For example, an entered 2500 is sent
            // as 2.5. CreateDownloadRequest multiplies the results by 1000 again.
            Calculation calc = new Welbetor.RCCT.Common.Calculation()
			{
				ID = (UInt16)0,
				CoefA = uiModel.CarrierCollection.CoefficientA / 1000.0f,
				ReferenceDensity = uiModel.CarrierCollection.ReferenceDensity,
				InputDataPairs = uiModel.CarrierCollection.DataCollection.ToList<DataPair>()
			};
			request.CalculationData.Add(calc);

			calc = new Welbetor.RCCT.Common.Calculation()
			{
				ID = (UInt16)1,
				CoefA = uiModel.ProductCollection.CoefficientA / 1000.0f,
				ReferenceDensity = uiModel.ProductCollection.ReferenceDensity,
				InputDataPairs = uiModel.ProductCollection.DataCollection.ToList<DataPair>()
			};
			request.CalculationData.Add(calc);

			return request;
		}

		/// <summary>
		/// Collects warnings that do not block calculation; Calculate shows them with a Yes/No
		/// prompt. There are three checks: consecutive densities too close together, carrier and
		/// product reference densities too close, and a reference temperature outside a data set's
		/// temperature span.
		/// </summary>
		private StringBuilder CheckAdequacyWarning(CalculationRequest request)
		{
			StringBuilder warningMessage = new StringBuilder();

			// check temp range
			Single minTemp = ConversionUtility.ToInternalUnit(Convert.ToSingle(request.ReferenceTemperature), request.XUnit);
			// minTemp, computed just above, is the reference temperature in internal units. After
			// the loop, this flag records whether it lay inside every data set's span.
			bool isRefTempWithinTempRange = true;

			string labelName = string.Empty;

			// d holds the previous row's density. NaN marks the first row, which has nothing to
			// compare with.
			float d = Single.NaN;
			float maxTemp = Single.MinValue;
			float minTempDens = Single.MaxValue;
			int rowCount = 0;
			StringBuilder dataRow = new StringBuilder();
			float minValue = 0.1f;
			string msg;
            foreach (Welbetor.RCCT.Common.Calculation calcItem in request.CalculationData)
			{
				labelName = request.IDReferences.Find(p => p.ID == calcItem.ID).Label;

				// These values are reset for each calculation so that rows and ranges from the
				// carrier set do not carry into the product set.
				d = Single.NaN;
				minTempDens = Single.MaxValue;
				maxTemp = Single.MinValue;
				rowCount = 0;
				dataRow = new StringBuilder();

				// Pairs are converted to internal units first, so the 0.1 g/L threshold, converted
				// the same way, is compared like with like.
				foreach (DataPair pair in ConversionUtility.ToListPairInternalUnit(calcItem.InputDataPairs, request.XUnit, request.YUnit))
				{
					rowCount++;

					if (!Single.IsNaN(d))
					{
						// The current density is compared with the one just before it. A gap under
						// the threshold records the current row's 1-based number. For example,
						// with densities of 998.00, 998.05 and 997.00 g/L, row 2 differs by 0.05
						// and is listed, while row 3 differs by 1.05 and is not.
						float diff = Math.Abs(pair.YValue - d);
						// compare the accuracy (diff) with the minimum value
						if (diff < ConversionUtility.ToInternalUnit(minValue, EnumUnit.kUnitGL))
						{
							if (dataRow.Length > 0)
								dataRow.Append(", ");
							dataRow.Append(rowCount.ToString());
						}
					}

					// Tracks the lowest and highest temperature of the set, used for the
					// reference-temperature check below.
					if (pair.XValue > maxTemp)
						maxTemp = pair.XValue;

					if (pair.XValue < minTempDens)
						minTempDens = pair.XValue;

					d = pair.YValue;
				}

				// Build warning: ResolutionOfDensity
				if (dataRow.Length > 0)
				{
					// The resource placeholders are filled with string Replace, not string.Format,
					// so other braces in the resource text are left alone.
					msg = Properties.Resources.ResolutionOfDensity.Replace("{0}", minValue.ToString()).Replace("{1}", dataRow.ToString());
					warningMessage.AppendFormat("{0}: {1}{2}{3}", labelName, msg, Environment.NewLine, Environment.NewLine);
				}

				// A set with no pairs keeps maxTemp at Single.MinValue and minTempDens at
				// Single.MaxValue, so it always fails this check.
				if (minTemp < minTempDens || minTemp > maxTemp)
				{
					isRefTempWithinTempRange = false;
				}
			}

			// Build warning: ReferenceDensityChange
			if (request.CalculationData.Count() > 1)
			{
				// Only the first two data sets are compared. Their reference densities must differ
				// by at least 50 g/L after conversion. For example, 998 and 1030 differ by 32,
				// which adds the ReferenceDensityChange warning.
				float arcReferenceDensity = 50.0f;
				float diff = Math.Abs(ConversionUtility.ToInternalUnit(request.CalculationData[0].ReferenceDensity, request.YUnit) -
										ConversionUtility.ToInternalUnit(request.CalculationData[1].ReferenceDensity, request.YUnit));

				if (diff < ConversionUtility.ToInternalUnit(arcReferenceDensity, EnumUnit.kUnitGL))
				{
					msg = Properties.Resources.ReferenceDensityChange.Replace("{0}", arcReferenceDensity.ToString());
					warningMessage.AppendFormat("{0}{1}", msg, Environment.NewLine);
				}
			}

			// Build warning: ReferenceTempMustWithinRange
			if (!isRefTempWithinTempRange)
			{
				// Only one range message is added, however many sets failed.
				msg = Properties.Resources.ReferenceTempMustWithinRange;
				warningMessage.AppendFormat("{0}{1}", msg, Environment.NewLine);
			}

			return warningMessage;
		}

		/// <summary>
		/// Check the validity of the input data.
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		private StringBuilder CheckError(CalculationRequest request)
		{
			StringBuilder errorMessage = new StringBuilder();

			// check minimum data entry
			StringBuilder minEntryMgs = new StringBuilder();

			string labelName = string.Empty;
			foreach (Welbetor.RCCT.Common.Calculation calcItem in request.CalculationData)
			{
				// Each calculation ID needs a matching IDReference. CreateCalculationRequest adds
				// both.
				labelName = request.IDReferences.Find(p => p.ID == calcItem.ID).Label;

				if (calcItem.InputDataPairs == null || calcItem.InputDataPairs.Count < this.MinimumDataEntry)
				{
					if (minEntryMgs.Length > 0)
						minEntryMgs.Append(", ");
					minEntryMgs.Append(labelName);
				}
			}

			if (minEntryMgs.Length > 0)
			{
				string msg = Properties.Resources.AtLeastMinimum.Replace("{0}", minEntryMgs.ToString()).Replace("{1}", this.MinimumDataEntry.ToString());
				errorMessage.Append(msg);
			}

			return errorMessage;
		}

		/// <summary>
		/// Check if the relationship of the Temp. and Density is valid.
		/// </summary>
		/// <param name="objToValidate">calculationItem</param>
		/// <returns></returns>
		private string CheckTemperatureVsDensity(Welbetor.RCCT.Common.Calculation objToValidate)
		{
			string message = string.Empty;

			float tempBefore = Single.NaN;
			float densBefore = Single.NaN;

			int row = 0;
			bool isCheck1;
			bool isCheck2;
			foreach (DataPair item in objToValidate.InputDataPairs)
			{
				/*
				 When higher the  temp.  lower the  density and vice versa.
				 This condition should satisfy to indicate valid set of data.
				*/

				isCheck1 = true;
				isCheck2 = true;

				if (Single.IsNaN(tempBefore) && Single.IsNaN(densBefore))
				{
					isCheck1 = true;
					isCheck2 = true;
				}
				else if (item.XValue > tempBefore)
				{
					// higher the temp, lower the density
					if (item.YValue < densBefore)
						isCheck1 = true;
					else
						isCheck1 = false;
				}
				else if (item.XValue < tempBefore)
				{
					// lower the temp, higher the density
					if (item.YValue > densBefore)
						isCheck2 = true;
					else
						isCheck2 = false;
				}

				if (!isCheck1)
					message = Properties.Resources.TemperatureIncDensityDec;
				else if (!isCheck2)
					message = Properties.Resources.TemperatureDecDensityInc;

				tempBefore = item.XValue;
				densBefore = item.YValue;

				++row;
			}

			return message;
		}

		/// <summary>
		/// Runs either straight from Calculate with Yes when there are no warnings, or as the
		/// callback of the warning prompt. Any answer other than Yes just clears the in-progress
		/// flag.
		/// </summary>
		private void CalculateBaseFromResponse(MessageBoxResult result)
		{
			try
			{
				if (result != MessageBoxResult.Yes)
				{
					mCalculateInProgress = false;
					return;
				}

				CalculationRequest calcRequest = CreateCalculationRequest();
				// The callback clears the flag first. Only a non-empty result list fills the
				// output and switches to Output; a null or empty response leaves the screen in
				// Input.
				this.ConcentrationFunction.Calculate(calcRequest, delegate(CalculationResponse response)
				{
					mCalculateInProgress = false;
					if (response != null && response.Results != null && response.Results.Count > 0)
					{
						List<ConcentrationResultModel> concResultModels = new List<ConcentrationResultModel>();
						// Each device result is copied into a ConcentrationResultModel keeping its
						// ID and both coefficients, in the response's order. CreateDownloadRequest
						// relies on that order, reading index 0 as carrier and index 1 as product.
						foreach (Welbetor.RCCT.Common.Result result1 in response.Results)
						{
							ConcentrationResultModel concResultModel = new ConcentrationResultModel();
							concResultModel.ID = result1.ID;
							concResultModel.CoefficientA = result1.CoefA;
							concResultModel.CoefficientB = result1.CoefB;

							concResultModels.Add(concResultModel);
						}

						this.StandardOutputViewModel.TemperatureUnit = calcRequest.XUnit;
						this.StandardOutputViewModel.StandardResultModel = concResultModels;
						StandardViewState = ViewState.Output;
						// Re-snapshot after storing results, so a following ViewResult or Export
						// sees this state as unmodified.
						LastLoadedModel = this.GetLastLoadedModelString();
					}
				});
			}
			catch (Exception ex)
			{
				LoggerUtility.Log(ex.Message, ex.StackTrace);
				mCalculateInProgress = false;
			}
		}

		/// <summary>
		/// Reads the backing fields directly instead of the lazy properties. Download is only
		/// enabled in Output, which is reached after a calculation or from a snapshot.
		/// </summary>
		private DownloadRequest CreateDownloadRequest(Boolean byPassCoefficients)
		{
			RCCT3StandardDownloadRequest request = new RCCT3StandardDownloadRequest();

			List<ConcentrationResultModel> resultModel = mStandardOutputViewModel.StandardResultModel;
			StandardRequestModel uiModel = mStandardInputViewModel.StandardRequestModel;

			request.ReferenceTemperature = uiModel.ConcentrationSettings.TemperatureSettings.ReferenceTemperature;
			request.ByPassReadExistingCoeffs = byPassCoefficients;
			request.DensityUnit = uiModel.ConcentrationSettings.DensitySettings.Unit.UnitKey;
			request.TemperatureUnit = uiModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey;

			if (resultModel.Count > 0)
			{
				// Coefficients are scaled back up for the device. For example, CoefficientA 0.0025
				// is sent as 2.5 and CoefficientB 0.00002 as 2. Result 0 takes the carrier's
				// reference density and result 1 the product's.
				request.Coefficients.Add(new RCCT3StandardCoefficients()
				{
					ID = resultModel[0].ID,
					CoefA = resultModel[0].CoefficientA * 1000.0f,
					CoefB = resultModel[0].CoefficientB * 100000.0f,
					ReferenceDensity = uiModel.CarrierCollection.ReferenceDensity
				});
			}

			if (resultModel.Count > 1)
			{
				request.Coefficients.Add(new RCCT3StandardCoefficients()
				{
					ID = resultModel[1].ID,
					CoefA = resultModel[1].CoefficientA * 1000.0f,
					CoefB = resultModel[1].CoefficientB * 100000.0f,
					ReferenceDensity = uiModel.ProductCollection.ReferenceDensity
				});
			}

			return request;
		}

		/// <summary>
		/// Handles every download response, including retries. The order of branches matters:
		/// existing coefficients are asked about first, then download errors, then SI-unit
		/// violations, then unit conflicts, and only then success. In the two prompt branches the
		/// flag stays set until the answer callback runs.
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

				RCCT3StandardDownloadResponse downloadResponse = response as RCCT3StandardDownloadResponse;
				if (downloadResponse.IsCoefficientExisting)
				{
					ConcentrationFunction.ShowMessageBox(Properties.Resources.CoefficientAlreadyExists,
						MessageBoxType.YesNoQuestion, new Action<MessageBoxResult>(this.EvaluateExistingCoeffResponse));
				}
				else if (!string.IsNullOrEmpty(downloadResponse.DownloadException) &&
					string.Compare(downloadResponse.DownloadException, "Device Write Protect Enabled") != 0)
				{
					this.ConcentrationFunction.ShowMessageBox(Properties.Resources.DownloadFailed, MessageBoxType.OKError, null);
					LoggerUtility.Log(downloadResponse.DownloadException, "at StandardViewModel.EvaluateDownloadResponse(DownloadResponse response)");
					mDownloadInProgress = false;
				}
				else if (string.Compare(downloadResponse.DownloadException, "Device Write Protect Enabled") == 0)
				{
					LoggerUtility.Log(downloadResponse.DownloadException, "at StandardViewModel.EvaluateDownloadResponse(DownloadResponse response)");
					mDownloadInProgress = false;
				}
				else if (((downloadResponse.IsTemperatureSIUnitViolation) || (downloadResponse.IsDensitySIUnitViolation)))
				{
					ConcentrationFunction.ShowMessageBox(ConcentrationHelper.ConstrucSItUnitViolationMessage(downloadResponse), MessageBoxType.OKError, null);
					mDownloadInProgress = false;
				}
				else if ((downloadResponse.IsDensityUnitConflict) || (downloadResponse.IsTemperatureUnitConflict))
				{
					ConcentrationFunction.ShowMessageBox(ConcentrationHelper.ConstructUnitConflictMessage(downloadResponse),
						MessageBoxType.YesNoQuestion, new Action<MessageBoxResult>(this.EvaluateUnitConflictResponse));
				}
				else
				{
					this.ConcentrationFunction.ShowMessageBox(Properties.Resources.DownloadSuccessful, MessageBoxType.OKInformation, null);
					mDownloadInProgress = false;
				}
			}
			catch (Exception ex)
			{
				LoggerUtility.Log(ex.Message, ex.StackTrace);
				mDownloadInProgress = false;
			}
		}

		/// <summary>
		/// Answer to the existing-coefficients prompt. Yes retries while skipping the read of
		/// existing coefficients.
		/// </summary>
		private void EvaluateExistingCoeffResponse(MessageBoxResult result)
		{
			try
			{
				// After Yes, the retry sets the flag again and its response clears it.
				if (result == MessageBoxResult.Yes)
				{
					DownloadWithByPassCheck();
				}
				else
				{
					mDownloadInProgress = false;
				}
			}
			catch (Exception ex)
			{
				LoggerUtility.Log(ex.Message, ex.StackTrace);
				mDownloadInProgress = false;
			}
		}

		/// <summary>
		/// Answer to the unit-conflict prompt. Yes retries with both the existing-coefficient read
		/// and the unit-conflict check bypassed.
		/// </summary>
		private void EvaluateUnitConflictResponse(MessageBoxResult result)
		{
			try
			{
				if (result == MessageBoxResult.Yes)
				{
					DownloadWithByPassUnitConflictCheck();
				}
				else
				{
					mDownloadInProgress = false;
				}
			}
			catch (Exception ex)
			{
				LoggerUtility.Log(ex.Message, ex.StackTrace);
				mDownloadInProgress = false;
			}
		}

		/// <summary>
		/// CreateDownloadRequest(true) already sets ByPassReadExistingCoeffs. A false return from
		/// Download means no response will arrive, so the flag is cleared here; otherwise
		/// EvaluateDownloadResponse clears it.
		/// </summary>
		private void DownloadWithByPassCheck()
		{
			mDownloadInProgress = true;
			DownloadRequest request = this.CreateDownloadRequest(true);

			request.ByPassReadExistingCoeffs = true;

			if (!ConcentrationFunction.Download(request, new Action<DownloadResponse>(EvaluateDownloadResponse)))
			{
				mDownloadInProgress = false;
			}
		}

		private void DownloadWithByPassUnitConflictCheck()
		{
			mDownloadInProgress = true;
			DownloadRequest request = this.CreateDownloadRequest(true);

			request.ByPassReadExistingCoeffs = true;
			request.ByPassCheckUnitConflict = true;

			if (!ConcentrationFunction.Download(request, new Action<DownloadResponse>(EvaluateDownloadResponse)))
			{
				mDownloadInProgress = false;
			}
		}


		/// <summary>
		/// This will bring the request to SI or any non-biased values .
		/// </summary>
		/// <param name="standardModel"></param>
		private void PostProcessStandardRequestModel(StandardCalculationModel standardModel)
		{
			bool isNonSIDetected = false;
			bool isTempChanged = false;
			bool isDensChanged = false;
			UnitChangeEventArgs tempArgs = null;
			UnitChangeEventArgs densArgs = null;

			StandardRequestModel model = standardModel.RequestModel;
			StandardResultModel resultModel = standardModel.ResponseModel;

			List<UnitDetail> units = UnitDetail.GetAllUnits();
			 
			#region Temperature

			UnitDetail unitTemp = model.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit;
			if (UnitDetail.GetTemperatureUnits().Find(p => p.UnitKey == unitTemp.UnitKey) == null)
			{
				// The original unit is looked up in the full unit list, because it is missing from
				// the temperature list.
				UnitDetail selectedTemp = units.Find(p => p.UnitKey == unitTemp.UnitKey);
				tempArgs = new UnitChangeEventArgs(selectedTemp.UnitKey, EnumUnit.kUnitDegC);
				isTempChanged = true;

				model.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit = UnitDetail.GetTemperatureUnits().Find(p => p.UnitKey == EnumUnit.kUnitDegC);
				isNonSIDetected = true;
			}

			#endregion Temperature

			#region Density

			UnitDetail unitDensity = model.ConcentrationSettings.DensitySettings.Unit;
			if (UnitDetail.GetDensityUnits().Find(p => p.UnitKey == unitDensity.UnitKey) == null)
			{
				UnitDetail selectedDensity = units.Find(p => p.UnitKey == unitDensity.UnitKey);
				densArgs = new UnitChangeEventArgs(selectedDensity.UnitKey, EnumUnit.kUnitKgCum);
				isDensChanged = true;

				model.ConcentrationSettings.DensitySettings.Unit = UnitDetail.GetDensityUnits().Find(p => p.UnitKey == EnumUnit.kUnitKgCum);
				isNonSIDetected = true;
			}

			#endregion Density

			if (isNonSIDetected)
			{
				this.ConcentrationFunction.ShowMessageBox(Properties.Resources.NonSIDetected, MessageBoxType.OKInformation, null);
			}

			// Reverses the export scaling. For example, 2.5 read from the file becomes 2500 on
			// screen.
			model.CarrierCollection.CoefficientA = model.CarrierCollection.CoefficientA * 1000f;
			model.ProductCollection.CoefficientA = model.ProductCollection.CoefficientA * 1000f;

			// The input view model takes the model before any conversion, so the Convert calls
			// below act on the imported values.
			this.StandardInputViewModel.StandardRequestModel = model;

			if (isTempChanged)
			{
				this.StandardInputViewModel.ConvertTemperatureValues(tempArgs);
			}

			if (isDensChanged)
			{
				this.StandardInputViewModel.ConvertDensityValues(densArgs);
			}


			// Results are cleared first, then restored only when the file carries some. With no
			// results the view goes back to Input; otherwise the view state is left as it was.
			this.StandardOutputViewModel.StandardResultModel = null;
			this.StandardOutputViewModel.TemperatureUnit = model.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey;
			if (resultModel.ResultModel.Count > 0)
			{
				this.StandardOutputViewModel.StandardResultModel = resultModel.ResultModel;
			}
			else
			{
				StandardViewState = ViewState.Input;
			}

			LastLoadedModel = this.GetLastLoadedModelString();
		}

		/// <summary>
		/// Writes the current inputs and results to a user-chosen .rcct file. CoefficientA is
		/// divided by 1000 to match the form Import multiplies back; for example, 2500 is written
		/// as 2.5.
		/// </summary>
		private void PerformExport()
		{
			try
			{
				this.mExportInProgress = true;
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = "RCCT Files(*.rcct)|*.rcct";

				// A cancelled dialog clears the flag and exports nothing.
				if (dlg.ShowDialog() == false)
				{
					this.mExportInProgress = false;
					return;
				}

				StandardCalculationModel model = new StandardCalculationModel();
				model.RequestModel = this.StandardInputViewModel.StandardRequestModel;
				model.RequestModel.CarrierCollection.CoefficientA = model.RequestModel.CarrierCollection.CoefficientA / 1000.0f;
				model.RequestModel.ProductCollection.CoefficientA = model.RequestModel.ProductCollection.CoefficientA / 1000.0f;

				StandardResultModel resultModel = new StandardResultModel();
				if (this.StandardOutputViewModel.StandardResultModel != null)
				{
					resultModel.ResultModel = this.StandardOutputViewModel.StandardResultModel;
				}

				model.ResponseModel = resultModel;

				byte[] fileContent = ConcentrationHelper.SerializeModel(model);
				if (fileContent != null)
				{
                    // If the configuration's ExportReadableKey equals the literal
                    // "EXPORT_READABLE_KEY", ignoring case, the file is written in Normal format;
                    // in every other case, including a missing key, it is written as Binary.
                    RCCTConfiguration config = RCCTConfiguration.LoadRCCTConfiguration();
                    if (!string.IsNullOrEmpty(config.GeneralConfiguration.ExportReadableKey) && config.GeneralConfiguration.ExportReadableKey.Equals("EXPORT_READABLE_KEY",
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        ConcentrationHelper.WriteStreamToFile(fileContent, dlg.FileName, ConcentrationHelper.FileFormat.Normal);
                    }
                    else
                    {
                        ConcentrationHelper.WriteStreamToFile(fileContent, dlg.FileName, ConcentrationHelper.FileFormat.Binary);
                    }
				}

				this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportSuccessful, MessageBoxType.OKInformation, null);
				this.mExportInProgress = false;
			}
			catch (Exception ex)
			{
				LoggerUtility.Log(ex.Message, ex.StackTrace);
				this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasError, MessageBoxType.OKError, null);
				this.mExportInProgress = false;
			}
		}

		/// <summary>
		/// Answer to the modified-data prompt from ViewResult. Yes recalculates. No restores both
		/// input and output from the last snapshot, dropping the edits, and shows Output.
		/// </summary>
		private void EvaluateProceedViewResult(MessageBoxResult result)
		{
			if (result == MessageBoxResult.Yes)
			{
				Calculate();
			}
			else
			{ 
				StandardCalculationModel model = this.GetModelFromLastLoadedString(LastLoadedModel);
				this.StandardInputViewModel.StandardRequestModel = model.RequestModel;
				this.StandardOutputViewModel.StandardResultModel = model.ResponseModel.ResultModel;
				this.StandardViewState = ViewState.Output;
			}
		}

		/// <summary>
		/// The density values are converted only if the user confirms. The arguments wait in
		/// mDensityUnitArgs until the answer arrives.
		/// </summary>
		private void OnDensityUnitChange(object sender, UnitChangeEventArgs e)
		{
			mDensityUnitArgs = e;
			this.ConcentrationFunction.ShowMessageBox(Properties.Resources.DensUnitChangeConfirmation,
				MessageBoxType.YesNoQuestion, new Action<MessageBoxResult>(this.EvaluateDensityUnitChangeResponse));
		}

		private void EvaluateDensityUnitChangeResponse(MessageBoxResult result)
		{
			if (result == MessageBoxResult.Yes)
			{
				this.StandardInputViewModel.ConvertDensityValues(mDensityUnitArgs);
			}
		}

		/// <summary>
		/// Works the same way as OnDensityUnitChange, but for temperature, using mTempUnitArgs.
		/// </summary>
		private void OnTemperatureUnitChange(object sender, UnitChangeEventArgs e)
		{
			mTempUnitArgs = e;
			this.ConcentrationFunction.ShowMessageBox(Properties.Resources.TempUnitChangeConfirmaton,
			  MessageBoxType.YesNoQuestion, new Action<MessageBoxResult>(this.EvaluateTemperatureUnitChangeResponse));
		}

		private void EvaluateTemperatureUnitChangeResponse(MessageBoxResult result)
		{
			if (result == MessageBoxResult.Yes)
			{
				this.StandardInputViewModel.ConvertTemperatureValues(mTempUnitArgs);
			}
		}

		#endregion Private Methods

		#region IConcentrationHandler Implementation

		/// <summary>
		/// The order is: input data errors, building the request, blocking errors from CheckError,
		/// then warnings from CheckAdequacyWarning. Warnings open a Yes/No prompt whose callback
		/// goes on, so the in-progress flag stays set until the user answers.
		/// </summary>
		public void Calculate()
		{
			try
			{
				this.mCalculateInProgress = true;

				if (this.StandardInputViewModel.ContainsDataError)
				{
					this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ContainsDataError, MessageBoxType.OKError, null);
					mCalculateInProgress = false;
					return;
				}

				CalculationRequest calcRequest = this.CreateCalculationRequest();
				StringBuilder message = this.CheckError(calcRequest);

				if (message.Length > 0)
				{
					this.ConcentrationFunction.ShowMessageBox(message.ToString(), MessageBoxType.OKError, null);
					mCalculateInProgress = false;
					return;
				}


				StringBuilder warningAdequacy = this.CheckAdequacyWarning(calcRequest);
				if (warningAdequacy != null && warningAdequacy.Length > 0)
				{
					this.ConcentrationFunction.ShowMessageBox(string.Format("{0}{1}{2}",
						warningAdequacy.ToString(), Environment.NewLine, Properties.Resources.ProceedToCalculate),
						MessageBoxType.YesNoWarning, new Action<MessageBoxResult>(this.CalculateBaseFromResponse));
				}
				else
				{
					CalculateBaseFromResponse(MessageBoxResult.Yes);
				}
			}
			catch(Exception ex)
			{
				LoggerUtility.Log(ex.Message, ex.StackTrace);
				mCalculateInProgress = false;
			}
		}

		/// <summary>
		/// The first attempt passes false, so the device's existing coefficients and unit settings
		/// are checked. The prompts in EvaluateDownloadResponse may then retry with bypasses.
		/// </summary>
		public void Download()
		{
			try
			{
				mDownloadInProgress = true;
				DownloadRequest request = this.CreateDownloadRequest(false);

				if (!ConcentrationFunction.Download (request, new Action<DownloadResponse>(EvaluateDownloadResponse)))
				{
					mDownloadInProgress = false;
				}
			}
			catch(Exception ex)
			{
				LoggerUtility.Log(ex.Message, ex.StackTrace);
				mDownloadInProgress = false;
			}
		}


		/// <summary>
		/// Export is refused when the snapshot holds a real result (nonzero CoefficientB) and the
		/// current state differs from it, so saved results always match the saved inputs. Without a
		/// stored result, the current inputs are exported as they are.
		/// </summary>
		public void Export()
		{
			this.mExportInProgress = true;
			if (this.StandardInputViewModel.ContainsDataError)
			{
				this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ContainsDataError, MessageBoxType.OKError, null);
				this.mExportInProgress = false;
				return;
			}

			StandardCalculationModel currentModel = this.GetCalculationModel();
			StandardCalculationModel lastLoadedModel = this.GetModelFromLastLoadedString(this.LastLoadedModel);

			if (lastLoadedModel.ResponseModel.ResultModel != null && lastLoadedModel.ResponseModel.ResultModel.Count > 0 &&
				lastLoadedModel.ResponseModel.ResultModel[0].CoefficientB != 0f && !currentModel.Equals(lastLoadedModel))
			{
				this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ExportHasModified, MessageBoxType.OKInformation, null);
				this.mExportInProgress = false;
				return;
			}

			this.PerformExport();
		}

		/// <summary>
		/// A null file content throws ReadFileException. It is caught below like any other failure:
		/// logged, reported with ImportHasError, and the flag cleared.
		/// </summary>
		public void Import()
		{
			try
			{
				this.mImportInProgress = true;

				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Filter = "RCCT Files(*.rcct)|*.rcct";

				if (dlg.ShowDialog() == false)
				{
					this.mImportInProgress = false;
					return;
				}

				byte[] contentStreamArray = ConcentrationHelper.ReadFileToStream(dlg.FileName);

				if (contentStreamArray == null)
					throw new ReadFileException("File is empty");

				string contentInStr = ConcentrationHelper.ReplaceInvalidXMLCharacter(Encoding.UTF8.GetString(contentStreamArray));

				// A file that does not deserialize to a StandardCalculationModel shows
				// ImportHasError without changing the current state.
				StandardCalculationModel model = ConcentrationHelper.DeserializeToModel(typeof(StandardCalculationModel), contentInStr) as StandardCalculationModel;

				if (model != null)
				{
					PostProcessStandardRequestModel(model);

					this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportSuccessful, MessageBoxType.OKInformation, null);
				}
				else
				{
					this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError, MessageBoxType.OKError, null);
				}

				this.mImportInProgress = false;
			}
			catch (Exception ex)
			{
				LoggerUtility.Log(ex.Message, ex.StackTrace);
				this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ImportHasError, MessageBoxType.OKError, null);
				this.mImportInProgress = false;
			}
		}

		/// <summary>
		/// If the current state equals the last snapshot, the Output view is shown directly.
		/// Otherwise the user is asked whether to recalculate, and the answer is handled by
		/// EvaluateProceedViewResult.
		/// </summary>
		public void ViewResult()
		{
			StandardCalculationModel currentModel = this.GetCalculationModel();
			StandardCalculationModel lastLoadedModel = this.GetModelFromLastLoadedString(this.LastLoadedModel);

			if (!currentModel.Equals(lastLoadedModel))
			{
				this.ConcentrationFunction.ShowMessageBox(Properties.Resources.ViewAccuracyHasModified,
					MessageBoxType.YesNoQuestion, new Action<MessageBoxResult>(this.EvaluateProceedViewResult));
			}
			else
			{
				this.StandardViewState = ViewState.Output;
			}
		}

		#endregion IConcentrationRange Implementation
	}
}
