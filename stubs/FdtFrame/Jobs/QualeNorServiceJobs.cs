// Stand-in for the FDT frame application: the QualeNor service screens (functions 1000 and 1001, part 140's
// Service1View/Service2View over the device model that their view models load by name from Config\HART\Service, part
// 008 for EJA) and the TC user table (function 11, part 142's TCUserTableViewModel over the model part that it loads by
// name beside part 142, part 109 for YTA710), run on the frame's device as their screens run them. The frame plays the
// views (WPF): it creates the view models, hands them its function window (FrameCommunicateFunction) or connects the FF
// device (CommInterface), presses their buttons and prints what the screens show. The service functions open behind
// the service password (part 015's ServiceSecurity, which stays in force): the jobs begin where it has been accepted.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Fdt.Dtm;
using Welbetor.Dtm.QualeNor.Service;

namespace FdtFrame.Jobs
{
    public static class QualeNorServiceJobs
    {
        /// <summary>
        /// Service 1 as Service1View runs it: LoadAsm with the product name (111's screen cuts it from the device's
        /// model name), the read on a worker (ReadParameters: each command of the model, command 238 for each memory
        /// cell), then DisplayServiceInfo: the decoded data and the upload list. The device answers each command the
        /// model names (zeros unless given). Input: the product name (EJA), then device data as cmd=hex answer bytes
        /// (decimal command) or address=hex bytes (device memory, six hex digits, least significant byte first).
        /// </summary>
        public static string QualeNorService1(Frame frame, string[] input)
        {
            var window = Open(frame, DeviceDtm.Dtm.KnownFunctions.WpfService1Function.Id);
            var viewModel = new Service1ViewModel { MainWindow = window };
            viewModel.PopulateDatas(new ParameterInfoList());
            if (!viewModel.LoadAsm(input[0]))
                return Close(frame, "model " + input[0] + ": not supported\n");
            Answer(frame, viewModel.CommDataList, input.Skip(1));
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            viewModel.ReadParameters(worker);
            viewModel.DisplayServiceInfo();
            var text = string.Format("{0}: {1} of {2} read\n", viewModel.DeviceName, viewModel.ProgressBarCounter, viewModel.BarMaximum);
            return Close(frame, text + string.Join("\n", viewModel.OutputMessage.Replace("\r\n", "\n").Split('\n').Skip(1)));
        }

        /// <summary>
        /// Service 2 as Service2View runs it: LoadAsm, the first read of all parameters (InitReadParameters), then the
        /// buttons: recover count clear (command 226, then the count read again by 225) and read memory with the
        /// address and length typed (the view model refuses a length outside 1 to 4 and sends nothing). The view
        /// model's reads run on its workers; the frame waits for their answers. Input: the product name (EJA), the
        /// memory address (hex) and length to read, then device data as for QualeNorService1.
        /// </summary>
        public static string QualeNorService2(Frame frame, string[] input)
        {
            var window = Open(frame, DeviceDtm.Dtm.KnownFunctions.WpfService2Function.Id);
            var viewModel = new Service2ViewModel { MainWindow = window };
            viewModel.PopulateParamList(new ParameterInfoList());
            if (!viewModel.LoadAsm(input[0]))
                return Close(frame, "model " + input[0] + ": not supported\n");
            Answer(frame, viewModel.CommDataList, input.Skip(3));
            frame.Device.ClearCommands[226] = (225, 0);
            var recover = viewModel.ParamInfoList.GetItemByID("recover_count");
            var text = "read all: " + Run(viewModel, window, viewModel.InitReadParameters) + ", recover count " + recover.DisplayValue + "\n";
            text += "recover count clear: " + Run(viewModel, window, viewModel.RecoverCountClear) + ", recover count " + recover.DisplayValue + "\n";
            text += string.Format("read memory {0} length {1}: {2}\n", input[1], input[2], Run(viewModel, window, () => viewModel.ReadMemoryRead(input[1], input[2])));
            for (int i = 0; i < viewModel.ParamInfoList.Size; i++)
                text += string.Format("{0} = {1}\n", viewModel.ParamInfoList[i].Label, viewModel.ParamInfoList[i].DisplayValue);
            return Close(frame, text);
        }

