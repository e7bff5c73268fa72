/*
 * Edits the natural gas inputs for gross characterization method 1: real gas relative density,
 * carbon dioxide, hydrogen and carbon monoxide moles, and a volumetric gross heating value with
 * its unit. Initialized sends a GetNaturalGasSetupInfoRequestMessage, and OnInitializedCompleted
 * copies the reply into the string properties and reports success or failure through the stored
 * callback. The shared naturalGasSetupInfo object is filled during that load, so Save needs a
 * successful Initialized first. Save writes the parsed values back into that object and sends it
 * in a FillXAgaArrayGross1RequestMessage. Validation runs through the IDataErrorInfo indexer, with
 * per-property range checks whose messages come from resources for cultureID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.NaturalGasSetup
{
    public class AGA8GRossCharacterizationMethod1ViewModel : ViewModelBase,
        INaturalGasContext, IDataErrorInfo
    {
        #region Private Members

        /// <summary>
        /// Marks a stored field that has no value yet; on load, any field equal to it is shown as 0
        /// instead.
        /// </summary>
        private const double InitialValue = -999999;

        /// <summary>
        /// Set by Initialized and invoked once by OnInitializedCompleted, whether or not the load
        /// succeeded.
        /// </summary>
        private Action<Result> initNaturalGasContextCallback;

        private string realGasRelativeDensity;
        private string carbonDioxideMole;
        private string hydrogenMole;
        private string carbonMonoxideMole;
        private string volumetricGrossHeatingValue;
        private IFcwContext fcwContext;
        private NaturalGasSetupInfo naturalGasSetupInfo;
        private VolumetricGrossHeatingDataViewModel volumetricGrossHeatingData;
        /// <summary>
        /// Computed once in the constructor and used only when mapping the stored heating value
        /// unit during load.
        /// </summary>
        private readonly bool isJapanCurrentRegion;
        /// <summary>
        /// Selects the culture of every validation error message fetched from the Errors resources.
        /// </summary>
        private readonly int cultureID;

        #endregion

        #region Constructor
        public AGA8GRossCharacterizationMethod1ViewModel(int cultureID)
        {
            isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
            this.cultureID = cultureID;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Handles the reply to the request sent by Initialized and reports HasError = true unless
        /// a usable setup info came back.
        /// </summary>
        private void OnInitializedCompleted(List<FcwResponseMessage> responses)
        {
            // Starts as failed, so a null list, an empty list or a reply of another type all reach
            // the callback as errors.
            bool hasError = true;
            if (responses != null && responses.Count > 0)
            {
                // Only the first reply is read; if it is not a
                // GetNaturalGasSetupInfoResponseMessage, the cast yields null and the block is
                // skipped.
                var response = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
                if (response?.NaturalGasSetupInfo != null)
                {
                    this.naturalGasSetupInfo = response.NaturalGasSetupInfo;

                    // Converts with the current culture so that Save and the validators, which
                    // parse with that same culture, read it back unchanged; a stored value of
                    // -999999 appears as "0".
                    var carbonDioxideMole = this.naturalGasSetupInfo.CarbonDioxideMole == InitialValue ? 0 : this.naturalGasSetupInfo.CarbonDioxideMole;
                    this.CarbonDioxideMole = carbonDioxideMole.ToString(CultureInfo.CurrentCulture);

                    var carbonMonoxideMole = this.naturalGasSetupInfo.CarbonMonoxideMole == InitialValue ? 0 : this.naturalGasSetupInfo.CarbonMonoxideMole;
                    this.CarbonMonoxideMole = carbonMonoxideMole.ToString(CultureInfo.CurrentCulture);

                    var hydrogenMole = this.naturalGasSetupInfo.HydrogenMole == InitialValue ? 0 : this.naturalGasSetupInfo.HydrogenMole;
                    this.HydrogenMole = hydrogenMole.ToString(CultureInfo.CurrentCulture);

                    var realGasRelativeDensity = this.naturalGasSetupInfo.RealGasDensity == InitialValue ? 0 : this.naturalGasSetupInfo.RealGasDensity;
                    this.RealGasRelativeDensity = realGasRelativeDensity.ToString(CultureInfo.CurrentCulture);

                    var volumetricGrossHeatingValue = this.naturalGasSetupInfo.UI_VgHv == InitialValue ? 0 : this.naturalGasSetupInfo.UI_VgHv;
                    this.VolumetricGrossHeatingValue = volumetricGrossHeatingValue.ToString(CultureInfo.CurrentCulture);

                    // The unit is read as a number and kept as 0 when it still holds the no-value
                    // marker.
                    var unit = this.naturalGasSetupInfo.UI_VgHvUnit == InitialValue ? 0 : this.naturalGasSetupInfo.UI_VgHvUnit;
                    // In the Japan region a unit missing from the SI enum becomes None, which unit
                    // validation then rejects. Otherwise the unit is cast only if the general enum
                    // defines it; if neither branch applies, the unit already held by
                    // VolumetricGrossHeatingData stays in place.
                    if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.VolumetricGrossHeatingValueUnits), unit))
                    {
                        this.VolumetricGrossHeatingDataUnit = VolumetricGrossHeatingValueUnits.None;
                    }
                    else if (Enum.IsDefined(typeof(VolumetricGrossHeatingValueUnits), unit))
                    {
                        this.VolumetricGrossHeatingDataUnit = (VolumetricGrossHeatingValueUnits)unit;
                    }
                    // Success is set only after every field has been copied, so the callback sees
                    // false only when the form was fully loaded.
                    hasError = false;
                }
            }
            // The callback may be null; the loaded state stays in place even when no one is
            // notified.
            if (this.initNaturalGasContextCallback != null)
            {
                this.initNaturalGasContextCallback(new Result
                {
                    HasError = hasError
                });
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The unit lives inside VolumetricGrossHeatingData rather than in a field of this class,
        /// so reads and writes go through that object.
        /// </summary>
        [ValidateAttribute("VolumetricGrossHeatingDataUnit")]
        public VolumetricGrossHeatingValueUnits VolumetricGrossHeatingDataUnit
        {
            get
            {
                return VolumetricGrossHeatingData.DataValue.Unit;
            }
            set
            {
                VolumetricGrossHeatingData.DataValue.Unit = value;
                // Raised for the value as well, because a binding that re-reads it also re-runs
                // its range check, which depends on the unit.
                OnPropertyChanged("VolumetricGrossHeatingValue");
                OnPropertyChanged("VolumetricGrossHeatingDataUnit");
            }
        }

        /// <summary>
        /// Created lazily, so the getter never returns null; after null is assigned, the next read
        /// builds a fresh instance.
        /// </summary>
        public VolumetricGrossHeatingDataViewModel VolumetricGrossHeatingData
        {
            get
            {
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

        [ValidateAttribute("CarbonMonoxideMole")]
        public string CarbonMonoxideMole
        {
            get
            {
                return this.carbonMonoxideMole;
            }
            set
            {
                this.carbonMonoxideMole = value;
                OnPropertyChanged("CarbonMonoxideMole");
            }
        }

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
                OnPropertyChanged("HydrogenMole");
            }
        }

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
                OnPropertyChanged("VolumetricGrossHeatingValue");
            }
        }

        [ValidateAttribute("RealGasRelativeDensity")]
        public string RealGasRelativeDensity
        {
            get
            {
                return realGasRelativeDensity;
            }
            set
            {
                this.realGasRelativeDensity = value;
                OnPropertyChanged("RealGasRelativeDensity");
            }
        }

        [ValidateAttribute("CarbonDioxideMole")]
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

        public bool IsValid
        {
            get
            {
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The context and callback are stored before the request is sent, because
        /// OnInitializedCompleted and Save both rely on them.
        /// </summary>
        public void Initialized(IFcwContext ifcwContext, Action<Result> initializedCompleted)
        {
            this.fcwContext = ifcwContext;
            this.initNaturalGasContextCallback = initializedCompleted;
            var requests = new List<FcwRequestMessage>
            {
                new GetNaturalGasSetupInfoRequestMessage()
            };
            ifcwContext.UiDataAccessProxyAgent.ProcessMessage(requests, this.OnInitializedCompleted);
        }

        /// <summary>
        /// On an invalid form nothing is sent and the callback gets a generic error; otherwise the
        /// callback fires later, from the proxy's reply.
        /// </summary>
        public void Save(Action<Result> callback)
        {
            if (this.IsValid)
            {
                // Parses with the current culture, matching the validators, so text such as "0,6"
                // under a comma-decimal culture becomes 0.6.
                this.naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(this.RealGasRelativeDensity, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(this.CarbonDioxideMole, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.UI_VgHv = Convert.ToDouble(this.VolumetricGrossHeatingValue, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(this.HydrogenMole, CultureInfo.CurrentCulture);
                this.naturalGasSetupInfo.CarbonMonoxideMole = Convert.ToDouble(this.CarbonMonoxideMole, CultureInfo.CurrentCulture);
                // Keeps a standard copy in MJ/m³: the entered value is used as it is when the unit
                // is MegaJoulesPerCubicMeter; for any other unit it goes through the BTU/ft³ to
                // MJ/m³ conversion.
                this.naturalGasSetupInfo.UI_VgHvStandard = this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter ? this.naturalGasSetupInfo.UI_VgHv : FuelEfficiencyVolumeConversion.Convert_BTUCuFt_To_MJCuM(this.naturalGasSetupInfo.UI_VgHv);
                // Stores the enum as its integer, the same form that OnInitializedCompleted checks
                // with Enum.IsDefined on the next load.
                this.naturalGasSetupInfo.UI_VgHvUnit = (int)this.VolumetricGrossHeatingData.DataValue.Unit;
                var requests = new List<FcwRequestMessage>
                {
                    new FillXAgaArrayGross1RequestMessage(this.naturalGasSetupInfo)
                };
                this.fcwContext.UiDataAccessProxyAgent.ProcessMessage(requests,
                    (List<FcwResponseMessage> responses) =>
                    {
                        // The save counts as failed unless its own reply comes back: no reply,
                        // an error reply or an empty slot (the request failed in the DTM).
                        callback.Invoke(new Result { HasError = responses == null || responses.Count < 1 || !(responses[0] is FillXAgaArrayGross1ResponseMessage) });
                    });
            }
            else
            {
                callback.Invoke(new Result { HasError = true, Message = Resources.UnexceptedError });
            }
        }

        #endregion

        #region Validations

        /// <summary>
        /// Shared by every validator and overwritten on each indexer call, so it holds only the
        /// result for the property checked last.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// Called by data binding with a property name; it returns an empty string when that
        /// property is valid.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return this.PerformValidation(propertyName);
            }
        }

        private string PerformValidation(string propertyName)
        {
            // Cleared first so that a property which now passes does not inherit an earlier
            // message.
            this.Error = string.Empty;

            // The case names match the ValidateAttribute names on the properties; any other name
            // falls through and returns an empty string.
            switch (propertyName)
            {
                case "RealGasRelativeDensity":
                    ValidateRealGasRelativeDensity();
                    break;

                case "CarbonDioxideMole":
                    ValidateCarbonDioxideMole();
                    break;

                case "VolumetricGrossHeatingDataUnit":
                    // Only None is rejected here, which is the value set during load for a unit
                    // that the Japan region does not accept.
                    if (this.VolumetricGrossHeatingDataUnit == VolumetricGrossHeatingValueUnits.None)
                    {
                        this.Error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingInvalidUnitErrorMessage85", cultureID) as string;
                    }
                    break;

                case "VolumetricGrossHeatingValue":
                    ValidateVolumetricGrossHeatingValue();
                    break;

                case "HydrogenMole":
                    ValidateHydrogenMole();
                    break;

                case "CarbonMonoxideMole":
                    ValidateCarbonMonoxideMole();
                    break;
            }

            return this.Error;
        }

        /// <summary>
        /// Each validator follows the same order: empty text, then a parse failure, then the range.
        /// Each check returns early, so only one message is set.
        /// </summary>
        private void ValidateCarbonMonoxideMole()
        {
            if (string.IsNullOrEmpty(this.carbonMonoxideMole))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "CarbonMonoxideInvalidValueErrorMessage112", cultureID) as string;
                return;
            }

            double carbonMonoxideMoleValue;
            // NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding
            // spaces, but no group separators, so "1,000" fails in an en-US culture.
            bool result = double.TryParse(this.carbonMonoxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out carbonMonoxideMoleValue);

            if (!result)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            // Both bounds are inclusive: 3 passes and 3.01 fails.
            if (carbonMonoxideMoleValue < 0.00 || carbonMonoxideMoleValue > 3)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "CarbonMonoxideInvalidRangeErrorMessage113", cultureID) as string;
            }
        }

        private void ValidateHydrogenMole()
        {
            if (string.IsNullOrEmpty(this.hydrogenMole))
            {
                // Empty text gets a separate message from an out-of-range value, the one used
                // further down.
                this.Error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage86", cultureID) as string;
                return;
            }

            double hydrogenMoleValue;
            bool result = double.TryParse(this.hydrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out hydrogenMoleValue);

            if (!result)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            // The allowed range is 0 to 10 inclusive; a negative entry such as -0.5 fails.
            if (hydrogenMoleValue < 0.00 || hydrogenMoleValue > 10)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage87", cultureID) as string;
            }
        }

        private void ValidateVolumetricGrossHeatingValue()
        {
            if (string.IsNullOrEmpty(this.volumetricGrossHeatingValue))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingValueInvalidRangeErrorMessage82", cultureID) as string;
                return;
            }

            double volumetricGrossValue;
            bool result = double.TryParse(this.volumetricGrossHeatingValue, NumberStyles.Float, CultureInfo.CurrentCulture, out volumetricGrossValue);

            if (!result)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            // The range depends on the current unit: in MegaJoulesPerCubicMeter, 17.76 and 42.87
            // pass but 42.9 fails.
            if (VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter && (volumetricGrossValue < 17.76 || volumetricGrossValue > 42.87))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingValueInvalidRangeErrorMessage110", cultureID) as string;
                return;
            }

            // For BTUPerCubicMeter the range is 476.66 to 1150.59. Any other unit, including None,
            // gets no range check here, and None is caught by the unit validation instead.
            if (VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.BTUPerCubicMeter &&
                                                                         (volumetricGrossValue < 476.66 || volumetricGrossValue > 1150.59))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingValueInvalidRangeErrorMessage111", cultureID) as string;
            }
        }

        private void ValidateCarbonDioxideMole()
        {

            if (string.IsNullOrEmpty(this.carbonDioxideMole))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage80", cultureID) as string;
                return;
            }

            double carbonDioxideMoleValue;
            bool result = double.TryParse(this.carbonDioxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out carbonDioxideMoleValue);

            if (!result)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            // The allowed range is 0 to 30 inclusive, a wider range than those for hydrogen and
            // carbon monoxide.
            if (carbonDioxideMoleValue < 0.00 || carbonDioxideMoleValue > 30)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage81", cultureID) as string;
            }
        }

        private void ValidateRealGasRelativeDensity()
        {
            if (string.IsNullOrEmpty(this.realGasRelativeDensity))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "RealGasRelativeDensityInvalidValueErrorMessage78", cultureID) as string;
                return;
            }

            double realGasRelativeDensityValue;
            bool result = double.TryParse(this.realGasRelativeDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out realGasRelativeDensityValue);

            if (!result)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            // The lower bound is above zero, so the 0 shown for an unset density on load fails
            // until the user enters a value such as 0.6.
            if (realGasRelativeDensityValue < 0.554 || realGasRelativeDensityValue > 0.87)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "RealGasDensityInvalidRangeErrorMessage79", cultureID) as string;
            }
        }

        #endregion
    }
}
