/*
 * Loads, edits and saves five gas composition inputs (real gas relative density and the carbon
 * dioxide, nitrogen, hydrogen and carbon monoxide mole values), which are held as strings bound to
 * a view. Initialized sends a GetNaturalGasSetupInfo request through the context's proxy agent.
 * OnInitializedCompleted copies the returned NaturalGasSetupInfo into the string properties and
 * reports success or failure to the stored callback. The IDataErrorInfo indexer validates one
 * property at a time by name, parsing with the current culture and checking a fixed range. Save
 * checks IsValid, writes the parsed numbers back into the same NaturalGasSetupInfo and sends it in
 * a FillXAgaArrayGross2 request, so Initialized must have completed successfully first.
 */
namespace Welbetor.IA.Fcw.UI.NaturalGasSetup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    /// <summary>
    ///  AGA8 Gross ViewModel
    /// </summary>
    public class AGA8GRossCharacterizationMethod2ViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {
        /// <summary>
        /// Held from Initialized until the asynchronous load reply arrives; OnInitializedCompleted
        /// invokes it for that reply and skips it when it is null.
        /// </summary>
        private Action<Result> initNaturalGasContextCallback;
        private string realGasDensity;
        private string carbonDioxideMole;
        private string nitrogenMole;
        private string hydrogenMole;
        private string carbonMonoxideMole;
        /// <summary>
        /// Shared by every validation call: PerformValidation clears it and at most one Validate
        /// method sets it, so Error reports only the result of the most recent indexer lookup.
        /// </summary>
        private string error;
        private IFcwContext fcwContext;
        /// <summary>
        /// Set only from a successful load reply and reused by Save, so any fields of this object
        /// not edited here go back unchanged in the save request.
        /// </summary>
        private NaturalGasSetupInfo naturalGasSetupInfo;
        /// <summary>
        /// Selects the language of the error messages taken from the resources; parsing and
        /// formatting of the numbers use CultureInfo.CurrentCulture instead.
        /// </summary>
        private int cultureID;
        /// <summary>
        /// A stored value equal to this is treated as not set and shown as 0, for example a
        /// CarbonDioxideMole of -999999 appears as "0".
        /// </summary>
        private const double InitialValue = -999999;

        /// <summary>
        /// To validate the Carbon Monoxide
        /// </summary>
        [ValidateAttribute("CarbonMonoxideMole")]
        public string CarbonMonoxideMole
        {
            get
            {
                return this.carbonMonoxideMole;
            }

            // The setter stores any text, valid or not, and only raises the change notification;
            // checking happens later, when the view or IsValid queries the indexer.
            set
            {
                this.carbonMonoxideMole = value;
                this.OnPropertyChanged("CarbonMonoxideMole");
            }
        }

        /// <summary>
        /// To validate the Hydrogne
        /// </summary>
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
        /// To validate the nitrogen
        /// </summary>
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
        /// To validate the CarbonDioxide
        /// </summary>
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
        /// To validate the realGasDensity
        /// </summary>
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
        /// Initializes a new instance of the <see cref="AGA8GRossCharacterizationMethod2ViewModel"/> class.
        /// </summary>
        /// <param name="cultureID">culture Id</param>
        public AGA8GRossCharacterizationMethod2ViewModel(int cultureID)
        {
            this.cultureID = cultureID;
        }

        /// <summary>
        /// Validating the form
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Delegates to DataErrorInfoValidationUtil, passing this object; its result
                // decides whether Save sends anything at all.
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }

        /// <summary>
        /// To Initialize the View Model
        /// </summary>
        /// <param name="ifcwContext">IFcwContext object</param>
        /// <param name="initializedCompleted">Initialization callback</param>
        public void Initialized(IFcwContext ifcwContext, Action<Result> initializedCompleted)
        {
            this.fcwContext = ifcwContext;
            this.initNaturalGasContextCallback = initializedCompleted;
            // The reply is handled in OnInitializedCompleted, which expects the setup info as the
            // first response in the list.
            List<FcwRequestMessage> requestMessages = new List<FcwRequestMessage>();
            requestMessages.Add(new GetNaturalGasSetupInfoRequestMessage());
            fcwContext.UiDataAccessProxyAgent.ProcessMessage(requestMessages, this.OnInitializedCompleted);
        }

        /// <summary>
        /// Save the Natural Gas Setup Info
        /// </summary>
        /// <param name="callback">callback object</param>
        public void Save(Action<Interfaces.Result> callback)
        {
            if (this.IsValid)
            {
                this.naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(this.RealGasDensity);
                this.naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(this.CarbonDioxideMole);
                this.naturalGasSetupInfo.NitrogenMole = Convert.ToDouble(this.NitrogenMole);
                this.naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(this.HydrogenMole);
                this.naturalGasSetupInfo.CarbonMonoxideMole = Convert.ToDouble(this.CarbonMonoxideMole);

                List<FcwRequestMessage> requestMessages = new List<FcwRequestMessage>();
                // The same naturalGasSetupInfo instance received at load is sent, now carrying the
                // five edited values.
                requestMessages.Add(new FillXAgaArrayGross2RequestMessage(this.naturalGasSetupInfo));
                this.fcwContext.UiDataAccessProxyAgent.ProcessMessage(requestMessages, (responses) =>
                {
                    Result result = new Result();
                    // Success only when the save's own reply comes back; an empty slot (the request
                    // failed in the DTM) counts as a failed save.
                    result.HasError = responses == null || responses.Count < 1 || !(responses[0] is FillXAgaArrayGross2ResponseMessage);
                    callback.Invoke(result);
                });
            }
            else
            {
                // Invalid input sends no request; the callback runs at once with HasError set.
                Result result = new Result();
                result.HasError = true;
                callback.Invoke(result);
            }
        }

        private void OnInitializedCompleted(List<FcwResponseMessage> responses)
        {
            // Starts as an error and is cleared only when the first reply is a
            // GetNaturalGasSetupInfoResponseMessage with non-null info; a null or empty list or
            // another reply type leaves the properties untouched and reports HasError true.
            bool result = true;
            if (responses != null && responses.Count > 0)
            {
                GetNaturalGasSetupInfoResponseMessage responseMessage = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
                if (responseMessage != null && responseMessage.NaturalGasSetupInfo != null)
                {
                    this.naturalGasSetupInfo = responseMessage.NaturalGasSetupInfo;
                    // Each value goes through its property setter so bound controls are notified;
                    // the sentinel test is exact equality with InitialValue, so -999998 would be
                    // shown as it is.
                    this.CarbonDioxideMole = (this.naturalGasSetupInfo.CarbonDioxideMole == InitialValue ? 0 : this.naturalGasSetupInfo.CarbonDioxideMole).ToString(CultureInfo.CurrentCulture);
                    this.CarbonMonoxideMole = (this.naturalGasSetupInfo.CarbonMonoxideMole == InitialValue ? 0 : this.naturalGasSetupInfo.CarbonMonoxideMole).ToString(CultureInfo.CurrentCulture);
                    this.HydrogenMole = (this.naturalGasSetupInfo.HydrogenMole == InitialValue ? 0 : this.naturalGasSetupInfo.HydrogenMole).ToString(CultureInfo.CurrentCulture);
                    this.NitrogenMole = (this.naturalGasSetupInfo.NitrogenMole == InitialValue ? 0 : this.naturalGasSetupInfo.NitrogenMole).ToString(CultureInfo.CurrentCulture);
                    this.RealGasDensity = (this.naturalGasSetupInfo.RealGasDensity == InitialValue ? 0 : this.naturalGasSetupInfo.RealGasDensity).ToString(CultureInfo.CurrentCulture);
                    result = false;
                }
            }

            // Runs after a failed load as well, so a registered caller hears back either way.
            if (this.initNaturalGasContextCallback != null)
            {
                Result invokeResult = new Result();
                invokeResult.HasError = result;
                this.initNaturalGasContextCallback.Invoke(invokeResult);
            }
        }

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        public string Error
        {
            get
            {
                return this.error;
            }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                // Every lookup re-runs the validation for that name and also overwrites the shared
                // error field that Error returns.
                return this.PerformValidation(propertyName);
            }
        }

        private string PerformValidation(string propertyName)
        {
            // Cleared first so that a name with no rule, the default case, yields an empty string,
            // which IDataErrorInfo treats as no error.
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
                default:
                    break;
            }

            return this.error;
        }

        private void ValidateCarbonMonoxideMole()
        {
            // Each validator follows the same three steps and stops at the first failure: null or
            // empty text, then text that does not parse as a float in the current culture (sign,
            // decimal point and exponent allowed, no thousands separators), then a value outside
            // an inclusive range.
            if (string.IsNullOrEmpty(this.carbonMonoxideMole))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "CarbonMonoxideInvalidValueErrorMessage112", this.cultureID) as string;
                return;
            }

            double number;
            if (!double.TryParse(this.carbonMonoxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            // Inclusive range 0 to 3: "3" passes, while "3.01" fails with the range message.
            if (number < 0 || number > 3)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "CarbonMonoxideInvalidRangeErrorMessage113", this.cultureID) as string;
                return;
            }
        }

        private void ValidateHydrogenMole()
        {
            if (string.IsNullOrEmpty(this.hydrogenMole))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage86", this.cultureID) as string;
                return;
            }

            double number;
            if (!double.TryParse(this.hydrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            // Inclusive range 0 to 10: "10" passes, while "10.5" fails with the range message.
            if (number < 0 || number > 10)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage87", this.cultureID) as string;
                return;
            }
        }

        private void ValidateNitrogenMole()
        {
            if (string.IsNullOrEmpty(this.nitrogenMole))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "NitrogenInvalidRangeErrorMessage118", this.cultureID) as string;
                return;
            }

            double number;
            if (!double.TryParse(this.nitrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            // Inclusive range 0 to 50; "1e1" parses as 10 because exponents are allowed, and
            // passes.
            if (number < 0 || number > 50)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "NitrogenInvalidRangeErrorMessage119", this.cultureID) as string;
                return;
            }
        }

        private void ValidateCarbonDioxideMole()
        {
            if (string.IsNullOrEmpty(this.carbonDioxideMole))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage80", this.cultureID) as string;
                return;
            }

            double number;
            if (!double.TryParse(this.carbonDioxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            // Inclusive range 0 to 30; a negative value such as "-1" parses but fails here.
            if (number < 0 || number > 30)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage81", this.cultureID) as string;
                return;
            }
        }

        private void ValidateRealGasDensity()
        {
            if (string.IsNullOrEmpty(this.realGasDensity))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "RealGasRelativeDensityInvalidValueErrorMessage78", this.cultureID) as string;
                return;
            }

            double number;
            if (!double.TryParse(this.realGasDensity, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            // Unlike the mole values, this range does not start at zero: "0.554" and "0.87" pass,
            // but "0.5" fails, and so does the 0 shown for an unset InitialValue, so an unset
            // density must be edited before Save will send anything.
            if (number < 0.554 || number > 0.87)
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "RealGasDensityInvalidRangeErrorMessage79", this.cultureID) as string;
                return;
            }
        }
    }
}
