/*
 * Drives the DYF flow configuration engine through the wizard's message handlers the way the pages
 * would. Each test owns one FcwCalculations, builds fresh handlers around it for every request,
 * and reads results back through Get handlers or straight from the engine. All the handlers share
 * the calc field, so whatever one request stores (unit lists, fluid, operating range, gas
 * composition) is what later requests see. Tests that depend on units load the device's unit lists
 * with DeviceUnits first, then set the fluid, then the range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Calculations;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.ActionHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.OperatingRangeSetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.PhysicalPropertySetupHandler;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 001 (Welbetor.IA.Dyf.Fcw.MessageHandlers) with the DYF flow configuration engine
    /// (Welbetor.IA.Dyf.Fcw.Calculations): the wizard pages send their request messages to the
    /// handlers, which hold one engine between them.
    /// Device unit codes: 1000 K, 1001 degC, 1002 degF; 1133 kPa, 1137 bar; 1097 kg/m3.
    /// AGA8 molar masses (g/mol): CH4 16.043, N2 28.0135, CO2 44.01, H2 2.0159; dry air 28.9625.
    /// </summary>
    public class DyfFcwWizardHandlerTests
    {
        /// <summary>
        /// Typed uint so they fit UnitList's params array and FcwEnumEntry without casts.
        /// </summary>
        private const uint DegC = 1001, Kelvin = 1000, DegF = 1002, KPa = 1133, Bar = 1137, KgPerM3 = 1097;

        /// <summary>
        /// xUnit makes a new class instance for each test, so each test starts from an unused
        /// engine, which every handler built in the helpers below shares.
        /// </summary>
        private readonly FcwCalculations calc = new FcwCalculations();

        /// <summary>
        /// Builds a uint8 enumeration parameter whose entries are the given codes, each labelled
        /// "u" plus its code (1001 gives "u1001"). No test here reads the labels.
        /// </summary>
        private static FcwDataTypeInfoValue UnitList(params uint[] codes)
        {
            var value = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataType.uint8));
            value.Value.Enumerator = new FcwEnumInfo(FcwEnumType.Enumerator, ParameterDataType.uint8,
                codes.Select(c => new FcwEnumEntry(c, "u" + c)).ToList());
            return value;
        }

        /// <summary>The unit enumerations the host returns for the arithmetic block.</summary>
        private void DeviceUnits(params uint[] temperatureUnits)
        {
            // Only the temperature list varies between tests. Pressure is fixed to kPa and bar and
            // density to kg/m3. The last two arguments are passed as they are.
            calc.InitializeUnits(new Dictionary<string, ParameterDataValue>
            {
                { FcwCalculations.TemperatureUnitParameter, UnitList(temperatureUnits) },
                { FcwCalculations.PressureUnitParameter, UnitList(KPa, Bar) },
                { FcwCalculations.DensityUnitParameter, UnitList(KgPerM3) },
            }, "bus", 1033);
        }

        /// <summary>
        /// A null unit leaves SelectedUnit null. AUnitLeftUnselected... uses this to send a
        /// quantity with no unit chosen.
        /// </summary>
        private static EnumInfo Quantity(double value, uint? unit)
        {
            return new EnumInfo(null) { Value = value, SelectedUnit = unit.HasValue ? new FcwEnumEntry(unit.Value, "") : null };
        }

        /// <summary>
        /// Builds a custom-gas fluid setup. Density is always given in kg/m3, and the name index -2
        /// is passed through unchanged.
        /// </summary>
        private static DyfFluidTypeSetupInfo CustomGas(string name, double baseT, uint? tUnit, double baseP, uint? pUnit, double density, double deviation)
        {
            return new DyfFluidTypeSetupInfo
            {
                ArithType = (int)FcwArithType.GAS_CUSTOM,
                CategoryType = CategoryType.GasCustomDataTable,
                NameInfo = new NameInfo(-2, name),
                BaseTemperatureData = Quantity(baseT, tUnit),
                BasePressureData = Quantity(baseP, pUnit),
                BaseDensityData = Quantity(density, KgPerM3),
                Deviation = deviation,
            };
        }

        private void SetFluid(DyfFluidTypeSetupInfo info)
        {
            // Fails the test at once if the set handler answers with any other message type.
            Assert.IsType<SetFluidSetupInfoResponseMessage>(
                new SetFluidSetupInfoHandler(calc, null).ProcessDtmMessage(new SetFluidSetupInfoRequestMessage(info)));
        }

        /// <summary>
        /// engine lets a test read the setup from a second FcwCalculations, as the binary file
        /// round trip does. Without it, calc is read.
        /// </summary>
        private DyfFluidTypeSetupInfo GetFluid(FcwCalculations engine = null)
        {
            // The cast throws straight away if the handler answers with a different message type.
            var response = (GetFluidSetupInfoResponseMessage)new GetFluidSetupInfoHandler(engine ?? calc, null)
                .ProcessDtmMessage(new GetFluidSetupInfoRequestMessage());
            return response.FluidSetupInfo;
        }

        private List<double> GetAga()
        {
            var response = (GetNaturalGasSetupAgaInfoResponseMessage)new GetNaturalGasSetupAgaHandler(calc, null)
                .ProcessDtmMessage(new GetNaturalGasSetupAgaInfoRequestMessage());
            // ToList makes a separate list, so a snapshot taken before a later request keeps its
            // values for comparison.
            return response.Y21.ToList();
        }

        private static void Near(double expected, double actual, double tolerance = 1e-9)
        {
            // Relative tolerance with a floor of 1. For an expected 201325 at 1e-9 the allowed
            // error is about 2.0e-4; for an expected 0.1 it stays an absolute 1e-9.
            Assert.True(Math.Abs(expected - actual) <= tolerance * Math.Max(1.0, Math.Abs(expected)), $"expected {expected}, got {actual}");
        }

        // ---- jobs ----

        [Fact]
        public void GasOperatingRangeIsStoredInSIAndGivesIdealGasDensitiesFromTheBaseConditions()
        {
            DeviceUnits(DegC);
            // The base conditions of 0 degC and 101.325 kPa at 1.2 kg/m3 are the reference that
            // the ideal-gas densities below scale from.
            SetFluid(CustomGas("Biogas", 0, DegC, 101.325, KPa, 1.2, 1.0));

            // The expected values below show that MinimumPressure is read in the same kPaG unit as
            // Pressure, and MinimumTemperature in degC like Temperature.
            var range = new FluidOperatingRangeInfo
            {
                FluidCat = (int)CategoryType.GasCustomDataTable,
                MinimumPressure = 100,
                Pressure = new FluidStaticPressureDataValue(500, FluidStaticPressureUnits.KPaGauge),
                AtmosphericPressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.Kpa },
                MinimumTemperature = 20,
                Temperature = new TemperatureDataValue(80, TemperatureUnits.DegreeCelsius),
                ReferencePressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.Kpa },
                ReferenceTemperature = new TemperatureDataValue(0, TemperatureUnits.DegreeCelsius),
            };
            var response = (SetOperatingRangeInfoResponseMessage)new SetOperatingRangeInfoHandler(calc, null)
                .ProcessDtmMessage(new SetOperatingRangeInfoRequestMessage(range));

            // A return value of 0 together with an empty message is the success answer.
            Assert.Equal(0, response.ReturnValue);
            Assert.Equal(string.Empty, response.ErrorMessage);
            // Read straight from the engine, in SI units, rather than through a Get handler.
            var stored = calc.GetOperatingRangeInfo();
            // Gauge pressures are absolute after adding the atmosphere: 100 kPaG -> 201325 Pa.
            Near(201325, stored.UI_RangeP1Standard);
            // 500 kPaG + 101.325 kPa = 601.325 kPa = 601325 Pa.
            Near(601325, stored.UI_RangeP2Standard);
            // Temperatures are stored in kelvin: 20 degC + 273.15 = 293.15 K, and 80 degC gives
            // 353.15 K.
            Near(293.15, stored.UI_RangeT1Standard);
            Near(353.15, stored.UI_RangeT2Standard);

            // rho = rho_b * (P / P_b) * (T_b / T) at 3 temperatures x 2 pressures over the range.
            var physical = calc.GetPhysicalPropertySetupInfo();
            // The table is temperature-major: index 0 is (293.15 K, 201325 Pa) and index 1 is
            // (293.15 K, 601325 Pa). For index 0: 1.2 * (201325 / 101325) * (273.15 / 293.15) =
            // 1.2 * 1.98692 * 0.93178 ≈ 2.2216 kg/m3.
            var expected = new List<double>();
            foreach (double t in new[] { 293.15, 323.15, 353.15 })
                foreach (double p in new[] { 201325.0, 601325.0 })
                    expected.Add(1.2 * (p / 101325.0) * (273.15 / t));
            // The count is checked first, so a table of another size fails cleanly instead of
            // being indexed past its end.
            Assert.Equal(expected.Count, physical.UI_DensStandard.Count);
            for (int i = 0; i < expected.Count; i++)
                Near(expected[i], physical.UI_DensStandard[i]);
        }

        [Fact]
        public void IsoMethodFillsNitrogenSoTheMixtureHasTheGivenRelativeDensity()
        {
            // No unit lists are loaded in this test. The fill still succeeds from the relative
            // density and the CO2 and H2 fractions alone.
            var gas = new NaturalGasSetupInfo { RealGasDensity = 0.6, CarbonDioxideMole = 0.01, HydrogenMole = 0.0 };
            Assert.IsType<FillXAgaArrayIsoResponseMessage>(
                new FillXAgaArrayIsoHandler(calc, null).ProcessDtmMessage(new FillXAgaArrayIsoRequestMessage(gas)));

            // G * M_air = x_CO2 M_CO2 + x_N2 M_N2 + (1 - x_CO2 - x_N2) M_CH4
            double n2 = (0.6 * 28.9625 - 0.01 * 44.01 - 0.99 * 16.043) / (28.0135 - 16.043);
            // Worked: 0.6 * 28.9625 = 17.3775. Subtracting 0.01 * 44.01 = 0.4401 and 0.99 * 16.043
            // = 15.8826 leaves 1.0548. Dividing by 28.0135 - 16.043 = 11.9705 gives x_N2 ≈ 0.0881,
            // so methane is about 0.9019.
            var y = GetAga();
            // The composition comes back as 21 components, with methane, nitrogen and carbon
            // dioxide at indices 0, 1 and 2.
            Assert.Equal(21, y.Count);
            Near(0.99 - n2, y[0]);
            Near(n2, y[1]);
            Near(0.01, y[2]);
            Near(1.0, y.Sum());
            // The nitrogen fraction is chosen so that the mixture's molar mass is G times that of
            // air, 17.3775 g/mol. This is checked to 1e-6 rather than the default 1e-9.
            Near(0.6 * 28.9625, calc.GetPhysicalPropertySetupInfo().UI_MolWeight, 1e-6);
        }

        [Fact]
        public void DetailedCompositionIsNormalisedToATotalOfOne()
        {
            // Both the sum of the entries and the request's second argument are 2.0, so the
            // expected 0.9 and 0.1 are 1.8 / 2 and 0.2 / 2.
            var y21 = new List<double>(new double[21]);
            y21[0] = 1.8;   // methane
            y21[1] = 0.2;   // nitrogen
            new SetNaturalGasSetupAgaInfoHandler(calc, null).ProcessDtmMessage(new SetNaturalGasSetupAgaInfoRequestMessage(y21, 2.0));

            var y = GetAga();
            Near(0.9, y[0]);
            Near(0.1, y[1]);
            Near(1.0, y.Sum());
        }

        [Fact]
        public void CustomGasFluidSetupComesBackAsSet()
        {
            // Three temperature units are offered, so degC is one choice among several rather than
            // the only one.
            DeviceUnits(Kelvin, DegC, DegF);
            SetFluid(CustomGas("Biogas", 15, DegC, 1.01325, Bar, 1.15, 0.98));

            var back = GetFluid();

            Assert.Equal(CategoryType.GasCustomDataTable, back.CategoryType);
            Assert.Equal("Biogas", back.NameInfo.Name);
            // Values come back in the units they were set in, not converted to SI.
            Assert.Equal(15, back.BaseTemperatureData.Value);
            Assert.Equal(DegC, back.BaseTemperatureData.SelectedUnit.Index);
            Assert.Equal(1.01325, back.BasePressureData.Value);
            Assert.Equal(Bar, back.BasePressureData.SelectedUnit.Index);
            Assert.Equal(1.15, back.BaseDensityData.Value);
            Assert.Equal(KgPerM3, back.BaseDensityData.SelectedUnit.Index);
            Assert.Equal(0.98, back.Deviation);
        }

        [Fact]
        public void SavedBinaryFileOpensIntoANewWizardWithTheSameSetup()
        {
            DeviceUnits(DegC);
            SetFluid(CustomGas("Biogas", 15, DegC, 1.01325, Bar, 1.15, 0.98));
            // The three false flags are passed as they are. The bytes in written.Data are all that
            // the second engine receives.
            var written = (WriteBinaryFileResponseMessage)new WriteBinaryFileHandler(calc, null)
                .ProcessDtmMessage(new WriteBinaryFileRequestMessage(false, false, false));

            // A separate engine shows that the setup travels in the file and not through calc's
            // state.
            var other = new FcwCalculations();
            var opened = (OpenBinaryFileResponseMessage)new OpenBinaryFileHandler(other, null)
                .ProcessDtmMessage(new OpenBinaryFileRequestMessage(written.Data));

            Assert.Equal(FcwResult.Success, opened.FcwResultInfo.Result);
            var back = GetFluid(other);
            Assert.Equal("Biogas", back.NameInfo.Name);
            Assert.Equal(15, back.BaseTemperatureData.Value);
            // The second engine never got unit lists, yet the selected units read back match the
            // ones set before saving.
            Assert.Equal(DegC, back.BaseTemperatureData.SelectedUnit.Index);
            Assert.Equal(Bar, back.BasePressureData.SelectedUnit.Index);
            Assert.Equal(0.98, back.Deviation);
        }

        [Fact]
        public void ADensityTableSavedInGramsPerCubicCentimetreIsStoredInKilogramsPerCubicMetre()
        {
            DeviceUnits(DegC);
            SetFluid(CustomGas("Biogas", 0, DegC, 101.325, KPa, 1.2, 1.0));
            new SetOperatingRangeInfoHandler(calc, null).ProcessDtmMessage(new SetOperatingRangeInfoRequestMessage(new FluidOperatingRangeInfo
            {
                FluidCat = (int)CategoryType.GasCustomDataTable,
                MinimumPressure = 100,
                Pressure = new FluidStaticPressureDataValue(500, FluidStaticPressureUnits.KPaGauge),
                AtmosphericPressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.Kpa },
                MinimumTemperature = 20,
                Temperature = new TemperatureDataValue(80, TemperatureUnits.DegreeCelsius),
                ReferencePressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.Kpa },
                ReferenceTemperature = new TemperatureDataValue(0, TemperatureUnits.DegreeCelsius),
            }));
            // Snapshot in kg/m3 before the edit. ToList copies it, so later changes to the
            // engine's list cannot alter the reference.
            var kgPerM3 = calc.GetPhysicalPropertySetupInfo().UI_DensStandard.ToList();
            var setup = ((GetFluidPhysicalPropertyInitInfoResponseMessage)new GetFluidPhysicalPropertyInitInfoHandler(calc, null)
                .ProcessDtmMessage(new GetFluidPhysicalPropertyInitInfoRequestMessage())).FluidPhysicalPropertySetupInitInfo;

            // The user shows the table in g/cm3: 1.2 kg/m3 reads 0.0012.
            setup.FluidDensityInitInfo.DisplayDensityUnit = DensityUnits.gCc;
            // Each value is divided by 1000 along with the display-unit change to g/cm3, so
            // storing it back in kg/m3 should reproduce the snapshot exactly (0.0012 g/cm3 returns
            // as 1.2 kg/m3).
            foreach (var item in setup.FluidDensityInitInfo.FluidDensityInfoCollection)
                item.Density.Value /= 1000;
            new SetPhysicalPropertySetupInfoHandler(calc, null).ProcessDtmMessage(new SetPhysicalPropertySetupInfoRequestMessage(setup, 1033));

            var stored = calc.GetPhysicalPropertySetupInfo().UI_DensStandard;
            // The row count must stay as it was. Each stored density is then compared with the
            // snapshot taken before the round trip through g/cm3.
            Assert.Equal(kgPerM3.Count, setup.FluidDensityInitInfo.FluidDensityInfoCollection.Count);
            for (int i = 0; i < kgPerM3.Count; i++)
                Near(kgPerM3[i], stored[i]);
        }

        // ---- rules and error paths ----

        [Fact]
        public void IsoMethodWithARelativeDensityBelowMethaneGivesError890AndKeepsTheComposition()
        {
            // Snapshot of the composition before the rejected fill, so the test can show that
            // nothing was written.
            var before = GetAga();
            // Pure methane is G = 16.043 / 28.9625 = 0.554; lower needs negative nitrogen.
            var gas = new NaturalGasSetupInfo { RealGasDensity = 0.5, CarbonDioxideMole = 0, HydrogenMole = 0 };
            // Worked: 0.5 * 28.9625 = 14.4813, which is below 16.043, so x_N2 = (14.4813 - 16.043)
            // / 11.9705 ≈ -0.130, a negative fraction.
            new FillXAgaArrayIsoHandler(calc, null).ProcessDtmMessage(new FillXAgaArrayIsoRequestMessage(gas));

            // The error code is read through GetOperatingRangeInfo even though the request
            // concerned the gas composition.
            Assert.Equal(890, calc.GetOperatingRangeInfo().Gbl_ErrorCode);
            Assert.Equal(before, GetAga());
        }

        [Fact]
        public void ANegativeMoleFractionGivesError890AndIsNotNormalised()
        {
            // The entries already sum to 1.2 - 0.2 = 1.0, matching the total passed, so only the
            // negative entry makes this request fail.
            var y21 = new List<double>(new double[21]);
            y21[0] = 1.2;
            y21[1] = -0.2;
            new SetNaturalGasSetupAgaInfoHandler(calc, null).ProcessDtmMessage(new SetNaturalGasSetupAgaInfoRequestMessage(y21, 1.0));

            Assert.Equal(890, calc.GetOperatingRangeInfo().Gbl_ErrorCode);
            var y = GetAga();
            // Exact equality: the values are kept as sent, with no scaling.
            Assert.Equal(1.2, y[0]);
            Assert.Equal(-0.2, y[1]);
        }

        [Fact]
        public void ASetWithoutAComponentListKeepsTheStoredComposition()
        {
            var y21 = new List<double>(new double[21]);
            y21[0] = 0.9;
            y21[1] = 0.1;
            var handler = new SetNaturalGasSetupAgaInfoHandler(calc, null);
            handler.ProcessDtmMessage(new SetNaturalGasSetupAgaInfoRequestMessage(y21, 1.0));
            // The second request carries no list, only a total. The molar mass afterwards still
            // comes from the first composition: 0.9 * 16.043 + 0.1 * 28.0135 = 14.4387 + 2.8014 =
            // 17.2401 g/mol.
            handler.ProcessDtmMessage(new SetNaturalGasSetupAgaInfoRequestMessage(null, 1.0));

            Near(0.9 * 16.043 + 0.1 * 28.0135, calc.GetPhysicalPropertySetupInfo().UI_MolWeight, 1e-6);
        }

        [Fact]
        public void AUnitLeftUnselectedKeepsTheOneSetBefore_AndAUnitTheDeviceLacksShowsAsDegC()
        {
            // The device offers degC and degF but not kelvin.
            DeviceUnits(DegC, DegF);
            SetFluid(CustomGas("Biogas", 15, Kelvin, 1.01325, Bar, 1.15, 1.0));
            // The second set sends no pressure unit, so bar from the first set is expected to stay
            // selected.
            SetFluid(CustomGas("Biogas", 15, Kelvin, 101.325, null, 1.15, 1.0));

            var back = GetFluid();
            Assert.Equal(Bar, back.BasePressureData.SelectedUnit.Index);
            // The fluid was set in kelvin, which is not in the device's list, and it reads back as
            // degC.
            Assert.Equal(DegC, back.BaseTemperatureData.SelectedUnit.Index);
        }

        /// <summary>
        /// An empty array and a three-byte array, neither of which is a saved file.
        /// </summary>
        [Theory]
        [InlineData(new byte[0])]
        [InlineData(new byte[] { 0x3C, 0x78, 0x3E })]
        public void OpeningAnEmptyOrDamagedFileIsAnErrorAndKeepsTheSetup(byte[] data)
        {
            DeviceUnits(DegC);
            // A known fluid is set first, so the test can show that the failed open left it in
            // place.
            SetFluid(CustomGas("Biogas", 15, DegC, 1.01325, Bar, 1.15, 0.98));

            var opened = (OpenBinaryFileResponseMessage)new OpenBinaryFileHandler(calc, null)
                .ProcessDtmMessage(new OpenBinaryFileRequestMessage(data));

            Assert.Equal(FcwResult.Error, opened.FcwResultInfo.Result);
            // A failed open must also carry a non-empty description.
            Assert.False(string.IsNullOrEmpty(opened.FcwResultInfo.Description));
            Assert.Equal("Biogas", GetFluid().NameInfo.Name);
        }
    }
}
