// Stand-in for the FDT frame application: the page lists of the flow configuration wizards (FCW, part 061 over 068;
// Fcw3, part 211 over 207's pages; DYF FCW, part 098 over 120), read from their page sequence resources (part 011's
// FcwConfiguration and FcwConfiguration3, part 106's FcwConfiguration) and built as the wizards' sequence managers
// build them, each page's view model created from the assembly the sequence names in the FlowNavigator folder; and the
// DYF operating range page's request. The views and the wizards' own sequence managers are WPF (their page models
// hold the page's FrameworkElement), so the frame builds the list the same way without them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace FdtFrame.Jobs
{
    public static class WizardPageJobs
    {
        /// <summary>
        /// The pages of each flow configuration mode of a wizard (input: fcw, fcw3 or dyf): the modes in the order the
        /// wizard's sequence manager adds them (the first configuration of each mode), each page with its view and the
        /// class of the view model created for it.
        /// </summary>
        public static string WizardPages(Frame frame, string[] input)
        {
            Environment.SetEnvironmentVariable("PROGRAMFILES(X86)", Path.Combine(Path.GetDirectoryName(typeof(WizardPageJobs).Assembly.Location), "ProgramFiles"));
            switch (input[0])
            {
                case "fcw":
                    // 061's SequenceManager: Auto, then Basic.
                    var fcw = Welbetor.IA.Fcw.UI.Common.FcwSequenceUtility.GetFlowConfigurationSequences();
                    return Pages(Welbetor.IA.Fcw.Common.Utility.PathUtil.GetCommonFilesPath(), new[] { "Auto", "Basic" }.Select(mode => Tuple.Create(mode,
                        fcw.Where(c => c.Mode.ToString() == mode).Select(c => c.Sequences.Select(s => new[] { s.Name, s.ContentInfo.ViewInfo.ClassName, s.ContentInfo.ViewModelInfo.Assembly, s.ContentInfo.ViewModelInfo.ClassName })).FirstOrDefault()))) + FcwTables();
                case "fcw3":
                    // 207's SequenceManager over 211's sequence utility: Auto, then Basic.
                    var fcw3 = Welbetor.IA.Fcw3.UI.Wizard.FcwSequenceUtility.GetFlowConfigurationSequences();
                    return Pages(Welbetor.IA.Fcw3.Common.PathUtil.GetCommonFilesPath(), new[] { "Auto", "Basic" }.Select(mode => Tuple.Create(mode,
                        fcw3.Where(c => c.Mode.ToString() == mode).Select(c => c.Sequences.Select(s => new[] { s.Name, s.ContentInfo.ViewInfo.ClassName, s.ContentInfo.ViewModelInfo.Assembly, s.ContentInfo.ViewModelInfo.ClassName })).FirstOrDefault())));
                case "dyf":
                    // 098's SequenceManager: Auto only.
                    var dyf = Welbetor.IA.Dyf.Fcw.UI.Common.FcwSequenceUtility.GetFlowConfigurationSequences();
                    return Pages(Welbetor.IA.Dyf.Fcw.Common.Utility.PathUtil.GetCommonFilesPath(), new[] { "Auto" }.Select(mode => Tuple.Create(mode,
                        dyf.Where(c => c.Mode.ToString() == mode).Select(c => c.Sequences.Select(s => new[] { s.Name, s.ContentInfo.ViewInfo.ClassName, s.ContentInfo.ViewModelInfo.Assembly, s.ContentInfo.ViewModelInfo.ClassName })).FirstOrDefault()))) + DyfTables();
            }
            return "no wizard " + input[0] + " (fcw, fcw3 or dyf)\n";
        }

        /// <summary>
        /// The FCW fluid type page's table (part 011's FluidTypeSetup, as 061's fluid type, operating range and physical
        /// property pages read it), the AGA8 detail page's (011's MoleComponentTypeInfoConfiguration) and the primary device
        /// page's types and codes (011's PrimaryDeviceTypeInfoConfiguration, as 061's PrimaryDeviceTypeInfoViewModel reads it).
        /// </summary>
        private static string FcwTables()
        {
            var fluids = Welbetor.IA.Fcw.UI.Common.Utility.SerializationHelper.DeserializeDataContract<Welbetor.IA.Fcw.UI.FluidTypeSetup.FluidTypeSetupModel>(
                Welbetor.IA.Fcw.Common.Utility.ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FluidTypeSetup", 1033) as string);
            var moles = Welbetor.IA.Fcw.UI.Common.Utility.SerializationHelper.DeserializeDataContract<Welbetor.IA.Fcw.UI.NaturalGasSetup.MoleComponentTypeInfoConfiguration>(
                Welbetor.IA.Fcw.Common.Utility.ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "MoleComponentTypeInfoConfiguration", 1033) as string);
            var devices = new Welbetor.IA.Fcw.UI.PrimaryDeviceAndPipeSetup.PrimaryDeviceTypeInfoViewModel().PrimaryDeviceTypeInfoCollection;
            return Tables(fluids.FluidTypeSetup.Select(f => Tuple.Create(f.FluidType.ToString(), f.Categories.Select(c => Tuple.Create((int)c.Category, c.MethodNames.Select(m => Tuple.Create(m.Value, m.Key)))))),
                moles.MoleComponentTypeInfos.Select(m => Tuple.Create(m.MethodId, m.MethodName, m.MoleItemInfos.Select(i => i.ComponentNumber + " " + i.ComponentName))))
                + string.Concat(devices.Select(t => "primary device type " + t.Name + ": " + string.Join("; ", t.PrimaryDeviceTypeCode.Select(c => c.ID + "/" + c.SubCode + " " + c.SubCodeName + " " + c.Description)) + "\n"));
        }

        /// <summary>
        /// The DYF fluid type page's table (part 106's FluidTypeSetup, as 098's fluid type page reads it when it is
        /// created) and the AGA8 detail page's (106's MoleComponentTypeInfoConfiguration).
        /// </summary>
        private static string DyfTables()
        {
            var fluids = Welbetor.IA.Dyf.Fcw.UI.Common.Utility.SerializationHelper.DeserializeDataContract<Welbetor.IA.Dyf.Fcw.UI.FluidTypeSetup.FluidTypeSetupModel>(Welbetor.IA.Dyf.Fcw.Resource.Properties.Resources.FluidTypeSetup);
            var moles = Welbetor.IA.Dyf.Fcw.UI.Common.Utility.SerializationHelper.DeserializeDataContract<Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup.MoleComponentTypeInfoConfiguration>(Welbetor.IA.Dyf.Fcw.Resource.Properties.Resources.MoleComponentTypeInfoConfiguration);
            return Tables(fluids.FluidTypeSetupConfiguration.Select(f => Tuple.Create(f.FluidType.ToString(), f.Categories.Select(c => Tuple.Create((int)c.CategoryType, c.Names.Select(n => Tuple.Create(n.ID, n.Name)))))),
                moles.MoleComponentTypeInfos.Select(m => Tuple.Create(m.MethodId, m.MethodName, m.MoleItemInfos.Select(i => i.ComponentNumber + " " + i.ComponentName))));
        }

        /// <summary>Each fluid type with its categories (code) and their names (code and name), then each AGA8 method with its components.</summary>
        private static string Tables(IEnumerable<Tuple<string, IEnumerable<Tuple<int, IEnumerable<Tuple<int, string>>>>>> fluids, IEnumerable<Tuple<int, string, IEnumerable<string>>> methods)
        {
            var text = "";
            foreach (var fluid in fluids)
            {
                text += "fluid type " + fluid.Item1 + ": " + string.Join(", ", fluid.Item2.Select(c => c.Item1 + (c.Item2.Any() ? " (" + string.Join(", ", c.Item2.Select(n => n.Item1 + " " + n.Item2)) + ")" : ""))) + "\n";
            }
            foreach (var method in methods)
            {
                text += string.Format("AGA8 {0} {1}: {2}\n", method.Item1, method.Item2, string.Join(", ", method.Item3));
            }
            return text;
        }

        /// <summary>Each page of each mode: its name and view, and its view model created as the sequence utility creates it.</summary>
        private static string Pages(string folder, IEnumerable<Tuple<string, IEnumerable<string[]>>> modes)
        {
            var text = "";
            foreach (var mode in modes)
            {
                text += mode.Item1 + ":\n";
                foreach (var page in mode.Item2)
                {
                    // The sequence utility's GetType: the named assembly in the FlowNavigator folder, then the class.
                    var type = Assembly.LoadFrom(Path.Combine(folder, page[2])).GetType(page[3]);
                    text += string.Format("  {0}: view {1}, view model {2}\n", page[0], page[1], Create(type));
                }
            }
            return text;
        }

        /// <summary>
        /// The view model created (its class), or, where the class holds a WPF element (PresentationFramework, which
        /// does not load here), the class found.
        /// </summary>
        private static string Create(Type type)
        {
            try
            {
                return Activator.CreateInstance(type).GetType().FullName + " created";
            }
            catch (TypeLoadException)
            {
                return type.FullName + " (holds a WPF element: created where WPF runs)";
            }
        }

        /// <summary>
        /// The DYF operating range page for a gas of DIPPR data: the user's wizard file, which holds the gas's DIPPR data
        /// (name, temperature limits in K, pressure limits), opened as the wizard's import opens it; the gas (base density,
        /// kg/m3 at 0 degC, 101.325 kPa) set up in the Gas (DIPPR) category and selected by its name; its operating range
        /// set (kPa gauge, degC), with the engine's warning where it reaches outside the DIPPR limits; and the page's
        /// request for the range, which answers with the range and the DIPPR limits of the gas; then the page's check of
        /// a range typed the wrong way round (maximum below minimum).
        /// Input: name, Tmin, Tmax, Pmin, Pmax, base density, minP, maxP, minT, maxT.
        /// </summary>
        public static string DyfOperatingRange(Frame frame, string[] input)
        {
            var v = input.Skip(1).Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray();
            var wizard = DyfFcwJobs.Open(frame);
            DyfFcwJobs.Send(wizard, new GetModeSelectionInfoRequestMessage("FF", 1033));
            var file = Welbetor.IA.Dyf.Fcw.Calculations.FcwCalculationsState.CreateDefault();
            file.FluidSetup.GasDipprList.Add(new Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Dippr { DipprID = 1, DipprName = input[0], DipprTmin = v[0], DipprTmax = v[1], DipprPmin = v[2], DipprPmax = v[3] });
            var opened = ((OpenBinaryFileResponseMessage)DyfFcwJobs.Send(wizard, new OpenBinaryFileRequestMessage(Welbetor.IA.Dyf.Fcw.Calculations.CalculationHelper.WriteObject(file)))).FcwResultInfo;
            var gas = DyfFcwJobs.CustomGas(input[0], v[4]);
            gas.CategoryType = CategoryType.GasDippr;
            gas.NameInfo = new NameInfo(1, input[0]);
            DyfFcwJobs.Send(wizard, new SetFluidSetupInfoRequestMessage(gas));
            DyfFcwJobs.Send(wizard, new SetFluidNameMethodCodeRequestMessage(input[0]));
            var set = (SetOperatingRangeInfoResponseMessage)DyfFcwJobs.Send(wizard, new SetOperatingRangeInfoRequestMessage(new FluidOperatingRangeInfo
            {
                FluidCat = (int)CategoryType.GasDippr,
                MinimumPressure = v[5],
                Pressure = new FluidStaticPressureDataValue(v[6], FluidStaticPressureUnits.KPaGauge),
                AtmosphericPressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.Kpa },
                MinimumTemperature = v[7],
                Temperature = new TemperatureDataValue(v[8], TemperatureUnits.DegreeCelsius),
                ReferencePressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.Kpa },
                ReferenceTemperature = new TemperatureDataValue(0, TemperatureUnits.DegreeCelsius),
            }));
            var range = ((GetOperatingRangeSetupInfoResponseMessage)DyfFcwJobs.Send(wizard, new GetOperatingRangeSetupInfoRequestMessage())).OperatingRangeInfo;
            var text = string.Format("wizard file: {0}\noperating range: {1} {2}\n", opened.Result, set.ReturnValue, set.ErrorMessage);
            text += string.Format(CultureInfo.InvariantCulture, "{0}: pressure {1} to {2} {3}, temperature {4} to {5} {6}, atmospheric {7} {8}, reference {9} {10} and {11} {12}\n",
                range.FluidName, range.MinimumPressure, range.Pressure.Value, range.Pressure.Unit, range.MinimumTemperature, range.Temperature.Value, range.Temperature.Unit,
                range.AtmosphericPressure.Value, range.AtmosphericPressure.Unit, range.ReferencePressure.Value, range.ReferencePressure.Unit, range.ReferenceTemperature.Value, range.ReferenceTemperature.Unit);
            text += string.Format(CultureInfo.InvariantCulture, "DIPPR data: id {0}, name \"{1}\", temperature {2} to {3} K, pressure {4} to {5}\n",
                range.DipprInfo.DipprID, range.DipprInfo.DipprName, range.DipprInfo.DipprTmin, range.DipprInfo.DipprTmax, range.DipprInfo.DipprPmin, range.DipprInfo.DipprPmax);
            text += "maximum temperature typed below the minimum: " + Welbetor.IA.Dyf.Fcw.UI.Validator.CheckTemperature(v[8], v[7]) + "\n";
            return text;
        }
    }
}
