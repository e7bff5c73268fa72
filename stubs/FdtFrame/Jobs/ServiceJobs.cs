// Stand-in for the FDT frame application: the jobs of the EJX910 HART service functions (part 017: add-on functions
// 9001, 9002 and 9004 of AFP.config, the ids of part 070's user interfaces), which read the service parameters from
// the device memory (command 238) and from the device-specific commands, read memory and clear the recover count, and
// the error log of service 1 (part 099's screen model, decoded with part 105's error record tables).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;
using Welbetor.IA.EJX910.Service.UI.ViewModel;
using Ejx910Request = Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages.AdvancedFunctionDtmRequestMessage;
using Ejx910Response = Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages.AdvancedFunctionDtmResponseMessage;

namespace FdtFrame.Jobs
{
    public static class ServiceJobs
    {
        /// <summary>
        /// Service 1 (function 9001): reads the named service parameters, which the device keeps in its memory (command
        /// 238; the function turns the stored bytes, least significant first, around). Input: device memory as
        /// address=bytes (hex, e.g. 200260=10-0E-00-00, from that address on), then the parameter names.
        /// </summary>
        public static string Ejx910Service1(Frame frame, string[] input)
        {
            StoreMemory(frame, input);
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(9001, out ui);
            var invokeId = ui.InvokeId;
            var text = Header(function, invokeId, 9001);
            text += Read(function, invokeId, input.Where(i => !i.Contains("=")).ToList(), v => Program.Hex(v) + " (" + v.Aggregate(0UL, (n, b) => n << 8 | b) + ")");
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Service 2 (function 9002): reads the serial number (command 177, packed ASCII) and style number (command 178)
        /// that the device answers, reads device memory (command 238) and clears the recover count (command 225).
        /// Input: serial number, style number, memory address (hex), then the memory bytes (hex) from that address.
        /// </summary>
        public static string Ejx910Service2(Frame frame, string[] input)
        {
            frame.Device.SetHartData(177, new byte[1], FieldDevice.Device.Pack(input[0], 16).Concat(new byte[12]).ToArray());
            var cmd178 = new byte[25];
            BitConverter.GetBytes(Convert.ToUInt32(input[1])).Reverse().ToArray().CopyTo(cmd178, 21);
            frame.Device.SetHartData(178, new byte[1], cmd178);
            uint address = Convert.ToUInt32(input[2], 16);
            for (int i = 3; i < input.Length; i++)
            {
                frame.Device.Memory[address + (uint)(i - 3)] = Convert.ToByte(input[i], 16);
            }
            frame.Device.SettingCommands[225] = 1;
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(9002, out ui);
            var invokeId = ui.InvokeId;
            var text = Header(function, invokeId, 9002);
            text += Read(function, invokeId, new List<string> { "Serial_No", "Style_No" }, v => Program.Hex(v) + " (" + v.Aggregate(0UL, (n, b) => n << 8 | b) + ")");
            var memory = (ReadMemoryResponseMessage)Send(function, invokeId, new ReadMemoryRequestMessage { Address = address, Length = (uint)(input.Length - 3) });
            text += string.Format("memory {0:X6} ({1} bytes): {2} {3}\n", address, input.Length - 3, memory.IsSucceed ? "ok" : "failed", Program.Hex(memory.Data));
            var clear = (ClearRecoverCountResponseMessage)Send(function, invokeId, new ClearRecoverCountRequestMessage());
            byte[] sent;
            frame.Device.LastRequest.TryGetValue(225, out sent);
            text += string.Format("clear recover count: {0} (device got command 225 {1})\n", clear.IsSucceed ? "ok" : "failed", Program.Hex(sent));
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Service 2 of the second generation (function 9004): reads flow coefficients 19 and 20, which the device
        /// answers to command 198 with table code 18. Input: the two coefficients.
        /// </summary>
        public static string Ejx910Service2Gen2(Frame frame, string[] input)
        {
            var table = new List<byte> { 18 };
            foreach (var value in input.Take(2))
            {
                table.AddRange(BitConverter.GetBytes(Convert.ToSingle(value, CultureInfo.InvariantCulture)).Reverse());
            }
            frame.Device.SetHartData(198, new byte[] { 18 }, table.Concat(new byte[16]).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(9004, out ui);
            var invokeId = ui.InvokeId;
            var text = Header(function, invokeId, 9004);
            text += Read(function, invokeId, new List<string> { "Flow_Coefficient_19", "Flow_Coefficient_20" },
                v => Program.Hex(v) + " (" + BitConverter.ToSingle(v.Reverse().ToArray(), 0).ToString(CultureInfo.InvariantCulture) + ")");
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Error log of service 1 (function 9001): the screen model of part 099 (Service1ViewModel) reads its error log
        /// variables as its read does (bus id, read, values: the current error by command 230, run times, error record
        /// point, the eight records A/B and eight intervals from the device memory by command 238), takes the answers
        /// (ApplyReadResponses) and builds its report; the job prints the report's error record section, whose records
        /// part 105's ErrorRecordDecoder decodes (record 1 = the slot after the record point). Input: the current error
        /// (8 bytes hex, word A first), then device memory as address=bytes (hex, least significant first).
        /// </summary>
        public static string Ejx910ErrorLog(Frame frame, string[] input)
        {
            frame.Device.SetHartData(230, new byte[1], Enumerable.Range(0, 8).Select(i => Convert.ToByte(input[0].Substring(2 * i, 2), 16)).ToArray());
            StoreMemory(frame, input.Skip(1));
            var model = new Service1ViewModel();
            var variables = model.Variables;
            var names = variables.CurrentErrorParameters.Values.Select(v => v.Error.VariableName)
                .Concat(new[] { "ErrRec Point", "Runtime", "Runtime@Error(latest)" }.Select(k => variables.DecodeDataVariables[k].Parameter.VariableName))
                .Concat(variables.ErrorRecordParameters.Values.SelectMany(v => new[] { v.RecordA.VariableName, v.RecordB.VariableName }))
                .Concat(variables.IntervalParameters.Values.Select(v => v.Parameter.VariableName)).ToList();
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(9001, out ui);
            var responses = new List<AdvanceFunctionRequestMessage> { new GetBusIdRequestMessage(), new ReadParameterRequestMessage { Parameters = names }, new GetParameterValueRequestMessage { Parameters = names } }
                .Select(request => Send(function, ui.InvokeId, request)).ToList();
            frame.CloseFunction(ui);
            if (!model.ApplyReadResponses(responses))
            {
                return "read: failed\n";
            }
            var report = model.ServiceOutput.Replace("\r\n", "\n");
            int start = report.IndexOf("------------Error Record");
            return report.Substring(start, report.IndexOf("\n\n", start) + 1 - start);
        }

        /// <summary>Stores the cells given as address=bytes (hex) in the device memory, from that address on.</summary>
        internal static void StoreMemory(Frame frame, IEnumerable<string> input)
        {
            foreach (var cell in input.Where(i => i.Contains("=")))
            {
                uint address = Convert.ToUInt32(cell.Split('=')[0], 16);
                string bytes = cell.Split('=')[1].Replace("-", "");
                for (int i = 0; i < bytes.Length / 2; i++)
                {
                    frame.Device.Memory[address + (uint)i] = Convert.ToByte(bytes.Substring(2 * i, 2), 16);
                }
            }
        }

        private static AdvanceFunctionResponseMessage Send(IYDtmFunction function, Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return ((Ejx910Response)Frame.SendToFunction(function, new Ejx910Request(invokeId, request))).Message;
        }

        private static string Header(IYDtmFunction function, Guid invokeId, int functionId)
        {
            var busId = (GetBusIdResponseMessage)Send(function, invokeId, new GetBusIdRequestMessage());
            return string.Format("function {0}: {1}\nbus id: {2}\n", functionId, function.GetType().FullName, busId.BusId);
        }

        /// <summary>Reads the parameters from the device (ReadParameterRequest), then takes their values (GetParameterValueRequest).</summary>
        private static string Read(IYDtmFunction function, Guid invokeId, List<string> names, Func<byte[], string> show)
        {
            var read = (ReadParameterResponseMessage)Send(function, invokeId, new ReadParameterRequestMessage { Parameters = names });
            var values = (GetParameterValueResponseMessage)Send(function, invokeId, new GetParameterValueRequestMessage { Parameters = names });
            var text = "read: " + (read.IsSucceed ? "ok" : "failed" + (read.ErrorInfo == null ? "" : " (" + read.ErrorInfo.ErrorType + ")")) + "\n";
            foreach (var value in values.Values)
            {
                var bytes = value.Value as BinaryByteArrayValue;
                var str = value.Value as StringValue;
                text += value.Parameter.ID + ": " + (bytes != null ? show(bytes.Value) : str != null ? str.Value : "(none)") + "\n";
            }
            return text;
        }
    }
}
