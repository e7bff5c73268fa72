// Stand-in for the FDT frame application: the jobs of the verification tool (AXG: part 010, add-on function 10001 of
// AFP.config, the id of part 045's user interface; CA: part 192 over 191/193, function 10006 of part 194) and of the
// SELVATRA advanced functions (verification: part 203 over 195/202, function 7201 of part 204; maintenance: part 199
// over 195/198, function 7204 of part 201). Each job opens the function online and hands it requests through the frame.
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
                return BitConverter.ToString(bytes.Value);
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