        /// <summary>
        /// The TC user table as part 109's window builds it (YTA710: LoadAsm with the model name and the device type and
        /// revision in decimal, LoadData: the temperature units from the device's TEMP_CYCLE_UNIT list, InitData: the
        /// table read on a worker) and as its screen is edited: the number of valid points chosen, each point's
        /// temperature and EMF typed (the element view models check range and strict rise), Download only where
        /// CanDownload finds no error (the write on a worker: STB to O/S, the four halves and the valid point count,
        /// the mode put back, the table read again). The device holds the STB parameters that the model names, over
        /// the FF face (CommInterface). Input: the model name (YTA710), the FF device's type and revision (hex, as the FF
        /// host hands them to the window: 0012 01), the device's table as temperature:EMF points, "/", the edited table.
        /// </summary>
        public static string QualeNorTCUserTable(Frame frame, string[] input)
        {
            var device = input.Skip(3).TakeWhile(p => p != "/").Select(Point).ToList();
            var edited = input.SkipWhile(p => p != "/").Skip(1).Select(Point).ToList();
            frame.Device.Define("STB", "MODE_BLK", "TARGET", new byte[] { 0x08 });
            frame.Device.Define("STB", "TEMP_CYCLE_UNIT", "", new byte[] { 0x03, 0xE9 });
            frame.Device.SetEnumList("STB", "TEMP_CYCLE_UNIT", "", new[] { new FieldDevice.EnumItem(1001, "degC"), new FieldDevice.EnumItem(1002, "degF"), new FieldDevice.EnumItem(1003, "degR"), new FieldDevice.EnumItem(1000, "K") });
            for (int half = 0; half < 2; half++)
            {
                frame.Device.Define("STB", "TC_TEMPERATURE_" + (half == 0 ? "1_25" : "26_50"), "", Floats(device.Skip(25 * half).Take(25).Select(p => p.Item1)));
                frame.Device.Define("STB", "TC_ELECTRIC_" + (half == 0 ? "1_25" : "26_50"), "", Floats(device.Skip(25 * half).Take(25).Select(p => p.Item2)));
            }
            frame.Device.Define("STB", "TC_VALID_POINT", "", new[] { (byte)device.Count });
            CommInterface.SetDevice(frame.Device);
            try
            {
                byte[] mode;
                string text = TCUserTable(input[0], Convert.ToUInt32(input[1], 16), Convert.ToUInt32(input[2], 16), edited);
                frame.Device.Read("STB", "MODE_BLK", "TARGET", out mode);
                return text + "STB.MODE_BLK.TARGET: " + Program.Hex(mode) + "\n";
            }
            finally
            {
                CommInterface.SetDevice(null);
            }
        }

        private static string TCUserTable(string model, uint deviceType, uint deviceRevision, System.Collections.Generic.List<Tuple<float, float>> edited)
        {
            var viewModel = new QualeNor.TCUserTable.TCUserTableViewModel();
            if (!viewModel.LoadAsm(model, deviceType.ToString(CultureInfo.InvariantCulture), deviceRevision.ToString(CultureInfo.InvariantCulture)))
                return "model " + model + ": not supported\n";
            var done = new System.Threading.AutoResetEvent(false);
            viewModel.PropertyChanged += (s, e) => { if (e.PropertyName == "LoadingBrushVisibility" && viewModel.LoadingBrushVisibility == System.Windows.Visibility.Collapsed) done.Set(); };
            string chart = "";
            viewModel.RequestRefreshChart += (x, y, count, reversed) => chart = string.Format("chart: {0} points\n", count);
            string text = "load: " + (viewModel.LoadData() ? "ok" : "failed") + ", units " + string.Join(" ", viewModel.UnitList_X) + "\n";
            viewModel.InitData();
            text += "read: " + (done.WaitOne(30000) ? "done" : "no answer") + "\n" + Table(viewModel) + chart;
            viewModel.SelectedValidPointIndex = viewModel.GetValidPointListIndex(edited.Count);
            for (int i = 0; i < edited.Count; i++)
            {
                viewModel.PointParameterList[i].PointX.DisplayValue = edited[i].Item1.ToString(CultureInfo.InvariantCulture);
                viewModel.PointParameterList[i].PointY.DisplayValue = edited[i].Item2.ToString(CultureInfo.InvariantCulture);
            }
            viewModel.CheckValue();
            if (!viewModel.CanDownload())
            {
                var errors = viewModel.PointParameterList.Where(p => !p.IsReadOnly).SelectMany(p => new[] { p.PointX, p.PointY }.Where(e => e.HasError()).Select(e => string.Format("point {0}: {1}", p.No, e.DisplayDataStateToolTip)));
                return text + "download refused: " + string.Join("; ", errors) + "\n";
            }
            viewModel.Download();
            text += "download: " + (done.WaitOne(30000) ? "done" : "no answer") + "\n" + Table(viewModel) + chart;
            return text;
        }

