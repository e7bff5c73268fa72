/*
 * Writes a verification report to the shared VFTraceLog as comma-separated rows, taking every
 * value from the VFResult held by the given function context. Building the object runs the whole
 * report: the constructor fills two lookup tables and then calls the section writers in a fixed
 * order (device information, standard results, enhanced I/O results, overall status and test
 * times) between start and end marker lines. Each row starts with a comma, which leaves the first
 * column for section headers such as "Device information,". After that come the parameter name,
 * the command or data source, the format, the value and a display text. Small private converters
 * turn result enums and flags into the index codes and localized labels written into those
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.Report;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Rsc = Welbetor.IA.SELVATRA.Verification.Resources.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// Holds no report text of its own. Each Write call goes straight to the shared trace log, so a
    /// second instance with the same context writes the full report a second time.
    /// </summary>
    public class VerificationToolResultLogger
    {      
        /// <summary>
        /// Set only in the constructor. Every later read of the results goes through this context.
        /// </summary>
        private VerificationFunctionContext functionContext;
        public VerificationFunctionContext FunctionContext { get { return functionContext; } }
        /// <summary>
        /// Not cached. Each access reads FunctionContext.VFResult again, so all sections read
        /// whatever object the context holds when they run.
        /// </summary>
        private VFResult verificationResult { get { return FunctionContext.VFResult; } }        
        /// <summary>
        /// Every row goes to the instance returned by VFTraceLog.Instance, so this class keeps no
        /// buffer or file of its own.
        /// </summary>
        private VFTraceLog logger { get { return VFTraceLog.Instance; } }     
        /// <summary>
        /// Turns the device model's nominal size, body type, sensor type and K factor unit enums
        /// into the display text written after their numeric value.
        /// </summary>
        private ParameterValueConvertor parValueConvertor;         

        /// <summary>
        /// Maps a device-information parameter key to a three-field "name,command,format" string.
        /// Splicing that string into a row supplies three columns at once.
        /// </summary>
        private Dictionary<string, string> deviceInfoParameterNameCommandDic;
        /// <summary>
        /// Same "name,command,format" layout as the device table, but holds only the built-in
        /// verification rows written by LogStandardResult.
        /// </summary>
        private Dictionary<string, string> standardVerificaitonParameterNameCommandDic;

        /// <summary>
        /// Produces the full report as a side effect of construction, so the log is written once
        /// for each new instance.
        /// </summary>
        public VerificationToolResultLogger(VerificationFunctionContext functionContext)
        {
            this.functionContext = functionContext;
            this.parValueConvertor = new ParameterValueConvertor();

            // The tables must exist before any Log method runs: GetParmeterInfo and
            // GetStandardParmeterInfo read them without a null check and would throw if they were
            // still null.
            InitDic();
            InitStandardVerificationDic();

            // Start marker. The matching end marker is written only after all four section writers
            // return, so an exception in any of them leaves the block unclosed in the log.
            logger.Write("[ *** Database** ] : ");
            // Header row whose six comma-separated captions name the columns filled by every later
            // data row: section, item, data source, format, current value and comment.
            logger.Write("大項目,小項目,Data取得方法,Data Format,Current Value,記事");

            // Section header row. Its trailing comma fills the first column, while the data rows
            // below leave that column empty by starting with a comma.
            logger.Write("Device information,"); LogDeviceConfigInfo();
            LogStandardResult();
            LogEnhancedResult();
            LogReportInfo();
            logger.Write("[ *** End Database *** ] : ");
        }

        /// <summary>
        /// Writes one row for each device-information item. Dictionary-backed rows have the shape
        /// ",name,command,format,value". Rows that also carry a display text add it as a last
        /// column, with a trailing space.
        /// </summary>
        private void LogDeviceConfigInfo()
        {
            // Defaults cover the non-remote case: code 0 with the text "Integral". Only a remote
            // device changes them to 1 and "Remote".
            int modelTypeValue = 0; string modelTypeDisplayValue = "Integral";
            // With no device model the section gets no data rows, only the header already written
            // by the constructor.
            if (verificationResult.DeviceInfoModel != null)
            {
                if (verificationResult.DeviceInfoModel.IsRemote)
                {
                    modelTypeValue = 1; modelTypeDisplayValue = "Remote";
                }

                //1:Model type
                logger.Write(string.Format(",{0},{1},{2} ", GetParmeterInfo("Model type"), modelTypeValue.ToString(), modelTypeDisplayValue));
                //2:Sensor MS code 1
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor MS code 1"), verificationResult.DeviceInfoModel.SensorMSCode1));
                //3:Sensor MS code 2
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor MS code 2"), verificationResult.DeviceInfoModel.SensorMSCode2));
                //4:Sensor MS code 3
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor MS code 3"), verificationResult.DeviceInfoModel.SensorMSCode3));
                //5:Sensor MS code 4
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor MS code 4"), verificationResult.DeviceInfoModel.SensorMSCode4));
                //6:Sensor MS code 5
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor MS code 5"), verificationResult.DeviceInfoModel.SensorMSCode5));
                //7:Sensor MS code 6
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor MS code 6"), verificationResult.DeviceInfoModel.SensorMSCode6));
                // Transmitter MS code rows are written only for remote devices, so an integral
                // device's section is six rows shorter.
                if (verificationResult.DeviceInfoModel.IsRemote)
                {
                    //8:Transmitter MS code 1
                    logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Transmitter MS code 1"), verificationResult.DeviceInfoModel.TSMSCode1));
                    //9:Transmitter MS code 2
                    logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Transmitter MS code 2"), verificationResult.DeviceInfoModel.TSMSCode2));
                    //10:Transmitter MS code 3
                    logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Transmitter MS code 3"), verificationResult.DeviceInfoModel.TSMSCode3));
                    //11:Transmitter MS code 4
                    logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Transmitter MS code 4"), verificationResult.DeviceInfoModel.TSMSCode4));
                    //12:Transmitter MS code 5
                    logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Transmitter MS code 5"), verificationResult.DeviceInfoModel.TSMSCode5));
                    //13:Transmitter MS code 6
                    logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Transmitter MS code 6"), verificationResult.DeviceInfoModel.TSMSCode6));
                }

                //14:Tag
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Tag"), verificationResult.DeviceInfoModel.TagStr));
                //15:Long tag
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Long tag"), verificationResult.DeviceInfoModel.LongTagStr));
                //16:Sensor style code      
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor style code"), verificationResult.DeviceInfoModel.StyleCode.Value));
                //17:Transmitter style code
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Transmitter style code"), verificationResult.DeviceInfoModel.TransmitterStyleCode.Value));
                //18:Sensor serial no.
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor serial no."), verificationResult.DeviceInfoModel.DetectorSN.Value));
                //19:Transmitter serial no.
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Transmitter serial no."), verificationResult.DeviceInfoModel.TransmitterSN.Value));
                //20:Main assy part no. 
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Main assy part no. "), verificationResult.DeviceInfoModel.AmpUnitAssyPN.Value));
                //21:Sensor assy part no.
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Sensor assy part no."), verificationResult.DeviceInfoModel.PreAmpAssyPN.Value));
                //22:HMI assy part no.
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("HMI assy part no."), verificationResult.DeviceInfoModel.DisplayAssyPN.Value));
                //23:Detector assy part no.
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Detector assy part no."), verificationResult.DeviceInfoModel.SensorAssyPN.Value));
                //24:Communication type
                int communicationTypeValue = 0; string communicationTypeDisplayValue = "BRAIN";
                // Exact, case-sensitive string match. Anything other than "HART", including "hart"
                // or an empty value, is logged as code 0 with the text "BRAIN".
                if (verificationResult.DeviceInfoModel.CommunicationType.Value.Equals("HART"))
                {
                    communicationTypeValue = 1; communicationTypeDisplayValue = "HART";
                }
                // Worked example for a HART device: ",Communication type,Cmd#140,Select,1,HART ".
                // The enum-backed rows below follow the same pattern, with the enum cast to int
                // and then the convertor's text.
                logger.Write(string.Format(",{0},{1},{2} ", GetParmeterInfo("Communication type"), communicationTypeValue.ToString(), communicationTypeDisplayValue));

                //25:Nominal size
                logger.Write(string.Format(",{0},{1},{2} ", GetParmeterInfo("Nominal size"), (int)verificationResult.DeviceInfoModel.NominalSizeEnum, parValueConvertor.GetNominalSizeByByte(verificationResult.DeviceInfoModel.NominalSizeEnum)));

                //26:Body type
                logger.Write(string.Format(",{0},{1},{2} ", GetParmeterInfo("Body type"), (int)verificationResult.DeviceInfoModel.BodyTypeEnum, parValueConvertor.GetBodyTypeEnmu(verificationResult.DeviceInfoModel.BodyTypeEnum)));

                //27:Sensor type
                logger.Write(string.Format(",{0},{1},{2} ", GetParmeterInfo("Sensor type"), (int)verificationResult.DeviceInfoModel.SensorTypeEnum, parValueConvertor.GetSensorTypeEnmu(verificationResult.DeviceInfoModel.SensorTypeEnum)));
     
                //28:K factor
                logger.Write(string.Format(",{0},{1} ", GetParmeterInfo("K factor"), verificationResult.DeviceInfoModel != null ? verificationResult.DeviceInfoModel.KFactor.Value : string.Empty));
                //29:K factor unit
                logger.Write(string.Format(",{0},{1},{2} ", GetParmeterInfo("K factor unit"), (int)verificationResult.DeviceInfoModel.KFactorUnitEnum, parValueConvertor.GetKFactorUnit(verificationResult.DeviceInfoModel.KFactorUnitEnum)));

                //30:Release date
                logger.Write(string.Format(",{0},{1} ", GetParmeterInfo("Release date"), verificationResult.DeviceInfoModel.ReleaseDate.Value));
                //Operation time
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Operation time"), verificationResult.DeviceInfoModel.OperationTime.Value));
                //33:Software revision
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Software revision"), verificationResult.DeviceInfoModel.FirmwareRev.Value));
                //34:Hardware revision
                logger.Write(string.Format(",{0},{1}", GetParmeterInfo("Hardware revision"), verificationResult.DeviceInfoModel.HardwareRev.Value));
            }       
        }

        /// <summary>
        /// Writes the built-in verification rows from the standard table, then the physical
        /// appearance and display rows. The latter build their columns inline rather than from a
        /// table.
        /// </summary>
        private void LogStandardResult()
        {
            // Built-in target is logged as the decimal value of the bitmask from
            // ConverterBuiltinVerificationOption. The circuit rows log a CircuitStatusResults
            // number followed by the localized result label.
            logger.Write("Circuit & Device Status,");
            //1:Built-in verification target
            logger.Write(string.Format(",{0},{1} ", GetStandardParmeterInfo("Built-in verification target"), ConverterBuiltinVerificationOption().ToString()));
            //2:Built-in verification result
            logger.Write(string.Format(",{0},{1},{2} ", GetStandardParmeterInfo("Built-in verification result"), verificationResult.BuiltInVFResult, GetDisplayResult(verificationResult.BuiltInVFResult)));
            //3:Sensor circuit result
            logger.Write(string.Format(",{0},{1},{2} ", GetStandardParmeterInfo("Sensor circuit result"), ConvertCircuitEnumToIndex(verificationResult.SensorCircuitResult.Result), GetDisplayResult(verificationResult.SensorCircuitResult.Result)));
            //4:Signal processing circuit result
            logger.Write(string.Format(",{0},{1},{2} ", GetStandardParmeterInfo("Signal processing circuit result"), ConvertCircuitEnumToIndex(verificationResult.SigCircuitResult.Result), GetDisplayResult(verificationResult.SigCircuitResult.Result)));
            //5:Calculation circuit result
            logger.Write(string.Format(",{0},{1},{2} ", GetStandardParmeterInfo("Calculation circuit result"), ConvertCircuitEnumToIndex(verificationResult.CalculationCircuitResult.Result), GetDisplayResult(verificationResult.CalculationCircuitResult.Result)));
            //6:Alarm check result
            logger.Write(string.Format(",{0},{1},{2} ", GetStandardParmeterInfo("Alarm check result"), ConvertCircuitEnumToIndex(verificationResult.AlarmCheckResult.Result), GetDisplayResult(verificationResult.AlarmCheckResult.Result)));
            //7:Alarm history check result
            logger.Write(string.Format(",{0},{1},{2} ", GetStandardParmeterInfo("Alarm history check result"), ConvertCircuitEnumToIndex(verificationResult.AlarmHistoryResult.Result), GetDisplayResult(verificationResult.AlarmHistoryResult.Result)));

            // These rows do not use a table. The result label sits where the command would be,
            // then "Select", then the 0–3 index from ConvertVFCommonResultEnumToIndex, then the
            // label again.
            logger.Write("Physical Appearance,");
            //1:Detector result
            logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Detector result", GetDisplayResult(verificationResult.DetectorResult.Result), "Select", ConvertVFCommonResultEnumToIndex(verificationResult.DetectorResult.Result), GetDisplayResult(verificationResult.DetectorResult.Result)));
            //2:Transmitter result
            logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Transmitter result", GetDisplayResult(verificationResult.TransmitterResult.Result), "Select", ConvertVFCommonResultEnumToIndex(verificationResult.TransmitterResult.Result), GetDisplayResult(verificationResult.TransmitterResult.Result)));

            // The display row depends only on IsDisplayIntalled. When the display is installed,
            // its result is logged the same way as the physical appearance rows.
            logger.Write("Display,");
            //1:Display result
            if (verificationResult.IsDisplayIntalled)
            {
                // Example: a Passed display result gives ",Display result,<Passed
                // label>,Select,0,<Passed label> ".
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Display result", GetDisplayResult(verificationResult.DisplayResult.Result), "Select", ConvertVFCommonResultEnumToIndex(verificationResult.DisplayResult.Result), GetDisplayResult(verificationResult.DisplayResult.Result)));
            }
            else
            {
                // Index "4" lies outside the 0–3 range of ConvertVFCommonResultEnumToIndex. It
                // marks an option that is not present, and every "No option" row in this class
                // uses it.
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Display result", "", "Select", "4", "No option"));
            }            
        }

        /// <summary>
        /// Writes the four I/O sections in a fixed order: analog output, pulse output, status
        /// output, analog input. Each section writes its full rows only when its IsIOType...Valid
        /// flag is set. Otherwise it writes a single "No option" row with index 4.
        /// </summary>
        private void LogEnhancedResult()
        {
            #region Analog Output
            // Section header is written whether or not analog output is valid, so the report
            // always has all four I/O headers.
            logger.Write("Analog Output,");
            // The total result is fetched three times for the result row: once for each label
            // column and once for the index.
            if (verificationResult.IsIOTypeAOValid)
            {
                //1:Analog output result
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Analog output result", GetDisplayResult(verificationResult.GetAnalogOutputToatalResult().Result), "Select", ConvertVFCommonResultEnumToIndex(verificationResult.GetAnalogOutputToatalResult().Result), GetDisplayResult(verificationResult.GetAnalogOutputToatalResult().Result)));
                //2:Analog output unit
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Analog output unit", (int)(verificationResult.SelectedVASetting), "Select", (int)(verificationResult.SelectedVASetting), GetAnalogOutputUnitResult(verificationResult.SelectedVASetting)));            
                // Measured and error rows come from the meter type that was selected. If
                // SelectedVASetting is neither Ammeter nor Voltmeter, only the result row and the
                // unit row (with empty unit text) are written.
                if (verificationResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
                {
                    //3:Measured value 4mA
                    logger.Write(string.Format(",{0},{1},{2}", "Measured value 4mA", GetMeasuredValueStr(verificationResult.AOResult4mA_Ammeter), "Float"));
                    //4:Measured value 12mA
                    logger.Write(string.Format(",{0},{1},{2}", "Measured value 12mA", GetMeasuredValueStr(verificationResult.AOResult12mA_Ammeter), "Float"));
                    //5:Measured value 20mA
                    logger.Write(string.Format(",{0},{1},{2}", "Measured value 20mA", GetMeasuredValueStr(verificationResult.AOResult20mA_Ammeter), "Float"));
                    //6:Error 4mA
                    logger.Write(string.Format(",{0},{1},{2}", "Error 4mA", GetErrorValueStr(verificationResult.AOResult4mA_Ammeter), "Float"));
                    //7:Error 12mA
                    logger.Write(string.Format(",{0},{1},{2}", "Error 12mA", GetErrorValueStr(verificationResult.AOResult12mA_Ammeter), "Float"));
                    //8:Error 20mA
                    logger.Write(string.Format(",{0},{1},{2}", "Error 20mA", GetErrorValueStr(verificationResult.AOResult20mA_Ammeter), "Float"));
                }
                else if (verificationResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    //Load resistance
                    logger.Write(string.Format(",{0},{1},{2} ", "Load resistance", verificationResult.LoadResistanceValue, "Float"));
                    //Measured value 4mA
                    logger.Write(string.Format(",{0},{1},{2}", "Measured value 4mA", GetMeasuredValueStr(verificationResult.AOResult4mA_Voltmeter), "Float"));
                    //Measured value 12mA
                    logger.Write(string.Format(",{0},{1},{2}", "Measured value 12mA", GetMeasuredValueStr(verificationResult.AOResult12mA_Voltmeter), "Float"));
                    //Measured value 20mA
                    logger.Write(string.Format(",{0},{1},{2}", "Measured value 20mA", GetMeasuredValueStr(verificationResult.AOResult20mA_Voltmeter), "Float"));
                    //Error 4mA
                    logger.Write(string.Format(",{0},{1},{2}", "Error 4mA", GetErrorValueStr(verificationResult.AOResult4mA_Voltmeter), "Float"));
                    //Error 12mA
                    logger.Write(string.Format(",{0},{1},{2}", "Error 12mA", GetErrorValueStr(verificationResult.AOResult12mA_Voltmeter), "Float"));
                    //Error 20mA
                    logger.Write(string.Format(",{0},{1},{2}", "Error 20mA", GetErrorValueStr(verificationResult.AOResult20mA_Voltmeter), "Float"));
                }
            }
            else
            {
                //1:Analog output result
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Analog output result", "", "Select", "4", "No option"));             
            }
            #endregion

            #region Pulse Output
            // Section header is written whether or not pulse output is valid.
            logger.Write("Pulse Output,");
            // Measured value and error are written with their default string form, without the
            // Blank/NA handling used for the analog output rows.
            if (verificationResult.IsIOTypePOValid)
            {
                //1:Pulse output result
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Pulse output result", GetDisplayResult(verificationResult.GetPluseOutputToatalResult().Result), "Select", ConvertVFCommonResultEnumToIndex(verificationResult.GetPluseOutputToatalResult().Result), GetDisplayResult(verificationResult.GetPluseOutputToatalResult().Result)));
                //2:Measured value 1000Hz
                logger.Write(string.Format(",{0},{1},{2}", "Measured value 1000Hz", verificationResult.POResult.MeasuredValue, "Float"));
                //3:Error
                logger.Write(string.Format(",{0},{1},{2}", "Error", verificationResult.POResult.ErrorValue, "Float"));
            }
            else
            {
                //1:Pulse output result
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Pulse output result", "", "Select", "4", "No option")); 
            }
            #endregion

            #region Status Output
            // Section header is written whether or not status output is valid.
            logger.Write("Status Output,");
            // Open and Close rows use the status-output overload of GetDisplayResult, giving the
            // NA, High or Low label. Their index comes from ConvertSOResultToIndex: High is "1",
            // Low is "0", anything else is empty.
            if (verificationResult.IsIOTypeSOValid)
            {
                //1:Status output result
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Status output result", GetDisplayResult(verificationResult.GetSOTotalResult().Result), "Select", ConvertVFCommonResultEnumToIndex(verificationResult.GetSOTotalResult().Result), GetDisplayResult(verificationResult.GetSOTotalResult().Result)));
                //2:Measured value - Open
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Measured value Open", GetDisplayResult(verificationResult.SOResultOpen.MeasuredValue), "Select", ConvertSOResultToIndex(verificationResult.SOResultOpen.MeasuredValue), GetDisplayResult(verificationResult.SOResultOpen.MeasuredValue)));
                //3:Measured value - Close
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Measured value Close", GetDisplayResult(verificationResult.SOResultClose.MeasuredValue), "Select", ConvertSOResultToIndex(verificationResult.SOResultClose.MeasuredValue), GetDisplayResult(verificationResult.SOResultClose.MeasuredValue)));
            }
            else
            {
                //1:Status output result
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Status output result", "", "Select", "4", "No option")); 
            }
            #endregion

            #region Analog Input
            // Section header is written whether or not analog input is valid.
            logger.Write("Analog Input,");
            // In the result row, the index comes from GetAITotalResult(), while both label columns
            // come from AIResult.Result.
            if (verificationResult.IsIOTypeAIValid)
            {
                //1:Analog input result
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Analog input result", GetDisplayResult(verificationResult.AIResult.Result), "Select", ConvertVFCommonResultEnumToIndex(verificationResult.GetAITotalResult().Result), GetDisplayResult(verificationResult.AIResult.Result)));
                //2:Setting value
                logger.Write(string.Format(",{0},{1},{2}", "Setting value", verificationResult.AIResult.SettingValue, "Float"));
                //3:Measured value 1  //Cmd#152
                logger.Write(string.Format(",{0},{1},{2}", "Measured value 1", "Cmd#152", "Float"));
                //4:Measured value 2  //Cmd#152
                logger.Write(string.Format(",{0},{1},{2}", "Measured value 2", "Cmd#152", "Float"));
                //5:Measured value 3  //Cmd#152
                logger.Write(string.Format(",{0},{1},{2}", "Measured value 3", "Cmd#152", "Float"));
                //6:Average value
                logger.Write(string.Format(",{0},{1},{2}", "Average value", verificationResult.AIResult.MeasuredValue, "Float"));
                //7:Error
                logger.Write(string.Format(",{0},{1},{2}", "Error", verificationResult.AIResult.ErrorValue, "Float"));
            }
            else
            {
                //1:Analog input result
                logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Analog input result", "", "Select", "4", "No option"));
            }
            #endregion
        }

        /// <summary>
        /// Text for one measured-value cell. Blank gives "No data", NA gives an empty cell, and any
        /// other result gives the measured value's default string, or empty when it is null.
        /// </summary>
        private string GetMeasuredValueStr(AnalogOutputItemResult rst)
        {
            // Blank is checked first, so "No data" wins over any stored measurement.
            if (rst.Result == VerificationResults.Blank)
            {
                return "No data";
            }
            else
            {
                // For NA the cell is left empty here, whereas GetErrorValueStr writes "N/A" for
                // the same result.
                if (rst.Result == VerificationResults.NA)
                {
                    return string.Empty;
                }
                else
                {
                    // MeasuredValue can hold null, so a result that is neither Blank nor NA can
                    // still yield an empty cell.
                    if ((rst).MeasuredValue != null)
                    {
                        return (rst).MeasuredValue.ToString();
                    }
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Text for one error cell. It follows the same Blank/NA order as GetMeasuredValueStr but
        /// writes "N/A" for NA.
        /// </summary>
        private string GetErrorValueStr(AnalogOutputItemResult rst)
        {
            if (rst.Result == VerificationResults.Blank)
            {
                return "No data";
            }
            else if (rst.Result == VerificationResults.NA)
            {
                // For NA this method writes "N/A", while the matching measured-value cell is left
                // empty.
                return "N/A";
            }
            else
            {
                // ErrorValue is formatted with no null check, unlike MeasuredValue above.
                return (rst).ErrorValue.ToString();
            }
        }

        /// <summary>
        /// Writes the overall status and comment rows, then one last-test-time row for each
        /// section.
        /// </summary>
        private void LogReportInfo()
        {
            Dictionary<string, string> overAllResultDict = new Dictionary<string, string>();
            // The returned dictionary always has the keys "index", "result" and "comment", so the
            // indexers below cannot miss.
            overAllResultDict = GetOverallStatusMessegeDict();

            // Both overall rows share the same index, so a reader can match the comment to the
            // result. For the NAN outcome all three values are empty.
            logger.Write("Overall Status,");
            //1:Overall status rslt
            logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Overall status rslt", "", "Select", overAllResultDict["index"], overAllResultDict["result"]));
            //2:Comment
            logger.Write(string.Format(",{0},{1},{2},{3},{4} ", "Comment", "", "Select", overAllResultDict["index"], overAllResultDict["comment"]));
            //3:Detail of Test Date
            logger.Write("Detail of Test Date,");
            //3-1:Circuit
            logger.Write(string.Format(",{0},{1},{2} ", "Circuit", ConvertToolTopTimeString(verificationResult.GetCircuitTotalResult().LastTime), "Ascii 16"));
            //3-2:Device Status
            logger.Write(string.Format(",{0},{1},{2} ", "Device Status", ConvertToolTopTimeString(verificationResult.GetDeviceStatusResult().LastTime), "Ascii 16"));
            //3-3:Physical Appearance
            logger.Write(string.Format(",{0},{1},{2} ", "Physical Appearance", ConvertToolTopTimeString(verificationResult.GetPhysicalAppearanceResult().LastTime), "Ascii 16"));
            //3-4:Display
            logger.Write(string.Format(",{0},{1},{2} ", "Display", ConvertToolTopTimeString(verificationResult.DisplayResult.LastTime), "Ascii 16"));
            //3-5:Analog Output
            logger.Write(string.Format(",{0},{1},{2} ", "Analog Output", ConvertToolTopTimeString(verificationResult.GetAnalogOutputToatalResult().LastTime), "Ascii 16"));
            //3-6:Pulse Output
            logger.Write(string.Format(",{0},{1},{2} ", "Pulse Output", ConvertToolTopTimeString(verificationResult.GetPluseOutputToatalResult().LastTime), "Ascii 16"));
            //3-7:Status Output
            logger.Write(string.Format(",{0},{1},{2} ", "Status Output", ConvertToolTopTimeString(verificationResult.GetSOTotalResult().LastTime), "Ascii 16"));
            //3-8:Analog Input
            logger.Write(string.Format(",{0},{1},{2} ", "Analog Input", ConvertToolTopTimeString(verificationResult.GetAITotalResult().LastTime), "Ascii 16"));
        }

        /// <summary>
        /// Index codes for a status-output reading: High is "1" and Low is "0". NA and any other
        /// value give an empty cell.
        /// </summary>
        private string ConvertSOResultToIndex(EnumStatusOutputMeasureType type)
        {
            switch (type)
            {
                case EnumStatusOutputMeasureType.High:
                    return "1";
                case EnumStatusOutputMeasureType.Low:
                    return "0";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Unit text for the selected meter type: Ammeter gives "mA", Voltmeter gives "V", and any
        /// other value gives an empty string.
        /// </summary>
        private string GetAnalogOutputUnitResult(EnumAnalogOutputType type)
        {
            string result = string.Empty;
            if (type == EnumAnalogOutputType.Ammeter)
            {
                result = "mA";
            }
            else if (type == EnumAnalogOutputType.Voltmeter)
            {
                result = "V";
            }
            return result;
        }

        /// <summary>
        /// Localized label for a verification result. Blank, Passed and Failed have their own
        /// labels; every other value, NA and Unknown included, falls through to the NA label.
        /// </summary>
        private string GetDisplayResult(VerificationResults currentResult)
        {
            string retString = string.Empty;
            if (currentResult == VerificationResults.Blank)
            {
                retString = Rsc.Label_Result_NoData;
            }
            else if (currentResult == VerificationResults.Passed)
            {
                retString = Rsc.Label_Result_Passed;
            }
            else if (currentResult == VerificationResults.Failed)
            {
                retString = Rsc.Label_Result_Failed;
            }
            else
            {
                retString = Rsc.Label_Result_NA;
            }
            return retString;
        }

        /// <summary>
        /// Label for a status-output reading. NA, High and Low each map to a resource string; any
        /// other value gives an empty string.
        /// </summary>
        private string GetDisplayResult(EnumStatusOutputMeasureType enumStatusOutputMeasureType)
        {
            switch (enumStatusOutputMeasureType)
            {
                case EnumStatusOutputMeasureType.NA:
                    return Rsc.Label_Result_NA;
                case EnumStatusOutputMeasureType.High:
                    return Rsc.Label_High;
                case EnumStatusOutputMeasureType.Low:
                    return Rsc.Label_Low;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converts a verification result to the numeric text of CircuitStatusResults: Failed maps
        /// to Failure and Passed maps to Pass. Every other result, Blank and NA included, keeps the
        /// Unknown default.
        /// </summary>
        private string ConvertCircuitEnumToIndex(VerificationResults verificationResults)
        {
            CircuitStatusResults circuitStatusResults = CircuitStatusResults.Unknown;
            switch (verificationResults)
            {
                case VerificationResults.Failed:
                    circuitStatusResults = CircuitStatusResults.Failure;
                    break;
                case VerificationResults.Passed:
                    circuitStatusResults = CircuitStatusResults.Pass;
                    break;
                default:
                    break;
            }
            // The enum's integer value is written as text, so the column shows a number rather
            // than a name.
            return ((int)circuitStatusResults).ToString();
        }

        /// <summary>
        /// Turns a section's last test time into a cell. An unset DateTime (the default, equal to
        /// DateTime.MinValue) gives an empty cell rather than a year-one timestamp.
        /// </summary>
        private string ConvertToolTopTimeString(DateTime dateTime)
        {
            string time = string.Empty;
            if (dateTime != default(DateTime))
            {
                // Uses the parameterless ToString, so the text follows the current culture's date
                // and time format.
                time = dateTime.ToString();
            }
            return time;
        }

        /// <summary>
        /// Index codes for the "Select" columns: Passed 0, Failed 1, NA 2, Blank 3. Unknown and any
        /// unlisted value give an empty cell, and 4 is left for the "No option" rows.
        /// </summary>
        private string ConvertVFCommonResultEnumToIndex(VerificationResults verificationResults)
        {
            switch (verificationResults)
            {
                case VerificationResults.Blank:
                    return "3";          
                case VerificationResults.NA:
                    return "2";              
                case VerificationResults.Unknown:
                    return "";               
                case VerificationResults.Failed:
                    return "1";                
                case VerificationResults.Passed:
                    return "0";                
                default:
                    return "";
            }
        }

        /// <summary>
        /// Label for an integer result code: 0 not executed, 1 passed, 2 failed, 3 canceled. Any
        /// other number gives an empty string.
        /// </summary>
        private string GetDisplayResult(int currentResult)
        {
            switch (currentResult)
            {
                case 0:
                    return Rsc.Label_Result_NotExecuted;
                case 1:
                    return Rsc.Label_Result_Passed;
                case 2:
                    return Rsc.Label_Result_Failed;
                case 3:
                    return Rsc.Label_Result_Canceled;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Packs the five built-in check selections into one byte, one bit each from 0x01 to 0x10.
        /// </summary>
        private byte ConverterBuiltinVerificationOption()
        {
            bool isSelectedSensorCircuit = verificationResult.IsSelectedSensorCircuit;
            bool isSelectedSignalProcessingCircuit = verificationResult.IsSelectedSignalProcessingCircuit;
            bool isSelectedCalculationCircuit = verificationResult.IsSelectedCalculationCircuit;
            bool isSelectedAlarmCheck = verificationResult.IsSelectedAlarmCheck;
            bool isSelectedAlarmHistoryCheck = verificationResult.IsSelectedAlarmHistoryCheck;

            // Example: sensor circuit and calculation circuit selected gives 0x01 | 0x04 = 5. All
            // five selected gives 0x1F = 31, and none selected gives 0.
            byte builtInItems = 0;
            if (isSelectedSensorCircuit)
            {
                builtInItems |= 0x01;
            }
            if (isSelectedSignalProcessingCircuit)
            {
                builtInItems |= 0x02;
            }
            if (isSelectedCalculationCircuit)
            {
                builtInItems |= 0x04;
            }
            if (isSelectedAlarmCheck)
            {
                builtInItems |= 0x08;
            }
            if (isSelectedAlarmHistoryCheck)
            {
                builtInItems |= 0x10;
            }
            return builtInItems;
        }

        /// <summary>
        /// Outcome categories for the overall status. GetOverallStatusMessegeDict maps each one
        /// except NAN to an index from 0 to 4.
        /// </summary>
        private enum OverallStatusResultType
        {
            /// <summary>
            /// Returned when no rule in GetOverallStatusResultType matches. No switch case handles
            /// it, so the overall rows get an empty index, result and comment.
            /// </summary>
            NAN,
            AllPassed,
            Display_Not_Verified,
            Physical_Not_Verified,
            Display_Physical_Not_Verified,
            Failed
        }

        /// <summary>
        /// Builds the index, result label and comment text for the overall status rows from the
        /// category chosen by GetOverallStatusResultType.
        /// </summary>
        private Dictionary<string, string> GetOverallStatusMessegeDict()
        {
            string comment = string.Empty;
            string result = string.Empty;
            string index = string.Empty;

            OverallStatusResultType overallResultType = OverallStatusResultType.NAN;
            overallResultType = GetOverallStatusResultType();

            // Only the AllPassed and Failed categories set a result label. The three not-verified
            // categories leave the result empty and carry their meaning in the comment only.
            switch (overallResultType)
            {
                case OverallStatusResultType.AllPassed:
                    index = "0";
                    result = Rsc.Label_Result_Passed;
                    comment = Rsc.Overall_Status_AllPassed;
                    break;
                case OverallStatusResultType.Display_Not_Verified:
                    index = "1";
                    result = string.Empty;
                    comment = Rsc.Overall_Status_Display_NA_EnhancedVF_Passed_NA;
                    break;
                case OverallStatusResultType.Physical_Not_Verified:
                    index = "2";
                    result = string.Empty;
                    comment = Rsc.Overall_Status_Physical_NA_EnhancedVF_Passed_NA;
                    break;
                case OverallStatusResultType.Display_Physical_Not_Verified:
                    index = "3";
                    result = string.Empty;
                    comment = Rsc.Overall_Status_Display_Physical_NA_EnhancedVF_Passed_NA;
                    break;
                case OverallStatusResultType.Failed:
                    index = "4";
                    result = Rsc.Label_Result_Failed;
                    comment = Rsc.Overall_Status_Failed;
                    break;
            }

            // All three keys are always added, even when their values are empty, so LogReportInfo
            // can index them directly.
            Dictionary<string, string> dictResult = new Dictionary<string, string>() {
                {"index",index},{"result",result },
                {"comment",comment}
            };
            return dictResult;
        }

        /// <summary>
        /// Chooses the overall category from the enhanced, circuit, device status, physical and
        /// display results, in strict order: any failure first, then the not-verified cases, then
        /// all-passed.
        /// </summary>
        private OverallStatusResultType GetOverallStatusResultType()
        {
            OverallStatusResultType resultType = OverallStatusResultType.NAN;

            VerificationResults enhancedResult = GetEnhancedResult();
            VerificationResults circuitResult = verificationResult.GetCircuitTotalResult().Result;
            VerificationResults deviceStatusResult = verificationResult.GetDeviceStatusResult().Result;
            VerificationResults physicalResult = verificationResult.GetPhysicalAppearanceResult().Result;
            VerificationResults displayResult = verificationResult.DisplayResult.Result;
            bool isDisplayIntalled = verificationResult.IsDisplayIntalled;

            // A failed display result counts even when IsDisplayIntalled is false, because this
            // check does not look at that flag.
            if (enhancedResult == VerificationResults.Failed || circuitResult == VerificationResults.Failed
                || deviceStatusResult == VerificationResults.Failed || physicalResult == VerificationResults.Failed
                || displayResult == VerificationResults.Failed)
            {
                resultType = OverallStatusResultType.Failed;
            }
            else
            {
                // Both conditions are tested before either one alone, so a missing display result
                // together with a missing physical result gives index 3, not 1 or 2.
                if (isDisplayIntalled && ((displayResult == VerificationResults.NA || displayResult == VerificationResults.Blank) &&
                    (physicalResult == VerificationResults.NA || physicalResult == VerificationResults.Blank)))
                {
                    resultType = OverallStatusResultType.Display_Physical_Not_Verified;
                }
                else if (isDisplayIntalled && (displayResult == VerificationResults.NA || displayResult == VerificationResults.Blank))
                {
                    // Reached only when the display is installed, its result is NA or Blank, and
                    // the physical result was verified.
                    resultType = OverallStatusResultType.Display_Not_Verified;
                }
                else if (physicalResult == VerificationResults.NA || physicalResult == VerificationResults.Blank)
                {
                    // For a device without a display, only the physical result can lead to a
                    // not-verified category.
                    resultType = OverallStatusResultType.Physical_Not_Verified;
                }
                else if (enhancedResult == VerificationResults.Passed
                    || enhancedResult == VerificationResults.NA || enhancedResult == VerificationResults.Blank || enhancedResult == VerificationResults.Unknown)
                {
                    // Failed was already ruled out above, so this enhanced test accepts every
                    // remaining value. The real conditions for AllPassed are circuit, device
                    // status and physical all Passed.
                    if (circuitResult == VerificationResults.Passed && deviceStatusResult == VerificationResults.Passed && physicalResult == VerificationResults.Passed)
                    {
                        // An installed display with an NA or Blank result was already handled
                        // above, so on this path an installed display can only be Passed. Example:
                        // circuit, device status and physical all Passed, no display, and an NA
                        // enhanced result gives AllPassed.
                        if ((isDisplayIntalled && (displayResult == VerificationResults.Passed || displayResult == VerificationResults.NA))
                            || (!isDisplayIntalled))
                        {
                            // Any other combination, such as a circuit result of NA with nothing
                            // failed, leaves NAN.
                            resultType = OverallStatusResultType.AllPassed;
                        }
                    }
                }
            }

            // Returns NAN when no rule above assigned a category.
            return resultType;
        }

        /// <summary>
        /// Combines the analog output, pulse output, status output and analog input results into
        /// one value. Priority is Failed, then NA, then Blank, then Passed. Unlike
        /// LogEnhancedResult, it reads all four results whatever the IsIOType...Valid flags say.
        /// </summary>
        private VerificationResults GetEnhancedResult()
        {
            VerificationResults overallResult = VerificationResults.Blank;
            VerificationResults analogOutputTotalResult = VerificationResults.Blank;

            // The analog output total is built only from the three readings of the selected meter
            // type. Any other setting leaves it Blank, which keeps the combined result from
            // reaching Passed.
            if (verificationResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                analogOutputTotalResult = verificationResult.GetAnalogOutputToatalResult(
            verificationResult.AOResult4mA_Ammeter, verificationResult.AOResult12mA_Ammeter, verificationResult.AOResult20mA_Ammeter
            ).Result;
            }
            else if (verificationResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                analogOutputTotalResult = verificationResult.GetAnalogOutputToatalResult(
    verificationResult.AOResult4mA_Voltmeter, verificationResult.AOResult12mA_Voltmeter, verificationResult.AOResult20mA_Voltmeter
    ).Result;
            }

            VerificationResults pulseOutputResult = VerificationResults.Blank;
            pulseOutputResult = verificationResult.POResult.Result;

            VerificationResults statusOutputResult = VerificationResults.Blank;
            statusOutputResult = verificationResult.GetSOTotalResult().Result;

            VerificationResults analogInputResult = VerificationResults.Blank;
            analogInputResult = verificationResult.AIResult.Result;

            // A single failure decides the result. Example: analog output Passed, pulse output NA,
            // status output Passed, analog input Passed gives NA from the next test.
            if (analogOutputTotalResult == VerificationResults.Failed
                || pulseOutputResult == VerificationResults.Failed
                || statusOutputResult == VerificationResults.Failed
                || analogInputResult == VerificationResults.Failed)
            {
                overallResult = VerificationResults.Failed;
            }
            else if (analogOutputTotalResult == VerificationResults.NA
                || pulseOutputResult == VerificationResults.NA
                || statusOutputResult == VerificationResults.NA
                || analogInputResult == VerificationResults.NA)
            {
                // NA ranks above Blank, so one NA item hides any Blank items.
                overallResult = VerificationResults.NA;
            }
            else if (analogOutputTotalResult == VerificationResults.Blank
                || pulseOutputResult == VerificationResults.Blank
                || statusOutputResult == VerificationResults.Blank
                || analogInputResult == VerificationResults.Blank)
            {
                // Passed is reached only when no item is Failed, NA or Blank.
                overallResult = VerificationResults.Blank;
            }
            else if (analogOutputTotalResult == VerificationResults.Passed
                || pulseOutputResult == VerificationResults.Passed
                || statusOutputResult == VerificationResults.Passed
                || analogInputResult == VerificationResults.Passed)
            {
                // At least one item must be Passed. If all four are Unknown, the initial Blank is
                // kept.
                overallResult = VerificationResults.Passed;
            }
            // The result feeds only GetOverallStatusResultType, where any value except Failed
            // still permits AllPassed.
            return overallResult;
        }
      
        /// <summary>
        /// Builds the device-information table only once. The null check makes a second call leave
        /// the existing table unchanged.
        /// </summary>
        private void InitDic()
        {
            if (deviceInfoParameterNameCommandDic == null)
            {
                // Keys must match the caller's strings exactly, trailing space in "Main assy part
                // no. " included. Several values print a different name from their key, for
                // example "Sensor serial no." is logged as "Sensor SN" and "Software revision" as
                // "Firmware revision".
                deviceInfoParameterNameCommandDic = new Dictionary<string, string>()
                {
                    {"Model type","Model type,Cmd#140,Select"},
                    {"Sensor MS code 1","Sensor MS code 1,Cmd#150,Ascii 16"},
                    {"Sensor MS code 2","Sensor MS code 2,Cmd#150,Ascii 16"},
                    {"Sensor MS code 3","Sensor MS code 3,Cmd#150,Ascii 16"},
                    {"Sensor MS code 4","Sensor MS code 4,Cmd#150,Ascii 16"},
                    {"Sensor MS code 5","Sensor MS code 5,Cmd#150,Ascii 16"},
                    {"Sensor MS code 6","Sensor MS code 6,Cmd#150,Ascii 16"},
                    {"Transmitter MS code 1","Transmitter MS code 1,Cmd#150,Ascii 16"},
                    {"Transmitter MS code 2","Transmitter MS code 2,Cmd#150,Ascii 16"},
                    {"Transmitter MS code 3","Transmitter MS code 3,Cmd#150,Ascii 16"},
                    {"Transmitter MS code 4","Transmitter MS code 4,Cmd#150,Ascii 16"},
                    {"Transmitter MS code 5","Transmitter MS code 5,Cmd#150,Ascii 16"},
                    {"Transmitter MS code 6","Transmitter MS code 6,Cmd#150,Ascii 16"},
                    {"Tag","Tag,Cmd#13,Packed Ascii"},
                    {"Long tag","Long tag,Cmd#20,Latin 1"},
                    {"Sensor style code","Sensor style code,Cmd#150,Ascii 16"},
                    {"Transmitter style code","Transmitter style code,Cmd#150,Ascii 16"},
                    {"Sensor serial no.","Sensor SN,Cmd#150,Ascii 16"},
                    {"Transmitter serial no.","Transmitter SN,Cmd#150,Ascii 16"},
                    {"Main assy part no. ","Main assy PN,Cmd#150,Ascii 16"},
                    {"Sensor assy part no.","Sensor assy PN,Cmd#150,Ascii 16"},
                    {"HMI assy part no.","Display assy PN,Cmd#150,Ascii 16"},
                    {"Detector assy part no.","Detector assy PN,Cmd#150,Ascii 16"},
                    {"Communication type","Communication type,Cmd#140,Select"},
                    {"Nominal size","Nominal size,Cmd#140,Select"},
                    {"Body type","Body type,Cmd#140,Select"},
                    {"Sensor type","Sensor type,Cmd#140,Select"},
                    {"K factor","K factor,Cmd#152,Float"},
                    {"K factor unit","K factor unit,Cmd#140,Select"},
                    {"Release date","Release date,Cmd#132,Date"},
                    {"Operation time","Operation time,Cmd#150,Ascii 16"},
                    {"Software revision","Firmware revision,Cmd#150,Ascii 16"},
                    {"Hardware revision","Hardware revision,Cmd#150,Ascii 16"}

                };
            }
        }

        /// <summary>
        /// Same one-time initialization as InitDic, for the rows written by LogStandardResult.
        /// </summary>
        private void InitStandardVerificationDic()
        {
            if (standardVerificaitonParameterNameCommandDic == null)
            {
                standardVerificaitonParameterNameCommandDic = new Dictionary<string, string>()
                { 
                    {"Built-in verification target","Built-in verification target,Cmd#142,Bit enum"},
                    {"Built-in verification result","Built-in verification result,Cmd#140,Select"},
                    {"Sensor circuit result","Sensor circuit result,Cmd#140,Select"},
                    {"Signal processing circuit result","Signal processing circuit result,Cmd#140,Select"},
                    {"Calculation circuit result","Calculation circuit result,Cmd#140,Select"},
                    {"Alarm check result","Alarm check result,Cmd#140,Select"},
                    {"Alarm history check result","Alarm history check result,Cmd#140,Select"}
                };
            }

        }

        /// <summary>
        /// Returns the "name,command,format" text for a device parameter. An unknown key gives an
        /// empty string.
        /// </summary>
        private string GetParmeterInfo(string parameterName)
        {
            string rst = string.Empty;

            // On a miss the three columns collapse into one empty field. For example, ",{0},{1}"
            // becomes ",,value", which puts the value in the name column instead of the value
            // column.
            if (deviceInfoParameterNameCommandDic.ContainsKey(parameterName))
            {
                rst = deviceInfoParameterNameCommandDic[parameterName];
            }
            return rst;
        }

        /// <summary>
        /// Same lookup as GetParmeterInfo against the standard verification table. A miss causes
        /// the same column shift.
        /// </summary>
        private string GetStandardParmeterInfo(string parameterName)
        {
            string rst = string.Empty;

            if (standardVerificaitonParameterNameCommandDic.ContainsKey(parameterName))
            {
                rst = standardVerificaitonParameterNameCommandDic[parameterName];
            }
            return rst;
        }
    }
}
