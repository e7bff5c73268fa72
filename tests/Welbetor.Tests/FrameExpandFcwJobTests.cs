using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in opens the expanded flow configuration wizard (function 20007, handlers of part 205) and the
    /// FCW3 wizard (function 20008, part 043 with part 208's handlers) from the device type's AFP.config and sends them
    /// the requests of the wizard pages; both run on the engine Welbetor.IA.Fcw.Calculations, which they load from the
    /// FlowNavigator folder under Program Files (x86).
    /// </summary>
    public class FrameExpandFcwJobTests
    {
        [Fact]
        public void ExpandFcwPrimaryReportsTheDeviceCodeModeFluidTypeAndUserDefinedMaterial()
        {
            Assert.Equal("function 20007: Welbetor.IA.Dtm.ExpandFcw.Functions.FcwDtmFunction.FcwDtmFunction\n" +
                "primary device code 14, flow calculation mode 2, user defined material True\n" +
                "fluid type code 3\n" +
                "element Orifice: SUS316 in User defined material\n",
                FdtFrame.Program.Run("expandfcwprimary", "QualeNor 375D", "14", "2", "3", "SUS316", "User defined material"));
        }

        [Fact]
        public void ExpandFcwCoefficientPagesShowTheElementAndGiveItTheirOptions()
        {
            Assert.Equal("flow coefficient of Venturi (type 2): option 2, 2 points\n" +
                "Re 10000: C 0.9935\nRe 100000: C 0.9952\n" +
                "gas expansion of Venturi (type 2): option 1, C1 0.35, C2 0.41\n" +
                "element options: discharge coefficient 2, gas expansion 1\n",
                FdtFrame.Program.Run("expandfcwcoefficient", "QualeNor 375D", "2", "1", "0.35", "0.41", "10000", "0.9935", "100000", "0.9952"));
        }

        [Fact]
        public void Fcw3FileSavedByOneFunctionIsOpenedByAnother()
        {
            Assert.Equal("function 20008: Welbetor.IA.Dtm.Fcw3.Functions.FcwDtmFunction.FcwDtmFunction\n" +
                "second function opens the file: Succeed\n" +
                "primary device code 21\n" +
                "flow coefficient of Nozzle (type 3): option 1, 2 points\n" +
                "Re 20000: C 0.601\nRe 200000: C 0.605\n",
                FdtFrame.Program.Run("fcw3file", "QualeNor 375D", "21", "20000", "0.601", "200000", "0.605"));
        }
    }
}
