using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The HART identity of the device as the advanced functions read it by name from the frame's DD: device_type,
    /// transmitter_revision and device_id are the variables of the reply of command 0 (HART 7: 254, expanded device
    /// type, preambles, universal revision, device revision, software revision, hardware revision/signaling, flags,
    /// device id), which the device stand-in answers from its identity.
    /// </summary>
    public class FrameDeviceIdentityTests
    {
        [Fact]
        public void VerificationToolAxgReadsTheDeviceIdentityFromCommandZero()
        {
            // device type 0x375D of QualeNor 375D = 14173; device id 0x0ABCDE = 703710
            Assert.Equal("function 10001: Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.StandardVFDtmFunction\nread: ok\n" +
                "DeviceType: 14173\nDevRev: 3\nDeviceID: 703710\n",
                FdtFrame.Program.Run("verificationtoolaxgdeviceid", "QualeNor 375D", "0ABCDE", "3"));
        }
    }
}
