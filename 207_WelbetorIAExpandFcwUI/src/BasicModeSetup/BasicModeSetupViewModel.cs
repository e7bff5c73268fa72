namespace Welbetor.IA.ExpandFcw.UI.BasicModeSetup
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.Calculations.Datatypes;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using Conversion = Fcw.Calculations.Commons.Conversion;
    using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

    /// <summary>
    /// Basic Mode Setup ViewModel
    /// </summary>
    public class BasicModeSetupViewModel
        : FcwWizardContext, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// The selected basic fluid type
        /// </summary>
        private BasicFluidType selectedBasicFluidType;

        /// <summary>
        /// The Temperature data
        /// </summary>
        private EnumInfo temperatureData;

        /// <summary>
        /// The static pressure data
        /// </summary>
        private EnumInfo staticPressureData;

        /// <summary>
        /// The custom actions
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// The stardard action
        /// </summary>
        private List<FcwStandardActionItem> standardActions;

        /// <summary>
        /// The setup mode information
        /// </summary>
        private SetupModeInformation setupModeInfo;

        /// <summary>
        /// The temperature value
        /// </summary>
        private string temperatureValue;

        /// <summary>
        /// The static pressure value
        /// </summary>
        private string staticPressureValue;

        /// <summary>
        /// Error property
        /// </summary>
        private string error;

        /// <summary>
        /// Initial fluid temperature value
        /// </summary>
        private const double InitialValue = -999999;

        /// <summary>
        /// The flow calculation meter factor
        /// </summary>
        private string kFactor;

        /// <summary>
        /// The TempK1
        /// </summary>
        private string tempK1;

        /// <summary>
        /// Initializes a new instance of the BasicModeSetupViewModel class.
        /// </summary>
        public BasicModeSetupViewModel()
        {
            this.IsJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }

        #region Properties

        #region Implementation of IDataErrorInfo

        /// <summary>
        /// Gets a message that describes any validation errors for the object.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            get
            {
                return this.error;
            }
        }

        /// <summary>
        /// Gets the indexer.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Performs validation based upon property name
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>string message</returns>
        private string PerformValidation(string propertyName)
        {
            // The error field is shared by every property and reset on each lookup, so the Error
            // member only reflects the most recently validated property.
            this.error = string.Empty;
            switch (propertyName)
            {
                case "TemperatureValue":

                    if (string.IsNullOrEmpty(this.temperatureValue))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "RefTemperatureInvalidValueErrorMessage92", this.Context.CultureID) as string;
                    }
                    else
                    {
                        float temperature;
                        // Parsing uses the current culture, matching how
                        // InitOnInitViewModelCompleted formats the values, so a comma decimal
                        // separator round-trips; parsing with the invariant culture would reject
                        // values the step itself displayed.
                        if (!float.TryParse(this.temperatureValue, NumberStyles.Float, CultureInfo.CurrentCulture, out temperature))
                        {
                            this.error = ResourceUtil.GetResource(typeof(Errors), "RefTemperatureInvalidValueErrorMessage128", this.Context.CultureID) as string;
                        }
                    }

                    break;

                case "TemperatureUnit":

                    if (this.TemperatureUnit == null)
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureUnitInvalidValueErrorMessage93", this.Context.CultureID) as string;
                    }

                    break;

                case "StaticPressureValue":

                    if (string.IsNullOrEmpty(this.staticPressureValue))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "StaticPressureInvalidValueErrorMessage94", this.Context.CultureID) as string;
                    }
                    else
                    {
                        float pressure;
                        if (!float.TryParse(this.staticPressureValue, NumberStyles.Float, CultureInfo.CurrentCulture, out pressure))
                        {
                            this.error = ResourceUtil.GetResource(typeof(Errors), "StaticPressureInvalidValueErrorMessage129", this.Context.CultureID) as string;
                        }
                    }

                    break;

                case "StaticPressureUnit":

                    if (this.StaticPressureUnit == null)
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "ReferenceStaticPressureUnitInvalidValueErrorMessage95", this.Context.CultureID) as string;
                    }

                    break;

                case "KFactor":

                    if (string.IsNullOrEmpty(this.kFactor))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "KFactorInvalidValueErrorMessage121", this.Context.CultureID) as string;
                    }
                    else
                    {
                        float kFactorValue;
                        if (!float.TryParse(this.kFactor, NumberStyles.Float, CultureInfo.CurrentCulture, out kFactorValue))
                        {
                            this.error = ResourceUtil.GetResource(typeof(Errors), "KFactorInvalidValueErrorMessage130", this.Context.CultureID) as string;
                        }
                    }

                    break;

                case "TempK1":

                    // The coefficient is only checked for liquids; for gas an empty or unparsable
                    // entry passes validation.
                    if (this.selectedBasicFluidType == BasicFluidType.Liquid)
                    {
                        if (string.IsNullOrEmpty(this.tempK1))
                        {
                            this.error = ResourceUtil.GetResource(typeof(Errors), "TempK1InvalidValueErrorMessage96", this.Context.CultureID) as string;
                        }
                        else
                        {
                            float tempK1Value;
                            if (!float.TryParse(this.tempK1, NumberStyles.Float, CultureInfo.CurrentCulture, out tempK1Value))
                            {
                                this.error = ResourceUtil.GetResource(typeof(Errors), "TempK1InvalidValueErrorMessage131", this.Context.CultureID) as string;
                            }
                        }
                    }

                    break;
            }

            return this.error;
        }
        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is japan current region.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is japan current region; otherwise, <c>false</c>.
        /// </value>
        public bool IsJapanCurrentRegion { get; private set; }

        /// <summary>
        /// Gets or sets the temperature data.
        /// </summary>
        /// <value>
        /// The temperature data.
        /// </value>
        public EnumInfo TemperatureData
        {
            get
            {
                // Created lazily so bindings never see null before the device units arrive.
                return this.temperatureData ?? (this.temperatureData = new EnumInfo());
            }

            set
            {
                this.temperatureData = value;
            }
        }

        /// <summary>
        /// Gets or sets the temperature value.
        /// </summary>
        /// <value>
        /// The temperature value.
        /// </value>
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
        /// Gets or sets the temperature unit.
        /// </summary>
        /// <value>
        /// The temperature unit.
        /// </value>
        [ValidateAttribute("TemperatureUnit")]
        public Parameter.FcwEnumEntry TemperatureUnit
        {
            get
            {
                // Reads through TemperatureData, so the object is created on first use.
                return this.TemperatureData.SelectedUnit;
            }

            set
            {
                this.temperatureData.SelectedUnit = value;
                this.OnPropertyChanged("TemperatureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the static pressure data.
        /// </summary>
        /// <value>
        /// The static pressure data.
        /// </value>
        public EnumInfo StaticPressureData
        {
            get
            {
                return this.staticPressureData ?? (this.staticPressureData = new EnumInfo());
            }

            set
            {
                this.staticPressureData = value;
            }
        }

        /// <summary>
        /// Gets or sets the static pressure value.
        /// </summary>
        /// <value>
        /// The static pressure value.
        /// </value>
        [ValidateAttribute("StaticPressureValue")]
        public string StaticPressureValue
        {
            get
            {
                return this.staticPressureValue;
            }

            set
            {
                this.staticPressureValue = value;
                this.OnPropertyChanged("StaticPressureValue");
            }
        }

        /// <summary>
        /// Gets or sets the static pressure unit.
        /// </summary>
        /// <value>
        /// The static pressure unit.
        /// </value>
        [ValidateAttribute("StaticPressureUnit")]
        public Parameter.FcwEnumEntry StaticPressureUnit
        {
            get
            {
                // Like TemperatureUnit, this reads through StaticPressureData.
                return this.StaticPressureData.SelectedUnit;
            }

            set
            {
                this.staticPressureData.SelectedUnit = value;
                this.OnPropertyChanged("StaticPressureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the flow calculation meter factor
        /// </summary>
        /// <value>
        /// The flow calculation meter factor
        /// </value>
        [ValidateAttribute("KFactor")]
        public string KFactor
        {
            get
            {
                return this.kFactor;
            }

            set
            {
                this.kFactor = value;
                this.OnPropertyChanged("KFactor");
            }
        }

        /// <summary>
        /// Gets or sets the TempK1
        /// </summary>
        [ValidateAttribute("TempK1")]
        public string TempK1
        {
            get
            {
                return this.tempK1;
            }

            set
            {
                this.tempK1 = value;
                this.OnPropertyChanged("TempK1");
            }
        }

        /// <summary>
        /// Gets or sets the selected basic fluid.
        /// </summary>
        /// <value>
        /// The selected fluid.
        /// </value>
        public BasicFluidType SelectedBasicFluidType
        {
            get
            {
                return this.selectedBasicFluidType;
            }

            set
            {
                this.selectedBasicFluidType = value;
                this.OnPropertyChanged("SelectedBasicFluidType");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Get Image Source of wizard step properties window
        /// Override method will be called by LoadData function
        /// Has no effect for Humidity and Water/Steam Setup Wizards.
        /// </summary>
        /// <returns>Source URL for image to display on Dialog</returns>
        protected override string GetImageSource()
        {
            return string.Empty;
        }

        /// <summary>
        /// Get Available Custom Actions for Flow Standard Setup Wizards
        /// Override method will be called by LoadData function
        /// Has no effect for Humidity and Water/Steam Setup Wizards.
        /// </summary>
        /// <returns>List of Custom actions available for the wizard</returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            if (this.customActions == null)
            {
                this.customActions = new List<FcwApplicationSpecificActionItem>();
            }

            return this.customActions;
        }

        /// <summary>
        /// Get Available Standard Actions for wizard.
        /// Override method will be called by LoadData function
        /// </summary>
        /// <returns>List of Standard actions available for the wizard</returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            if (this.standardActions == null)
            {
                this.standardActions = new List<FcwStandardActionItem>();
            }

            return this.standardActions;
        }

        /// <summary>
        /// Initializes the ViewModel.
        /// </summary>
        protected override void InitViewModel()
        {
            List<FcwRequestMessage> requestMessages = new List<FcwRequestMessage>();

            // Prepare to get Setup Mode Information to User Interface through FCW datatype.
            requestMessages.Add(new GetSetupModeInfoRequestMessage());

            this.Context.UiDataAccessProxyAgent.ProcessMessage(requestMessages, this.OnInitViewModelCompleted);
        }

        /// <summary>
        /// Called when getting Initial Mode Information is completed.
        /// </summary>
        /// <param name="responses">list of FCW response messages</param>
        private void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            // Any empty or unexpected reply ends initialization as a failure, leaving
            // setupModeInfo unset.
            if (responses != null && responses.Count > 0)
            {
                GetSetupModeInfoResponseMessage response = responses.FirstOrDefault() as GetSetupModeInfoResponseMessage;

                if (response?.SetupModeInfo != null)
                {
                    this.setupModeInfo = response.SetupModeInfo;

                    // The device reports -999999 for a never-written value; it is shown as 0
                    // rather than as the sentinel. For example, a stored -999999 appears as "0",
                    // while 1.25 appears as "1.25" in the current culture.
                    this.TempK1 = (this.setupModeInfo.Xmtr_SimpleTempK1ForLqdVar == InitialValue ? 0 : this.setupModeInfo.Xmtr_SimpleTempK1ForLqdVar).
                        ToString(CultureInfo.CurrentCulture);
                    this.KFactor = (this.setupModeInfo.Xmtr_SimpleFlowCalcFixedVar == InitialValue ? 0 : this.setupModeInfo.Xmtr_SimpleFlowCalcFixedVar).
                        ToString(CultureInfo.CurrentCulture);

                    // Only code 1 is treated as liquid; every other code, including unknown ones,
                    // falls back to gas.
                    this.SelectedBasicFluidType = this.setupModeInfo.Xmtr_SimpleFluidTypeCode == 1 ? BasicFluidType.Liquid : BasicFluidType.Gas;

                    this.StaticPressureValue = (this.setupModeInfo.Xmtr_SimpleRefStaticPress == InitialValue ? 0 : this.setupModeInfo.Xmtr_SimpleRefStaticPress).
                        ToString(CultureInfo.CurrentCulture);

                    if (this.setupModeInfo.StaticPressureUnits != null && this.setupModeInfo.StaticPressureUnits.Count > 0)
                    {
                        // Units must be loaded before the selection is searched, since the match
                        // below looks in this list.
                        this.StaticPressureData.SetUnits(this.setupModeInfo.StaticPressureUnits);

                        this.OnPropertyChanged("StaticPressureData");

                        // Picks the entry whose Index equals the device's stored unit code; if
                        // none matches, the unit stays unselected and the StaticPressureUnit rule
                        // reports it.
                        var tempList = this.staticPressureData.Units.Where(x => x.Index == this.setupModeInfo.Xmtr_SimpleStaticPressUnit);
                        Parameter.FcwEnumEntry[] staticPressureList = tempList as Parameter.FcwEnumEntry[] ?? tempList.ToArray();
                        if (staticPressureList.Any())
                        {
                            this.StaticPressureUnit = staticPressureList.First();
                        }
                    }

                    this.TemperatureValue = (this.setupModeInfo.Xmtr_SimpleRefTemp == InitialValue ? 0 : this.setupModeInfo.Xmtr_SimpleRefTemp).
                        ToString(CultureInfo.CurrentCulture);

                    if (this.setupModeInfo.TemperatureUnits != null && this.setupModeInfo.TemperatureUnits.Count > 0)
                    {
                        this.TemperatureData.SetUnits(this.setupModeInfo.TemperatureUnits);

                        this.OnPropertyChanged("TemperatureData");

                        var tempList = this.temperatureData.Units.Where(x => x.Index == this.setupModeInfo.Xmtr_SimpleTempUnit);
                        Parameter.FcwEnumEntry[] temperatureList = tempList as Parameter.FcwEnumEntry[] ?? tempList.ToArray();
                        if (temperatureList.Any())
                        {
                            this.TemperatureUnit = temperatureList.First();
                        }
                    }

                    // Success is signalled only after every field is filled, so the wizard does
                    // not show partly loaded values.
                    this.OnInitializeCompleted_Handler(WizardResultCode.Next);
                }
                else
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                }
            }
            else
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }

        #endregion

        /// <summary>
        /// Checks this instance is valid.
        /// </summary>
        /// <returns>
        /// True if this instance is valid, false if not.
        /// </returns>
        public bool IsValid
        {
            get
            {
                // Runs every validated property, so the shared error field ends holding the last
                // property checked.
                var result = DataErrorInfoValidationUtil.Validate(this);
                return result.IsValid;
            }
        }

        /// <summary>
        /// Processes the save data.
        /// </summary>
        protected override void ProcessData()
        {
            // Saving goes ahead only when validation passes, which guarantees parsable numbers and
            // selected units for the conversions below; an invalid step reports an error with no
            // message.
            if (this.IsValid)
            {
                this.setupModeInfo.Xmtr_SimpleTempUnit = Convert.ToInt32(this.temperatureData.SelectedUnit.Index);
                this.setupModeInfo.Xmtr_SimpleStaticPressUnit = Convert.ToInt32(this.staticPressureData.SelectedUnit.Index);
                // The coefficient is not validated for gas, so an entry that does not parse keeps
                // the stored value.
                double tempK1Value;
                if (double.TryParse(this.tempK1, NumberStyles.Float, CultureInfo.CurrentCulture, out tempK1Value))
                {
                    this.setupModeInfo.Xmtr_SimpleTempK1ForLqdVar = tempK1Value;
                }
                this.setupModeInfo.Xmtr_SimpleFlowCalcFixedVar = Convert.ToDouble(this.kFactor, CultureInfo.CurrentCulture);
                this.setupModeInfo.Xmtr_SimpleFluidTypeCode = (int)this.selectedBasicFluidType;
                this.setupModeInfo.Xmtr_SimpleRefTemp = Convert.ToDouble(this.temperatureValue, CultureInfo.CurrentCulture);
                this.setupModeInfo.Xmtr_SimpleRefStaticPress = Convert.ToDouble(this.staticPressureValue, CultureInfo.CurrentCulture);
                // The basic fluid type is written to both the simple and the general fluid type
                // fields so they stay in agreement.
                this.setupModeInfo.Xmtr_FluidTypeCode = (int)this.selectedBasicFluidType;
                this.setupModeInfo.Xmtr_SimpleDensityBase = 0;
                if (this.setupModeInfo.BusID == "FF")
                {
                    // The fieldbus unit code is only derived for an FF bus; other buses leave the
                    // previous value.
                    this.setupModeInfo.XmtrFF_FtbTempUnitCode = Conversion.TemperatureConversion.ConvertTempUnitToFF(this.setupModeInfo.Xmtr_SimpleTempUnit);
                }

                // Length is read without a null check, so these management fields must be non-null
                // strings.
                if (this.setupModeInfo.Mgt_CfgSoftRev.Length > 0)
                {
                    // Stamps are cut to the field sizes: 16 characters for revision and date, 32
                    // for the user name; for example, a 20-character revision keeps its first 16.
                    this.setupModeInfo.Xmtr_CONFIG_SOFT_REV = this.setupModeInfo.Mgt_CfgSoftRev.Length > 16
                        ? this.setupModeInfo.Mgt_CfgSoftRev.Substring(0, 16)
                        : this.setupModeInfo.Mgt_CfgSoftRev;
                }

                if (this.setupModeInfo.Mgt_ConfDate.Length > 0)
                {
                    if (this.setupModeInfo.Mgt_ConfDate.Length > 16)
                    {
                        this.setupModeInfo.Xmtr_CONFIG_DATE = this.setupModeInfo.Mgt_ConfDate.Substring(0, 16);
                    }
                    else
                    {
                        this.setupModeInfo.Xmtr_CONFIG_DATE = this.setupModeInfo.Mgt_ConfDate;
                    }
                }

                if (!string.IsNullOrEmpty(this.setupModeInfo.Mgt_UserName) && this.setupModeInfo.Mgt_UserName.Length > 0)
                {
                    this.setupModeInfo.Xmtr_CONFIG_WHO = this.setupModeInfo.Mgt_UserName.Length > 32
                        ? this.setupModeInfo.Mgt_UserName.Substring(0, 32)
                        : this.setupModeInfo.Mgt_UserName;
                }

                // This runs for every bus, not only FF; an index outside the table leaves the
                // previous code in place.
                this.SetXmtrFF_FtbStaticPressUnit(this.StaticPressureData.SelectedUnit.Index);
                List<FcwRequestMessage> requestMessages = new List<FcwRequestMessage>();
                requestMessages.Add(new SetSetupModeInfoRequestMessage(this.setupModeInfo));

                // Save SetupModeInfoRequestMessage to target device.
                this.Context.UiDataAccessProxyAgent.ProcessMessage(
                    requestMessages, 
                    (List<FcwResponseMessage> responses) =>
                    {
                        // Only the save's own reply counts as success; an error reply or an empty
                        // slot (the request failed in the DTM) reports the save as failed.
                        if (responses != null && responses.Count > 0 && responses[0] is SetSetupModeInfoResponseMessage)
                        {
                            this.OnSaveCompleted_Handler(new Result());
                        }
                        else
                        {
                            this.OnSaveCompleted_Handler(new Result { HasError = true, Message = Resources.UnexceptedError });
                        }
                    });
            }
            else
            {
                this.OnSaveCompleted_Handler(new Result { HasError = true });
            }
        }

        /// <summary>
        /// Set staticPressureUnit value for FF
        /// </summary>
        /// <param name="index">staticPressureUnit index</param>
        private void SetXmtrFF_FtbStaticPressUnit(uint index)
        {
            // Maps the device's static pressure unit index to its fieldbus unit code; indexes 15
            // to 236 and above 241 have no entry and change nothing.
            switch (index)
            {
                case 1: //inH2O[4°C]
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1148;
                    break;
                case 2:// inH2O[60]F
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1156;
                    break;
                case 3:// mmH2O
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1154;
                    break;
                case 4:// mmHg
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1151;
                    break;
                case 5:// kPa
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1158;
                    break;
                case 6:// mbar
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1141;
                    break;
                case 7:// bar
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1137;
                    break;
                case 8:// psi
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1138;
                    break;
                case 9:// g/cm2
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1144;
                    break;
                case 10:// kg/cm2
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1145;
                    break;
                case 11:// inH2O[68]F
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1130;
                    break;
                case 12:// inHg
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1133;
                    break;
                case 13:// Pa
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1139;
                    break;
                case 14:// torr
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1140;
                    break;
                case 237:// ATM
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1132;
                    break;
                case 238:// hPa
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1146;
                    break;
                case 239:// MPa
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1149;
                    break;
                case 240:// MPaA
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1152;
                    break;
                case 241:// atm
                    this.setupModeInfo.XmtrFF_FtbStaticPressUnit = 1136;
                    break;
            }
        }
    }
}
