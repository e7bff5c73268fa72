using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's error log job of the EJX910 HART service 1 (function 9001 of part 017): part 099's service 1
    /// screen model reads the current error (command 230) and the error log the device keeps in its memory (command
    /// 238, least significant byte first) through the function and prints its report's error record section, decoded
    /// with part 105's error record tables; record 1 is the slot after the error record point.
    /// </summary>
    public class FrameEjxServiceTests
    {
        [Fact]
        public void Ejx910ErrorLogDecodesTheRecordsFromTheRecordPointOn()
        {
            string text = FdtFrame.Program.Run("ejx910errorlog", "QualeNor 375D", "8000000000100000",
                "200260=20-1C-00-00", "200264=05-00-01-00", "20026C=10-0E-00-00",
                "200270=00-00-02-00-00-00-00-00-00-00-00-80-00-00-10-00", "2002B0=00-00-10-8E");
            Assert.StartsWith("------------Error Record and Time Interval------------------------------\nCurrent Error:\n" +
                "  AL.01 C sensor frequency(fc) is out of range\n  AL.50 P.SPAN trim value is out of range\n" +
                "Record 1 (latest):\n  Time Interval(now->1): 1hour 0min 0sec\n" +
                "  AL.01 C sensor frequency(fc) is out of range\n  AL.50 P.SPAN trim value is out of range\n" +
                "Record 2:\n  Time Interval(1->2): 1hour 0min 0sec\n  AL.01 R sensor cannot oscillate\n" +
                "Record 3:\n  Time Interval(2->3): 0sec (with Turn-off)\n  No Error\n", text);
            Assert.EndsWith("Record 8:\n  Time Interval(7->8): 0sec (with Turn-off)\n  No Error\n", text);
        }
    }
}
