// Stand-in for the FDT frame application: the jobs of the Rcct4 verification functions, 7013 on HART (part 224's
// VerificationDtmFunction3, whose screen is part 242) and the FF function behind part 225's adaptor (screen part 241):
// the frame sends the requests that the screens send, in the order of their view models, and prints the answers of
// part 232's handlers. The frame's HART DD and device hold the variables of VerificationParameters3.xml that these
// read; the FF device the parameters of part 190's verification table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace FdtFrame.Jobs
{
    public static class Rcct4VerificationJobs
    {
        /// <summary>
        /// Opens the verification function 7013 online and sends it the requests that its user interface sends once the
        /// licence is activated (the function hands them to its handlers without a licence check): the Tu/HC current
        /// result number read in service mode (PROTECTION_key_code 21325, then 0); the tube health check (retry number
        /// read and cleared, the check started and its state and progress read, its result read in service mode, alarm
        /// and warning where it failed, the retry number written back); the diagnosis (key 21325, 17997, its reads, 0);
        /// the trend (in service mode), the verification result saved to the data set, the device information and the
        /// result loaded back. Input: the current result number, the alarm and the retry number the device holds, then
        /// other device values as variable=value.
        /// </summary>
        public static string Rcct4Verification(Frame frame, string[] input)
        {
            var ids = new[] { 7002071, 7002254, 7002261, 7002039 }.Concat(Enumerable.Range(7002001, 37))
                .Concat(new[] { 7002000, 7002253, 7002255, 7002258, 7002234, 7002235, 7002249 }).Concat(Enumerable.Range(7002300, 40)).Concat(Enumerable.Range(7003300, 20));
            var table = ParametersConfigUtility.GetParams<RcctParameterConfiguration>("Welbetor.IA.Rcct4.Dtm.Parameters.ParameterConfig.VerificationParameters3.xml").Parameters;
            var variables = new[] { Tuple.Create("PROTECTION_key_code", ValueType.UNSIGNED, (uint)2) }.Concat(ids.Select(id => table.Single(p => ((RcctParameter)p.Parameter).RcctParameterId == id))
                .Select(p => Variable(p.Parameter.ID, p.DataType))).ToList();
            DemoDevice.AddParameters(frame, variables.ToArray());
            var names = variables.Select(v => v.Item1).ToList();
            for (int i = 0; i < input.Length; i++)
            {
                var pair = input[i].Split('=');
                var index = pair.Length == 1 ? i + 1 : names.IndexOf(pair[0]);
                DemoDevice.SetParameter(frame, index, Bytes(variables[index], pair[pair.Length - 1]));
            }
            Func<string, byte[]> device = name => DemoDevice.Parameter(frame, names.IndexOf(name));
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7013, out ui);
            var invokeId = ui.InvokeId;
            var response = (ReadCurrentResultNoResponseMessage)Frame.SendToFunction(function, new ReadCurrentResultNoRequestMessage(invokeId));
            var key = device("PROTECTION_key_code");
            var text = string.Format("function {0}: {1}\n", 7013, function.GetType().FullName);
            text += string.Format("read: {0}, current result number {1}\ndevice PROTECTION_key_code = {2} after {3} writes\n", Ok(response.IsSuccessed), response.TuHCCurrentResultNumber, key[0] << 8 | key[1], frame.Device.ConfigChangeCounter);

            // The tube health check (HealthCheckExecutingViewModel).
            var retry = (ReadTuHCRetryNumberResponseMessage)Frame.SendToFunction(function, new ReadTuHCRetryNumberRequestMessage(invokeId));
            var clear = (WriteTuHCRetryNumberResponseMessage)Frame.SendToFunction(function, new WriteTuHCRetryNumberRequestMessage(invokeId, 0));
            text += string.Format("retry number: {0}, {1}; cleared: {2}, device TUHC_SETTING_retry_num = {3}\n", Ok(retry.IsSuccessed), retry.TuHCRetryNumber, Ok(clear.IsSuccessed), device("TUHC_SETTING_retry_num")[0]);
            var start = (WriteTuHCEnabledResponsetMessage)Frame.SendToFunction(function, new WriteTuHCEnabledRequestMessage(invokeId));
            var enabled = (ReadTuHCEnabledResponseMessage)Frame.SendToFunction(function, new ReadTuHCEnabledRequestMessage(invokeId));
            var progress = (ReadTuHCProPerResponseMessage)Frame.SendToFunction(function, new ReadTuHCProPerRequestMessage(invokeId));
            text += string.Format("Tu/HC start: {0}, device TUHC_STS_enable_tuhc = {1}; enabled read back: {2}, {3}; progress: {4}, {5} %\n", Ok(start.IsSuccessed), device("TUHC_STS_enable_tuhc")[0],
                Ok(enabled.IsSuccessed), enabled.TuHCEnableSts, Ok(progress.IsSuccessed), progress.TuHCProgressPercentage);
            var health = (CheckTuhcHealthResultResponseMessage)Frame.SendToFunction(function, new CheckTuhcHealthResultRequestMessage(invokeId));
            text += "health result: " + Ok(health.IsSuccessed) + (health.Result == null ? "" : string.Format(CultureInfo.InvariantCulture, ", {0}, inlet stiffness change {1}, outlet {2}, operating time at start {3}, of the result {4}",
                health.Result.Result, health.Result.InletStiffnessChangeOfResult, health.Result.OutletStiffnessChangeOfResult, health.Result.OperationTimeAtStart, health.Result.OperationTimeOfResult)) + "\n";
            if (health.IsSuccessed && health.Result.Result == ResultStatus.FAILED)
            {
                var alarm = (CheckTuHCAlarmResponseMessage)Frame.SendToFunction(function, new CheckTuHCAlarmRequestMessage(invokeId));
                var warning = (CheckTuHCWarningResponseMessage)Frame.SendToFunction(function, new CheckTuHCWarningRequestMessage(invokeId));
                text += string.Format("alarm: {0}, {1}; warning: {2}, {3}\n", Ok(alarm.IsSuccessed), alarm.TuHCAlarm, Ok(warning.IsSuccessed), warning.TuHCWarning);
            }
            if (retry.IsSuccessed && retry.TuHCRetryNumber != 0)
            {
                var reset = (WriteTuHCRetryNumberResponseMessage)Frame.SendToFunction(function, new WriteTuHCRetryNumberRequestMessage(invokeId, retry.TuHCRetryNumber));
                text += string.Format("retry number written back: {0}, device TUHC_SETTING_retry_num = {1}\n", Ok(reset.IsSuccessed), device("TUHC_SETTING_retry_num")[0]);
            }

            var diagnosis = (StartDiagnosisDtmResponseMessage)Frame.SendToFunction(function, new StartDiagnosisDtmRequestMessage(invokeId));
            key = device("PROTECTION_key_code");
            text += string.Format("diagnosis: {0}, device PROTECTION_key_code = {1}\n", diagnosis.ErrorInformation != null ? "failed " + diagnosis.ErrorInformation.Message : string.Format(
                "ok, standard verification {0}, overall {1}", diagnosis.Model.StandardVerificationModel.OverallResult, diagnosis.Model.OverallStatus), key[0] << 8 | key[1]);
            text += Trend(function, invokeId) + DeviceInfo(function, invokeId);
            var load = (LoadVFResultFromDatasetResponseMessage)Frame.SendToFunction(function, new LoadVFResultFromDatasetRequestMessage(invokeId) { Parameters = VerificationConstants.VFResultData_SymbolId });
            text += string.Format("loaded from the data set: {0}, \"{1}\"\n", Ok(load.IsSuccessed), load.VFResultData == null ? "" : System.Text.Encoding.ASCII.GetString(load.VFResultData));
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification on FF: the verification function as an FF device's AFP.config names it (part 225's
        /// VerificationDtmFunctionAdaptor: part 224's function over the FF host and part 190's verification table)
        /// refuses activation with the key (part 232's licence check); behind it, the requests of its screen: the Tu/HC
        /// current result number (ADTB.AD_TEST_96) read in service mode (MTB.DEVICE_KEY 21325, then 0), the standard
        /// verification's four checks, the take reference result, the trend (in service mode) saved to the data set and
        /// the device information of the report. Input: the current result number the device holds, the licence key,
        /// then other device values as id=value (the table's names; dates as hex bytes).
        /// </summary>
        public static string Rcct4FfVerification(Frame frame, string[] input)
        {
            var builder = AdvancedFunctionFFJobs.Connect(frame, new VerficationFFParameterInfoBuilder(false));
            AdvancedFunctionFFJobs.WriteDevice(builder, new[] { "TUHC_HISTORY_current_result=" + input[0] }.Concat(input.Skip(2)));
            var key = builder.GetParameterInfo()["PROTECTION_key_code"];
            var function = new VerificationDtmFunctionAdaptor();
            function.Initialize(AdvancedFunctionFFJobs.Host());
            var activate = (ActivateDtmResponseMessage)Frame.SendToFunction(function, new ActivateDtmRequestMessage(Guid.NewGuid(), input.Length > 1 ? input[1] : ""));
            var read = (ReadCurrentResultNoResponseMessage)Frame.SendToFunction(function, new ReadCurrentResultNoRequestMessage(Guid.NewGuid()));
            byte[] held;
            frame.Device.Read(key.Block.Name, key.ParameterName, "", out held);
            var text = string.Format("activate: {0}\nread: {1}, current result number {2}\ndevice MTB.DEVICE_KEY = {3}\n",
                activate.IsActivated ? "activated" : "refused", Ok(read.IsSuccessed), read.TuHCCurrentResultNumber, Program.Hex(held));

            // The standard verification (StandardExecutingViewModel), the take reference and the trend.
            var invokeId = Guid.NewGuid();
            var device = (CheckDeviceFailureResponseMessage)Frame.SendToFunction(function, new CheckDeviceFailureReuqestMessage(invokeId));
            var hardware = (CheckHardwareFailureResponseMessage)Frame.SendToFunction(function, new CheckHardwareFailureReuqestMessage(invokeId));
            var range = (CheckSensorRangeResponseMessage)Frame.SendToFunction(function, new CheckSensorRangeReuqestMessage(invokeId));
            var configuration = (CheckConfigurationResponseMessage)Frame.SendToFunction(function, new CheckConfigurationReuqestMessage(invokeId));
            text += string.Format("device failure: {0}, {1} ({2}, {3})\nhardware failure: {4}, {5} ({6})\nsensor range: {7}, {8} ({9}, {10}, {11})\nconfiguration: {12}, {13} ({14})\n",
                Ok(device.IsSuccessed), device.Result, device.SystemAlmSts2, device.SystemAlmSts3, Ok(hardware.IsSuccessed), hardware.Result, hardware.SystemAlmSts0,
                Ok(range.IsSuccessed), range.Result, range.ProcessAlmSts2, range.ProcessAlmSts3, range.ProcessAlmSts4, Ok(configuration.IsSuccessed), configuration.Result,
                string.Join(", ", new[] { configuration.SettingAlmSts0, configuration.SettingAlmSts1, configuration.SettingAlmSts2, configuration.SettingAlmSts3, configuration.SettingAlmSts4, configuration.SettingAlmSts5, configuration.SettingAlmSts6 }));
            var reference = (CheckTakeReferenceResultResponseMessage)Frame.SendToFunction(function, new CheckTakeReferenceResultRequestMessage(invokeId));
            text += string.Format(CultureInfo.InvariantCulture, "take reference: {0}, taken {1:yyyy-MM-dd HH:mm:ss}\n", Ok(reference.IsSuccessed), reference.LastTime);
            text += Trend(function, invokeId) + DeviceInfo(function, invokeId);
            CommInterface.SetDevice(null);
            return text;
        }

        /// <summary>
        /// The trend (TrendDataProviders): the inlet and outlet stiffness change of each stored result over its operating
        /// time, then the verification result saved to the data set (the frame saves the points of the results that have an
        /// operating time, as the screen's serialized result stands for them).
        /// </summary>
        private static string Trend(Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction function, Guid invokeId)
        {
            var trend = (TrendDataResponseMessage)Frame.SendToFunction(function, new TrendDataReuqestMessage(invokeId));
            var text = "trend: " + Ok(trend.IsSuccessed) + "\n";
            if (!trend.IsSuccessed)
            {
                return text;
            }
            Func<IEnumerable<MeanValue>, string> points = values => string.Join(" ", values.Select(v => string.Format(CultureInfo.InvariantCulture, "{0}:{1}", v.Time, v.Value)));
            text += string.Format(CultureInfo.InvariantCulture, "limits {0} to {1}, reference at {2}\ninlet {3}\noutlet {4}\n", trend.Data.LowerLimit, trend.Data.UpperLimit, trend.Data.ReferenceValue.Time,
                points(trend.Data.InletValues), points(trend.Data.OutletValues));
            var result = System.Text.Encoding.ASCII.GetBytes("inlet " + points(trend.Data.InletValues.Where(v => v.Time > 0)) + " outlet " + points(trend.Data.OutletValues.Where(v => v.Time > 0)));
            var save = (SaveVFResultToDatasetResponseMessage)Frame.SendToFunction(function, new SaveVFResultToDatasetRequestMessage(invokeId) { VFResultData = result });
            text += "saved to the data set: " + Ok(save.IsSuccessed) + "\n";
            return text;
        }

        /// <summary>The device information of the report graph (TuhcReportGraphViewModel).</summary>
        private static string DeviceInfo(Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction function, Guid invokeId)
        {
            var info = (ReadDeviceInfoResponseMessage)Frame.SendToFunction(function, new ReadDeviceInfoRequestMessage(invokeId));
            var items = info.DeviceInfoItems;
            return string.Format("device information: {0}, model code {1}, tag {2}, serial number {3}, software {4}, indicator {5}, operation time {6}, sensor {7} software {8}, SK20 {9}, KD {10}, FL20 {11}\n",
                Ok(info.IsSuccessed), items.ModelSuffixCode, Value(items.Tag), Value(items.TransmitterSerialNumber), Value(items.MainSoftwareRevision), Value(items.IndicatiorSoftwareRevision),
                Value(items.Operationtime), Value(items.SensorSerialNumber), Value(items.SensorSoftwareRevision), items.SK20 == null ? "" : items.SK20.Value, items.KD == null ? "" : items.KD.Value, items.Fl20 == null ? "" : items.Fl20.Value);
        }

        private static string Value(DeviceInformationModel item)
        {
            return item == null ? "" : item.Value;
        }

        private static string Ok(bool success)
        {
            return success ? "ok" : "failed";
        }

        /// <summary>The DD variable the frame's device holds for a parameter of the given type (an unsigned one of four bytes: operating times, warnings).</summary>
        private static Tuple<string, ValueType, uint> Variable(string name, Datatype type)
        {
            return type == Datatype.Float ? Tuple.Create(name, ValueType.FLOAT, (uint)4) : type == Datatype.Enumerator ? Tuple.Create(name, ValueType.ENUMERATED, (uint)1)
                : type == Datatype.UInt ? Tuple.Create(name, ValueType.UNSIGNED, (uint)4) : type == Datatype.Int ? Tuple.Create(name, ValueType.INTEGER, (uint)1) : Tuple.Create(name, ValueType.ASCII, (uint)16);
        }

        /// <summary>A device value as the device holds it: most significant byte first, text padded with zeros.</summary>
        private static byte[] Bytes(Tuple<string, ValueType, uint> variable, string value)
        {
            if (variable.Item2 == ValueType.FLOAT)
            {
                return BitConverter.GetBytes(float.Parse(value, CultureInfo.InvariantCulture)).Reverse().ToArray();
            }
            if (variable.Item2 == ValueType.ASCII)
            {
                return System.Text.Encoding.ASCII.GetBytes(value.PadRight((int)variable.Item3, '\0'));
            }
            return BitConverter.GetBytes(long.Parse(value)).Take((int)variable.Item3).Reverse().ToArray();
        }
    }
}
