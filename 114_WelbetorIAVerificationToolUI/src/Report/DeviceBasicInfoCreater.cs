/*
 * Builds a DeviceBasicInformationModel for a report from named device variables.
 * CreateDeviceBasicInfos is the only public entry point. It fills each report field through a
 * small getter. Each getter reads raw values through the typed readers near the end of the class
 * (string, signed byte, byte and float), which convert the result of
 * StandardVariables.GetVariablesValue with DataValueConverter. Coded bytes become unit text
 * through lookup switches, and numbers become text through fixed or free decimal formats. The
 * readers return a neutral default (empty, -1, 0 or 0.0) when a conversion gives no value, so a
 * missing variable usually shows up as a default value rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using static Welbetor.IA.VerificationTool.UI.Model.ReadWriteUtility;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;

namespace Welbetor.IA.VerificationTool.UI.Report
{
    /// <summary>
    /// Turns the current device variables into the report's basic-information block; every value is
    /// read at call time, and nothing is cached between calls.
    /// </summary>
    public class DeviceBasicInfoCreater
    {
        public DeviceBasicInfoCreater()
        {
        }

        /// <summary>
        /// A creator for one wizard; a derived creator reads its own entries from these variables.
        /// </summary>
        public DeviceBasicInfoCreater(IDeviceVariableManager variables)
        {
            this.DeviceVariables = variables;
        }

        /// <summary>
        /// The variables given to the constructor; null for the parameterless one.
        /// </summary>
        public IDeviceVariableManager DeviceVariables { get; private set; }

        /// <summary>
        /// Read from the static FunctionContext.Instance on each access, independent of
        /// DeviceVariables.
        /// </summary>
        public VerificationToolVariables AllVariables
        {
            get
            {
                return FunctionContext.Instance.Variables;
            }
        }

        #region CreateDeviceBasicInfos
        /// <summary>
        /// Each field is read in its own try block, so one failing read only leaves that field at
        /// its default and the rest are still filled. devInfo is always assigned, even when the
        /// method returns false. The return value is false if any block threw.
        /// </summary>
        public bool CreateDeviceBasicInfos(out DeviceBasicInformationModel devInfo, bool isRemote)
        {
            bool isSucceed = true;

            // IsRemote is set before the model suffix code is read, because GetModelSuffixCode
            // picks one or two entries from this flag.
            devInfo = new DeviceBasicInformationModel();
            //设置是否为Remote型
            devInfo.IsRemote = isRemote;

            try
            {
                devInfo.TransmitterType = this.GetByteVairalbeValue("Transmitter type");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.ModelSuffixCode = GetModelSuffixCode(devInfo.IsRemote);
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.IOType = GetIOType();
            }
            catch { isSucceed = false; }

            try
            {
                // The EDF decision is made once and shared by both low and high MF, so the two
                // always come from the same pair of variables; if IsMFEDF throws, neither LowMF
                // nor HighMF is set.
                bool isEDF = IsMFEDF();
                devInfo.LowMF = GetMF(true, isEDF);
                devInfo.HighMF = GetMF(false, isEDF);
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.NominalSize = this.GetNominalSizeSensorConstant(Resources.Resources.Report_Label_NominalSize);
            }
            catch { isSucceed = false; }

            try
            {
                // Fixed to three decimals; for example, a stored 0.5 becomes "0.500" with unit
                // cm/s.
                string zeroValue = string.Format("{0:F3}", GetFloatVariableValue("Zero"));
                devInfo.Zero = GetFixValueAndUnitSensorConstant(Resources.Resources.Report_Label_Zero, zeroValue, "cm/s");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.MainBoardRevision = this.GetStringDeviceInfo(Resources.Resources.Report_Label_MainBoardRev, "Main board revision");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.SensorBoardRevision = this.GetStringDeviceInfo(Resources.Resources.Report_Label_SensorBoardRev, "Sensor board revision");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.IndicatorBoardRevision = this.GetStringDeviceInfo(Resources.Resources.Report_Label_IndicatorBoardRev, "Indicator board revision");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.Tag = this.GetStringDeviceInfo(Resources.Resources.Report_Label_Tag, "Tag number");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.SerialNoTransmitter = this.GetStringDeviceInfo(Resources.Resources.Report_Label_SerialNo_FlowSensor, "Transmitter serial NO");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.SerialNoFlowSensor = this.GetStringDeviceInfo(Resources.Resources.Report_Label_SerialNo_FlowSensor, "Flow sensor serial NO");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.OperationTime = this.GetStringDeviceInfo(Resources.Resources.Report_Label_OperationTime, "Operation time");
            }
            catch { isSucceed = false; }

            try
            {
                // One select byte drives both span and damping. Because both share this try block,
                // an exception while building the span also leaves PVDamping unset.
                byte pvFlowSelect = GetByteVairalbeValue("PV flow select");
                devInfo.PVSpan = GetPVSpan(pvFlowSelect);
                devInfo.PVDamping = GetPVDamping(pvFlowSelect);
            }
            catch { isSucceed = false; }

            try
            {
                string velocityCheckValue = string.Format("{0:F3}", this.GetFloatVariableValue("Velocity Check"));
                devInfo.VelocityCheck = GetFixValueAndUnitSensorConstant(Resources.Resources.Report_Label_VelocityCheck, velocityCheckValue, "m/s");
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.IsDCNoiseCutOn = IsDCNoiseCutOn();
            }
            catch { isSucceed = false; }

            try
            {
                // SensorIsCapacityType catches its own read errors and returns false, so this
                // block only matters if something outside that inner try throws.
                devInfo.SensorIsCapacityType = SensorIsCapacityType();
            }
            catch { isSucceed = false; }

            try
            {
                devInfo.IsNominalSizeOver400 = IsNominalSizeOver400();
            }
            catch { isSucceed = false; }

            return isSucceed;
        }
        #endregion CreateDeviceBasicInfos

        #region private part

        /// <summary>
        /// The unit byte picks the threshold. Code 0 compares against 400, and code 1 (which
        /// GetNominalSizeUnit labels inch) compares against 15.74803. Any other code gives false.
        /// Both comparisons are strict, so exactly 400 with code 0 gives false, while 16 with code
        /// 1 gives true. A failed unit read returns 0 and therefore uses the 400 threshold.
        /// </summary>
        private bool IsNominalSizeOver400()
        {
            byte nominalSizeUnitCode = GetByteVairalbeValue("Nominal size unit");
            float nominalSizeValue = GetFloatVariableValue("Nominal size");
            if (nominalSizeUnitCode == 0)
                return nominalSizeValue > 400f;
            if (nominalSizeUnitCode == 1)
                return nominalSizeValue > 15.74803;

            return false;
        }

        /// <summary>
        /// Only sensor type code 1 counts as capacity type; every other code gives false.
        /// </summary>
        bool SensorIsCapacityType()
        {
            try
            {
                byte sensorTypeCode = GetByteVairalbeValue("Sensor type");
                return sensorTypeCode == 1;
            }
            catch
            {
            }

            // 取不到数据时，判定为Induction型
            return false;
        }

        private bool IsDCNoiseCutOn()
        {
            byte dcNoiseCutCode = GetByteVairalbeValue("DC noise cut");
            // Only exactly 0x01 counts as on; 0 (also returned when the read fails) and any other
            // code count as off.
            return dcNoiseCutCode == 0x01;
        }
        /// <summary>
        /// Formats value with the given number of decimals, then parses the text back to check that
        /// nothing was lost. If the parsed float equals the original, the fixed form is kept;
        /// otherwise the default ToString form, with more digits, is used. For example, 50 with
        /// digit 2 gives "50.00", while 12.3456 gives "12.35", which parses to a different float,
        /// so the default form is returned instead.
        /// </summary>
        private string FormatFreeDigitFloat(float value, int digit)
        {
            string fvalue1 = value.ToString("F" + digit);
            float fvalue2 = float.Parse(fvalue1);
            if (fvalue2 == value)
                return fvalue1;
            else
                return value.ToString();
        }
        /// <summary>
        /// Value shows the nominal size with two decimals when that loses nothing, and Unit comes
        /// from the unit byte, empty for codes other than 0 and 1.
        /// </summary>
        private SensorConstantMode GetNominalSizeSensorConstant(string label)
        {
            SensorConstantMode sensorConstant = new SensorConstantMode()
            {
                Name = label,
                Value = FormatFreeDigitFloat(GetFloatVariableValue("Nominal size"), 2),
                Unit = GetNominalSizeUnit(GetByteVairalbeValue("Nominal size unit"))
            };

            return sensorConstant;
        }

        /// <summary>
        /// Codes other than 0x00 and 0x01 leave the unit empty rather than failing.
        /// </summary>
        private string GetNominalSizeUnit(uint code)
        {
            string unit = string.Empty;

            switch (code)
            {
                case 0x00:
                    unit = "mm";
                    break;
                case 0x01:
                    unit = "inch";
                    break;
                default:
                    break;
            }

            return unit;
        }
        #region Various Methods about The Conversions between Original Value and Formative Value

        #region Get SensorConstant Model
        /// <summary>
        /// Select codes 0 to 3 map to velocity, volume, mass and flow noise span. Any other code
        /// returns the starting model, which has only Name set and no Value or Unit.
        /// </summary>
        private SensorConstantMode GetPVSpan(byte pvFlowSelect)
        {
            SensorConstantMode pvSpanSensorConstantMode = new SensorConstantMode() { Name = Resources.Resources.Report_Label_PVSpan };
            switch (pvFlowSelect)
            {
                case 0:
                    pvSpanSensorConstantMode = GetVelocityPVSpan(Resources.Resources.Report_Label_PVSpan);
                    break;
                case 1:
                    pvSpanSensorConstantMode = GetVolumePVSpan(Resources.Resources.Report_Label_PVSpan);
                    break;
                case 2:
                    pvSpanSensorConstantMode = GetMassPVSpan(Resources.Resources.Report_Label_PVSpan);
                    break;
                case 3:
                    pvSpanSensorConstantMode = GetDiagPVSpan(Resources.Resources.Report_Label_PVSpan);
                    break;
                default:
                    break;
            }

            return pvSpanSensorConstantMode;
        }

        private SensorConstantMode GetDiagPVSpan(string label)
        {
            // The flow noise span has a fixed cm/s unit and does not read a unit variable.
            string diagPVSpanValue = FormatFreeDigitFloat(GetFloatVariableValue("Flow noise span"), 2);
            return GetFixValueAndUnitSensorConstant(label,diagPVSpanValue , "cm/s");
        }

        private SensorConstantMode GetMassPVSpan(string label)
        {
            string massPVSpanValue = FormatFreeDigitFloat(GetFloatVariableValue("Mass flow span"), 2);
            // The unit joins a mass code and the shared time code; for example, mass 0x01 with
            // time 0x02 gives "kg/h". An unknown code contributes an empty piece, so mass 0x09
            // with time 0x01 gives just "/min".
            string massUnit = GetMassFlowUnit(GetByteVairalbeValue("Mass flow unit")) + GetTimeUnit(GetByteVairalbeValue("Time unit"));
            return GetFixValueAndUnitSensorConstant(label, massPVSpanValue, massUnit);
        }

        /// <summary>
        /// Gives the per-time suffix that is appended to the mass and volume units. Unknown codes
        /// give an empty suffix.
        /// </summary>
        private string GetTimeUnit(uint code)
        {
            string result = string.Empty;
            switch (code)
            {
                case 0x00:
                    result = "/s";
                    break;
                case 0x01:
                    result = "/min";
                    break;
                case 0x02:
                    result = "/h";
                    break;
                case 0x03:
                    result = "/d";
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Codes 0x00 to 0x04 map to a mass unit; any other code gives an empty string.
        /// </summary>
        private string GetMassFlowUnit(uint code)
        {
            string result = string.Empty;

            switch (code)
            {
                case 0x00:
                    result = "t" ;
                    break;
                case 0x01:
                    result = "kg";
                    break;
                case 0x02:
                    result = "g";
                    break;
                case 0x03:
                    result = "klb";
                    break;
                case 0x04:
                    result = "lb";
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        private SensorConstantMode GetVolumePVSpan(string label)
        {
            string volumePVSpanValue = FormatFreeDigitFloat(GetFloatVariableValue("Volume flow span"), 2);
            // Uses the same "Time unit" variable as the mass span, so both rates always share one
            // time base.
            string volumeUnit = GetVolumeFlowUnit(GetByteVairalbeValue("Volume flow unit")) + GetTimeUnit(GetByteVairalbeValue("Time unit"));
            return GetFixValueAndUnitSensorConstant(label, volumePVSpanValue, volumeUnit);
        }

        /// <summary>
        /// Maps codes 0x00 to 0x13 (twenty codes) to volume unit labels; codes outside that range
        /// give an empty string.
        /// </summary>
        private string GetVolumeFlowUnit(uint code)
        {
            string result = string.Empty;
            switch (code)
            {
                case 0x00:
                    result = "Ml(Megaliter)";
                    break;
                case 0x01:
                    result = "m3";
                    break;
                case 0x02:
                    result = "Kl(kiloliter)";
                    break;
                case 0x03:
                    result = "l(liter)";
                    break;
                case 0x04:
                    result = "cm3";
                    break;
                case 0x05:
                    result = "kcf";
                    break;
                case 0x06:
                    result = "cf";
                    break;
                case 0x07:
                    result = "mcf";
                    break;
                case 0x08:
                    result = "Mgal(US)";
                    break;
                case 0x09:
                    result = "kgal(US)";
                    break;
                case 0x0A:
                    result = "gal(US)";
                    break;
                case 0x0B:
                    result = "mgal(US)";
                    break;
                case 0x0C:
                    result = "kbbl(US Oil)";
                    break;
                case 0x0D:
                    result = "bbl(US Oil)";
                    break;
                case 0x0E:
                    result = "mbbl(US Oil)";
                    break;
                case 0x0F:
                    result = "ubbl(US Oil)";
                    break;
                case 0x10:
                    result = "kbbl(US Beer)";
                    break;
                case 0x11:
                    result = "bbl(US Beer)";
                    break;
                case 0x12:
                    result = "mbbl(US Beer)";
                    break;
                case 0x13:
                    result = "ubbl(US Beer)";
                    break;
                default:
                    break;
            }
            return result;
        }

        private SensorConstantMode GetVelocityPVSpan(string label)
        {
            string velocityPVSpanValue = FormatFreeDigitFloat(GetFloatVariableValue("Velocity flow span"), 2);
            // The velocity unit is used as is, with no time suffix appended.
            string velocityUnit = GetVelocityFlowUnit(GetByteVairalbeValue("Velocity flow unit"));
            return GetFixValueAndUnitSensorConstant(label, velocityPVSpanValue, velocityUnit);
        }

        /// <summary>
        /// Only 0x00 and 0x01 are known; other codes give an empty unit.
        /// </summary>
        private string GetVelocityFlowUnit(uint code)
        {
            string result = string.Empty;
            switch (code)
            {
                case 0x00:
                    result = "m/s";
                    break;
                case 0x01:
                    result = "ft/s";
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Uses the same dispatch as GetPVSpan, so the damping always matches the quantity chosen
        /// for the span. For an unknown select code, only the name is set.
        /// </summary>
        private SensorConstantMode GetPVDamping(byte pvFlowSelect)
        {
            SensorConstantMode pvDampingSensorConstantMode = new SensorConstantMode() { Name = Resources.Resources.Report_Label_PVDamping };
            switch (pvFlowSelect)
            {
                case 0:
                    pvDampingSensorConstantMode = GetVelocityPVDamping(Resources.Resources.Report_Label_PVDamping);
                    break;
                case 1:
                    pvDampingSensorConstantMode = GetVolumePVDamping(Resources.Resources.Report_Label_PVDamping);
                    break;
                case 2:
                    pvDampingSensorConstantMode = GetMassPVDamping(Resources.Resources.Report_Label_PVDamping);
                    break;
                case 3:
                    pvDampingSensorConstantMode = GetDiagPVDamping(Resources.Resources.Report_Label_PVDamping);
                    break;
                default:
                    break;
            }

            return pvDampingSensorConstantMode;
        }

        private SensorConstantMode GetDiagPVDamping(string label)
        {
            // All damping values use one decimal and a fixed "sec" unit; for example, 2 becomes
            // "2.0".
            string diagPVDampingValue = string.Format("{0:F1}", GetFloatVariableValue("Flow noise damping"));
            return GetFixValueAndUnitSensorConstant(label, diagPVDampingValue, "sec");
        }

        private SensorConstantMode GetMassPVDamping(string label)
        {
            string massPVDampingValue = string.Format("{0:F1}", GetFloatVariableValue("Mass flow damping AO/frequency"));
            return GetFixValueAndUnitSensorConstant(label, massPVDampingValue, "sec");
        }

        private SensorConstantMode GetVolumePVDamping(string label)
        {
            string volumePVDampingValue = string.Format("{0:F1}", GetFloatVariableValue("Volume flow damping AO/frequency"));
            return GetFixValueAndUnitSensorConstant(label, volumePVDampingValue, "sec");
        }

        private SensorConstantMode GetVelocityPVDamping(string label)
        {
            string velocityPVDampingValue = string.Format("{0:F1}", GetFloatVariableValue("Velocity flow damping AO/frequency"));
            return GetFixValueAndUnitSensorConstant(label, velocityPVDampingValue, "sec");
        }

        #endregion
        /// <summary>
        /// Returns true only when all three bytes match: flow sensor selection 0x02, measure mode
        /// 0x01 and SP order 0x01. Because a failed byte read returns 0, a missing variable always
        /// makes this false.
        /// </summary>
        private bool IsMFEDF()
        {
            bool result = false;
            byte flowLaw = GetByteVairalbeValue("Select flow sensor");
            byte measureMode = GetByteVairalbeValue("Measure mode");
            byte spOrder = GetByteVairalbeValue("SP Order");
            if ((flowLaw == 0x02) && (measureMode == 0x01) && (spOrder == 0x01))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Picks one of four label and variable pairs from the two flags and formats the value with
        /// four decimals; for example, 0.5 gives "0.5000". It is virtual, so a derived creator can
        /// replace this choice.
        /// </summary>
        protected virtual DeviceInfoModel GetMF(bool togetLow, bool isEDF)
        {
            DeviceInfoModel mf = new DeviceInfoModel();
            if (togetLow)
            {
                if (isEDF)
                {
                    mf.Name = Resources.Resources.Report_Label_LowMF_EDF;
                    mf.Value = string.Format("{0:F4}", GetFloatVariableValue("Low MF(EDF)"));
                }
                else
                {
                    mf.Name = Resources.Resources.Report_Label_LowMF;
                    mf.Value = string.Format("{0:F4}", GetFloatVariableValue("Low MF"));
                }
            }
            else
            {
                if (isEDF)
                {
                    mf.Name = Resources.Resources.Report_Label_HighMF_EDF;
                    mf.Value = string.Format("{0:F4}", GetFloatVariableValue("High MF(EDF)"));
                }
                else
                {
                    mf.Name = Resources.Resources.Report_Label_HighMF;
                    mf.Value = string.Format("{0:F4}", GetFloatVariableValue("High MF"));
                }
            }
            return mf;
        }

        private DeviceInfoModel GetIOType()
        {
            // A signed read is used so that the -1 returned on a failed conversion falls outside
            // the valid range below.
            SByte ioTypeCode = this.GetSByteVairalbeValue("IO Type");
            DeviceInfoModel ioTypeDeviceInfo = new DeviceInfoModel() { Name = "IO Type" };
            // Only codes 0 to 20 are cast to IOTypes and shown with their localized description;
            // negative values, including the failure value -1, and codes of 21 or more give an
            // empty value.
            if (ioTypeCode < 21 && ioTypeCode >= 0)
            {
                ioTypeDeviceInfo.Value = ((IOTypes)ioTypeCode).GetLocalizedDescription();
            }
            else
                ioTypeDeviceInfo.Value = string.Empty;

            return ioTypeDeviceInfo;
        }

        /// <summary>
        /// Builds the model suffix code by joining seven variables in list order. For a remote
        /// device, it returns two entries: the transmitter code from the first list and the flow
        /// sensor code from the second. Otherwise, it returns a single entry from the first list.
        /// </summary>
        private List<DeviceInfoModel> GetModelSuffixCode(bool isRemote)
        {
            List<string> shortPartParamNames = new List<string> { "Basic model code", "Suffix Config 1", "Suffix Config 2", "Option 1", "Option 2", "Option 3", "Option 4" };
            List<string> longPartParamNames = new List<string> { "Remote sensor basic model code", "Remote sensor suffix Config 1", "Remote sensor suffix Config 2", "Remote sensor option 1", "Remote sensor option 2", "Remote sensor option 3", "Remote sensor option 4" };
            List<DeviceInfoModel> result = null;

            if (isRemote)
            {
                string shortMSCode = this.GetMSCode(shortPartParamNames);
                string longMSCode = this.GetMSCode(longPartParamNames);
                result = new List<DeviceInfoModel>
                {
                    new DeviceInfoModel() { Name = Resources.Resources.Report_Label_MSCode_Transmitter, Value = shortMSCode},
                    new DeviceInfoModel() { Name = Resources.Resources.Report_Label_MSCode_FlowSensor, Value = longMSCode}
                };
            }
            else
            {
                string mSCode = this.GetMSCode(shortPartParamNames);
                result = new List<DeviceInfoModel>
                {
                    new DeviceInfoModel() { Name = Resources.Resources.Report_Label_MSCode, Value = mSCode}
                };
            }

            return result;
        }

        /// <summary>
        /// Each variable's text is appended with no separator. A part whose conversion fails adds
        /// an empty string, so the result is shorter rather than causing an error. The Trim applies
        /// to the variable name, not to its value.
        /// </summary>
        private string GetMSCode(List<string> partParamNames)
        {
            StringBuilder modelSuffixCode = new StringBuilder();
            foreach (string partParamName in partParamNames)
            {
                modelSuffixCode.Append(this.GetStringVariableValue(partParamName.Trim()));
            }

            return modelSuffixCode.ToString();
        }

        private bool IsRemote()
        {
            bool isRemote = false;
            string basicModelCode = this.GetStringVariableValue("Basic model code").Trim();

            if (basicModelCode.Length == 5)
            {
                isRemote = true;
            }
            else if (basicModelCode.Length == 6 || basicModelCode.Length == 7)
            {
                isRemote = false;
            }

            return isRemote;
        }

        #region Variables' Format tool
        /// <summary>
        /// The static DataValueConverter.IsPacedASCII flag is shared by all conversions, so it is
        /// set on every call, true only for "Tag number", before Convert runs. It is not restored
        /// afterwards, so any later conversion that does not set it sees whatever value was left
        /// here.
        /// </summary>
        private string GetStringVariableValue(string variableName)
        {
            if (variableName.Equals("Tag number"))
            {
                DataValueConverter.IsPacedASCII = true;
            }
            else
            {
                DataValueConverter.IsPacedASCII = false;
            }
            // If the conversion does not give a StringValue, the as-cast yields null and the
            // caller gets an empty string.
            StringValue result = DataValueConverter.Convert(StandardVariables.GetVariablesValue(variableName), Datatype.ASCII) as StringValue;
            if (result == null)
            {
                return string.Empty;
            }
            return result.Value;
        }

        private SByte GetSByteVairalbeValue(string variableName)
        {
            // Returns -1 when the conversion gives no SignedByteValue.
            Welbetor.IA.Dtm.AdvanceFunction.DataTypes.SignedByteValue result = DataValueConverter.Convert(
                         StandardVariables.GetVariablesValue(variableName),
                         Datatype.Signed) as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.SignedByteValue;
            if (result == null)
            {
                return -1;
            }
            return result.Value;
        }

        private byte GetByteVairalbeValue(string variableName)
        {
            // Only the first byte of the converted array is returned. A failed conversion returns
            // 0x00, which callers cannot tell apart from a real code 0.
            Welbetor.IA.Dtm.AdvanceFunction.DataTypes.BinaryByteArrayValue result = DataValueConverter.Convert(
                         StandardVariables.GetVariablesValue(variableName),
                         Datatype.Binary) as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.BinaryByteArrayValue;
            if (result == null)
            {
                return 0x00;
            }
            return result.Value[0];
        }

        private float GetFloatVariableValue(string variableName)
        {
            // A failed conversion returns 0.0f, which also formats as a plain zero in the report.
            Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue result = DataValueConverter.Convert(
                         StandardVariables.GetVariablesValue(variableName),
                         Datatype.Float) as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue;
            if (result == null)
            {
                return 0.0f;
            }
            return result.Value;
        }
        #endregion Variables' Format tool
        #endregion Various Methods about The Conversions between Original Value and Formative Value

        #region Various Methods of Getting Device Information(string, fixUnit or fixValueandUnit etc.)
        private DeviceInfoModel GetStringDeviceInfo(string label, string variableName)
        {
            // Pairs the label with the raw variable text; the format call leaves that text
            // unchanged.
            return new DeviceInfoModel() { Name = label, Value = string.Format("{0}", GetStringVariableValue(variableName)) };
        }

        private SensorConstantMode GetFixUnitSensorConstant(string label, string variableName, string unit)
        {
            return new SensorConstantMode() { Name = label, Value = string.Format("{0}", GetFloatVariableValue(variableName)), Unit = unit };
        }

        /// <summary>
        /// Takes value as text that the caller has already formatted, so rounding is decided at
        /// each call site and not here.
        /// </summary>
        private SensorConstantMode GetFixValueAndUnitSensorConstant(string label, string value, string unit)
        {
            return new SensorConstantMode() { Name = label, Value = string.Format("{0}", value), Unit = unit };
        }
        #endregion Various Methods of Getting Device Information(string, fixUnit or fixValueandUnit etc.)
        #endregion private part
    }
}
