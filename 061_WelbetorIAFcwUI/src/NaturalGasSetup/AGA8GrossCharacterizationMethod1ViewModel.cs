/*
 * Backs an editing screen for five natural-gas characterization inputs: real gas relative density,
 * the carbon dioxide, hydrogen and carbon monoxide mole values, and a volumetric gross heating
 * value with its unit. The inputs are held as culture-formatted strings so the user's raw text can
 * be validated. Initialized asks for the current setup through the context's proxy agent, and
 * OnInitializedCompleted copies the returned NaturalGasSetupInfo into the string properties before
 * calling the caller's callback. The IDataErrorInfo indexer validates one property per call and
 * writes the message into the shared error field. Save needs a prior successful load: it parses
 * the strings back into that same NaturalGasSetupInfo object and sends it in a FillXAgaArrayGross1
 * request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Fcw.UI.NaturalGasSetup
{
   public class AGA8GRossCharacterizationMethod1ViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
   {
      /// <summary>
      /// Marks a stored value as unset; on load such a value is shown as 0 instead of -999999.
      /// </summary>
      private const double InitialValue = -999999;

      private int cultureID;

      private Action<Result> initNaturalGasContextCallback;

      private string realGasRelativeDensity;

      private string carbonDioxideMole;

      private string hydrogenMole;

      private string carbonMonoxideMole;

      private string volumetricGrossHeatingValue;

      private IFcwContext fcwContext;

      private NaturalGasSetupInfo naturalGasSetupInfo;

      private VolumetricGrossHeatingDataViewModel volumetricGrossHeatingData;

      public AGA8GRossCharacterizationMethod1ViewModel(int cultureID)
      {
         // The region check runs once here, so later region changes do not affect how the loaded
         // unit is treated.
         isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
         this.cultureID = cultureID;
      }

      /// <summary>
      /// Each ValidateAttribute string matches a case label in PerformValidation, which is where
      /// the check for that property actually runs.
      /// </summary>
      [ValidateAttribute("VolumetricGrossHeatingDataUnit")]
      public VolumetricGrossHeatingValueUnits VolumetricGrossHeatingDataUnit
      {
         get
         {
            return this.VolumetricGrossHeatingData.DataValue.Unit;
         }

         set
         {
            this.VolumetricGrossHeatingData.DataValue.Unit = value;
            // The heating value's allowed range depends on the unit, so a unit change also raises
            // a change for the value and gets it checked again.
            this.OnPropertyChanged("VolumetricGrossHeatingValue");
            this.OnPropertyChanged("VolumetricGrossHeatingDataUnit");
         }
      }

      public VolumetricGrossHeatingDataViewModel VolumetricGrossHeatingData
      {
         get
         {
            // Created on first access, so the unit getter and setter and the validators can use
            // DataValue without a null check.
            if (volumetricGrossHeatingData == null)
            {
               volumetricGrossHeatingData = new VolumetricGrossHeatingDataViewModel();
            }

            return volumetricGrossHeatingData;
         }

         set
         {
            volumetricGrossHeatingData = value;
         }
      }

      [ValidateAttribute("CarbonMonoxideMole")]
      public string CarbonMonoxideMole
      {
         get
         {
            return carbonMonoxideMole;
         }

         set
         {
            carbonMonoxideMole = value;
            this.OnPropertyChanged("CarbonMonoxideMole");
         }
      }

      [ValidateAttribute("HydrogenMole")]
      public string HydrogenMole
      {
         get
         {
            return hydrogenMole;
         }

         set
         {
            hydrogenMole = value;
            this.OnPropertyChanged("HydrogenMole");
         }
      }

      [ValidateAttribute("VolumetricGrossHeatingValue")]
      public string VolumetricGrossHeatingValue
      {
         get
         {
            return volumetricGrossHeatingValue;
         }

         set
         {
            volumetricGrossHeatingValue = value;
            this.OnPropertyChanged("VolumetricGrossHeatingValue");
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
            realGasRelativeDensity = value;
            this.OnPropertyChanged("RealGasRelativeDensity");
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
            this.OnPropertyChanged("CarbonDioxideMole");
         }
      }

      public bool IsValid
      {
         get
         {
            // Delegates to the shared validation utility; Save refuses to write anything while
            // this is false.
            return DataErrorInfoValidationUtil.Validate(this).IsValid;
         }
      }

      /// <summary>
      /// Must be called before Save, because it stores the context and starts the load that fills
      /// naturalGasSetupInfo.
      /// </summary>
      public void Initialized(IFcwContext ifcwContext, Action<Result> initializedCompleted)
      {
         this.fcwContext = ifcwContext;
         initNaturalGasContextCallback = initializedCompleted;

         List<FcwRequestMessage> messages = new List<FcwRequestMessage>();
         messages.Add(new GetNaturalGasSetupInfoRequestMessage());

         // The reply arrives in OnInitializedCompleted, which in turn calls the stored
         // initializedCompleted callback.
         fcwContext.UiDataAccessProxyAgent.ProcessMessage(messages, OnInitializedCompleted);
      }

      public void Save(Action<Result> callback)
      {
         if (IsValid)
         {
            // Writes into the object received at load time, so any fields this screen does not
            // edit are sent back unchanged.
            naturalGasSetupInfo.RealGasDensity = Convert.ToDouble(this.RealGasRelativeDensity);
            naturalGasSetupInfo.CarbonDioxideMole = Convert.ToDouble(this.CarbonDioxideMole);

            naturalGasSetupInfo.UI_VgHv = Convert.ToDouble(this.VolumetricGrossHeatingValue);

            naturalGasSetupInfo.HydrogenMole = Convert.ToDouble(this.HydrogenMole);
            naturalGasSetupInfo.CarbonMonoxideMole = Convert.ToDouble(this.CarbonMonoxideMole);

            // The standard copy is always in MJ per cubic meter: it is copied directly when the
            // user entered MJ per cubic meter, and run through the BTU per cubic foot conversion
            // for any other unit.
            naturalGasSetupInfo.UI_VgHvStandard = (this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter) ? naturalGasSetupInfo.UI_VgHv : Calculations.Commons.Conversion.FuelEfficiencyVolumeConversion.Convert_BTUCuFt_To_MJCuM(naturalGasSetupInfo.UI_VgHv);

            // The enum's integer value is stored, which OnInitializedCompleted reads back as
            // UI_VgHvUnit.
            naturalGasSetupInfo.UI_VgHvUnit = (int)this.VolumetricGrossHeatingData.DataValue.Unit;

            List<FcwRequestMessage> messages = new List<FcwRequestMessage>()
            {
               new FillXAgaArrayGross1RequestMessage(naturalGasSetupInfo)
            };

            fcwContext.UiDataAccessProxyAgent.ProcessMessage(
               messages,
               (responses) =>
               {
                  // Only the save's own reply counts as success; an empty slot (failed in the DTM) does not.
                  callback(new Result() { HasError = responses == null || responses.Count < 1 || !(responses[0] is FillXAgaArrayGross1ResponseMessage) });
               });
         }
         else
         {
            // Invalid input sends no request; the caller gets a generic error without a
            // field-specific message.
            callback(new Result { HasError = true, Message = "Unexpected error." });
         }
      }

      private void OnInitializedCompleted(List<FcwResponseMessage> responses)
      {
         // Starts as an error and is cleared only once a setup record has actually been received
         // and applied.
         bool hasError = true;
         if (responses != null && responses.Count > 0)
         {
            // Only the first response is looked at, and it must be the setup reply type; anything
            // else leaves hasError set.
            GetNaturalGasSetupInfoResponseMessage response = responses.FirstOrDefault<FcwResponseMessage>() as GetNaturalGasSetupInfoResponseMessage;
            if (response != null && response.NaturalGasSetupInfo != null)
            {
               this.naturalGasSetupInfo = response.NaturalGasSetupInfo;
               // Example: a stored -999999 shows as "0", while a stored 2.5 shows as "2.5", or
               // "2,5" where the current culture uses a comma.
               this.CarbonDioxideMole = (this.naturalGasSetupInfo.CarbonDioxideMole == InitialValue) ? 0.ToString(System.Globalization.CultureInfo.CurrentCulture) : this.naturalGasSetupInfo.CarbonDioxideMole.ToString(System.Globalization.CultureInfo.CurrentCulture);

               this.CarbonMonoxideMole = (this.naturalGasSetupInfo.CarbonMonoxideMole == InitialValue) ? 0.ToString(System.Globalization.CultureInfo.CurrentCulture) : this.naturalGasSetupInfo.CarbonMonoxideMole.ToString(System.Globalization.CultureInfo.CurrentCulture);

               this.HydrogenMole = (this.naturalGasSetupInfo.HydrogenMole == InitialValue) ? 0.ToString(System.Globalization.CultureInfo.CurrentCulture) : this.naturalGasSetupInfo.HydrogenMole.ToString(System.Globalization.CultureInfo.CurrentCulture);

               this.RealGasRelativeDensity = (this.naturalGasSetupInfo.RealGasDensity == InitialValue) ? 0.ToString(System.Globalization.CultureInfo.CurrentCulture) : this.naturalGasSetupInfo.RealGasDensity.ToString(System.Globalization.CultureInfo.CurrentCulture);

               this.VolumetricGrossHeatingValue = (this.naturalGasSetupInfo.UI_VgHv == InitialValue) ? 0.ToString(System.Globalization.CultureInfo.CurrentCulture) : this.naturalGasSetupInfo.UI_VgHv.ToString(System.Globalization.CultureInfo.CurrentCulture);

               // An unset unit falls back to the integer 0 before the enum checks below.
               int volumetricGrossHeatingDataUnit = (this.naturalGasSetupInfo.UI_VgHvUnit == InitialValue) ? 0 : this.naturalGasSetupInfo.UI_VgHvUnit;
               // In the Japan region, a unit value not defined in the SI heating value enum is
               // replaced by the out-of-range marker -1.
               if (isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.VolumetricGrossHeatingValueUnits), volumetricGrossHeatingDataUnit))
               {
                  // Setting -1 makes PerformValidation report the invalid-unit message, so the
                  // screen stays invalid until the user picks a unit.
                  VolumetricGrossHeatingDataUnit = (VolumetricGrossHeatingValueUnits)(-1);
               }
               else
               {
                  // Outside that case, an undefined integer leaves the unit as it was rather than
                  // assigning a value the enum does not have.
                  if (Enum.IsDefined(typeof(VolumetricGrossHeatingValueUnits), volumetricGrossHeatingDataUnit))
                  {
                     VolumetricGrossHeatingDataUnit = (VolumetricGrossHeatingValueUnits)volumetricGrossHeatingDataUnit;
                  }
               }

               hasError = false;
            }
         }

         // The callback runs on failure too, with HasError true, so the caller is always told that
         // loading has finished.
         if (initNaturalGasContextCallback != null)
         {
            initNaturalGasContextCallback(new Result { HasError = hasError });
         }
      }

      #region IDataErrorInfo Members

      /// <summary>
      /// Holds the message from the most recent indexer call, whichever property that call was for.
      /// </summary>
      public string Error
      {
         get
         {
            return error;
         }
      }

      private string error;

      private bool isJapanCurrentRegion;

      /// <summary>
      /// Each lookup validates the named property again from its current text; names not listed in
      /// PerformValidation return an empty string.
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
         // Cleared first so that a property which passes returns an empty message instead of an
         // earlier property's error.
         error = string.Empty;

         switch (propertyName)
         {
            case "RealGasRelativeDensity":
               ValidateRealGasRelativeDensity();
               break;
            case "CarbonDioxideMole":
               ValidateCarbonDioxideMole();
               break;
            case "VolumetricGrossHeatingDataUnit":
               // -1 is the marker set during load for a unit that is not allowed in the Japan
               // region.
               if (VolumetricGrossHeatingDataUnit == (VolumetricGrossHeatingValueUnits)(-1))
               {
                  error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingInvalidUnitErrorMessage85", this.cultureID) as string;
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

         return error;
      }

      private void ValidateCarbonMonoxideMole()
      {
         // The bounds are inclusive: 0 and 3 pass, 3.1 fails with the range message, and text such
         // as "abc" gets the general invalid-value message.
         if (string.IsNullOrEmpty(this.carbonMonoxideMole))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "CarbonMonoxideInvalidValueErrorMessage112", this.cultureID) as string;
            return;
         }

         double value = 0;

         if (!double.TryParse(carbonMonoxideMole, NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
            return;
         }

         if (value < 0 || value > 3)
         {
            error = ResourceUtil.GetResource(typeof(Errors), "CarbonMonoxideInvalidRangeErrorMessage113", this.cultureID) as string;
         }
      }

      private void ValidateHydrogenMole()
      {
         if (string.IsNullOrEmpty(this.hydrogenMole))
         {
            // Empty text uses its own resource key; a value outside the inclusive 0 to 10 range,
            // for example 12, uses the one below.
            error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage86", this.cultureID) as string;
            return;
         }

         double value = 0;
         if (!double.TryParse(hydrogenMole, NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
            return;
         }

         if (value < 0 || value > 10)
         {
            error = ResourceUtil.GetResource(typeof(Errors), "HydrogenInvalidRangeErrorMessage87", this.cultureID) as string;
         }
      }

      private void ValidateVolumetricGrossHeatingValue()
      {
         if (string.IsNullOrEmpty(this.volumetricGrossHeatingValue))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingValueInvalidRangeErrorMessage82", this.cultureID) as string;
            return;
         }

         double value = 0;
         if (!double.TryParse(volumetricGrossHeatingValue, NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
            return;
         }

         // Example in MJ per cubic meter: 38 passes, while 45 is above 42.87 and fails.
         if (this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter)
         {
            if (value < 17.76 || value > 42.87)
            {
               error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingValueInvalidRangeErrorMessage110", this.cultureID) as string;
               return;
            }
         }

         // For any unit other than the two checked here, only the emptiness and parse checks
         // apply.
         if (this.VolumetricGrossHeatingData.DataValue.Unit == VolumetricGrossHeatingValueUnits.BTUPerCubicMeter)
         {
            if (value < 476.66 || value > 1150.59)
            {
               error = ResourceUtil.GetResource(typeof(Errors), "VolumetricGrossHeatingValueInvalidRangeErrorMessage111", this.cultureID) as string;
            }
         }
      }

      /// <summary>
      /// The bounds are inclusive, from 0 to 30; empty text and an out-of-range number each get
      /// their own message.
      /// </summary>
      private void ValidateCarbonDioxideMole()
      {
         if (string.IsNullOrEmpty(this.carbonDioxideMole))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage80", this.cultureID) as string;
            return;
         }

         double value = 0;

         if (!double.TryParse(carbonDioxideMole, NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
            return;
         }

         if (value < 0 || value > 30)
         {
            error = ResourceUtil.GetResource(typeof(Errors), "CarbonDioxideInvalidRangeErrorMessage81", this.cultureID) as string;
         }
      }

      private void ValidateRealGasRelativeDensity()
      {
         if (string.IsNullOrEmpty(this.realGasRelativeDensity))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "RealGasRelativeDensityInvalidValueErrorMessage78", this.cultureID) as string;
            return;
         }

         double value = 0;

         if (!double.TryParse(realGasRelativeDensity, NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value))
         {
            error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", cultureID) as string;
            return;
         }

         // A loaded unset density shows as "0", which is below 0.554, so it fails here until the
         // user enters a real value.
         if (value < 0.554 || value > 0.87)
         {
            error = ResourceUtil.GetResource(typeof(Errors), "RealGasDensityInvalidRangeErrorMessage79", this.cultureID) as string;
         }
      }
      #endregion IDataErrorInfo Members
   }
}
