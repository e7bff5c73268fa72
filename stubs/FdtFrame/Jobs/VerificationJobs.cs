// Stand-in for the FDT frame application: the jobs of the verification tool (AXG: part 010, add-on function 10001 of
// AFP.config, the id of part 045's user interface; CA: part 192 over 191/193, function 10006 of part 194) and of the
// SELVATRA advanced functions (verification: part 203 over 195/202, function 7201 of part 204; maintenance: part 199
// over 195/198, function 7204 of part 201). Each job opens the function online and hands it requests through the frame.
// The AXG output/input steps send the requests of part 114's sequences (which reach the DTM through 114's FunctionContext,
// whose WPF field does not load under Mono) and judge with 114's result models.
using System;
using System.Globalization;
using System.Linq;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using AdvFunc = Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Vf = Welbetor.IA.VerificationTool.Datatypes.Messages;
using AxgRequest = Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages.VerificationToolDtmRequestMessage;
using AxgResponse = Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages.VerificationToolDtmResponseMessage;
using SelvatraVf = Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Maintenance = Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace FdtFrame.Jobs
{
    public static class VerificationJobs
    {
        /// <summary>
        /// Verification tool AXG (function 10001): reads the VF parameters "Calorie Span" (command 140, id 2309, float)
        /// and "Verification mode" (command 128, id 11500) as the device answers them, and asks for activation with a
        /// licence key. Input: calorie span, verification mode, licence key.
        /// </summary>
        public static string VerificationToolAxg(Frame frame, string[] input)
        {
            frame.Device.SetHartData(140, Id(2309), Id(2309).Concat(Float(input[0])).ToArray());
            frame.Device.SetHartData(128, Id(11500), Id(11500).Concat(new[] { Convert.ToByte(input[1]) }).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(10001, out ui);
            Func<AdvanceFunctionRequestMessage, AdvanceFunctionResponseMessage> send =
                request => ((AxgResponse)Frame.SendToFunction(function, new AxgRequest(ui.InvokeId, request))).Message;
            var text = string.Format("function {0}: {1}\n", 10001, function.GetType().FullName);
            var read = (Vf.ReadParameterResponseMessage)send(new Vf.ReadParameterRequestMessage { Parameters = new[] { "Calorie Span", "Verification mode" }.ToList() });
            text += "read: " + (read.IsSucceed ? "ok" : "failed") + "\n";
            foreach (var parameter in read.ParameterDatas ?? new System.Collections.Generic.List<Welbetor.IA.VerificationTool.Datatypes.Parameters.VerificationToolParameter>())
            {
                var bytes = parameter.Value as BinaryByteArrayValue;
                text += parameter.ParameterName + ": " + Show(parameter.Value)
                    + (bytes != null && bytes.Value.Length == 4 ? " (" + BitConverter.ToSingle(bytes.Value, 0).ToString(CultureInfo.InvariantCulture) + ")" : "") + "\n";
            }
            var activate = (Vf.ActivateDtmResponseMessage)send(new Vf.ActivateDtmRequestMessage(ui.InvokeId, input.Length > 2 ? input[2] : ""));
            text += "licence: " + (activate.IsActivated ? "activated" : "refused") + "\n";
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification tool CA (function 10006): the device type the function serves, the VF parameters "Calorie Span"
        /// (command 140, id 2309, float) and "Verification mode" (command 128, id 11500, written with command 170) as the
        /// device answers them before and after a write of the verification mode, and activation with a licence key.
        /// Input: calorie span, verification mode, new verification mode, licence key.
        /// </summary>
        public static string VerificationToolCa(Frame frame, string[] input)
        {
            frame.Device.UsePairs(FieldDevice.Device.VerificationToolPairs);
            frame.Device.SetHartData(140, Id(2309), Id(2309).Concat(Float(input[0])).ToArray());
            frame.Device.SetHartData(128, Id(11500), Id(11500).Concat(new[] { Convert.ToByte(input[1]) }).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(10006, out ui);
            var invokeId = ui.InvokeId;
            var text = string.Format("function {0}: {1}\n", 10006, function.GetType().FullName);
            var info = (Vf.GetDeviceTypeInfoFromBLResponseMessage)Send(function, invokeId, new Vf.GetDeviceTypeInfoFromBLRequestMessage());
            text += string.Format("device type: {0} revision {1}\n", info.TypeInfo.DeviceType, info.TypeInfo.DeviceRev);
            var names = new[] { "Calorie Span", "Verification mode" }.ToList();
            text += ReadVf(function, invokeId, names);
            var write = (Vf.WriteVFParameterResponseMessage)Send(function, invokeId, new Vf.WriteVFParameterRequestMessage
            {
                Parameters = new System.Collections.Generic.Dictionary<string, DataValue> { { "Verification mode", new EnumValue(new Fdt.Datatypes.EnumEntry(Convert.ToUInt32(input[2]), "")) } },
            });
            text += "write Verification mode: " + (write.IsSucceed ? "ok" : "failed " + Error(write.ErrorInfo, write.Responses)) + "\n";
            text += ReadVf(function, invokeId, names);
            text += Activate(function, invokeId, input.Length > 3 ? input[3] : "");
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification tool AXG (function 10001): reads the device identity parameters "DeviceType", "DevRev" and
        /// "DeviceID" (DD variables device_type, transmitter_revision and device_id, command 0) as the device answers
        /// them. Input: device id (hex), device revision.
        /// </summary>
        public static string VerificationToolAxgDeviceId(Frame frame, string[] input)
        {
            frame.Device.DeviceId = Convert.ToUInt32(input[0], 16);
            frame.Device.DeviceRevision = Convert.ToByte(input[1]);
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(10001, out ui);
            var text = string.Format("function {0}: {1}\n", 10001, function.GetType().FullName);
            Vf.ReadParameterResponseMessage read;
            text += ReadAxg(function, ui.InvokeId, new[] { "DeviceType", "DevRev", "DeviceID" }.ToList(), out read);
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification tool CA (function 10006): the device information read from the device (192's
        /// HartReadDeviceTypeIDRequestHandler: "DeviceType", "DevRev" and "DeviceID", DD variables device_type,
        /// transmitter_revision and device_id of command 0). Input: device type (hex), device revision, device id (hex).
        /// </summary>
        public static string VerificationToolCaDeviceInfo(Frame frame, string[] input)
        {
            return DeviceIdentity(frame, 10006, input, false);
        }

        /// <summary>
        /// SELVATRA verification (function 7201): the device information read from the device (203's
        /// HartGetDeviceInfoFromDeviceRequestHandler) and the configuration folder that 195's
        /// HartGetConfigInformationRequestHandler selects from the same identity. Input as VerificationToolCaDeviceInfo.
        /// </summary>
        public static string SelvatraConfigInformation(Frame frame, string[] input)
        {
            return DeviceIdentity(frame, 7201, input, true);
        }

        private static string DeviceIdentity(Frame frame, int functionId, string[] input, bool configFolder)
        {
            frame.Device.DeviceType = Convert.ToUInt16(input[0], 16);
            frame.Device.DeviceRevision = Convert.ToByte(input[1]);
            frame.Device.DeviceId = Convert.ToUInt32(input[2], 16);
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(functionId, out ui);
            var text = string.Format("function {0}: {1}\n", functionId, function.GetType().FullName);
            var read = (AdvFunc.GetDeviceInfoFromDeviceResponseMessage)Send(function, ui.InvokeId, new AdvFunc.GetDeviceInfoFromDeviceRequestMessage());
            text += !read.IsSucceed ? "device info: failed " + Error(read.ErrorInfo, null) + "\n" : string.Format("device type {0}, revision {1}, device id {2}\n",
                read.DeviceInfo.TypeInfo.DeviceType, read.DeviceInfo.TypeInfo.DeviceRev, read.DeviceInfo.DeviceID);
            if (configFolder)
            {
                var config = (AdvFunc.GetConfigInformationResponseMessage)Send(function, ui.InvokeId, new AdvFunc.GetConfigInformationRequestMessage());
                text += "configuration folder: " + (config.IsSucceed ? config.Config.RelativePath : "failed " + Error(config.ErrorInfo, null)) + "\n";
            }
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification tool AXG (function 10001), one analog output (AO1) step of the verification: the frame sends the
        /// requests of 114's AnalogOutputSequence (read "Test release time", "Test mode", "AO1 test value"; write the
        /// enforced release time 4 where the device holds another, test mode AO1 and the set current), reads the test value
        /// back from the device and judges the current measured at the output with 114's AOVerificationDisplayResult
        /// (error = (measured - set) / 16 mA, pass within 1 %). The wizard asks the DTM's online state first
        /// (GetDtmOnlineStateRequestMessage). Input: the device's test release time, the set current
        /// (mA, whole), the measured current (mA).
        /// </summary>
        public static string VerificationToolAxgAnalogOutput(Frame frame, string[] input)
        {
            frame.Device.UsePairs(FieldDevice.Device.VerificationToolPairs);
            frame.Device.SetHartData(128, Id(13100), Id(13100).Concat(new[] { Convert.ToByte(input[0]) }).ToArray());
            frame.Device.SetHartData(136, Id(13103), Id(13103).Concat(new byte[4]).ToArray());
            frame.Device.SetHartData(140, Id(13204), Id(13204).Concat(Float("0")).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(10001, out ui);
            var text = string.Format("function {0}: {1}\n", 10001, function.GetType().FullName);
            text += "online: " + ((Vf.GetDtmOnlineStateResponseMessage)SendAxg(function, ui.InvokeId, new Vf.GetDtmOnlineStateRequestMessage())).DtmIsOnline + "\n";
            var names = new[] { "Test release time", "Test mode", "AO1 test value" }.ToList();
            Vf.ReadParameterResponseMessage read;
            text += ReadAxg(function, ui.InvokeId, names, out read);
            var setting = Convert.ToInt32(input[1]);
            var write = new System.Collections.Generic.List<ParameterData>();
            if (((BinaryByteArrayValue)read.ParameterDatas[0].Value).Value[0] != 4)
            {
                write.Add(new ParameterData { Parameter = new Parameter("Test release time", ""), Value = new BinaryByteArrayValue(new byte[] { 4 }) });
            }
            write.Add(new ParameterData { Parameter = new Parameter("Test mode", ""), Value = new BinaryByteArrayValue(new byte[] { 0, 0x01, 0, 0 }) });
            write.Add(new ParameterData { Parameter = new Parameter("AO1 test value", ""), Value = new BinaryByteArrayValue(BitConverter.GetBytes((float)setting)) });
            var wrote = (Vf.WriteParameterResponseMessage)SendAxg(function, ui.InvokeId, new Vf.WriteParameterRequestMessage { ParameterData = write });
            text += "write " + string.Join(", ", write.Select(w => w.Parameter.ID)) + ": " + (wrote.IsSucceed ? "ok" : "failed") + "\n";
            text += ReadAxg(function, ui.InvokeId, names, out read);
            var result = new Welbetor.IA.VerificationTool.UI.ResultModel.AOVerificationDisplayResult
            {
                ResultData = new Welbetor.IA.VerificationTool.Datatypes.AnalogOutputItemResult { Name = "AO1 " + setting + "mA", SettingValue = setting },
            };
            result.MeasuredValue = input[2];
            text += string.Format("{0}: measured {1} mA, error {2} %, {3}\n", result.Name, result.MeasuredValue, result.ErrorValue, Judged(result.Result));
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification tool AXG (function 10001), one pulse output (PO1) step of the verification: the frame sends the
        /// requests of 114's PulseOutputSequence (read "Test release time", "Test mode", "Pulse status output 1 mod",
        /// "P1 test value"; write the enforced release time 4 where the device holds another, test mode PO1, pulse mode 2
        /// and the set rate), reads them back and judges the rate counted at the output with 114's
        /// POVerificationDisplayResult (error = counted - set, pass within 1 pps). Input: the device's test release time,
        /// the set rate (pps: 100 or 2), the counted rate (pps).
        /// </summary>
        public static string VerificationToolAxgPulseOutput(Frame frame, string[] input)
        {
            frame.Device.UsePairs(FieldDevice.Device.VerificationToolPairs);
            frame.Device.SetHartData(128, Id(13100), Id(13100).Concat(new[] { Convert.ToByte(input[0]) }).ToArray());
            frame.Device.SetHartData(136, Id(13103), Id(13103).Concat(new byte[4]).ToArray());
            frame.Device.SetHartData(128, Id(4110), Id(4110).Concat(new byte[1]).ToArray());
            frame.Device.SetHartData(129, Id(13205), Id(13205).Concat(new byte[2]).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(10001, out ui);
            var text = string.Format("function {0}: {1}\n", 10001, function.GetType().FullName);
            var names = new[] { "Test release time", "Test mode", "Pulse status output 1 mod", "P1 test value" }.ToList();
            Vf.ReadParameterResponseMessage read;
            text += ReadAxg(function, ui.InvokeId, names, out read);
            var setting = Convert.ToInt32(input[1]);
            var write = new System.Collections.Generic.List<ParameterData>();
            if (((BinaryByteArrayValue)read.ParameterDatas[0].Value).Value[0] != 4)
            {
                write.Add(new ParameterData { Parameter = new Parameter("Test release time", ""), Value = new BinaryByteArrayValue(new byte[] { 4 }) });
            }
            write.Add(new ParameterData { Parameter = new Parameter("Test mode", ""), Value = new BinaryByteArrayValue(new byte[] { 0, 0x02, 0, 0 }) });
            write.Add(new ParameterData { Parameter = new Parameter("Pulse status output 1 mod", ""), Value = new BinaryByteArrayValue(new byte[] { 0x02 }) });
            write.Add(new ParameterData { Parameter = new Parameter("P1 test value", ""), Value = new BinaryByteArrayValue(BitConverter.GetBytes((ushort)setting)) });
            var wrote = (Vf.WriteParameterResponseMessage)SendAxg(function, ui.InvokeId, new Vf.WriteParameterRequestMessage { ParameterData = write });
            text += "write " + string.Join(", ", write.Select(w => w.Parameter.ID)) + ": " + (wrote.IsSucceed ? "ok" : "failed") + "\n";
            text += ReadAxg(function, ui.InvokeId, names, out read);
            var result = new Welbetor.IA.VerificationTool.UI.ResultModel.POVerificationDisplayResult
            {
                ResultData = new Welbetor.IA.VerificationTool.Datatypes.AnalogOutputItemResult { Name = "PO1 " + setting + "pps", SettingValue = setting },
            };
            result.MeasuredValue = input[2];
            text += string.Format("{0}: counted {1} pps ({2} cpm), error {3}, {4}\n", result.ResultData.Name, result.MeasuredValue, result.MeasuredValueCPM, result.ResultData.ErrorValue.ToString(CultureInfo.InvariantCulture), Judged(result.Result));
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification tool AXG (function 10001), the analog input step of the verification: the frame sends the
        /// requests of 114's AnalogInputSequence (read "AI function", command 128 id 6300; write 1 where the device holds
        /// another; read "AI value", command 140 id 6320, three times and take the mean, converted with 114's
        /// DataValueConverter) and judges it against the current fed to the input with 114's AIItemDisplayResult
        /// (error = (read - fed) / 16 mA, pass within 1 %). Input: the device's AI function, its AI value (mA), the fed
        /// current (mA).
        /// </summary>
        public static string VerificationToolAxgAnalogInput(Frame frame, string[] input)
        {
            frame.Device.UsePairs(FieldDevice.Device.VerificationToolPairs);
            frame.Device.SetHartData(128, Id(6300), Id(6300).Concat(new[] { Convert.ToByte(input[0]) }).ToArray());
            frame.Device.SetHartData(140, Id(6320), Id(6320).Concat(Float(input[1])).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(10001, out ui);
            var text = string.Format("function {0}: {1}\n", 10001, function.GetType().FullName);
            var aiFunction = (Vf.ReadParameterResponseMessage)SendAxg(function, ui.InvokeId, new Vf.ReadParameterRequestMessage { Parameters = new[] { "AI function" }.ToList() });
            var mode = ((SignedByteValue)Welbetor.IA.VerificationTool.UI.Model.DataValueConverter.Convert(aiFunction.ParameterDatas[0].Value, Datatype.SignedByte)).Value;
            text += "AI function: " + mode + "\n";
            if (mode != 1)
            {
                var wrote = (Vf.WriteParameterResponseMessage)SendAxg(function, ui.InvokeId, new Vf.WriteParameterRequestMessage
                {
                    ParameterData = new[] { new ParameterData { Parameter = new Parameter("AI function", ""), Value = new BinaryByteArrayValue(new byte[] { 0x01 }) } }.ToList(),
                });
                text += "write AI function 1: " + (wrote.IsSucceed ? "ok" : "failed") + "\n";
            }
            var values = Enumerable.Range(0, 3).Select(i => ((FloatValue)Welbetor.IA.VerificationTool.UI.Model.DataValueConverter.Convert(
                ((Vf.ReadParameterResponseMessage)SendAxg(function, ui.InvokeId, new Vf.ReadParameterRequestMessage { Parameters = new[] { "AI value" }.ToList() })).ParameterDatas[0].Value, Datatype.FloatingPoint)).Value).ToList();
            var result = new Welbetor.IA.VerificationTool.UI.ResultModel.AIItemDisplayResult
            {
                ResultData = new Welbetor.IA.VerificationTool.Datatypes.AnalogInputItemResult { Name = "AI", MeasuredValue = (values[0] + values[1] + values[2]) / 3f },
            };
            result.InputValue = input[2];
            text += "AI function now: " + Show(((Vf.ReadParameterResponseMessage)SendAxg(function, ui.InvokeId, new Vf.ReadParameterRequestMessage { Parameters = new[] { "AI function" }.ToList() })).ParameterDatas[0].Value) + "\n";
            text += string.Format(CultureInfo.InvariantCulture, "AI: fed {0} mA, read {1:0.000} mA, error {2} %, {3}\n", result.InputValue, result.ResultData.MeasuredValue, result.ErrorValue, Judged(result.Result));
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification tool AXG (function 10001), the offline copy in the DTM instance's dataset: the test mode read from
        /// the device (command 136, id 13103, four bytes) is saved (SaveToDatasetRequestMessage, symbol id of
        /// DatasetSymbolIdDictionary) and loaded back (LoadFromDatasetRequestMessage), and a verification result (its
        /// serialized bytes, VerificationResultWriteRequestMessage) is stored and read back. Input: test mode bytes
        /// (hex, e.g. 00-01-00-00), result text.
        /// </summary>
        public static string VerificationToolAxgDataset(Frame frame, string[] input)
        {
            UserInterfaceFunctionComponent ui;
            var function = OpenOnNewInstance(frame, 10001, input[0], out ui);
            var text = string.Format("function {0}: {1}\n", 10001, function.GetType().FullName);
            var read = (Vf.ReadParameterResponseMessage)SendAxg(function, ui.InvokeId, new Vf.ReadParameterRequestMessage { Parameters = new[] { "Test mode" }.ToList() });
            text += "read Test mode: " + (read.IsSucceed ? Show(read.ParameterDatas[0].Value) : "failed") + "\n";
            var save = (Vf.SaveToDatasetResponseMessage)SendAxg(function, ui.InvokeId, new Vf.SaveToDatasetRequestMessage { Parameters = read.ParameterDatas });
            text += "save: " + (save.IsSucceed ? "ok" : "failed") + string.Concat((save.SymbolIds ?? new System.Collections.Generic.Dictionary<string, string>()).Select(p => ", " + p.Key + " -> " + p.Value)) + "\n";
            var load = (Vf.LoadFromDatasetResponseMessage)SendAxg(function, ui.InvokeId, new Vf.LoadFromDatasetRequestMessage { Parameters = new[] { "Test mode" }.ToList() });
            text += "load: " + (load.IsSucceed ? "ok" : "failed") + string.Concat((load.ParameterDatas ?? new System.Collections.Generic.List<Welbetor.IA.VerificationTool.Datatypes.Parameters.VerificationToolParameter>())
                .Select(p => ", " + p.ParameterName + ": " + Show(p.Value))) + "\n";
            var written = (Vf.VerificationResultWriteResponseMessage)SendAxg(function, ui.InvokeId, new Vf.VerificationResultWriteRequestMessage { BinaryValue = System.Text.Encoding.UTF8.GetBytes(input[1]) });
            text += "result write: " + (written.IsSucceed ? "ok" : "failed") + "\n";
            var result = (Vf.VerificationResultReadResponseMessage)SendAxg(function, ui.InvokeId, new Vf.VerificationResultReadRequestMessage());
            text += "result read: " + (result.IsSucceed ? "ok" : "failed") + (result.BinaryValue == null ? "" : " \"" + System.Text.Encoding.UTF8.GetString(result.BinaryValue) + "\"") + "\n";
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Verification tool CA (function 10006): the test mode read from the device (command 136, id 13103) saved into
        /// the DTM instance's dataset (SaveToDatasetRequestMessage, symbol id of 192's DatasetSymbolIdDictionary), and a
        /// verification result stored there (191's VerificationResultWriteRequestHandler). Input: test mode bytes (hex),
        /// result text.
        /// </summary>
        public static string VerificationToolCaDataset(Frame frame, string[] input)
        {
            UserInterfaceFunctionComponent ui;
            var function = OpenOnNewInstance(frame, 10006, input[0], out ui);
            var invokeId = ui.InvokeId;
            var text = string.Format("function {0}: {1}\n", 10006, function.GetType().FullName);
            var read = (AdvFunc.ReadParameterResponseMessage)Send(function, invokeId, new AdvFunc.ReadParameterRequestMessage { Parameters = new[] { "Test mode" }.ToList() });
            var value = read.IsSucceed ? read.Responses[0].Value : null;
            text += "read Test mode: " + (read.IsSucceed ? Show(value) : "failed") + "\n";
            var save = (AdvFunc.SaveToDatasetResponseMessage)Send(function, invokeId, new AdvFunc.SaveToDatasetRequestMessage { Parameters = new System.Collections.Generic.Dictionary<string, DataValue> { { "Test mode", value } } });
            text += "save: " + (save.IsSucceed ? "ok" : "failed") + string.Concat((save.Responses ?? new System.Collections.Generic.List<Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.SaveToDatasetResponseInfo>()).Select(r => ", " + r.Id + " -> " + r.SymbolId)) + "\n";
            var written = (Vf.VerificationResultWriteResponseMessage)Send(function, invokeId, new Vf.VerificationResultWriteRequestMessage { BinaryValue = System.Text.Encoding.UTF8.GetBytes(input[1]) });
            text += "result write: " + (written.IsSucceed ? "ok" : "failed") + "\n";
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// A new instance (the frame plays its revision dialog) online, with the given test mode bytes (hex) in the
        /// device (command 136, id 13103), and the function's user interface opened.
        /// </summary>
        private static IYDtmFunction OpenOnNewInstance(Frame frame, int functionId, string testMode, out UserInterfaceFunctionComponent ui)
        {
            frame.Device.SetHartData(136, Id(13103), Id(13103).Concat(testMode.Split('-').Select(b => Convert.ToByte(b, 16))).ToArray());
            frame.Start(DatasetState.DatasetCreate);
            frame.SelectDefaultRevision();
            frame.GoOnline();
            ui = frame.Open(functionId, new FrameUi());
            return (IYDtmFunction)Frame.Call(frame.Model.DtmFunctionsManager, "GetFunction", ui.InvokeId);
        }

        /// <summary>Sends a request as the AXG user interface (part 045) wraps it.</summary>
        private static AdvanceFunctionResponseMessage SendAxg(IYDtmFunction function, Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return ((AxgResponse)Frame.SendToFunction(function, new AxgRequest(invokeId, request))).Message;
        }

        private static string ReadAxg(IYDtmFunction function, Guid invokeId, System.Collections.Generic.List<string> names, out Vf.ReadParameterResponseMessage read)
        {
            read = (Vf.ReadParameterResponseMessage)SendAxg(function, invokeId, new Vf.ReadParameterRequestMessage { Parameters = names });
            var text = "read: " + (read.IsSucceed ? "ok" : "failed") + "\n";
            foreach (var parameter in read.ParameterDatas ?? new System.Collections.Generic.List<Welbetor.IA.VerificationTool.Datatypes.Parameters.VerificationToolParameter>())
            {
                text += parameter.ParameterName + ": " + Show(parameter.Value) + "\n";
            }
            return text;
        }

        /// <summary>The judgement by name (the enum gives several names to one value: Pass/Passed/Ok, Fail/Failed).</summary>
        private static string Judged(Welbetor.IA.VerificationTool.Datatypes.VerificationResults result)
        {
            return result == Welbetor.IA.VerificationTool.Datatypes.VerificationResults.Passed ? "passed"
                : result == Welbetor.IA.VerificationTool.Datatypes.VerificationResults.Failed ? "failed" : ((int)result).ToString();
        }

        private static string ReadVf(IYDtmFunction function, Guid invokeId, System.Collections.Generic.List<string> names)
        {
            var read = (Vf.ReadVFParameterResponseMessage)Send(function, invokeId, new Vf.ReadVFParameterRequestMessage { Parameters = names });
            var text = "read: " + (read.IsSucceed ? "ok" : "failed") + "\n";
            foreach (var response in read.Responses ?? new System.Collections.Generic.List<Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.ReadParameterResponseInfo>())
            {
                text += response.Id + ": " + Show(response.Value) + "\n";
            }
            return text;
        }

        /// <summary>
        /// SELVATRA verification (function 7201): the write protect state (command 140, id 20100) and the current user
        /// role (command 140, id 20210) as the device answers them, the verification PIN written to the device
        /// (command 180) and activation with a licence key. Input: write protect (0/1), current role, PIN, licence key.
        /// </summary>
        public static string SelvatraVerification(Frame frame, string[] input)
        {
            frame.Device.SetHartData(140, Id(20100), Id(20100).Concat(new[] { Convert.ToByte(input[0]) }).ToArray());
            frame.Device.SetHartData(140, Id(20210), Id(20210).Concat(new[] { Convert.ToByte(input[1]) }).ToArray());
            frame.Device.SettingCommands[180] = 2;
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7201, out ui);
            var invokeId = ui.InvokeId;
            var text = string.Format("function {0}: {1}\n", 7201, function.GetType().FullName);
            var protect = (AdvFunc.ReadWriteProtectResponseMessage)Send(function, invokeId, new AdvFunc.ReadWriteProtectRequestMessage());
            text += "write protect: " + (protect.IsSucceed ? (protect.IsProtected ? "on" : "off") : "failed") + "\n";
            var role = (SelvatraVf.ReadVerificationCurrentRoleResponseMessage)Send(function, invokeId, new SelvatraVf.ReadVerificationCurrentRoleRequestMessage());
            text += "current role: " + (role.IsSucceed ? role.CurrentRoleValue.ToString() : "failed") + "\n";
            var pin = (SelvatraVf.WriteVerificationPINResponseMessage)Send(function, invokeId, new SelvatraVf.WriteVerificationPINRequestMessage { PinCode = input[2] });
            byte[] sent;
            frame.Device.LastRequest.TryGetValue(180, out sent);
            text += string.Format("PIN: {0} (device got command 180 {1})\n", pin.IsSucceed ? "ok" : "failed", sent == null ? "(none)" : BitConverter.ToString(sent));
            text += Activate(function, invokeId, input.Length > 3 ? input[3] : "");
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// SELVATRA sensor prognosis (maintenance function 7204): reads the TLA (command 154, id 24014), writes a new
        /// one (command 155, which the device keeps as the answer of command 154) and reads it again, then reads the
        /// write protect state (command 140, id 20100). Input: the device's TLA, the new TLA.
        /// </summary>
        public static string SelvatraMaintenance(Frame frame, string[] input)
        {
            frame.Device.UsePairs(FieldDevice.Device.SelvatraPairs);
            frame.Device.SetHartData(154, Id(24014), Id(24014).Concat(Float(input[0])).ToArray());
            frame.Device.SetHartData(140, Id(20100), Id(20100).Concat(new byte[] { 0 }).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7204, out ui);
            var invokeId = ui.InvokeId;
            var text = string.Format("function {0}: {1}\n", 7204, function.GetType().FullName);
            var before = (Maintenance.ReadTLAResponseMessage)Send(function, invokeId, new Maintenance.ReadTLARequestMessage());
            text += "TLA: " + (before.IsSucceed ? before.TLAValue.ToString(CultureInfo.InvariantCulture) : "failed") + "\n";
            var write = (Maintenance.WriteTLAResponseMessage)Send(function, invokeId, new Maintenance.WriteTLARequestMessage { TLAValue = Convert.ToSingle(input[1], CultureInfo.InvariantCulture) });
            text += "write TLA: " + (write.IsSucceed ? "ok" : "failed") + "\n";
            var after = (Maintenance.ReadTLAResponseMessage)Send(function, invokeId, new Maintenance.ReadTLARequestMessage());
            text += "TLA: " + (after.IsSucceed ? after.TLAValue.ToString(CultureInfo.InvariantCulture) : "failed") + "\n";
            var protect = (AdvFunc.ReadWriteProtectResponseMessage)Send(function, invokeId, new AdvFunc.ReadWriteProtectRequestMessage());
            text += "write protect: " + (protect.IsSucceed ? (protect.IsProtected ? "on" : "off") : "failed") + "\n";
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>Sends a request as the advanced-function user interfaces of parts 194, 201 and 204 wrap it.</summary>
        private static AdvanceFunctionResponseMessage Send(IYDtmFunction function, Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return ((AdvFuncDtmResponseMessage)Frame.SendToFunction(function, new AdvFuncDtmRequestMessage(invokeId, request))).Message;
        }

        private static string Activate(IYDtmFunction function, Guid invokeId, string key)
        {
            var activate = (AdvFunc.ActivateResponseMessage)Send(function, invokeId, new AdvFunc.ActivateRequestMessage(invokeId, key));
            return "licence: " + (activate.IsActivated ? "activated" : "refused") + "\n";
        }

        /// <summary>A two-byte parameter id, most significant byte first, as the read-by-id commands send it.</summary>
        private static byte[] Id(int id)
        {
            return new[] { (byte)(id >> 8), (byte)id };
        }

        private static byte[] Float(string value)
        {
            return BitConverter.GetBytes(Convert.ToSingle(value, CultureInfo.InvariantCulture)).Reverse().ToArray();
        }

        private static string Error(Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.ParameterAccessError error, System.Collections.Generic.List<Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.WriteParameterResponseInfo> responses)
        {
            var errors = (responses ?? new System.Collections.Generic.List<Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.WriteParameterResponseInfo>())
                .Where(r => r.ErrorInfo != null).Select(r => r.Id + " " + r.ErrorInfo.Error);
            return "(" + string.Join(", ", new[] { error == null ? null : error.Error.ToString() }.Concat(errors).Where(e => e != null)) + ")";
        }

        private static string Show(DataValue value)
        {
            var bytes = value as BinaryByteArrayValue;
            if (bytes != null)
            {
                return bytes.Value == null ? "(no bytes)" : BitConverter.ToString(bytes.Value);
            }
            var entry = value == null ? null : value.Value as Fdt.Datatypes.EnumEntry;
            if (entry != null)
            {
                return entry.Index + (string.IsNullOrEmpty(entry.Label) ? "" : " " + entry.Label);
            }
            return value == null ? "(none)" : Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }
    }
}
