using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's jobs of the EJX910 HART service (part 017, add-on functions 9001, 9002 and 9004 of
    /// AFP.config): each job opens the function's user interface online, hands the function its requests (wrapped as
    /// part 003's AdvancedFunctionDtmRequestMessage) and prints what the function read from the field device stand-in:
    /// service parameters from the device memory (command 238, stored least significant byte first), from the
    /// identity commands 177/178 and from the flow coefficient table of command 198.
    /// </summary>
    public class FrameServiceJobTests
    {
        [Fact]
        public void Ejx910Service1ReadsTheServiceParametersFromTheDeviceMemory()
        {
            string text = FdtFrame.Program.Run("ejx910service1", "QualeNor 375D", "200260=10-0E-00-00", "200264=05-00-03-00",
                "Runtime", "Runtime_Count", "ErrRec_Point");
            Assert.Equal("function 9001: Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Service1DtmFunction\nbus id: Hart\nread: ok\n" +
                "Runtime: 00-00-0E-10 (3600)\nRuntime_Count: 00-05 (5)\nErrRec_Point: 03 (3)\n", text);
        }

        [Fact]
        public void Ejx910Service2ReadsTheIdentityAndMemoryAndClearsTheRecoverCount()
        {
            string text = FdtFrame.Program.Run("ejx910service2", "QualeNor 375D", "91K123456789", "123456", "200252", "02", "00", "00", "00", "04");
            Assert.Equal("function 9002: Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Service2DtmFunction\nbus id: Hart\nread: ok\n" +
                "Serial_No: 91K123456789    \nStyle_No: 00-01-E2-40 (123456)\n" +
                "memory 200252 (5 bytes): ok 04-00-00-00-02\nclear recover count: ok (device got command 225 00)\n", text);
        }

        [Fact]
        public void Ejx910Service2Gen2ReadsTheFlowCoefficientsOfTable18()
        {
            string text = FdtFrame.Program.Run("ejx910service2gen2", "QualeNor 375D", "0.98", "1.0125");
            Assert.Equal("function 9004: Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Service2DtmFunctionGen2\nbus id: Hart\nread: ok\n" +
                "Flow_Coefficient_19: 3F-7A-E1-48 (0.98)\nFlow_Coefficient_20: 3F-81-99-9A (1.0125)\n", text);
        }
    }
}
