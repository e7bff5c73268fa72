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

        /// <summary>
        /// The ExpandFcw pages of part 207 that read the wizard's data tables (part 011's resources): the fluid types and
        /// categories, the AGA8 detail method's components (their mole fractions from the function after the fluid page
        /// saved the method), and the primary device types, the element's type and code selected.
        /// </summary>
        [Fact]
        public void ExpandFcwPagesShowTheEntriesOfTheWizardsDataTables()
        {
            Assert.Equal("fluid type Liquid: LiquidDippr, LiquidCustomDataTable\n" +
                "fluid type Gas: NaturalGas, Steam, GasDippr, GasCustomDataTable\n" +
                "AGA8 Detail Characterization Method: Methane 0.9, Nitrogen 0.1, Carbon dioxide 0, Ethane 0, Propane 0, Water 0, Hydrogen sulfide 0, Hydrogen 0, Carbon monoxide 0, Oxygen 0, i-Butane 0, n-Butane 0, i-Pentane 0, n-Pentane 0, n-Hexane 0, n-Heptane 0, n-Octane 0, n-Nonane 0, n-Decane 0, Helium 0, Argon 0\n" +
                "primary device types: Orifice 1, Nozzle 2, Venturi 3, User Defined Mode (Orifice,Nozzle and Venturi) 4, Multiport Average Pitot 5, Cone meters 6, User Defined Mode (Multiport Average Pitot) 7, User Defined Mode (Cone Meter) 8\n" +
                "selected: Venturi, code 3 (Venturi)\n",
                FdtFrame.Program.Run("expandfcwpages", "QualeNor 375D", "0.9", "0.1", "2", "3", "316 Stainless Steel", "Carbon Steel"));
        }
    }
}
