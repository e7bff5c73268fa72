using System;
using System.Collections.Generic;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.NaturalGasSetup;
using Xunit;
using Dyf = Welbetor.IA.Dyf.Fcw.Datatypes;
using DyfFcw = Welbetor.IA.Dyf.Fcw.Interfaces;
using DyfPage = Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup.FluidPhysicalPropertyViewModel;
using DyfUnits = Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.Tests
{
    /// <summary>
    /// The page lists of the flow configuration wizards through the frame stand-in: the wizard's page sequence resource
    /// (part 011's FcwConfiguration and FcwConfiguration3, part 106's FcwConfiguration) read by its sequence utility, the
    /// pages of each mode in the order its sequence manager adds them, each page's view model created from the
    /// assembly the sequence names in the FlowNavigator folder (pages holding a WPF element are only found here); and
    /// the DYF operating range page's request on the DYF engine.
    /// </summary>
    public class FrameWizardPageTests
    {
        [Fact]
        public void FcwWizardOffersItsAutoAndBasicPagesWithTheirViewModels()
        {
            Assert.Equal(
                "Auto:\n" +
                "  Flow Configuration Mode: view Welbetor.IA.Fcw.UI.ViewClassic.FlowConfigurationModeView, view model Welbetor.IA.Fcw.UI.FlowConfigurationMode.FlowConfigurationModeViewModel created\n" +
                "  Fluid Type: view Welbetor.IA.Fcw.UI.ViewClassic.FluidTypeSetupView, view model Welbetor.IA.Fcw.UI.FluidTypeSetup.FluidTypeSetupViewModel created\n" +
                "  Natural Gas: view Welbetor.IA.Fcw.UI.ViewClassic.NaturalGasSetupView, view model Welbetor.IA.Fcw.UI.NaturalGasSetup.NaturalGasViewModel created\n" +
                "  Fluid Operating Range: view Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeView, view model Welbetor.IA.Fcw.UI.FluidOperatingRangeSetup.OperatingRangeSetupViewModel (holds a WPF element: created where WPF runs)\n" +
                "  Fluid Physical Property: view Welbetor.IA.Fcw.UI.ViewClassic.FluidPhysicalPropertyView, view model Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup.FluidPhysicalPropertyViewModel created\n" +
                "  Primary Device and Pipe: view Welbetor.IA.Fcw.UI.ViewClassic.PrimaryDeviceAndPipeSetupView, view model Welbetor.IA.Fcw.UI.PrimaryDeviceAndPipeSetup.PrimaryDeviceAndPipeSetupViewModel created\n" +
                "  Apply Flow Configuration: view Welbetor.IA.Fcw.UI.ViewClassic.ApplyFlowConfigurationView, view model Welbetor.IA.Fcw.UI.ApplyFlowConfiguration.ApplyFlowConfigurationViewModel created\n" +
                "Basic:\n" +
                "  Flow Configuration Mode: view Welbetor.IA.Fcw.UI.ViewClassic.FlowConfigurationModeView, view model Welbetor.IA.Fcw.UI.FlowConfigurationMode.FlowConfigurationModeViewModel created\n" +
                "  Basic Mode: view Welbetor.IA.Fcw.UI.ViewClassic.BasicModeSetupView, view model Welbetor.IA.Fcw.UI.BasicModeSetup.BasicModeSetupViewModel created\n" +
                "  Apply Flow Configuration: view Welbetor.IA.Fcw.UI.ViewClassic.ApplyFlowConfigurationView, view model Welbetor.IA.Fcw.UI.ApplyFlowConfiguration.ApplyFlowConfigurationViewModel created\n" +
                "fluid type Liquid: 1, 3\n" +
                "fluid type Gas: 4 (-5 ISO12213 physical properties, -4 ISO12213 molar-composition analysis, -3 AGA8 Gross Characterization Method 2, -2 AGA8 Gross Characterization Method 1, -1 AGA8 Detail Characterization Method), 5 (-102 Saturated steam, -101 Superheated and Saturated Steam), 6, 7\n" +
                Aga8Components +
                "primary device type Orifice: 2/0 2 Orifice Corner Taps [ISO5167-1 1991]; 3/0 3 Orifice Corner Taps [ISO5167-2 2003]; 4/0 4 Orifice Corner Taps [ASME MFC-3M 1989]; 5/0 5 Orifice Flange Taps [ISO5167-1 1991]; 6/0 6 Orifice Flange Taps [ISO5167-2 2003]; 7/0 7 Orifice Flange Taps [ASME MFC-3M 1989]; 8/0 8 Orifice Flange Taps [AGA No.3 1992]; 9/0 9 Orifice D and D/2 Taps [ISO5167-1 1991]; 10/0 10 Orifice D and D/2 Taps [ISO5167-2 2003]; 11/0 11 Orifice D and D/2 Taps [ASME MFC-3M 1989]\n" +
                "primary device type Nozzle: 12/0 12 ISA1932 nozzle [ISO5167-1 1991/ ISO5167-3 2003]; 13/0 13 Long radius nozzle [ISO5167-1 1991/ ISO5167-3 2003]; 14/1 14a ASME FLOW NOZZLES [ASME MFC-3M 1989] (14a); 14/2 14b ASME FLOW NOZZLES [ASME MFC-3M 1989] (14b); 14/3 14c ASME FLOW NOZZLES [ASME MFC-3M 1989] (14c); 15/0 15 Venturi nozzle [ISO5167-1 1991/ ISO5167-3 2003]\n" +
                "primary device type Venturi: 16/0 16 Classical Venturi tube 'as cast' convergent section [ISO5167-1 1991/ ISO5167-4 2003]; 17/0 17 ASME Venturi Tubes With a rough Cast or Fabricated Convergent [ASME MFC-3M 1989]; 18/0 18 Classical Venturi tube with a machined convergent section    [ISO5167-1 1991/ ISO5167-4 2003]; 19/0 19 ASME Venturi Tubes With a machined convergent section [ASME MFC-3M 1989]; 20/0 20 Classical Venturi tube with a rough-welded sheet-iron convergent section [ISO5167-1 1991/ ISO5167-4 2003]\n" +
                "primary device type Fix: 1/0 1 User Defined Mode for Orifice, Nozzle and Venturi (Fixed Mode)\n",
                FdtFrame.Program.Run("wizardpages", "QualeNor 375D", "fcw"));
        }

        [Fact]
        public void Fcw3WizardOffersTheExpandFcwPagesOfBothModes()
        {
            Assert.Equal(
                "Auto:\n" +
                "  Flow Configuration Mode: view Welbetor.IA.Fcw.UI.ViewClassic.FlowConfigurationModeView, view model Welbetor.IA.ExpandFcw.UI.FlowConfigurationMode.FlowConfigurationModeViewModel created\n" +
                "  Fluid Type: view Welbetor.IA.Fcw.UI.ViewClassic.FluidTypeSetupView, view model Welbetor.IA.ExpandFcw.UI.FluidTypeSetup.FluidTypeSetupViewModel created\n" +
                "  Natural Gas: view Welbetor.IA.Fcw.UI.ViewClassic.NaturalGasSetupView, view model Welbetor.IA.ExpandFcw.UI.NaturalGasSetup.NaturalGasViewModel (holds a WPF element: created where WPF runs)\n" +
                "  Fluid Operating Range: view Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeView, view model Welbetor.IA.ExpandFcw.UI.FluidOperatingRangeSetup.OperatingRangeSetupViewModel (holds a WPF element: created where WPF runs)\n" +
                "  Fluid Physical Property: view Welbetor.IA.Fcw.UI.ViewClassic.FluidPhysicalPropertyView, view model Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup.FluidPhysicalPropertyViewModel created\n" +
                "  Primary Device and Pipe: view Welbetor.IA.Fcw.UI.ViewClassic.PrimaryDeviceAndPipeSetupView, view model Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup.PrimaryDeviceAndPipeSetupViewModel created\n" +
                "  Flow Coefficient and Discharge Coefficient: view Welbetor.IA.Fcw.UI.ViewClassic.FlowCoefficientDischargeCoefficientView, view model Welbetor.IA.ExpandFcw.UI.FlowCoefficientAndDischargeCoefficientSetup.FlowCoefficientDischargeCoefficientVM created\n" +
                "  Gas Expansion Factor: view Welbetor.IA.Fcw.UI.ViewClassic.GasExpansionFactorSetupView, view model Welbetor.IA.ExpandFcw.UI.GasExpansionFactorSetup.GasExpansionFactorSetupVM created\n" +
                "  Apply Flow Configuration: view Welbetor.IA.Fcw.UI.ViewClassic.ApplyFlowConfigurationView, view model Welbetor.IA.ExpandFcw.UI.ApplyFlowConfiguration.ApplyFlowConfigurationViewModel created\n" +
                "Basic:\n" +
                "  Flow Configuration Mode: view Welbetor.IA.Fcw.UI.ViewClassic.FlowConfigurationModeView, view model Welbetor.IA.ExpandFcw.UI.FlowConfigurationMode.FlowConfigurationModeViewModel created\n" +
                "  Basic Mode: view Welbetor.IA.Fcw.UI.ViewClassic.BasicModeSetupView, view model Welbetor.IA.ExpandFcw.UI.BasicModeSetup.BasicModeSetupViewModel created\n" +
                "  Apply Flow Configuration: view Welbetor.IA.Fcw.UI.ViewClassic.ApplyFlowConfigurationView, view model Welbetor.IA.ExpandFcw.UI.ApplyFlowConfiguration.ApplyFlowConfigurationViewModel created\n",
                FdtFrame.Program.Run("wizardpages", "QualeNor 375D", "fcw3"));
        }

        [Fact]
        public void DyfWizardOffersItsAutoPagesWithTheirViewModels()
        {
            Assert.Equal(
                "Auto:\n" +
                "  Flow Configuration Mode: view Welbetor.IA.Fcw.UI.ViewClassic.FlowConfigurationModeView, view model Welbetor.IA.Dyf.Fcw.UI.FlowConfigurationMode.FlowConfigurationModeViewModel created\n" +
                "  Fluid Type: view Welbetor.IA.Fcw.UI.ViewClassic.FluidTypeSetupView, view model Welbetor.IA.Dyf.Fcw.UI.FluidTypeSetup.FluidTypeSetupViewModel (holds a WPF element: created where WPF runs)\n" +
                "  Natural Gas: view Welbetor.IA.Fcw.UI.ViewClassic.NaturalGasSetupView, view model Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup.NaturalGasViewModel (holds a WPF element: created where WPF runs)\n" +
                "  Fluid Operating Range: view Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeView, view model Welbetor.IA.Dyf.Fcw.UI.FluidOperatingRangeSetup.OperatingRangeSetupViewModel (holds a WPF element: created where WPF runs)\n" +
                "  Fluid Physical Property: view Welbetor.IA.Fcw.UI.ViewClassic.FluidPhysicalPropertyView, view model Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup.FluidPhysicalPropertyViewModel created\n" +
                "  Apply Flow Configuration: view Welbetor.IA.Fcw.UI.ViewClassic.ApplyFlowConfigurationView, view model Welbetor.IA.Dyf.Fcw.UI.ApplyFlowConfiguration.ApplyFlowConfigurationViewModel created\n" +
                "fluid type Liquid: 1, 3\n" +
                "fluid type Gas: 4 (-1 AGA8 Detail Characterization Method, -2 AGA8 Gross Characterization Method 1, -3 AGA8 Gross Characterization Method 2, -4 ISO12213 molar-composition analysis, -5 ISO12213 physical properties), 5 (-101 Superheated and Saturated Steam, -102 Saturated steam), 6, 7\n" +
                Aga8Components,
                FdtFrame.Program.Run("wizardpages", "QualeNor 375D", "dyf"));
        }

        /// <summary>The AGA8 detail page's table of the FCW and DYF wizards: the engines' 21 components for each method that page takes.</summary>
        private const string Aga8Components =
            "AGA8 -4 ISO12213 molar-composition analysis: 1 Methane, 2 Nitrogen, 3 Carbon dioxide, 4 Ethane, 5 Propane, 6 Water, 7 Hydrogen sulfide, 8 Hydrogen, 9 Carbon monoxide, 10 Oxygen, 11 i-Butane, 12 n-Butane, 13 i-Pentane, 14 n-Pentane, 15 n-Hexane, 16 n-Heptane, 17 n-Octane, 18 n-Nonane, 19 n-Decane, 20 Helium, 21 Argon\n" +
            "AGA8 -1 AGA8 Detail Characterization Method: 1 Methane, 2 Nitrogen, 3 Carbon dioxide, 4 Ethane, 5 Propane, 6 Water, 7 Hydrogen sulfide, 8 Hydrogen, 9 Carbon monoxide, 10 Oxygen, 11 i-Butane, 12 n-Butane, 13 i-Pentane, 14 n-Pentane, 15 n-Hexane, 16 n-Heptane, 17 n-Octane, 18 n-Nonane, 19 n-Decane, 20 Helium, 21 Argon\n";

        /// <summary>
        /// The wizard file holds a gas's DIPPR data; the gas set up in the Gas (DIPPR) category and selected by its name
        /// brings its limits to the operating range page, and a range above its maximum temperature (80 degC = 353.15 K
        /// over 320 K) gives the engine's warning. The page refuses a range whose maximum is below its minimum with the
        /// error text of part 106 (texts are the key names).
        /// </summary>
        [Fact]
        public void DyfOperatingRangeAnswersWithTheRangeAndDipprLimitsAndTheReversedRangeIsRefused()
        {
            Assert.Equal(
                "wizard file: Succeed\n" +
                "operating range: 0 The temperature range reaches outside the range of the physical property data (250 K to 320 K).\n" +
                "Methane: pressure 100 to 500 KPaGauge, temperature 20 to 80 Celcius, atmospheric 101.325 Kpa, reference 101.325 Kpa and 0 Celcius\n" +
                "DIPPR data: id 1, name \"Methane\", temperature 250 to 320 K, pressure 11700 to 5000000\n" +
                "maximum temperature typed below the minimum: MinTempGreaterThanMaxTempError\n",
                FdtFrame.Program.Run("dyfoperatingrange", "QualeNor 375D", "Methane", "250", "320", "11700", "5000000", "0.717", "100", "500", "20", "80"));
        }

        /// <summary>The DYF wizard's context and agent: the page's request gets Answer's reply, or its exception at EndProcessMessage.</summary>
        private sealed class DyfWizard : DyfFcw.IFcwContext, DyfFcw.IUiDataAccessProxyAgent
        {
            public Func<Dyf.Messages.FcwRequestMessage, Dyf.Messages.FcwResponseMessage> Answer;

            public int CultureID => 1033;
            public DyfFcw.IUiDataAccessProxyAgent UiDataAccessProxyAgent => this;
            public DyfFcw.IFcwUiFunction FcwUiFunction => null;
            public string BusID => "FF";

            public void SetCustomActions(IEnumerable<Dyf.Actions.FcwApplicationSpecificActionItem> customActions)
            {
            }

            public void SetStandardActions(IEnumerable<Dyf.Actions.FcwStandardActionItem> standardActions)
            {
            }

            public IAsyncResult BeginProcessMessage(IEnumerable<Dyf.Messages.FcwRequestMessage> requests, AsyncCallback callback, object asyncState)
            {
                var answer = new System.Threading.Tasks.TaskCompletionSource<IEnumerable<Dyf.Messages.FcwResponseMessage>>(asyncState);
                try
                {
                    answer.SetResult(new[] { Answer(System.Linq.Enumerable.First(requests)) });
                }
                catch (Exception e)
                {
                    answer.SetException(e);
                }
                callback(answer.Task);
                return answer.Task;
            }

            public IEnumerable<Dyf.Messages.FcwResponseMessage> EndProcessMessage(IAsyncResult asyncResult)
            {
                return ((System.Threading.Tasks.Task<IEnumerable<Dyf.Messages.FcwResponseMessage>>)asyncResult).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Opens the DYF physical property page on a liquid with one density row (300 K, 200 kPa, 1000 kg/m3) and one
        /// viscosity row (300 K, 0.001 Pa s) shown in degC; returns the page and its result code.
        /// </summary>
        private static DyfPage OpenDyfPhysicalPropertyPage(out DyfFcw.WizardResultCode? code)
        {
            var density = new Dyf.FluidPhysicalPropertySetup.FluidDensityInitInfo
            {
                DisplayDensityUnit = DyfUnits.DensityUnits.KilogramsPerCubicMeter,
                DisplayFluidStaticPressureUnit = DyfUnits.FluidStaticPressureUnits.KPaAbsolute,
                DisplayTemperatureUnit = DyfUnits.TemperatureUnits.Kelvin,
                StandardAtmosphericPressure = new Dyf.Data.AtmosphericPressureDataValue { Value = 101.325 },
                ReferenceDensity = new Dyf.Data.DensityDataValue(1000, DyfUnits.DensityUnits.KilogramsPerCubicMeter),
            };
            var densityRows = new Dyf.FluidPhysicalPropertySetup.FluidDensityInfoCollection(DyfUnits.DensityUnits.KilogramsPerCubicMeter, DyfUnits.TemperatureUnits.Kelvin, DyfUnits.FluidStaticPressureUnits.KPaAbsolute);
            densityRows.Add(new Dyf.FluidPhysicalPropertySetup.FluidDensityInfoItem(new Dyf.Data.FluidStaticPressureDataValue(200, DyfUnits.FluidStaticPressureUnits.KPaAbsolute),
                new Dyf.Data.DensityDataValue(1000, DyfUnits.DensityUnits.KilogramsPerCubicMeter), new Dyf.Data.TemperatureDataValue(300, DyfUnits.TemperatureUnits.Kelvin)));
            density.SetFluidDensityInfoCollection(densityRows);
            var viscosity = new Dyf.FluidPhysicalPropertySetup.FluidViscosityInitInfo { ViscosityDisplayUnit = DyfUnits.ViscosityUnits.Pas, TemperatureDisplayUnit = DyfUnits.TemperatureUnits.Celsius };
            var viscosityRows = new Dyf.FluidPhysicalPropertySetup.ViscosityItemCollection(DyfUnits.ViscosityUnits.Pas, DyfUnits.TemperatureUnits.Kelvin);
            viscosityRows.Add(new Dyf.FluidPhysicalPropertySetup.FluidViscosityInfoItem { Temperature = new Dyf.Data.TemperatureDataValue(300, DyfUnits.TemperatureUnits.Kelvin), Viscosity = new Dyf.Data.ViscosityDataValue(0.001, DyfUnits.ViscosityUnits.Pas) });
            viscosity.SetViscosityItemCollection(viscosityRows);
            var info = new Dyf.FluidPhysicalPropertySetup.FluidPhysicalPropertySetupInitInfo
            {
                FluidType = Dyf.FluidTypeSetup.FluidType.Liquid,
                FluidCategory = Dyf.FluidTypeSetup.CategoryType.LiquidCustomDataTable,
                FluidDensityInitInfo = density,
                FluidViscosityInitInfo = viscosity,
            };
            DyfFcw.WizardResultCode? result = null;
            var page = new DyfPage();
            page.OnInitializedCompleted += (s, e) => result = e.resultCode;
            page.Initialize(new DyfWizard { Answer = r => new Dyf.Messages.GetFluidPhysicalPropertyInitInfoResponseMessage(info) });
            code = result;
            return page;
        }

        /// <summary>The DYF physical property page reports a failed start when its request fails, rather than leaving the wizard waiting.</summary>
        [Fact]
        public void DyfPhysicalPropertyPageFailsWhenItsRequestFails()
        {
            DyfFcw.WizardResultCode? code = null;
            var page = new DyfPage();
            page.OnInitializedCompleted += (s, e) => code = e.resultCode;
            page.Initialize(new DyfWizard { Answer = r => { throw new TimeoutException(); } });
            Assert.Equal(DyfFcw.WizardResultCode.Failed, code);
        }

        /// <summary>Viscosity temperatures shown in degC and switched back to K show their K values again (300 K, not 26.85).</summary>
        [Fact]
        public void DyfViscosityTemperaturesSwitchedBackToKelvinShowTheKelvinValues()
        {
            var page = OpenDyfPhysicalPropertyPage(out var code);
            Assert.Equal(DyfFcw.WizardResultCode.Next, code);
            var row = page.ViscosityViewModel.ViscosityItemCollection.ViscosityItems[0];
            Assert.Equal(26.85, row.Temperature.Value, 6);

            page.ViscosityViewModel.TemperatureDisplayUnit = DyfUnits.TemperatureUnits.Kelvin;

            Assert.Equal(300, row.Temperature.Value, 6);
            Assert.Equal(DyfUnits.TemperatureUnits.Kelvin, row.Temperature.Unit);
        }

        /// <summary>Viscosity temperatures shown in degF when the viscosity unit changes show their degC values after a switch to degC.</summary>
        [Fact]
        public void DyfViscosityTemperaturesShownInFahrenheitAcrossAViscosityUnitChangeShowTheirCelsiusValues()
        {
            var page = OpenDyfPhysicalPropertyPage(out _);
            var row = page.ViscosityViewModel.ViscosityItemCollection.ViscosityItems[0];

            page.ViscosityViewModel.TemperatureDisplayUnit = DyfUnits.TemperatureUnits.Fahrenheit;
            page.ViscosityViewModel.ViscosityDisplayUnit = DyfUnits.ViscosityUnits.LbFtSec;
            page.ViscosityViewModel.TemperatureDisplayUnit = DyfUnits.TemperatureUnits.Celsius;

            Assert.Equal(26.85, row.Temperature.Value, 6);
        }

        /// <summary>Pressures switched to psi, then the density unit, then back to kPa show their kPa values again.</summary>
        [Fact]
        public void DyfDensityPressuresSwitchedBackToKpaAfterADensityUnitChangeShowTheKpaValues()
        {
            var page = OpenDyfPhysicalPropertyPage(out _);
            var row = page.DensityViewModel.FluidPhysicalSetupDensityCollection.Items[0];

            page.DensityViewModel.FluidStaticPressureUnit = DyfUnits.FluidStaticPressureUnits.PsiAbsolute;
            page.DensityViewModel.DensityUnit = DyfUnits.DensityUnits.PoundsPerCubicFeet;
            page.DensityViewModel.FluidStaticPressureUnit = DyfUnits.FluidStaticPressureUnits.KPaAbsolute;

            Assert.Equal(200, row.Pressure.Value, 6);
            Assert.Equal(DyfUnits.FluidStaticPressureUnits.KPaAbsolute, row.Pressure.Unit);
        }

        private sealed class Wizard : IFcwContext, IUiDataAccessProxyAgent
        {
            public Func<FcwRequestMessage, FcwResponseMessage> Answer;

            public int CultureID => 1033;
            public IUiDataAccessProxyAgent UiDataAccessProxyAgent => this;
            public IFcwUiFunction FcwUiFunction => null;
            public string BusID => "bus";

            public void SetCustomActions(IEnumerable<FcwApplicationSpecificActionItem> customActions)
            {
            }

            public void SetStandardActions(IEnumerable<FcwStandardActionItem> standardActions)
            {
            }

            public void ProcessMessage(List<FcwRequestMessage> requests, Action<List<FcwResponseMessage>> callback = null)
            {
                callback?.Invoke(new List<FcwResponseMessage> { Answer(requests[0]) });
            }
        }

        private static WizardResultCode? StartNaturalGasPage(CategoryType category, string method)
        {
            var wizard = new Wizard
            {
                Answer = r => r is GetFluidSetupInfoRequestMessage
                    ? (FcwResponseMessage)new GetFluidSetupInfoResponseMessage(new FluidSetupInformation { UI_FluidCat = (int)category })
                    : new GetNaturalGasSetupInfoResponseMessage(new NaturalGasSetupInfo { Gbl_PhysicalPropertyName = method }),
            };
            WizardResultCode? code = null;
            var page = new NaturalGasViewModel();
            page.OnInitializedCompleted += (s, e) => code = e.resultCode;
            page.Initialize(wizard);
            return code;
        }

        /// <summary>The FCW natural gas page goes past other fluids and fails on a method it has no page for.</summary>
        [Fact]
        public void FcwNaturalGasPageIsSkippedForAnotherFluidAndFailsForAnUnknownMethod()
        {
            Assert.Equal(WizardResultCode.Skip, StartNaturalGasPage(CategoryType.Steam, "AGA8 Detail Characterization Method"));
            Assert.Equal(WizardResultCode.Failed, StartNaturalGasPage(CategoryType.NaturalGas, "Saturated steam"));
        }
    }
}
