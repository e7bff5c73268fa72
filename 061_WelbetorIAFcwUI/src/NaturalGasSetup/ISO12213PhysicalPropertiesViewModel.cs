/*
 * Loads natural gas setup values through the context's data access proxy, shows four of them
 * (relative density, carbon dioxide and hydrogen mole values, and volumetric gross heating value
 * with its unit) as editable text, checks each against fixed ranges, and sends them back in a fill
 * request. Initialized sends a setup request, and OnInitializedCompleted copies the reply into the
 * text properties. The IDataErrorInfo indexer routes each property name to a range check that
 * writes the shared error field. Save depends on a prior successful load, because it writes into
 * the setup object that the load stored.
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
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Fcw.UI.NaturalGasSetup
{
    public class ISO12213PhysicalPropertiesViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {
        /// <summary>
        /// Stored values equal to this sentinel are shown as 0 on load; for example, a
        /// RealGasDensity of -999999 appears as "0".
        /// </summary>
        private const double InitialValue = -999999;

        /// <summary>
        /// Set in Initialized and invoked once when the load reply arrives, whether or not the load
        /// succeeded.
        /// </summary>
        private Action<Result> initNaturalGasContextCallback;

        /// <summary>
        /// Inputs are kept as raw text so that entries which cannot be parsed stay visible and are
        /// reported by validation rather than lost. They are parsed with the current culture.
        /// </summary>
        private string realGasDensity;
        private string carbonDioxideMole;
        private string hydrogenMole;
        private string volumetricGrossHeatingValue;
        private VolumetricGrossHeatingDataViewModel volumetricGrossHeatingData;
        private IFcwContext fcwContext;
        /// <summary>
        /// Stays null until a load reply carries setup data; Save writes the edited values into
        /// this same object and sends it back.
        /// </summary>
        private NaturalGasSetupInfo naturalGasSetupInfo = null;
        /// <summary>
        /// Cleared and rewritten by every PerformValidation call, so Error reflects only the most
        /// recently checked property.
        /// </summary>
        private string error;
        /// <summary>
        /// Read once at construction; it only changes how an unknown stored unit is handled on
        /// load.
        /// </summary>
        private bool isJapanCurrentRegion;
        /// <summary>
        /// Passed to every error message lookup so that messages follow this culture.
        /// </summary>
        private int cultureID;

        /// <summary>
        /// The unit lives in the nested data view model. The setter also raises a change for the
        /// value, because the value's allowed range depends on the unit: 30 passes the 20–48 range
        /// but fails the 536.78–1288.28 range.
        /// </summary>
        [ValidateAttribute("VolumetricGrossHeatingDataUnit")]
        public VolumetricGrossHeatingValueUnits VolumetricGrossHeatingDataUnit
        {
            get { return this.VolumetricGrossHeatingData.DataValue.Unit; }
            set
            {
                this.VolumetricGrossHeatingData.DataValue.Unit = value;
                this.OnPropertyChanged("VolumetricGrossHeatingValue");
                this.OnPropertyChanged("VolumetricGrossHeatingDataUnit");
            }
        }

        /// <summary>
        /// Created lazily so the unit getter and the value check never read a null instance.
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

        [ValidateAttribute("VolumetricGrossHeatingValue")]
        public string VolumetricGrossHeatingValue
        {
            get { return volumetricGrossHeatingValue; }
            set
            {
                volumetricGrossHeatingValue = value;
                this.OnPropertyChanged("VolumetricGrossHeatingValue");
            }
        }

        [ValidateAttribute("HydrogenMole")]
        public string HydrogenMole
        {
            get { return hydrogenMole; }
            set
            {
                hydrogenMole = value;
                this.OnPropertyChanged("HydrogenMole");
            }
        }

        [ValidateAttribute("CarbonDioxideMole")]
        public string CarbonDioxideMole
        {
            get { return carbonDioxideMole; }
            set
            {
                carbonDioxideMole = value;
                this.OnPropertyChanged("CarbonDioxideMole");
            }
        }

        [ValidateAttribute("RealGasDensity")]
        public string RealGasDensity
        {
            get { return realGasDensity; }
            set
            {
                realGasDensity = value;
                this.OnPropertyChanged("RealGasDensity");
            }
        }

        public ISO12213PhysicalPropertiesViewModel(int cultureID)
            : base()
        {
            isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
            this.cultureID = cultureID;
        }

        #region INaturalGasContext Members

        /// <summary>
        /// Check valid
        /// </summary>
        public bool IsValid
        {
            // Computed on each read, so it reflects the current text rather than a cached result.
            get { return DataErrorInfoValidationUtil.Validate(this).IsValid; }
        }

        /// <summary>
        /// Initialized
        /// </summary>
        /// <param name="ifcwContext">Tool pane context</param>
        /// <param name="initializedCompleted">Async completed initialized process</param>
        public void Initialized(IFcwContext ifcwContext, Action<Result> initializedCompleted)
        {
            // The context and callback are stored before sending because the reply handler uses
            // both.
            fcwContext = ifcwContext;

            initNaturalGasContextCallback = initializedCompleted;

            List<FcwRequestMessage> requests = new List<FcwRequestMessage>();
            requests.Add(new GetNaturalGasSetupInfoRequestMessage());

            // The reply is handled by OnInitializedCompleted.
            fcwContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnInitializedCompleted);
        }

        /// <summary>
        /// Save data
        /// </summary>
        /// <param name="callback">Async completed save data</param>
        public void Save(Action<Result> callback)
        {
            // Invalid input returns an error result without sending anything.
            if (this.IsValid)
            {
                naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(RealGasDensity);
                naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(CarbonDioxideMole);
                naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(HydrogenMole);

                naturalGasSetupInfo.UI_VgHv = Convert.ToDouble(VolumetricGrossHeatingValue);
                // The unit is stored as its integer enum value, which the load maps back only if
                // it is a defined member.
                naturalGasSetupInfo.UI_VgHvUnit = (int)volumetricGrossHeatingData.DataValue.Unit;

                // A second copy of the value is kept in megajoules per cubic meter. It is copied
                // as is when that is the chosen unit; any other unit goes through the conversion.
                naturalGasSetupInfo.UI_VgHvStandard = volumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter ? naturalGasSetupInfo.UI_VgHv : FuelEfficiencyVolumeConversion.Convert_BTUCuFt_To_MJCuM(naturalGasSetupInfo.UI_VgHv);

                List<FcwRequestMessage> request = new List<FcwRequestMessage>();
                request.Add(new FillXAgaArrayIsoRequestMessage(naturalGasSetupInfo));

                // Success requires the first reply to be the fill response; a null or empty list,
                // or any other message type, reports an error.
                fcwContext.UiDataAccessProxyAgent.ProcessMessage(request, (responses) =>
                {
                    // A response list that is null or empty, or whose slot is not the save's own reply (the
                    // request failed in the DTM), counts as a failed save.
                    callback.Invoke(new Result()
                        {
                            HasError = responses == null || responses.Count < 1 || !(responses[0] is FillXAgaArrayIsoResponseMessage),
                        });
                });
            }
            else
            {
                callback.Invoke(new Result() { HasError = true });
            }
        }

        private void OnInitializedCompleted(List<FcwResponseMessage> responses)
        {
            // Starts as failed and becomes false only when the first reply carries setup data.
            var hasError = true;
            if (responses != null && responses.Count > 0)
            {
                // Only the first reply is examined; a different message type there makes the cast
                // yield null.
                var getNaturalGasSetupInfoResponseMessage = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
                if (getNaturalGasSetupInfoResponseMessage != null
                    && getNaturalGasSetupInfoResponseMessage.NaturalGasSetupInfo != null)
                {
                    naturalGasSetupInfo = getNaturalGasSetupInfoResponseMessage.NaturalGasSetupInfo;

                    // Each value is formatted with the current culture so that validation and Save
                    // parse it back the same way.
                    var realGasDensity = naturalGasSetupInfo.RealGasDensity == InitialValue ? 0 : naturalGasSetupInfo.RealGasDensity;
                    this.RealGasDensity = realGasDensity.ToString(CultureInfo.CurrentCulture);

                    var carbonDioxideMole = naturalGasSetupInfo.CarbonDioxideMole == InitialValue ? 0 : naturalGasSetupInfo.CarbonDioxideMole;
                    this.CarbonDioxideMole = carbonDioxideMole.ToString(CultureInfo.CurrentCulture);

                    var hydrogenMole = naturalGasSetupInfo.HydrogenMole == InitialValue ? 0 : naturalGasSetupInfo.HydrogenMole;
                    this.HydrogenMole = hydrogenMole.ToString(CultureInfo.CurrentCulture);

                    var volumetricGrossHeatingValue = naturalGasSetupInfo.UI_VgHv == InitialValue ? 0 : naturalGasSetupInfo.UI_VgHv;
                    this.VolumetricGrossHeatingValue = volumetricGrossHeatingValue.ToString(CultureInfo.CurrentCulture);

                    // In the Japan region, a stored unit that is not defined in the SI enum
                    // becomes None. None fails the unit check, so the user must choose a unit
                    // before saving.
                    if (isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.VolumetricGrossHeatingValueUnits), naturalGasSetupInfo.UI_VgHvUnit))
                    {
                        this.VolumetricGrossHeatingDataUnit = VolumetricGrossHeatingValueUnits.None;
                    }
                    else if (Enum.IsDefined(typeof(VolumetricGrossHeatingValueUnits), naturalGasSetupInfo.UI_VgHvUnit))
                    {
                        this.VolumetricGrossHeatingDataUnit = (VolumetricGrossHeatingValueUnits)naturalGasSetupInfo.UI_VgHvUnit;
                    }
                    hasError = false;
                }
            }

            // Runs on failure as well, so the caller always gets a result once the reply arrives.
            if (null != initNaturalGasContextCallback)
            {
                initNaturalGasContextCallback.Invoke(new Result() { HasError = hasError });
            }
        }
        #endregion

        #region IDataErrorInfo Members

        public string Error
        {
            get { return error; }
        }

        /// <summary>
        /// Each read reruns validation for the named property and overwrites Error as a side
        /// effect.
        /// </summary>
        public string this[string propertyName]
        {
            get { return this.PerformValidation(propertyName); }
        }

        #endregion

        #region Helper

        /// <summary>
        /// Names not listed below leave the error empty, which counts as valid.
        /// </summary>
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
                    if (this.VolumetricGrossHeatingDataUnit == VolumetricGrossHeatingValueUnits.None)
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingInvalidUnitErrorMessage85", cultureID) as string;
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
        /// Checks run in order: empty text, then parsing, then the range 0 to 10 inclusive. "abc"
        /// gets the generic invalid-value message, and "10.5" gets the range message.
        /// </summary>
        private void ValidateHydrogenMole()
        {
            if (string.IsNullOrEmpty(this.hydrogenMole))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage86", cultureID) as string;
                return;
            }

            double value;
            bool isValidHydrogenMole = double.TryParse(this.hydrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
            if (!isValidHydrogenMole)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (value < 0.0 || value > 10.0)
                this.error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage87", cultureID) as string;
        }

        /// <summary>
        /// The range check depends on the unit: 20 to 48 for megajoules per cubic meter and 536.78
        /// to 1288.28 for the BTU unit. Any other unit, including None, skips the range check, so
        /// only empty or unparsable text fails.
        /// </summary>
        private void ValidateVolumetricGrossHeatingValue()
        {
            if (string.IsNullOrEmpty(this.volumetricGrossHeatingValue))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingValueInvalidRangeErrorMessage82", cultureID) as string;
                return;
            }

            double value;
            bool isValidVolumetricGrossHeatingValue = double.TryParse(this.volumetricGrossHeatingValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
            if (!isValidVolumetricGrossHeatingValue)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter)
            {
                if (value < 20.00 || value > 48.00)
                {
                    this.error =
                        ResourceUtil.GetResource(typeof(Errors),
                                                     "IsoVolumetricGrossHeatingValueInvalidRangeErrorMessage83",
                                                     cultureID) as string;
                    return;
                }
            }

            if (VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.BTUPerCubicMeter)
            {
                if (value < 536.78 || value > 1288.28)
                    this.error = ResourceUtil.GetResource(typeof(Errors), "IsoVolumetricGrossHeatingValueInvalidRangeErrorMessage84", cultureID) as string;
            }
        }

        /// <summary>
        /// Same order as the hydrogen check, with an allowed range of 0 to 30 inclusive; "31" fails
        /// the range check.
        /// </summary>
        private void ValidateCarbonDioxideMole()
        {
            if (string.IsNullOrEmpty(this.carbonDioxideMole))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage80", cultureID) as string;
                return;
            }

            double value;
            bool isValidCarbonDioxideMole = double.TryParse(this.carbonDioxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
            if (!isValidCarbonDioxideMole)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (value < 0.0 || value > 30)
                this.error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage81", cultureID) as string;
        }

        /// <summary>
        /// Same order, with the range 0.55 to 0.9 inclusive. "0.6" passes, while a loaded sentinel
        /// shown as "0" fails until it is edited.
        /// </summary>
        private void ValidateRealGasDensity()
        {
            if (string.IsNullOrEmpty(this.realGasDensity))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "RealGasRelativeDensityInvalidValueErrorMessage78", cultureID) as string;
                return;
            }

            double value;
            bool isValidRealGasDensity = double.TryParse(this.realGasDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
            if (!isValidRealGasDensity)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (value < 0.55 || value > 0.9)
                this.error = ResourceUtil.GetResource(typeof(Errors), "IsoRealGasDensityInvalidRangeErrorMessage114", cultureID) as string;
        }
        #endregion
    }
}
