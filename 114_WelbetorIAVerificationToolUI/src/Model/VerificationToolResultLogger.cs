/*
 * Writes a snapshot of one verification result to the shared trace log, and it does all of this
 * inside the constructor, so creating an instance is the act of logging. It reads from a wizard
 * context's result when one is given, and otherwise from the shared VerificationToolResult
 * instance. The output has three sections in a fixed order: device configuration flags, then
 * standard verification items with their totals, then enhanced items such as analog output, pulse
 * output, analog input, transmitter and insulation resistance, with their totals. Shared helpers
 * turn enum results and mode codes into text and format each row as comma-separated fields. Each
 * helper writes a fixed fallback message in place of any item that is null, empty or marked NA.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.UI.Model;
using TraceLog = Welbetor.IA.VerificationTool.Datatypes.TraceLog;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    public class VerificationToolResultLogger
    {
        #region Constructor
        /// <summary>
        /// Chains to the main constructor with a null context, so everything is logged from the
        /// shared VerificationToolResult.Instance.
        /// </summary>
        public VerificationToolResultLogger() : this(null)
        {
        }

        /// <summary>
        /// Logs the result of one wizard; null logs the shared Instance.
        /// </summary>
        public VerificationToolResultLogger(VerificationFunctionContext verificationContext)
        {
            // The context has to be stored before any Log call, because every helper reads its
            // data through the verificationResult property, which checks this field.
            this.verificationContext = verificationContext;
            // The section header lines and the Log calls run in this order, so the log reads as
            // header, device configuration, standard results, enhanced results, then the closing
            // marker.
            TraceLog.TraceLog.Instance.Write("[ +++ Load from DB Verification Result +++ ] : ");
            TraceLog.TraceLog.Instance.Write("[ *** Verificaion Result Codition *** ] : ");
            LogDeviceConfigInfo();

            TraceLog.TraceLog.Instance.Write("[ *** Standard Verificaion Result *** ] : ");
            LogStandardResult();


            TraceLog.TraceLog.Instance.Write("[ *** Enhanced Verificaion Result *** ] : ");
            LogEnhancedResult();

            TraceLog.TraceLog.Instance.Write(string.Format("[ +++ End Load from DB Verification +++ ] "));
        }
        #endregion

        /// <summary>
        /// This is evaluated again on every access rather than cached. A null context falls back to
        /// the shared singleton, so one logger instance always reads from the same source, because
        /// the field is only set in the constructor.
        /// </summary>
        private VerificationToolResult verificationResult
        {
            get
            {
                return this.verificationContext != null ? this.verificationContext.VerificationResult : VerificationToolResult.Instance;
            }
        }

        /// <summary>
        /// Holds the wizard context whose result gets logged; null means the shared instance is
        /// used.
        /// </summary>
        private VerificationFunctionContext verificationContext;

        #region Device Config Info
        /// <summary>
        /// Writes one "label, value" line per configuration setting, in this fixed order: sensor
        /// type, data load option, display, AO1, AO2, PO1, PO2 and AI.
        /// </summary>
        private void LogDeviceConfigInfo()
        {
            LogFlowSensorType();
            LogDataLoadOption();
            LogIsDisplayIntalled();
            LogIsIOTypeAO1Valid();
            LogIsIOTypeAO2Valid();
            LogPulseOutput1Valid();
            LogPulseOutput2Valid();
            LogIsIOTypeAIValid();
        }
        private void LogFlowSensorType()
        {
            // Only Remote and Integral get their own text. Any other enum value is written as
            // "NAN".
            if(verificationResult.FlowSensorType == Datatypes.EnumFlowSensorType.Remote)
            {
                TraceLog.TraceLog.Instance.Write("Flow Sensor Type, Remote");
            }
            else if(verificationResult.FlowSensorType == Datatypes.EnumFlowSensorType.Integral)
            {
                TraceLog.TraceLog.Instance.Write("Flow Sensor Type, Integral");
            }
            else
            {
                TraceLog.TraceLog.Instance.Write("Flow Sensor Type, NAN");
            }
        }
        private void LogDataLoadOption()
        {
            // Three load options have their own text, and any other value falls through to "NAN".
            if (verificationResult.DataLoadOption == Datatypes.EnumDataLoadOptionType.Default)
            {
                TraceLog.TraceLog.Instance.Write("Data Load Option, Default");
            }
            else if(verificationResult.DataLoadOption == Datatypes.EnumDataLoadOptionType.LastResult)
            {
                 TraceLog.TraceLog.Instance.Write("Data Load Option, Last Result");
            }
            else if (verificationResult.DataLoadOption == Datatypes.EnumDataLoadOptionType.LoadFromDB)
            {
                TraceLog.TraceLog.Instance.Write("Data Load Option, Load From DB");
            }
            else
            {
                TraceLog.TraceLog.Instance.Write("Data Load Option, NAN");
            }
        }
        /// <summary>
        /// This and the following boolean helpers each write their label followed by "true" or
        /// "false", so the log always has exactly one line per flag.
        /// </summary>
        private void LogIsDisplayIntalled()
        {
            if(verificationResult.IsDisplayIntalled)
            {
                TraceLog.TraceLog.Instance.Write("Is Display Intalled, true");
            }
            else
            {
                TraceLog.TraceLog.Instance.Write("Is Display Intalled, false");
            }
        }
        private void LogIsIOTypeAO1Valid()
        {
            if (verificationResult.IsIOTypeAO1Valid)
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type AO1 Valid, true");
            }
            else
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type AO1 Valid, false");
            }
        }
        private void LogIsIOTypeAO2Valid()
        {
            if (verificationResult.IsIOTypeAO2Valid)
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type AO2 Valid, true");
            }
            else
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type AO2 Valid, false");
            }
        }
        /// <summary>
        /// The property checked is PulseOutput1Valid, but the line is written under the "Is IO Type
        /// PO1 Valid" label, matching the AO and AI lines.
        /// </summary>
        private void LogPulseOutput1Valid()
        {
            if (verificationResult.PulseOutput1Valid)
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type PO1 Valid, true");
            }
            else
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type PO1 Valid, false");
            }
        }
        private void LogPulseOutput2Valid()
        {
            if (verificationResult.PulseOutput2Valid)
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type PO2 Valid, true");
            }
            else
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type PO2 Valid, false");
            }
        }
        private void LogIsIOTypeAIValid()
        {
            if (verificationResult.IsIOTypeAIValid)
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type AI Valid, true");
            }
            else
            {
                TraceLog.TraceLog.Instance.Write("Is IO Type AI Valid, false");
            }
        }


        #endregion Device Config Info

        #region Standard Result
        /// <summary>
        /// Logs the seven flow items and then the same seven no-flow items with their mode column.
        /// It then logs the three single items without a mode column, and finally the totals
        /// computed by the result's Get methods. Any null item writes its own empty message in its
        /// place, so every item always produces exactly one line.
        /// </summary>
        private void LogStandardResult()
        {
            LogVerificationResult(verificationResult.FlowMagneticCircuitVerificationResult, "Standard Verification Flow Magnetic CircuitVerification Result empty.");
            LogVerificationResult(verificationResult.FlowExcitationCircuitVerificationResult, "Standard Verification Flow Excitation Circuit Verification Result is empty.");
            LogVerificationResult(verificationResult.FlowCalculationCircuitVerificationResult, "Standard Verification Flow Calculation Circuit Verification Result is empty.");
            LogVerificationResult(verificationResult.FlowAlarmCheckResult, "Standard Verification Flow Alarm Check Result is empty.");
            LogVerificationResult(verificationResult.FlowAlarmHistoryResult, "Standard Verification Flow Alarm History Result is empty.");
            LogVerificationResult(verificationResult.FlowCableConnectStatusResult, "Standard Verification Flow Cable Connect Status Result is empty.");
            LogVerificationResult(verificationResult.FlowIndicatorStatusResult, "Standard Verification Flow Indicator Status Result is empty.");

            LogVerificationResult(verificationResult.NoFlowMagneticCircuitVerificationResult, "Standard Verification NoFlow Magnetic CircuitVerification Result empty.");
            LogVerificationResult(verificationResult.NoFlowExcitationCircuitVerificationResult, "Standard Verification NoFlow Excitation Circuit Verification Result is empty.");
            LogVerificationResult(verificationResult.NoFlowCalculationCircuitVerificationResult, "Standard Verification NoFlow Calculation Circuit Verification Result is empty.");
            LogVerificationResult(verificationResult.NoFlowAlarmCheckResult, "Standard Verification NoFlow Alarm Check Result is empty.");
            LogVerificationResult(verificationResult.NoFlowAlarmHistoryResult, "Standard Verification NoFlow Alarm History Result is empty.");
            LogVerificationResult(verificationResult.NoFlowCableConnectStatusResult, "Standard Verification NOFlow Cable Connect Status Result is empty.");
            LogVerificationResult(verificationResult.NoFlowIndicatorStatusResult, "Standard Verification NoFlow Indicator Status Result is empty.");

            // These items go through the total-row format, which leaves out the Flow/NoFlow mode
            // column.
            LogTotalVerificationResult(verificationResult.LcdDisplayResult, "Standard Verification Lcd Display Result is empty.");
            LogTotalVerificationResult(verificationResult.PhysicalAppearenceFlowSensorResult, "Standard Verification Physical Appearence FlowSensor Result is empty.");
            LogTotalVerificationResult(verificationResult.PhysicalAppearenceTransmitterResult, "Standard Verification Physical Appearence Transmitter Result is empty.");

            TraceLog.TraceLog.Instance.Write("*** Standard Total Result ***");

            // The circuit total is a StandardVerificationResult that carries separate flow and
            // no-flow outcomes, so it is written as two lines instead of one.
            LogCircuitTotalResult(verificationResult.GetCircuitTotalResult(), "Circuit Result is empty.");
            LogTotalVerificationResult(verificationResult.GetDeviceStatusTotalResult(), "Device Status Result is empty.");
            LogTotalVerificationResult(verificationResult.GetConnectionStatusTotalResult(), "Connection Status Result is empty.");
            LogTotalVerificationResult(verificationResult.GetIndicatorStatusTotalResult(), "Indicatior/B Result is empty.");
            LogTotalVerificationResult(verificationResult.GetPhysicalAppearanceTotalResult(), "Physical Appearance Result is empty.");
        }
        #endregion Standard Result

        #region Enhanced Result
        /// <summary>
        /// Each enhanced section writes a title line, then a column caption, then the rows from its
        /// helper. The number or name passed in is only used to build the NA and empty messages;
        /// for example, "1" gives "AO1 Result is : NA".
        /// </summary>
        private void LogEnhancedResult()
        {
            TraceLog.TraceLog.Instance.Write("*** AO1 Verification Result ***");
            TraceLog.TraceLog.Instance.Write("Measurement Item,    Setting Value,    Measured,    Error,    Result,    Latest Results");
            LogAnalogOutputVerificationResult(verificationResult.AnalogOutput1VerificationResult, "1");

            TraceLog.TraceLog.Instance.Write("*** AO2 Verification Result ***");
            TraceLog.TraceLog.Instance.Write("Measurement Item,    Setting Value,    Measured,    Error,    Result,    Latest Results");
            LogAnalogOutputVerificationResult(verificationResult.AnalogOutput2VerificationResult, "2");

            TraceLog.TraceLog.Instance.Write("*** PO1 Verification Result ***");
            TraceLog.TraceLog.Instance.Write("Measurement Item,    Setting Value,    Measured,    Error,    Result,    Latest Results");
            LogPulseOutputVerificationResult(verificationResult.PulseOutput1VerificationResult, "1");

            TraceLog.TraceLog.Instance.Write("*** PO2 Verification Result ***");
            TraceLog.TraceLog.Instance.Write("Measurement Item,    Setting Value,    Measured,    Error,    Result,    Latest Results");
            LogPulseOutputVerificationResult(verificationResult.PulseOutput2VerificationResult, "2");

            TraceLog.TraceLog.Instance.Write("*** AI Verification Result ***");
            // The AI and transmitter captions name the second column "Input Value" instead of
            // "Setting Value".
            TraceLog.TraceLog.Instance.Write("Measurement Item,    Input Value,    Measured,    Error,    Result,    Latest Results");
            LogAnalogInputVerificationResult(verificationResult.AnalogInputVerificationResult, "AI");


            TraceLog.TraceLog.Instance.Write("*** Transmitter Verification Result ***");
            TraceLog.TraceLog.Instance.Write("Measurement Item,    Input Value,    Measured,    Error,    Result,    Latest Results");
            LogTransmitterVerificationResult(verificationResult.Transmitter1VerificationResult, "Transmitter");


            // The insulation resistance sections have a three-column caption because their rows
            // hold only the measured value, the result and the time.
            TraceLog.TraceLog.Instance.Write("*** EX1-C Verification Result ***");
            TraceLog.TraceLog.Instance.Write("Measured,    Result,    Latest Results");
            LogInsResistanceItemResult(verificationResult.InsResistanceEXCVerificationResult, "EX1-C");

            TraceLog.TraceLog.Instance.Write("*** A-C Verification Result ***");
            TraceLog.TraceLog.Instance.Write("Measured,    Result,    Latest Results");
            LogInsResistanceItemResult(verificationResult.InsResistanceACVerificationResult, "A-C");

            TraceLog.TraceLog.Instance.Write("*** B-C Verification Result ***");
            TraceLog.TraceLog.Instance.Write("Measured,    Result,    Latest Results");
            LogInsResistanceItemResult(verificationResult.InsResistanceBCVerificationResult, "B-C");


            // The enhanced totals are computed by the result object's Get methods, and each one is
            // logged with the single-row total format.
            TraceLog.TraceLog.Instance.Write("***Enhanced Total Result ***");

            LogTotalVerificationResult(verificationResult.GetAnalogOutputToatalResult(), "AO Total Result is empty");
            LogTotalVerificationResult(verificationResult.GetPulseOutputToatalResult(), "PO Total Result is empty");
            LogTotalVerificationResult(verificationResult.GetAnalogInputToatalResult(), "AI Total Result is empty");
            LogTotalVerificationResult(verificationResult.GetTransmitterToatalResult(), "Transmitter Total Result is empty");
            LogTotalVerificationResult(verificationResult.GetInsResistanceToatalResult(), "InsResistance Total Result is empty");

        }

        #region Common Method
        /// <summary>
        /// Maps the four known outcomes to their names. Any other enum value, including one added
        /// later, keeps the initial "Blank".
        /// </summary>
        private string ConvertVerificatonResult(Datatypes.VerificationResults result)
        {
            string resultValue = "Blank";

            if(result == Datatypes.VerificationResults.Passed)
            {
                resultValue = "Passed";
            }
            else if(result == Datatypes.VerificationResults.Failed)
            {
                resultValue = "Failed";
            }
            else if(result == Datatypes.VerificationResults.NA)
            {
                resultValue = "NA";
            }
            else if(result == Datatypes.VerificationResults.Unknown)
            {
                resultValue = "Unknown";
            }

            return resultValue;
        }

        /// <summary>
        /// The mode comes in as a raw ushort and is compared against the enum values cast to
        /// ushort. Any code other than NoFlow or Flow returns an empty string, which leaves the
        /// mode column blank in the row.
        /// </summary>
        private string ConvertVerificationModel(ushort model)
        {
            string verificationModel = string.Empty;
            if(model == (ushort)Datatypes.VerificationModeType.NoFlow)
            {
                verificationModel ="NoFlow";
            }
            else if(model == (ushort)Datatypes.VerificationModeType.Flow)
            {
                verificationModel ="Flow";
            }
            return verificationModel;
        }
        #endregion

        #region Standard Result Method
        /// <summary>
        /// Writes one row per list item, using the same format as LogVerificationResult. An empty
        /// list writes the given message once instead of any rows.
        /// </summary>
        private void LogVerificationResultList(List<Datatypes.VerificationResult> results, string currentVerificationResultEmptyMes)
        {
            if (results.Count > 0)
            {
                foreach (Datatypes.VerificationResult result in results)
                {
                    TraceLog.TraceLog.Instance.Write(string.Format(",    {0},    {1},    {2},    {3}",
                                                                                                              ConvertVerificationModel(result.VerificationModel),
                                                                                                              result.Name,
                                                                                                              ConvertVerificatonResult(result.Result),
                                                                                                              result.LastTime.ToString()));
                }
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(currentVerificationResultEmptyMes);
            }
        }
        /// <summary>
        /// Row layout is a leading comma, then mode, name, outcome text and LastTime in its default
        /// ToString form. For example, a passed flow item named X becomes ",    Flow,    X,
        /// Passed,    &lt;time&gt;". A null item writes the caller's message instead.
        /// </summary>
        private void LogVerificationResult(Datatypes.VerificationResult result, string currentVerificationResultEmptyMes)
        {
            if (result != null)
            {
                TraceLog.TraceLog.Instance.Write(string.Format(",    {0},    {1},    {2},    {3}",
                                                                                                              ConvertVerificationModel(result.VerificationModel),
                                                                                                              result.Name,
                                                                                                              ConvertVerificatonResult(result.Result),
                                                                                                              result.LastTime.ToString()));
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(currentVerificationResultEmptyMes);
            }
        }
        /// <summary>
        /// Same as LogVerificationResult but with no mode column and with a trailing comma, because
        /// totals are not tied to one verification mode.
        /// </summary>
        private void LogTotalVerificationResult(Datatypes.VerificationResult result, string currentVerificationResultEmptyMes)
        {
            if (result != null)
            {
                TraceLog.TraceLog.Instance.Write(string.Format(",    {0},    {1},    {2},", 
                                                                                                              result.Name, 
                                                                                                              ConvertVerificatonResult(result.Result), 
                                                                                                              result.LastTime.ToString()));
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(currentVerificationResultEmptyMes);
            }
        }
        /// <summary>
        /// Writes the same name twice, tagged "(Flow)" and "(NoFlow)", each with its own outcome
        /// and time, taken from FlowResult/FlowLastTime and NoFlowResult/NoFlowLastTime. A null
        /// total writes the single message instead.
        /// </summary>
        private void LogCircuitTotalResult(Datatypes.StandardVerificationResult result, string circuitTotalResultMes)
        {
            if (result != null)
            {
                TraceLog.TraceLog.Instance.Write(string.Format(",    {0}(Flow),    {1},    {2},", 
                                                                                                              result.Name, 
                                                                                                              ConvertVerificatonResult(result.FlowResult), 
                                                                                                              result.FlowLastTime.ToString()));
                TraceLog.TraceLog.Instance.Write(string.Format(",    {0}(NoFlow),    {1},    {2}", 
                                                                                                              result.Name, 
                                                                                                              ConvertVerificatonResult(result.NoFlowResult), 
                                                                                                              result.NoFlowLastTime.ToString()));
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(circuitTotalResultMes);
            }
        }
        #endregion Standard Result Method

        #region Enhanced Result Method
        /// <summary>
        /// Checks in this order: a null result writes the empty message, IsNA writes only the NA
        /// line with no rows, an empty Results list writes the empty message, and otherwise each
        /// item gets a row. Setting and measured values are formatted to three decimals and the
        /// error to two, so a setting of 4 prints as "4.000".
        /// </summary>
        private void LogAnalogOutputVerificationResult(Datatypes.AnalogOutputOverallResult aoVerificationResult, string currentAONum)
        {
            if (aoVerificationResult != null)
            {
                if (aoVerificationResult.IsNA)
                {
                    TraceLog.TraceLog.Instance.Write(string.Format(@"AO{0} Result is : NA", currentAONum)); 
                }
                else
                {
                        if (aoVerificationResult.Results.Count>0)
                        {
                            foreach (Datatypes.AnalogOutputItemResult item in aoVerificationResult.Results)
                            {
                                TraceLog.TraceLog.Instance.Write(string.Format(",    {0},    {1},    {2},    {3},    {4},    {5},",
                                                                                                              item.Name,
                                                                                                              item.SettingValue.ToString("F3"),
                                                                                                              item.MeasuredValue.ToString("F3"),
                                                                                                              item.ErrorValue.ToString("F2"),
                                                                                                              ConvertVerificatonResult(item.Result),
                                                                                                              item.LastTime.ToString()));
                            }
                        }
                        else
                        {
                            TraceLog.TraceLog.Instance.Write(string.Format(@"AO{0} Verification Result is empty.", currentAONum));
                            return;
                        }
                }
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(string.Format(@"AO{0} Verification Result is empty.", currentAONum));
            }
        }
        /// <summary>
        /// Analog input has a single Result object rather than a list. A null Result is treated
        /// like a null overall result and writes the empty message. The number formats match the AO
        /// rows.
        /// </summary>
        private void LogAnalogInputVerificationResult(Datatypes.AnalogInputOverallResult aiVerificationResult, string currentAI)
        {
            if (aiVerificationResult != null)
            {
                if (aiVerificationResult.IsNA)
                {
                    TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Result is : NA", currentAI)); 
                }
                else
                {
                        if (aiVerificationResult.Result != null)
                        {
                            Datatypes.AnalogInputItemResult item = aiVerificationResult.Result;
                            TraceLog.TraceLog.Instance.Write(string.Format(",    {0},    {1},    {2},    {3},    {4},    {5},",
                                                                                                              item.Name,
                                                                                                              item.SettingValue.ToString("F3"),
                                                                                                              item.MeasuredValue.ToString("F3"),
                                                                                                              item.ErrorValue.ToString("F2"),
                                                                                                              ConvertVerificatonResult(item.Result),
                                                                                                              item.LastTime.ToString()));
                        }
                        else
                        {
                            TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Verification Result is empty.", currentAI));
                        }
                }
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Verification Result is empty.", currentAI));
            }
        }
        /// <summary>
        /// The pulse output row holds one AnalogOutputItemResult, formatted more coarsely than the
        /// AO rows: the setting with no decimals and the measured and error values with one. For
        /// example, a measured value of 12.34 prints as "12.3".
        /// </summary>
        private void LogPulseOutputVerificationResult(Datatypes.PulseOutputOverallResult poVerificationResult, string currentPONum)
        {
            if (poVerificationResult != null)
            {
                if (poVerificationResult.IsNA)
                {
                    TraceLog.TraceLog.Instance.Write(string.Format(@"PO{0} Result is : NA", currentPONum));  
                }
                else
                {
                        if (poVerificationResult.Result != null)
                        {
                            Datatypes.AnalogOutputItemResult item = poVerificationResult.Result;
                            TraceLog.TraceLog.Instance.Write(string.Format(",    {0},    {1},    {2},    {3},    {4},    {5},",
                                                                                                              item.Name,
                                                                                                              item.SettingValue.ToString("F0"),
                                                                                                              item.MeasuredValue.ToString("F1"),
                                                                                                              item.ErrorValue.ToString("F1"),
                                                                                                              ConvertVerificatonResult(item.Result),
                                                                                                              item.LastTime.ToString()));
                        }
                        else
                        {
                            TraceLog.TraceLog.Instance.Write(string.Format(@"PO{0} Verification Result is empty.", currentPONum));
                        }
                }
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(string.Format(@"PO{0} Verification Result is empty.", currentPONum));
            }
        }
        /// <summary>
        /// Writes the span line before any rows, even when the results list turns out to be empty.
        /// Each row's setting column treats SettingValue as a percentage of the span, so a
        /// SettingValue of 100 with a span of 2.5 gives 100 / 100 * 2.5 = 2.5, printed as "2.5000".
        /// The measured value also uses four decimals.
        /// </summary>
        private void LogTransmitterVerificationResult(Datatypes.TransmitterVerificationResult transmitterVerificationResult,string currentTransmitter)
        {
            if (transmitterVerificationResult != null)
            {
                if (transmitterVerificationResult.IsNA)
                {
                     TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Result is : NA", currentTransmitter)); 
                }
                else
                {
                        float spanValue = transmitterVerificationResult.SpanValue;
                        TraceLog.TraceLog.Instance.Write(string.Format(@"Span Value is : {0},", spanValue.ToString()));
                        if(transmitterVerificationResult.Results.Count>0)
                        {
                            foreach (Datatypes.AnalogOutputItemResult item in transmitterVerificationResult.Results)
                            {
                                TraceLog.TraceLog.Instance.Write(string.Format(",    {0},    {1},    {2},    {3},    {4},    {5},",
                                                                                                              item.Name,
                                                                                                              (item.SettingValue / 100 * spanValue).ToString("F4"),
                                                                                                              item.MeasuredValue.ToString("F4"),
                                                                                                              item.ErrorValue.ToString("F2"),
                                                                                                              ConvertVerificatonResult(item.Result),
                                                                                                              item.LastTime.ToString()));
                            }
                        }
                        else 
                        {
                            TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Verification Result is empty.", currentTransmitter));
                            return;
                        }
                }
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Verification Result is empty.", currentTransmitter));
            }
        }
        /// <summary>
        /// After the null and NA checks, an open-loop item writes a single line with the localized
        /// open-loop label and no measured value. Otherwise the row holds the measured value to two
        /// decimals, the outcome text and the time, with no name column, because the section title
        /// already names the electrode pair.
        /// </summary>
        private void LogInsResistanceItemResult(Datatypes.InsResistanceItemResult insResistanceVerificationResult,string currentIRS)
        {
            if (insResistanceVerificationResult != null)
            {
                if (insResistanceVerificationResult.IsNA)
                {
                     TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Result is : NA", currentIRS)); 
                }
                else
                {
                        if (insResistanceVerificationResult.IsOpenLoop)
                        {
                            // The label comes from the localized resource strings, so the text of
                            // this line depends on the UI culture.
                            TraceLog.TraceLog.Instance.Write(string.Format(@"Verification Result is : {0}", Resources.Resources.Label_OpenLoop));
                        }
                        else
                        {
                            if (insResistanceVerificationResult != null)
                            {
                                Datatypes.InsResistanceItemResult item = insResistanceVerificationResult;
                                TraceLog.TraceLog.Instance.Write(string.Format(",    {0},    {1},    {2}",
                                                                                                              item.MeasuredValue.ToString("F2"),
                                                                                                              ConvertVerificatonResult(item.Result),
                                                                                                              item.LastTime.ToString()));
                            }
                            else
                            {
                                TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Verification Result is empty.", currentIRS));
                            }
                        }
                }
            }
            else
            {
                TraceLog.TraceLog.Instance.Write(string.Format(@"{0} Verification Result is empty.", currentIRS));
            }
        }
        #endregion Enhanced Result Method

        #endregion Enhanced Result

    }

}
