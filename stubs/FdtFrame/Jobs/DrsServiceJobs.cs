// Stand-in for the FDT frame application: the jobs of the DRS service functions (part 069, add-on functions 8001 and
// 8002 of AFP.config, the ids of part 102's user interfaces) and of the advanced-function framework's way to the device:
// a device advanced function (part 175's AdvFunctionBaseBL) reads and writes device parameters through its HART
// parameter accessor (176), the HART parameter access (173), the function adaptor's device data access (103) and the
// HART channel. The functions reach the device through the device model's dispatcher (see Frame.ServeMessageBoxEnums).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.DRS.Service.Datatypes.Messages;
using AdvFunc = Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace FdtFrame.Jobs
{
    public static class DrsServiceJobs
    {
        /// <summary>
        /// DRS service 1 or 2 (function 8001 or 8002): reads the named service parameters from the device
        /// (ReadParameterRequest; the function's parameter table names the command of each), then takes their values
        /// (GetParameterValueRequest). Input: the function id, then the device's data: address=bytes (memory from the
        /// address, decimal, read by command 238) or command:request=answer (hex bytes, e.g. 177:00=00-41-42), then the
        /// parameter names.
        /// </summary>
        public static string DrsService(Frame frame, string[] input)
        {
            foreach (var data in input.Skip(1).Where(i => i.Contains("=")))
            {
                string key = data.Split('=')[0];
                var bytes = Hex(data.Split('=')[1]);
                if (key.Contains(":"))
                {
                    frame.Device.SetHartData(Convert.ToInt32(key.Split(':')[0]), Hex(key.Split(':')[1]), bytes);
                    continue;
                }
                for (int i = 0; i < bytes.Length; i++)
                {
                    frame.Device.Memory[Convert.ToUInt32(key) + (uint)i] = bytes[i];
                }
            }
            var names = input.Skip(1).Where(i => !i.Contains("=")).ToList();
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(Convert.ToInt32(input[0]), out ui);
            var read = (ReadParameterResponseMessage)Send(function, ui.InvokeId, new ReadParameterRequestMessage { Parameters = names });
            var values = (GetParameterValueResponseMessage)Send(function, ui.InvokeId, new GetParameterValueRequestMessage { Parameters = names });
            var text = string.Format("function {0}: {1}\nread: {2}\n", input[0], function.GetType().FullName, read.IsSucceed ? "ok" : "failed");
            foreach (var value in values.Values)
            {
                var bytes = value.Value as BinaryByteArrayValue;
                text += string.Format("{0}: {1}\n", value.Name, !value.isValid ? "(none)" : bytes != null ? BitConverter.ToString(bytes.Value) : Convert.ToString(value.Value.Value, CultureInfo.InvariantCulture));
            }
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// DRS service memory read (ReadMemoryRequest, command 238; the function turns the bytes around into host
        /// order). Input: the function id, the address (decimal), the length, the device memory from the address (hex).
        /// </summary>
        public static string DrsMemory(Frame frame, string[] input)
        {
            uint address = Convert.ToUInt32(input[1]);
            var bytes = input.Length > 3 ? Hex(input[3]) : new byte[0];
            for (int i = 0; i < bytes.Length; i++)
            {
                frame.Device.Memory[address + (uint)i] = bytes[i];
            }
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(Convert.ToInt32(input[0]), out ui);
            var response = (ReadMemoryResponseMessage)Send(function, ui.InvokeId, new ReadMemoryRequestMessage { Address = address, Length = Convert.ToUInt32(input[2]) });
            var text = string.Format("function {0}: {1}\n", input[0], function.GetType().FullName);
            text += string.Format("read memory {0}, {1} bytes: {2}\n", address, input[2], response.IsSucceed ? BitConverter.ToString(response.Data) : "failed");
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// DRS service: clears the recover count (ClearRecoverCountRequest: command 226 with one zero byte). The
        /// device takes command 226 as a setting command of one byte. Input: the function id.
        /// </summary>
        public static string DrsClearRecoverCount(Frame frame, string[] input)
        {
            frame.Device.SettingCommands[226] = 1;
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(Convert.ToInt32(input[0]), out ui);
            var response = (ClearRecoverCountResponseMessage)Send(function, ui.InvokeId, new ClearRecoverCountRequestMessage());
            byte[] sent;
            frame.Device.LastRequest.TryGetValue(226, out sent);
            var text = string.Format("function {0}: {1}\n", input[0], function.GetType().FullName);
            text += string.Format("clear recover count: {0} (device got command 226 {1})\n", response.IsSucceed ? "ok" : "failed", sent == null ? "(none)" : BitConverter.ToString(sent));
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// The framework's round trip to the device: the request of a device advanced function's user interface
        /// (AdvFunctionBaseUI wraps it in an AdvFuncDtmRequestMessage) reaches the DTM function (AdvFunctionBaseBL,
        /// here the SELVATRA waveform monitor 7202), whose generic handlers (part 175) read and write the parameter
        /// "TLA" through the HART parameter accessor (176) and the HART parameter access (173): command 154 reads it by
        /// parameter id 24014, command 155 writes it (the device keeps the written value as the answer of 154). Input:
        /// the device's TLA, the TLA to write.
        /// </summary>
        public static string AdvFunctionHart(Frame frame, string[] input)
        {
            var id = new byte[] { 24014 >> 8, 24014 & 0xFF };
            frame.Device.UsePairs(FieldDevice.Device.SelvatraPairs);
            frame.Device.SetHartData(154, id, id.Concat(Float(Convert.ToSingle(input[0], CultureInfo.InvariantCulture))).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7202, out ui);
            var text = string.Format("function {0}: {1}\n", 7202, function.GetType().FullName);
            text += ReadTla(function, ui.InvokeId);
            var value = new BinaryByteArrayValue(BitConverter.GetBytes(Convert.ToSingle(input[1], CultureInfo.InvariantCulture)));
            var write = (AdvFunc.WriteParameterResponseMessage)SendAdvFunc(function, ui.InvokeId, new AdvFunc.WriteParameterRequestMessage { Parameters = new Dictionary<string, DataValue> { { "TLA", value } } });
            byte[] sent;
            frame.Device.Hart(154, id, out sent);
            text += string.Format("write TLA: {0} (device answers command 154 with {1})\n", write.IsSucceed ? "ok" : "failed", sent == null ? "(none)" : BitConverter.ToString(sent));
            text += ReadTla(function, ui.InvokeId);
            frame.CloseFunction(ui);
            return text;
        }

        private static string ReadTla(IYDtmFunction function, Guid invokeId)
        {
            var read = (AdvFunc.ReadParameterResponseMessage)SendAdvFunc(function, invokeId, new AdvFunc.ReadParameterRequestMessage { Parameters = new List<string> { "TLA" } });
            var bytes = read.Responses == null ? null : read.Responses[0].Value as BinaryByteArrayValue;
            return "read TLA: " + (read.IsSucceed && bytes != null ? BitConverter.ToSingle(bytes.Value, 0).ToString(CultureInfo.InvariantCulture) : "failed") + "\n";
        }

        /// <summary>Sends a request as part 102's user interface wraps it (DRSServiceDtmRequestMessage).</summary>
        private static AdvanceFunctionResponseMessage Send(IYDtmFunction function, Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return ((DRSServiceDtmResponseMessage)Frame.SendToFunction(function, new DRSServiceDtmRequestMessage(invokeId, request))).ResponseMessage;
        }

        /// <summary>Sends a request as part 178's AdvFunctionBaseUI wraps it (AdvFuncDtmRequestMessage of part 177).</summary>
        private static AdvanceFunctionResponseMessage SendAdvFunc(IYDtmFunction function, Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return ((Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmResponseMessage)Frame.SendToFunction(function, new Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage(invokeId, request))).Message;
        }

        internal static byte[] Hex(string text)
        {
            return text.Length == 0 ? new byte[0] : text.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
        }

        private static byte[] Float(float value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }
    }
}
