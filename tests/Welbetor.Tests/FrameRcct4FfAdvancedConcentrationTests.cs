using System.Linq;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's job of the Rcct4 advanced concentration on FF (7001): part 225's AdvancedDtmFunctionAdaptor
    /// runs part 220's function over the FF host's function adaptor (188/189) and part 190's advanced concentration
    /// table, on the device stand-in's FF face through CommInterface.
    /// </summary>
    [Collection("Field device connection")]
    public class FrameRcct4FfAdvancedConcentrationTests
    {
        [Fact]
        public void Rcct4FfAdvancedConcentrationWriteWritesTheSetsCoefficientsAndNameToTheCtbAndRefusesASetOutside1To4()
        {
            var temperatures = new[] { "20", "998.2", "1000:0", "1050:12", "1100:22", "1150:30", "1200:36", "/", "40", "992.2", "995:0", "1045:12", "1095:22", "1145:30", "1195:36" };
            // the name (5 characters) is written to the 16 of CTB.CONC_NAME
            Assert.Equal("write: ok\nread: set 2 has coefficients: True, name \"Brine\"\n" +
                "device CTB.ADV_CONC_TEMP_NUMBER (CONC_CALC_ADV_no_of_temp_set2) = 2\n" +
                "device CTB.ADV_CONC_TEMP_1 (CONC_CALC_ADV_param_temp1_set2) = 20\ndevice CTB.ADV_CONC_A_1 (CONC_CALC_ADV_param_a1_set2) = -400\n" +
                "device CTB.ADV_CONC_B_1 (CONC_CALC_ADV_param_b1_set2) = 1060\ndevice CTB.ADV_CONC_C_1 (CONC_CALC_ADV_param_c1_set2) = 1.505128E-10\n" +
                "device CTB.ADV_CONC_D_1 (CONC_CALC_ADV_param_d1_set2) = -660\ndevice CTB.ADV_CONC_TEMP_2 (CONC_CALC_ADV_param_temp2_set2) = 40\n" +
                "device CTB.ADV_CONC_A_2 (CONC_CALC_ADV_param_a2_set2) = -400\ndevice CTB.ADV_CONC_B_2 (CONC_CALC_ADV_param_b2_set2) = 1056\n" +
                "device CTB.ADV_CONC_C_2 (CONC_CALC_ADV_param_c2_set2) = -2.917034E-11\ndevice CTB.ADV_CONC_D_2 (CONC_CALC_ADV_param_d2_set2) = -654.71\n" +
                "device CTB.CONC_NAME (CONC_OUT_name_of_set2) = \"Brine\"\n",
                FdtFrame.Program.Run(new[] { "rcct4ffadvancedconcentrationwrite", "QualeNor 375D", "2", "Brine" }.Concat(temperatures).ToArray()));
            Assert.Equal("write: failed\nread: set 5 has coefficients: no answer, name (none)\ndevice: every parameter of the table holds 0\n",
                FdtFrame.Program.Run(new[] { "rcct4ffadvancedconcentrationwrite", "QualeNor 375D", "5", "Brine" }.Concat(temperatures).ToArray()));
        }
    }
}
