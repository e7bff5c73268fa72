using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The HART identity of the device as the advanced functions read it by name from the frame's DD: device_type,
    /// transmitter_revision and device_id are the variables of the reply of command 0 (HART 7: 254, expanded device
    /// type, preambles, universal revision, device revision, software revision, hardware revision/signaling, flags,
    /// device id), which the device stand-in answers from its identity. The CA verification tool and the SELVATRA
    /// verification read it through 176/173 (a symbol read, answered by the device DTM's value read) and show it as
    /// text: the device type as its hex number, the revision and id as hex digits.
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

        [Fact]
        public void VerificationToolCaShowsTheDeviceIdentityAsHexText()
        {
            // device_type answers as an enum (its index in hex), transmitter_revision and device_id as numbers
            Assert.Equal("function 10006: Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.VerificationDtmFunction\n" +
                "device type 375D, revision 0C, device id 0ABCDE\n",
                FdtFrame.Program.Run("verificationtoolcadeviceinfo", "QualeNor 375D", "375D", "12", "0ABCDE"));
        }

        [Fact]
        public void SelvatraConfigInformationSelectsTheFolderOfTheDeviceTypeAndRevision()
        {
            Assert.Equal("function 7201: Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.VerificationDtmFunction\n" +
                "device type 371E, revision 01, device id 000123\n" +
                "configuration folder: Config\\HART\\000037\\371E\\01\n",
                FdtFrame.Program.Run("selvatraconfiginformation", "QualeNor 375D", "371E", "1", "000123"));
        }
    }
}
