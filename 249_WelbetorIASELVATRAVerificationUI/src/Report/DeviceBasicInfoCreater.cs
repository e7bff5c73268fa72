/*
 * Builds the device information block of a verification report from named device variables held by
 * a VariableManager. CreateDeviceBasicInfos fills a DeviceBasicInformationModel one group at a
 * time. For most groups a private helper looks up a variable by name, converts its value to text
 * through the ParameterValueConvertor and pairs it with a label from the report resources. The
 * remote/integral type decides whether transmitter codes are read. Failures are absorbed per
 * group, so the caller gets a partly filled model and a false return instead of an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.SELVATRA.Verification.UI.Model;

namespace Welbetor.IA.SELVATRA.Verification.UI.Report
{
    public class DeviceBasicInfoCreater
    {
        /// <summary>
        /// Source of every value read in this class; it is set in the constructor and not
        /// reassigned afterwards.
        /// </summary>
        private VariableManager variables = null;
        private ParameterValueConvertor parValueConvertor = null;

        public VariableManager VFVariables
        {
            get { return variables; }
        }

        /// <summary>
        /// The manager is stored as passed in; each instance creates its own convertor.
        /// </summary>
        public DeviceBasicInfoCreater(VariableManager vfVariables)
        {
            this.variables = vfVariables;
            parValueConvertor = new ParameterValueConvertor();
        }

        /// <summary>
        /// Always hands back a new model through devInfo, even on failure. The bool is true only
        /// when no group below threw. Each group has its own try, so an unreadable variable leaves
        /// only its own fields unset and the remaining groups are still filled.
        /// </summary>
        public bool CreateDeviceBasicInfos(out DeviceBasicInformationModel devInfo)
        {
            bool isSuccess = true;
            devInfo = new DeviceBasicInformationModel();

            // Any type other than Remote counts as integral. The flag decides below whether
            // transmitter MS codes are read and whether the model suffix has one entry or two.
            if (VFVariables.IntegralRemoteType == EnumIntegralRemoteType.IntegralRemoteType_Remote)
            {
                devInfo.IsRemote = true;
            }
            else
            {
                devInfo.IsRemote = false;
            }
            // The model suffix and all sensor and transmitter codes share one try, so a throw at
            // any of them skips the codes after it in this block.
            try
            {
                devInfo.ModelSuffixCode = GetModelSuffixCode(devInfo.IsRemote);
                devInfo.SensorMSCode1 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Sensor MS code 1"));
                devInfo.SensorMSCode2 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Sensor MS code 2"));
                devInfo.SensorMSCode3 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Sensor MS code 3"));
                devInfo.SensorMSCode4 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Sensor MS code 4"));
                devInfo.SensorMSCode5 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Sensor MS code 5"));
                devInfo.SensorMSCode6 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Sensor MS code 6"));
                // An integral device leaves the transmitter code fields unset.
                if (devInfo.IsRemote)
                {
                    devInfo.TSMSCode1 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Transmitter MS code 1"));
                    devInfo.TSMSCode2 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Transmitter MS code 2"));
                    devInfo.TSMSCode3 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Transmitter MS code 3"));
                    devInfo.TSMSCode4 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Transmitter MS code 4"));
                    devInfo.TSMSCode5 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Transmitter MS code 5"));
                    devInfo.TSMSCode6 = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Transmitter MS code 6"));
                }
            }
            catch { isSuccess = false; }

            // Style codes and the other labelled text fields below use GetStringDeviceInfo, which
            // pairs a report label with the converted variable text.
            try { devInfo.StyleCode = GetStringDeviceInfo(Resources.Resources.Report_Style_Code, "Sensor style code"); }
            catch { isSuccess = false; }
            try { devInfo.TransmitterStyleCode = GetStringDeviceInfo(Resources.Resources.Report_Transmitter_Style_Code, "Transmitter style code"); }
            catch { isSuccess = false; }
            try
            {
                // Tag is created before the reads, so it exists without a name or value if a read
                // below throws.
                devInfo.Tag = new StringType();
                string tag = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Tag"), 8,false);
                string longTag = parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue("Long tag"), 32,false);

                devInfo.Tag.Name = Resources.Resources.Report_Label_Tag;
                // The report value joins the short and long tag with no separator, so "FT101" and
                // "-MAIN" give "FT101-MAIN". Both parts are also kept separately.
                devInfo.Tag.Value = tag + longTag;
                devInfo.TagStr = tag;
                devInfo.LongTagStr = longTag;
            }
            catch { isSuccess = false; }
            try
            {
                // The enum is assigned after the conversion, so if the conversion throws neither
                // field is set.
                devInfo.NominalSize = parValueConvertor.GetNominalSize(VFVariables.NominalSize);
                devInfo.NominalSizeEnum = VFVariables.NominalSize;
            }
            catch { isSuccess = false; }
            try
            {
                devInfo.DetectorSN = GetStringDeviceInfo(Resources.Resources.Report_SerialNo_Sensor,"Sensor serial no.");
            }
            catch { isSuccess = false; }
            try
            {
                devInfo.TransmitterSN = GetStringDeviceInfo(Resources.Resources.Report_SerialNo_Transmitter,"Transmitter serial no.");
            }
            catch { isSuccess = false; }
            try
            {
                devInfo.BodyType = parValueConvertor.GetBodyType(VFVariables.BodyType);
                devInfo.BodyTypeEnum = VFVariables.BodyType;
            }
            catch { isSuccess = false; }
            try
            {
                devInfo.SensorType = parValueConvertor.GetSensorType(VFVariables.SensorType);
                devInfo.SensorTypeEnum = VFVariables.SensorType;
            }
            catch { isSuccess = false; }
            try { devInfo.OperationTime = GetStringDeviceInfo(Resources.Resources.Report_OperationTime, "Operation time"); }
            catch { isSuccess = false; }
            try
            {
                // The display K factor is derived from the KFactor just built, so it must come
                // after it. A throw in either step leaves the unit enum unset.
                devInfo.KFactor = parValueConvertor.GetKFactor(Resources.Resources.Report_K_Factor, VFVariables.KFactorUnit, VFVariables.GetVariableValue("K factor"));
                devInfo.DisplayKFactor = parValueConvertor.GetDisplayKFactorValue(devInfo.KFactor);
                devInfo.KFactorUnitEnum = VFVariables.KFactorUnit;
            }
            catch { isSuccess = false; }
            try { devInfo.AmpUnitAssyPN = GetStringDeviceInfo(Resources.Resources.Report_Amp_Unit_Assy_PN, "Main assy part no. "); }
            catch { isSuccess = false; }
            try { devInfo.PreAmpAssyPN = GetStringDeviceInfo(Resources.Resources.Report_Pre_Amp_Assy_PN, "Sensor assy part no."); }
            catch { isSuccess = false; }
            try { devInfo.DisplayAssyPN = GetStringDeviceInfo(Resources.Resources.Report_Display_Assy_PN, "HMI assy part no."); }
            catch { isSuccess = false; }
            try { devInfo.FirmwareRev = GetStringDeviceInfo(Resources.Resources.Report_Firmware_Rev, "Software revision"); }
            catch { isSuccess = false; }
            try { devInfo.HardwareRev = GetStringDeviceInfo(Resources.Resources.Report_Hardware_Rev, "Hardware revision"); }
            catch { isSuccess = false; }
            try { devInfo.SensorAssyPN = GetStringDeviceInfo(Resources.Resources.Report_Detector_Assy_PN, "Detector assy part no."); }
            catch { isSuccess = false; }
            // The release date is decoded from raw bytes instead of being read as text; see
            // GetDateTimeDeviceInfo.
            try { devInfo.ReleaseDate = GetDateTimeDeviceInfo(Resources.Resources.Report_Release_Date, "Release date"); }
            catch { isSuccess = false; }
            try 
            {
                devInfo.CommunicationType = parValueConvertor.GetCommunicationType(VFVariables.OutAndCommType);
            }
            catch { isSuccess = false; }
            return isSuccess;
        }

        /// <summary>
        /// Returns one labelled entry for an integral device, holding the joined sensor code. A
        /// remote device gets two entries, sensor first and transmitter second. These names must
        /// match the ones read one by one in CreateDeviceBasicInfos.
        /// </summary>
        private List<StringType> GetModelSuffixCode(bool isRemote)
        {

            List<string> sensorParamNames = new List<string>()
            {
                "Sensor MS code 1","Sensor MS code 2","Sensor MS code 3",
                "Sensor MS code 4","Sensor MS code 5","Sensor MS code 6"
            };
            List<string> tsParamNames = new List<string>()
            {
                "Transmitter MS code 1","Transmitter MS code 2","Transmitter MS code 3",
                "Transmitter MS code 4","Transmitter MS code 5","Transmitter MS code 6"
            };

            List<StringType> listMsCode = null;
            if (isRemote)
            {
                string sensorCode = GetMSCode(sensorParamNames);
                string tsCode = GetMSCode(tsParamNames);

                listMsCode = new List<StringType>()
                {
                    new StringType(){Name = Resources.Resources.Report_MSCode_Sensor,Value = sensorCode},
                    new StringType(){Name = Resources.Resources.Report_MSCode_Transmitter,Value = tsCode}
                };
            }
            else
            {
                string strCode = GetMSCode(sensorParamNames);

                listMsCode = new List<StringType>()
                {
                    new StringType(){Name = Resources.Resources.Report_MSCode_Sensor,Value = strCode}
                };
            }

            return listMsCode;
        }

        /// <summary>
        /// Joins the converted values of the named variables in list order with no separator. For
        /// parts "AB" and "C" followed by four empty ones, the result is "ABC". An empty list
        /// yields an empty string.
        /// </summary>
        private string GetMSCode(List<string> partParamNames)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var paramName in partParamNames)
            {
                // Trailing NUL characters and surrounding white space are stripped from each name
                // before lookup. The names passed in this class contain none.
                sb.Append(parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue(paramName.TrimEnd('\0').Trim())));
            }
            return sb.ToString();
        }

        private StringType GetStringDeviceInfo(string label, string variableName)
        {
            // Formatting through "{0}" turns a null converted value into an empty string.
            return new StringType()
            {
                Name = label,
                Value = string.Format("{0}", parValueConvertor.GetStringVariableValue(VFVariables.GetVariableValue(variableName)))
            };
        }

        private StringType GetDateTimeDeviceInfo(string label, string variableName)
        {
            // The variable must hold a BinaryByteArrayValue. For any other value the as-cast gives
            // null and the .Value access throws, and the caller's catch records that as a failed
            // group.
            var bytes = (VFVariables.GetVariableValue(variableName) as BinaryByteArrayValue).Value;
            string releaseDateStr = string.Empty;
            if (bytes != null)
            {
                // The stored byte order is reversed before the bytes reach
                // DateTimeUtility.ConvertToDate. The date is shown in the current culture's short
                // date format. Null bytes leave the value empty.
                releaseDateStr = DateTimeUtility.ConvertToDate(bytes.Reverse().ToArray()).ToShortDateString();
            }

            return new StringType()
            {
                Name = label,
                Value = releaseDateStr
            };
        }

    }
}
