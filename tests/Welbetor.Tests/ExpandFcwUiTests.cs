/*
 * Runs the expanded flow configuration wizard's pages, sequence list and validators without a
 * frame. The nested Wizard class acts as both the wizard context and the data access agent. Pages
 * send request lists to its ProcessMessage, which records them and answers at once with what the
 * test's Answer function returns for the first request, so Start can read the page's result right
 * after Initialize returns. New<T> builds the density table models by reflection. Validator checks
 * are called directly with values and limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.ExpandFcw.UI;
using Welbetor.IA.ExpandFcw.UI.FlowCoefficientAndDischargeCoefficientSetup;
using Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup;
using Welbetor.IA.ExpandFcw.UI.GasExpansionFactorSetup;
using Welbetor.IA.ExpandFcw.UI.Wizard;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Interfaces;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 207 (expanded flow configuration wizard UI): the page list built into the assembly and
    /// two pages that ask the DTM for their settings through the wizard's data access agent and
    /// either show, skip or fail. The agent here answers every request list with the responses a
    /// test gives and keeps the requests. Pages reading the region (SystemUtil.IsJapanCurrentRegion,
    /// a kernel32 call) are not run here.
    /// </summary>
    public class ExpandFcwUiTests
    {
        /// <summary>
        /// Implements both interfaces, so a page gets the agent back from its own context:
        /// UiDataAccessProxyAgent returns this.
        /// </summary>
        private sealed class Wizard : IFcwContext, IUiDataAccessProxyAgent
        {
            /// <summary>
            /// Holds every request of every list in arrival order, so tests can count the requests
            /// and inspect the last one sent.
            /// </summary>
            public readonly List<FcwRequestMessage> Requests = new List<FcwRequestMessage>();
            /// <summary>
            /// By default every request gets an empty response list, which the tests use to make a
            /// page's load fail.
            /// </summary>
            public Func<FcwRequestMessage, List<FcwResponseMessage>> Answer = r => new List<FcwResponseMessage>();

            public int CultureID => 1033;
            public IUiDataAccessProxyAgent UiDataAccessProxyAgent => this;
            public IFcwUiFunction FcwUiFunction => null;
            public string BusID => "bus";

            /// <summary>
            /// The pages' action lists are dropped; no test checks them.
            /// </summary>
            public void SetCustomActions(IEnumerable<FcwApplicationSpecificActionItem> customActions)
            {
            }

            public void SetStandardActions(IEnumerable<FcwStandardActionItem> standardActions)
            {
            }

            /// <summary>
            /// Only requests[0] chooses the answer, so a list of several requests gets the
            /// responses built for its first one. A null callback records the requests without
            /// replying.
            /// </summary>
            public void ProcessMessage(List<FcwRequestMessage> requests, Action<List<FcwResponseMessage>> callback = null)
            {
                Requests.AddRange(requests);
                callback?.Invoke(Answer(requests[0]));
            }
        }

        /// <summary>
        /// The handler is attached before Initialize so that a completion raised during the call is
        /// caught. If the page raises OnInitializedCompleted later or not at all, Start returns
        /// null.
        /// </summary>
        private static WizardResultCode? Start(FcwWizardContext page, Wizard wizard)
        {
            WizardResultCode? code = null;
            page.OnInitializedCompleted += (s, e) => code = e.resultCode;
            page.Initialize(wizard);
            return code;
        }

        [Fact]
        public void TheBuiltInPageListHasTheAutoAndBasicSequencesOfPagesOfThisAssembly()
        {
            // Single below throws if the Auto or Basic mode is missing or appears twice.
            var configurations = FcwSequenceUtility2.GetFlowConfigurationSequences().ToList();

            // The auto sequence holds 9 pages. The basic sequence holds three pages, named in this
            // order.
            Assert.Equal(9, configurations.Single(c => c.Mode == FlowConfigModeType.Auto).Sequences.Count());
            Assert.Equal(new[] { "Flow Configuration Mode", "Basic Mode", "Apply Flow Configuration" },
                configurations.Single(c => c.Mode == FlowConfigModeType.Basic).Sequences.Select(s => s.Name));
            // Page IDs must be unique within each mode; the same ID may recur in another mode.
            Assert.All(configurations, c => Assert.Equal(c.Sequences.Count(), c.Sequences.Select(s => s.ID).Distinct().Count()));
            // Every page of every mode must name this assembly and a class that the assembly
            // really contains. Validator serves only as a type known to live there.
            foreach (var info in configurations.SelectMany(c => c.Sequences).Select(s => s.ContentInfo.ViewModelInfo))
            {
                Assert.Equal("Welbetor.IA.ExpandFcw.UI.dll", info.Assembly);
                // the wizard creates each page from this name (some pages hold WPF fields, so only the name is checked)
                Assert.True(typeof(Validator).Assembly.GetType(info.ClassName) != null, info.ClassName);
            }
        }

        /// <summary>
        /// Answers a get with C1 0.5, C2 1.25 and the given option, and any other request with a
        /// set response. In the tests below, option 2 shows the page and option 1 skips it.
        /// </summary>
        private static Func<FcwRequestMessage, List<FcwResponseMessage>> GasExpansion(long option)
        {
            return r => r is GetGasExpansionSetupInfoRequestMessage
                ? new List<FcwResponseMessage> { new GetGasExpansionSetupInfoResponseMessage(new GasExpansionSetupInfo { UI_GasExpFacOption = option, C1 = 0.5, C2 = 1.25, UI_PEName = "Orifice" }) }
                : new List<FcwResponseMessage> { new SetGasExpansionInfoResponseMessage() };
        }

        [Fact]
        public void TheGasExpansionPageShowsTheUserCoefficientsAndSavesTheEditedOnes()
        {
            // Start sends one get request, and Save sends the second.
            var wizard = new Wizard { Answer = GasExpansion(2) };
            var page = new GasExpansionFactorSetupVM();

            Assert.Equal(WizardResultCode.Next, Start(page, wizard));
            Assert.Equal("Orifice", page.PrimaryDeviceAndDescription);
            Assert.Equal(new[] { 0.5, 1.25 }, new[] { page.ContentVM.C1, page.ContentVM.C2 });

            // The edit goes through the text property C2Value; the saved C2 is its number, 2.5.
            page.ContentVM.C2Value = "2.5";
            Result saved = null;
            // Subscribed before Save, so a completion raised inside Save sets saved.
            page.OnSaveCompleted += (s, e) => saved = e.Result;
            page.Save();

            Assert.False(saved.HasError);
            var set = Assert.IsType<SetGasExpansionInfoRequestMessage>(wizard.Requests.Last());
            // Exactly two requests, the load and the save, with nothing sent in between.
            Assert.Equal(2, wizard.Requests.Count);
            Assert.Equal(new[] { 0.5, 2.5 }, new[] { set.GasExpansionInfo.C1, set.GasExpansionInfo.C2 });
        }

        [Fact]
        public void TheGasExpansionPageReportsASaveAnsweredWithAnErrorAsFailed()
        {
            var loaded = GasExpansion(2);
            // Loads normally but answers the set with an ErrorResponseMessage, which the page must
            // report through HasError.
            var wizard = new Wizard { Answer = r => r is SetGasExpansionInfoRequestMessage ? new List<FcwResponseMessage> { new ErrorResponseMessage("not stored") } : loaded(r) };
            var page = new GasExpansionFactorSetupVM();
            Start(page, wizard);
            Result saved = null;
            page.OnSaveCompleted += (s, e) => saved = e.Result;
            page.Save();

            Assert.True(saved.HasError);
        }

        [Fact]
        public void TheGasExpansionPageIsSkippedForAComputedFactorAndFailsWithoutAnAnswer()
        {
            Assert.Equal(WizardResultCode.Skip, Start(new GasExpansionFactorSetupVM(), new Wizard { Answer = GasExpansion(1) }));
            // An empty answer list fails the page rather than skipping it.
            Assert.Equal(WizardResultCode.Failed, Start(new GasExpansionFactorSetupVM(), new Wizard()));
        }

        [Fact]
        public void ACoefficientNotGivenAsATableSkipsTheCoefficientPageAndNoAnswerFailsIt()
        {
            // UI_DisCoeffOption 1 with empty Reynolds number and coefficient lists. Every request
            // gets this same answer.
            var fixedValue = new Wizard
            {
                Answer = r => new List<FcwResponseMessage>
                {
                    new GetFlowCoefficientSetupInfoResponseMessage(new FlowCoefficientSetupInfo { UI_DisCoeffOption = 1, ReynoldsNumberList = new List<double>(), CoefficientList = new List<double>() }),
                },
            };

            Assert.Equal(WizardResultCode.Skip, Start(new FlowCoefficientDischargeCoefficientVM(), fixedValue));
            // The page sent only the one get request before skipping; Single fails if it sent
            // anything more.
            Assert.IsType<GetFlowCoefficientSetupInfoRequestMessage>(fixedValue.Requests.Single());
            Assert.Equal(WizardResultCode.Failed, Start(new FlowCoefficientDischargeCoefficientVM(), new Wizard()));
        }

        // A device whose fluid type is not set yet (0) opens the fluid type page on the first fluid type of the table.
        [Fact]
        public void AnUnsetFluidTypeOpensTheFluidTypePageOnTheFirstFluidType()
        {
            // the page's table reader (068's SerializationHelper) names the WPF message box, which the frame stand-in serves
            FdtFrame.Frame.ServeMessageBoxEnums();
            // Every request gets the same fluid setup, so the page sees fluid type 0 whatever it
            // asks for.
            var wizard = new Wizard
            {
                Answer = r => new List<FcwResponseMessage> { new GetFluidSetupInfoResponseMessage(new Welbetor.IA.Fcw.Calculations.Datatypes.FluidSetupInformation { UI_FluidType = 0 }) },
            };
            var page = new Welbetor.IA.ExpandFcw.UI.FluidTypeSetup.FluidTypeSetupViewModel();

            Assert.Equal(WizardResultCode.Next, Start(page, wizard));
            // Liquid is expected as the first entry of the page's fluid type table.
            Assert.Equal(Welbetor.IA.Fcw.Datatypes.FluidTypeSetup.FluidType.Liquid, page.SelectedFluidType.FluidType);
        }

        [Fact]
        public void OperatingValuesInsideTheirLimitsPassTheChecks()
        {
            // CheckTemperature passes here with 10 below 20, and the next test shows that 20 and
            // 20 fail. A pass is string.Empty for this check, whereas CheckTemperatureRange passes
            // with null.
            Assert.Equal(string.Empty, Validator.CheckTemperature(10, 20, 1033));
            // limits are in kelvin: 0 degC and 100 degC within 273.15 K to 373.15 K
            Assert.Null(Validator.CheckTemperatureRange(TemperatureUnits.Celsius, 0, 100, 273.15, 373.15, false, 1033));
            Assert.Null(Validator.CheckTemperatureRange(TemperatureUnits.Celsius, 0, 100, 273.15, 373.15, true, 1033));
            // limits are in kPa: 1 bar is 100 kPa
            Assert.Equal(string.Empty, Validator.CheckLowerPressureRange(FluidStaticPressureUnits.BarAbsolute, 1, 50, 500, 1033));
        }

        [Fact]
        public void AnOperatingValueOutsideItsLimitsGivesAMessage()
        {
            // Equal temperatures give a message, and 600 kPa lies above the 500 kPa upper limit.
            Assert.False(string.IsNullOrEmpty(Validator.CheckTemperature(20, 20, 1033)));
            Assert.False(string.IsNullOrEmpty(Validator.CheckLowerPressureRange(FluidStaticPressureUnits.KPaAbsolute, 600, 50, 500, 1033)));
        }

        [Fact]
        public void ARankineTemperatureIsCheckedAgainstTheKelvinLimits()
        {
            // 600 degR is 333.3 K, inside 273.15 K to 373.15 K; 700 degR is 388.9 K, above it
            Assert.Null(Validator.CheckTemperatureRange(TemperatureUnits.Rankine, 600, 700, 273.15, 373.15, false, 1033));
            // With the flag set, the call fails where it passed without the flag, so only then
            // does 700 degR (388.9 K) count against the 373.15 K upper limit.
            Assert.False(string.IsNullOrEmpty(Validator.CheckTemperatureRange(TemperatureUnits.Rankine, 600, 700, 273.15, 373.15, true, 1033)));
            // A reference temperature of 700 degR converts to 388.9 K, also above 373.15 K.
            Assert.False(string.IsNullOrEmpty(Validator.CheckRefTemperatureRange(TemperatureUnits.Rankine, 700, 273.15, 373.15, 1033)));
        }

        // The density table converts pressures from its base values, which are in kPa absolute; a row
        // edited while the pressures are shown in bar must not put bar values into the base.
        [Fact]
        public void ARowEditedWhileThePressuresAreInBarKeepsItsPressureWhenTheUnitChangesBack()
        {
            var row = New<FluidPhysicalSetupDensityItemModel>();
            row.Pressure = new FluidStaticPressureDataValue(200, FluidStaticPressureUnits.KPaAbsolute);
            row.Temperature = new TemperatureDataValue(300, TemperatureUnits.Kelvin);
            row.Density = new DensityDataValue(1000, DensityUnits.KilogramsPerCubicMeter);
            row.DensityTemp = 1000;
            row.StandardTemperature = 300;
            // A default atmospheric pressure is passed; every pressure in this test is absolute.
            var info = New<DensityItemCollectionInitInfo>(new List<FluidPhysicalSetupDensityItemModel> { row }, new AtmosphericPressureDataValue());
            info.DensityUnit = DensityUnits.KilogramsPerCubicMeter;
            info.TemperatureUnit = TemperatureUnits.Kelvin;
            info.FluidStaticPressureUnit = FluidStaticPressureUnits.KPaAbsolute;
            var table = New<FluidPhysicalSetupDensityItemCollectionModel>(info);

            // In bar the 200 kPa row shows as 2 bar. After editing the row and switching back, the
            // expected 200 kPa shows that the edit did not write 2 into the kPa base.
            table.FluidStaticPressureUnit = FluidStaticPressureUnits.BarAbsolute;
            table.Items[0].DensityTemp = 990;
            table.FluidStaticPressureUnit = FluidStaticPressureUnits.KPaAbsolute;

            Assert.Equal(200.0, table.Items[0].Pressure.Value, 6);
            Assert.Equal(FluidStaticPressureUnits.KPaAbsolute, table.Items[0].Pressure.Unit);
        }

        private static T New<T>(params object[] args)
        {
            // The binding flags admit non-public constructors, and the constructor is chosen by
            // the runtime types of args.
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }
    }
}
