using System;
using System.Linq;
using QualeNor.Model.Variables;
using QualeNor.TORSADEX.EJX910.Model;
using QualeNor.TORSADEX.EJX910.ViewModel;
using Xunit;
using Device = FieldDevice.Device;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 089, the EJX910 blocked-line diagnostic (TORSADEX): its parameter table addresses the
    /// STB block of the FF device stand-in (through 075's CommInterface), values most significant
    /// byte first; the diagnostic limits have ranges; the sensitivity tables give a value for each
    /// DIAG_LIM element; the flange temperature coefficient of the tuning dialog.
    /// TORSADEXViewModel and the views use WPF (Dispatcher, MessageBox) and do not run here.
    /// </summary>
    [Collection("Field device connection")]
    public class TorsadexEjx910Tests : IDisposable
    {
        private readonly Device device = new Device();
        private readonly TORSADEXVariables table = new TORSADEXVariables();

        public TorsadexEjx910Tests()
        {
            CommInterface.SetDevice(device);
        }

        public void Dispose()
        {
            CommInterface.SetDevice(null);
        }

        private Variable Find(string name)
        {
            return table.Variables.Single(v => v.Name == name).Variable;
        }

        [Theory]
        [InlineData("diag_period", "DIAG_PERIOD", "", "600", new byte[] { 0x02, 0x58 })]
        [InlineData("diag_lim_fdpmax", "DIAG_LIM", "1", "1.5", new byte[] { 0x3F, 0xC0, 0x00, 0x00 })]
        [InlineData("comp_flag", "COMP_FLAG", "", "OFF", new byte[] { 0x01 })]
        [InlineData("value_time", "VALUE_TIME", "", "1972-01-01 00:00:01", new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x7D, 0x00 })] // 32000 units of 1/32 ms
        public void AnEditedValueIsWrittenToItsStbParameterMostSignificantByteFirst(
            string name, string parameter, string element, string display, byte[] expected)
        {
            device.Define("STB", parameter, element, new byte[expected.Length]);
            var variable = Find(name);

            variable.DisplayValue = display;
            Assert.False(variable.InvalidValue);
            Assert.True(variable.Write());

            byte[] stored;
            device.Read("STB", parameter, element, out stored);
            Assert.Equal(expected, stored);
        }

        [Theory]
        [InlineData("diag_period", "19", true)]       // at least 20 s
        [InlineData("diag_period", "20", false)]
        [InlineData("diag_lim_dpavgmax", "1.5", true)] // -1 to 1
        [InlineData("diag_lim_dpavgmin", "-1", false)]
        public void LimitsOutsideTheirRangeAreMarkedInvalid(string name, string display, bool invalid)
        {
            var variable = Find(name);

            variable.DisplayValue = display;

            Assert.Equal(invalid, variable.InvalidValue);
        }

        [Fact]
        public void EachSensitivityTableGivesHighMedianAndLowALimitForDiagLimElements()
        {
            Assert.Equal(3, table.ThresholdTables.Count);
            foreach (var symbol in table.SensitivitySymbols)
            {
                var variable = Find(symbol);
                Assert.Equal("DIAG_LIM", variable.ParameterName);
                Assert.All(table.ThresholdTables, t => Assert.True(t.Values.All(row => row.ContainsKey(symbol))));
            }
            // Rows come in blocks of three: High, Median, Low.
            Assert.Equal(1.5f, table.ThresholdTables[0][SensitivityTypes.High]["diag_lim_fdpmax"]);
            Assert.Equal(0.2f, table.ThresholdTables[1][SensitivityTypes.Low]["diag_lim_fdpmin"]);
            Assert.Equal(10f, table.ThresholdTables[2][SensitivityTypes.Median]["diag_lim_blkfmax"]);
        }

        [Fact]
        public void TheAlarmAcknowledgementsAreTheWritesAllowedToFail()
        {
            Assert.Equal(new[] { "DIAG_H_ALM", "DIAG_L_ALM", "FLG_TEMP_ALM" },
                table.PossibleWriteFailedVariables.Select(v => v.ParameterName));
            Assert.All(table.PossibleWriteFailedVariables, v => Assert.Equal("UNACKNOWLEDGED", v.SubParameterName));
        }

        // ---- tuning dialog ----

        [Theory]
        [InlineData(30f, 25f, 20f, 1.0f)]     // (30 - 25) / (25 - 20)
        [InlineData(20f, 25f, 35f, 0.5f)]     // (20 - 25) / (25 - 35)
        [InlineData(30f, 25f, 24.95f, 0f)]    // capsule and amplifier closer than 0.1
        [InlineData(30f, 25f, 25.05f, 0f)]
        public void TheFlangeCoefficientIsTheFlangeOverTheAmplifierDifferenceOfTheCapsule(
            float flange, float capsule, float amplifier, float expected)
        {
            var tuning = new TuningViewModel { FlangeTemperature = flange, CapTempValue = capsule, AmpTempValue = amplifier };

            Assert.Equal(expected, tuning.FlgTempCoefficient, 4);
        }
    }
}
