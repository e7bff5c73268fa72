/*
 * Backs a form for a liquid's operating range: a minimum and maximum temperature that share one
 * unit, and a reference temperature with its own unit. Initialize copies a FluidOperatingRangeInfo
 * record into string properties formatted in the current culture. The binding layer edits those
 * strings and asks the IDataErrorInfo indexer to check each property. StoreValues parses the
 * strings back into that same record and returns it. Initialize must run first, since validation
 * and StoreValues both read the record it keeps. Units live on the two TemperatureDataViewModel
 * instances, not in fields of this class.
 */
namespace Welbetor.IA.ExpandFcw.UI.FluidOperatingRangeSetup
{
   using System;
   using System.ComponentModel;
   using System.Globalization;
   using System.Reflection;

   using Welbetor.IA.ExpandFcw.UI.ViewModel.Data;
   using Welbetor.IA.Fcw.Common.Utility;
   using Welbetor.IA.Fcw.Datatypes;
   using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
   using Welbetor.IA.Fcw.Datatypes.Units;
   using Welbetor.IA.Fcw.Resource.Properties;
   using Welbetor.IA.Fcw.UI.Common.Attributes;
   using Welbetor.IA.Fcw.UI.Common.Utility;

   /// <summary>
   /// Liquid OperatingRangeSetup View
   /// </summary>
   public class LiquidOperatingRangeSetupViewModel : ViewModelBase, IDataErrorInfo
   {
      #region Fields

      /// <summary>
      /// Initial Value
      /// </summary>
      private const double InitialValue = -999999d;

      /// <summary>
      /// Culture ID
      /// </summary>
      private int cultureID;

      /// <summary>
      /// A flag to be set if the current local culture is for Japanese
      /// </summary>
      private readonly bool isJapanCurrentRegion;

      #endregion

      #region Private Fields

      /// <summary>
      /// MaximumTemperature field
      /// </summary>
      private string maximumTemperature;

      /// <summary>
      /// MinimumTemperature field
      /// </summary>
      private string minimumTemperature;

      /// <summary>
      /// OperatingRangeInfo instance
      /// </summary>
      private FluidOperatingRangeInfo operatingRangeInfo;

      /// <summary>
      /// ReferenceTemperature instance
      /// </summary>
      private TemperatureDataViewModel referenceTemperatureData;

      /// <summary>
      /// ReferenceTemperature value
      /// </summary>
      private string referenceTemperatureDataValue;

      /// <summary>
      /// Temperature instance
      /// </summary>
      private TemperatureDataViewModel temperatureData;

