// Stand-in for the FDT frame application: the jobs of the service functions built on the DPharpTI service framework:
// the EJX HART service (add-on function 7101: DTM function of part 119, tables of part 184's user interface) and the
// EJX910 error log view (7102: part 185, tables of part 186), both part 179's BL over their embedded command table and
// part 182's user interface base over their embedded sheet tables. The service wizard of part 170 runs in WPF views,
// so the frame plays its pages over part 170's screen model: the start page asks the bus id, the uploading pages read
// the tables' parameters one request a name, the result page builds the output (ServiceOutput with the display or the
// CSV line factory) and the device information, and the frame plays the CSV file's save dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.DPharpTI.Service.Datatypes;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.ViewModel;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.DPharpTI.Service.Datatypes;

namespace FdtFrame.Jobs
{
    public static class DPharpTIServiceJobs
    {
        /// <summary>
        /// EJX HART service (7101): reads the display sheet (run times, write protection, the tag by symbol,
        /// the current error and records by command 231, the run times from device memory by command 238) and prints
        /// the output and device information as the result page shows them. Input: the device's data as
        /// address=bytes (device memory from the hex address) or command:request=answer (hex bytes), and "protect"
        /// for a write-protected device.
        /// </summary>
        public static string EjxService(Frame frame, string[] input)
        {
            return Display(frame, 7101, new Welbetor.IA.Dtm.EJX.Service.UI.HART.ServiceUIFunction(), input);
        }

        /// <summary>
        /// EJX910 error log view (7102): reads the error log (current error by command 230, records by command 229,
        /// run times from device memory) and prints it decoded with the alarm tables. Input as for EjxService.
        /// </summary>
        public static string Ejx910ErrorLogView(Frame frame, string[] input)
        {
            return Display(frame, 7102, new Welbetor.IA.Dtm.EJX910.ErrorLogView.UI.HART.ServiceUIFunction(), input);
        }

        /// <summary>
        /// EJX HART service (7101), save to CSV: reads the display and the service sheet (as the result page's save
        /// does), writes the output with the service parameters in CSV form to the file and prints it. Input: the file,
        /// then as for EjxService.
        /// </summary>
        public static string EjxServiceCsv(Frame frame, string[] input)
        {
            string text;
            var output = Read(frame, 7101, new Welbetor.IA.Dtm.EJX.Service.UI.HART.ServiceUIFunction(), input.Skip(1), true, out text);
            if (output == null)
            {
                return text;
            }
            var csv = new ServiceOutputCreater(output.Variables.OutputFormatWithServiceParameters, new OutputLineCSVFactory(output)).CreateOutput();
            System.IO.File.WriteAllText(input[0], csv, Encoding.GetEncoding("utf-8"));
            return text + "saved " + input[0] + ":\n" + System.IO.File.ReadAllText(input[0]).Replace("\r\n", "\n");
        }

        private static string Display(Frame frame, int functionId, object uiFunction, string[] input)
        {
            string text;
            var output = Read(frame, functionId, uiFunction, input, false, out text);
            if (output == null)
            {
                return text;
            }
            var view = new ServiceOutputViewModel();
            view.Update(output);
            var info = new DeviceInfoViewModel();
            info.Update(output);
            text += view.OutputMessage.Replace("\r\n", "\n");
            text += string.Format("device information: {0} {1}; write lock {2}\n", info.HeaderItem.Label, info.HeaderItem.Value, info.WriteLock);
            foreach (var item in info.Items)
            {
                text += string.Format("  {0}: {1}\n", item.Label, item.Value);
            }
            return text;
        }

        /// <summary>
        /// Takes the tables as the user interface function hands them to the wizard (part 182's GetServiceVariables),
        /// opens the function online, asks the bus id and reads each parameter of the display sheet (and of the service
        /// sheet), one ReadParameterRequest a name, as the uploading pages do; then builds the output. Null when a read
        /// fails (the text says where).
        /// </summary>
        private static ServiceOutput Read(Frame frame, int functionId, object uiFunction, IEnumerable<string> input, bool withServiceSheet, out string text)
        {
            var data = input.ToList();
            frame.Device.WriteProtected = data.Remove("protect");
            foreach (var cell in data.Where(d => d.Contains(":")))
            {
                var answer = cell.Split('=');
                frame.Device.SetHartData(Convert.ToInt32(answer[0].Split(':')[0]), DrsServiceJobs.Hex(answer[0].Split(':')[1]), DrsServiceJobs.Hex(answer[1]));
            }
            ServiceJobs.StoreMemory(frame, data.Where(d => !d.Contains(":")));
            var variables = (ServiceVariables)Frame.Call(uiFunction, "GetServiceVariables");
            var names = variables.GetAllParameterNames();
            if (withServiceSheet)
            {
                names = names.Union(variables.GetServiceParameterNames()).ToList();
            }
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(functionId, out ui);
            variables.Fieldbus = ((GetBusIdResponseMessage)Send(function, ui.InvokeId, new GetBusIdRequestMessage())).BusId;
            text = string.Format("function {0}: {1}\nbus id: {2}\n", functionId, function.GetType().FullName, variables.Fieldbus);
            var values = new Dictionary<string, DataValue>();
            foreach (var name in names)
            {
                var read = (ReadParameterResponseMessage)Send(function, ui.InvokeId, new ReadParameterRequestMessage { Parameters = new List<string> { name } });
                var value = read.IsSucceed && read.Responses != null ? read.Responses.Single().Value : null;
                text += string.Format("read {0}: {1}\n", name, Show(value));
                if (value == null)
                {
                    frame.CloseFunction(ui);
                    return null;
                }
                values.Add(name, value);
            }
            frame.CloseFunction(ui);
            var output = new ServiceOutput { ParameterReadedTime = DateTime.Now };
            output.Initialize(variables, values);
            return output;
        }

        private static string Show(DataValue value)
        {
            var bytes = value as BinaryByteArrayValue;
            var text = value as StringValue;
            return value == null ? "failed" : bytes != null ? Program.Hex(bytes.Value) : text != null ? text.Value : value.ToString();
        }

        /// <summary>Sends a request as part 182's user interface wraps it (ServiceDtmRequestMessage) and unwraps the answer.</summary>
        private static AdvanceFunctionResponseMessage Send(IYDtmFunction function, Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return ((ServiceDtmResponseMessage)Frame.SendToFunction(function, new ServiceDtmRequestMessage(invokeId, request))).Message;
        }
    }
}
