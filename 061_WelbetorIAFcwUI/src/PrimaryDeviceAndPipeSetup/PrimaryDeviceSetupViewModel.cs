using System;
using System.ComponentModel;
using System.Globalization;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.UI.Models.Units;
using Welbetor.IA.Fcw.UI.ViewModel.Data;
using ResourceUtil = Welbetor.IA.Fcw.Common.Utility.ResourceUtil;
using Errors = Welbetor.IA.Fcw.Resource.Properties.Errors;

namespace Welbetor.IA.Fcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// This class implements the view model of PrimaryDeviceSetup
    /// inheriting from ViewModel base.
    /// </summary>
    public class PrimaryDeviceSetupViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Members

        /// <summary>
        /// The initialized default value assigned to diameter and temperature
        /// </summary>
        private const double InitialValue = -999999.0;

        /// <summary>
        /// The material.
        /// </summary>
        private Materials material;

        /// <summary>
        /// The temperature data.
        /// </summary>
        private readonly TemperatureDataViewModel temperatureData;

        /// <summary>
        /// The diameter data.
        /// </summary>
        private readonly DiameterDataViewModel diameterData;
        
        /// <summary>
        /// the primary device type
        /// </summary>
        private PrimaryDeviceTypeInfoViewModel primaryDeviceType;

        /// <summary>
        /// The temperature value as a string.
        /// </summary>
        private string temperatureValue;

        /// <summary>
        /// The diameter value as a string.
        /// </summary>
        private string diameterValue;

        /// <summary>
        /// The current culture's language
        /// </summary>
        private int cultureID;

        #endregion

        #region Properties

        /// <summary>
        /// This property holds the material
        /// </summary>
        public Materials Material
        {
            get
            {
                return this.material;
            }
            set
            {
                this.material = value;
                this.OnPropertyChanged("Material");
            }
        }
        /// <summary>
        /// This property holds the primary device type
        /// </summary>
        public PrimaryDeviceTypeInfoViewModel PrimaryDeviceType
        {
            get
            {
                // The device type is created lazily, so Initialize and IsValid never see null. The
                // setter can still replace it, and it raises no change notification.
                if (primaryDeviceType == null)
                {
                    primaryDeviceType = new PrimaryDeviceTypeInfoViewModel();
                }
                return primaryDeviceType;
            }
            set
            {
                primaryDeviceType = value;
            }
        }
        /// <summary>
        /// This property holds the temperature value
        /// </summary>
        [Validate("TemperatureValue")]
        public string TemperatureValue
        {
            get
            {
                return this.temperatureValue;
            }
            set
            {
                this.temperatureValue = value;
                this.OnPropertyChanged("TemperatureValue");
            }
        }

        /// <summary>
        /// This property represents the temperature
        /// </summary>
        public double Temperature
        {
            get
            {
                // Temperature and its unit are stored in the shared data value object, not in
                // fields here, so the unit model and this view model stay in sync.
                return this.temperatureData.DataValue.Value;
            }
            set
            {
                this.temperatureData.DataValue.Value = value;
                this.OnPropertyChanged("Temperature");
            }
        }
        /// <summary>
        /// This property holds the temperature unit
        /// </summary>
        [Validate("TemperatureUnit")]
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return this.temperatureData.DataValue.Unit;
            }
            set
            {
                this.temperatureData.DataValue.Unit = value;
                this.OnPropertyChanged("TemperatureUnit");
            }
        }
        /// <summary>
        /// This property represents the temperature unit model
        /// </summary>
        public UnitModel TemperatureUnitModel 
        {
            get 
            { 
                return this.temperatureData.UnitModel; 
            } 
        }
        /// <summary>
        /// This property holds the diameter value
        /// </summary>
        [Validate("DiameterValue")]
        public string DiameterValue
        {
            get
            {
                return this.diameterValue;
            }
            set
            {
                this.diameterValue = value;
                this.OnPropertyChanged("DiameterValue");
            }
        }

        /// <summary>
        /// This property represents the diameter
        /// </summary>
        public double Diameter
        {
            get
            {
                return this.diameterData.DataValue.Value;
            }
            set
            {
                this.diameterData.DataValue.Value = value;
                this.OnPropertyChanged("Diameter");
            }
        }

        /// <summary>
        /// This property holds the diameter unit
        /// </summary>
        [Validate("DiameterUnits")]
        public DiameterUnits DiameterUnits
        {
            get
            {
                return this.diameterData.DataValue.Unit;
            }
            set
            {
                this.diameterData.DataValue.Unit = value;
                this.OnPropertyChanged("DiameterUnits");
            }
        }

        /// <summary>
        /// This property represents the diameter unit model
        /// </summary>
        public UnitModel DiameterUnitModel 
        {
            get 
            { 
                return this.diameterData.UnitModel; 
            } 
        }

        #endregion

        #region Constructors

        /// <summary>
        /// This method initializes a new instance of the PrimaryDeviceSetupViewModel class.
        /// </summary>
        public PrimaryDeviceSetupViewModel()
        {
            this.temperatureData = new TemperatureDataViewModel();
            this.diameterData = new DiameterDataViewModel();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the control based on object that is passed.
        /// </summary>
        /// <param name="primaryDeviceSetupInfo">The primary device setup info.</param>
        /// <param name="cultureID">The culture ID.</param>
        internal void Initialize(PrimaryDeviceSetupInfo primaryDeviceSetupInfo, int cultureID)
        {
            // A null setup info leaves every field at its constructor default, with cultureID
            // still 0, and returns quietly.
            if (primaryDeviceSetupInfo == null)
            {
                return;
            }

            // The culture ID must be stored before any setter runs, because validation, which
            // binding may trigger from those setters, looks up messages with it.
            this.cultureID = cultureID;
            this.PrimaryDeviceType.Initialize(primaryDeviceSetupInfo.TypeInfo, this.cultureID);

            // The stored sentinel -999999.0 means no diameter was set, so it is shown as 0 instead
            // of the sentinel. The exact == comparison only catches that exact stored value.
            this.Diameter = primaryDeviceSetupInfo.Diameter.Value == PrimaryDeviceSetupViewModel.InitialValue ? 0 : primaryDeviceSetupInfo.Diameter.Value;
            // The text box is filled from the numeric value in the current culture, so it
            // round-trips with the culture-aware TryParse in PerformValidation.
            this.DiameterValue = this.Diameter.ToString(CultureInfo.CurrentCulture);
            this.DiameterUnits = primaryDeviceSetupInfo.Diameter.Unit;

            // Same sentinel rule as the diameter: an unset temperature is shown as 0.
            this.Temperature = primaryDeviceSetupInfo.Temperature.Value == PrimaryDeviceSetupViewModel.InitialValue ? 0 : primaryDeviceSetupInfo.Temperature.Value;
            this.TemperatureValue = this.Temperature.ToString(CultureInfo.CurrentCulture);
            this.TemperatureUnit = primaryDeviceSetupInfo.Temperature.Unit;

            this.Material = primaryDeviceSetupInfo.Material;
        }

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public string Error
        {
            get;
            private set;
        }

        /// <summary>
        /// This property returns error message
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>
        /// The message.
        /// </returns>
        public string this[string propertyName]
        {
            get
            {
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Performs the validation.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The message.</returns>
        private string PerformValidation(string propertyName)
        {
            //Message variable
            string message = string.Empty;
            double doubleValue;
            // Each case name must match the string given to the Validate attribute and to
            // OnPropertyChanged. Any other name falls through and yields an empty message, meaning
            // no error.
            switch (propertyName)
            {
                case "DiameterUnits":
                    // Undefined is the unit state the user has not chosen yet, so it is reported
                    // as an error.
                    if(this.DiameterUnits == DiameterUnits.None)
                    {
                        message = ResourceUtil.GetResource(typeof(Errors), "PrimaryDiameterInvalidUnitErrorMessage36", this.cultureID) as string;
                    }
                    break;
                case "DiameterValue":
                    // An empty or null string gets its own message, separate from the one for
                    // non-numeric text.
                    if (string.IsNullOrEmpty(this.DiameterValue))
                    {
                        message = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementDiameterInvalidValueErrorMessage29", this.cultureID) as string;
                    }
                    else if (!double.TryParse(this.DiameterValue, NumberStyles.Float, CultureInfo.CurrentCulture, out doubleValue))
                    {
                        message = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementDiameterInvalidValueErrorMessage124", this.cultureID) as string;
                    }
                    break;
                case "TemperatureUnit":
                    if (this.TemperatureUnit == TemperatureUnits.None)
                    {
                        message = ResourceUtil.GetResource(typeof(Errors), "PrimaryTemperatureInvalidUnitErrorMessage38", this.cultureID) as string;
                    }
                    break;
                case "TemperatureValue":
                    if (string.IsNullOrEmpty(this.TemperatureValue))
                    {
                        message = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementTemperatureInvalidValueErrorMessage37", this.cultureID) as string;
                    }
                    else if (!double.TryParse(this.TemperatureValue, NumberStyles.Float, CultureInfo.CurrentCulture, out doubleValue))
                    {
                        message = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementTemperatureInvalidValueErrorMessage125", this.cultureID) as string;
                    }
                    break;
            }
            return message;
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
                // The object is valid only if every validated property passes and the nested
                // primary device type is valid as well.
                bool validateObject = DataErrorInfoValidationUtil.Validate(this).IsValid;
                if (validateObject && this.PrimaryDeviceType.IsValid)
                {
                    this.Diameter = Convert.ToDouble(this.DiameterValue);
                    this.Temperature = Convert.ToDouble(this.TemperatureValue);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
