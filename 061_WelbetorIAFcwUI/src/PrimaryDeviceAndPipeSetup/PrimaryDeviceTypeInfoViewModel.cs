/*
 * Backs a primary device type selection: it loads the choice of device types from an XML resource,
 * tracks the chosen type and device code, and edits the discharge coefficient and gas expansion
 * factor as text. The type list loads on first read of PrimaryDeviceTypeInfoCollection, while
 * Initialize stores the incoming device info and culture and applies them through
 * SetPrimaryDeviceType once that list exists. The two coefficients are stored on the Fix
 * configuration item, and the string properties hold the user's text. IDataErrorInfo checks that
 * text only while the Fix type is selected, and IsValid writes the parsed numbers back to the Fix
 * item.
 */
namespace Welbetor.IA.Fcw.UI.PrimaryDeviceAndPipeSetup
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    /// <summary>
    ///     Defines the PrimaryDeviceTypeInfoViewModel class
    /// </summary>
    public  class PrimaryDeviceTypeInfoViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Private and Constant Members

        /// <summary>
        /// Holds the primary device type code 
        /// </summary>
        private PrimaryDeviceTypeCode selectedDeviceTypeCode;

        /// <summary>
        /// Holds the Primary device type info configiuration.
        /// </summary>
        private PrimaryDeviceTypeInfoConfiguration primaryDeviceTypeInfoConfiguration;

        /// <summary>
        /// Holds the primary device type info collection
        /// </summary>
        private ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem> primaryDeviceTypeInfoCollection;

        /// <summary>
        /// Holds the primary device type info
        /// </summary>
        private PrimaryDeviceTypeInfoConfigItem selectedPrimaryDeviceTypeInfo;

        /// <summary>
        /// Holds the primary device type info
        /// </summary>
        private PrimaryDeviceTypeInfo primaryDeviceTypeInfo;

        /// <summary>
        /// Holds the discharge coefficient value
        /// </summary>
        private string dischargeCoefficientValue;

        /// <summary>
        /// Holds the gas expansion factor value
        /// </summary>
        private string gasExpansionFactorValue;

        /// <summary>
        /// CultureId from configuration
        /// </summary>
        private int cultureID;
        #endregion

        #region Public Properties

        /// <summary>
        ///  Gets and Sets PrimaryDeviceTypeCode
        /// </summary>
        public PrimaryDeviceTypeCode SelectedDeviceTypeCode
        {
            get
            {
                return this.selectedDeviceTypeCode;
            }

            set
            {
                this.selectedDeviceTypeCode = value;
                this.OnPropertyChanged("SelectedDeviceTypeCode");
            }
        }

        /// <summary>
        ///  Gets whether a primary device type is fix type or not
        /// </summary>
        public bool IsFixType
        {
            // Reads the selected item directly, so it needs a selection; SetPrimaryDeviceType
            // makes one whenever the list is loaded.
            get { return SelectedPrimaryDeviceType.Type == PrimaryDeviceType.Fix; }
        }

        /// <summary>
        ///  Gets Primary device type info collection
        /// </summary>
        public ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem> PrimaryDeviceTypeInfoCollection
        {
            get
            {
                // The configuration field, not the collection, marks whether loading was tried, so
                // a failed load is retried on the next read.
                if (this.primaryDeviceTypeInfoConfiguration == null)
                {
                    this.InitializePrimaryDeviceTypeInfoModel();
                }

                return this.primaryDeviceTypeInfoCollection;
            }
        }

        /// <summary>
        ///  Gets and Sets primary device type info
        /// </summary>
        public PrimaryDeviceTypeInfoConfigItem SelectedPrimaryDeviceType
        {
            get
            {
                return this.selectedPrimaryDeviceTypeInfo;
            }

            set
            {
                this.selectedPrimaryDeviceTypeInfo = value;
                // Every assignment goes through PrimaryDeviceTypeChanged, which picks the device
                // code and raises the change events, including for this property.
                this.PrimaryDeviceTypeChanged();
            }
        }

        /// <summary>
        ///  Gets and Sets Discharge coefficient
        /// </summary>
        [ValidateAttribute("DischargeCoefficientValue")]
        public string DischargeCoefficientValue
        {
            get
            {
                return this.dischargeCoefficientValue;
            }

            set
            {
                this.dischargeCoefficientValue = value;
                this.OnPropertyChanged("DischargeCoefficientValue");
            }
        }

        /// <summary>
        ///  Gets and Sets Discharge coefficient
        /// </summary>
        public double DischargeCoefficient
        {
            get
            {
                // Only the Fix type carries coefficients; any other type reports 0, which
                // SetPrimaryDeviceType then shows as the text "0".
                double dischargeCoefficient = 0.0;

                if (this.selectedPrimaryDeviceTypeInfo.Type == PrimaryDeviceType.Fix)
                {
                    dischargeCoefficient = (this.selectedPrimaryDeviceTypeInfo as FixPrimaryDeviceTypeInfoConfigItem).DischargeCoefficient;
                }

                return dischargeCoefficient;
            }

            set
            {
                // Writes go to the shared Fix configuration item, so the value survives switching
                // to another type and back, unless PrimaryDeviceTypeChanged clears it.
                if (this.selectedPrimaryDeviceTypeInfo.Type == PrimaryDeviceType.Fix)
                {
                    (this.selectedPrimaryDeviceTypeInfo as FixPrimaryDeviceTypeInfoConfigItem).DischargeCoefficient = value;                    
                }
                else
                {
                    throw new InvalidOperationException(Errors.PrimaryDeviceTypeMustBeFixType);
                }
            }
        }

        /// <summary>
        ///  Gets and Sets Gas Expansion Factor
        /// </summary>
        [ValidateAttribute("GasExpansionFactorValue")]
        public string GasExpansionFactorValue
        {
            get
            {
                return this.gasExpansionFactorValue;
            }

            set
            {
                this.gasExpansionFactorValue = value;
                this.OnPropertyChanged("GasExpansionFactorValue");
            }
        }

        /// <summary>
        ///  Gets and Sets Gas Expansion Factor
        /// </summary>
        public double GasExpansionFactor
        {
            get
            {
                double gasExpansionFactor = 0.0;

                if (this.selectedPrimaryDeviceTypeInfo.Type == PrimaryDeviceType.Fix)
                {
                    gasExpansionFactor = (this.selectedPrimaryDeviceTypeInfo as FixPrimaryDeviceTypeInfoConfigItem).GasExpansionFactor;
                }

                return gasExpansionFactor;
            }

            set
            {
                if (this.selectedPrimaryDeviceTypeInfo.Type == PrimaryDeviceType.Fix)
                {
                    (this.selectedPrimaryDeviceTypeInfo as FixPrimaryDeviceTypeInfoConfigItem).GasExpansionFactor = value;
                }
                else
                {
                    throw new InvalidOperationException(ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "PrimaryDeviceTypeMustBeFixType", cultureID) as string);
                }
            }
        }
        #endregion

        /// <summary>
        ///  Handles a change of the primary device type
        /// </summary>
        private void PrimaryDeviceTypeChanged()
        {
            // A null selection or an item without codes returns before any change notification is
            // raised.
            if (this.SelectedPrimaryDeviceType == null || this.SelectedPrimaryDeviceType.PrimaryDeviceTypeCode == null)
            {
                return;
            }

            // Defaults to the item's first code (null if the list is empty); the block below
            // replaces it with the code whose ID matches the stored device info, if there is one.
            this.SelectedDeviceTypeCode = this.SelectedPrimaryDeviceType.PrimaryDeviceTypeCode.FirstOrDefault();

            if (this.primaryDeviceTypeInfo != null && this.primaryDeviceTypeInfo.PrimaryDeviceTypeCode != null)
            {
                var deviceCode = this.SelectedPrimaryDeviceType.PrimaryDeviceTypeCode.Where(x => x.ID == this.primaryDeviceTypeInfo.PrimaryDeviceTypeCode.ID).FirstOrDefault();
                
                if (deviceCode != null)
                {
                    this.SelectedDeviceTypeCode = deviceCode;
                }
            }

            // Leaving the Fix type zeroes the Fix item's coefficients, so choosing Fix again
            // starts from 0 rather than the earlier values. The index lookup relies on the
            // configuration listing items in enum order.
            if (this.selectedPrimaryDeviceTypeInfo.Type != PrimaryDeviceType.Fix)
            {
                var fixPrimaryDeviceTypeInfo = this.primaryDeviceTypeInfoCollection[(int)PrimaryDeviceType.Fix] as FixPrimaryDeviceTypeInfoConfigItem;
                fixPrimaryDeviceTypeInfo.DischargeCoefficient = 0;
                fixPrimaryDeviceTypeInfo.GasExpansionFactor = 0;
            }

            // The two text properties are announced, but their backing strings are not reset here;
            // SetPrimaryDeviceType refreshes them after a selection.
            this.OnPropertyChanged("SelectedPrimaryDeviceType");
            this.OnPropertyChanged("SelectedDeviceTypeCode");
            this.OnPropertyChanged("IsFixType");
            this.OnPropertyChanged("GasExpansionFactorValue");
            this.OnPropertyChanged("DischargeCoefficientValue");
        }

        /// <summary>
        ///  Initializes primary device type information model
        /// </summary>
        private void InitializePrimaryDeviceTypeInfoModel()
        {
            // The configuration comes from an embedded resource string deserialized as a data
            // contract; a missing or empty list leaves the collection null and nothing selected.
            var xml = ResourceUtil.GetResource(typeof(Resources), "PrimaryDeviceTypeInfoConfiguration", false) as string;

            this.primaryDeviceTypeInfoConfiguration = SerializationHelper.DeserializeDataContract<PrimaryDeviceTypeInfoConfiguration>(xml);

            if (this.primaryDeviceTypeInfoConfiguration == null || this.primaryDeviceTypeInfoConfiguration.PrimaryDeviceConfigurationTypeInfo == null)
            {
                return;
            }

            this.primaryDeviceTypeInfoCollection = new ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem>(this.primaryDeviceTypeInfoConfiguration.PrimaryDeviceConfigurationTypeInfo);

            // Applies any device info stored earlier by Initialize, since Initialize cannot select
            // anything before the list exists.
            this.SetPrimaryDeviceType();
        }

        /// <summary>
        /// Initialize view model with data from UI.
        /// </summary>
        /// <param name="primaryDeviceTypeInformation">Type information of primary device.</param>
        /// <param name="cultureID">CultureId set by user.</param>
        internal void Initialize(PrimaryDeviceTypeInfo primaryDeviceTypeInformation, int cultureID)
        {
            // A null argument throws before any state changes, so cultureID and the stored info
            // stay as they were.
            if (primaryDeviceTypeInformation == null)
            {
                throw new ArgumentNullException("primaryDeviceTypeInformation");
            }

            this.cultureID = cultureID;
            // Must be stored before SetPrimaryDeviceType, which reads it to choose the type, the
            // code and the coefficients.
            this.primaryDeviceTypeInfo = primaryDeviceTypeInformation;

            this.SetPrimaryDeviceType();

            // Makes the view read the collection again; if it was never loaded, that read loads it
            // and applies the info stored above.
            this.OnPropertyChanged("PrimaryDeviceTypeInfoCollection");
        }

        /// <summary>
        ///  Chnages primary device type.
        /// </summary>
        private void SetPrimaryDeviceType()
        {
            // Does nothing until the collection is loaded; the lazy getter calls this again after
            // loading.
            if (this.primaryDeviceTypeInfoCollection != null)
            {
                // Selects the first item as a fallback. This runs PrimaryDeviceTypeChanged, which
                // may zero the Fix item if the first item is not Fix.
                this.SelectedPrimaryDeviceType = this.primaryDeviceTypeInfoCollection.FirstOrDefault();

                // Enum.IsDefined rejects a Type outside the enum, such as a stray number, and
                // keeps the first item instead of indexing past the list.
                if (this.primaryDeviceTypeInfo != null && Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup.PrimaryDeviceType), this.primaryDeviceTypeInfo.Type))
                {
                    // The enum value is used as the list index. For example, if Fix has value 1,
                    // the second configured item is chosen.
                    this.SelectedPrimaryDeviceType = this.primaryDeviceTypeInfoCollection[(int)this.primaryDeviceTypeInfo.Type];

                    // Copying comes after both selections, so any zeroing done by the fallback
                    // selection above cannot wipe the values from the device info.
                    if (this.selectedPrimaryDeviceTypeInfo.Type == PrimaryDeviceType.Fix)
                    {
                        (this.selectedPrimaryDeviceTypeInfo as FixPrimaryDeviceTypeInfoConfigItem).DischargeCoefficient = (this.primaryDeviceTypeInfo as FixPrimaryDeviceTypeInfo).DischargeCoefficient;
                        (this.selectedPrimaryDeviceTypeInfo as FixPrimaryDeviceTypeInfoConfigItem).GasExpansionFactor = (this.primaryDeviceTypeInfo as FixPrimaryDeviceTypeInfo).GasExpansionFactor;
                    }
                }

                // Rebuilds the editable text from the numbers in the current culture. For example,
                // 0.6 gives "0.6" in en-US and "0,6" in de-DE.
                this.DischargeCoefficientValue = this.DischargeCoefficient.ToString(CultureInfo.CurrentCulture);
                this.GasExpansionFactorValue = this.GasExpansionFactor.ToString(CultureInfo.CurrentCulture);
            }
        }

        #region IDataErrorInfo Implementation

        /// <summary>
        /// Gets a message that describes any validation errors for this object.
        /// </summary>
        public string Error
        {
            get;
            private set;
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
            get
            {
                // Validation applies only to the Fix type; for any other type every property
                // reports no error, so hidden fields cannot block IsValid.
                if (this.selectedPrimaryDeviceTypeInfo != null && this.selectedPrimaryDeviceTypeInfo.Type == PrimaryDeviceType.Fix)
                {
                    return this.PerformValidation(propertyName);
                }
                else
                {
                    return null;
                }
            }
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
            // An empty string means no error, which is also the result for any property name not
            // handled below.
            string errorMessageValidate = string.Empty;

            switch (propertyName)
            {
                case "DischargeCoefficientValue":
                    // Empty text and text that does not parse get separate messages, both looked
                    // up for the stored cultureID.
                    if (string.IsNullOrEmpty(this.DischargeCoefficientValue))
                    {
                        errorMessageValidate = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "DischargeCoefficientInvalidValueErrorMessage25", cultureID) as string;                      
                    }
                    else
                    {
                        double d;
                        // Parses with the current culture and NumberStyles.Float, which allows a
                        // sign, decimal point and exponent but not group separators. For example,
                        // "1,5" fails in en-US and parses as 1.5 in de-DE, and "1e-3" parses in
                        // both.
                        if (!double.TryParse(this.DischargeCoefficientValue, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                        {
                            errorMessageValidate = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "DischargeCoefficientInvalidValueErrorMessage155", cultureID) as string;
                        }
                    }

                    break;

                case "GasExpansionFactorValue":
                    if (string.IsNullOrEmpty(this.GasExpansionFactorValue))
                    {
                        errorMessageValidate = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "GasExpansionFactorInvalidValueErrorMessage26", cultureID) as string;  
                    }
                    else
                    {
                        double d;
                        // Same rule as the discharge coefficient: for example, "0.99" parses in
                        // en-US, and "abc" or "1,000" fails there.
                        if (!double.TryParse(this.GasExpansionFactorValue, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                        {
                            errorMessageValidate = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "GasExpansionFactorInvalidValueErrorMessage156", cultureID) as string;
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
                // The check runs through the IDataErrorInfo indexer, so for a type other than Fix
                // it passes without looking at the text.
                if (DataErrorInfoValidationUtil.Validate(this).IsValid)
                {
                    if (this.selectedPrimaryDeviceTypeInfo.Type == PrimaryDeviceType.Fix)
                    {
                        this.DischargeCoefficient = Convert.ToDouble(this.DischargeCoefficientValue);
                        this.GasExpansionFactor = Convert.ToDouble(this.GasExpansionFactorValue);
                    }

                    // A non-Fix type is valid with nothing written, because its coefficients are
                    // not used.
                    return true;
                }

                return false;
            }
        }

        #endregion
    }
}
