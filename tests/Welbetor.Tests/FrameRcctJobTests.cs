using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The concentration measurement setup of the RCCT3 and Rcct4 devices run by the frame stand-in (stubs/FdtFrame,
    /// Jobs/RcctJobs.cs): part 220's DTM functions hand the calculation request to part 054's handler, which creates
    /// the calculation logic that part 214's RCCT configuration names for the revision (part 123) and computes the
    /// coefficients from the given data.
    /// </summary>
    [Collection("Rcct4 frame jobs")]
    public class FrameRcctJobTests
    {
        [Fact]
        public void Rcct3StandardConcentrationFitsTheDensityOverTemperatureAtTheReferenceTemperature()
        {
            // rho(T) = rho0 * (1 + A*(T - T0) + B*(T - T0)^2): 999.96 * (1 + 0.00496 + 0.0001) = 1005 at 10 degC.
            Assert.Equal("function: Welbetor.IA.Rcct4.Dtm.Function.Concentration.RCCT3StandardDtmFunction\nmessages: \n" +
                "reference density 999.96 kg/m3, A -0.000496 1/degC, B 0.00000100 1/degC2\n",
                FdtFrame.Program.Run("rcct3concentration", "QualeNor 375D", "20", "10:1005", "20:1000", "30:995.1", "40:990.4", "50:986"));
        }

        [Fact]
        public void StandardConcentrationWarnsWhenTheReferenceTemperatureLiesOutsideTheData()
        {
            var output = FdtFrame.Program.Run("rcct3concentration", "QualeNor 375D", "60", "10:1005", "20:1000", "30:995.1");
            Assert.Contains("messages: ReferenceTempMustWithinRange\n", output);
            Assert.Contains("reference density 981.00 kg/m3", output);
        }

        [Fact]
        public void Rcct4AdvancedConcentrationFitsTheConcentrationOverTheDensityWithFourCoefficients()
        {
            // Concentration = A*X^2 + B*X + C/X + D over the density X in g/cm3; the fitted values reproduce the data.
            Assert.Equal("function: Welbetor.IA.Rcct4.Dtm.Function.Concentration.AdvancedDtmFunction\nmessages: \n" +
                "A -400.0000, B 1060.0000, C 0.0000, D -660.0000\n1000:0, 1050:12, 1100:22, 1150:30, 1200:36\n",
                FdtFrame.Program.Run("rcct4advancedconcentration", "QualeNor 375D", "998.2", "1000:0", "1050:12", "1100:22", "1150:30", "1200:36"));
        }

        [Theory]
        [InlineData(new[] { "1000:0", "1100:22", "1200:36" }, "A -400.0000, B 1060.0000, C 0.0000, D -660.0000\n1000:0, 1100:22, 1200:36\n")]
        [InlineData(new[] { "1000:0", "1200:36" }, "A 0.0000, B 180.0000, C 0.0000, D -180.0000\n1000:0, 1200:36\n")]
        public void Rcct3AdvancedConcentrationFitsAQuadraticToThreePairsAndALineToTwo(string[] pairs, string expected)
        {
            var input = new[] { "QualeNor 375D", "998.2" };
            var args = new string[input.Length + pairs.Length + 1];
            args[0] = "rcct3advancedconcentration";
            input.CopyTo(args, 1);
            pairs.CopyTo(args, 1 + input.Length);
            Assert.Equal("function: Welbetor.IA.Rcct4.Dtm.Function.Concentration.RCCT3AdvancedDtmFunction\nmessages: \n" + expected,
                FdtFrame.Program.Run(args));
        }

        [Fact]
        public void Rcct4FfConcentrationRunsTheStandardFunctionBehindTheFfFunctionAdaptor()
        {
            Assert.Equal("function: Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.StandardDtmFunctionAdaptor\nmessages: \n" +
                "reference density 999.96 kg/m3, A -0.000496 1/degC, B 0.00000100 1/degC2\n",
                FdtFrame.Program.Run("rcct4ffconcentration", "QualeNor 375D", "20", "10:1005", "20:1000", "30:995.1", "40:990.4", "50:986"));
        }
    }
}
