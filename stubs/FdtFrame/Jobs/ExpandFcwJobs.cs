// Stand-in for the FDT frame application: the jobs of the expanded flow configuration wizard (function 20007: the
// DTM function of Welbetor.IA.Dtm.ExpandFcw.Functions with the handlers of part 205) and of the FCW3 wizard (part
// 043's FcwDtmFunction with part 208's handlers), both over the engine Welbetor.IA.Fcw.Calculations, opened from the
// device type's AFP.config and sent the requests of the wizard pages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages;
using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;
using FcwRequestMessage = Welbetor.IA.Fcw.Datatypes.Messages.FcwRequestMessage;
using FcwResponseMessage = Welbetor.IA.Fcw.Datatypes.Messages.FcwResponseMessage;
using GetSetupModeInfoRequestMessage = Welbetor.IA.Fcw.Datatypes.Messages.GetSetupModeInfoRequestMessage;
using GetSetupModeInfoResponseMessage = Welbetor.IA.Fcw.Datatypes.Messages.GetSetupModeInfoResponseMessage;

namespace FdtFrame.Jobs
{
    public static class ExpandFcwJobs
    {
        private const int ExpandFcwFunctionId = 20007, Fcw3FunctionId = 20008;

        /// <summary>
        /// The mode selection (flow calculation mode, fluid type code) and the primary device and pipe pages, then
        /// the primary device code page and the setup mode as the wizard reads them back. Input: device code, flow
        /// calculation mode, fluid type code, element material, pipe material.
        /// </summary>
        public static string ExpandFcwPrimary(Frame frame, string[] input)
        {
            Guid invokeId;
            var function = Open(frame, ExpandFcwFunctionId, out invokeId);
            Func<FcwRequestMessage, FcwResponseMessage> send = request => Send(function, new ExpandFcwDtmRequestMessage(invokeId, request));
            send(new SetModeSelectionInfoRequestMessage(new ModeSelectionInformation { Xmtr_SimpleFlowCalcMode = Convert.ToInt32(input[1]), Xmtr_SimpleFluidTypeCode = Convert.ToInt32(input[2]) }));
            send(new SetPrimaryElementInfoRequestMessage(new PrimaryElementSetupInformation
            {
                UI_PEPrimaryDeviceCode = Convert.ToInt32(input[0]),
                UI_PEName = "Orifice",
                UI_PEMaterial = input[3],
                UI_PipeMaterial = input[4],
            }));
            var code = (GetPrimaryDeviceCodeResponseMessage)send(new GetPrimaryDeviceCodeRequestMessage(CultureInfo.InvariantCulture));
            var setup = ((GetSetupModeInfoResponseMessage)send(new GetSetupModeInfoRequestMessage())).SetupModeInfo;
            var element = ((GetPrimaryElementSetupInfoResponseMessage)send(new GetPrimaryElementSetupInfoRequestMessage())).PrimaryElementSetupInfo;
            var text = string.Format("function {0}: {1}\n", ExpandFcwFunctionId, function.GetType().FullName);
            text += string.Format("primary device code {0}, flow calculation mode {1}, user defined material {2}\n", code.DeviceCode, code.SelectedMode, code.IsUserDefinedMaterial);
            text += string.Format("fluid type code {0}\n", setup.Xmtr_SimpleFluidTypeCode);
            text += string.Format("element {0}: {1} in {2}\n", element.UI_PEName, element.UI_PEMaterial, element.UI_PipeMaterial);
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// The wizard's save and its read when it starts (GetModeSelectionInfo on HART), through 018's DTM handlers: a
        /// first wizard sets up the mode selection and the primary element and saves (SaveAndDownload, as
        /// FcwJobs.FcwSave), the data set is read back with its types, and a second wizard reads it there. Input: as
        /// ExpandFcwPrimary.
        /// </summary>
        public static string ExpandFcwSave(Frame frame, string[] input)
        {
            return Save(frame, ExpandFcwFunctionId, (id, request) => new ExpandFcwDtmRequestMessage(id, request), input);
        }

        /// <summary>The same save and read for the FCW3 wizard, through part 043's DTM handlers.</summary>
        public static string Fcw3Save(Frame frame, string[] input)
        {
            return Save(frame, Fcw3FunctionId, (id, request) => new Fcw3DtmRequestMessage(id, request), input);
        }

        private static string Save(Frame frame, int functionId, Func<Guid, FcwRequestMessage, FcwDtmRequestMessage> wrap, string[] input)
        {
            Guid invokeId, secondId;
            var function = Open(frame, functionId, out invokeId);
            frame.GoOnline();
            frame.SelectDefaultRevision();
            Send(function, wrap(invokeId, new SetModeSelectionInfoRequestMessage(new ModeSelectionInformation { Xmtr_SimpleFlowCalcMode = Convert.ToInt32(input[1]), Xmtr_SimpleFluidTypeCode = Convert.ToInt32(input[2]) })));
            Send(function, wrap(invokeId, new SetPrimaryElementInfoRequestMessage(new PrimaryElementSetupInformation
            {
                UI_PEPrimaryDeviceCode = Convert.ToInt32(input[0]),
                UI_PEName = "Orifice",
                UI_PEMaterial = input[3],
                UI_PipeMaterial = input[4],
            })));
            var text = FcwJobs.Saved(frame, Send(function, wrap(invokeId, new Welbetor.IA.Fcw.Datatypes.Messages.SaveAndDownloadRequestMessage())));
            var second = frame.OpenFunction(functionId, out secondId);
            var mode = ((GetModeSelectionInfoResponseMessage)Send(second, wrap(secondId, new GetModeSelectionInfoRequestMessage("HART", 1033)))).ModeSelectionInfo;
            var element = ((GetPrimaryElementSetupInfoResponseMessage)Send(second, wrap(secondId, new GetPrimaryElementSetupInfoRequestMessage()))).PrimaryElementSetupInfo;
            text += string.Format("second wizard read the instance data: flow calculation mode {0}, fluid type code {1}\n", mode.Xmtr_SimpleFlowCalcMode, mode.Xmtr_SimpleFluidTypeCode);
            text += string.Format("element {0}: device code {1}, {2} in {3}\n", element.UI_PEName, element.UI_PEPrimaryDeviceCode, element.UI_PEMaterial, element.UI_PipeMaterial);
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// The pages of the ExpandFcw wizard (part 207) that read the wizard's data tables (part 011's resources
        /// ExpandFluidTypeSetup, ExpandMoleComponentTypeInfoConfiguration and ExpandPrimaryDeviceTypeInfoConfiguration),
        /// run on the frame's page agent against function 20007 (their views are WPF): the fluid type page opens on the
        /// function's fluid (a custom liquid), shows the table's fluid types and categories and saves natural gas with
        /// the AGA8 detail method; after the composition is set, the AGA8 detail page shows the components of that
        /// method's table entry with the function's mole fractions; the primary device page shows the table's device
        /// types and selects the element's type and code. Input: CH4 N2 (mole fractions), element type, device code,
        /// element and pipe material.
        /// </summary>
        public static string ExpandFcwPages(Frame frame, string[] input)
        {
            Guid invokeId;
            var function = Open(frame, ExpandFcwFunctionId, out invokeId);
            var agent = new PageAgent { Send = request => Send(function, new ExpandFcwDtmRequestMessage(invokeId, request)) };
            var context = new Welbetor.IA.Fcw3.UI.Wizard.FcwContext(null, agent, null);
            agent.Send(new Welbetor.IA.Fcw.Datatypes.Messages.SetFluidSetupInfoRequestMessage(new Welbetor.IA.Fcw.Calculations.Datatypes.FluidSetupInformation { UI_FluidType = (int)FluidType.Liquid, UI_FluidCat = (int)CategoryType.LiquidCustomDataTable }));
            var fluid = new Welbetor.IA.ExpandFcw.UI.FluidTypeSetup.FluidTypeSetupViewModel();
            fluid.Initialize(context);
            var text = "";
            foreach (var type in new[] { FluidType.Liquid, FluidType.Gas })
            {
                fluid.SelectFluidTypeCommand.Execute((int)type);
                text += string.Format("fluid type {0}: {1}\n", fluid.SelectedFluidType.FluidType, string.Join(", ", fluid.FluidTypeSetupCategories.Select(c => c.Category)));
            }
            fluid.SelectedFluidTypeCategory = fluid.FluidTypeSetupCategories.Single(c => c.Category == CategoryType.NaturalGas);
            fluid.SelectedFluidTypeCategoryMethod = fluid.SelectedFluidTypeCategory.MethodNames.Single(m => m.Value == (int)NaturalGasMethod.AGA8DetailCharacterization).Key;
            fluid.Save();
            var y21 = new List<double>(new double[21]);
            y21[0] = Convert.ToDouble(input[0], CultureInfo.InvariantCulture);
            y21[1] = Convert.ToDouble(input[1], CultureInfo.InvariantCulture);
            agent.Send(new Welbetor.IA.Fcw.Datatypes.Messages.SetNaturalGasSetupAgaInfoRequestMessage(y21, y21.Sum()));
            var gas = new Welbetor.IA.ExpandFcw.UI.NaturalGasSetup.AGA8DetailCharacterizationMethodViewModel(context.CultureID);
            gas.Initialized(context, result => { });
            text += string.Format("{0}: {1}\n", fluid.SelectedFluidTypeCategoryMethod, string.Join(", ", gas.MoleComponent1ViewModel.MoleComponent.Concat(gas.MoleComponent2ViewModel.MoleComponent)
                .Select(m => string.Format(CultureInfo.InvariantCulture, "{0} {1}", m.ComponentName, m.MolePercent))));
            agent.Send(new SetPrimaryElementInfoRequestMessage(new PrimaryElementSetupInformation { UI_PEType = Convert.ToInt32(input[2]), UI_PEPrimaryDeviceCode = Convert.ToInt32(input[3]), UI_PEMaterial = input[4], UI_PipeMaterial = input[5] }));
            var page = new Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup.PrimaryDeviceAndPipeSetupViewModel();
            var device = page.PrimaryDeviceSetup.PrimaryDeviceType; // the view binds the page's parts before the page's data comes
            page.Initialize(context);
            text += "primary device types: " + string.Join(", ", device.PrimaryDeviceTypeInfoCollection.Select(t => t.Name + " " + string.Join("/", t.PrimaryDeviceTypeCode.Select(c => c.ID)))) + "\n";
            text += string.Format("selected: {0}, code {1} ({2})\n", device.SelectedPrimaryDeviceType.Name, device.SelectedDeviceTypeCode.ID, device.SelectedDeviceTypeCode.Description);
            frame.Host.Release(false);
            return text;
        }

        /// <summary>The frame's side of a wizard page's data access: each request goes to the function, the answers go back at once.</summary>
        private sealed class PageAgent : Welbetor.IA.Fcw.Interfaces.IUiDataAccessProxyAgent
        {
            public Func<FcwRequestMessage, FcwResponseMessage> Send;

            public string BusID
            {
                get { return "HART"; }
            }

            public void ProcessMessage(List<FcwRequestMessage> requests, Action<List<FcwResponseMessage>> callback = null)
            {
                var responses = requests.Select(Send).ToList();
                if (callback != null)
                {
                    callback(responses);
                }
            }
        }

        /// <summary>
        /// The flow coefficient table and the gas expansion factor pages after the primary element: the pages show the
        /// element, the element takes the options. Input: discharge coefficient option, gas expansion option, C1,
        /// C2, then Reynolds number and coefficient pairs.
        /// </summary>
        public static string ExpandFcwCoefficient(Frame frame, string[] input)
        {
            var v = input.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray();
            Guid invokeId;
            var function = Open(frame, ExpandFcwFunctionId, out invokeId);
            Func<FcwRequestMessage, FcwResponseMessage> send = request => Send(function, new ExpandFcwDtmRequestMessage(invokeId, request));
            send(new SetPrimaryElementInfoRequestMessage(new PrimaryElementSetupInformation { UI_PEName = "Venturi", UI_PEType = 2 }));
            var pairs = v.Skip(4).ToList();
            send(new SetFlowCoefficientSetupInfoRequestMessage(new FlowCoefficientSetupInfo
            {
                UI_DisCoeffOption = (long)v[0],
                UI_TableNumOfPoints = (uint)(pairs.Count / 2),
                ReynoldsNumberList = pairs.Where((x, i) => i % 2 == 0).ToList(),
                CoefficientList = pairs.Where((x, i) => i % 2 == 1).ToList(),
            }));
            send(new SetGasExpansionInfoRequestMessage(new GasExpansionSetupInfo { UI_GasExpFacOption = (long)v[1], C1 = v[2], C2 = v[3] }));
            var coefficient = ((GetFlowCoefficientSetupInfoResponseMessage)send(new GetFlowCoefficientSetupInfoRequestMessage())).FlowCoefficientSetupInfo;
            var expansion = ((GetGasExpansionSetupInfoResponseMessage)send(new GetGasExpansionSetupInfoRequestMessage())).GasExpansionSetupInfo;
            var element = ((GetPrimaryElementSetupInfoResponseMessage)send(new GetPrimaryElementSetupInfoRequestMessage())).PrimaryElementSetupInfo;
            var text = Coefficients(coefficient);
            text += string.Format(CultureInfo.InvariantCulture, "gas expansion of {0} (type {1}): option {2}, C1 {3}, C2 {4}\n", expansion.UI_PEName, expansion.UI_PEType, expansion.UI_GasExpFacOption, expansion.C1, expansion.C2);
            text += string.Format("element options: discharge coefficient {0}, gas expansion {1}\n", element.UI_DisCoeffOption, element.UI_GasExpFacOption);
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// The FCW3 wizard saves its set-up (primary element and flow coefficient table) to the wizard file and a
        /// second FCW3 function opens that file and shows the pages. Input: device code, then Reynolds number and
        /// coefficient pairs.
        /// </summary>
        public static string Fcw3File(Frame frame, string[] input)
        {
            var v = input.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray();
            Guid invokeId, secondId;
            var function = Open(frame, Fcw3FunctionId, out invokeId);
            var pairs = v.Skip(1).ToList();
            Send(function, new Fcw3DtmRequestMessage(invokeId, new SetPrimaryElementInfoRequestMessage(new PrimaryElementSetupInformation { UI_PEName = "Nozzle", UI_PEType = 3, UI_PEPrimaryDeviceCode = (int)v[0] })));
            Send(function, new Fcw3DtmRequestMessage(invokeId, new SetFlowCoefficientSetupInfoRequestMessage(new FlowCoefficientSetupInfo
            {
                UI_DisCoeffOption = 1,
                UI_TableNumOfPoints = (uint)(pairs.Count / 2),
                ReynoldsNumberList = pairs.Where((x, i) => i % 2 == 0).ToList(),
                CoefficientList = pairs.Where((x, i) => i % 2 == 1).ToList(),
            })));
            var file = ((WriteBinaryFileResponseMessage2)Send(function, new Fcw3DtmRequestMessage(invokeId, new WriteBinaryFileRequestMessage2()))).Data;
            var second = frame.OpenFunction(Fcw3FunctionId, out secondId);
            var opened = (OpenBinaryFileResponseMessage2)Send(second, new Fcw3DtmRequestMessage(secondId, new OpenBinaryFileRequestMessage2(file)));
            var code = (GetPrimaryDeviceCodeResponseMessage)Send(second, new Fcw3DtmRequestMessage(secondId, new GetPrimaryDeviceCodeRequestMessage(CultureInfo.InvariantCulture)));
            var coefficient = ((GetFlowCoefficientSetupInfoResponseMessage)Send(second, new Fcw3DtmRequestMessage(secondId, new GetFlowCoefficientSetupInfoRequestMessage()))).FlowCoefficientSetupInfo;
            var text = string.Format("function {0}: {1}\n", Fcw3FunctionId, function.GetType().FullName);
            text += string.Format("second function opens the file: {0}\n", opened.FcwResultInfo.Result);
            text += string.Format("primary device code {0}\n", code.DeviceCode);
            text += Coefficients(coefficient);
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// The engine is loaded from the shared FlowNavigator folder under Program Files (x86); the frame's machine
        /// has that folder beside the frame (ProgramFiles).
        /// </summary>
        private static IYDtmFunction Open(Frame frame, int functionId, out Guid invokeId)
        {
            Environment.SetEnvironmentVariable("PROGRAMFILES(X86)", Path.Combine(Path.GetDirectoryName(typeof(ExpandFcwJobs).Assembly.Location), "ProgramFiles"));
            frame.Start(DatasetState.DatasetCreate);
            return frame.OpenFunction(functionId, out invokeId);
        }

        private static FcwResponseMessage Send(IYDtmFunction function, FcwDtmRequestMessage request)
        {
            var response = (FcwDtmResponseMessage)Frame.SendToFunction(function, request);
            if (response == null || response.FcwResponseMessage == null)
            {
                throw new InvalidOperationException(request.FcwRequestMessage.GetType().Name + " was not answered");
            }
            return response.FcwResponseMessage;
        }

        private static string Coefficients(FlowCoefficientSetupInfo coefficient)
        {
            var text = string.Format("flow coefficient of {0} (type {1}): option {2}, {3} points\n", coefficient.UI_PEName, coefficient.UI_PEType, coefficient.UI_DisCoeffOption, coefficient.UI_TableNumOfPoints);
            for (int i = 0; i < coefficient.ReynoldsNumberList.Count; i++)
            {
                text += string.Format(CultureInfo.InvariantCulture, "Re {0}: C {1}\n", coefficient.ReynoldsNumberList[i], coefficient.CoefficientList[i]);
            }
            return text;
        }
    }
}
