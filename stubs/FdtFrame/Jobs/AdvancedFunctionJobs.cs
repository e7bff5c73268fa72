// Stand-in for the FDT frame application: the jobs of the advanced-function framework (part 026's provider loaded
// by part 103's YDtmFunctionsManager from the device type's AFP.config) and of the DRS tank calculation (part 183).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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
    }
}
