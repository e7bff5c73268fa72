/*
 * Loads the natural gas setup record through the UI data-access proxy and exposes four of its
 * fields for editing: real gas density, the carbon dioxide and hydrogen mole values, and a
 * volumetric gross heating value with its unit. The fields are validated through IDataErrorInfo.
 * The heating value text is held here, while its unit lives in a lazily created
 * VolumetricGrossHeatingDataViewModel, and the allowed heating range depends on that unit.
 * Initialized must run first so that the context and the loaded NaturalGasSetupInfo exist. Save
 * then writes the edits into that record, adds a heating value derived from the unit, and sends it
 * in an ISO fill request, with results reaching the caller only through callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.NaturalGasSetup
{
    /// <summary>
    /// The ISO 12213 Physical view model class.
    /// </summary>
    public class ISO12213PhysicalPropertiesViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {
        #region Private Fields

        /// <summary>
        /// Culture passed to ResourceUtil for every validation message lookup; number formatting
        /// and parsing use CultureInfo.CurrentCulture instead.
        /// </summary>
        private int cultureID;
        /// <summary>
        /// Marks a stored value as unset; on load any field equal to it is shown as 0.
        /// </summary>
        private const double InitialValue = -999999d;
        private Action<Result> initNaturalGasContextCallback;
        private string realGasDensity;
        private string carbonDioxideMole;
        private string hydrogenMole;
        private string volumetricGrossHeatingValue;
        /// <summary>
        /// Backing field for VolumetricGrossHeatingData, created on the first read of that
        /// property.
        /// </summary>
        private VolumetricGrossHeatingDataViewModel volumetricGrossHeatingData;
        /// <summary>
        /// Read once in the constructor; it decides how a stored unit code the enum does not define
        /// is handled on load.
        /// </summary>
        private bool isJapanCurrentRegion;
        private IFcwContext fcwContext;
        /// <summary>
        /// Assigned only when the load reply carries a record; Save changes this same instance in
        /// place and sends it.
        /// </summary>
        private NaturalGasSetupInfo naturalGasSetupInfo;
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor for ISO12213PhysicalPropertiesViewModel.
        /// </summary>
        public ISO12213PhysicalPropertiesViewModel(int cultureID)
        {
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
            this.cultureID = cultureID;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Handles the reply to the setup-info request. Only the first response is examined, and it
        /// must be a GetNaturalGasSetupInfoResponseMessage with a non-null record; otherwise no
        /// field changes and the callback gets HasError true. The callback runs after the fields
        /// and the unit are set.
        /// </summary>
        private void OnInitializedCompleted(List<FcwResponseMessage> responses)
        {
            bool hasError =  true;
            if (responses != null && responses.Count > 0)
            {
                var response = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
                if (response != null && response.NaturalGasSetupInfo != null)
                {
                    naturalGasSetupInfo = response.NaturalGasSetupInfo;
                    // A stored sentinel becomes "0", which fails the density minimum of 0.550, so
                    // an unset density must be edited before Save can succeed.
                    RealGasDensity = (naturalGasSetupInfo.RealGasDensity == InitialValue ? 0 : naturalGasSetupInfo.RealGasDensity).ToString(CultureInfo.CurrentCulture);
                    CarbonDioxideMole = (naturalGasSetupInfo.CarbonDioxideMole == InitialValue ? 0 : naturalGasSetupInfo.CarbonDioxideMole).ToString(CultureInfo.CurrentCulture);
                    HydrogenMole = (naturalGasSetupInfo.HydrogenMole == InitialValue ? 0 : naturalGasSetupInfo.HydrogenMole).ToString(CultureInfo.CurrentCulture);
                    // The heating value comes from UI_VgHv and follows the same sentinel-to-0
                    // rule.
                    VolumetricGrossHeatingValue = (naturalGasSetupInfo.UI_VgHv == InitialValue ? 0 : naturalGasSetupInfo.UI_VgHv).ToString(CultureInfo.CurrentCulture);
                    // In the Japan region an undefined stored unit code becomes -1, which the unit
                    // check in PerformValidation rejects, so Save is blocked until a unit is
                    // chosen. A defined code is cast and applied in any region. Outside Japan an
                    // undefined code leaves the unit the heating data view model already holds.
                    if (isJapanCurrentRegion && !Enum.IsDefined(typeof(Fcw.Datatypes.Units.SI.VolumetricGrossHeatingValueUnits), naturalGasSetupInfo.UI_VgHvUnit))
                    {
                        VolumetricGrossHeatingDataUnit = (VolumetricGrossHeatingValueUnits)(-1);
                    }
                    else if (Enum.IsDefined(typeof(VolumetricGrossHeatingValueUnits), naturalGasSetupInfo.UI_VgHvUnit))
                    {
                        VolumetricGrossHeatingDataUnit = (VolumetricGrossHeatingValueUnits)naturalGasSetupInfo.UI_VgHvUnit;
                    }
                    hasError = false;
                }
            }

            if (initNaturalGasContextCallback != null)
            {
                initNaturalGasContextCallback(new Result { HasError = hasError });
            }
        }
        #endregion

        #region Properties

        ///<summary>
        /// Volumetric Gross Heating Data Unit property.
        /// </summary>
        [Fcw.UI.Common.Attributes.Validate("VolumetricGrossHeatingDataUnit")]
        public VolumetricGrossHeatingValueUnits VolumetricGrossHeatingDataUnit
        {
            // Reads and writes go through VolumetricGrossHeatingData, so the getter forces its
            // lazy creation.
            get
            {
                return this.VolumetricGrossHeatingData.DataValue.Unit;
            }

            set
            {
                this.VolumetricGrossHeatingData.DataValue.Unit = value;
                // The value's change is raised too because its allowed range depends on the unit;
                // e.g. 40 is valid in megajoules per cubic meter but out of range once the BTU
                // unit is chosen.
                OnPropertyChanged("VolumetricGrossHeatingValue");
                OnPropertyChanged("VolumetricGrossHeatingDataUnit");
            }
        }

        /// <summary>
        /// Volumetric Gross Heat data view model property.
        /// </summary>
        public VolumetricGrossHeatingDataViewModel VolumetricGrossHeatingData
        {
            get
            {
                // Created on demand so the unit can be read or set before any model is assigned;
                // this getter never returns null.
                if (volumetricGrossHeatingData == null)
                {
                    volumetricGrossHeatingData = new VolumetricGrossHeatingDataViewModel();
                }

                return this.volumetricGrossHeatingData;
            }

            set
            {
                this.volumetricGrossHeatingData = value;
            }
        }

        ///<summary>
        /// Volumetric Gross Heating Value property.
        /// </summary>
        [Fcw.UI.Common.Attributes.Validate("VolumetricGrossHeatingValue")]
        public string VolumetricGrossHeatingValue
        {
            get
            {
                return this.volumetricGrossHeatingValue;
            }

            set
            {
                volumetricGrossHeatingValue = value;
                OnPropertyChanged("VolumetricGrossHeatingValue");
            }
        }

        ///<summary>
        /// Hydrogen Mole property.
        /// </summary>
        [Fcw.UI.Common.Attributes.Validate("HydrogenMole")]
        public string HydrogenMole
        {
            get
            {
                return this.hydrogenMole;
            }

            set
            {
                hydrogenMole = value;
                OnPropertyChanged("HydrogenMole");
            }
        }

        ///<summary>
        /// Carbon Dioxide Mole property.
        /// </summary>
        [Fcw.UI.Common.Attributes.Validate("CarbonDioxideMole")]
        public string CarbonDioxideMole
        {
            get
            {
                return carbonDioxideMole;
            }

            set
            {
                carbonDioxideMole = value;
                OnPropertyChanged("CarbonDioxideMole");
            }
        }

        ///<summary>
        /// Real Gas Density property.
        /// </summary>
        [Fcw.UI.Common.Attributes.Validate("RealGasDensity")]
        public string RealGasDensity
        {
            get
            {
                return this.realGasDensity;
            }

            set
            {
                realGasDensity = value;
                OnPropertyChanged("RealGasDensity");
            }
        }

        #endregion

        #region Additional Property

        ///<summary>
        /// Boolean that indicate ViewModel object is Valid object or not.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Delegates to DataErrorInfoValidationUtil with this object; Save sends nothing
                // unless this is true.
                var result = DataErrorInfoValidationUtil.Validate(this);
                return result.IsValid;
            }
        }
        #endregion

        #region INaturalGasContext Members

        /// <summary>
        /// Initialized method.
        /// </summary>
        /// <param name="ifcwContext">IFcwContext object.</param>
        /// <param name="initializedCompleted">CallBack action.</param>
        public void Initialized(IFcwContext ifcwContext, Action<Result> initializedCompleted)
        {
            // Kept because Save reuses the context for its fill request.
            this.fcwContext = ifcwContext;
            this.initNaturalGasContextCallback = initializedCompleted;
            var requestMessage = new List<FcwRequestMessage>();                        
            requestMessage.Add(new GetNaturalGasSetupInfoRequestMessage());
            // The reply arrives in OnInitializedCompleted, which also fires the caller's callback.
            this.fcwContext.UiDataAccessProxyAgent.ProcessMessage(requestMessage, OnInitializedCompleted);
        }

        /// <summary>
        /// Save method.
        /// </summary>
        /// <param name="callback">CallBack action.</param>
        public void Save(Action<Result> callback)
        {
            // Invalid input stops here: nothing is converted or sent, and the callback reports an
            // error.
            if (this.IsValid)
            {
                // Parsing uses the same current culture as the validators, so text that passed
                // validation converts here; the values overwrite the record kept by Initialized.
                naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(RealGasDensity, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(CarbonDioxideMole, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(HydrogenMole, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.UI_VgHv = Convert.ToDouble(VolumetricGrossHeatingValue, CultureInfo.CurrentCulture);
                // The unit is stored as the enum's integer code, the same form the load path
                // checks with Enum.IsDefined and casts back.
                naturalGasSetupInfo.UI_VgHvUnit = (int)volumetricGrossHeatingData.DataValue.Unit;
                // UI_VgHvStandard is the entered value when the unit is MegaJoulesPerCubicMeter
                // and otherwise the result of Convert_BTUCuFt_To_MJCuM; e.g. 40 entered in
                // megajoules is stored unchanged.
                naturalGasSetupInfo.UI_VgHvStandard = volumetricGrossHeatingData.DataValue.Unit == (VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter) ? naturalGasSetupInfo.UI_VgHv : FuelEfficiencyVolumeConversion.Convert_BTUCuFt_To_MJCuM(naturalGasSetupInfo.UI_VgHv);

                var requestMessage = new List<FcwRequestMessage>();                
                // The whole record, including fields this view does not edit, goes out in a single
                // request.
                requestMessage.Add(new FillXAgaArrayIsoRequestMessage(naturalGasSetupInfo));  
                this.fcwContext.UiDataAccessProxyAgent.ProcessMessage(requestMessage, delegate(List<FcwResponseMessage> responses)
                {                    
                    // Only the save's own reply counts as success; an error reply or an empty
                    // slot (the request failed in the DTM) reports the save as failed.
                    callback(new Result() { HasError = (responses == null || responses.Count < 1 || !(responses[0] is FillXAgaArrayIsoResponseMessage)) });
                });
            }
            else
            {
                callback(new Result { HasError = true });
            }          
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Error property.
        /// </summary>
        public string Error
        {
            // Set only by PerformValidation, so it holds the message from the most recent indexer
            // query.
            get;
            private set;
        }

        /// <summary>
        /// Check boundary value.
        /// </summary>
        /// <param name="propertyName">Boundary error message.</param>
        /// <returns>Boundary error message.</returns>
        public string this[string propertyName]
        {
            get
            {
                return PerformValidation(propertyName);
            }
        }

        private string PerformValidation(string propertyName)
        {
            // Cleared first so that a property that now passes, or a name not listed below,
            // returns an empty string rather than an earlier message.
            Error = string.Empty;
            switch (propertyName)
            {
                case "RealGasDensity":
                    ValidateRealGasDensity();
                    break;
                case "CarbonDioxideMole":
                    ValidateCarbonDioxideMole();
                    break;
                case "VolumetricGrossHeatingDataUnit":
                    // The unit has no text to parse; its only failure is the -1 set by the
                    // Japan-region load path.
                    if (VolumetricGrossHeatingDataUnit == (VolumetricGrossHeatingValueUnits)(-1))
                    {
                        Error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingInvalidUnitErrorMessage85", cultureID) as string;
                    }

                    break;
                case "VolumetricGrossHeatingValue":
                    ValidateVolumetricGrossHeatingValue();
                    break;
                case "HydrogenMole":
                    ValidateHydrogenMole();
                    break;
            }

            return Error;
        }

        /// <summary>
        /// Checks stop at the first failure: empty text, then parsing with NumberStyles.Float and
        /// the current culture, then the inclusive range 0 to 10; e.g. 10 passes and 10.5 fails.
        /// </summary>
        private void ValidateHydrogenMole()
        {
            if (string.IsNullOrEmpty(hydrogenMole))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage86", cultureID) as string;
                return;
            }

            double value;
            if (!double.TryParse(hydrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (value < 0 || value > 10)
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage87", cultureID) as string;
            }
        }

        /// <summary>
        /// Follows the same empty-then-parse steps, then applies a range chosen by the unit
        /// currently held in VolumetricGrossHeatingData.
        /// </summary>
        private void ValidateVolumetricGrossHeatingValue()
        {
            if (string.IsNullOrEmpty(volumetricGrossHeatingValue))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingValueInvalidRangeErrorMessage82", cultureID) as string;
                return;
            }

            double value;
            if (!double.TryParse(volumetricGrossHeatingValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            // For MegaJoulesPerCubicMeter the range is 20 to 48 inclusive; e.g. 40 passes and 50
            // gives the range message.
            if (VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter)
            {
                if (value < 20 || value > 48)
                {
                    Error = ResourceUtil.GetResource(typeof(Errors), "IsoVolumetricGrossHeatingValueInvalidRangeErrorMessage83", cultureID) as string;
                    return;
                }
            }

            // For BTUPerCubicMeter the range is 536.78 to 1288.28 inclusive; e.g. 1000 passes and
            // 500 fails. Any other unit, including -1, gets no range check here, and the unit
            // check in PerformValidation reports -1 instead.
            if (VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.BTUPerCubicMeter)
            {
                if (value < 536.78 || value > 1288.28)
                {
                    Error = ResourceUtil.GetResource(typeof(Errors), "IsoVolumetricGrossHeatingValueInvalidRangeErrorMessage84", cultureID) as string;
                }
            }
        }

        /// <summary>
        /// Carbon dioxide accepts 0 to 30 inclusive after the same empty and parse checks.
        /// </summary>
        private void ValidateCarbonDioxideMole()
        {
            if (string.IsNullOrEmpty(carbonDioxideMole))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage80", cultureID) as string;
                return;
            }

            double value;
            if (!double.TryParse(carbonDioxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (value < 0 || value > 30)
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage81", cultureID) as string;
            }
        }

        /// <summary>
        /// Real gas density accepts 0.550 to 0.9 inclusive; e.g. 0.56 passes, while the "0" shown
        /// for an unset value fails.
        /// </summary>
        private void ValidateRealGasDensity()
        {
            if (string.IsNullOrEmpty(realGasDensity))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "RealGasRelativeDensityInvalidValueErrorMessage78", cultureID) as string;
                return;
            }

            double value;
            if (!double.TryParse(realGasDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (value < 0.550d || value > 0.9d)
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "IsoRealGasDensityInvalidRangeErrorMessage114", cultureID) as string;
            }
        }
        #endregion
    }
}
