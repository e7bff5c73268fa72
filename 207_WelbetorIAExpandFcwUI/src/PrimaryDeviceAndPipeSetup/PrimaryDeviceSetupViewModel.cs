using Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.ExpandFcw.UI.ViewModel.Data;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Utility;
using System;
using System.ComponentModel;
using System.Globalization;
using Welbetor.IA.ExpandFcw.UI.Models.Units;
using Welbetor.IA.Fcw.UI.Common.Attributes;

namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// ViewModel for PrimaryDeviceSetup Control is represent the working of VML_FCCALC101 and 
    /// working for FCW8006.
    /// </summary>
    /// <created>20.09.2013</created>
    /// <changed>20.09.2013</changed>
    public class PrimaryDeviceSetupViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Value representing an uninitialized data value
        /// </summary>
        private const double InitialValue = -999999d;

        /// <summary>
        /// Temperature Data View Model
        /// </summary>
        private readonly TemperatureDataViewModel temperatureData;

        /// <summary>
        /// Diameter Data View Model
        /// </summary>
        private readonly DiameterDataViewModel diameterData;

        /// <summary>
        /// The primary device type
        /// </summary>
        private PrimaryDeviceTypeInfoViewModel primaryDeviceType;

        /// <summary>
        /// The material
        /// </summary>
        private Materials material;

        /// <summary>
        /// The material enabled status
        /// </summary>
        private bool isMaterialEnabled;

        /// <summary>
        /// The not pitot tube status
        /// </summary>
        private bool notPitotTube;

        /// <summary>
        /// The thermal coefficient status
        /// </summary>
        private bool isCoefficientEnabled;

        /// <summary>
        /// The thermal expansion value
        /// </summary>
        private string thermalExpansionValue;

        /// <summary>
        /// The temperature value
        /// </summary>
        private string temperatureValue;

        /// <summary>
        /// The diameter value
        /// </summary>
        private string diameterValue;

        /// <summary>
        /// The culture identifier
        /// </summary>
        private int cultureID;

        /// <summary>
        /// The thermal expansion unit
        /// </summary>
        private string thermalExpansionUnit;

        /// <summary>
        /// Creates a new instance of PrimaryDeviceSetupViewModel class
        /// Initializes a new instance of the PrimaryDeviceSetupViewModel class.
        /// </summary>
        /// <changed>20.09.2013</changed>
        public PrimaryDeviceSetupViewModel()
        {
            //Initializing the objects TemperatureDataViewModel, DiameterDataViewModel
            this.temperatureData = new TemperatureDataViewModel();
            this.diameterData = new DiameterDataViewModel();
        }

        /// <summary>
        /// Initializes the specified primary device setup information.
        /// </summary>
        /// <param name="primaryDeviceSetupInfo">The primary device setup information.</param>
        /// <param name="cultureId">The culture identifier.</param>
        internal void Initialize(PrimaryDeviceSetupInfo primaryDeviceSetupInfo, int cultureId)
        {
            // Reference check
            if (primaryDeviceSetupInfo == null)
            {
                // A null setup leaves every field unchanged, including the culture used for error
                // text.
                return;
            }

            // The culture is stored before the type is initialised, and every error text later
            // uses it.
            this.cultureID = cultureId;
            // Primary device type
            this.PrimaryDeviceType.Initialize(primaryDeviceSetupInfo.TypeInfo, this.cultureID);

            // Diameter
            this.Diameter = primaryDeviceSetupInfo.Diameter.Value == InitialValue ? 0 : primaryDeviceSetupInfo.Diameter.Value;
            // The text is written through the setter, so it ends empty unless NotPitotTube is
            // already true when Initialize runs.
            this.DiameterValue = this.Diameter.ToString(CultureInfo.CurrentCulture);
            this.DiameterUnits = primaryDeviceSetupInfo.Diameter.Unit;

            // Temperature
            this.Temperature = primaryDeviceSetupInfo.Temperature.Value == InitialValue ? 0 : primaryDeviceSetupInfo.Temperature.Value;
            this.TemperatureValue = this.Temperature.ToString(CultureInfo.CurrentCulture);
            this.TemperatureUnit = primaryDeviceSetupInfo.Temperature.Unit;

            // Material
            this.Material = primaryDeviceSetupInfo.Material;
        }

        /// <summary>
        /// Updates the coefficient status.
        /// </summary>
        private void UpdateCoefficientStatus()
        {
            if (this.Material == Materials.UserDefinedMaterial)
            {
                this.IsCoefficientEnabled = true;
            }
            else
            {
                this.IsCoefficientEnabled = false;
            }
        }

        /// <summary>
        /// Reset the details
        /// </summary>
        private void Reset()
        {
            // The setters run in this order, but because NotPitotTube is already false, each one
            // stores empty or None whatever it is given.
            this.DiameterValue = string.Empty;
            this.DiameterUnits = DiameterUnits.None;
            this.TemperatureValue = string.Empty;
            this.TemperatureUnit = TemperatureUnits.None;
        }

        /// <summary>
        /// Resets the material.
        /// </summary>
        private void ResetMaterial()
        {
            // Enabling material gives StainlessSteel304 and disabling it gives None; the Material setter
            // still turns either into None for a pitot tube.
            this.Material = this.isMaterialEnabled ? Materials.StainlessSteel304 : Materials.None;
        }

        /// <summary>
        /// Gets or sets the unit of the thermal expansion value
        /// </summary>
        /// <value>
        /// The thermal expansion unit.
        /// </value>
        public string ThermalExpansionUnit
        {
            get
            {
                return this.thermalExpansionUnit;
            }

            set
            {
                this.thermalExpansionUnit = value;
                this.OnPropertyChanged("ThermalExpansionUnit");
            }
        }

        /// <summary>
        /// Gets or sets being represent Not pitot tube 
        /// </summary>
        /// <value>
        /// The not pitot tube.
        /// </value>
        public bool NotPitotTube
        {
            get
            {
                return this.notPitotTube;
            }

            // Only a real change runs the defaults or the reset, so setting the same value twice
            // keeps the user's entries.
            set
            {
                if (value != this.notPitotTube)
                {
                    this.notPitotTube = value;
                    // The flag is stored before the values are written, because the value and unit
                    // setters check NotPitotTube and would blank their input if the old flag were
                    // still in place.
                    this.OnPropertyChanged("NotPitotTube");
                    // Set diameter as empty and unit is NONE 
                    if (!this.notPitotTube)
                    {
                        // Reset the values
                        this.Reset();
                    }
                    else
                    {
                        // Set the value as 0 and unit is in
                        this.DiameterValue = 0.ToString(CultureInfo.CurrentCulture);
                        this.DiameterUnits = DiameterUnits.Inch;

                        // Set the temperature value as 20 and degF
                        this.TemperatureValue = 20.ToString(CultureInfo.CurrentCulture);
                        this.TemperatureUnit = TemperatureUnits.Fahrenheit;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is material enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is material enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsMaterialEnabled
        {
            get
            {
                return this.isMaterialEnabled;
            }

            set
            {
                if (value != this.isMaterialEnabled)
                {
                    this.isMaterialEnabled = value;
                    this.OnPropertyChanged("IsMaterialEnabled");
                    this.ResetMaterial();
                }
            }
        }

        /// <summary>
        /// Gets or sets a boolean indicating the thermal coefficient status
        /// </summary>
        /// <value>
        /// The thermal coefficient status.
        /// </value>
        public bool IsCoefficientEnabled
        {
            get
            {
                return this.isCoefficientEnabled;
            }

            set
            {
                // Every assignment clears the entered coefficient, even one that sets the same
                // value, so an unchanged material still wipes what the user typed.
                this.isCoefficientEnabled = value;
                
                this.ThermalExpansionValue = string.Empty;
                this.OnPropertyChanged("IsCoefficientEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the thermal expansion value.
        /// </summary>
        /// <value>
        /// The thermal expansion value.
        /// </value>
        [Validate("ThermalExpansionValue")]
        public string ThermalExpansionValue
        {
            get
            {
                // While the coefficient is disabled the stored text is hidden, so validation and
                // ThermalExpansion both see an empty string and ThermalExpansion gives 0.
                return this.IsCoefficientEnabled ? this.thermalExpansionValue : string.Empty;
            }

            set
            {
                this.thermalExpansionValue = value;
                this.OnPropertyChanged("ThermalExpansionValue");
            }
        }

        /// <summary>
        /// Gets or sets the thermal expansion.
        /// </summary>
        /// <value>
        /// The thermal expansion.
        /// </value>
        public double ThermalExpansion
        {
            get
            {
                // Empty text gives 0; any other text is converted with the current culture and
                // throws FormatException when it is not a number, so validate before reading.
                return string.IsNullOrEmpty(this.ThermalExpansionValue) ? 0 : Convert.ToDouble(this.ThermalExpansionValue, CultureInfo.CurrentCulture);
            }

            set
            {
                // The setter raises the same notice again, so bound views get two notices for one
                // assignment.
                this.ThermalExpansionValue = value.ToString(CultureInfo.CurrentCulture);
                this.OnPropertyChanged("ThermalExpansionValue");
            }
        }

        /// <summary>
        /// Gets or sets the material of the element.
        /// </summary>
        /// <value>
        /// The material.
        /// </value>
        public Materials Material
        {
            get
            {
                return this.material;
            }

            // The value is stored first and then replaced with None when the element is a pitot
            // tube, so a pitot tube never keeps a material; UpdateCoefficientStatus runs after the
            // notice, so the coefficient state always follows the stored value, including None.
            set
            {
                this.material = value;
                if (!this.NotPitotTube)
                {
                    this.material = Materials.None;
                }

                this.OnPropertyChanged("Material");
                this.UpdateCoefficientStatus();
            }
        }

        /// <summary>
        /// Gets or sets the type of the primary device.
        /// </summary>
        /// <value>
        /// The type of the primary device.
        /// </value>
        public PrimaryDeviceTypeInfoViewModel PrimaryDeviceType
        {
            get
            {
                // Created on first read, so Initialize and IsValid can use it without a null
                // check.
                return this.primaryDeviceType ?? (this.primaryDeviceType = new PrimaryDeviceTypeInfoViewModel());
            }

            set
            {
                this.primaryDeviceType = value;
            }
        }

        /// <summary>
        /// Gets or sets the temperature value.
        /// </summary>
        /// <value>
        /// The temperature value.
        /// </value>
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
                // A pitot tube keeps no temperature text, whatever value comes in.
                if (!this.NotPitotTube)
                {
                    this.temperatureValue = string.Empty;
                }

                this.OnPropertyChanged("TemperatureValue");
            }
        }

        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        /// <value>
        /// The temperature.
        /// </value>
        public double Temperature
        {
            get
            {
                return this.temperatureData.DataValue.Value;
            }

            set
            {
                this.temperatureData.DataValue.Value = value;
                this.OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// Gets or sets the temperature unit.
        /// </summary>
        /// <value>
        /// The temperature unit.
        /// </value>
        [Validate("TemperatureUnit")]
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return this.temperatureData.DataValue.Unit;
            }

            set
            {
                // The unit is stored first and then forced to None for a pitot tube, and
                // ThermalExpansionUnit is derived from the stored unit, so a pitot tube always
                // ends with an empty expansion unit.
                this.temperatureData.DataValue.Unit = value;
                if (!this.NotPitotTube)
                {
                    this.temperatureData.DataValue.Unit = TemperatureUnits.None;
                }

                // The label is taken from the temperature unit: F and R give "in/in/degF", C gives
                // "m/m/degC", and any other unit, None included, gives an empty label.
                if (this.temperatureData.DataValue.Unit == TemperatureUnits.Fahrenheit || this.temperatureData.DataValue.Unit == TemperatureUnits.Rankine)
                {
                    this.ThermalExpansionUnit = "in/in/degF";
                }
                else if (this.temperatureData.DataValue.Unit == TemperatureUnits.Celsius)
                {
                    this.ThermalExpansionUnit = "m/m/degC";
                }
                else
                {
                    this.ThermalExpansionUnit = string.Empty;
                }

                this.OnPropertyChanged("TemperatureUnit");
            }
        }

        /// <summary>
        /// Gets the temperature unit model.
        /// </summary>
        /// <value>
        /// The temperature unit model.
        /// </value>
        public UnitModel TemperatureUnitModel
        {
            get
            {
                return this.temperatureData.UnitModel;
            }
        }

        /// <summary>
        /// Gets or sets the diameter value.
        /// </summary>
        /// <value>
        /// The diameter value.
        /// </value>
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
                // A pitot tube keeps no diameter text, whatever value comes in.
                if (!this.NotPitotTube)
                {
                    this.diameterValue = string.Empty;
                }

                this.OnPropertyChanged("DiameterValue");
            }
        }

        /// <summary>
        /// Gets or sets the diameter.
        /// </summary>
        /// <value>
        /// The diameter.
        /// </value>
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
        /// Gets or sets the diameter units.
        /// </summary>
        /// <value>
        /// The diameter units.
        /// </value>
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
                // Like the temperature unit, a pitot tube always ends with DiameterUnits.None.
                if (!this.NotPitotTube)
                {
                    this.diameterData.DataValue.Unit = DiameterUnits.None;
                }

                this.OnPropertyChanged("DiameterUnits");
            }
        }

        /// <summary>
        /// Gets the diameter unit model.
        /// </summary>
        /// <value>
        /// The diameter unit model.
        /// </value>
        public UnitModel DiameterUnitModel
        {
            get
            {
                return this.diameterData.UnitModel;
            }
        }

        #region Implementation of IDataErrorInfo

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// The error message for the property. The default is an empty string ("").
        /// </returns>
        /// <param name="propertyName">The name of the property whose error message to get. </param>
        /// <filterpriority>2</filterpriority>
        public string this[string propertyName]
        {
            get { return this.PerformValidation(propertyName); }
        }

        /// <summary>
        /// Performs the validation.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>returns the validation the information</returns>
        private string PerformValidation(string propertyName)
        {
            // Any property without a case below, the material among them, always returns an empty
            // string and counts as valid.
            var error = string.Empty;
            switch (propertyName)
            {
                case "DiameterUnits":
                    if (this.NotPitotTube && this.DiameterUnits == DiameterUnits.None)
                    {
                        error = ResourceUtil.GetResource(typeof(Errors), "PrimaryDiameterInvalidUnitErrorMessage36", this.cultureID) as string;
                    }
                    break;
                case "DiameterValue":
                    // Diameter and temperature are only checked for a non-pitot element; for a
                    // pitot tube the blanked values pass.
                    if (this.NotPitotTube)
                    {
                        if (string.IsNullOrEmpty(this.DiameterValue))
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementDiameterInvalidValueErrorMessage29", this.cultureID) as string;
                        }
                        else
                        {
                            float value;
                            if (!float.TryParse(this.DiameterValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                            {
                                error = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementDiameterInvalidValueErrorMessage124", this.cultureID) as string;
                            }
                        }
                    }
                    break;
                case "TemperatureUnit":
                    if (this.NotPitotTube && this.TemperatureUnit == TemperatureUnits.None)
                    {
                        error = ResourceUtil.GetResource(typeof(Errors), "PrimaryTemperatureInvalidUnitErrorMessage38", this.cultureID) as string;
                    }

                    break;
                case "TemperatureValue":
                    if (this.NotPitotTube)
                    {
                        if (string.IsNullOrEmpty(this.TemperatureValue))
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementTemperatureInvalidValueErrorMessage37", this.cultureID) as string;
                        }
                        else
                        {
                            float value;
                            if (!float.TryParse(this.TemperatureValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                            {
                                error = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementTemperatureInvalidValueErrorMessage125", this.cultureID) as string;
                            }
                        }
                    }

                    break;
                case "ThermalExpansionValue":
                    // The coefficient is checked only when the material is Other, which is the
                    // only material that enables it.
                    if (this.IsCoefficientEnabled)
                    {
                        if (string.IsNullOrEmpty(this.ThermalExpansionValue))
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementMaterialInvalidThermalCoefficient1", this.cultureID) as string;
                        }
                        else
                        {
                            float value;
                            if (!float.TryParse(this.ThermalExpansionValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                            {
                                error = ResourceUtil.GetResource(typeof(Errors), "PrimaryElementMaterialInvalidThermalCoefficient2", this.cultureID) as string;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            return error;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // Validates the properties
                if (!DataErrorInfoValidationUtil.Validate(this).IsValid || !this.PrimaryDeviceType.IsValid)
                {
                    return false;
                }

                // This getter writes state: reading IsValid copies the checked strings into
                // Diameter and Temperature, or loads the pitot tube values, so a binding that
                // reads it changes the model.
                if (this.NotPitotTube)
                {
                    this.Diameter = Convert.ToDouble(this.DiameterValue, CultureInfo.CurrentCulture);
                    this.Temperature = Convert.ToDouble(this.TemperatureValue, CultureInfo.CurrentCulture);
                }
                else
                {
                    // A pitot tube gets fixed values written straight into the backing data,
                    // skipping the setters, because those setters would force the units to None
                    // and the material to None while NotPitotTube is false.
                    this.Diameter = 0;
                    this.diameterData.DataValue.Unit = DiameterUnits.Inch;
                    this.Temperature = 20;
                    this.temperatureData.DataValue.Unit = TemperatureUnits.Fahrenheit;
                    // Writing the field skips the Material setter, so no change notice is raised
                    // and the coefficient state stays as it was.
                    this.material = Materials.CarbonSteel;
                }

                return true;
            }
        }
        #endregion Implementation of IDataErrorInfo
    }
}
