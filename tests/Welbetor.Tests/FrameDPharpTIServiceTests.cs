using System.IO;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's jobs of the service functions on the DPharpTI service framework: the EJX HART service
    /// (add-on function 7101, part 119 with part 184's tables) and the EJX910 error log view (7102, part 185 with part
    /// 186's tables). Each reads the parameters of its embedded sheet tables from the field device stand-in through
    /// part 179's BL and its embedded command table (device memory by command 238, error records by commands 231 or
    /// 229 and 230, write protection by command 15, the tag's DD item by symbol) and shows them with part 170's screen
    /// model: error words decoded with the alarm tables, the latest record's interval from the run times.
    /// </summary>
    public class FrameDPharpTIServiceTests
    {
        private const string RunTimes = "200260=A0-86-01-00-90-78-01-00";

        [Fact]
        public void EjxServiceShowsTheSheetAsTheResultPage()
        {
            string text = FdtFrame.Program.Run("ejxservice", "QualeNor 375D", RunTimes, "231:00=00-80-00-00-00-00-10-00-00",
                "231:01=01-00-00-40-00-00-00-00-00-80-05", "231:02=02-00-00-00-00-00-00-00-00-80-3C");
            Assert.StartsWith("function 7101: Welbetor.IA.Dtm.EJX.Service.BL.HART.ServiceDtmFunction\nbus id: Hart\n" +
                "read Runtime: 00-01-86-A0\nread Runtime_LatestError: 00-01-78-90\nread Write_Protect: 00\n" +
                "read tag: PT-101  \n", text);
            Assert.EndsWith("------------Service------------\nRun time: 1day 3hour 46min 40sec\nWrite protect: False\n" +
                "------------Error Record------------\nCurrent error\n" +
                " AL.50 P.SPAN trim value is out of range\n AL.01 C sensor frequency(fc) is out of range\n" +
                "Record 1\n Interval: 1hour 0min 0sec\n AL.11 Static pressure is out of limit\n" +
                "Record 2\n Interval: 1min 0sec\n No Error\n" +
                "device information: Run time 1day 3hour 46min 40sec; write lock False\n" +
                "  Run time at latest error: 1day 2hour 46min 40sec\n", text);
        }

        [Fact]
        public void EjxServiceSavesTheServiceSheetAsCsv()
        {
            string file = Path.Combine(Path.GetTempPath(), "ejxservice-test.csv");
            string text = FdtFrame.Program.Run("ejxservicecsv", "QualeNor 375D", file, RunTimes, "200300=00-00-C8-42-03-00",
                "231:00=00-00-00-00-00-00-00-00-00", "231:01=01-00-00-00-00-00-00-00-00-80-05", "231:02=02-80-00-00-00-00-00-00-00-40-03");
            Assert.Contains("read Max_Pressure: 42-C8-00-00\nread Overload_Count: 00-03\n", text);
            Assert.Equal("------------Service------------\n\"Run time\",\"1day 3hour 46min 40sec\"\n" +
                "\"Max pressure\",\"100.0\",\"kPa\"\n\"Overload count\",\"3\"\n" +
                "------------Error Record------------\nCurrent error\n No Error\n" +
                "Record 1\nInterval,1hour 0min 0sec\n No Error\n" +
                "Record 2\nInterval,1day 0hour (sample 8 hours) (with Turn-off)\n\"AL.01\",\"C sensor frequency(fc) is out of range\"\n",
                File.ReadAllText(file).Replace("\r\n", "\n").TrimStart('\uFEFF'));
        }

        [Fact]
        public void Ejx910ErrorLogViewDecodesTheRecordsOfAWriteProtectedDevice()
        {
            string text = FdtFrame.Program.Run("ejx910errorlogview", "QualeNor 375D", "protect", RunTimes, "230:=80-00-00-00-00-10-00-00",
                "229:01=01-00-00-40-00-00-00-00-00-80-05", "229:02=02-00-00-00-00-00-00-00-00-80-3C");
            Assert.StartsWith("function 7102: Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.ServiceDtmFunction\nbus id: Hart\n", text);
            Assert.EndsWith("------------Error Record------------\nRun time: 1day 3hour 46min 40sec\nCurrent error\n" +
                " AL.50 P.SPAN trim value is out of range\n AL.01 C sensor frequency(fc) is out of range\n" +
                "Record 1\n Interval: 1hour 0min 0sec\n AL.11 Static pressure is out of limit\n" +
                "Record 2\n Interval: 1min 0sec\n No Error\n" +
                "device information: Run time 1day 3hour 46min 40sec; write lock True\n" +
                "  Run time at latest error: 1day 2hour 46min 40sec\n", text);
        }

        [Fact]
        public void Ejx910ErrorLogViewStopsAtARecordTheDeviceDoesNotAnswer()
        {
            string text = FdtFrame.Program.Run("ejx910errorlogview", "QualeNor 375D", RunTimes, "230:=80-00-00-00-00-10-00-00",
                "229:01=01-00-00-40-00-00-00-00-00-80-05");
            Assert.EndsWith("read Interval_1: 80-05\nread ErrRec_2A: failed\n", text);
        }
    }
}
