/*
 * Drives the wizard's request handlers against one shared FcwCalculations engine and then reads
 * the engine's stored setup back through its getters. Each test builds handlers around the `calc`
 * field, so what one handler stores is what the next one and the getters see. The tests set the
 * fluid first, then the natural-gas composition where there is one, then the operating range, and
 * the density assertions depend on that order. SetFluid and SetRange build the two most-used
 * requests, IdealGas gives expected densities, and Near compares with a relative tolerance. The
 * file tests write bytes from one engine and open them in a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Fcw.Calculations;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.MessageHandlers.ActionHandler;
using Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 110 (Welbetor.IA.Fcw.MessageHandlers) with the flow configuration engine
    /// (Welbetor.IA.Fcw.Calculations): the wizard pages send their request messages to the
    /// handlers, which hold one engine between them. Tables are in degC, Pa and kg/m3.
    /// AGA8 molar masses (g/mol): CH4 16.043, N2 28.0135; R = 8.314462618 J/(mol K).
    /// </summary>
    public class FcwWizardHandlerTests
    {
        /// <summary>
        /// Category codes sent as UI_FluidCat; the tests pair them with fluid type 1 for liquids
        /// and 2 for gases.
        /// </summary>
        private const int LiquidDippr = 1, LiquidCustom = 3, NaturalGas = 4, GasDippr = 6;

        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test starts from a
        /// fresh engine.
        /// </summary>
        private readonly FcwCalculations calc = new FcwCalculations();

        private static void Near(double expected, double actual, double tolerance = 1e-9)
        {
            // The tolerance is relative once |expected| exceeds 1 and absolute below that: 601325
            // with 1e-9 allows a difference of about 6e-4, while 0.5 allows only 1e-9.
            Assert.True(Math.Abs(expected - actual) <= tolerance * Math.Max(1.0, Math.Abs(expected)), $"expected {expected}, got {actual}");
        }

        private void SetFluid(int type, int category, string name, List<Dippr> gasDippr = null)
        {
            // GasDipprList stays null unless the caller passes one, which is how
            // FluidSetupComesBackAsSetAndKeepsTheDipprList sends a set without a list.
            var info = new FluidSetupInformation { UI_FluidType = type, UI_FluidCat = category, UI_FluidName = name, GasDipprList = gasDippr };
            // Only the response type is checked; the set is assumed to succeed.
            Assert.IsType<SetFluidSetupInfoResponseMessage>(
                new SetFluidSetupInfoHandler(calc, null).ProcessDtmMessage(new SetFluidSetupInfoRequestMessage(info)));
        }

        private SetOperatingRangeInfoResponseMessage SetRange(int category, double minP, double maxP, FluidStaticPressureUnits pUnit, double minT, double maxT)
        {
            // Only the maxima carry a unit; the minima are bare numbers in that same unit. The
            // 101.325 kPa atmosphere turns gauge into absolute: 100 kPa gauge becomes 201.325 kPa,
            // which is 201325 Pa.
            var range = new FluidOperatingRangeInfo
            {
                FluidCat = category,
                MinimumPressure = minP,
                Pressure = new FluidStaticPressureDataValue(maxP, pUnit),
                AtmosphericPressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.KPaAbsolute },
                MinimumTemperature = minT,
                Temperature = new TemperatureDataValue(maxT, TemperatureUnits.Celsius),
                ReferencePressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.KPaAbsolute },
                ReferenceTemperature = new TemperatureDataValue(20, TemperatureUnits.Celsius),
            };
            // The cast throws if the handler answers with another message type.
            return (SetOperatingRangeInfoResponseMessage)new SetOperatingRangeInfoHandler(calc, null)
                .ProcessDtmMessage(new SetOperatingRangeInfoRequestMessage(range));
        }

        private static double IdealGas(double molarMass, double pascal, double kelvin)
        {
            // rho = p M / (R T) with M converted from g/mol to kg/mol: the 90/10 mixture (M =
            // 17.24005) at 101325 Pa and 293.15 K gives about 0.7167 kg/m3.
            return pascal * molarMass / 1000.0 / (8.314462618 * kelvin);
        }

        [Fact]
        public void NaturalGasOperatingRangeIsStoredInSIAndGivesIdealGasDensitiesOfTheAgaMixture()
        {
            SetFluid(2, NaturalGas, "Natural gas");
            // Positions 0 and 1 hold methane and nitrogen, as marked below; the other 19 fractions
            // stay 0.
            var y21 = new List<double>(new double[21]);
            y21[0] = 0.9;   // methane
            y21[1] = 0.1;   // nitrogen
            // The composition goes in before the range, and the density assertions below use this
            // mixture's molar mass.
            new SetNaturalGasSetupAgaInfoHandler(calc, null).ProcessDtmMessage(new SetNaturalGasSetupAgaInfoRequestMessage(y21, 1.0));

            var response = SetRange(NaturalGas, 100, 500, FluidStaticPressureUnits.KPaGauge, 20, 80);

            Assert.Equal(0, response.ReturnValue);
            Assert.Equal(string.Empty, response.ErrorMessage);
            var stored = calc.GetOperatingRangeInfo();
            // 100 kPa gauge plus 101.325 kPa gives 201325 Pa, 500 gives 601325 Pa, and 20 and 80
            // degC give 293.15 and 353.15 K.
            Near(201325, stored.UI_RangeP1Standard);
            Near(601325, stored.UI_RangeP2Standard);
            Near(293.15, stored.UI_RangeT1Standard);
            Near(353.15, stored.UI_RangeT2Standard);
            Near(101325, stored.UI_PressRefStandard);

            double m = 0.9 * 16.043 + 0.1 * 28.0135;
            var physical = calc.GetPhysicalPropertySetupInfo();
            Assert.Equal(2, physical.UI_FluidType);
            // The gas table is 2 pressures by 3 temperatures, six rows in all.
            Assert.Equal(2, physical.Mgt_GasDensPressDiv);
            Assert.Equal(3, physical.Mgt_GasDensTempDiv);
            Near(m, physical.UI_MolWeight);
            Near(IdealGas(m, 101325, 293.15), physical.UI_RefDensValueStandard);
            int i = 0;
            // Temperatures are the outer loop, so rows run (T1,P1), (T1,P2), (T2,P1)... The middle
            // temperature 323.15 K lies halfway between the ends, and table temperatures are in
            // degC while the range is in kelvin.
            foreach (double t in new[] { 293.15, 323.15, 353.15 })
                foreach (double p in new[] { 201325.0, 601325.0 })
                {
                    Near(t - 273.15, physical.UI_DensTempStandard[i]);
                    Near(p, physical.UI_DensAbsPressStandard[i]);
                    Near(IdealGas(m, p, t), physical.UI_DensStandard[i]);
                    i++;
                }
        }

        [Fact]
        public void RangeOutsideTheDipprDataIsReportedWithItsMessage()
        {
            // The range below is 0..50 degC, that is 273.15..323.15 K, so its top lies above this
            // entry's 300 limit. The test expects 300 to appear in the message.
            var dippr = new List<Dippr> { new Dippr { DipprName = "Ethylene", DipprID = 1101, DipprTmin = 200, DipprTmax = 300 } };
            SetFluid(2, GasDippr, "Ethylene", dippr);
            // The name is looked up in the stored list and answers with its DipprID.
            var code = (SetFluidNameMethodCodeResponseMessage)new SetFluidNameMethodCodeHandler(calc, null)
                .ProcessDtmMessage(new SetFluidNameMethodCodeRequestMessage("Ethylene"));
            Assert.Equal(1101, code.FluidNameMethodCode);

            var response = SetRange(GasDippr, 100, 200, FluidStaticPressureUnits.KPaAbsolute, 0, 50);

            // Being out of range is only a warning: the return value and Gbl_ErrorCode stay 0
            // while the message is filled.
            Assert.Equal(0, response.ReturnValue);
            Assert.Contains("300", response.ErrorMessage);
            Assert.Equal(0, calc.GetOperatingRangeInfo().Gbl_ErrorCode);
        }

        [Fact]
        public void UnknownDipprMethodCodeFails()
        {
            SetFluid(1, LiquidDippr, "Water");
            // No DIPPR entry with ID 4711 has been supplied, so the lookup fails and reports
            // position -1.
            var response = (GetDipprChemPositionResponseMessage)new GetDipprChemPositionHandler(calc, null)
                .ProcessDtmMessage(new GetDipprChemPositionRequestMessage(4711));
            Assert.Equal(FcwResult.Fail, response.FcwResultInfo.Result);
            Assert.Equal(-1, response.ChemPos);
        }

        [Fact]
        public void FluidSetupComesBackAsSetAndKeepsTheDipprList()
        {
            var dippr = new List<Dippr> { new Dippr { DipprName = "Ethylene", DipprID = 1101, DipprTmin = 200, DipprTmax = 300 } };
            SetFluid(2, GasDippr, "Ethylene", dippr);
            // The second set has no list; the assertion on 1101 below shows that the stored list
            // survives.
            SetFluid(2, GasDippr, "Ethylene");

            var back = ((GetFluidSetupInfoResponseMessage)new GetFluidSetupInfoHandler(calc, null)
                .ProcessDtmMessage(new GetFluidSetupInfoRequestMessage())).FluidSetupInfo;

            Assert.Equal(2, back.UI_FluidType);
            Assert.Equal(GasDippr, back.UI_FluidCat);
            Assert.Equal("Ethylene", back.UI_FluidName);
            Assert.Equal(1101, back.GasDipprList.Single().DipprID);
        }

        [Fact]
        public void LiquidDensityTableGivesBaseDensityAndTemperatureCoefficient()
        {
            SetFluid(1, LiquidCustom, "Oil");
            SetRange(LiquidCustom, 100, 500, FluidStaticPressureUnits.KPaAbsolute, 20, 80);
            var physical = calc.GetPhysicalPropertySetupInfo();
            Assert.Equal(3, physical.Mgt_LqdDensTempDiv);
            // Twenty and 80 degC give rows at 20, 50 and 80. Rounding to 9 places absorbs the
            // error of converting to kelvin and back.
            Assert.Equal(new[] { 20.0, 50.0, 80.0 }, physical.UI_DensTempStandard.Select(t => Math.Round(t, 9)));
            // rho = 850 (1 - 0.0007 (t - 20)) at the reference temperature 20 degC.
            for (int i = 0; i < 3; i++)
                physical.UI_DensStandard[i] = 850 * (1 - 0.0007 * (physical.UI_DensTempStandard[i] - 20));

            // The handler fits the edited table. For rho = 850 (1 - 0.0007 (t - 20)), rho at 50
            // degC is 832.15, so the base at 20 degC is 850 and the slope divided by the base is
            // -0.0007 per degC.
            var response = (GetXmtrParamResponseMessage)new GetXmtrParamHandler(calc, null)
                .ProcessDtmMessage(new GetXmtrParamRequestMessage(physical));

            Assert.Equal(0, response.ReturnValue);
            Near(850, response.PhysicalPropertySetupInfo.UI_RefDensValueStandard, 1e-6);
            var setup = calc.GetSetupModeInfo();
            Near(850, setup.Xmtr_SimpleDensityBase, 1e-6);
            Near(-0.0007, setup.Xmtr_SimpleTempK1ForLqdVar, 1e-6);
            Assert.Equal(1, setup.Xmtr_FluidTypeCode);
        }

        [Fact]
        public void TableWithoutATemperatureSpanIsTooNarrow()
        {
            SetFluid(1, LiquidCustom, "Oil");
            // Equal minimum and maximum temperatures leave the table with no span to fit.
            SetRange(LiquidCustom, 100, 500, FluidStaticPressureUnits.KPaAbsolute, 40, 40);

            var response = (GetXmtrParamResponseMessage)new GetXmtrParamHandler(calc, null)
                .ProcessDtmMessage(new GetXmtrParamRequestMessage(calc.GetPhysicalPropertySetupInfo()));

            // Return value 1 with sub-code 8 is what this test pins for a table that is too
            // narrow.
            Assert.Equal(1, response.ReturnValue);
            Assert.Equal(8, response.PhysicalPropertySetupInfo.Gbl_ErrorSubCode);
        }

        [Fact]
        public void SavedBinaryFileOpensIntoANewWizardWithTheSameSetup()
        {
            SetFluid(2, NaturalGas, "Natural gas");
            var y21 = new List<double>(new double[21]);
            y21[0] = 0.9;
            y21[1] = 0.1;
            new SetNaturalGasSetupAgaInfoHandler(calc, null).ProcessDtmMessage(new SetNaturalGasSetupAgaInfoRequestMessage(y21, 1.0));
            SetRange(NaturalGas, 100, 500, FluidStaticPressureUnits.KPaGauge, 20, 80);
            var written = (WriteBinaryFileResponseMessage)new WriteBinaryFileHandler(calc, null)
                .ProcessDtmMessage(new WriteBinaryFileRequestMessage());

            // A fresh engine, so everything asserted below can only come from the written bytes.
            var other = new FcwCalculations();
            var opened = (OpenBinaryFileResponseMessage)new OpenBinaryFileHandler(other, null)
                .ProcessDtmMessage(new OpenBinaryFileRequestMessage(written.Data));

            Assert.Equal(FcwResult.Succeed, opened.FcwResultInfo.Result);
            Assert.Equal("Natural gas", other.GetFluidSetupInfo().UI_FluidName);
            Near(601325, other.GetOperatingRangeInfo().UI_RangeP2Standard);
            // Exact equality, not Near: the densities must come back bit for bit.
            Assert.Equal(calc.GetPhysicalPropertySetupInfo().UI_DensStandard, other.GetPhysicalPropertySetupInfo().UI_DensStandard);
            Assert.Equal(y21.Select(v => v).ToList(), other.GetNaturalGasSetupAga().Y21);
        }

        [Fact]
        public void ASetWithoutAComponentListKeepsTheStoredComposition()
        {
            var y21 = new List<double>(new double[21]);
            y21[0] = 0.9;
            y21[1] = 0.1;
            var handler = new SetNaturalGasSetupAgaInfoHandler(calc, null);
            handler.ProcessDtmMessage(new SetNaturalGasSetupAgaInfoRequestMessage(y21, 1.0));
            // A null component list with the same second argument; the molar mass checked below is
            // still the 90/10 value 17.24005.
            handler.ProcessDtmMessage(new SetNaturalGasSetupAgaInfoRequestMessage(null, 1.0));

            Near(0.9 * 16.043 + 0.1 * 28.0135, calc.GetPhysicalPropertySetupInfo().UI_MolWeight);
        }

        [Fact]
        public void FileThatIsNotASavedConfigurationIsRefusedAndChangesNothing()
        {
            SetFluid(2, NaturalGas, "Natural gas");

            // Three bytes that are not a saved configuration.
            var opened = (OpenBinaryFileResponseMessage)new OpenBinaryFileHandler(calc, null)
                .ProcessDtmMessage(new OpenBinaryFileRequestMessage(new byte[] { 1, 2, 3 }));

            Assert.Equal(FcwResult.Fail, opened.FcwResultInfo.Result);
            Assert.False(string.IsNullOrEmpty(opened.FcwResultInfo.Description));
            // The fluid set before the failed open is still there, so a refused file leaves the
            // engine as it was.
            Assert.Equal("Natural gas", calc.GetFluidSetupInfo().UI_FluidName);
        }

        [Fact]
        public void ExpandedFileCarriesTheFlowCoefficientTable()
        {
            // The expanded engine uses its own file calls, WriteBinaryFile2 and OpenBinaryFile2,
            // and their results carry a ReturnValue where 0 means success.
            var calc2 = new FcwCalculations2();
            calc2.SetFlowCoefficientInfo(new Welbetor.IA.Fcw.Calculations.Datatypes.Expand.FlowCoefficientSetupInfo
            {
                UI_DisCoeffOption = 2, UI_TableNumOfPoints = 2,
                ReynoldsNumberList = new List<double> { 1e4, 1e6 }, CoefficientList = new List<double> { 0.61, 0.6 },
            });
            var other = new FcwCalculations2();

            Assert.Equal(0, other.OpenBinaryFile2(calc2.WriteBinaryFile2()).ReturnValue);

            Assert.Equal(new List<double> { 0.61, 0.6 }, other.GetFlowCoefficientSetupInfo().CoefficientList);
            // The coefficient option set on the flow-coefficient info reappears on the opened
            // engine's primary-element info as an unsigned 2.
            Assert.Equal(2u, ((Welbetor.IA.Fcw.Calculations.Datatypes.Expand.PrimaryElementSetupInformation)other.GetPrimaryElementSetupInfo()).UI_DisCoeffOption);
            // An empty byte array does not validate as an expanded file.
            Assert.NotEqual(0, other.ValidateBinaryFile2(new byte[0]).ReturnValue);
        }
    }
}
