using System;
using System.Collections.Generic;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 073 (Welbetor.IA.Dyf.Fcw.Calculations.Commons): the DYF copy of the FCW unit
    /// conversions, checked against the same unit-definition cases as part 130, plus its fieldbus to
    /// HART unit-code mapping.
    /// </summary>
    public class DyfFcwConversionTests
    {
        public static IEnumerable<object[]> Cases => FcwConversionTests.Cases;

        private static readonly Dictionary<string, Func<double, double>> Convert = new Dictionary<string, Func<double, double>>
        {
            ["Pa>kPa"] = PressureConversion.ConvertPascalToKpa,
            ["psi>kPa"] = PressureConversion.ConvertPsiToKpa,
            ["bar>kPa"] = PressureConversion.ConvertBarToKpa,
            ["kPa>bar"] = PressureConversion.ConvertKpaToBar,
            ["kPa>psi"] = PressureConversion.ConvertKpaToPsi,
            ["psi>Pa"] = PressureConversion.ConvertpsiToPascal,
            ["bar>Pa"] = PressureConversion.ConvertBarToPascal,
            ["kPa>Pa"] = PressureConversion.ConvertKpaToPascal,
            ["hPa>kPa"] = PressureConversion.ConverthPa_To_KPa,
            ["MPa>kPa"] = PressureConversion.ConvertMpa_To_Kpa,
            ["atm>kPa"] = PressureConversion.ConvertAtm_To_Kpa,
            ["torr>kPa"] = PressureConversion.ConvertTorr_To_Kpa,
            ["mbar>kPa"] = PressureConversion.ConvertmBar_To_Kpa,
            ["kgf/cm2>kPa"] = PressureConversion.ConvertKgfpercm2_To_Kpa,
            ["gf/cm2>kPa"] = PressureConversion.ConvertGfpercm2_To_Kpa,
            ["inH2O(68F)>kPa"] = PressureConversion.ConvertInH2068degF_To_Kpa,
            ["inHg(0C)>kPa"] = PressureConversion.ConvertInHg0degC_To_Kpa,
            ["ftH2O(68F)>kPa"] = PressureConversion.ConvertFtH2068degF_To_KPa,
            ["mmH2O(68F)>kPa"] = PressureConversion.ConvertmmH2068degF_To_Kpa,
            ["mmHg(0C)>kPa"] = PressureConversion.ConvertmmHg0degC_To_Kpa,
            ["inH2O(4C)>kPa"] = PressureConversion.ConvertinH20_To_Kpa,
            ["mmH2O(4C)>kPa"] = PressureConversion.ConvertmmH20_To_Kpa,
            ["ftH2O(4C)>kPa"] = PressureConversion.ConvertFtH20_To_Kpa,
            ["C>K"] = TemperatureConversion.ConvertCelciusToKelvin,
            ["K>C"] = TemperatureConversion.ConvertKelvinToCelcius,
            ["C>F"] = TemperatureConversion.ConvertCelciusToFahrenheit,
            ["F>C"] = TemperatureConversion.ConvertFahrenHeitToCelcius,
            ["F>K"] = TemperatureConversion.ConvertFahrenHeitToKelvin,
            ["K>F"] = TemperatureConversion.ConvertKelvinToFahrenHeit,
            ["kg/m3>lb/ft3"] = DensityConversion.ConvertKgM3ToLbFt3,
            ["lb/ft3>kg/m3"] = DensityConversion.ConvertLbFt3ToKgM3,
            ["kJ/m3>MJ/m3"] = FuelEfficiencyVolumeConversion.Convert_KJCuM_To_MjCuM,
            ["BTU/in3>MJ/m3"] = FuelEfficiencyVolumeConversion.Convert_BTUCuIn_To_MJCuM,
            ["BTU/ft3>MJ/m3"] = FuelEfficiencyVolumeConversion.Convert_BTUCuFt_To_MJCuM,
            ["kJ/dm3>MJ/m3"] = FuelEfficiencyVolumeConversion.Convert_KJCuDM_To_MJCuM,
            ["kcal/m3>MJ/m3"] = FuelEfficiencyVolumeConversion.Convert_KCalCuM_To_MJCuM,
            ["MJ/m3>BTU/ft3"] = FuelEfficiencyVolumeConversion.Convert_MJCuM_To_BTUCuFt,
            ["in>mm"] = TypographyConversion.ConvertInchToMM,
            ["mm>in"] = TypographyConversion.ConvertMMToInch,
            ["in>m"] = TypographyConversion.ConvertInchToMetre,
            ["mm>m"] = TypographyConversion.ConvertMMToMetre,
            ["lb/(ft.s)>Pa.s"] = ViscosityDynamicConversion.ConvertLbFtsecToPaSec,
            ["Pa.s>lb/(ft.s)"] = ViscosityDynamicConversion.ConvertPaSecToLbFtSec,
        };

        [Theory]
        [MemberData(nameof(Cases))]
        public void ConvertsByUnitDefinition(string conversion, double input, double expected, double relTol)
        {
            FcwConversionTests.AssertClose(expected, Convert[conversion](input), relTol, conversion);
        }

        [Theory]
        [InlineData(32, 1001)]   // degC
        [InlineData(33, 1002)]   // degF
        [InlineData(35, 1000)]   // K
        [InlineData(34, 0)]      // degR: not mapped
        public void MapsHartTemperatureUnitToFF(int hart, int ff)
        {
            Assert.Equal(ff, TemperatureConversion.ConvertTempUnitToFF(hart));
        }

        // FF unit codes (FF-131) on the left, HART common-table pressure codes on the right.
        [Theory]
        [InlineData(1148, 1)]    // inH2O @68F
        [InlineData(1156, 2)]    // inHg @0C
        [InlineData(1154, 3)]    // ftH2O @68F
        [InlineData(1151, 4)]    // mmH2O @68F
        [InlineData(1158, 5)]    // mmHg @0C
        [InlineData(1141, 6)]    // psi
        [InlineData(1143, 6)]    // psig
        [InlineData(1137, 7)]    // bar
        [InlineData(1138, 8)]    // mbar
        [InlineData(1144, 9)]    // g/cm2
        [InlineData(1145, 10)]   // kgf/cm2
        [InlineData(1130, 11)]   // Pa
        [InlineData(1133, 12)]   // kPa
        [InlineData(1139, 13)]   // torr
        [InlineData(1140, 14)]   // atm
        [InlineData(1132, 237)]  // MPa
        [InlineData(1147, 238)]  // inH2O @4C
        [InlineData(1150, 239)]  // mmH2O @4C
        [InlineData(1001, 0)]    // degC is no pressure unit: 0 = no HART equivalent
        public void MapsFieldbusPressureUnitToHart(int ffUnit, int hartUnit)
        {
            Assert.Equal(hartUnit, PressureConversion.ConvertPressUnitToHART(ffUnit));
        }
    }
}
