// Stand-in for the FDT frame application: the jobs of the SELVATRA maintenance functions (frequency analyzer 7203,
// waveform monitor 7202, sensor prognosis 7204: the DTM functions of part 199 with the message handlers of 198/199
// over the HART parameter and command tables of part 195), of the SELVATRA advanced-function handlers of part 195
// (write protect, service mode) and of the FF face of the SELVATRA advanced functions (part 196). The HART jobs open
// the function online, load the device stand-in with the answers of the commands the handlers send and hand the
// function the requests its user interface sends (AdvFuncDtmRequestMessage, as part 201 wraps them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using AdvFunc = Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Maintenance = Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.FF.Functions;

namespace FdtFrame.Jobs
{
    public static class SelvatraJobs
    {
        /// <summary>
        /// Frequency analyzer (7203): latches the signal (writes "Latch exe" = 1, command 141 id 11000) and reads the
        /// latched signal strength: the bands (command 216) and the amplitudes a, b, c and njls of the nine groups from
        /// the basic band on (command 219, index 0..2, 2 bytes each); the handler spreads them over the 18 sub-bands.
        /// Input: basic band, max band, then the amplitudes a b c njls of group 0, 1, ... (missing ones are 0).
        /// </summary>
        public static string SelvatraFrequencyAnalyzer(Frame frame, string[] input)
        {
            frame.Device.UsePairs(FieldDevice.Device.SelvatraPairs);
            frame.Device.SetHartData(140, Id(11000), Id(11000).Concat(new byte[] { 0 }).ToArray());
            var bands = new byte[24];
            bands[20] = Convert.ToByte(input[0]);
            bands[21] = Convert.ToByte(input[1]);
            frame.Device.SetHartData(216, new byte[0], bands);
            var amplitudes = input.Skip(2).Select(a => Convert.ToUInt16(a)).Concat(Enumerable.Repeat((ushort)0, 36)).Take(36).ToArray();
            for (byte index = 0; index < 3; index++)
            {
                var data = new[] { index }.Concat(amplitudes.Skip(index * 12).Take(12).SelectMany(a => new[] { (byte)(a >> 8), (byte)a })).ToArray();
                frame.Device.SetHartData(219, new[] { index }, data);
            }
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7203, out ui);
            var text = string.Format("function {0}: {1}\n", 7203, function.GetType().FullName);
            var latch = (Maintenance.WriteLatchExecuteResponseMessage)Send(function, ui.InvokeId, new Maintenance.WriteLatchExecuteRequestMessage());
            byte[] latched;
            frame.Device.Hart(140, Id(11000), out latched);
            text += string.Format("latch: {0} (device answers Latch exe with {1})\n", latch.IsSucceed ? "ok" : "failed", Program.Hex(latched));
            var read = (Maintenance.ReadSignalStrengthDataResponseMessage)Send(function, ui.InvokeId, new Maintenance.ReadSignalStrengthDataRequestMessage());
            text += "signal strength: " + (read.IsSucceed ? "ok" : "failed") + "\n";
            if (read.IsSucceed)
            {
                text += string.Format("basic band {0}, max band {1}\n", read.MaxBand.LatchBasicBand, read.MaxBand.LatchMaxBand);
                text += read.SignalStrenthData.Length + " sub-bands, with signal:\n";
                foreach (var band in read.SignalStrenthData.Where(b => b.SiganlA + b.SiganlB + b.SiganlC + b.NJLS != 0))
                {
                    text += string.Format("sub-band {0} ({1}): {2} {3} {4} {5}\n", band.SubBand, band.Frequency, band.SiganlA, band.SiganlB, band.SiganlC, band.NJLS);
                }
            }
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Waveform monitor (7202): reads the latched sampling frequency (command 216), the TP2 wave (command 217, index
        /// 0..4: ten blocks of 16 signed bytes) and the P wave (command 218: ten 16-bit words, one pulse bit per sample).
        /// Input: sampling frequency, the P word of every block, then the TP2 samples (-128..127; missing ones are 0).
        /// </summary>
        public static string SelvatraWaveformMonitor(Frame frame, string[] input)
        {
            var sensor = new byte[24];
            Array.Copy(Float(input[0]), 0, sensor, 8, 4);
            frame.Device.SetHartData(216, new byte[0], sensor);
            var tp2 = input.Skip(2).Select(s => (byte)Convert.ToSByte(s)).Concat(new byte[160]).Take(160).ToArray();
            for (byte index = 0; index < 5; index++)
            {
                frame.Device.SetHartData(217, new[] { index }, new[] { index }.Concat(tp2.Skip(index * 32).Take(32)).ToArray());
            }
            var word = Convert.ToUInt16(input[1]);
            frame.Device.SetHartData(218, new byte[0], Enumerable.Range(0, 10).SelectMany(i => new[] { (byte)(word >> 8), (byte)word }).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7202, out ui);
            var text = string.Format("function {0}: {1}\n", 7202, function.GetType().FullName);
            var read = (Maintenance.ReadTP2AndPWaveDatasResponseMessage)Send(function, ui.InvokeId, new Maintenance.ReadTP2AndPWaveDatasRequestMessage());
            text += "wave data: " + (read.IsSucceed ? "ok" : "failed") + "\n";
            if (read.IsSucceed)
            {
                text += "sampling frequency: " + read.LatchSamplingFrequency.ToString(CultureInfo.InvariantCulture) + "\n";
                text += string.Format("TP2: {0} samples, min {1}, max {2}, first: {3}\n", read.TP2Wave.Count, read.TP2Wave.Min(), read.TP2Wave.Max(), string.Join(" ", read.TP2Wave.Take(16)));
                text += string.Format("P: {0} samples, {1} pulses, first: {2}\n", read.PWave.Count, read.PWave.Count(p => p == 1), string.Join("", read.PWave.Take(16)));
            }
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Sensor prognosis logging data (7204): the logging data coefficient (command 213) and the 160 logged values
        /// (command 214, index 0..4: ten blocks of 16 bytes). Input: coefficient, then the logged values (0..255; missing
        /// ones are 0).
        /// </summary>
        public static string SelvatraLoggingData(Frame frame, string[] input)
        {
            var info = new byte[28];
            Array.Copy(Float(input[0]), 0, info, 20, 4);
            frame.Device.SetHartData(213, new byte[0], info);
            var logged = input.Skip(1).Select(v => Convert.ToByte(v)).Concat(new byte[160]).Take(160).ToArray();
            for (byte index = 0; index < 5; index++)
            {
                frame.Device.SetHartData(214, new[] { index }, new[] { index }.Concat(logged.Skip(index * 32).Take(32)).ToArray());
            }
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7204, out ui);
            var text = string.Format("function {0}: {1}\n", 7204, function.GetType().FullName);
            var read = (Maintenance.ReadLoggingDataResponseMessage)Send(function, ui.InvokeId, new Maintenance.ReadLoggingDataRequestMessage());
            text += "logging data: " + (read.IsSucceed ? "ok" : "failed") + "\n";
            if (read.IsSucceed)
            {
                text += "coefficient: " + read.LoggingDataCoef.ToString(CultureInfo.InvariantCulture) + "\n";
                var last = read.LoggindDatas.FindLastIndex(v => v != 0);
                text += string.Format("{0} values: {1}{2}\n", read.LoggindDatas.Count, string.Join(" ", read.LoggindDatas.Take(last + 1)), last + 1 < read.LoggindDatas.Count ? " (then 0)" : "");
            }
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// The SELVATRA advanced-function handlers of part 195 as the maintenance user interfaces use them (frequency
        /// analyzer 7203): the write protect state (command 140, id 20100), release with the password ("Enable write",
        /// command 250, 8 characters packed ASCII), entering service mode and leaving it for a user role ("Service
        /// Mode", command 186, the mode code). Input: write protect (0/1), password, user role (None, Maintenance,
        /// Service).
        /// </summary>
        public static string SelvatraWriteProtect(Frame frame, string[] input)
        {
            frame.Device.SetHartData(140, Id(20100), Id(20100).Concat(new[] { Convert.ToByte(input[0]) }).ToArray());
            frame.Device.SettingCommands[250] = 6;
            frame.Device.SettingCommands[186] = 2;
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7203, out ui);
            var id = ui.InvokeId;
            var text = string.Format("function {0}: {1}\n", 7203, function.GetType().FullName);
            var protect = (AdvFunc.ReadWriteProtectResponseMessage)Send(function, id, new AdvFunc.ReadWriteProtectRequestMessage());
            text += "write protect: " + (protect.IsSucceed ? (protect.IsProtected ? "on" : "off") : "failed") + "\n";
            var release = (AdvFunc.AdvFuncResponseMessage)Send(function, id, new AdvFunc.ReleaseWriteProtectRequestMessage { Password = input[1] });
            text += string.Format("release: {0} (device got command 250 \"{1}\")\n", release.IsSucceed ? "ok" : "failed", Sent(frame, 250, b => FieldDevice.Device.Unpack(b, 6)));
            var enter = (AdvFunc.EnterServiceModeResponseMessage)Send(function, id, new AdvFunc.EnterServiceModeRequestMessage());
            text += string.Format("enter service mode: {0} (device got command 186 {1})\n", enter.IsSucceed ? "ok" : "failed", Sent(frame, 186, Program.Hex));
            var role = (Welbetor.IA.Device.AdvFunc.Datatypes.UserRoles)Enum.Parse(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.UserRoles), input[2]);
            var leave = (AdvFunc.AdvFuncResponseMessage)Send(function, id, new AdvFunc.LeaveServiceModeRequestMessage { UserRole = role });
            text += string.Format("leave service mode as {0}: {1} (device got command 186 {2})\n", input[2], leave.IsSucceed ? "ok" : "failed", Sent(frame, 186, Program.Hex));
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// The FF face of the SELVATRA advanced functions (part 196): the host adaptor that the FF function controllers
        /// hand their screens (AdvanceFunctionAdaptor, over CommInterface of part 075) writes an FF parameter of the
        /// device stand-in and reads it back, as a screen does, and gives the device tag. The controllers themselves
        /// (FunctionController: a UserControl field) and the screens they load (Welbetor.IA.Dtm.YEW.AdvFunc.FF.dll, in no
        /// part) do not run here. Input: block tag, parameter name, element name ("" for the whole parameter), value
        /// (hex bytes, e.g. 04-D2).
        /// </summary>
        public static string SelvatraFf(Frame frame, string[] input)
        {
            var value = input[3].Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
            frame.Device.Define(input[0], input[1], input[2], new byte[value.Length]);
            CommInterface.SetDevice(frame.Device);
            var adaptor = new AdvanceFunctionAdaptor();
            var text = "device tag: " + adaptor.DeviceTag + "\n";
            var parameter = new Welbetor.IA.AdvFunc.FF.Interfaces.ParameterInfo { BlockTag = input[0], ParameterName = input[1], ElementName = input[2] };
            var write = adaptor.WriteDeviceData(parameter, value, (short)value.Length);
            text += string.Format("write {0}.{1}: result {2}\n", input[0], input[1], write.ResultCode);
            var read = adaptor.ReadDeviceData(parameter);
            text += string.Format("read {0}.{1}: result {2}, {3}\n", input[0], input[1], read.ResultCode, read.ResultCode == 0 ? Program.Hex(read.Data.Take(read.DataLength).ToArray()) : "(none)");
            CommInterface.SetDevice(null);
            return text;
        }

        /// <summary>Sends a request as the advanced-function user interfaces of parts 201 and 204 wrap it.</summary>
        private static AdvanceFunctionResponseMessage Send(IYDtmFunction function, Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return ((AdvFuncDtmResponseMessage)Frame.SendToFunction(function, new AdvFuncDtmRequestMessage(invokeId, request))).Message;
        }

        private static string Sent(Frame frame, int command, Func<byte[], string> show)
        {
            byte[] sent;
            return frame.Device.LastRequest.TryGetValue(command, out sent) ? show(sent) : "(none)";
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
    }
}
