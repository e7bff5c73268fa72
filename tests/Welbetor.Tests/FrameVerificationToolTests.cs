using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's verification tool jobs beyond reading the VF parameters: the analog output, pulse output and
    /// analog input steps (the requests of part 114's sequences through the AXG DTM function 10001 of part 010, judged
    /// with 114's result models) and the offline copy in the DTM instance's dataset (AXG 010 over 092; CA 192 over 191).
    /// </summary>
    public class FrameVerificationToolTests
    {
        [Fact]
        public void AnalogOutputWritesTheTestCurrentAndJudgesTheMeasuredCurrent()
        {
            // The arguments are the starting release time, the test current and the measured
            // current. With release time 00, the write sets it to 04 together with the test mode
            // and test value. The 0.1 mA gap between 12 and 12.1 gives the 0.63 % error, which
            // still passes.
            Assert.Equal("function 10001: Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.StandardVFDtmFunction\nonline: True\n" +
                "read: ok\nTest release time: 00\nTest mode: 00-00-00-00\nAO1 test value: 00-00-00-00\n" +
                "write Test release time, Test mode, AO1 test value: ok\n" +
                "read: ok\nTest release time: 04\nTest mode: 00-01-00-00\nAO1 test value: 00-00-40-41\n" +
                "AO1 12mA: measured 12.1 mA, error 0.63 %, passed\n",
                FdtFrame.Program.Run("verificationtoolaxganalogoutput", "QualeNor 375D", "0", "12", "12.1"));
        }

        [Fact]
        public void PulseOutputKeepsAnEnforcedReleaseTimeAndFailsARateOffByMoreThanOnePulse()
        {
            // The release time is already 04, so the write leaves it out and it reads 04 again
            // afterwards. Counting 3.5 pps against 2 pps is an error of 1.5 (and 3.5 × 60 = 210
            // cpm). That is more than one pulse, so the step fails.
            Assert.Equal("function 10001: Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.StandardVFDtmFunction\n" +
                "read: ok\nTest release time: 04\nTest mode: 00-00-00-00\nPulse status output 1 mod: 00\nP1 test value: 00-00\n" +
                "write Test mode, Pulse status output 1 mod, P1 test value: ok\n" +
                "read: ok\nTest release time: 04\nTest mode: 00-02-00-00\nPulse status output 1 mod: 02\nP1 test value: 02-00\n" +
                "PO1 2pps: counted 3.5 pps (210.0 cpm), error 1.5, failed\n",
                FdtFrame.Program.Run("verificationtoolaxgpulseoutput", "QualeNor 375D", "4", "2", "3.5"));
        }

        [Fact]
        public void AnalogInputSwitchesTheInputOnAndJudgesTheCurrentTheDeviceReads()
        {
            // Here the current the device reads (12.1) comes before the fed current (12) in the
            // arguments. With the AI function at 0, the step writes 1 first. The 0.1 mA gap gives
            // 0.63 %, a pass.
            Assert.Equal("function 10001: Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.StandardVFDtmFunction\n" +
                "AI function: 0\nwrite AI function 1: ok\nAI function now: 01\n" +
                "AI: fed 12 mA, read 12.100 mA, error 0.63 %, passed\n",
                FdtFrame.Program.Run("verificationtoolaxganaloginput", "QualeNor 375D", "0", "12.1", "12"));
        }

        [Fact]
        public void AxgSavesAParameterAndTheResultIntoTheDatasetAndLoadsThemBack()
        {
            // The parameter is stored under its name with the space turned into an underscore.
            // Loading it gives back the same bytes, and the result text reads back unchanged.
            Assert.Equal("function 10001: Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.StandardVFDtmFunction\n" +
                "read Test mode: 00-01-00-00\nsave: ok, Test mode -> Test_mode\nload: ok, Test mode: 00-01-00-00\n" +
                "result write: ok\nresult read: ok \"AO1 passed\"\n",
                FdtFrame.Program.Run("verificationtoolaxgdataset", "QualeNor 375D", "00-01-00-00", "AO1 passed"));
        }

        [Fact]
        public void CaSavesAParameterAndTheResultIntoTheDataset()
        {
            // CA runs under function 10006 instead of 10001. It checks only the save and the
            // result write, with no load and no read back.
            Assert.Equal("function 10006: Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.VerificationDtmFunction\n" +
                "read Test mode: 00-10-00-00\nsave: ok, Test mode -> Test_mode\nresult write: ok\n",
                FdtFrame.Program.Run("verificationtoolcadataset", "QualeNor 375D", "00-10-00-00", "PO2 passed"));
        }
    }
}
