// Stand-in for the FDT frame application: the jobs of the advanced-function framework (part 026's provider loaded
// by part 103's YDtmFunctionsManager from the device type's AFP.config), of the DRS tank calculation (part 183) and of
// the DRS point table (part 127's model with part 183's proxy agent: CSV file, DTM function, dataset, device).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.Dtm.DRS.Datatypes.Messages;

namespace FdtFrame.Jobs
{
    public static class AdvancedFunctionJobs
    {
        /// <summary>
        /// The functions a new DTM instance offers: those of FunctionInfo.xml and the add-on functions of AFP.config,
        /// with the add-on functions the device model lists online and offline.
        /// </summary>
        public static string Functions(Frame frame, string[] input)
        {
            frame.Start(DatasetState.DatasetCreate);
            var manager = (DeviceDtm.Dtm.YDtmFunctionsManager)frame.Model.DtmFunctionsManager;
            var text = "";
            foreach (FunctionItem item in frame.Host.FunctionInfo.FunctionItems)
            {
                var function = item as ExecutableFunction;
                text += string.Format("{0}\t{1}\t{2}\n", function == null ? "-" : function.FunctionId.ToString(), item.Label, item.Enabled ? "enabled" : "disabled");
            }
            text += "add-on functions: " + string.Join(", ", manager.getAFPDtmFunctionInfos().FunctionItems.OfType<ExecutableFunction>().Select(f => f.FunctionId)) + "\n";
            text += "online only: " + string.Join(", ", manager.getOnlineFunctionsforAFP() ?? new int[0]) + "\n";
            text += "offline: " + string.Join(", ", manager.getOfflineFunctionsforAFP() ?? new int[0]) + "\n";
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// Opens the advanced function 8000 (the DRS tank calculation of part 183) and hands it a calculation for a
        /// spherical tank filled with water. Input: the inner diameter (m) and the number of points.
        /// </summary>
        public static string Drs(Frame frame, string[] input)
        {
            double diameter = Convert.ToDouble(input[0], CultureInfo.InvariantCulture);
            frame.Start(DatasetState.DatasetCreate);
            Guid invokeId;
            var function = frame.OpenFunction(8000, out invokeId);
            var request = new TankCalculationRequestMessage
            {
                Parameters = new TankParametersInfo
                {
                    Body = (int)BodyShapes.Sphere,
                    Mode = (int)ParameterModes.Mode1,
                    LengthUnit = (int)LengthUnits.m,
                    DensityUnit = (int)DensityUnits.g_cm3,
                    PressureUnit = (int)PressureUnits.kPa,
                    InnerDiameter = diameter,
                    FullPoint = 2 * diameter,
                    Density = 1,
                },
                NumOfPoints = Convert.ToInt32(input[1]),
                CultureInfo = CultureInfo.InvariantCulture,
            };
            var response = (TankCalculationResponseMessage)((DRSDtmResponseMessage)Frame.SendToFunction(function, new DRSDtmRequestMessage(invokeId, request))).ResponseMessage;
            var text = string.Format("function {0}: {1}\n", 8000, function.GetType().FullName);
            text += "calculation: " + (response.IsSucceed ? "ok" : response.ErrorMessage) + "\n";
            foreach (var result in response.Results ?? new List<TankCalculationResult>())
            {
                text += string.Format(CultureInfo.InvariantCulture, "pressure {0:0.00} %, volume {1:0.00} %\n", result.Pressure, result.Volume);
            }
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// The DRS point table as the tank wizard (part 127) moves it, the frame playing its file dialogs: the table is
        /// read from a CSV file (UIParameters.LoadTankResultsFile), stored with the memo and the tank settings in the
        /// DTM instance's dataset through the DTM function 8000 (SaveToDataset: UIParametersWrite and TankResultsWrite,
        /// the proxy agent of part 183 standing for the UI function), read back from the dataset (LoadDataSet) and
        /// written to a CSV file (SaveTankResultsFile). Input: the CSV file to read, the tank memo, the CSV file to write.
        /// </summary>
        public static string DrsTable(Frame frame, string[] input)
        {
            string text;
            var agent = OpenTankWizard(frame, false, out text);
            var ui = Welbetor.IA.DRS.UI.Model.UIParameters.Instance;
            text += "import: " + Run(done => Frame.Call(ui, "LoadTankResultsFile", input[0], done)) + ", " + ui.TankResults.Count + " points\n";
            ui.TankMemo = input[1];
            text += "save to dataset: " + Run(done => Frame.Call(ui, "SaveToDataset", agent, done)) + "\n";
            text += Load(ui, "load from dataset", done => Frame.Call(ui, "LoadDataSet", agent, done));
            text += "export: " + Run(done => Frame.Call(ui, "SaveTankResultsFile", input[2], done)) + "\n";
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// The DRS point table written to the device and read back as the tank wizard (part 127) does it online: the
        /// model asks the function whether the DTM is online (UpdateDtmOnlineState), writes the tank settings to the
        /// dataset and the memo, the number of points and the points x1..x30 (pressure) and y1..y30 (volume) to the
        /// device (WriteToDevice: TankResultsWrite with IsWriteToDevice, 183's handler over 103's device data access),
        /// then reads them from the device (LoadTankResultsFromDevice). The frame's DD gets the symbols DRS names
        /// (DRSParameters), read by command 150 and written by command 151 with their number: tank_memo 32 characters,
        /// num_of_points one byte, the points four-byte floats. Input: the memo, then the points as pressure:volume (%).
        /// </summary>
        public static string DrsDevice(Frame frame, string[] input)
        {
            var points = DRSParameters.x.Zip(DRSParameters.y, (x, y) => new[] { x, y }).SelectMany(p => p).Select(p => Tuple.Create(p, Welbetor.Dds.Hart.ValueType.FLOAT, 4u));
            DemoDevice.AddParameters(frame, new[] { Tuple.Create(DRSParameters.tank_memo, Welbetor.Dds.Hart.ValueType.ASCII, 32u),
                Tuple.Create(DRSParameters.num_of_points, Welbetor.Dds.Hart.ValueType.UNSIGNED, 1u) }.Concat(points).ToArray());
            string text;
            var agent = OpenTankWizard(frame, true, out text);
            var ui = Welbetor.IA.DRS.UI.Model.UIParameters.Instance;
            text += "online: " + Run(done => Frame.Call(ui, "UpdateDtmOnlineState", agent, done)) + "\n";
            ui.TankMemo = input[0];
            ui.TankResults = input.Skip(1).Select(p => p.Split(':')).Select(p => new TankCalculationResult(double.Parse(p[1], CultureInfo.InvariantCulture), double.Parse(p[0], CultureInfo.InvariantCulture))).ToList();
            text += "write to device: " + Run(done => Frame.Call(ui, "WriteToDevice", agent, done)) + ", " + frame.Device.ConfigChangeCounter + " device writes\n";
            text += Load(ui, "read from device", done => Frame.Call(ui, "LoadTankResultsFromDevice", agent, done));
            frame.Stop();
            return text;
        }

        /// <summary>
        /// Starts a new DTM instance (the frame playing the revision dialog), online if asked, and opens the DTM function
        /// 8000; returns the proxy agent of part 183 that stands for the wizard's UI function.
        /// </summary>
        private static Welbetor.IA.Dtm.DRS.BL.UIDataAccessProxyAgent OpenTankWizard(Frame frame, bool online, out string text)
        {
            frame.Start(DatasetState.DatasetCreate);
            frame.SelectDefaultRevision();
            if (online)
                frame.GoOnline();
            Guid invokeId;
            var function = frame.OpenFunction(8000, out invokeId);
            text = string.Format("function {0}: {1}\n", 8000, function.GetType().FullName);
            return new Welbetor.IA.Dtm.DRS.BL.UIDataAccessProxyAgent(function);
        }

        /// <summary>Empties the wizard model's table, runs its load step and prints the memo and the points it loaded.</summary>
        private static string Load(Welbetor.IA.DRS.UI.Model.UIParameters ui, string step, Action<Action<bool, string>> load)
        {
            ui.TankResults = new List<TankCalculationResult>();
            ui.NumOfPoints = 1;
            ui.TankMemo = string.Empty;
            var text = step + ": " + Run(load) + string.Format(", memo \"{0}\", {1} points\n", ui.TankMemo, ui.NumOfPoints);
            foreach (var result in ui.TankResults)
            {
                text += string.Format(CultureInfo.InvariantCulture, "pressure {0:0.000} %, volume {1:0.000} %\n", result.Pressure, result.Volume);
            }
            return text;
        }

        /// <summary>Runs a step of the wizard's model and waits for its callback: "ok" or "failed" with its message.</summary>
        private static string Run(Action<Action<bool, string>> step)
        {
            string outcome = "no answer";
            var done = new ManualResetEvent(false);
            step((ok, error) => { outcome = ok ? "ok" : "failed " + error; done.Set(); });
            done.WaitOne(60000);
            return outcome;
        }
    }
}
