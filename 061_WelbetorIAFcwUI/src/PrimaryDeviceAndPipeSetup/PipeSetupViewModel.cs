namespace Welbetor.IA.Fcw.UI.PrimaryDeviceAndPipeSetup
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using Welbetor.IA.Fcw.UI.Models.Units;
    using Welbetor.IA.Fcw.UI.ViewModel.Data;

    /// <summary>
    ///     Defines the PipeSetupViewModel class
    /// </summary>
    public class PipeSetupViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Private and Constant Members

        /// <summary>
        /// Initial default value for diameter and temperature values
        /// </summary>
        private const double InitialValue = -999999.0;

        /// <summary>
        /// Holds material type
        /// </summary>
        private Materials material;

        /// <summary>
        /// instance of view model DiameterDataViewModel for diameter values
        /// </summary>
        private readonly DiameterDataViewModel diameterData;

        /// <summary>
        /// instance of view model TemperatureDataViewModel for temperature values
        /// </summary>
        private readonly TemperatureDataViewModel temperatureData;

        /// <summary>
        /// holds diameter Value
        /// </summary>
        private string diameterValue;

        /// <summary>
        /// holds temperature Value
        /// </summary>
        private string temperatureValue;

        /// <summary>
        /// CultureId from configuration
        /// </summary>
        private int cultureID;

        #endregion

        #region Public Properties

        /// <summary>
        ///  Gets and Sets diameter properties.
        /// </summary>
        [ValidateAttribute("DiameterValue")]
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
        ///  Gets and Sets diameter value.
        /// </summary>
        public double Diameter
        {
            get { return this.diameterData.DataValue.Value; }

            set { this.diameterData.DataValue.Value = value; }
        }

        /// <summary>
        ///  Gets and Sets diameter unit
        /// </summary>
        [ValidateAttribute("DiameterUnit")]
        public DiameterUnits DiameterUnit
        {
            get
            {
                return this.diameterData.DataValue.Unit;
            }

            set
            {
                this.diameterData.DataValue.Unit = value;
                this.OnPropertyChanged("DiameterUnit");
            }
        }

        /// <summary>
        ///  Gets Diameter Unit Model
        /// </summary>
        public UnitModel DiameterUnitModel
        {
            get { return this.diameterData.UnitModel; }
        }

        /// <summary>
        ///  Gets Temperature Unit Model
        /// </summary>
        public UnitModel TemperatureUnitModel
        {
            get { return this.temperatureData.UnitModel; }
        }

        /// <summary>
        ///  Gets and Sets temperature properties.
        /// </summary>
        [ValidateAttribute("TemperatureValue")]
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
        /// Gets and Sets temperature value.
        /// </summary>
        public double Temperature
        {
            get { return this.temperatureData.DataValue.Value; }

            set { this.temperatureData.DataValue.Value = value; }
        }

        /// <summary>
        ///  Gets and Sets temperature unit
        /// </summary>
        [ValidateAttribute("TemperatureUnit")]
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
        ///  Gets and Sets material value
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
        #endregion

        #region Constructor
        
        /// <summary>
        ///  Initializes a new instance of the <see cref="PipeSetupViewModel" /> class
        /// </summary>
        public PipeSetupViewModel()
        {
            this.temperatureData = new TemperatureDataViewModel();
            this.diameterData = new DiameterDataViewModel();
        }

        #endregion

        #region IDataErrorInfo Implementation

        /// <summary>
        /// Gets a message that describes any validation errors for this object.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        ///     Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="propertyName">
        /// The name.
        /// </param>
        /// <returns>
        /// return string
        /// </returns>
        public string this[string propertyName]
        {
            get { return this.PerformValidation(propertyName); }
        }

        /// <summary>
        ///     This method will give the validation against the given prop.
        /// </summary>
        /// <param name="propertyName">
        /// Property name.
        /// </param>
        /// <returns>
        /// Returns string
        /// </returns>
        private string PerformValidation(string propertyName)
        {
            // An empty string, not null, means no error for the property; names not listed here
            // always pass.
            string errorMessageValidate = string.Empty;

            switch (propertyName)
            {
                case "DiameterUnit":
                    // None is the one diameter unit this screen refuses; every other unit passes.
                    if (DiameterUnit == DiameterUnits.None)
                    {
                        errorMessageValidate = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), "PipeDiameterInvalidUnitErrorMessage122", cultureID) as string; 
                    }

                    break;

                case "DiameterValue":
                    if (string.IsNullOrEmpty(this.DiameterValue))
                    {
                        errorMessageValidate = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), "PipeDiameterInvalidValueErrorMessage40", cultureID) as string; 
                    }
                    else
                    {
                        double d;
                        // Parsing uses CurrentCulture, while the message comes from the configured
                        // cultureID, so the accepted decimal separator follows the machine rather
                        // than the chosen language.
                        if (!double.TryParse(this.DiameterValue, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                        {
                            errorMessageValidate = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), "PipeDiameterInvalidValueErrorMessage126", cultureID) as string; 
                        }
                    }

                    break;

                case "TemperatureUnit":
                    // K is the one temperature unit this screen refuses.
                    if (TemperatureUnit == TemperatureUnits.Kelvin)
                    {
                        errorMessageValidate = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), "PipeTemperatureInvalidUnitErrorMessage72", cultureID) as string; 
                    }

                    break;

                case "TemperatureValue":
                    if (string.IsNullOrEmpty(this.TemperatureValue))
                    {
                        errorMessageValidate = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), "PipeTemperatureInvalidValueErrorMessage71", cultureID) as string; 
                    }
                    else
                    {
                        double t;
                        // Only the format is checked; any number, negative or zero included, is
                        // accepted.
                        if (!double.TryParse(this.TemperatureValue, NumberStyles.Float, CultureInfo.CurrentCulture, out t))
                        {
                            errorMessageValidate = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), "PipeTemperatureInvalidValueErrorMessage127", cultureID) as string;
                        }
                    }

                    break;
            }

            return errorMessageValidate;
        }

        /// <summary>
        ///  This function returns IsValid property
        /// </summary>
        /// <returns>
        /// returns true if validation check will pass.
        /// </returns>
        public bool IsValid
        {
            get
            {
                // Text is copied into the numeric values only after all checks pass, so Diameter
                // and Temperature keep their previous numbers while the input is invalid.
                if (DataErrorInfoValidationUtil.Validate(this).IsValid)
                {
                    this.Diameter = Convert.ToDouble(this.DiameterValue);
                    this.Temperature = Convert.ToDouble(this.TemperatureValue);
                    return true;
                }
                
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Initialize view model with data from UI.
        /// </summary>
        /// <param name="pipeSetupInfo">Setup information of pipe</param>
        /// <param name="cultureID">CultureId set by user</param>
        internal void Initialize(PipeSetupInfo pipeSetupInfo, int cultureID)
        {
            this.cultureID = cultureID;
            // The stored sentinel -999999.0 means no value was ever set; it is shown as 0 instead.
            // The comparison is exact, so only that precise value counts as unset.
            this.Diameter = pipeSetupInfo.Diameter.Value == InitialValue ? 0 : pipeSetupInfo.Diameter.Value;
            // The text is formatted in the current culture, matching the culture PerformValidation
            // parses with, so a value written here passes its own check.
            this.DiameterValue = this.Diameter.ToString(CultureInfo.CurrentCulture);
            this.DiameterUnit = pipeSetupInfo.Diameter.Unit;
            this.Temperature = pipeSetupInfo.Temperature.Value == InitialValue ? 0 : pipeSetupInfo.Temperature.Value;
            this.TemperatureValue = this.Temperature.ToString(CultureInfo.CurrentCulture);
            this.TemperatureUnit = pipeSetupInfo.Temperature.Unit;
            this.Material = pipeSetupInfo.Material;
        }
    }
}
