/*
 * A view model for a natural gas setup form that edits five gas values as text plus a unit for the
 * heating value. It loads stored values through an asynchronous message round trip and shows them
 * as culture-formatted strings. It checks each field through the IDataErrorInfo indexer, and on
 * save parses the text back into the loaded setup object and sends it in one request message. The
 * callers must run BeginInitialize and EndInitialize before BeginSave, because saving writes into
 * the setup object that initialization loads and uses the context it stores.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.UI.Common;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using System.Collections.Generic;
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;
using System.Globalization;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.Common;

namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// Implements INaturalGasContext for loading, Begin/EndSave for saving, and IDataErrorInfo so
    /// the bound view can show each field's message from the indexer.
    /// </summary>
    public class AGA8GRossCharacterizationMethod1ViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {
        #region ValidatedProperties

        /// <summary>
        /// Reads and writes the unit on the nested heating data object. It also raises a change for
        /// VolumetricGrossHeatingValue, because that value's allowed range depends on the unit and
        /// must be checked again.
        /// </summary>
        [Validate("VolumetricGrossHeatingDataUnit")]
        public VolumetricGrossHeatingValueUnits VolumetricGrossHeatingDataUnit
        {
            get { return this.VolumetricGrossHeatingData.DataValue.Unit; }
            set
            {
                this.VolumetricGrossHeatingData.DataValue.Unit = value;
                OnPropertyChanged("VolumetricGrossHeatingValue");
                OnPropertyChanged("VolumetricGrossHeatingDataUnit");
            }
        }

        /// <summary>
        /// The five string fields hold raw user text; they are parsed to doubles only in
        /// GetFillXAgaArrayGross1RequestMessage, after validation.
        /// </summary>
        private string realGasRelativeDensity;

        private string carbonDioxideMole;

        private string hydrogenMole;

        private string carbonMonoxideMole;

        private string volumetricGrossHeatingValue;

        /// <summary>
        /// Stored by BeginInitialize; EndInitialize, BeginSave and EndSave all call its proxy
        /// agent, so it must be set first.
        /// </summary>
        private IFcwContext fcwContext;

        /// <summary>
        /// Replaced with the loaded setup object in InitializeNaturalGasSetupInfo and later
        /// overwritten field by field when a save message is built.
        /// </summary>
        private NaturalGasSetupInfo naturalGasSetupInfo;

        private VolumetricGrossHeatingDataViewModel volumetricGrossHeatingData;

        /// <summary>
        /// Created on first read, so the unit property and the validators can read DataValue.Unit
        /// before any instance is assigned.
        /// </summary>
        public VolumetricGrossHeatingDataViewModel VolumetricGrossHeatingData
        {
            get
            {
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

        [Validate("CarbonMonoxideMole")]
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

        [Validate("HydrogenMole")]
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

        [Validate("VolumetricGrossHeatingValue")]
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

        [Validate("RealGasRelativeDensity")]
        public string RealGasRelativeDensity
        {
            get
            {
                return this.realGasRelativeDensity;
            }
            set
            {
                this.realGasRelativeDensity = value;
                OnPropertyChanged("RealGasRelativeDensity");
            }
        }

        [Validate("CarbonDioxideMole")]
        public string CarbonDioxideMole
        {
            get
            {
                return this.carbonDioxideMole;
            }
            set
            {
                this.carbonDioxideMole = value;
                OnPropertyChanged("CarbonDioxideMole");
            }
        }

        System.Action initNaturalGasContextCallback;
        /// <summary>
        /// Stored numbers equal to this value are shown as 0 when the form loads.
        /// </summary>
        const double InitialValue = -999999;
        #endregion ValidatedProperties

        #region INaturalGasContext Members
        bool isJapanCurrentRegion;
        /// <summary>
        /// The region is read once here, and InitializeNaturalGasSetupInfo uses it to choose how
        /// the stored unit is checked.
        /// </summary>
        public AGA8GRossCharacterizationMethod1ViewModel()
        {
            isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }
        /// <summary>
        /// Evaluated on each read, so it reflects the current text of every field.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }

        /// <summary>
        /// Sends a single request for the setup info; the response is read in EndInitialize with
        /// the same IAsyncResult.
        /// </summary>
        public IAsyncResult BeginInitialize(IFcwContext fcwContext, System.AsyncCallback callback, object asyncState)
        {
            this.fcwContext = fcwContext;

            var requestMessages = new List<FcwRequestMessage>();

            requestMessages.Add(new GetNaturalGasSetupInfoRequestMessage());

            return this.fcwContext.UiDataAccessProxyAgent.BeginProcessMessage(requestMessages, callback, asyncState);
        }

        /// <summary>
        /// Any exception from EndProcessMessage is not caught here and goes to the caller.
        /// </summary>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            IEnumerable<FcwResponseMessage> responseMessages = null;

            responseMessages = fcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
            InitializeNaturalGasSetupInfo(responseMessages);

        }

       #endregion INaturalGasContext Members

        #region ISaveable Members

        /// <summary>
        /// Builds the save message from the current field text. A null message means the error
        /// field was not empty, and that case throws instead of sending.
        /// </summary>
        public IAsyncResult BeginSave(System.AsyncCallback callback, object asyncState)
        {
            FillXAgaArrayGross1RequestMessage fillXAgaArrayGross1RequestMessage = GetFillXAgaArrayGross1RequestMessage();

            if (fillXAgaArrayGross1RequestMessage != null)
            {
                var requestMessages = new List<FcwRequestMessage> { fillXAgaArrayGross1RequestMessage };

               return  fcwContext.UiDataAccessProxyAgent.BeginProcessMessage(requestMessages, callback, asyncState);
            }
            throw new InvalidOperationException("Validation Error");
        }

        /// <summary>
        /// There are three outcomes. If EndProcessMessage throws, the result has HasError and the
        /// exception text. If one or more responses come back, the result is a new Result with no
        /// message set. If the response list is empty or null and nothing was thrown, the method
        /// returns null.
        /// </summary>
        public Result EndSave(IAsyncResult asyncResult)
        {
            IEnumerable<FcwResponseMessage> responseMessages = null;
            Result result = null;
            try
            {
                responseMessages = fcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);

            }
            catch (Exception e)
            {
                result = new Result()
                {
                    HasError = true,
                    Message = e.Message
                };
            }

            // This check runs after the catch, but in the catch path responseMessages is still
            // null, so the error result is kept.
            if (responseMessages != null && responseMessages.Count() > 0)
            {
                result = new Result();
            }

            return result;
        }
        #endregion ISaveable Members

        /// <summary>
        /// Copies the parsed field values into naturalGasSetupInfo and wraps it in a request. It
        /// returns null when the error field is not empty.
        /// </summary>
        private FillXAgaArrayGross1RequestMessage GetFillXAgaArrayGross1RequestMessage()
        {
            // The error field holds only the message from the most recent indexer call, which
            // checks a single property.
            if (string.IsNullOrEmpty(error))
            {
                // The parse uses the same current culture as validation and display, so in a
                // culture with a comma decimal separator "0,5" becomes 0.5.
                naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(this.realGasRelativeDensity, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(this.carbonDioxideMole, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.UI_VgHv = Convert.ToDouble(this.volumetricGrossHeatingValue, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(this.hydrogenMole, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.CarbonMonoxideMole = Convert.ToDouble(this.carbonMonoxideMole, CultureInfo.CurrentCulture);
                // The standard value is in megajoules per cubic metre. With the MJ unit, a value
                // of 38.5 is stored as 38.5; any other unit, None included, goes through the
                // BTU-per-cubic-foot to MJ-per-cubic-metre conversion.
                naturalGasSetupInfo.UI_VgHvStandard = this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter ? naturalGasSetupInfo.UI_VgHv : FuelEfficiencyVolumeConversion.Convert_BTUCuFt_To_MJCuM(naturalGasSetupInfo.UI_VgHv);
                // The unit is stored as its integer enum value; InitializeNaturalGasSetupInfo
                // casts it back on load.
                naturalGasSetupInfo.UI_VgHvUnit = (int)this.VolumetricGrossHeatingData.DataValue.Unit;

                return new FillXAgaArrayGross1RequestMessage(naturalGasSetupInfo);
            }
            return null;
        }

        /// <summary>
        /// Fills the text fields and the unit from the loaded setup. A null or empty response list,
        /// or a first response of another type, leaves the form unchanged.
        /// </summary>
        void InitializeNaturalGasSetupInfo(IEnumerable<FcwResponseMessage> responses)
        {
            if (responses != null && responses.Count() > 0)
            {
                // Only the first response is examined; any further responses are ignored.
                GetNaturalGasSetupInfoResponseMessage getNaturalGasSetupInfoResponseMessage = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
                if (getNaturalGasSetupInfoResponseMessage != null && getNaturalGasSetupInfoResponseMessage.NaturalGasSetupInfo != null)
                {
                    naturalGasSetupInfo = getNaturalGasSetupInfoResponseMessage.NaturalGasSetupInfo;

                    // For example, a stored CarbonDioxideMole of -999999 is shown as "0", and a
                    // stored 1.2 is shown as "1.2" in an invariant-like culture.
                    double carbonDioxideValue = naturalGasSetupInfo.CarbonDioxideMole == InitialValue ? 0 : naturalGasSetupInfo.CarbonDioxideMole;
                    CarbonDioxideMole = carbonDioxideValue.ToString(CultureInfo.CurrentCulture);

                    double carbonMonoxideMoleValue = naturalGasSetupInfo.CarbonMonoxideMole == InitialValue ? 0 : naturalGasSetupInfo.CarbonMonoxideMole;
                    CarbonMonoxideMole = carbonMonoxideMoleValue.ToString(CultureInfo.CurrentCulture);

                    double hydrogenMoleValue = naturalGasSetupInfo.HydrogenMole == InitialValue ? 0 : naturalGasSetupInfo.HydrogenMole;
                    HydrogenMole = hydrogenMoleValue.ToString(CultureInfo.CurrentCulture);

                    double realGasDensityValue = naturalGasSetupInfo.RealGasDensity == InitialValue ? 0 : naturalGasSetupInfo.RealGasDensity;
                    RealGasRelativeDensity = realGasDensityValue.ToString(CultureInfo.CurrentCulture);

                    // This local shadows the field of the same name; the property setter below is
                    // what updates the field and raises the change.
                    double volumetricGrossHeatingValue = naturalGasSetupInfo.UI_VgHv == InitialValue ? 0 : naturalGasSetupInfo.UI_VgHv;
                    VolumetricGrossHeatingValue = volumetricGrossHeatingValue.ToString(CultureInfo.CurrentCulture);

                    // In the Japan region, a stored unit not defined in the SI enum becomes None,
                    // which then fails the unit check. Elsewhere, and in Japan when the SI enum
                    // defines it, a unit defined in the general enum is cast back. A value defined
                    // in neither enum leaves the current unit unchanged.
                    if (isJapanCurrentRegion && !Enum.IsDefined(typeof(Fcw.Datatypes.Units.SI.VolumetricGrossHeatingValueUnits), naturalGasSetupInfo.UI_VgHvUnit))
                    {
                        VolumetricGrossHeatingDataUnit = VolumetricGrossHeatingValueUnits.None;
                    }
                    else if (Enum.IsDefined(typeof(VolumetricGrossHeatingValueUnits), naturalGasSetupInfo.UI_VgHvUnit))
                    {
                        VolumetricGrossHeatingDataUnit = (VolumetricGrossHeatingValueUnits)naturalGasSetupInfo.UI_VgHvUnit;
                    }
                }

            }
        }

        #region IDataErrorInfo Members

        public string Error
        {
            get { return error; }
        }

        /// <summary>
        /// Called by the binding with a property name. It returns an empty string when the value is
        /// valid or the name has no case below.
        /// </summary>
        public string this[string propertyName]
        {
            get { return this.PerformValidation(propertyName); }
        }

        /// <summary>
        /// Shared by PerformValidation and every Validate method, which write to it instead of
        /// returning a message.
        /// </summary>
        private string error;

        /// <summary>
        /// Each call resets error and then runs at most one check. So Error and the save path see
        /// only the result for the last property asked about.
        /// </summary>
        private string PerformValidation(string propertyName)
        {
            // Without this reset, a message from an earlier property would remain after a valid
            // one is checked.
            error = String.Empty;

            switch (propertyName)
            {
                case "RealGasRelativeDensity":
                    this.ValidateRealGasRelativeDensity();
                    break;

                case "CarbonDioxideMole":
                    this.ValidateCarbonDioxideMole();
                    break;

                // None is the only rejected unit; it is what InitializeNaturalGasSetupInfo assigns
                // when a Japan-region unit is not recognised.
                case "VolumetricGrossHeatingDataUnit":
                    if (VolumetricGrossHeatingDataUnit == VolumetricGrossHeatingValueUnits.None)
                    {
                       error = Errors.VolumetricGrossHeatingInvalidUnitErrorMessage85;
                    }
                    break;

                case "VolumetricGrossHeatingValue":
                    this.ValidateVolumetricGrossHeatingValue();
                    break;

                case "HydrogenMole":
                    this.ValidateHydrogenMole();
                    break;

                case "CarbonMonoxideMole":
                    this.ValidateCarbonMonoxideMole();
                    break;

            }

            return error;
        }

        /// <summary>
        /// Each field is checked in three steps: empty text, text that does not parse, and a parsed
        /// value outside the constant range. For example, "abc" gives InvalidValueErrorMessage20,
        /// and a number outside COMOLE_MIN to COMOLE_MAX gives the range message.
        /// </summary>
        private void ValidateCarbonMonoxideMole()
        {
            if (string.IsNullOrEmpty(this.carbonMonoxideMole))
            {
                error = Errors.CarbonMonoxideInvalidValueErrorMessage112;
            }
            else
            {
                double parseValue;
                if (!double.TryParse(this.carbonMonoxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out parseValue))
                {
                    error = Errors.InvalidValueErrorMessage20;
                }
                else if (parseValue < Constants.COMOLE_MIN || parseValue > Constants.COMOLE_MAX)
                {
                    error = Errors.CarbonMonoxideInvalidRangeErrorMessage113;
                }
            }
        }

        /// <summary>
        /// The empty case and the out-of-range case use two different hydrogen range messages.
        /// </summary>
        private void ValidateHydrogenMole()
        {
            if (string.IsNullOrEmpty(this.hydrogenMole))
            {
                error = Errors.HydrogenInvalidRangeErrorMessage86;
            }
            else
            {
                double parseValue;
                if (!double.TryParse(this.hydrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out parseValue))
                {
                    error = Errors.InvalidValueErrorMessage20;
                }
                else if (parseValue < Constants.H2MOLE_MIN || parseValue > Constants.H2MOLE_MAX)
                {
                    error = Errors.HydrogenInvalidRangeErrorMessage87;
                }
            }
        }

        /// <summary>
        /// The range applied depends on the current unit. With a unit other than MJ per cubic metre
        /// or BTUPerCubicMeter, any number that parses is accepted.
        /// </summary>
        private void ValidateVolumetricGrossHeatingValue()
        {
            if (string.IsNullOrEmpty(this.volumetricGrossHeatingValue))
            {
                error = Fcw.Resource.Properties.Errors.VolumetricGrossHeatingValueInvalidRangeErrorMessage82;
            }
            else
            {
                double parseValue;
                if (!double.TryParse(this.volumetricGrossHeatingValue, NumberStyles.Float, CultureInfo.CurrentCulture, out parseValue))
                {
                    error = Errors.InvalidValueErrorMessage20;
                    // This returns early so that an unparsed value is never compared against
                    // either range.
                    return;
                }

                // The MJ bounds apply only with the MJ unit; a value valid in one unit can fail in
                // the other, which is why changing the unit raises this property again.
                if (this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter)
                {
                    if (parseValue < Constants.VOLGRHV_MIN_MJ || parseValue > Constants.VOLGRHV_MAX_MJ)
                    {
                        error = Errors.VolumetricGrossHeatingValueInvalidRangeErrorMessage110;
                        return;
                    }
                }
                if (this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.BTUPerCubicMeter)
                {
                    if (parseValue < Constants.VOLGRHV_MIN_BTU || parseValue > Constants.VOLGRHV_MAX_BTU)
                    {
                        error = Errors.VolumetricGrossHeatingValueInvalidRangeErrorMessage111;
                        return;
                    }
                }
                
            }
        }

        /// <summary>
        /// Empty text gives the carbon dioxide range message 80; a number outside CO2MOLE_MIN to
        /// CO2MOLE_MAX gives message 81.
        /// </summary>
        private void ValidateCarbonDioxideMole()
        {
            if (string.IsNullOrEmpty(this.carbonDioxideMole))
            {
                error = Fcw.Resource.Properties.Errors.CarbonDioxideInvalidRangeErrorMessage80;
            }
            else
            {
                double parseValue;
                if (!double.TryParse(this.carbonDioxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out parseValue))
                {
                    error = Errors.InvalidValueErrorMessage20;
                }
                else if (parseValue < Constants.CO2MOLE_MIN || parseValue > Constants.CO2MOLE_MAX)
                {
                    error = Fcw.Resource.Properties.Errors.CarbonDioxideInvalidRangeErrorMessage81;
                }
            }
        }

        /// <summary>
        /// The text is checked against REALGASDENS_MIN and REALGASDENS_MAX. On save it is written
        /// to RealGasDensity in the setup object.
        /// </summary>
        private void ValidateRealGasRelativeDensity()
        {
            if (string.IsNullOrEmpty(this.realGasRelativeDensity))
            {
                error = Fcw.Resource.Properties.Errors.RealGasRelativeDensityInvalidValueErrorMessage78;
            }
            else
            {
                double parseValue;
                if (!double.TryParse(this.realGasRelativeDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out parseValue))
                {
                    error = Errors.InvalidValueErrorMessage20;
                }
                else if (parseValue < Constants.REALGASDENS_MIN || parseValue > Constants.REALGASDENS_MAX)
                {
                    error = Fcw.Resource.Properties.Errors.RealGasDensityInvalidRangeErrorMessage79;
                }
            }
        }

        #endregion IDataErrorInfo Members
    }
}
