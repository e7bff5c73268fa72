namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
    using Welbetor.IA.Dyf.Fcw.Datatypes;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
    using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

    using Interfaces;

    using Resource.Properties;

    using Welbetor.IA.Dyf.Fcw.UI.Common;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

    #endregion

    /// <summary>
    /// This is the view model for Natural Gas Setup - ISO12213 - Physical Properties - Calculation Method - Characterization Method - Volumetric Gross Heating Value
    /// </summary>
    /// <seealso cref="Welbetor.IA.Dyf.Fcw.Datatypes.ViewModelBase" />
    public class ISO12213PhysicalPropertiesViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// The real gas density.
        /// </summary>
        private string realGasDensity;

        /// <summary>
        /// The carbon dioxide.
        /// </summary>
        private string carbonDioxideMole;

        /// <summary>
        /// The hydrogen.
        /// </summary>
        private string hydrogenMole;

        /// <summary>
        /// The volumetric gross heating value.
        /// </summary>
        private string volumetricGrossHeatingValue;

        /// <summary>
        /// The error.
        /// </summary>
        private string error;

        /// <summary>
        /// The is japan current region.
        /// </summary>
        private bool isJapanCurrentRegion;

        /// <summary>
        /// The volumetric gross heating data.
        /// </summary>
        private VolumetricGrossHeatingDataViewModel volumetricGrossHeatingData;

        /// <summary>
        /// The natural gas setup info.
        /// </summary>
        private NaturalGasSetupInfo naturalGasSetupInfo;

        /// <summary>
        /// The FCW context.
        /// </summary>
        private IFcwContext fcwContext;

        /// <summary>
        /// The Undefined natural gas setup initial value.
        /// </summary>
        private const double InitialValue = -999999;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the volumetric gross heating data unit.
        /// </summary>
        [ValidateAttribute("VolumetricGrossHeatingDataUnit")]
        public VolumetricGrossHeatingValueUnits VolumetricGrossHeatingDataUnit
        {
            get
            {
                // The unit is stored on the lazily created heating data object, so reading it
                // never fails on null.
                return VolumetricGrossHeatingData.DataValue.Unit;
            }

            set
            {
                VolumetricGrossHeatingData.DataValue.Unit = value;
                // The heating value is raised as changed too, because its valid range depends on
                // the unit and the binding has to validate it again.
                this.OnPropertyChanged("VolumetricGrossHeatingValue");
                this.OnPropertyChanged("VolumetricGrossHeatingDataUnit");
            }
        }

        /// <summary>
        /// Gets or sets the volumetric gross heating data.
        /// </summary>
        /// <value>
        /// The volumetric gross heating data.
        /// </value>
        public VolumetricGrossHeatingDataViewModel VolumetricGrossHeatingData
        {
            get
            {
                // The heating data object is created on first access, so the unit can be read
                // before any data has loaded.
                if (this.volumetricGrossHeatingData == null)
                {
                    this.volumetricGrossHeatingData = new VolumetricGrossHeatingDataViewModel();
                }

                return this.volumetricGrossHeatingData;
            }

            set
            {
                this.volumetricGrossHeatingData = value;
            }
        }

        /// <summary>
        /// Gets or sets the volumetric gross heating value.
        /// </summary>
        [ValidateAttribute("VolumetricGrossHeatingValue")]
        public string VolumetricGrossHeatingValue
        {
            get
            {
                return this.volumetricGrossHeatingValue;
            }

            set
            {
                this.volumetricGrossHeatingValue = value;
                this.OnPropertyChanged("VolumetricGrossHeatingValue");
            }
        }

        /// <summary>
        /// Gets or sets the hydrogen.
        /// </summary>
        /// <value>
        /// The hydrogen.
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
        /// Gets or sets the carbon dioxide.
        /// </summary>
        /// <value>
        /// The carbon dioxide.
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
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ISO12213PhysicalPropertiesViewModel" /> class.
        /// </summary>
        public ISO12213PhysicalPropertiesViewModel()
        {
            // The region is checked once, at construction, and that result decides which stored
            // units are accepted when data is loaded.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }
        #endregion

        #region Public Properties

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
            this.fcwContext = fcwContext;
            var requestMessage = new GetNaturalGasSetupInfoRequestMessage();
            var requestMessages = new System.Collections.Generic.List<FcwRequestMessage> { requestMessage };
            return this.fcwContext.UiDataAccessProxyAgent.BeginProcessMessage(requestMessages, callback, asyncState);
        }

        /// <summary>
        /// The end initialize.
        /// </summary>
        /// <param name="asyncResult">
        /// The async result.
        /// </param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            System.Collections.Generic.IEnumerable<FcwResponseMessage> responseMessages = null;
            responseMessages = this.fcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
            this.InitializeNaturalGasSetupInfo(responseMessages);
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
            FillXAgaArrayIsoRequestMessage requestMessage = this.GetFillXAgaArrayIsoRequestMessage();
            // The request is always added. GetFillXAgaArrayIsoRequestMessage throws instead of
            // returning null, so an invalid state stops the save here before anything is sent.
            var requestMessages = new System.Collections.Generic.List<FcwRequestMessage> { requestMessage };
            return this.fcwContext.UiDataAccessProxyAgent.BeginProcessMessage(requestMessages, callback, asyncState);
        }

        /// <summary>
        /// Ends the save.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns>A Result object.</returns>
        public Result EndSave(IAsyncResult asyncResult)
        {
            var result = new Result();
            System.Collections.Generic.IEnumerable<FcwResponseMessage> responseMessages = null;
            // Unlike the AGA8 method 2 screen, proxy exceptions are not caught here and reach the
            // caller.
            responseMessages = this.fcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
            result.HasError = (responseMessages == null) || (responseMessages.Count() < 1);
            return result;
        }

        /// <summary>
        /// Gets the data from UI.
        /// </summary>
        /// <returns>Returns the type <see cref="FillXAgaArrayIsoRequestMessage"/> if valid.</returns>
        private FillXAgaArrayIsoRequestMessage GetFillXAgaArrayIsoRequestMessage()
        {
            // This reads the error left by the last indexer call only, since each validation
            // resets it first.
            if (string.IsNullOrEmpty(this.Error))
            {
                this.naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(this.realGasDensity, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(this.carbonDioxideMole, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(this.hydrogenMole, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.UI_VgHv = Convert.ToDouble(this.volumetricGrossHeatingValue, CultureInfo.CurrentCulture);
                // Both the entered value with its unit code and a standardized value are stored.
                this.naturalGasSetupInfo.UI_VgHvUnit = (int)this.volumetricGrossHeatingData.DataValue.Unit;
                // The standardized value is always given in MJ per cubic metre. When the unit is
                // anything other than MJ per cubic metre, including Undefined, the entry is
                // treated as BTU per cubic foot and converted.
                this.naturalGasSetupInfo.UI_VgHvStandard = this.volumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter ? this.naturalGasSetupInfo.UI_VgHv : FuelEfficiencyVolumeConversion.Convert_BTUCuFt_To_MJCuM(this.naturalGasSetupInfo.UI_VgHv);

                return new FillXAgaArrayIsoRequestMessage(this.naturalGasSetupInfo);
            }

            // Invalid input causes an exception here rather than a null, unlike the AGA8 method 2
            // screen.
            throw new InvalidOperationException(this.Error);
        }

        /// <summary>
        /// Initializes the natural gas setup information.
        /// </summary>
        /// <param name="responseMessages">The response messages.</param>
        private void InitializeNaturalGasSetupInfo(System.Collections.Generic.IEnumerable<FcwResponseMessage> responseMessages)
        {
            if (responseMessages != null && responseMessages.Count() > 0)
            {
                var getResponseMessage = responseMessages.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;

                if (getResponseMessage != null && getResponseMessage.NaturalGasSetupInfo != null)
                {
                    this.naturalGasSetupInfo = getResponseMessage.NaturalGasSetupInfo;
                    double realGasDensity = this.naturalGasSetupInfo.RealGasDensity == InitialValue ? 0 : this.naturalGasSetupInfo.RealGasDensity;
                    this.RealGasDensity = realGasDensity.ToString(CultureInfo.CurrentCulture);

                    double carbonDioxideMole = this.naturalGasSetupInfo.CarbonDioxideMole == InitialValue ? 0 : this.naturalGasSetupInfo.CarbonDioxideMole;
                    this.CarbonDioxideMole = carbonDioxideMole.ToString(CultureInfo.CurrentCulture);

                    double hydrogenMole = this.naturalGasSetupInfo.HydrogenMole == InitialValue ? 0 : this.naturalGasSetupInfo.HydrogenMole;
                    this.HydrogenMole = hydrogenMole.ToString(CultureInfo.CurrentCulture);

                    double volumetricGrossHeatingValue = this.naturalGasSetupInfo.UI_VgHv == InitialValue ? 0 : this.naturalGasSetupInfo.UI_VgHv;
                    this.VolumetricGrossHeatingValue = volumetricGrossHeatingValue.ToString(CultureInfo.CurrentCulture);

                    // In the Japan region, a stored unit code that is not defined in the SI unit
                    // enum is shown as Undefined, which then fails unit validation and forces the
                    // user to pick a unit. In other regions an undefined code leaves the current
                    // unit unchanged.
                    if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.VolumetricGrossHeatingValueUnits), this.naturalGasSetupInfo.UI_VgHvUnit))
                    {
                        this.VolumetricGrossHeatingDataUnit = VolumetricGrossHeatingValueUnits.None;
                    }
                    else if (Enum.IsDefined(typeof(VolumetricGrossHeatingValueUnits), this.naturalGasSetupInfo.UI_VgHvUnit))
                    {
                        // The unit setter also raises a change for the heating value, so that
                        // value is validated again against the new unit.
                        this.VolumetricGrossHeatingDataUnit = (VolumetricGrossHeatingValueUnits)this.naturalGasSetupInfo.UI_VgHvUnit;
                    }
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
        /// This method determines which property is to be validated according to the paramater.
        /// </summary>
        /// <param name="propertyName">Name of the property to be validated.</param>
        /// <returns>
        /// A string containing the error message if there is an error,
        /// an empty string if no error.
        /// </returns>
        private string PerformValidation(string propertyName)
        {
            this.error = string.Empty;
            switch (propertyName)
            {
                case "RealGasDensity":
                    this.ValidateRealGasDensity();
                    break;

                case "CarbonDioxideMole":
                    this.ValidateCarbonDioxideMole();
                    break;

                case "VolumetricGrossHeatingDataUnit":
                    // The Undefined unit is rejected, because it would give no range check for the
                    // heating value and no known conversion when saving.
                    if (this.VolumetricGrossHeatingDataUnit == VolumetricGrossHeatingValueUnits.None)
                    {
                        this.error = Errors.VolumetricGrossHeatingInvalidUnitErrorMessage85;
                        break;
                    }

                    break;

                case "VolumetricGrossHeatingValue":
                    this.ValidateVolumetricGrossHeatingValue();
                    break;

                case "HydrogenMole":
                    this.ValidateHydrogenMole();
                    break;
            }

            return this.error;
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

            if (hydrogenMole < Constants.H2MOLE_MIN || hydrogenMole > Constants.H2MOLE_MAX)
            {
                this.error = Errors.HydrogenInvalidRangeErrorMessage87;
            }
        }

        /// <summary>
        /// The Validate VolumetricGrossHeatingVaue.
        /// </summary>
        private void ValidateVolumetricGrossHeatingValue()
        {
            if (string.IsNullOrEmpty(this.volumetricGrossHeatingValue))
            {
                this.error = Errors.VolumetricGrossHeatingValueInvalidRangeErrorMessage82;
                return;
            }

            double volumetricGrossHeatingValue;
            if (!double.TryParse(this.volumetricGrossHeatingValue, NumberStyles.Float, CultureInfo.CurrentCulture, out volumetricGrossHeatingValue))
            {
                this.error = Errors.InvalidValueErrorMessage20;
                return;
            }

            // The range check depends on the unit: 20 to 48 for MJ per cubic metre, or 536.78 to
            // 1288.28 for BTU per cubic foot. With any other unit, only the parse check applies.
            if (this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter)
            {
                if (volumetricGrossHeatingValue < Constants.ISO_VOLGRHV_MIN_MJ || volumetricGrossHeatingValue > Constants.ISO_VOLGRHV_MAX_MJ)
                {
                    this.error = Errors.IsoVolumetricGrossHeatingValueInvalidRangeErrorMessage83;
                    return;
                }
            }

            if (this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.BTUPerCubicMeter)
            {
                if (volumetricGrossHeatingValue < Constants.ISO_VOLGRHV_MIN_BTU || volumetricGrossHeatingValue > Constants.ISO_VOLGRHV_MAX_BTU)
                {
                    this.error = Errors.IsoVolumetricGrossHeatingValueInvalidRangeErrorMessage84;
                }
            }
        }

        /// <summary>
        /// The Validate CarbonDioxide.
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

            if (carbonDioxideMole < Constants.CO2MOLE_MIN || carbonDioxideMole > Constants.CO2MOLE_MAX)
            {
                this.error = Errors.CarbonDioxideInvalidRangeErrorMessage81;
            }
        }

        /// <summary>
        /// The Validate RealGasDensity.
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

            // The allowed real gas relative density range here is 0.55 to 0.9 inclusive.
            if (realGasDensity < Constants.ISO_REALGASDENS_MIN || realGasDensity > Constants.ISO_REALGASDENS_MAX)
            {
                this.error = Errors.IsoRealGasDensityInvalidRangeErrorMessage114;
            }
        }
    }
}