      #endregion
 
      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="LiquidOperatingRangeSetupViewModel" /> class
      /// </summary>
      public LiquidOperatingRangeSetupViewModel()
      {
         // The region is read once here, so every later Initialize call uses the region that was
         // current when this view model was created.
         this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// Gets or sets the minimum Temperature
      /// </summary>
      [Validate("MinimumTemperature")]
      public string MinimumTemperature
      {
         get
         {
            return this.minimumTemperature;
         }

         set
         {
            this.minimumTemperature = value;
            // Both names are raised because minimum and maximum are validated against each other.
            // Editing one can therefore create or clear an error on the other, and the binding has
            // to query both again.
            this.OnPropertyChanged("MinimumTemperature");
            this.OnPropertyChanged("MaximumTemperature");
         }
      }

      /// <summary>
      /// Gets or sets the maximum Temperature to be displayed in the selected unit
      /// </summary>
      [Validate("MaximumTemperature")]
      public string MaximumTemperature
      {
         get
         {
            return this.maximumTemperature;
         }

         set
         {
            this.maximumTemperature = value;
            // As with MinimumTemperature, the partner field is raised too so that its cross-check
            // error is refreshed.
            this.OnPropertyChanged("MaximumTemperature");
            this.OnPropertyChanged("MinimumTemperature");
         }
      }

      /// <summary>
      /// Gets or sets the Temperature unit
      /// </summary>
      [Validate("TemperatureUnit")]
      public TemperatureUnits TemperatureUnit
      {
         get
         {
            // The unit is stored on TemperatureData, not in this class, so reading it creates
            // TemperatureData on first access.
            return this.TemperatureData.DataValue.Unit;
         }

         set
         {
            this.TemperatureData.DataValue.Unit = value;
            // Both values are raised again because CheckTemperature passes this unit to the range
            // check for LiquidDippr fluids, so a unit change can change their errors.
            this.OnPropertyChanged("MaximumTemperature");
            this.OnPropertyChanged("MinimumTemperature");
            this.OnPropertyChanged("TemperatureUnit");
         }
      }

      /// <summary>
      /// Gets or sets the Temperature
      /// </summary>
      public TemperatureDataViewModel TemperatureData
      {
         get
         {
            // Created lazily, so TemperatureUnit and validation never see a null instance unless
            // the setter assigns one.
            return this.temperatureData ?? (this.temperatureData = new TemperatureDataViewModel());
         }

         set
         {
            this.temperatureData = value;
         }
      }

      /// <summary>
      /// Gets or sets the Reference Temperature value to be displayed in the selected unit
      /// </summary>
      [Validate("ReferenceTemperatureDataValue")]
      public string ReferenceTemperatureDataValue
      {
         get
         {
            return this.referenceTemperatureDataValue;
         }

         set
         {
            this.referenceTemperatureDataValue = value;
            this.OnPropertyChanged("ReferenceTemperatureDataValue");
         }
      }

      /// <summary>
      /// Gets or sets the ReferenceTemperature unit
      /// </summary>
      [Validate("ReferenceTemperatureUnit")]
      public TemperatureUnits ReferenceTemperatureUnit
      {
         get
         {
            // The reference unit lives on ReferenceTemperatureData. That object has no setter and
            // is created on first access.
            return this.ReferenceTemperatureData.DataValue.Unit;
         }

         set
         {
            this.ReferenceTemperatureData.DataValue.Unit = value;
            // The value is raised again because its range check in PerformValidation takes this
            // unit into account.
            this.OnPropertyChanged("ReferenceTemperatureDataValue");
            this.OnPropertyChanged("ReferenceTemperatureUnit");
         }
      }

      /// <summary>
      /// Gets or sets the Reference Temperature
      /// </summary>
      public TemperatureDataViewModel ReferenceTemperatureData
      {
         get
         {
            return this.referenceTemperatureData ?? (this.referenceTemperatureData = new TemperatureDataViewModel());
         }
      }

      /// <summary>
      /// Gets a value indicating whether data is valid or not
      /// </summary>
      public bool IsValid
      {
         get
         {
            // Validation is delegated to DataErrorInfoValidationUtil on each read. No result is
            // kept in this class.
            return DataErrorInfoValidationUtil.Validate(this).IsValid;
         }
      }

      /// <summary>
      /// Gets the Validation error
      /// </summary>
      public string Error
      {
         // Holds the message from the most recent PerformValidation call, whichever property that
         // call was for. It is empty when that property passed.
         get;
         private set;
      }
      #endregion

      #region ValidationProperty

      /// <summary>
      /// Gets the validation error message for the given property.
      /// </summary>
      /// <param name="propertyName">sends the referring property name </param>
      /// <returns>errormessage</returns>
      public string this[string propertyName]
      {
         get
         {
            // Under IDataErrorInfo, an empty string means the property has no error.
            return this.PerformValidation(propertyName);
         }
      }

      #endregion

      #region Public Methods
      /// <summary>
      /// Method to initialize the view
      /// </summary>
      /// <param name="operatingRangeInformation">OperatingRangeInfo instance</param>
      /// <param name="cultureId">Culture Identifier</param>
      public void Initialize(FluidOperatingRangeInfo operatingRangeInformation, int cultureId)
      {
         if (null == operatingRangeInformation)
         {
           throw new ArgumentNullException("operatingRangeInformation");
         }

         this.operatingRangeInfo = operatingRangeInformation;
         // The culture ID is kept only to look up localized error messages later.
         this.cultureID = cultureId;

         // InitialValue marks an unset number in the record, and it is shown as 0. For example, a
         // stored -999999 is shown as "0", while 12.5 is shown as "12.5", or "12,5" under a
         // culture that uses a comma as the decimal separator.
         double minimumTemperatureValue = this.operatingRangeInfo.MinimumTemperature == InitialValue ? 0 : this.operatingRangeInfo.MinimumTemperature;
         this.MinimumTemperature = minimumTemperatureValue.ToString(CultureInfo.CurrentCulture);

         // Default used when the record has no Temperature object, so the field is never null on
         // the form.
         this.MaximumTemperature = "0";
         if (null != this.operatingRangeInfo.Temperature)
         {
            var maxTemperatureValue = this.operatingRangeInfo.Temperature.Value == InitialValue ? 0 : this.operatingRangeInfo.Temperature.Value;
            this.MaximumTemperature = maxTemperatureValue.ToString(CultureInfo.CurrentCulture);

            // In the Japanese region, a unit whose number is not defined in the SI
            // TemperatureUnits enum becomes None, and the TemperatureUnit check then reports it as
            // an invalid unit. In every other case, the record's unit is copied only if
            // TemperatureUnits defines it. An undefined unit leaves TemperatureData's current unit
            // unchanged.
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.TemperatureUnits), (int)this.operatingRangeInfo.Temperature.Unit))
            {
               this.TemperatureUnit = TemperatureUnits.None;
            }
            else if (Enum.IsDefined(typeof(TemperatureUnits), (int)this.operatingRangeInfo.Temperature.Unit))
            {
               this.TemperatureUnit = this.operatingRangeInfo.Temperature.Unit;
            }            
         }

