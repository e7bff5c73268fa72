/*
 * Holds the viscosity side of the fluid physical property step: molecular weight, isentropic
 * exponent, and the viscosity and temperature display units. The display units are stored on the
 * ViscosityItemCollection rather than in fields, so both unit properties need that collection to
 * be non-null. Each of the two numbers exists twice: as text the user edits, validated per
 * property through IDataErrorInfo, and as a double. The double setters format the value into the
 * text, while the text reaches the doubles only when IsValid succeeds. A caller must therefore
 * read IsValid before the doubles to get edited values, as the parent view model's ProcessData
 * does.
 */
namespace Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    using Welbetor.IA.ExpandFcw.UI.Models.Units;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    /// <summary>
    /// Represents the viscosity view model
    /// </summary>
    public class FluidPhysicalPropertyViscosityViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Fixed at construction; only IsGasSetup reads it.
        /// </summary>
        private readonly FluidType fluidType;

        /// <summary>
        /// Committed values, changed by the double setters or by a successful IsValid, never by
        /// editing the text alone.
        /// </summary>
        private double molecularweight;

        private double isentropicExponent;

        /// <summary>
        /// Created per instance and exposed through read-only UnitModel properties.
        /// </summary>
        private readonly TemperatureUnitModel temperatureUnitModel;

        private readonly ViscosityUnitModel viscosityUnitModel;

        /// <summary>
        /// Text bound for editing; PerformValidation checks it and IsValid parses it.
        /// </summary>
        private string molecularWeightValue;

        private string isentropicExponentValue;

        /// <summary>
        /// The culture Id.
        /// </summary>
        private readonly int cultureID;
        #endregion Fields

        #region IDataErrorInfo

        /// <summary>
        /// Gets validation result
        /// </summary>
        public bool IsValid
        {
            get
            {
                // DataErrorInfoValidationUtil.Validate runs over this instance. Only a passing
                // result lets the text be converted, so a failed check leaves both doubles at
                // their previous values.
                var result = DataErrorInfoValidationUtil.Validate(this);
                if (result.IsValid)
                {
                    // Parsed with CurrentCulture, the same culture float.TryParse uses in
                    // PerformValidation, so text that passed validation also parses here.
                    this.molecularweight = Convert.ToDouble(this.molecularWeightValue, CultureInfo.CurrentCulture);
                    this.isentropicExponent = Convert.ToDouble(this.isentropicExponentValue, CultureInfo.CurrentCulture);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        public string Error
        {
            // There is no object-level error; errors are reported per property through the
            // indexer.
            get { return null; }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The error message.</returns>
        public string this[string propertyName]
        {
            get
            {
                // An empty string means the property is valid.
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Check data
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>Validation result.</returns>
        private string PerformValidation(string propertyName)
        {
            // Property names not listed in the switch return this empty string and so count as
            // valid.
            string result = string.Empty;
            float nResult;
            switch (propertyName)
            {
                // Molecular weight only has to be present and numeric; unlike the exponent, zero
                // or negative values pass.
                case "MolecularWeightValue":
                    if (string.IsNullOrEmpty(this.molecularWeightValue))
                    {
                        result = ResourceUtil.GetResource(typeof(Errors), "MolecularWeightInvalidValueErrorMessage180", this.cultureID) as string;
                        break;
                    }

                    // NumberStyles.Float accepts a sign, a decimal point, an exponent and
                    // surrounding white space, but no group separators. With an en-US culture,
                    // "2.8e1" passes while "1,000" fails this second check.
                    if (!float.TryParse(this.molecularWeightValue, NumberStyles.Float, CultureInfo.CurrentCulture, out nResult))
                    {
                        result = ResourceUtil.GetResource(typeof(Errors), "MolecularWeightInvalidValueErrorMessage181", this.cultureID) as string;
                        break;
                    }

                    break;
                case "IsentropicExponentValue":
                    if (string.IsNullOrEmpty(this.isentropicExponentValue))
                    {
                        result = ResourceUtil.GetResource(typeof(Errors), "IsentropicExponentInvalidValueErrorMessage133", this.cultureID) as string;
                        break;
                    }

                    if (!float.TryParse(this.isentropicExponentValue, NumberStyles.Float, CultureInfo.CurrentCulture, out nResult))
                    {
                        result = ResourceUtil.GetResource(typeof(Errors), "IsentropicExponentInvalidValueErrorMessage135", this.cultureID) as string;
                        break;
                    }

                    // The exponent must be strictly positive: "0" and "-1.3" both parse but are
                    // rejected here. The parent view model replaces such stored values with 1.3 on
                    // load.
                    if (nResult <= 0)
                    {
                        result = ResourceUtil.GetResource(typeof(Errors), "IsentropicExponentInvalidValueErrorMessage136", this.cultureID) as string;
                        break;
                    }

                    break;
                case "ViscosityDisplayUnit":
                    // Only ViscosityUnits.None is rejected; any other unit passes.
                    if (this.ViscosityDisplayUnit == ViscosityUnits.None)
                    {
                        result = ResourceUtil.GetResource(typeof(Errors), "ViscosityInvalidUnitErrorMessage207", this.cultureID) as string;
                    }

                    break;
            }

            return result;
        }

        #endregion

        #region Property

        /// <summary>
        /// Gets a value indicating whether this instance is gas setup.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is gas setup; otherwise, <c>false</c>.
        /// </value>
        public bool IsGasSetup
        {
            get { return this.fluidType == FluidType.Gas; }
        }

        /// <summary>
        /// Gets or sets the molecular weight value
        /// </summary>
        [Validate("MolecularWeightValue")]
        public string MolecularWeightValue
        {
            get
            {
                return this.molecularWeightValue;
            }

            set
            {
                this.molecularWeightValue = value;
                this.OnPropertyChanged("MolecularWeightValue");
            }
        }

        /// <summary>
        /// Setting the double rewrites the text with at most eight decimals and no trailing zeros,
        /// e.g. 28.0134 gives "28.0134" and 2.123456789 gives "2.12345679". Only the text property
        /// raises a change notification.
        /// </summary>
        public double Molecularweight
        {
            get
            {
                return this.molecularweight;
            }

            set
            {
                this.molecularweight = value;
                this.MolecularWeightValue = value.ToString("0.########", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets or sets the Isentropic Exponent.
        /// </summary>
        [Validate("IsentropicExponentValue")]
        public string IsentropicExponentValue
        {
            get
            {
                return this.isentropicExponentValue;
            }

            set
            {
                this.isentropicExponentValue = value;
                this.OnPropertyChanged("IsentropicExponentValue");
            }
        }

        /// <summary>
        /// Works the same way as Molecularweight; for example, 1.3 becomes "1.3".
        /// </summary>
        public double IsentropicExponent
        {
            get
            {
                return this.isentropicExponent;
            }

            set
            {
                this.isentropicExponent = value;
                this.IsentropicExponentValue = value.ToString("0.########", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets Viscosity unit model
        /// </summary>
        public UnitModel ViscosityUnitModel
        {
            get
            {
                return this.viscosityUnitModel;
            }
        }

        /// <summary>
        /// Gets Temperature unit model
        /// </summary>
        public UnitModel TemperatureUnitModel
        {
            get
            {
                return this.temperatureUnitModel;
            }
        }

        /// <summary>
        /// Gets Or sets Viscosity Item Collection
        /// </summary>
        public ViscosityItemCollectionModel ViscosityItemCollection
        {
            // Set only by the constructor and SetViscosityItemCollectionModel; it is null when the
            // parent passes no viscosity items.
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets Viscosity unit
        /// </summary>
        [Validate("ViscosityDisplayUnit")]
        public ViscosityUnits ViscosityDisplayUnit
        {
            get
            {
                // Both unit properties read and write ViscosityItemCollection, so they require it
                // to be non-null.
                return this.ViscosityItemCollection.ViscosityUnit;
            }

            set
            {
                this.ViscosityItemCollection.ViscosityUnit = value;
                // ViscosityItemCollection is announced as well, so bindings on the collection also
                // see the unit change.
                this.OnPropertyChanged("ViscosityDisplayUnit");
                this.OnPropertyChanged("ViscosityItemCollection");
            }
        }

        /// <summary>
        /// Gets or sets Temperature Unit
        /// </summary>
        public TemperatureUnits TemperatureDisplayUnit
        {
            get
            {
                return this.ViscosityItemCollection.TemperatureUnit;
            }

            set
            {
                this.ViscosityItemCollection.TemperatureUnit = value;
                this.OnPropertyChanged("TemperatureDisplayUnit");
                this.OnPropertyChanged("ViscosityItemCollection");
            }
        }
        #endregion Property

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidPhysicalPropertyViscosityViewModel" /> class.
        /// </summary>
        /// <param name="fluidType">Fluid Type </param>
        /// <param name="viscosityItems">Viscosity items</param>
        /// <param name="cultureID">Culture ID</param>
        internal FluidPhysicalPropertyViscosityViewModel(FluidType fluidType, ViscosityItemCollectionModel viscosityItems, int cultureID)
        {
            this.fluidType = fluidType;
            this.temperatureUnitModel = new TemperatureUnitModel();
            this.viscosityUnitModel = new ViscosityUnitModel();
            this.ViscosityItemCollection = viscosityItems;
            // Used only to look up localized error messages; number parsing uses
            // CultureInfo.CurrentCulture instead.
            this.cultureID = cultureID;
            this.OnPropertyChanged("IsGasSetup");
        }

        #endregion

        #region Method

        /// <summary>
        /// Set Viscosity ItemCollection Model
        /// </summary>
        /// <param name="itemCollection">The Viscosity ItemCollection Model</param>
        public void SetViscosityItemCollectionModel(ViscosityItemCollectionModel itemCollection)
        {
            // Replacing the collection also changes what ViscosityDisplayUnit and
            // TemperatureDisplayUnit return, but only ViscosityItemCollection is announced.
            this.ViscosityItemCollection = itemCollection;
            this.OnPropertyChanged("ViscosityItemCollection");
        }

        #endregion
    }
}