        private static string Table(QualeNor.TCUserTable.TCUserTableViewModel viewModel)
        {
            var text = "valid points: " + viewModel.GetValidPoint() + "\n";
            foreach (var point in viewModel.PointParameterList.Where(p => !p.IsReadOnly))
                text += string.Format("{0}: {1} {2}, {3} {4}\n", point.No, point.PointX.DisplayValue, point.PointX.DisplayUnit, point.PointY.DisplayValue, point.PointY.DisplayUnit);
            return text;
        }

        private static Tuple<float, float> Point(string point)
        {
            var xy = point.Split(':');
            return Tuple.Create(Convert.ToSingle(xy[0], CultureInfo.InvariantCulture), Convert.ToSingle(xy[1], CultureInfo.InvariantCulture));
        }

        /// <summary>25 floats, most significant byte first (0 where the table has no point).</summary>
        private static byte[] Floats(System.Collections.Generic.IEnumerable<float> values)
        {
            return values.Concat(Enumerable.Repeat(0f, 25)).Take(25).SelectMany(v => BitConverter.GetBytes(v).Reverse()).ToArray();
        }

        /// <summary>A new DTM instance online, and the function's window that the view model talks through.</summary>
        private static FrameCommunicateFunction Open(Frame frame, int functionId)
        {
            frame.Start(DatasetState.DatasetCreate);
            frame.GoOnline();
            return new FrameCommunicateFunction(frame, functionId);
        }

        private static string Close(Frame frame, string text)
        {
            frame.Stop();
            return text;
        }

        /// <summary>
        /// The device answers each command of the model: the given answer, else zeros as long as the model's reply;
        /// device memory (command 238) as given.
        /// </summary>
        private static void Answer(Frame frame, System.Collections.Generic.List<ICommunicationData> commands, System.Collections.Generic.IEnumerable<string> input)
        {
            var given = input.Select(i => i.Split('=')).ToDictionary(i => i[0], i => QualeNorJobs.Bytes(i[1]));
            foreach (var command in commands.Where(c => c.Cmd != frame.Device.MemoryReadCommand))
            {
                byte[] answer;
                if (!given.TryGetValue(command.Cmd.ToString(CultureInfo.InvariantCulture), out answer))
                    answer = new byte[command.ReplyPaket.Cast<ParameterInfo>().Sum(p => p.ByteLength)];
                frame.Device.SetHartData(command.Cmd, command.RequestData, answer);
            }
            foreach (var memory in given.Where(g => g.Key.Length == 6))
                for (uint i = 0; i < memory.Value.Length; i++)
                    frame.Device.Memory[Convert.ToUInt32(memory.Key, 16) + i] = memory.Value[i];
        }

        /// <summary>
        /// Presses a button of the Service 2 screen and waits for the reads it starts on its workers: "refused" where the
        /// view model started none.
        /// </summary>
        private static string Run(Service2ViewModel viewModel, FrameCommunicateFunction window, Action press)
        {
            viewModel.ReadParamArray = null;
            foreach (var command in viewModel.CommDataList)
                command.ReplyData = null;
            press();
            var started = viewModel.ReadParamArray;
            if (started == null)
                return "refused";
            var until = DateTime.Now.AddSeconds(30);
            while ((window.Busy || started.Cast<ICommunicationData>().Any(c => c.ReplyData == null)) && DateTime.Now < until)
                System.Threading.Thread.Sleep(10);
            return started.Cast<ICommunicationData>().Any(c => c.ReplyData == null) ? "no answer" : "done";
        }
    }
}