         // The same defaulting and unit selection as for Temperature, applied to
         // ReferenceTemperature and its own unit.
         this.ReferenceTemperatureDataValue = "0";
         if (null != this.operatingRangeInfo.ReferenceTemperature)
         {
            double referenceTemperatureValue = this.operatingRangeInfo.ReferenceTemperature.Value == InitialValue ? 0 : this.operatingRangeInfo.ReferenceTemperature.Value;
            this.ReferenceTemperatureDataValue = referenceTemperatureValue.ToString(CultureInfo.CurrentCulture);

            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.TemperatureUnits), (int)this.operatingRangeInfo.ReferenceTemperature.Unit))
            {
               this.ReferenceTemperatureUnit = TemperatureUnits.None;
            }
            else if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.ReferenceTemperature.Unit))
            {
               this.ReferenceTemperatureUnit = this.operatingRangeInfo.ReferenceTemperature.Unit;
            }
         }
      }

      #endregion

      #region Private Methods

      /// <summary>
      /// Method to check whether the property value is validated or not
      /// </summary>
      /// <param name="propertyName">Property Name</param>
      /// <returns>Error Message</returns>
      private string PerformValidation(string propertyName)
      {
         // Cleared first so that a passing property returns an empty message rather than the
         // previous property's error.
         this.Error = string.Empty;
         switch (propertyName)
         {
            case "TemperatureUnit":
               // None means no usable unit was chosen, for example after Initialize rejected the
               // stored unit.
               if (TemperatureUnit == TemperatureUnits.None)
               {
                  this.Error = ResourceUtil.GetResource(typeof(Errors), "TemperatureInvalidUnitErrorMessage204", this.cultureID) as string;
               }

               break;

            case "MinimumTemperature":
               if (string.IsNullOrEmpty(this.minimumTemperature))
               {
                  this.Error = ResourceUtil.GetResource(typeof(Errors), "MinimumTemperatureInvalidValueErrorMessage105", this.cultureID) as string;
               }
               else
               {
                  // The minimum must parse before any cross-check. If the maximum does not parse,
                  // the minimum reports no error here and the maximum's own check carries the
                  // parse error. Only when both parse are they compared.
                  float value;
                  if (float.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                  {
                     if (float.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                     {
                        // false tells CheckTemperature that the minimum is the field being
                        // checked.
                        this.Error = this.CheckTemperature(false);
                     }                 
                  }
                  else
                  {
                     this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                  }
               }

               break;

            case "MaximumTemperature":
               if (string.IsNullOrEmpty(this.maximumTemperature))
               {
                  this.Error = ResourceUtil.GetResource(typeof(Errors), "MaximumTemperatureInvalidValueErrorMessage107", this.cultureID) as string;
               }
               else
               {
                  float value;
                  // Mirror of the minimum case, with the roles of the two strings swapped.
                  if (float.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                  {
                     if (float.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                     {
                        // true marks the maximum as the field being checked.
                        this.Error = this.CheckTemperature(true);
                     }               
                  }
                  else
                  {
                     this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", false) as string;
                  }
               }

               break;

            case "ReferenceTemperatureUnit":
               // Same rule as TemperatureUnit, applied to the reference temperature's separate
               // unit.
               if (ReferenceTemperatureUnit == TemperatureUnits.None)
               {
                  this.Error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureInvalidUnitErrorMessage93", this.cultureID) as string;
               }

               break;

            case "ReferenceTemperatureDataValue":
               if (string.IsNullOrEmpty(this.referenceTemperatureDataValue))
               {
                  this.Error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureInvalidValueErrorMessage104", this.cultureID) as string;
               }
               else
               {
                  float value;
                  if (!float.TryParse(this.referenceTemperatureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                  {
                     this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                  }
                  else
                  {
                     // The range check against DipprTmin and DipprTmax applies only to the
                     // LiquidDippr category. Other categories only need a number that parses. This
                     // reads operatingRangeInfo, so Initialize must have run first.
                     if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.LiquidDippr)
                     {
                        double temperature = Convert.ToDouble(
                            this.referenceTemperatureDataValue, CultureInfo.CurrentCulture);

                        this.Error = Validator.CheckRefTemperatureRange(
                            this.ReferenceTemperatureData.DataValue.Unit,
                            temperature,
                            this.operatingRangeInfo.DipprInfo.DipprTmin,
                            this.operatingRangeInfo.DipprInfo.DipprTmax,
                            this.cultureID);
                     }
                  }               
               }

               break;

            // Properties without a rule keep the empty Error set above and count as valid.
            default:
               break;

         }

         return this.Error;
      }

      /// <summary>
      /// Method to check the Temperature
      /// </summary>
      /// <param name="isMaxTemperature">True if it is a Maximum Temperature, False if it is a Minimum Temperature</param>
      /// <returns>Error Message</returns>
      private string CheckTemperature(bool isMaxTemperature)
      {
         // PerformValidation calls this only after both strings have parsed.
         // Validator.CheckTemperature first compares minimum and maximum. Only if that passes, and
         // the fluid is LiquidDippr, are both values checked against DipprTmin and DipprTmax in
         // the current unit. isMaxTemperature is passed on so Validator knows which of the two is
         // being checked.
         double minTemperature = Convert.ToDouble(this.minimumTemperature, CultureInfo.CurrentCulture);
         double maxTemperature = Convert.ToDouble(this.maximumTemperature, CultureInfo.CurrentCulture);
         string errorMessage = Validator.CheckTemperature(minTemperature, maxTemperature, this.cultureID);
         if (string.IsNullOrEmpty(errorMessage))
         {
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.LiquidDippr)
            {
               errorMessage = Validator.CheckTemperatureRange(this.TemperatureData.DataValue.Unit, minTemperature, maxTemperature, this.operatingRangeInfo.DipprInfo.DipprTmin, this.operatingRangeInfo.DipprInfo.DipprTmax, isMaxTemperature, this.cultureID);
            }
         }

         return errorMessage;
      }

      #endregion

      #region OperatingRangeInfo Data

      /// <summary>
      /// Method that update the OperatingRangeInfo instance with the values entered in the view
      /// </summary>
      /// <returns>The updated OperatingRangeInfo instance</returns>
      public FluidOperatingRangeInfo StoreValues()
      {
         this.operatingRangeInfo.MinimumTemperature = Convert.ToDouble(this.minimumTemperature, CultureInfo.CurrentCulture);
         // This writes into the existing Temperature and ReferenceTemperature objects, only when
         // the record has them, as Initialize does.
         if (this.operatingRangeInfo.Temperature != null)
         {
            this.operatingRangeInfo.Temperature.Value = Convert.ToDouble(this.maximumTemperature, CultureInfo.CurrentCulture);
            this.operatingRangeInfo.Temperature.Unit = this.temperatureData.DataValue.Unit;
         }

         if (this.operatingRangeInfo.ReferenceTemperature != null)
         {
            this.operatingRangeInfo.ReferenceTemperature.Value = Convert.ToDouble(this.referenceTemperatureDataValue, CultureInfo.CurrentCulture);
            this.operatingRangeInfo.ReferenceTemperature.Unit = this.referenceTemperatureData.DataValue.Unit;
         }

         // Returns the same instance that was passed to Initialize, now updated in place, not a
         // new object.
         return this.operatingRangeInfo;
      }

      #endregion
   }
}
