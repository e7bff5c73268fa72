/*
 * Holds a pipe setup form: diameter and temperature, each as typed text plus a numeric value and a
 * unit, a pipe material, and a thermal expansion coefficient. It validates them for data binding
 * through IDataErrorInfo. The NotAccelabar flag gates everything: while it is false, the diameter,
 * temperature and material setters store empty text or None whatever is assigned. Turning it true
 * loads default entries. Choosing a material turns the coefficient field on or off and clears it.
 * Only reading IsValid copies the validated text into the numeric backing data, so that getter
 * must run before Diameter or Temperature are trusted.
 */
using System;
using System.Globalization;
using System.ComponentModel;

using Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.ExpandFcw.UI.Models.Units;
using Welbetor.IA.ExpandFcw.UI.ViewModel.Data;

using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Units;
using AttributeValidate = Welbetor.IA.Fcw.UI.Common.Attributes.ValidateAttribute;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    ///  Pipe Setup View Model
    /// </summary>
    public class PipeSetupViewModel : ViewModelBase, IDataErrorInfo
    {
        #region declaration

        /// <summary>
        /// Initialize reads a stored value exactly equal to this as 0.
        /// </summary>
        private const double InitialValue = -999999;
        private Materials material;
        /// <summary>
        /// Holds the numeric diameter and its unit; Diameter and DiameterUnit read and write
        /// straight through it, while the typed text lives apart in diameterValue.
        /// </summary>
        private readonly DiameterDataViewModel diameterData;
        private readonly TemperatureDataViewModel temperatureData;
        /// <summary>
        /// Raw text as typed, checked by PerformValidation and converted into the numeric data only
        /// by IsValid.
        /// </summary>
        private string diameterValue;
        private string temperatureValue;
        /// <summary>
        /// Selects the language of error messages, while parsing always uses
        /// CultureInfo.CurrentCulture.
        /// </summary>
        private int cultureID;

        private bool isCoefficientEnabled;
        /// <summary>
        /// Starts false, so until it is set true every gated setter stores empty text or None.
        /// </summary>
        private bool notAccelabar;
        private string thermalExpansionValue;
        private string thermalExpansionUnit;
        #endregion
        #region constructor
        /// <summary>
        /// The data view models must exist before any property is touched, since Diameter,
        /// Temperature and both units dereference them.
        /// </summary>
        public PipeSetupViewModel()
        {
            // Declare the data view models
            temperatureData = new TemperatureDataViewModel();
            diameterData = new DiameterDataViewModel();
        }
        #endregion

        #region methods
        /// <summary>
        /// InitialValues 
        /// </summary>
        internal void Initialize(PipeSetupInfo pipeSetupInfo, int cultureId)
        {
            // Stored first so validation triggered by the property changes below already looks up
            // messages in this culture.
            cultureID = cultureId;

            // For example, a stored -999999 gives Diameter 0 and DiameterValue "0", while 12.5 is
            // kept as 12.5.
            Diameter = pipeSetupInfo.Diameter.Value == InitialValue ? 0 : pipeSetupInfo.Diameter.Value;
            // The text and units go through the gated setters, so unless NotAccelabar is already
            // true they end up empty or None, while the numeric Diameter and Temperature above are
            // kept.
            DiameterValue = Diameter.ToString(CultureInfo.CurrentCulture);

            DiameterUnit = pipeSetupInfo.Diameter.Unit;

            Temperature = pipeSetupInfo.Temperature.Value == InitialValue ? 0 : pipeSetupInfo.Temperature.Value;
            TemperatureValue = Temperature.ToString(CultureInfo.CurrentCulture);

            TemperatureUnit = pipeSetupInfo.Temperature.Unit;
            // Set last; the Material setter runs UpdateCoefficientStatus, which enables or
            // disables the coefficient and clears its text.
            Material = pipeSetupInfo.Material;
        }

        /// <summary>
        /// update the status of coefficient
        /// </summary>
        private void UpdateCoefficientStatus()
        {

            // Only a user-defined material lets the user type a coefficient; every assignment
            // passes through the setter and so clears the coefficient text even when the flag does
            // not change.
            if (Material == Materials.UserDefinedMaterial)
            {
                IsCoefficientEnabled = true;
            }
            else
            {
                IsCoefficientEnabled = false;
            }
        }

        /// <summary>
        /// Clears temperature and material as well as diameter; setting Material to None also
        /// disables the coefficient.
        /// </summary>
        private void ResetDiameter()
        {
            DiameterValue = string.Empty;
            DiameterUnit = DiameterUnits.None;
            TemperatureValue = string.Empty;
            TemperatureUnit = TemperatureUnits.None;
            Material = Materials.None;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Filled by the TemperatureUnit setter to match the chosen temperature scale.
        /// </summary>
        public string ThermalExpansionUnit
        {
            get
            {
                return thermalExpansionUnit;
            }
            set
            {
                thermalExpansionUnit = value;
                OnPropertyChanged("ThermalExpansionUnit");
            }
        }

        /// <summary>
        /// To enable coeficient of Thermal Expansion
        /// </summary>
        public bool IsCoefficientEnabled
        {
            get
            {
                return isCoefficientEnabled;
            }
            set
            {
                isCoefficientEnabled = value;
                // Any material assignment reaches this line, so re-selecting the user-defined
                // material also discards a typed coefficient.
                ThermalExpansionValue = string.Empty;
                OnPropertyChanged("IsCoefficientEnabled");
            }
        }

        public bool NotAccelabar
        {
            get
            {
                return notAccelabar;
            }

            set
            {
                // Acts only on a real change, so setting true twice does not overwrite edited
                // entries with the defaults.
                if (value != notAccelabar)
                {
                    // The flag is stored before the reset or the defaults, because each setter
                    // below checks it; written in the other order, the defaults would be blanked.
                    notAccelabar = value;
                    OnPropertyChanged("NotAccelabar");
                    if (notAccelabar == false)
                    {
                        ResetDiameter();
                    }
                    else
                    {
                        // The defaults are 0 inch, 20 Celsius and CarbonSteel. They are written as text
                        // in the current culture so they validate like typed input.
                        DiameterValue = (0).ToString(CultureInfo.CurrentCulture);
                        DiameterUnit = DiameterUnits.Inch;
                        TemperatureValue = (20).ToString(CultureInfo.CurrentCulture);
                        TemperatureUnit = TemperatureUnits.Celsius;
                        Material = Materials.CarbonSteel;
                    }
                }
            }
        }
        /// <summary>
        /// Gets the Thermal Expansion.
        /// <value>ThermalExpansionValue.</value>
        /// </summary>
        [AttributeValidate("ThermalExpansionValue")]
        public string ThermalExpansionValue
        {
            get
            {
                // While disabled, the getter returns empty whatever the field holds.
                if (!IsCoefficientEnabled)
                {
                    return string.Empty;
                }
                else
                {
                    return thermalExpansionValue;
                }
            }
            set
            {
                thermalExpansionValue = value;
                OnPropertyChanged("ThermalExpansionValue");
            }
        }

        /// <summary>
        /// Gets the Thermal Expansion.
        /// <value>ThermalExpansion.</value>
        /// </summary>
        public double ThermalExpansion
        {
            get
            {
                if (string.IsNullOrEmpty(ThermalExpansionValue))
                {
                    return 0;
                }

                return Convert.ToDouble(ThermalExpansionValue, CultureInfo.CurrentCulture);
            }
            set
            {
                // While the coefficient is disabled, the value is stored but the getter still
                // returns empty.
                ThermalExpansionValue = value.ToString(CultureInfo.CurrentCulture);
                OnPropertyChanged("ThermalExpansionValue");
            }
        }
        [AttributeValidate("DiameterValue")]
        public string DiameterValue
        {
            get
            {
                return diameterValue;
            }
            set
            {
                // The assigned value is kept only while NotAccelabar is true; for example,
                // assigning "12.5" while it is false leaves an empty string.
                diameterValue = value;
                if (NotAccelabar == false)
                {
                    diameterValue = string.Empty;
                }

                OnPropertyChanged("DiameterValue");
            }
        }

        /// <summary>
        /// Gets the diameter data.
        /// <value>diameterData.</value>
        /// </summary>
        public double Diameter
        {
            get
            {
                // Changes only through Initialize and IsValid, not when the text changes, and
                // raises no property change.
                return diameterData.DataValue.Value;
            }
            set
            {
                diameterData.DataValue.Value = value;
            }
        }

        /// <summary>
        /// Gets the diameter Data Unit
        /// </summary>
        [AttributeValidate("DiameterUnit")]
        public DiameterUnits DiameterUnit
        {
            get
            {
                return diameterData.DataValue.Unit;
            }
            set
            {
                // Same gating as the text: while NotAccelabar is false, any assigned unit is
                // replaced by None.
                diameterData.DataValue.Unit = value;
                if (NotAccelabar == false)
                {
                    diameterData.DataValue.Unit = DiameterUnits.None;
                }

                OnPropertyChanged("DiameterUnit");
            }
        }

        /// <summary>
        /// Gets the diameter unit model.
        /// <value>DiameterUnitModel.</value>
        /// </summary>
        public UnitModel DiameterUnitModel
        {
            get
            {
                return diameterData.UnitModel;
            }
        }

        /// <summary>
        /// Gets the Temperature unit model.
        /// <value>TemperatureUnitModel.</value>
        /// </summary>
        public UnitModel TemperatureUnitModel
        {
            get
            {
                return temperatureData.UnitModel;
            }
        }

        [AttributeValidate("TemperatureValue")]
        public string TemperatureValue
        {
            get
            {
                return temperatureValue;
            }
            set
            {
                // Gated like DiameterValue: the text is emptied while NotAccelabar is false.
                temperatureValue = value;
                if (NotAccelabar == false)
                {
                    temperatureValue = string.Empty;
                }

                OnPropertyChanged("TemperatureValue");
            }
        }

        /// <summary>
        /// Gets the Temperature data.
        /// <value>temperatureData.</value>
        /// </summary>
        public double Temperature
        {
            get
            {
                return temperatureData.DataValue.Value;
            }
            set
            {
                // Written directly, without gating or a change notification, which lets IsValid
                // store a fixed temperature.
                temperatureData.DataValue.Value = value;
            }
        }

        /// <summary>
        /// Gets the Temeperature Data Unit
        /// </summary>
        [AttributeValidate("TemperatureUnit")]
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return temperatureData.DataValue.Unit;
            }
            set
            {
                // While NotAccelabar is false, the unit is always stored as None, whatever
                // was assigned.
                temperatureData.DataValue.Unit = value;
                if (NotAccelabar == false)
                {
                    temperatureData.DataValue.Unit = TemperatureUnits.None;
                }

                // Kelvin shares the per-degree-Celsius unit because one kelvin step equals one
                // Celsius step. For example, None gives an empty unit label.
                if (temperatureData.DataValue.Unit == TemperatureUnits.Celsius || temperatureData.DataValue.Unit == TemperatureUnits.Kelvin)
                {
                    ThermalExpansionUnit = @"m/m/degC";
                }
                else if (temperatureData.DataValue.Unit == TemperatureUnits.Fahrenheit)
                {
                    ThermalExpansionUnit = @"in/in/degF";
                }
                else
                {
                    ThermalExpansionUnit = string.Empty;
                }

                OnPropertyChanged("TemperatureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the Pipe Material property.
        /// </summary>
        public Materials Material
        {
            get
            {
                return material;
            }

            set
            {
                // The OnPropertyChanged call and coefficient update below run on every assignment,
                // even when the value is unchanged.
                material = value;
                // While NotAccelabar is false, the material is always stored as None.
                if (NotAccelabar == false)
                {
                    material = Materials.None;
                }

                OnPropertyChanged("Material");
                // Runs after the material is final, so the coefficient state follows the stored
                // value rather than the assigned one.
                UpdateCoefficientStatus();
            }
        }

        #endregion

        #region IDataErrorInfo
        public string Error
        {
            get
            {
                // No whole-object error is reported; all errors come from the indexer per
                // property.
                return null;
            }
        }

        public string this[string propertyName]
        {
            get
            {
                // The binding engine calls this with a property name and treats an empty result as
                // valid.
                return PerformValidation(propertyName);
            }
        }

        private string PerformValidation(string propertyName)
        {
            // Any name not listed below falls through the switch and is valid.
            string errorMessage = string.Empty;
            switch (propertyName)
            {
                case "DiameterUnit":
                    // Units are required only while NotAccelabar is true; otherwise None is the
                    // expected state.
                    if (NotAccelabar == true && DiameterUnit == DiameterUnits.None)
                    {
                        errorMessage = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PipeDiameterInvalidUnitErrorMessage122", cultureID) as string;
                    }
                    break;
                case "DiameterValue":
                    if (NotAccelabar == true)
                    {
                        // Empty and unparsable text get different messages; for example, "" gives
                        // message 40 and "abc" gives message 126.
                        if (string.IsNullOrEmpty(DiameterValue))
                        {
                            errorMessage = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PipeDiameterInvalidValueErrorMessage40", cultureID) as string;
                        }
                        else
                        {
                            float number;
                            // NumberStyles.Float accepts a sign, a decimal point, an exponent and
                            // surrounding spaces but no thousands separator, so in en-US "1e3"
                            // passes and "1,000" fails.
                            if (!float.TryParse(DiameterValue, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                            {
                                errorMessage = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PipeDiameterInvalidValueErrorMessage126", cultureID) as string;
                            }
                        }
                    }
                    break;
                case "TemperatureUnit":
                    if (NotAccelabar == true && TemperatureUnit == TemperatureUnits.None)
                    {
                        errorMessage = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PipeTemperatureInvalidUnitErrorMessage72", cultureID) as string;
                    }
                    break;
                case "TemperatureValue":
                    if (NotAccelabar == true)
                    {
                        if (string.IsNullOrEmpty(TemperatureValue))
                        {
                            errorMessage = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PipeTemperatureInvalidValueErrorMessage71", cultureID) as string;
                        }
                        else
                        {
                            float number;
                            if (!float.TryParse(TemperatureValue, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                            {
                                errorMessage = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PipeTemperatureInvalidValueErrorMessage127", cultureID) as string;
                            }
                        }
                    }
                    break;
                case "ThermalExpansionValue":
                    // Checked only while enabled; when disabled, the getter returns empty anyway,
                    // which would otherwise always fail.
                    if (IsCoefficientEnabled == true)
                    {
                        if (string.IsNullOrEmpty(ThermalExpansionValue))
                        {
                            errorMessage = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PipeMaterialInvalidThermalCoefficient1", cultureID) as string;
                        }
                        else
                        {
                            float number;
                            if (!float.TryParse(ThermalExpansionValue, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                            {
                                errorMessage = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PipeMaterialInvalidThermalCoefficient2", cultureID) as string;
                            }
                        }
                    }
                    break;
            }
            return errorMessage;
        }

        public bool IsValid
        {
            get
            {
                //  If ui is valid, model values are updated
                //  else calculation is not performed
                if (DataErrorInfoValidationUtil.Validate(this).IsValid)
                {
                    if (NotAccelabar == true)
                    {
                        // For example, with en-US and DiameterValue "2.5", Diameter becomes 2.5;
                        // the units were already set through the setters.
                        Diameter = Convert.ToDouble(DiameterValue, CultureInfo.CurrentCulture);
                        Temperature = Convert.ToDouble(TemperatureValue, CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        // This branch writes the backing data and the material field directly
                        // rather than through the property setters. While NotAccelabar is false,
                        // those setters would force the units to None and the material to
                        // None, overwriting these fixed values. No property change is raised,
                        // so the screen is not refreshed with them.
                        diameterData.DataValue.Unit = DiameterUnits.Inch;
                        // The Temperature setter is not gated, so it can be used here, unlike the
                        // unit and material setters.
                        Temperature = 21.1111;
                        temperatureData.DataValue.Unit = TemperatureUnits.Celsius;
                        material = Materials.CarbonSteel;
                    }

                    // Each read of this getter rewrites the numeric data, so it has side effects
                    // and is not a plain query.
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
