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

        private static readonly Dictionary<string, Func<double, double>> Convert = FcwConversionTests.Conversions(typeof(PressureConversion));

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
        [InlineData(1131, 0)]    // GPa: no HART equivalent
        [InlineData(1147, 238)]  // inH2O @4C
        [InlineData(1150, 239)]  // mmH2O @4C
        [InlineData(1001, 0)]    // degC is no pressure unit: 0 = no HART equivalent
        public void MapsFieldbusPressureUnitToHart(int ffUnit, int hartUnit)
        {
            Assert.Equal(hartUnit, PressureConversion.ConvertPressUnitToHART(ffUnit));
        }
    }
}
