using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Fcw.UI.NaturalGasSetup
{
	/// <summary>
	/// Aga8DetailCharacterizationMethod View Model
	/// </summary>
	public class AGA8DetailCharacterizationMethodViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
	{
		#region Fields
		/// <summary>
		/// Initialize natural gas context callback.
		/// </summary>
		private Action<Result> initNaturalGasContextCallback;

		/// <summary>
		/// Fcw context.
		/// </summary>
		private IFcwContext fcwContext;

		/// <summary>
		/// Standardize command.
		/// </summary>
		private ICommand standardize;

		/// <summary>
		/// Reset command.
		/// </summary>
		private ICommand reset;

		/// <summary>
		/// Total mole component.
		/// </summary>
		private decimal totalMoles;

		/// <summary>
		/// Validation error.
		/// </summary>
		private string error;

		/// <summary>
		/// List of Mole.
		/// </summary>
		private List<MoleViewModel> moles;

		/// <summary>
		/// List of Y21 mole.
		/// </summary>
		private List<double> y21;

		/// <summary>
		/// Method name.
		/// </summary>
		private string methodName;

		/// <summary>
		/// Mole component 1 view model.
		/// </summary>
		private MoleComponentViewModel moleComponent1ViewModel;

		/// <summary>
		/// Mole component 2 view model.
		/// </summary>
		private MoleComponentViewModel moleComponent2ViewModel;

		/// <summary>
		/// Mole item info.
		/// </summary>
		private List<MoleItemInfo> moleItemInfos;

		/// <summary>
		/// Culture id.
		/// </summary>
		private int cultureID;

		/// <summary>
		/// Mole component type info configuration.
		/// </summary>
		private MoleComponentTypeInfoConfiguration moleComponentTypeConfig;
		#endregion

		#region properties
		/// <summary>
		/// Gets or sets the total moles.
		/// </summary>
		/// <value>The total mole.</value>
		[Validate("TotalMoles")]
		public decimal TotalMoles
		{
			get
			{
				return totalMoles;
			}

			set
			{
				totalMoles = value;

				// when every time the mole percent changes, trigger the totol mole percent changed event.
				OnPropertyChanged("TotalMoles");
			}
		}

		/// <summary>
		/// Gets the mole component1 view model.
		/// </summary>
		/// <value>The mole component1 view model.</value>
		public MoleComponentViewModel MoleComponent1ViewModel
		{
			get
			{
				moleComponent1ViewModel = moleComponent1ViewModel ?? new MoleComponentViewModel();
				// The first grid shows components 0 to 10, which is 11 rows. So moles must hold at
				// least 11 entries before this getter is read. The view model is built once and
				// reused, so Reset and Standardize update the instance bound to the grid.
				moleComponent1ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(moles.GetRange(0, 11));
				return moleComponent1ViewModel;
			}
		}

		/// <summary>
		/// Gets the mole component2 view model.
		/// </summary>
		/// <value>The mole component2 view model.</value>
		public MoleComponentViewModel MoleComponent2ViewModel
		{
			get
			{
				moleComponent2ViewModel = moleComponent2ViewModel ?? new MoleComponentViewModel();
				// The second grid shows components 11 to 20, which is 10 rows. So moles must hold
				// at least 21 entries in total.
				moleComponent2ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(moles.GetRange(11, 10));
				return moleComponent2ViewModel;
			}
		}

		/// <summary>
		/// Gets the reset.
		/// </summary>
		/// <value>The reset.</value>
		public ICommand Reset
		{
			get
			{
				return reset ?? (reset = new RelayCommand(x =>
				{
					if (y21 != null && y21.Count() > 0)
					{
						y21.ForEach(y => { y = 0; });
					}

					moles.ForEach(z => { z.MolePercent = 0; });
					// Reassigning the collections makes both grids show the zeroed values.
					moleComponent1ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(moles.GetRange(0, 11));
					moleComponent2ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(moles.GetRange(11, 10));
				}));
			}
		}

		/// <summary>
		/// Gets the standardize.
		/// </summary>
		/// <value>The standardize.</value>
		public ICommand Standardize
		{
			get
			{
				return standardize ?? (standardize = new RelayCommand(x =>
				{
					if (this.TotalMoles != 0)
					{
						// Collect all new values first and write them back only afterwards. Each
						// MolePercent write raises PropertyChanged, and that makes
						// OnMoleComponentPropertyChanged recompute TotalMoles. Writing inside this
						// loop would change the divisor partway through, so later components would
						// be scaled against a different total.
						decimal[] percents = new decimal[moles.Count()];
						for (int i = 0; i < moles.Count(); i++)
						{
							// Scale each component so the set sums to 100. For example, components
							// of 30 and 50 give a total of 80, which becomes 37.5 and 62.5.
							decimal molePercent = moles[i].MolePercent / this.TotalMoles * 100;

							decimal result;
							if (!decimal.TryParse(molePercent.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
							{
								percents[i] = 0;
							}
							else
							{
								// Round the value through the format to at most eight decimal
								// places. Convert.ToDecimal parses the text with the current
								// culture, which matches the culture used to format it.
								percents[i] = Convert.ToDecimal(molePercent.ToString("####0.########", CultureInfo.CurrentCulture));
							}
						}

						for (int i = 0; i < percents.Count(); i++)
						{
							moles[i].MolePercent = percents[i];
						}

						moleComponent1ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(moles.GetRange(0, 11));
						moleComponent2ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(moles.GetRange(11, 10));

						// Display total moles percent after standardizing
						this.TotalMoles = Convert.ToDecimal(totalMoles.ToString("##0.#######", CultureInfo.CurrentCulture));
					}
				}));
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="AGA8DetailCharacterizationMethodViewModel"/> class.
		/// </summary>
		/// <param name="cultureID">culture info id.</param>
		public AGA8DetailCharacterizationMethodViewModel(int cultureID)
		{
            // The culture id must be stored before InitializeMole runs, because the configuration
            // path is looked up as a resource for this culture. Every later message and caption
            // lookup uses it too.
            this.cultureID = cultureID;

            // Initialize mole.
            this.InitializeMole();
		}

		#region Public function

		/// <summary>
		/// Gets a value indicating whether this instance is valid.
		/// </summary>
		/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
		public bool IsValid
		{
			get
			{
				bool isValid = this.ValidateMoles();
				if (isValid)
				{
					// Component validation runs first. The property-level check runs only if every
					// component passed.
					isValid = DataErrorInfoValidationUtil.Validate(this).IsValid;
				}

				return isValid;
			}
		}

		/// <summary>
		/// Validates the moles.
		/// </summary>
		/// <returns>validate value.</returns>
		private bool ValidateMoles()
		{
			bool isValid = true;

			foreach (var mole in this.MoleComponent1ViewModel.MoleComponent)
			{
				if (!mole.IsValid)
				{
					isValid = false;
					break;
				}
			}

			foreach (var mole in this.MoleComponent2ViewModel.MoleComponent)
			{
				if (!mole.IsValid && !mole.IsValid)
				{
					isValid = false;
					break;
				}
			}

			return isValid;
		}
		#endregion

		#region INaturalGasContext Member

		/// <summary>
		/// Initializeds the specified ifcw context.
		/// </summary>
		/// <param name="ifcwContext">The ifcw context.</param>
		/// <param name="initializedCompleted">The initialized completed.</param>
		public void Initialized(IFcwContext ifcwContext, Action<Result> initializedCompleted)
		{
			this.fcwContext = ifcwContext;

			// Passes the callback method of Natural Gas.
			this.initNaturalGasContextCallback = initializedCompleted;

			List<FcwRequestMessage> requests = new List<FcwRequestMessage>();
			requests.Add(new GetNaturalGasSetupAgaInfoRequestMessage());
			this.fcwContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnInitializedCompleted);
		}

		/// <summary>
		/// Saves the specified callback.
		/// </summary>
		/// <param name="callback">The callback.</param>
		public void Save(Action<Result> callback)
		{
            // set current value
            for (int i = 0; i < moles.Count(); i++)
            {
                // Copy the edited percentages into y21 before validation, because ValidateValues
                // reads y21 and not moles. y21 must have at least as many entries as moles.
                this.y21[i] = Convert.ToDouble(moles[i].MolePercent);
            }

            // error holds the result of the most recent PerformValidation call, so a TotalMoles
            // message still set there blocks the save.
            if (this.ValidateValues() && string.IsNullOrEmpty(error))
			{
				List<FcwRequestMessage> requests = new List<FcwRequestMessage>();
				requests.Add(new SetNaturalGasSetupAgaInfoRequestMessage(y21, Convert.ToDouble(TotalMoles)));
                this.fcwContext.UiDataAccessProxyAgent.ProcessMessage(requests, responses =>
				{
					// Only the save's own reply counts as success; a null or empty list or an empty slot (the
					// request failed in the DTM) counts as a failed save.
					callback.Invoke(new Result { HasError = responses == null || responses.Count < 1 || !(responses[0] is SetNaturalGasSetupAgaInfoResponseMessage) });
				});
			}
			else
			{
				callback.Invoke(new Result { HasError = true });
			}
		}

		/// <summary>
		/// Validates the values.
		/// </summary>
		/// <returns>validate value.</returns>
		private bool ValidateValues()
		{
			bool isValid = true;

			string warningMessage = string.Empty;
            // Indices 10 and 11 are summed against the butane limits, and indices 12 and 13
            // against the pentane limits. For example, 4 + 2.5 = 6.5, which exceeds the limit of 6
            // under the AGA8 detail method.
            double butaneSum = y21[10] + y21[11];
            double pentaneSum = y21[12] + y21[13];

            // The method name must match exactly. Any other name skips these limits entirely.
            if (this.methodName == "AGA8 Detail Characterization Method")
            {
                // Because of the else-if, only the butane warning is shown when both the butane
                // and pentane limits are exceeded.
                if (butaneSum > 6)
				{
                    warningMessage = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Errors), "IsoAndNButaneInvalidRangeAGAMessage47", cultureID) as string,
                        butaneSum.ToString("##0.#######", CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Errors), "Percent", cultureID) as string);

                    fcwContext.FcwUiFunction.ShowFrameMessageBox(warningMessage, ResourceUtil.GetResource(typeof(Resources), "FCWizard", cultureID) as string, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                    
				}
                else if (pentaneSum > 4)
				{
                    warningMessage = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Errors), "IsoAndNPentaneInvalidRangeAGAMessage48", cultureID) as string,
                        pentaneSum.ToString("##0.#######", CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Errors), "Percent", cultureID) as string);

                    fcwContext.FcwUiFunction.ShowFrameMessageBox(warningMessage, ResourceUtil.GetResource(typeof(Resources), "FCWizard", cultureID) as string, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
				}
			}
            else if (this.methodName == "ISO12213 molar-composition analysis")
            {
                // The ISO 12213 limits are tighter: butane above 1.5 and pentane above 0.5 are
                // rejected.
                if (butaneSum > 1.5)
				{
                    warningMessage = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} {1}{2}",
						ResourceUtil.GetResource(typeof(Errors), "IsoAndNButaneInvalidRangeAGAMessage13", cultureID) as string, 
						butaneSum.ToString("##0.#######", CultureInfo.CurrentCulture),
						ResourceUtil.GetResource(typeof(Errors), "Percent", cultureID) as string);

                    fcwContext.FcwUiFunction.ShowFrameMessageBox(warningMessage, ResourceUtil.GetResource(typeof(Resources), "FCWizard", cultureID) as string, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
				}
                else if (pentaneSum > 0.5)
				{
                    warningMessage = string.Format(
                        CultureInfo.CurrentCulture, 
                        "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Errors), "IsoAndNPentaneInvalidRangeAGAMessage16", cultureID) as string, 
                        pentaneSum.ToString("##0.#######", CultureInfo.CurrentCulture),
						ResourceUtil.GetResource(typeof(Errors), "Percent", cultureID) as string);

                    fcwContext.FcwUiFunction.ShowFrameMessageBox(warningMessage, ResourceUtil.GetResource(typeof(Resources), "FCWizard", cultureID) as string, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
				}
			}

            // Any warning shown above fails validation. Per-component errors are checked only when
            // no warning was raised.
            if (string.IsNullOrEmpty(warningMessage))
            {
                foreach (var item in this.moles)
                {
                    if (!string.IsNullOrEmpty(item.Error))
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            else
            {
                isValid = false;
            }

			return isValid;
		}

		/// <summary>
		/// On data grid changed.
		/// </summary>
		/// <param name="componentNumber">component number</param>
		/// <param name="isReadOnly">isReadOnly.</param>
		private void OnDataGridChanged(int componentNumber, bool isReadOnly)
		{
			// Editing a component numbered below 12 sets the read-only state of the second grid.
			// Any other component sets the state of the first grid.
			if (componentNumber < 12)
			{
				moleComponent2ViewModel.IsReadOnly = isReadOnly;
			}
			else
			{
				moleComponent1ViewModel.IsReadOnly = isReadOnly;
			}
		}

		/// <summary>
		///  Initialize Mole method.
		/// </summary>
		private void InitializeMole()
		{
			string xmlPath = ResourceUtil.GetResource(typeof(Resources), "MoleComponentTypeInfoConfiguration", cultureID) as string;
			moleComponentTypeConfig = SerializationHelper.DeserializeDataContract<MoleComponentTypeInfoConfiguration>(xmlPath);
		}

		/// <summary>
		///  Callback method when ProcessMessage() method is completed.
		/// </summary>
		/// <param name="responses">
		/// Response list of ProcessMessage() method.
		/// </param>
		private void OnInitializedCompleted(List<FcwResponseMessage> responses)
		{
			bool hasError = true;

			if (responses != null && responses.Count() > 0)
			{
				// Only the first response is used. Any other response type is treated as an error.
				var response = responses.FirstOrDefault() as GetNaturalGasSetupAgaInfoResponseMessage;
				if (response != null)
				{
					// y21 is kept by reference from the response, and Save writes the edited
					// values back into it.
					y21 = response.Y21;
					this.methodName = response.Gbl_Aga8DetailMethodName;
					if (string.IsNullOrEmpty(methodName))
					{
					    hasError = true;
					}
					else
					{
						this.GetMoleComponentInformation();
						hasError = false;
					}
				}
			}

			// Callback method which is passed from Natural Gas view model.
			if (initNaturalGasContextCallback != null)
			{
				initNaturalGasContextCallback.Invoke(new Result { HasError = hasError });
			}
		}

		/// <summary>
		///  This will get mole component information based on method name.
		/// </summary>
		private void GetMoleComponentInformation()
		{
			// Take the first configuration entry whose method name matches the loaded method.
			this.moleItemInfos = moleComponentTypeConfig.MoleComponentTypeInfos.Where(x => x.MethodName == this.methodName)
				.FirstOrDefault()
				.MoleItemInfos;
			if (moleItemInfos != null)
			{
				int count = 0;
				this.moles = new List<MoleViewModel>();
				foreach (var item in this.moleItemInfos)
				{
					var model = new MoleViewModel(item);
					count++;
					// count - 1 maps each configured item, in order, to the y21 entry at the same
					// index. y21 therefore needs at least as many entries as there are configured
					// items.
					model.MolePercent = Convert.ToDecimal(y21[count - 1]);
					// Subscribe to each component so that edits keep TotalMoles current.
					model.PropertyChanged += new PropertyChangedEventHandler(this.OnMoleComponentPropertyChanged);
					model.OnDataGridChanged += new MoleViewModel.DataGridChanged(this.OnDataGridChanged);
					moles.Add(model);
				}

				// Raise these notifications after moles is filled, so that the grid getters slice
				// the complete list.
				OnPropertyChanged("MoleComponent1ViewModel");
				OnPropertyChanged("MoleComponent2ViewModel");

				// Dipslay user's total mole percent.
				this.TotalMoles = Convert.ToDecimal(moles.Sum(x => x.MolePercent).ToString("##0.#######", CultureInfo.CurrentCulture));
			}
		}

		/// <summary>
		/// When the mole's percetn changes caculate total mole percent. 
		/// </summary>
		/// <param name="sender">
		/// sender
		/// </param>
		/// <param name="e">
		/// e
		/// </param>
		private void OnMoleComponentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (sender is MoleViewModel)
			{
				if (e.PropertyName.Equals("MolePercent"))
				{
					// Calculate Total Mole percent.
					this.TotalMoles = Convert.ToDecimal(moles.Sum(x => x.MolePercent).ToString("##0.########", CultureInfo.CurrentCulture));
				}
			}
		}
		#endregion

		#region IDataError member

		/// <summary>
		/// Gets the validation error.
		/// </summary>
		/// <value>
		/// The validation error.
		/// </value>
		public string Error
		{
			get { return error; }
		}

		/// <summary>
		/// Gets the <see cref="System.String"/> with the specified property name.
		/// </summary>
		/// <param name="propertyName">
		/// Name of the property.
		/// </param>
		/// <returns>
		/// returns that error result.
		/// </returns>
		public string this[string propertyName]
		{
			get
			{
				return this.PerformValidation(propertyName);
			}
		}

		/// <summary>
		/// Performs the validation.
		/// </summary>
		/// <param name="propertyName">
		/// Name of the property.
		/// </param>
		/// <returns>
		/// returns that error result.
		/// </returns>
		private string PerformValidation(string propertyName)
		{
			// Clear error first, so that a property without a rule reports no error.
			error = string.Empty;
			switch (propertyName)
			{
				case "TotalMoles":
					// Values outside 0 to 100 produce the range message that includes the value.
					// Any value in range below 100 produces the second message, so only a total of
					// exactly 100 yields no error. For example, 99.5 gives the second message.
					if (TotalMoles > 100 || TotalMoles < 0)
					{
						error = string.Format(
							CultureInfo.CurrentCulture,
							"{0} {1}",
							ResourceUtil.GetResource(typeof(Errors), "TotalMoleInvalidRangeAGAMessage45", cultureID) as string,
							TotalMoles.ToString(CultureInfo.CurrentCulture));
					}
					else if (TotalMoles > -1 && TotalMoles < 100)
					{
						error = ResourceUtil.GetResource(typeof(Errors), "TotalMoleInvalidRangeAGAMessage46", cultureID) as string;
					}

					break;
				default:
					break;
			}

			return error;
		}
		#endregion

		#region Localization
		/// <summary>
		/// Gets the culture identifier.
		/// </summary>
		/// <value>
		/// The culture identifier.
		/// </value>
		public int CultureID
		{
			get { return this.cultureID; }
		}
		#endregion
	}
}
