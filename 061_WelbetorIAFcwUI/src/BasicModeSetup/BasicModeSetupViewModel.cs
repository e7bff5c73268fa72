/*
 * Backs a wizard page that edits a transmitter's basic-mode flow settings: fluid type, K factor,
 * temperature coefficient, and reference temperature and static pressure with their units.
 * InitViewModel sends one request for the setup-mode record. Its callback keeps that record in
 * setupModeInfo, turns its numbers into culture-formatted strings for binding, fills the two unit
 * lists and then reports Next or Failed to the wizard. The user edits plain strings, and
 * IDataErrorInfo checks each one on demand through PerformValidation. ProcessData writes the
 * parsed values back into the same setupModeInfo object and sends it in one save request, so
 * initialisation must have succeeded before a save.
 */
using System;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using System.Globalization;
using Welbetor.IA.Fcw.UI.Common;
using System.Windows.Input;
using Welbetor.IA.Fcw.Datatypes.Actions;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;
using System.ComponentModel;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Fcw.UI.BasicModeSetup
{ 
    /// <summary>
    /// The ViewModel of Basic Mode Setup
    /// </summary>
    public class BasicModeSetupViewModel : FcwWizardContext, IDataErrorInfo
    {
        /// <summary>
        /// initial value
        /// </summary>
        private const double InitialValue = -999999d;
        /// <summary>
        /// japanese region flag
        /// </summary>
        private bool isJapanCurrentRegion;
        /// <summary>
        /// Basic Fluid Type
        /// </summary>
        private BasicFluidType selectedBasicFluidType;
        /// <summary>
        /// Temperature Data
        /// </summary>
        private EnumInfo temperatureData;
        /// <summary>
        /// Static Pressure Data
        /// </summary>
        private EnumInfo staticPressureData;
        /// <summary>
        /// A list of custom action items
        /// </summary>
        List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// A list of standard action items
        /// </summary>
        List<FcwStandardActionItem> standardActions;
        /// <summary>
        /// The command fluid type mode setting
        /// </summary>
        ICommand fluidTypeMode;
        /// <summary>
        /// The setup mode info
        /// </summary>
        private SetupModeInformation setupModeInfo;
        /// <summary>
        /// The temperature value string
        /// </summary>
        private string temperatureValue;
        /// <summary>
        /// The static pressure value string
        /// </summary>
        private string staticPressureValue;
        /// <summary>
        /// The validation error
        /// </summary>
        private string error;
        /// <summary>
        /// The K factor string
        /// </summary>
        private string kFactor;
        #region [Properties]
        /// <summary>
        /// Gets or sets the TemperatureData.
        /// </summary>
        /// <value>The TemperatureData.</value>
        public EnumInfo TemperatureData
        {
            // The getter never returns null. An empty EnumInfo is created on the first read, or
            // after the setter stored null, and the same object is kept for later reads.
            get
            {
                if (this.temperatureData == null)
                {
                    this.temperatureData = new EnumInfo();
                }

                return this.temperatureData;
            }

            // Replacing the object raises no change notification, so bound controls keep showing
            // the previous object until something else announces TemperatureData.
            set
            {
                this.temperatureData = value;
            }
        }
        /// <summary>
        /// Gets or sets the TemperatureValue.
        /// </summary>
        /// <value>The TemperatureValue.</value> 
        [ValidateAttribute("TemperatureValue")]
        public string TemperatureValue
        {
            get
            {
                return temperatureValue;
            }
            set
            {
                // The text is kept exactly as typed. It is parsed only during validation and on
                // save, both times with the current culture.
                temperatureValue = value;
                OnPropertyChanged("TemperatureValue");
            }
        }
        /// <summary>
        /// Gets or sets the TemperatureUnit.
        /// </summary>
        /// <value>The TemperatureUnit.</value>        
        [ValidateAttribute("TemperatureUnit")]
        public FcwEnumEntry TemperatureUnit
        {
            get
            {
                // Reads through TemperatureData, so the object is created on first use.
                return TemperatureData.SelectedUnit;
            }

            set
            {
                // This writes through the backing field, so the EnumInfo must already exist,
                // created by the getter or by the initialisation callback, before this setter
                // runs.
                temperatureData.SelectedUnit = value;

                // Only TemperatureUnit is announced here. TemperatureData stays the same object
                // and is not re-announced.
                OnPropertyChanged("TemperatureUnit");
            }
        }
        /// <summary>
        /// Gets or sets the StaticPressureData.
        /// </summary>
        /// <value>The StaticPressureData.</value>
        public EnumInfo StaticPressureData
        {
            // Same lazy rule as TemperatureData: the getter creates an empty EnumInfo whenever the
            // field is null, so callers never get null.
            get
            {
                if (this.staticPressureData == null)
                {
                    this.staticPressureData = new EnumInfo();
                }

                return this.staticPressureData;
            }

            set
            {
                this.staticPressureData = value;
            }
        }
        /// <summary>
        /// Gets or sets the StaticPressureValue.
        /// </summary>
        /// <value>The StaticPressureValue.</value>    
        [ValidateAttribute("StaticPressureValue")]
        public string StaticPressureValue
        {
            get
            {
                return staticPressureValue;
            }
            set
            {
                // Stored as raw text. Empty or non-numeric entries are reported by
                // PerformValidation, not rejected here.
                staticPressureValue = value;
                OnPropertyChanged("StaticPressureValue");
            }
        }
        /// <summary>
        /// Gets or sets the StaticPressureUnit.
        /// </summary>
        /// <value>The StaticPressureUnit.</value>        
        [ValidateAttribute("StaticPressureUnit")]
        public FcwEnumEntry StaticPressureUnit
        {
            get
            {
                // Like TemperatureUnit, this reads through StaticPressureData.
                return StaticPressureData.SelectedUnit;
            }

            set
            {
                // This also writes through the backing field, so StaticPressureData must have been
                // read or filled before this setter is used.
                staticPressureData.SelectedUnit = value;

                OnPropertyChanged("StaticPressureUnit");
            }
        }
        /// <summary>
        /// Gets or sets the KFactor.
        /// </summary>
        /// <value>The KFactor.</value>   
        [ValidateAttribute("KFactor")]
        public string KFactor
        {
            get
            {
                return kFactor;
            }
            set
            {
                // The K factor stays text until ProcessData converts it. PerformValidation reports
                // an empty or unparsable entry with a separate message for each case.
                kFactor = value;
                OnPropertyChanged("KFactor");
            }
        }
        /// <summary>
        /// The temperature coefficient
        /// </summary>
        string tempK1;
        /// <summary>
        /// Gets or sets the TempK1.
        /// </summary>
        /// <value>The TempK1.</value> 
        [ValidateAttribute("TempK1")]
        public string TempK1
        {
            get
            {
                return tempK1;
            }
            set
            {
                // TempK1 is checked only while the fluid type is Liquid. For gas any text passes
                // validation, and the FluidTypeMode command sets it to "0".
                tempK1 = value;
                OnPropertyChanged("TempK1");
            }
        }
        /// <summary>
        /// Gets the fluid type mode.
        /// </summary>
        /// <value>The fluid type mode.</value>
        public ICommand FluidTypeMode
        {
            get
            {
                // The command is created once and reused, so every read returns the same instance.
                if (fluidTypeMode == null)
                {
                    fluidTypeMode = new RelayCommand(param =>
                    {
                        // The parameter must be a BasicFluidType. A null or any other type makes
                        // the cast throw. The field is set directly, so no SelectedBasicFluidType
                        // change is raised from here.
                        selectedBasicFluidType = (BasicFluidType)param;
                        // Switching to gas resets the coefficient text to "0". Switching to liquid
                        // leaves the current text as it is.
                        if (selectedBasicFluidType == BasicFluidType.Gas)
                            TempK1 = "0";
                    });
                }

                return fluidTypeMode;
            }
        }
        /// <summary>
        /// Gets or sets the SelectedBasicFluidType.
        /// </summary>
        /// <value>The SelectedBasicFluidType.</value>
        public BasicFluidType SelectedBasicFluidType
        {
            get { return selectedBasicFluidType; }
            set
            {
                // This value also decides whether TempK1 is validated, because PerformValidation
                // checks TempK1 only for Liquid.
                selectedBasicFluidType = value;
                OnPropertyChanged("SelectedBasicFluidType");
            }
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicModeSetupViewModel"/> class.
        /// </summary>
        public BasicModeSetupViewModel()
        {
            // The region check runs once per instance, so a later change of region is not picked
            // up by an existing view model.
            isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }
        /// <summary>
        /// Gets the image source of the wizard
        /// </summary>
        /// <returns>Image source string</returns>
        protected override string GetImageSource()
        {
            // This page supplies no image path to the wizard.
            return string.Empty;
        }
        /// <summary>
        /// Return all custom actions
        /// </summary>
        /// <returns>a list of custom actions</returns>
        protected override System.Collections.Generic.IEnumerable<Datatypes.Actions.FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // The list is created on the first request and the same empty instance is returned
            // afterwards. This page adds no custom actions itself.
            if (this.customActions == null)
            {
                this.customActions = new List<FcwApplicationSpecificActionItem>();
            }

            return this.customActions;
        }
        /// <summary>
        /// Return standard actions
        /// </summary>
        /// <returns>a list of standard actions</returns>
        protected override System.Collections.Generic.IEnumerable<Datatypes.Actions.FcwStandardActionItem> GetStandardActions()
        {
            // The same lazy pattern applies: one empty list is created on the first request and
            // reused.
            if (this.standardActions == null)
            {
                this.standardActions = new List<FcwStandardActionItem>();
            }

            return this.standardActions;
        }
        /// <summary>
        /// To display data to the UI
        /// </summary>
        protected override void InitViewModel()
        {
            // Exactly one request is sent. OnInitViewModelCompleted expects its answer as the
            // first response.
            List<FcwRequestMessage> messages = new List<FcwRequestMessage>();
            messages.Add(new GetSetupModeInfoRequestMessage());
            // The completion callback reports the wizard result, not this method. Initialisation
            // therefore finishes only when the reply arrives.
            this.Context.UiDataAccessProxyAgent.ProcessMessage(messages, OnInitViewModelCompleted);
        }
        /// <summary>
        /// initialization is completed
        /// </summary>
        /// <param name="responses">FcwResponseMessage list</param>
        private void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            // A null or empty response list ends initialisation with Failed and leaves
            // setupModeInfo unset.
            if (responses != null && responses.Count > 0)
            {
                // Only the first response is inspected. If it is another message type, the as-cast
                // yields null and the page fails too.
                GetSetupModeInfoResponseMessage response = responses.FirstOrDefault() as GetSetupModeInfoResponseMessage;
                if (response != null && response.SetupModeInfo != null)
                {
                    // This object is kept and later edited in place by ProcessData. The save
                    // therefore sends back every field read here, including ones the page never
                    // shows.
                    this.setupModeInfo = response.SetupModeInfo;

                    // The InitialValue sentinel is shown as 0 rather than -999999. A stored 2.5,
                    // for example, appears as "2.5", or as "2,5" under a comma-decimal culture.
                    double doubleValue = this.setupModeInfo.Xmtr_SimpleTempK1ForLqdVar == InitialValue ? 0 : this.setupModeInfo.Xmtr_SimpleTempK1ForLqdVar;
                    // Formatting uses the current culture, so the later TryParse and Convert calls
                    // read the text back under the same rules.
                    this.TempK1 = doubleValue.ToString(CultureInfo.CurrentCulture);

                    doubleValue = this.setupModeInfo.Xmtr_SimpleFlowCalcFixedVar == InitialValue ? 0 : this.setupModeInfo.Xmtr_SimpleFlowCalcFixedVar;
                    this.KFactor = doubleValue.ToString(CultureInfo.CurrentCulture);

                    // Code 1 selects Liquid. Every other code, including 0 or an unexpected value,
                    // selects Gas.
                    this.SelectedBasicFluidType = this.setupModeInfo.Xmtr_SimpleFluidTypeCode == 1 ? BasicFluidType.Liquid : BasicFluidType.Gas;

                    doubleValue = this.setupModeInfo.Xmtr_SimpleRefStaticPress == InitialValue ? 0 : this.setupModeInfo.Xmtr_SimpleRefStaticPress;
                    this.StaticPressureValue = doubleValue.ToString(CultureInfo.CurrentCulture);

                    // With no unit list in the reply, the pressure units are not replaced and the
                    // selection stays as the EnumInfo already had it.
                    if (this.setupModeInfo.StaticPressureUnits != null && this.setupModeInfo.StaticPressureUnits.Count > 0)
                    {
                        this.StaticPressureData.SetUnits(this.setupModeInfo.StaticPressureUnits);
                        // SetUnits changes the existing object in place, so the property is
                        // announced explicitly to make bindings refresh the list.
                        this.OnPropertyChanged("StaticPressureData");
                        // The stored unit code is matched against each entry's Index. A stored
                        // code of 5, for example, selects the entry whose Index is 5. With no
                        // match, the previous selection is kept.
                        IEnumerable<FcwEnumEntry> xmtrSimpleStaticPressUnitEnums = this.staticPressureData.Units.Where(x => x.Index == setupModeInfo.Xmtr_SimpleStaticPressUnit);
                        if (xmtrSimpleStaticPressUnitEnums != null && xmtrSimpleStaticPressUnitEnums.Count() > 0)
                        {
                            this.StaticPressureUnit = xmtrSimpleStaticPressUnitEnums.First();
                        }
                    }

                    doubleValue = this.setupModeInfo.Xmtr_SimpleRefTemp == InitialValue ? 0 : this.setupModeInfo.Xmtr_SimpleRefTemp;
                    this.TemperatureValue = doubleValue.ToString(CultureInfo.CurrentCulture);

                    // Temperature units follow the same steps as pressure: replace the list,
                    // announce it, then select the entry whose Index equals the stored code.
                    if (this.setupModeInfo.TemperatureUnits != null && this.setupModeInfo.TemperatureUnits.Count > 0)
                    {
                        this.TemperatureData.SetUnits(this.setupModeInfo.TemperatureUnits);
                        this.OnPropertyChanged("TemperatureData");
                        IEnumerable<FcwEnumEntry> xmtrSimpleTempUnitEnums = this.temperatureData.Units.Where(x => x.Index == setupModeInfo.Xmtr_SimpleTempUnit);
                        if (xmtrSimpleTempUnitEnums != null && xmtrSimpleTempUnitEnums.Count() > 0)
                        {
                            this.TemperatureUnit = xmtrSimpleTempUnitEnums.First();
                        }
                    }
                    // Next is reported only after the values, the fluid type and both unit lists
                    // have been filled.
                    this.OnInitializeCompleted_Handler(WizardResultCode.Next);
                }
                else
                {
                    // A reply of the wrong type, or one without setup data, fails the same way as
                    // an empty reply.
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                }
            }
            else
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }
        /// <summary>
        /// Whether the data is valid
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get
            {
                // Validity is recomputed on every read by running the validation over this object.
                // Nothing is cached.
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }
        /// <summary>
        /// Reads data from UI model and send to UIDataAccess process
        /// </summary>
        protected override void ProcessData()
        {
            // On invalid input setupModeInfo is not touched and nothing is sent. An error result
            // is reported at once.
            if (IsValid)
            {
                /// These variables are set to the new settings.
                this.setupModeInfo.Xmtr_SimpleTempUnit = Convert.ToInt32(temperatureData.SelectedUnit.Index);

                // Both unit indexes come from the current selections, whose absence the unit
                // validations report.
                this.setupModeInfo.Xmtr_SimpleStaticPressUnit = Convert.ToInt32(staticPressureData.SelectedUnit.Index);
                
                // TempK1 is not validated for gas, so an entry that does not parse keeps the stored value.
                double tempK1Value;
                // Parsing uses the same culture as the display. Under a comma-decimal culture, for
                // example, "1,5" reads back as 1.5.
                if (double.TryParse(tempK1, NumberStyles.Float, CultureInfo.CurrentCulture, out tempK1Value))
                {
                    this.setupModeInfo.Xmtr_SimpleTempK1ForLqdVar = tempK1Value;
                }

                this.setupModeInfo.Xmtr_SimpleFlowCalcFixedVar = Convert.ToDouble(kFactor);

                // The fluid type enum is stored as its integer value. The same value is also
                // written to Xmtr_FluidTypeCode below.
                this.setupModeInfo.Xmtr_SimpleFluidTypeCode = (int)selectedBasicFluidType;

                this.setupModeInfo.Xmtr_SimpleRefTemp = Convert.ToDouble(temperatureValue);

                this.setupModeInfo.Xmtr_SimpleRefStaticPress = Convert.ToDouble(staticPressureValue);

                this.setupModeInfo.Xmtr_FluidTypeCode = (int)selectedBasicFluidType;

                // The simple density base is reset to zero on every save.
                this.setupModeInfo.Xmtr_SimpleDensityBase = 0;

                // Only an FF bus gets its temperature unit converted into the separate FF unit
                // code.
                if (this.setupModeInfo.BusID == "FF")
                {
                    this.setupModeInfo.XmtrFF_FtbTempUnitCode = TemperatureConversion.ConvertTempUnitToFF(this.setupModeInfo.Xmtr_SimpleTempUnit);
                }

                // Management text is copied into the configuration fields, cut to 16 characters. A
                // 20-character revision keeps its first 16, and an empty one leaves the target as
                // loaded.
                if (this.setupModeInfo.Mgt_CfgSoftRev.Length > 0)
                {
                    if (this.setupModeInfo.Mgt_CfgSoftRev.Length > 16)
                    {
                        this.setupModeInfo.Xmtr_CONFIG_SOFT_REV = this.setupModeInfo.Mgt_CfgSoftRev.Substring(0, 16);
                    }
                    else
                    {
                        this.setupModeInfo.Xmtr_CONFIG_SOFT_REV = this.setupModeInfo.Mgt_CfgSoftRev;
                    }
                }

                // The configuration date uses the same 16-character limit and the same
                // empty-string rule.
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

                // The user name is copied with a 32-character limit. A null or empty name leaves
                // Xmtr_CONFIG_WHO as loaded.
                if (!string.IsNullOrEmpty(this.setupModeInfo.Mgt_UserName) && this.setupModeInfo.Mgt_UserName.Length > 0)
                {
                    if (this.setupModeInfo.Mgt_UserName.Length > 32)
                    {
                        this.setupModeInfo.Xmtr_CONFIG_WHO = this.setupModeInfo.Mgt_UserName.Substring(0, 32);
                    }
                    else
                    {
                        this.setupModeInfo.Xmtr_CONFIG_WHO = this.setupModeInfo.Mgt_UserName;
                    }
                }

                // This runs for every bus, not only FF. It maps the selected pressure unit's index
                // through the fixed pairs in SetXmtrFF_FtbStaticPressUnit. An index not listed
                // there leaves the field unchanged.
                SetXmtrFF_FtbStaticPressUnit(this.StaticPressureData.SelectedUnit.Index);

                List<FcwRequestMessage> requestMessages = new List<FcwRequestMessage>();
                // The whole edited record goes out in a single save request.
                requestMessages.Add(new SetSetupModeInfoRequestMessage(this.setupModeInfo));

                this.Context.UiDataAccessProxyAgent.ProcessMessage(
                    requestMessages,
                    (responses) =>
                    {
                        // Only the save's own reply signals success; a null or empty reply, an
                        // error reply or an empty slot (failed in the DTM) is reported as an error.
                        if (responses != null && responses.Count > 0 && responses[0] is SetSetupModeInfoResponseMessage)
                        {
                            this.OnSaveCompleted_Handler(new Result());
                        }
                        else
                        {
                            this.OnSaveCompleted_Handler(new Result() { HasError = true });
                        }
                    });
            }
            else
            {
                this.OnSaveCompleted_Handler(new Result() { HasError = true }); ;
            }
        }
        /// <summary>
        /// Converts the unit code to the value set in the static pressure unit variable.
        /// </summary>
        /// <param name="index">
        /// The unit code.
        /// </param>
        /// <returns>
        /// The code of the Xmtr_SimpleStaticPressUnit.
        /// </returns>
        private int GetXmtr_SimpleStaticPressUnit(int index)
        {
            // Maps each listed code to a small unit number, and every other code to 0. It holds
            // the same pairs as SetXmtrFF_FtbStaticPressUnit in the opposite direction: 1148 gives
            // 1 here, and 1 gives 1148 there.
            switch (index)
            {
                case 1148: return 1;
                case 1156: return 2;
                case 1154: return 3;
                case 1151: return 4;
                case 1158: return 5;
                case 1141: return 6;
                case 1137: return 7;
                case 1138: return 8;
                case 1144: return 9;
                case 1145: return 10;
                case 1130: return 11;
                case 1133: return 12;
                case 1139: return 13;
                case 1140: return 14;
                case 1132: return 237;
                case 1146: return 238;
                case 1149: return 239;
                case 1152: return 240;
                case 1136: return 241;
            }
            return 0;
        }
        /// <summary>
        /// Sets a XmtrFF_FtbStaticPressUnit variable.
        /// </summary>
        /// <param name="index">
        /// Register value in the combo box.<br />
        /// For pressure.
        /// </param>
        private void SetXmtrFF_FtbStaticPressUnit(uint index)
        {
            // Each case writes one code into setupModeInfo, which must already be loaded. Index
            // 237, for example, stores 1132. There is no default case, so any other index leaves
            // the field as it was.
            switch (index)
            {
                case 1: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1148; break;
                case 2: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1156; break;
                case 3: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1154; break;
                case 4: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1151; break;
                case 5: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1158; break;
                case 6: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1141; break;
                case 7: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1137; break;
                case 8: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1138; break;
                case 9: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1144; break;
                case 10: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1145; break;
                case 11: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1130; break;
                case 12: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1133; break;
                case 13: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1139; break;
                case 14: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1140; break;
                case 237: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1132; break;
                case 238: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1146; break;
                case 239: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1149; break;
                case 240: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1152; break;
                case 241: setupModeInfo.XmtrFF_FtbStaticPressUnit = 1136; break;
            }
        }
        #region [IDataErrorInfo Members]
        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        string IDataErrorInfo.Error
        {
            get
            {
                // Holds the message from the most recent PerformValidation call, whichever
                // property that call checked, or an empty string.
                return error;
            }
        }
        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>
        /// The item.
        /// </value>
        public string this[string propertyName]
        {
            get
            {
                // Validation runs afresh on each lookup, and the shared error field is overwritten
                // as a side effect.
                return this.PerformValidation(propertyName);
            }
        }
        /// <summary>
        /// Performs the validation.
        /// </summary>
        private string PerformValidation(string propertyName)
        {
            // The error is reset first, so a property that passes, or a name the switch does not
            // list, returns an empty string.
            error = string.Empty;
            switch (propertyName)
            {
                case "TemperatureValue": 
                    {
                        // Each numeric field gets two checks, empty text and text that does not
                        // parse as a double under the current culture, each with its own message.
                        // Messages are looked up for Context.CultureID, while parsing uses
                        // CultureInfo.CurrentCulture.
                        if (string.IsNullOrEmpty(temperatureValue))
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "RefTemperatureInvalidValueErrorMessage92", this.Context.CultureID) as string;
                        }
                        else
                        {
                            double test;
                            if (!double.TryParse(temperatureValue, NumberStyles.Float, CultureInfo.CurrentCulture, out test))
                            {
                                error = ResourceUtil.GetResource(typeof(Errors), "RefTemperatureInvalidValueErrorMessage128", this.Context.CultureID) as string;
                            }
                        }
                        break;
                    }

                case "TemperatureUnit":
                    {
                        // The unit check fails only when no entry is selected. The value of the
                        // selected entry is not examined.
                        if (this.TemperatureUnit == null)
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureUnitInvalidValueErrorMessage93", this.Context.CultureID) as string;
                        }
                        break;
                    }

                case "StaticPressureValue":
                    {
                        if (string.IsNullOrEmpty(staticPressureValue))
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "StaticPressureInvalidValueErrorMessage94", this.Context.CultureID) as string;
                        }
                        else
                        {
                            double test;
                            if (!double.TryParse(staticPressureValue, NumberStyles.Float, CultureInfo.CurrentCulture, out test))
                            {
                                error = ResourceUtil.GetResource(typeof(Errors), "StaticPressureInvalidValueErrorMessage129", this.Context.CultureID) as string;
                            }
                        }
                        break;
                    }

                case "StaticPressureUnit":
                    {
                        if (this.StaticPressureUnit == null)
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "ReferenceStaticPressureUnitInvalidValueErrorMessage95", this.Context.CultureID) as string;
                        }
                        break;
                    }

                case "KFactor":
                    {
                        if (string.IsNullOrEmpty(kFactor))
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "KFactorInvalidValueErrorMessage121", this.Context.CultureID) as string;
                        }
                        else
                        {
                            double test;
                            if (!double.TryParse(kFactor, NumberStyles.Float, CultureInfo.CurrentCulture, out test))
                            {
                                error = ResourceUtil.GetResource(typeof(Errors), "KFactorInvalidValueErrorMessage130", this.Context.CultureID) as string;
                            }
                        }
                        break;
                    }

                case "TempK1":
                    {
                        // For gas, no error is produced whatever the text holds, which is why
                        // ProcessData uses TryParse for this field.
                        if (this.selectedBasicFluidType == BasicFluidType.Liquid)
                        {
                            if (string.IsNullOrEmpty(tempK1))
                            {
                                error = ResourceUtil.GetResource(typeof(Errors), "TempK1InvalidValueErrorMessage96", this.Context.CultureID) as string;
                            }
                            else
                            {
                                double test;
                                if (!double.TryParse(tempK1, NumberStyles.Float, CultureInfo.CurrentCulture, out test))
                                {
                                    error = ResourceUtil.GetResource(typeof(Errors), "TempK1InvalidValueErrorMessage131", this.Context.CultureID) as string;
                                }
                            }
                        }
                        break;
                    }
            }

            // An empty string means the property is valid. The indexer returns this value
            // unchanged.
            return error;
        }
        #endregion
    }
}
