using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The QualeNor service screens (functions 1000/1001: part 140's view models over the EJA device model 008 that they
    /// load from Config\HART\Service) and the TC user table (function 11: part 142's view model over the YTA710 model
    /// part 109 beside it), run by the frame on its device as their screens run them; a model name that no assembly
    /// holds is not supported (LoadAsm false). The TC user table reaches the FF device through CommInterface's one
    /// static connection, hence the collection.
    /// </summary>
    [Collection("Field device connection")]
    public class FrameQualeNorServiceTests
    {
        [Fact]
        public void Service1DecodesTheRunTimeAndCountsReadFromTheDeviceMemory()
        {
            string text = FdtFrame.Program.Run("qualenorservice1", "QualeNor 375D", "EJA", "200260=10270000", "200264=0500", "200267=0200");

            Assert.StartsWith("EJA: 56 of 56 read\n", text);
            Assert.Contains("Runtime \t\t\t: 0day 2hour 46min 40sec\n", text);
            Assert.Contains("RunTime                            \t, 5\nErrRec                             \t, 2\n", text);
            Assert.Contains("01, Tag                            \t, PT-101  \n", text);
            Assert.Equal("model EJX: not supported\n", FdtFrame.Program.Run("qualenorservice1", "QualeNor 375D", "EJX"));
        }

        [Fact]
        public void Service2ReadsTheFrequenciesClearsTheRecoverCountAndRefusesAFiveByteMemoryRead()
        {
            string text = FdtFrame.Program.Run("qualenorservice2", "QualeNor 375D", "EJA", "200260", "2", "225=07",
                "234=42C80000" + new string('0', 40), "200260=1027");

            Assert.StartsWith("read all: done, recover count 7\nrecover count clear: done, recover count 0\nread memory 200260 length 2: done\n", text);
            Assert.Contains("Fc (Hz) = 100.000\n", text);
            Assert.EndsWith("Address (Hex) = 200260\nLength (1-4) = 2\nData (Hex) = 1027\n", text);
            Assert.Contains("read memory 200260 length 5: refused\n", FdtFrame.Program.Run("qualenorservice2", "QualeNor 375D", "EJA", "200260", "5"));
        }

        [Fact]
        public void TCUserTableWritesTheEditedTableReadsItBackAndRefusesAnEmfOutOfRange()
        {
            string text = FdtFrame.Program.Run("qualenortcusertable", "QualeNor 375D", "YTA710", "0012", "01", "0:0", "100:4", "200:8", "300:12", "400:16",
                "/", "-50:-2000", "0:0", "100:4000", "200:8000", "300:12000", "400:16000");

            Assert.StartsWith("load: ok, units degC degF degR K\nread: done\nvalid points: 5\n1: 0 degC, 0 uV\n2: 100 degC, 4000 uV\n", text);
            Assert.EndsWith("download: done\nvalid points: 6\n1: -50 degC, -2000 uV\n2: 0 degC, 0 uV\n3: 100 degC, 4000 uV\n4: 200 degC, 8000 uV\n" +
                "5: 300 degC, 12000 uV\n6: 400 degC, 16000 uV\nchart: 6 points\nSTB.MODE_BLK.TARGET: 08\n", text);
            Assert.Contains("download refused: point 5: Please write a value from -10000 to 120000.\n", FdtFrame.Program.Run("qualenortcusertable", "QualeNor 375D", "YTA710", "0012", "01",
                "0:0", "100:4", "200:8", "300:12", "400:16", "/", "0:0", "100:4000", "200:8000", "300:12000", "400:200000"));
            Assert.Equal("model YTA999: not supported\nSTB.MODE_BLK.TARGET: 08\n", FdtFrame.Program.Run("qualenortcusertable", "QualeNor 375D", "YTA999", "0012", "01", "0:0", "/"));
        }
    }
}
