using System;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The condensed status configuration (function 4000) on the second device type (3713): part 103 answers the screen's
    /// requests from the condensed status model of the device part it loads by name (117), and the frame opens the
    /// function only where the device type's FunctionInfo offers it.
    /// </summary>
    public class FrameCondensedStatusTests
    {
        [Fact]
        public void ConfigurationOf3713GivesItsModelsEntriesAndProcessVariablesAnd375DRefusesIt()
        {
            string text = FdtFrame.Program.Run("condensedstatusconfig", "QualeNor 3713", "flow_rate_digital_value=12.5:m3/h", "total_digital_value=1234.5");

            Assert.StartsWith("condensed status entries: 8\nbyte 0 bit 80 F Used: Device Malfunction\n", text);
            Assert.Contains("command 523 READ: 00-30, 30-28, 58-18, 70-18\ncommand 524 WRITE: 00-30, 30-28, 58-18, 70-18\n", text);
            Assert.EndsWith("process variables:\nflow_rate_digital_value = 12.5 m3/h\nflow_rate_per = 0 \ntotal_digital_value = 1234.5 \n", text);
            Assert.Equal("QualeNor 375D offers no function 4000",
                Assert.Throws<InvalidOperationException>(() => FdtFrame.Program.Run("condensedstatusconfig", "QualeNor 375D")).Message);
        }
    }
}
