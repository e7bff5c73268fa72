namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using Datatypes;
    using Datatypes.Messages;
    using Datatypes.NaturalGasSetup;

    using Interfaces;

    using Resource.Properties;

    using Welbetor.IA.Dyf.Fcw.UI.Common;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

    #endregion

    /// <summary>
    /// This is the class for AGA8GRossCharacterizationMethod2ViewModel
    /// </summary>
    public class AGA8GRossCharacterizationMethod2ViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AGA8GRossCharacterizationMethod2ViewModel"/> class.
        /// </summary>
        public AGA8GRossCharacterizationMethod2ViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the carbon monoxide mole.
        /// </summary>
        /// <value>
        /// The carbon monoxide mole.
        /// </value>
        [ValidateAttribute("CarbonMonoxideMole")]
        public string CarbonMonoxideMole
        {
            // The stored text is kept as typed so that the validators can report unparseable
            // input; it is converted to a number only when a save request is built.
            get
            {
                return this.carbonMonoxideMole;
            }

            set
            {
                this.carbonMonoxideMole = value;
                this.OnPropertyChanged("CarbonMonoxideMole");
            }
        }

        /// <summary>
        /// Gets or sets the hydrogen mole.
        /// </summary>
        /// <value>
        /// The hydrogen mole.
        /// </value>
        [ValidateAttribute("HydrogenMole")]
        public string HydrogenMole
        {
            get
            {
                return this.hydrogenMole;
            }

            set
            {
                this.hydrogenMole = value;
                this.OnPropertyChanged("HydrogenMole");
            }
        }

        /// <summary>
        /// Gets or sets the nitrogen mole.
        /// </summary>
        /// <value>
        /// The nitrogen mole.
        /// </value>
        [ValidateAttribute("NitrogenMole")]
        public string NitrogenMole
        {
            get
            {
                return this.nitrogenMole;
            }

            set
            {
                this.nitrogenMole = value;
                this.OnPropertyChanged("NitrogenMole");
            }
        }

        /// <summary>
        /// Gets or sets the carbon dioxide mole.
        /// </summary>
        /// <value>
        /// The carbon dioxide mole.
        /// </value>
        [ValidateAttribute("CarbonDioxideMole")]
        public string CarbonDioxideMole
        {
            get
            {
                return this.carbonDioxideMole;
            }

            set
            {
                this.carbonDioxideMole = value;
                this.OnPropertyChanged("CarbonDioxideMole");
            }
        }

        /// <summary>
        /// Gets or sets the real gas density.
        /// </summary>
        /// <value>
        /// The real gas density.
        /// </value>
        [ValidateAttribute("RealGasDensity")]
        public string RealGasDensity
        {
            get
            {
                return this.realGasDensity;
            }

            set
            {
                this.realGasDensity = value;
                this.OnPropertyChanged("RealGasDensity");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // Runs the validation utility over this instance, which goes through the indexer
                // for the marked properties, so the result reflects every field rather than the
                // last one checked.
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }

        /// <summary>
        /// The begin initialize.
        /// </summary>
        /// <param name="fcwContext">
        /// The fcw context.
        /// </param>
        /// <param name="callback">
        /// The callback.
        /// </param>
        /// <param name="asyncState">
        /// The async state.
        /// </param>
        /// <returns>
        /// the async result
        /// </returns>
        public IAsyncResult BeginInitialize(IFcwContext fcwContext, AsyncCallback callback, object asyncState)
        {
            // The context is stored here because the save methods use it too, so this method has
            // to be called before BeginSave or EndSave.
            this.fcwContext = fcwContext;
            var requests = new System.Collections.Generic.List<FcwRequestMessage> { new GetNaturalGasSetupInfoRequestMessage() };
            return this.fcwContext.UiDataAccessProxyAgent.BeginProcessMessage(requests, callback, asyncState);
        }

        /// <summary>
        /// The end initialize.
        /// </summary>
        /// <param name="asyncResult">
        /// The async result.
        /// </param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            System.Collections.Generic.IEnumerable<FcwResponseMessage> responses = null;
            // Any failure from the proxy propagates to the caller here; unlike EndSave, nothing is
            // caught on this path.
            responses = this.fcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
            this.InitializedNaturalGasSetupInfo(responses);
        }

        /// <summary>
        /// The begin save.
        /// </summary>
        /// <param name="callback">
        /// The callback.
        /// </param>
        /// <param name="asyncState">
        /// The async state.
        /// </param>
        /// <returns>An IAsyncResult object.</returns>
        public IAsyncResult BeginSave(AsyncCallback callback, object asyncState)
        {
            FillXAgaArrayGross2RequestMessage request = this.GetFillXAgaArrayGross2RequestMessage();
            var requests = new System.Collections.Generic.List<FcwRequestMessage>();
            // When the request is null, an empty list is still sent, so the save round trip
            // completes and EndSave judges success only by whether any response came back.
            if (request != null)
            {
                requests.Add(request);
            }

            return this.fcwContext.UiDataAccessProxyAgent.BeginProcessMessage(requests, callback, asyncState);
        }

        /// <summary>
        /// Ends the save.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns>A Result object.</returns>
        public Result EndSave(IAsyncResult asyncResult)
        {
            var result = new Result();
            System.Collections.Generic.IEnumerable<FcwResponseMessage> responses = null;
            try
            {
                responses = this.fcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
            }
            catch (Exception)
            {
            }

            // A swallowed exception leaves responses null, so both a failed call and an empty
            // reply are reported through HasError rather than thrown.
            result.HasError = (responses == null) || (responses.Count() < 1);
            return result;
        }

        /// <summary>
        /// Gets the fill x aga array gross2 request message.
        /// </summary>
        /// <returns>Returns the type <see cref="FillXAgaArrayGross2RequestMessage"/> if valid.</returns>
        private FillXAgaArrayGross2RequestMessage GetFillXAgaArrayGross2RequestMessage()
        {
            // The field holds only the outcome of the most recent single-property check, because
            // PerformValidation resets it on every indexer call, so an empty value here does not
            // prove that every field is valid.
            if (string.IsNullOrEmpty(this.error))
            {
                this.naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(this.realGasDensity, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(this.carbonDioxideMole, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.NitrogenMole = Convert.ToDouble(this.nitrogenMole, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(this.hydrogenMole, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.CarbonMonoxideMole = Convert.ToDouble(this.carbonMonoxideMole, CultureInfo.CurrentCulture);
                return new FillXAgaArrayGross2RequestMessage(this.naturalGasSetupInfo);
            }

            return null;
        }

        /// <summary>
        /// Initializeds the natural gas setup info.
        /// </summary>
        /// <param name="responses">The responses.</param>
        private void InitializedNaturalGasSetupInfo(System.Collections.Generic.IEnumerable<FcwResponseMessage> responses)
        {
            if (responses != null && responses.Count() > 0)
            {
                // Only the first response is read, because initialization sends a single
                // GetNaturalGasSetupInfo request.
                var getResponseMessage = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;

                if (getResponseMessage != null && getResponseMessage.NaturalGasSetupInfo != null)
                {
                    this.naturalGasSetupInfo = getResponseMessage.NaturalGasSetupInfo;
                   
                    // A stored value equal to InitialValue (-999999) marks the field as not yet
                    // set, and it is shown as 0 instead. The other fields follow the same rule.
                    double carbonDioxideMole = this.naturalGasSetupInfo.CarbonDioxideMole == InitialValue ? 0 : this.naturalGasSetupInfo.CarbonDioxideMole;
                    this.CarbonDioxideMole = carbonDioxideMole.ToString(CultureInfo.CurrentCulture);

                    double carbonMonoxideMole = this.naturalGasSetupInfo.CarbonMonoxideMole == InitialValue ? 0 : this.naturalGasSetupInfo.CarbonMonoxideMole;
                    this.CarbonMonoxideMole = carbonMonoxideMole.ToString(CultureInfo.CurrentCulture);

                    double hydrogenMole = this.naturalGasSetupInfo.HydrogenMole == InitialValue ? 0 : this.naturalGasSetupInfo.HydrogenMole;
                    this.HydrogenMole = hydrogenMole.ToString(CultureInfo.CurrentCulture);

                    double nitrogenMole = this.naturalGasSetupInfo.NitrogenMole == InitialValue ? 0 : this.naturalGasSetupInfo.NitrogenMole;
                    this.NitrogenMole = nitrogenMole.ToString(CultureInfo.CurrentCulture);

                    double realGasDensity = this.naturalGasSetupInfo.RealGasDensity == InitialValue ? 0 : this.naturalGasSetupInfo.RealGasDensity;
                    this.RealGasDensity = realGasDensity.ToString(CultureInfo.CurrentCulture);
                }
            }
        }
        #endregion

        /// <summary>
        /// The error message indicates what is wrong with this object.
        /// </summary>
        public string Error
        {
            get
            {
                return this.error;
            }
        }

        /// <summary>
        /// Gets the item with the specified property name.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>A string. Error message is returned if validation fails, blank string is returned if validation succeeds.</returns>
        public string this[string propertyName]
        {
            get
            {
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// This method determines which property is to be validated according
        /// to the paramater. 
        /// </summary>
        /// <param name="propertyName">Name of the property to be validated.</param>
        /// <returns>A string containing the error message if there is an error, 
        /// an empty string if no error.</returns>
        private string PerformValidation(string propertyName)
        {
            // The error is cleared before each property check, so Error describes only the
            // property named in the most recent indexer call.
            this.error = string.Empty;
            switch (propertyName)
            {
                case "RealGasDensity":
                    this.ValidateRealGasDensity();
                    break;
                case "CarbonDioxideMole":
                    this.ValidateCarbonDioxideMole();
                    break;
                case "NitrogenMole":
                    this.ValidateNitrogenMole();
                    break;
                case "HydrogenMole":
                    this.ValidateHydrogenMole();
                    break;
                case "CarbonMonoxideMole":
                    this.ValidateCarbonMonoxideMole();
                    break;
            }

            return this.error;
        }

        /// <summary>
        /// Method to validate the carbon monoxide mole.
        /// </summary>
        private void ValidateCarbonMonoxideMole()
        {
            // An empty entry is rejected first, then text that does not parse in the current
            // culture, and finally values outside the allowed range. The first failure wins.
            if (string.IsNullOrEmpty(this.carbonMonoxideMole))
            {
                error = Errors.CarbonMonoxideInvalidValueErrorMessage112;
                return;
            }

            double carbonMonoxideMole;
            if (!double.TryParse(this.carbonMonoxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out carbonMonoxideMole))
            {
                this.error = Errors.InvalidValueErrorMessage20;
                return;
            }

            // The allowed carbon monoxide range is 0 to 3 inclusive.
            if (carbonMonoxideMole < Constants.COMOLE_MIN || carbonMonoxideMole > Constants.COMOLE_MAX)
            {
                this.error = Errors.CarbonMonoxideInvalidRangeErrorMessage113;
            }
        }

        /// <summary>
        /// Method to validate the hydrogen mole.
        /// </summary>
        private void ValidateHydrogenMole()
        {
            if (string.IsNullOrEmpty(this.hydrogenMole))
            {
                this.error = Errors.HydrogenInvalidRangeErrorMessage86;
                return;
            }

            double hydrogenMole;
            if (!double.TryParse(this.hydrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out hydrogenMole))
            {
                this.error = Errors.InvalidValueErrorMessage20;
                return;
            }

            // The allowed hydrogen range is 0 to 10 inclusive.
            if (hydrogenMole < Constants.H2MOLE_MIN || hydrogenMole > Constants.H2MOLE_MAX)
            {
                this.error = Errors.HydrogenInvalidRangeErrorMessage87;
            }
        }

        /// <summary>
        /// Method to validate the nitrogen mole.
        /// </summary>
        private void ValidateNitrogenMole()
        {
            if (string.IsNullOrEmpty(this.nitrogenMole))
            {
                this.error = Errors.NitrogenInvalidRangeErrorMessage118;
                return;
            }

            double nitrogenMole;
            if (!double.TryParse(this.nitrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out nitrogenMole))
            {
                this.error = Errors.InvalidValueErrorMessage20;
                return;
            }

            // The allowed nitrogen range is 0 to 50 inclusive.
            if (nitrogenMole < Constants.N2MOLE_MIN || nitrogenMole > Constants.N2MOLE_MAX)
            {
                this.error = Errors.NitrogenInvalidRangeErrorMessage119;
            }
        }

        /// <summary>
        /// The Validate CarbonDioxideMole.
        /// </summary>
        private void ValidateCarbonDioxideMole()
        {
            if (string.IsNullOrEmpty(this.carbonDioxideMole))
            {
                this.error = Errors.CarbonDioxideInvalidRangeErrorMessage80;
                return;
            }

            double carbonDioxideMole;
            if (!double.TryParse(this.carbonDioxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out carbonDioxideMole))
            {
                this.error = Errors.InvalidValueErrorMessage20;
                return;
            }

            // The allowed carbon dioxide range is 0 to 30 inclusive.
            if (carbonDioxideMole < Constants.CO2MOLE_MIN || carbonDioxideMole > Constants.CO2MOLE_MAX)
            {
                this.error = Errors.CarbonDioxideInvalidRangeErrorMessage81;
            }
        }

        /// <summary>
        /// Method to validate the real gas density.
        /// </summary>
        private void ValidateRealGasDensity()
        {
            if (string.IsNullOrEmpty(this.realGasDensity))
            {
                this.error = Errors.RealGasRelativeDensityInvalidValueErrorMessage78;
                return;
            }

            double realGasDensity;
            if (!double.TryParse(this.realGasDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out realGasDensity))
            {
                this.error = Errors.InvalidValueErrorMessage20;
                return;
            }

            // The allowed real gas relative density range is 0.554 to 0.87 inclusive, which is
            // narrower than the 0.55 to 0.9 range the ISO12213 screen uses.
            if (realGasDensity < Constants.REALGASDENS_MIN || realGasDensity > Constants.REALGASDENS_MAX)
            {
                this.error = Errors.RealGasDensityInvalidRangeErrorMessage79;
            }
        }

        #region Fields

        private string realGasDensity;

        private string carbonDioxideMole;

        private string nitrogenMole;

        private string hydrogenMole;

        private string carbonMonoxideMole;

        private string error;

        private IFcwContext fcwContext;

        private NaturalGasSetupInfo naturalGasSetupInfo;

        /// <summary>
        /// This is the value the data service uses for a field that has not been set. It is
        /// compared exactly, so only -999999 itself is treated as unset.
        /// </summary>
        private const double InitialValue = -999999;

        #endregion
    }
}
