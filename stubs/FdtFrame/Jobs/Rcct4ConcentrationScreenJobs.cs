// Stand-in for the FDT frame application: the concentration screens of the Rcct4 functions 7000 and 7001 (part 237's
// user interface functions) as CreateControl builds them, without the WPF views: the calculation view's entry of the RCCT
// configuration (part 214's RCCT.xml, as ConcentrationCalculationFactory reads it), the view model that view holds (part
// 028) with the entry's minimum data count, and part 237's view model that hands its requests to the function. The frame
// then drives the view model as the screen's user does (data entered, Calculate, a set chosen, Download) and works off
// the dispatcher of Application.Current (Frame.RunDispatcher, ServeDispatcher); its message boxes are answered
// Yes (FrameDialogs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.UI.Concentration;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct4.UI.Concentration.Standard;

namespace FdtFrame.Jobs
{
    public static class Rcct4ConcentrationScreenJobs
    {
        /// <summary>The frame's user-interface services of the screen that runs.</summary>
        private static FrameDialogs dialogs;

        /// <summary>
        /// The standard concentration screen (7000): the carrier's and the product's temperature:density pairs (degC:kg/m3)
        /// entered with the reference temperature (the temperature range is that of the data), Calculate (the view
        /// model's checks, the fit), the set chosen and named, Download (measurement read, existing coefficients, SI
        /// check, units read and, where they differ, written, coefficients written), then the function's read back.
        /// Input: the set, its name, the reference temperature, the carrier's pairs, "/", the product's pairs, then the
        /// device's values (variable=code, e.g. MeasurementSelect=1).
        /// </summary>
        public static string Rcct4ConcentrationScreen(Frame frame, string[] input)
        {
            return Screen(frame, input, 7000, "Standard", "RCCT4StdParameters.xml", handler =>
            {
                var model = (StandardViewModel)handler;
                var fluids = string.Join(" ", input.Skip(3).Where(p => !p.Contains("="))).Split('/').Select(f => RcctJobs.Pairs(f.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))).ToList();
                var settings = model.StandardInputViewModel.TemperatureVM.TemperatureSettings;
                settings.ReferenceTemperature = decimal.Parse(input[2], CultureInfo.InvariantCulture);
                settings.TemperatureRange.Minimum = fluids.SelectMany(f => f).Min(p => p.XValue.Value);
                settings.TemperatureRange.Maximum = fluids.SelectMany(f => f).Max(p => p.XValue.Value);
                var tables = new[] { model.StandardInputViewModel.DensityTableCarrierVM, model.StandardInputViewModel.DensityTableProductVM };
                for (int i = 0; i < fluids.Count; i++)
                {
                    var table = new StandardInputCollectionModel();
                    fluids[i].ForEach(table.DataCollection.Add);
                    tables[i].StandardInputModel = table;
                }
                var output = model.StandardOutputViewModel;
                Calculate(model.Calculate, output.SetInfo);
                var text = string.Format(CultureInfo.InvariantCulture, "fit: {0}; carrier A {1}, B {2}, reference density {3}; product A {4}, B {5}, reference density {6}\n",
                    model.StandardViewState, output.CarrierCoeffA, output.CarrierCoeffB, output.CarrierRefDens, output.ProductCoeffA, output.ProductCoeffB, output.ProductRefDens);
                return text + ChooseSet(output.SetInfo, s => output.SelectedSetInfoVM = s, input) + Download(model.Download, () => model.CanDownload);
            });
        }

