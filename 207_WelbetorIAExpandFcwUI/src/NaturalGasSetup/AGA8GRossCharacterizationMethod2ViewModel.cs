/*
 * Loads the natural gas setup record through the UI data-access proxy and shows five of its fields
 * as strings formatted for the current culture: real gas density and the carbon dioxide, nitrogen,
 * hydrogen and carbon monoxide mole values. The fields are validated through IDataErrorInfo, and
 * Save writes them back into the same record and sends it in a fill request. Initialized must run
 * first, because it stores the context and the callback, and its completion handler keeps the
 * NaturalGasSetupInfo that Save later changes and sends. The text fields are parsed only in the
 * validators and in Save, both with the current culture, and results reach the caller only through
 * callbacks.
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
using Welbetor.IA.Fcw.Datatypes.Units.SI;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.NaturalGasSetup
{
    ///<summary>
    /// The ViewModel class for wrapping Natural Gas AGA8 Gross Characterization Method 2 view.
    ///</summary>
    public class AGA8GRossCharacterizationMethod2ViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {         
        /// <summary>
        /// Culture passed to ResourceUtil for every validation message lookup; number formatting
        /// and parsing use CultureInfo.CurrentCulture instead.
        /// </summary>
        private int cultureID;

        #region Private Field
        /// <summary>
        /// Marks a stored value as unset; on load any field equal to it is shown as 0.
        /// </summary>
        private const double InitialValue = -999999d;        
        /// <summary>
        /// Stored by Initialized and invoked from OnInitializedCompleted, whether the load
        /// succeeded or failed.
        /// </summary>
        private Action<Result> initNaturalGasContextCallback;        
        private string realGasDensity;
        private string carbonDioxideMole;
        private string nitrogenMole;
        private string hydrogenMole;
        private string carbonMonoxideMole;
        private IFcwContext fcwContext;
        /// <summary>
        /// Assigned only when the load reply carries a record; Save changes this same instance in
        /// place and sends it.
        /// </summary>
        private NaturalGasSetupInfo naturalGasSetupInfo;  
        #endregion  

        #region Constructor

        /// <summary>
        /// Default Constructor for AGA8GRossCharacterizationMethod2ViewModel.
        /// </summary>
        public AGA8GRossCharacterizationMethod2ViewModel(int cultureID)
        {
            this.cultureID = cultureID;
        }
        #endregion
             
        /// <summary>
        /// Handles the reply to the setup-info request. Only the first response is examined, and it
        /// must be a GetNaturalGasSetupInfoResponseMessage with a non-null record; otherwise no
        /// field changes and the callback gets HasError true. The callback runs after the
        /// properties are set, so on success the caller sees the fields already populated.
        /// </summary>
        private void OnInitializedCompleted(List<FcwResponseMessage> responses)
        {
            bool hasError = true;
            if (responses != null && responses.Count > 0)
            {
                var response = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
                if (response != null && response.NaturalGasSetupInfo != null)
                {
                    naturalGasSetupInfo = response.NaturalGasSetupInfo;
                    // Each value goes through its property setter so bound views are notified. A
                    // stored sentinel becomes "0", which is inside every mole range but below the
                    // density minimum of 0.554, so an unset density must be edited before Save can
                    // succeed.
                    CarbonDioxideMole = (naturalGasSetupInfo.CarbonDioxideMole == InitialValue ? 0 : naturalGasSetupInfo.CarbonDioxideMole).ToString(CultureInfo.CurrentCulture);
                    CarbonMonoxideMole = (naturalGasSetupInfo.CarbonMonoxideMole == InitialValue ? 0 : naturalGasSetupInfo.CarbonMonoxideMole).ToString(CultureInfo.CurrentCulture);
                    HydrogenMole = (naturalGasSetupInfo.HydrogenMole == InitialValue ? 0 : naturalGasSetupInfo.HydrogenMole).ToString(CultureInfo.CurrentCulture);
                    NitrogenMole = (naturalGasSetupInfo.NitrogenMole == InitialValue ? 0 : naturalGasSetupInfo.NitrogenMole).ToString(CultureInfo.CurrentCulture);
                    RealGasDensity = (naturalGasSetupInfo.RealGasDensity == InitialValue ? 0 : naturalGasSetupInfo.RealGasDensity).ToString(CultureInfo.CurrentCulture);
                    hasError = false;
                }
            }

            // A null callback is allowed; the fields are still loaded.
            if (this.initNaturalGasContextCallback != null)
            {
                this.initNaturalGasContextCallback(new Result { HasError = hasError });
            }
        }
       
        #region Properties
        ///<summary>
        /// Carbon Monoxide Mole property.
        /// </summary>
        [Fcw.UI.Common.Attributes.Validate("CarbonMonoxideMole")]
        public string CarbonMonoxideMole
        {
            get
            {
                return this.carbonMonoxideMole;
            }

            set
            {
                // The setter neither parses nor checks; validation happens only when the indexer
                // is queried.
                carbonMonoxideMole = value;
                this.OnPropertyChanged("CarbonMonoxideMole");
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
                this.OnPropertyChanged("HydrogenMole");
            }
        }

        ///<summary>
        /// Nitrogen Mole property.
        /// </summary>
        [Fcw.UI.Common.Attributes.Validate("NitrogenMole")]
        public string NitrogenMole
        {
            get
            {
                return this.nitrogenMole;
            }

            set
            {
                nitrogenMole = value;
                this.OnPropertyChanged("NitrogenMole");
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
                return this.carbonDioxideMole;
            }

            set
            {
                carbonDioxideMole = value;
                this.OnPropertyChanged("CarbonDioxideMole");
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
                this.realGasDensity = value;
                this.OnPropertyChanged("RealGasDensity");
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
                // Conversion uses the same current culture the validators parse with, so text that
                // passed validation converts here; e.g. "0.6" under a culture with "." as decimal
                // separator becomes 0.6. The values overwrite the record kept by Initialized, so
                // that load must have succeeded first.
                naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(RealGasDensity, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(CarbonDioxideMole, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.NitrogenMole = Convert.ToDouble(NitrogenMole, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(HydrogenMole, CultureInfo.CurrentCulture);
                naturalGasSetupInfo.CarbonMonoxideMole = Convert.ToDouble(CarbonMonoxideMole, CultureInfo.CurrentCulture);
                // The whole record, including fields this view does not edit, goes out in a single
                // request.
                var requestMessage = new List<FcwRequestMessage>() { new FillXAgaArrayGross2RequestMessage(this.naturalGasSetupInfo) };
                this.fcwContext.UiDataAccessProxyAgent.ProcessMessage(requestMessage, delegate(List<FcwResponseMessage> responses)
                {                     
                    // Only the save's own reply counts as success; an error reply or an empty
                    // slot (the request failed in the DTM) reports the save as failed.
                    callback(new Result() { HasError = (responses == null || responses.Count < 1 || !(responses[0] is FillXAgaArrayGross2ResponseMessage)) });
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
                // Each query revalidates from the current field text; no result is cached.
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
                case "NitrogenMole":
                    ValidateNitrogenMole();
                    break;
                case "HydrogenMole":
                    ValidateHydrogenMole();
                    break;
                case "CarbonMonoxideMole":
                    ValidateCarbonMonoxideMole();
                    break;
            }

            return Error;
        }

        /// <summary>
        /// Every validator here follows the same steps and stops at the first failure: empty text,
        /// then parsing with NumberStyles.Float and the current culture, then an inclusive range.
        /// Carbon monoxide accepts 0 to 3; e.g. "3" passes, "3.1" and "-0.5" give the range
        /// message, and "abc" gives the shared invalid-value message.
        /// </summary>
        private void ValidateCarbonMonoxideMole()
        {
            if (string.IsNullOrEmpty(carbonMonoxideMole))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "CarbonMonoxideInvalidValueErrorMessage112", cultureID) as string;
                return;
            }

            double value;
            // NumberStyles.Float allows surrounding white space, a leading sign, a decimal point
            // and an exponent, but not group separators.
            if (!double.TryParse(carbonMonoxideMole, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (value < 0 || value > 3)
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "CarbonMonoxideInvalidRangeErrorMessage113", cultureID) as string;
            }
        }

        /// <summary>
        /// Hydrogen accepts 0 to 10 inclusive; e.g. 10 passes and 10.5 fails.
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
        /// Nitrogen accepts 0 to 50 inclusive.
        /// </summary>
        private void ValidateNitrogenMole()
        {
            if (string.IsNullOrEmpty(nitrogenMole))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "NitrogenInvalidRangeErrorMessage118", cultureID) as string;
                return;
            }

            double value;
            if (!double.TryParse(nitrogenMole, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
                return;
            }

            if (value < 0 || value > 50)
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "NitrogenInvalidRangeErrorMessage119", cultureID) as string;
            }
        }

        /// <summary>
        /// Carbon dioxide accepts 0 to 30 inclusive; e.g. 30 passes and 31 fails.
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
        /// Real gas density accepts 0.554 to 0.87 inclusive, so the "0" shown for an unset value
        /// fails here; e.g. 0.6 passes and 0.9 fails.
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

            if (value < 0.554d || value > 0.87)
            {
                Error = ResourceUtil.GetResource(typeof(Errors), "RealGasDensityInvalidRangeErrorMessage79", cultureID) as string;
            }
        }
        #endregion
    }
}
