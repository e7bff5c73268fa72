/*
 * Checks every conversion of the wizard's conversion classes against values worked out from unit
 * definitions, within a relative tolerance per case. Each case key maps to a class and static
 * method name. Conversions finds those by reflection in the namespace and assembly of a given type
 * and binds them as double-to-double delegates, so the same cases can run against classes of the
 * same names in another assembly. ConvertsByUnitDefinition looks up a case's delegate and compares
 * its result through AssertClose. A second theory checks how HART temperature unit codes map to FF
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 130 (Welbetor.IA.Fcw.Calculations.Commons): the unit conversions the flow configuration
    /// wizard applies. Expected values come from the unit definitions (exact inch, foot, pound,
    /// standard gravity 9.80665, 101.325 kPa atmosphere, 273.15 K offset, IT BTU 1055.05585 J,
    /// kcal 4.1868 kJ), not from the code. The case list is shared with part 073, which holds the
    /// same conversions for the DYF line.
    /// </summary>
    public class FcwConversionTests
    {
        // key, input, expected, relative tolerance
        public static IEnumerable<object[]> Cases => new[]
        {
            // pressure
            new object[] { "Pa>kPa", 101325.0, 101.325, 1e-9 },
            new object[] { "psi>kPa", 1.0, 6.894757293, 1e-6 },        // 0.45359237 kg * 9.80665 / (0.0254 m)^2
            new object[] { "bar>kPa", 1.0, 100.0, 1e-9 },
            new object[] { "kPa>bar", 250.0, 2.5, 1e-9 },
            new object[] { "kPa>psi", 100.0, 14.5037738, 1e-6 },
            new object[] { "psi>Pa", 1.0, 6894.757293, 1e-6 },
            new object[] { "bar>Pa", 1.0, 100000.0, 1e-9 },
            new object[] { "kPa>Pa", 1.5, 1500.0, 1e-9 },
            new object[] { "hPa>kPa", 1013.25, 101.325, 1e-9 },
            new object[] { "MPa>kPa", 1.0, 1000.0, 1e-9 },
            new object[] { "atm>kPa", 1.0, 101.325, 1e-9 },
            new object[] { "torr>kPa", 760.0, 101.325, 1e-5 },          // 760 torr = 1 atm
            new object[] { "mbar>kPa", 1013.25, 101.325, 1e-9 },
            new object[] { "kgf/cm2>kPa", 1.0, 98.0665, 1e-9 },          // 9.80665 N / 1 cm2
            new object[] { "gf/cm2>kPa", 1000.0, 98.0665, 1e-9 },
            new object[] { "inH2O(68F)>kPa", 1.0, 0.24864, 1e-5 },       // water at 20 C, 998.2 kg/m3
            new object[] { "inHg(0C)>kPa", 1.0, 3.38638866, 1e-5 },
            new object[] { "ftH2O(68F)>kPa", 1.0, 12 * 0.24864, 1e-5 },
            new object[] { "mmH2O(68F)>kPa", 25.4, 0.24864, 1e-5 },      // 25.4 mm = 1 in
            new object[] { "mmHg(0C)>kPa", 760.0, 101.325, 1e-5 },
            new object[] { "inH2O(4C)>kPa", 1.0, 0.0254 * 9.80665, 1e-9 },
            new object[] { "mmH2O(4C)>kPa", 1.0, 0.001 * 9.80665, 1e-9 },
            new object[] { "ftH2O(4C)>kPa", 1.0, 0.3048 * 9.80665, 1e-9 },
            // temperature
            new object[] { "C>K", 100.0, 373.15, 1e-12 },
            new object[] { "K>C", 300.0, 26.85, 1e-12 },
            new object[] { "C>F", 100.0, 212.0, 1e-12 },
            new object[] { "F>C", -40.0, -40.0, 1e-12 },
            new object[] { "F>K", 212.0, 373.15, 1e-12 },
            new object[] { "K>F", 0.0, -459.67, 1e-12 },
            // density
            new object[] { "kg/m3>lb/ft3", 1000.0, 62.4279606, 1e-7 },
            new object[] { "lb/ft3>kg/m3", 1.0, 16.0184634, 1e-7 },
            // volumetric heating value; BTU/in3 uses a rounded 1055 J per BTU, kcal/m3 a rounded
            // 0.2519 kcal per BTU, as the code documents, hence the wider tolerances
            new object[] { "kJ/m3>MJ/m3", 1000.0, 1.0, 1e-12 },
            new object[] { "BTU/in3>MJ/m3", 1.0, 64.383458, 1e-4 },
            new object[] { "BTU/ft3>MJ/m3", 1000.0, 37.258946, 1e-5 },
            new object[] { "kJ/dm3>MJ/m3", 5.0, 5.0, 1e-12 },
            new object[] { "kcal/m3>MJ/m3", 1000.0, 4.1868, 1e-3 },
            new object[] { "MJ/m3>BTU/ft3", 37.258946, 1000.0, 1e-5 },
            // length
            new object[] { "in>mm", 2.0, 50.8, 1e-12 },
            new object[] { "mm>in", 50.8, 2.0, 1e-12 },
            new object[] { "in>m", 1.0, 0.0254, 1e-12 },
            new object[] { "mm>m", 1500.0, 1.5, 1e-12 },
            // dynamic viscosity
            new object[] { "lb/(ft.s)>Pa.s", 1.0, 1.48816394, 1e-7 },
            new object[] { "Pa.s>lb/(ft.s)", 1.0, 0.67196898, 1e-7 },
        };

        // key -> class.method; part 130 and part 073 name their conversions alike
        private static readonly Dictionary<string, string> Methods = new Dictionary<string, string>
        {
            ["Pa>kPa"] = "PressureConversion.ConvertPascalToKpa",
            ["psi>kPa"] = "PressureConversion.ConvertPsiToKpa",
            ["bar>kPa"] = "PressureConversion.ConvertBarToKpa",
            ["kPa>bar"] = "PressureConversion.ConvertKpaToBar",
            ["kPa>psi"] = "PressureConversion.ConvertKpaToPsi",
            ["psi>Pa"] = "PressureConversion.ConvertpsiToPascal",
            ["bar>Pa"] = "PressureConversion.ConvertBarToPascal",
            ["kPa>Pa"] = "PressureConversion.ConvertKpaToPascal",
            ["hPa>kPa"] = "PressureConversion.ConverthPa_To_KPa",
            ["MPa>kPa"] = "PressureConversion.ConvertMpa_To_Kpa",
            ["atm>kPa"] = "PressureConversion.ConvertAtm_To_Kpa",
            ["torr>kPa"] = "PressureConversion.ConvertTorr_To_Kpa",
            ["mbar>kPa"] = "PressureConversion.ConvertmBar_To_Kpa",
            ["kgf/cm2>kPa"] = "PressureConversion.ConvertKgfpercm2_To_Kpa",
            ["gf/cm2>kPa"] = "PressureConversion.ConvertGfpercm2_To_Kpa",
            ["inH2O(68F)>kPa"] = "PressureConversion.ConvertInH2068degF_To_Kpa",
            ["inHg(0C)>kPa"] = "PressureConversion.ConvertInHg0degC_To_Kpa",
            ["ftH2O(68F)>kPa"] = "PressureConversion.ConvertFtH2068degF_To_KPa",
            ["mmH2O(68F)>kPa"] = "PressureConversion.ConvertmmH2068degF_To_Kpa",
            ["mmHg(0C)>kPa"] = "PressureConversion.ConvertmmHg0degC_To_Kpa",
            ["inH2O(4C)>kPa"] = "PressureConversion.ConvertinH20_To_Kpa",
            ["mmH2O(4C)>kPa"] = "PressureConversion.ConvertmmH20_To_Kpa",
            ["ftH2O(4C)>kPa"] = "PressureConversion.ConvertFtH20_To_Kpa",
            ["C>K"] = "TemperatureConversion.ConvertCelciusToKelvin",
            ["K>C"] = "TemperatureConversion.ConvertKelvinToCelcius",
            ["C>F"] = "TemperatureConversion.ConvertCelciusToFahrenheit",
            ["F>C"] = "TemperatureConversion.ConvertFahrenHeitToCelcius",
            ["F>K"] = "TemperatureConversion.ConvertFahrenHeitToKelvin",
            ["K>F"] = "TemperatureConversion.ConvertKelvinToFahrenHeit",
            ["kg/m3>lb/ft3"] = "DensityConversion.ConvertKgM3ToLbFt3",
            ["lb/ft3>kg/m3"] = "DensityConversion.ConvertLbFt3ToKgM3",
            ["kJ/m3>MJ/m3"] = "FuelEfficiencyVolumeConversion.Convert_KJCuM_To_MjCuM",
            ["BTU/in3>MJ/m3"] = "FuelEfficiencyVolumeConversion.Convert_BTUCuIn_To_MJCuM",
            ["BTU/ft3>MJ/m3"] = "FuelEfficiencyVolumeConversion.Convert_BTUCuFt_To_MJCuM",
            ["kJ/dm3>MJ/m3"] = "FuelEfficiencyVolumeConversion.Convert_KJCuDM_To_MJCuM",
            ["kcal/m3>MJ/m3"] = "FuelEfficiencyVolumeConversion.Convert_KCalCuM_To_MJCuM",
            ["MJ/m3>BTU/ft3"] = "FuelEfficiencyVolumeConversion.Convert_MJCuM_To_BTUCuFt",
            ["in>mm"] = "TypographyConversion.ConvertInchToMM",
            ["mm>in"] = "TypographyConversion.ConvertMMToInch",
            ["in>m"] = "TypographyConversion.ConvertInchToMetre",
            ["mm>m"] = "TypographyConversion.ConvertMMToMetre",
            ["lb/(ft.s)>Pa.s"] = "ViscosityDynamicConversion.ConvertLbFtsecToPaSec",
            ["Pa.s>lb/(ft.s)"] = "ViscosityDynamicConversion.ConvertPaSecToLbFtSec",
        };

        /// <summary>
        /// The conversions of Cases, taken from the classes in the namespace and assembly of
        /// pressureConversion.
        /// </summary>
        internal static Dictionary<string, Func<double, double>> Conversions(Type pressureConversion)
        {
            // Splits each "Class.Method" value at its single dot. For example, "psi>kPa" gives the
            // type name pressureConversion.Namespace + ".PressureConversion" and the method
            // ConvertPsiToKpa. GetType with throwOnError true throws when the class is absent.
            // CreateDelegate with a target type binds a static method by name and throws when no
            // method of that name fits Func<double, double>. So one bad entry stops the whole
            // dictionary from being built.
            return Methods.ToDictionary(m => m.Key, m => (Func<double, double>)Delegate.CreateDelegate(typeof(Func<double, double>),
                pressureConversion.Assembly.GetType(pressureConversion.Namespace + "." + m.Value.Split('.')[0], true), m.Value.Split('.')[1]));
        }

        /// <summary>
        /// Built once by the static field initializer, so a failed lookup there surfaces as a
        /// TypeInitializationException wherever the class's statics are first used, not as a
        /// failure of a single case.
        /// </summary>
        private static readonly Dictionary<string, Func<double, double>> Convert = Conversions(typeof(PressureConversion));

        internal static void AssertClose(double expected, double actual, double relTol, string what)
        {
            // Divides by |expected| with a floor of 1e-12, so an expected 0 gives a near-absolute
            // check instead of a division by zero. For example, psi>kPa expects 6.894757293; an
            // actual 6.8947 differs by 5.7293e-5, a relative error of about 8.3e-6. That is above
            // the 1e-6 tolerance, so the case fails.
            double err = Math.Abs(actual - expected) / Math.Max(Math.Abs(expected), 1e-12);
            // The R format prints both doubles to full round-trip precision, so the message shows
            // digits the default format would drop. The error is printed in exponent form next to
            // its tolerance.
            Assert.True(err <= relTol, $"{what}: expected {expected:R}, got {actual:R} (relative error {err:E2} > {relTol:E0})");
        }

        /// <summary>
        /// Each row of Cases becomes one test, unpacked as key, input, expected value and relative
        /// tolerance.
        /// </summary>
        [Theory]
        [MemberData(nameof(Cases))]
        public void ConvertsByUnitDefinition(string conversion, double input, double expected, double relTol)
        {
            // A case key missing from Methods throws KeyNotFoundException here instead of failing
            // the assertion.
            AssertClose(expected, Convert[conversion](input), relTol, conversion);
        }

        /// <summary>
        /// Only the HART codes 35, 32 and 33 map to FF codes here. Code 34 and a value already in
        /// the FF range, 1001, both give 0.
        /// </summary>
        [Theory]
        [InlineData(32, 1001)]   // degC
        [InlineData(33, 1002)]   // degF
        [InlineData(35, 1000)]   // K
        [InlineData(34, 0)]      // degR: no mapping, 0 by the documented rule
        [InlineData(1001, 0)]    // an FF code is not a HART code
        public void MapsHartTemperatureUnitToFF(int hart, int ff)
        {
            // Called directly on TemperatureConversion, not through Convert, which holds only
            // double-to-double conversions.
            Assert.Equal(ff, TemperatureConversion.ConvertTempUnitToFF(hart));
        }
    }
}