        /// <summary>
        /// The advanced concentration screen (7001): for each temperature column its density:concentration pairs
        /// (kg/m3:%), Calculate, the set chosen and named, Download (as the standard screen's, the set's old
        /// coefficients cleared before the write), then the function's read back. Input: the set, its name, then for
        /// each temperature, separated by "/": the temperature (degC) and its pairs; then the device's values
        /// (variable=code, e.g. MeasurementSelect=2, or a float variable's value, e.g. the set's old coefficients
        /// CONC_CALC_ADV_param_a1_set2=1.5). The concentration unit chosen is wt%.
        /// </summary>
        public static string Rcct4AdvancedConcentrationScreen(Frame frame, string[] input)
        {
            return Screen(frame, input, 7001, "Advance", "RCCT4AdvParameters.xml", handler =>
            {
                var model = (AdvancedViewModel)handler;
                var temperatures = string.Join(" ", input.Skip(2).Where(p => !p.Contains("="))).Split('/').Select(t => t.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
                var columns = new[] { model.AdvancedInputViewModel.AdvancedInputDataViewModelT1, model.AdvancedInputViewModel.AdvancedInputDataViewModelT2,
                    model.AdvancedInputViewModel.AdvancedInputDataViewModelT3, model.AdvancedInputViewModel.AdvancedInputDataViewModelT4 };
                var concentration = model.AdvancedInputViewModel.ConcentrationVM;
                concentration.Unit = concentration.ConcentrationUnits.Find(u => u.UnitKey == EnumUnit.kUnitConcWtPerc);
                for (int i = 0; i < temperatures.Count; i++)
                {
                    var column = new AdvancedInputCollection { IDReference = new IDReference { ID = i + 1, Label = temperatures[i][0] } };
                    column.DataCollection.AddRange(RcctJobs.Pairs(temperatures[i].Skip(1)));
                    columns[i].AdvancedInputCollection = column;
                }
                var output = model.AdvancedOutputViewModel;
                Calculate(model.Calculate, output.SetInfo);
                var text = "fit: " + model.AdvancedViewState + string.Concat(output.AdvancedResultModel.Select(r => string.Format(CultureInfo.InvariantCulture,
                    "; {0} degC A {1:0.0000}, B {2:0.0000}, C {3:0.0000}, D {4:0.0000}", output.IDReferences.First(d => d.ID == r.ID).Label, r.CoefficientA, r.CoefficientB, r.CoefficientC, r.CoefficientD))) + "\n";
                return text + ChooseSet(output.SetInfo, s => output.SelectedSetInfoVM = s, input) + Download(model.Download, () => model.CanDownload);
            });
        }

        /// <summary>
        /// Opens the function online with the table's variables and the device's values given, builds the screen as
        /// CreateControl does and has the job drive it; then the function's read back of the set.
        /// </summary>
        private static string Screen(Frame frame, string[] input, int functionId, string factoryName, string table, Func<IConcentrationHandler, string> drive)
        {
            var variables = Rcct4Jobs.ConcentrationVariables(frame, table, "RCCT4CommonParameters.xml");
            foreach (var p in input.Where(p => p.Contains("=")).Select(p => p.Split('=')))
            {
                int index = variables.FindIndex(v => v.Item1 == p[0]);
                DemoDevice.SetParameter(frame, index, variables[index].Item2 == Welbetor.Dds.Hart.ValueType.FLOAT
                    ? BitConverter.GetBytes(float.Parse(p[1], CultureInfo.InvariantCulture)).Reverse().ToArray() : new[] { byte.Parse(p[1]) });
            }
            dialogs = new FrameDialogs { Answer = MessageBoxResult.Yes };
            frame.Ui = dialogs;
            Frame.ServeDispatcher();
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(functionId, out ui);
            var text = string.Format("function {0}: {1}\n", functionId, function.GetType().FullName);

            // The user interface function's view model (internal to part 237) and the revision it gives the device type.
            var type = typeof(Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiFunction.StandardConcentrationUiFunction).Assembly
                .GetType("Welbetor.IA.Rcct4.Dtm.Ui.Concentration.ViewModel." + (functionId == 7000 ? "Standard" : "Advanced") + "ConcentrationViewModel");
            var screen = Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { ui }, null);
            var revision = ((DeviceRevision)type.GetMethod("GetDeviceRevision", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null)).Name;
            foreach (var name in new[] { Constants.RCCT3, Constants.RCCT4 })
            {
                var entry = RCCTConfiguration.LoadRCCTConfiguration().GetUIFactoryDetail(factoryName, name);
                text += string.Format("view {0}: {1} ({2}), minimum data {3}\n", name, entry.ClassName, entry.AssemblyName, entry.MinData);
            }

            // The view model the view holds (its DataContext), given the minimum data count as the factory does.
            var info = RCCTConfiguration.LoadRCCTConfiguration().GetUIFactoryDetail(factoryName, revision);
            var handler = functionId == 7000 ? (IConcentrationHandler)new StandardViewModel() : new AdvancedViewModel();
            handler.MinimumDataEntry = info.MinData;
            type.GetMethod("SetConcentrationHandler").Invoke(screen, new object[] { handler });
            handler.ConnectedToDevice = ((FrameUi)ui.UserInterfaceFunction).Events.OfType<Fdt.Dtm.Infrastructure.UserInterface.Messages.UseOfOnlineFunctionAllowedMessage>().Select(m => m.IsAllowed).LastOrDefault();
            text += string.Format("screen: {0} for {1}, connected {2}\n", handler.GetType().FullName, handler.Revision, handler.ConnectedToDevice);

            using (Frame.WakeDispatcher())
            {
                text += drive(handler);
            }
            text += string.Concat(dialogs.Messages.Select(m => "message: " + m.Trim() + "\n"));
            text += string.Join(", ", new[] { "DENSITY_unit", "TemprtureUnit" }.Select(n => "device " + n + " = " + DemoDevice.Parameter(frame, variables.FindIndex(v => v.Item1 == n))[0])) + "\n";
            return text + Rcct4Jobs.ConcentrationRead(frame, function, ui, int.Parse(input[0]), variables);
        }

        /// <summary>The user picks the set of the input from the sets the screen read (none where it is not one of them) and names it.</summary>
        private static string ChooseSet(IList<SetInfoViewModel> sets, Action<SetInfoViewModel> select, string[] input)
        {
            var set = sets.FirstOrDefault(s => s.SetNumber == int.Parse(input[0]));
            select(set);
            if (set != null)
            {
                set.SetName = input[1];
            }
            return string.Format("sets: {0}; chosen: {1}\n", string.Join(", ", sets.Select(s => s.SetNumber + " " + s.SetName)), set == null ? "none" : set.SetNumber.ToString());
        }

        /// <summary>Calculate; the fit's answer shown, the screen reads the sets (RCCT4) or refuses with a message.</summary>
        private static void Calculate(Action calculate, IList<SetInfoViewModel> sets)
        {
            int shown = dialogs.Messages.Count;
            calculate();
            Frame.RunDispatcher(() => sets.Count > 0 || dialogs.Messages.Count > shown);
        }

        /// <summary>Download where the screen offers it, until the download has ended (it can download again).</summary>
        private static string Download(Action download, Func<bool> canDownload)
        {
            if (!canDownload())
            {
                return "download: not offered\n";
            }
            download();
            Frame.RunDispatcher(canDownload);
            return "";
        }
    }
}
